// Stand-in for the management console host (Microsoft.ManagementConsole): only the members that
// Drarotro.Hesiod.UI calls. It is no console; dialogs are shown as plain modal Windows Forms dialogs.
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ManagementConsole.Advanced;

namespace Microsoft.ManagementConsole
{
    /// <summary>An item of a snap-in's actions pane.</summary>
    public abstract class ActionsPaneItem
    {
    }

    /// <summary>A line between groups of actions.</summary>
    public class ActionSeparator : ActionsPaneItem
    {
    }

    /// <summary>An action the user can pick in the actions pane.</summary>
    public class Action : ActionsPaneItem
    {
        public Action(string displayName, string description, int imageIndex, object tag)
        {
            DisplayName = displayName;
            Description = description;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>The actions pane's list of items.</summary>
    public class ActionsPaneItemCollection : List<ActionsPaneItem>
    {
    }

    /// <summary>Progress of an asynchronous console request.</summary>
    public class AsyncStatus
    {
    }

    /// <summary>Shows dialogs on behalf of the console window.</summary>
    public class SnapInConsole
    {
        public DialogResult ShowDialog(MessageBoxParameters parameters)
        {
            return MessageBox.Show(parameters.Text, parameters.Caption, parameters.Buttons, parameters.Icon, parameters.DefaultButton);
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog();
        }
    }

    /// <summary>A snap-in loaded in the console.</summary>
    public class NamespaceSnapInBase
    {
        public SnapInConsole Console { get; } = new SnapInConsole();
    }

    /// <summary>A property sheet of the console; its dialogs are modal to the sheet.</summary>
    public class PropertySheet : SnapInConsole
    {
    }
}

namespace Microsoft.ManagementConsole.Advanced
{
    /// <summary>What a console message box shows.</summary>
    public class MessageBoxParameters
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
    }
}
