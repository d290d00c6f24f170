using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Drarotro.Hesiod.Core;
using Drarotro.Hesiod.UI;
using Action = Microsoft.ManagementConsole.Action;

namespace HesiodConsoleExample
{
	/// <summary>
	/// Does the console's part for Drarotro.Hesiod.UI: the actions pane, a form view's help, an error
	/// and the question asked after the service's configuration changes.
	/// </summary>
	static class Program
	{
		private class ServiceFormView : IHesiodFormView
		{
			public int HelpTopicId { get { return 1001; } }
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			ActionsPaneItemCollection actions = new ActionsPaneItemCollection();
			GenericActionsHandler.AddGenericActions(actions);
			foreach (ActionsPaneItem item in actions)
				Console.WriteLine(item is Action ? "Action: " + ((Action)item).DisplayName + " (" + ((Action)item).Description + ")" : "Separator");

			Console.WriteLine("Help handled: " + GenericActionsHandler.HandleGenericAction(new ServiceFormView(), (Action)actions[1], new AsyncStatus()));

			HesiodDialogs.ErrorDialog("The configuration could not be saved", "Access to the service's configuration file was denied.");

			HesiodDialogs.AfterConfigurationChanges(new NamespaceSnapInBase());
			Console.WriteLine("Service running: " + HesiodServiceController.IsServiceActive(GlobalSettingsInfo.SERVICENAME));
		}
	}
}
