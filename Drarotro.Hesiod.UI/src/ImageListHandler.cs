using System.Drawing;
using System.Windows.Forms;

namespace Drarotro.Hesiod.UI
{
	/// <summary>
	/// The indexes are static and start at 0 until they are set, so they must be filled in after
	/// the icons are added to the snap-in image list and before any action or node uses them;
	/// otherwise they all point at the first image.
	/// </summary>
	public sealed class ImageListHandler
	{
		/// <summary>
		/// Holds the index of the Hesiod image into the snapin Image Collection
		/// </summary>
		public static int HesiodIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Properties image into the snapin Image Collection
		/// </summary>
		public static int PropertiesIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Activate icon into the snapin Image Collection
		/// </summary>
		public static int ActiveIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Deactivate icon into the snapin Image Collection
		/// </summary>
		public static int DeactiveIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Refresh icon into the snapin Image Collection
		/// </summary>
		public static int RefreshIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Omission Configuration into the snapin Image Collection
		/// </summary>
		public static int OmissionConfigIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Expand Configuration icon into the snapin Image Collection
		/// </summary>
		public static int ExpandConfigIconIndex{get;set;}
		/// <summary>
		/// Holds the index of the Help icon into the snap-in Image Collection
		/// </summary>
		public static int HelpIconIndex{get;set;}
	}
}
