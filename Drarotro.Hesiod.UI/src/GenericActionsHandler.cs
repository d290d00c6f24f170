using System;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Action = Microsoft.ManagementConsole.Action;

//Hesiod
using Drarotro.Hesiod.Core;
using Drarotro.Hesiod.UI;

namespace Drarotro.Hesiod.UI
{
	public sealed class GenericActionsHandler
	{
		/// <summary>
		/// This tag links the help action added to the pane with the check made when an action is
		/// handled; both must use the same value.
		/// </summary>
		private const string C_HELPTAG			= "HELP";
		#region ACTIONS
		/// <summary>
		/// Add help actions
		/// </summary>
		/// <param name="actionsPaneCollection">The actions pane collection to add the actions</param>
		public static void AddGenericActions(ActionsPaneItemCollection actionsPaneCollection)
		{			
			//Help separator
			actionsPaneCollection.Add(new ActionSeparator());
			//Help
			actionsPaneCollection.Add(new Action(Properties.Resources.RES_DRAROTROKnowledgeBase, 
												 Properties.Resources.RES_DRAROTROKnowledgeBase_HelpDescription, 
												 ImageListHandler.HelpIconIndex, 
												 C_HELPTAG));
			//Close separator
			actionsPaneCollection.Add(new ActionSeparator());
		}

		/// <summary>
		/// Handle generic actions between Hesiod snapins (like help or close)
		/// </summary>
		/// <param name="formView">HesiodFormView object</param>
		/// <param name="action">The action to handle</param>
		/// <param name="status">The state of the dialog</param>
		/// <returns>True if an action was handled</returns>
		public static bool HandleGenericAction(IHesiodFormView formView, Action action, AsyncStatus status)
		{
			if (action == null)
				throw new ArgumentNullException("action", "action is null.");

			// Tag is read without a null check, so every action passed here must carry a tag, or a
			// NullReferenceException is thrown.
			string tag = action.Tag.ToString();

			// Actions with any other tag return false so that the calling view can handle them
			// itself.
			if (tag == C_HELPTAG)
			{
				// The topic comes from the view, so each form view opens its own help page.
				HandleHelpTopic(formView.HelpTopicId);
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Handle actions for the Drarotro KnowledgeBase
		/// </summary>
		/// <param name="helpTopicId">The help topic id</param>
		private static void HandleHelpTopic(int helpTopicId)
		{
			// A knowledge base failure is shown to the user as an error dialog instead of being
			// passed up into the console's action handling.
			try
			{
				Core.KnowledgeBase.HelpCenter.HandleHelpTopic(helpTopicId, "DRAROTRO Windows Services", Core.Globalization.GlobalizationHelper.GetCurrentCultureLcid(false));
			}
			catch (Exception e)
			{
				HesiodDialogs.ErrorDialog(Properties.Resources.RES_Error_KnowledgeBase, e.Message);
			}
		}
		#endregion
	}
}
