using System.Drawing;
using System.Windows.Forms;

namespace Drarotro.Hesiod.UI
{
	/// <summary>
	/// Handles all images for the Hesiod snap-in
	/// </summary>
	public sealed class HesiodImages
	{
		/// <summary> Hesiod Icon </summary>
		public static Icon HesiodIcon
		{
			// Each getter reads the icon from the resources again on every call, with the current
			// resource culture.
			get
			{
				return Properties.Resources.RES_ICON_PWS;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon ActivateIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Activate;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon DeactivateIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Deactivate;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon OmissionConfigIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Omission_Config;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon RefreshIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Refresh;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon PropertiesIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Properties;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon ExpandConfigIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Expand_Config;
			}
		}
		/// <summary> Hesiod Icon </summary>
		public static Icon HelpIcon
		{
			get
			{
				return Properties.Resources.RES_ICON_Help;
			}
		}

	}
}
