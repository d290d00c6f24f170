using System.Drawing;
using System.Windows.Forms;

namespace Drarotro.Hesiod.UI.CommonDialogs
{
	/// <summary>
	/// The layout the DRAROTRO dialogs share: an icon, the title in bold, the message and an OK button
	/// </summary>
	public class HesiodMessageDialog : Form
	{
		protected HesiodMessageDialog(Icon icon, string title, string message, string messageHeading)
		{
			Text = HesiodDialogs.HESIOD_NAME;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(440, 230);

			int top = 52;
			Controls.Add(new PictureBox { Image = icon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
			Controls.Add(new Label { Name = "lblTitle", Text = title, Font = new Font(Font, FontStyle.Bold), Location = new Point(56, 12), Size = new Size(372, 34) });
			if (messageHeading != null)
			{
				Controls.Add(new Label { Name = "lblHeading", Text = messageHeading, Location = new Point(56, top), AutoSize = true });
				top += 20;
			}
			Controls.Add(new TextBox { Name = "txtMessage", Text = message, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(56, top), Size = new Size(372, 180 - top) });

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(353, 195) };
			Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = ok;
		}
	}

	/// <summary>
	/// Error dialog: title and message
	/// </summary>
	public class ErrorDialog : HesiodMessageDialog
	{
		public ErrorDialog(string errorTitle, string errorMessage)
			: base(SystemIcons.Error, errorTitle, errorMessage, null)
		{
		}
	}

	/// <summary>
	/// Warning dialog: title and message
	/// </summary>
	public class WarningDialog : HesiodMessageDialog
	{
		public WarningDialog(string warningTitle, string warningMessage)
			: base(SystemIcons.Warning, warningTitle, warningMessage, null)
		{
		}
	}

	/// <summary>
	/// Information dialog with the message shown under the details heading
	/// </summary>
	public class InfoDialogDetail : HesiodMessageDialog
	{
		public InfoDialogDetail(string infoTitle, string infoMessage)
			: base(SystemIcons.Information, infoTitle, infoMessage, Properties.Resources.RES_Details)
		{
		}
	}
}
