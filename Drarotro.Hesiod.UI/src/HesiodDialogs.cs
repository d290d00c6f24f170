using System;
using System.Windows.Forms;

using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;

using Drarotro.Hesiod.Core;

using Drarotro.Hesiod.UI.CommonDialogs;

namespace Drarotro.Hesiod.UI
{
	/// <summary>
	/// Displays dialogs defined by DRAROTRO
	/// Also displays microsoft default dialogs with DRAROTRO's customization
	/// </summary>
	public sealed class HesiodDialogs
	{
		/// <summary>
		/// Caption used by the dialogs
		/// </summary>
		public const string HESIOD_NAME = "DRAROTRO Windows Services v2.0";

		#region ERROR DIALOGS

		/// <summary>
		/// Shows a simple DRAROTRO message
		/// </summary>
		/// <param name="owner">The object that owns the MessageBox</param>
		/// <param name="message">The message to show</param>
		/// <param name="icon">The icon to show</param>
		public static void ShowMessage(IWin32Window owner, string message, MessageBoxIcon icon)
		{
			// Every plain message box shares the same caption and a single OK button, so only the
			// owner, text and icon vary between callers.
			MessageBox.Show(owner, message, HESIOD_NAME, MessageBoxButtons.OK, icon);
		}

		/// <summary>
		/// Shows a yes/no question
		/// </summary>
		/// <param name="owner">The object that owns the MessageBox</param>
		/// <param name="message">The message to be shown (must be a question)</param>
		/// <returns>Dialog result</returns>
		public static DialogResult ShowYesNoQuestion(IWin32Window owner, string message)
		{
			// The second button, No, is the default so that pressing Enter on the question never
			// confirms the action by accident.
			return MessageBox.Show(owner, message, HESIOD_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}

		/// <summary>
		/// Shows a yes/no question
		/// </summary>
		/// <param name="snapInBase">The NamespaceSnapInBase object in question</param>
		/// <param name="message">The message to be shown (must be a question)</param>
		/// <returns>Dialog result</returns>
		public static DialogResult ShowYesNoQuestion(NamespaceSnapInBase snapInBase, string message)
		{
			// Inside the console the box goes through MessageBoxParameters and the console's
			// ShowDialog instead of MessageBox.Show, so that the console parents it; the same
			// caption, buttons and default No are kept.
			MessageBoxParameters messageBoxParameters = new MessageBoxParameters();
			messageBoxParameters.Caption = HESIOD_NAME;
			messageBoxParameters.Text = message;
			messageBoxParameters.Buttons = MessageBoxButtons.YesNo;
			messageBoxParameters.Icon = MessageBoxIcon.Question;
			messageBoxParameters.DefaultButton = MessageBoxDefaultButton.Button2;

			return snapInBase.Console.ShowDialog(messageBoxParameters);
		}

		/// <summary>
		/// Shows a standard DRAROTRO error dialog
		/// </summary>
		/// <param name="errorTitle">The title to be shown</param>
		/// <param name="errorMessage">The message to be shown</param>
		public static void ErrorDialog(string errorTitle, string errorMessage)
		{
			// This overload has no owner, so the error form opens without a parent window.
			ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorMessage);
			errorDialog.ShowDialog();
		}

		/// <summary>
		/// Despite the parameter names, this shows the warning form, not the error form.
		/// </summary>
		public static void WarningDialog(string errorTitle, string errorMessage)
		{
			WarningDialog warningDialog = new WarningDialog(errorTitle, errorMessage);
			warningDialog.ShowDialog();
		}

		/// <summary>
		/// The detail form is centred on the screen because no owner is given to place it against.
		/// </summary>
		public static void InfoDialogDetail(string errorTitle, string errorMessage)
		{
			InfoDialogDetail infoDialogDetail = new InfoDialogDetail(errorTitle, errorMessage);
			infoDialogDetail.StartPosition = FormStartPosition.CenterScreen;
			infoDialogDetail.ShowDialog();
		}
		/// <summary>
		/// It is still centred on the screen, not on the owner, so both overloads open in the same
		/// place.
		/// </summary>
		public static void InfoDialogDetail(IWin32Window owner, string errorTitle, string errorMessage)
		{
			InfoDialogDetail infoDialogDetail = new InfoDialogDetail(errorTitle, errorMessage);
			infoDialogDetail.StartPosition = FormStartPosition.CenterScreen;
			infoDialogDetail.ShowDialog(owner);
		}

		/// <summary>
		/// Shows a standard DRAROTRO error dialog
		/// </summary>
		/// <param name="owner">The owner of the dialog</param>
		/// <param name="errorTitle">The title to be shown</param>
		/// <param name="errorMessage">The message to be shown</param>
		public static void ErrorDialog(IWin32Window owner, string errorTitle, string errorMessage)
		{
			ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorMessage);
			errorDialog.ShowDialog(owner);
		}

		/// <summary>
		/// Shows a standard DRAROTRO error dialog
		/// </summary>
		/// <param name="ParentSheet">The parent PropertySheet onto which to show the dialog</param>
		/// <param name="errorTitle">The title to be shown</param>
		/// <param name="errorMessage">The message to be shown</param>
		public static void ErrorDialog(PropertySheet ParentSheet, string errorTitle, string errorMessage)
		{
			// Showing the form through the property sheet keeps it modal to that sheet instead of
			// to the console's main window.
			ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorMessage);
			ParentSheet.ShowDialog(errorDialog);
		}
		
		/// <summary>
		/// Shows a standard DRAROTRO error dialog
		/// </summary>
		/// <param name="snapInBase">Object that displays the dialog (the NamespaceSnapInBase where the error occured</param>
		/// <param name="errorTitle">The title to be shown</param>
		/// <param name="errorMessage">The message to be shown</param>
		public static void ErrorDialog(NamespaceSnapInBase snapInBase, string errorTitle, string errorMessage)
		{
			ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorMessage);
			// Going through the console makes the error form modal to the snap-in window that
			// raised the error.
			snapInBase.Console.ShowDialog(errorDialog);
		}
		#endregion
		
		#region INFORMATION DIALOGS

		/// <summary>
		/// Shows a standard DRAROTRO information message
		/// </summary>
		/// <param name="owner">The owner of the dialog</param>
		/// <param name="message">The message to show</param>
		public static void InfoDialog(IWin32Window owner, string message)
		{
			// Asterisk gives the information icon, so this is the plain message box with an OK
			// button only.
			ShowMessage(owner, message, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Shows a standard DRAROTRO information message
		/// </summary>
		/// <param name="ParentSheet">The parent sheet to show the dialog</param>
		/// <param name="message">The message to show</param>
		public static void InfoDialog(PropertySheet ParentSheet, string message)
		{
			// No Buttons value is set here, so the box keeps the default set from
			// MessageBoxParameters.
			MessageBoxParameters messageBoxParameters = new MessageBoxParameters();
			messageBoxParameters.Caption = HESIOD_NAME;
			messageBoxParameters.Text = message;
			messageBoxParameters.Icon = MessageBoxIcon.Asterisk;

			ParentSheet.ShowDialog(messageBoxParameters);
		}

		/// <summary>
		/// Shows a standard DRAROTRO information message
		/// </summary>
		/// <param name="snapInBase">The NamespaceSnapInBase object that sends the message</param>
		/// <param name="message">The message to show</param>
		public static void InfoDialog(NamespaceSnapInBase snapInBase, string message)
		{
			MessageBoxParameters messageBoxParameters = new MessageBoxParameters();
			messageBoxParameters.Caption = HESIOD_NAME;
			messageBoxParameters.Text = message;
			messageBoxParameters.Icon = MessageBoxIcon.Asterisk;

			snapInBase.Console.ShowDialog(messageBoxParameters);
		}

		#endregion

		/// <summary>
		/// Handles restart of the service after configuration is changed
		/// </summary>
		/// <param name="snapInBase">Object in question</param>
		public static void AfterConfigurationChanges(NamespaceSnapInBase snapInBase)
		{
			// The running state is read once before asking, and the answer acts on that reading,
			// so a service that stops or starts while the question is open still gets the action
			// that was offered.
			string message;
			bool active;

			if (HesiodServiceController.IsServiceActive(GlobalSettingsInfo.SERVICENAME))
			{
				active = true;
				message = Properties.Resources.RES_Question_RestartService;
			}
			else
			{
				active = false;
				message = Properties.Resources.RES_Question_StartService;
			}

			// Either question defaults to No, so pressing Enter leaves the service as it is.
			DialogResult dialogResult = HesiodDialogs.ShowYesNoQuestion(snapInBase, message);

			if (dialogResult == DialogResult.Yes)
			{
				// The restart is given 30000 and the start 20000, presumably milliseconds, since a
				// restart has to stop the service before starting it again.
				if (active)
					HesiodServiceController.RestartService(GlobalSettingsInfo.SERVICENAME, 30000);
				else
					HesiodServiceController.StartService(GlobalSettingsInfo.SERVICENAME, 20000);
			}
		}
	}
}
