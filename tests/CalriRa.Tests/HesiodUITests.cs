using System;
using System.Linq;
using System.Windows.Forms;
using Drarotro.Hesiod.Core;
using Drarotro.Hesiod.UI;
using Drarotro.Hesiod.UI.CommonDialogs;
using Drarotro.Hesiod.UI.Utils;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using Xunit;
using Action = Microsoft.ManagementConsole.Action;

namespace CalriRa.Tests
{
    public class HesiodUITests
    {
        private class FormView : IHesiodFormView
        {
            public int HelpTopicId { get; set; }
        }

        private static SeenDialog Single(DialogResult answer, System.Action action)
        {
            return Assert.Single(Dialogs.Answer(answer, action));
        }

        [Fact]
        public void MessagesAndQuestionsUseTheHesiodCaptionAndDefaultToNo()
        {
            SeenDialog message = Single(DialogResult.OK, () => HesiodDialogs.ShowMessage(null, "Saved.", MessageBoxIcon.Warning));
            Assert.Equal(HesiodDialogs.HESIOD_NAME, message.Caption);
            Assert.Equal("Saved.", message.Message);

            DialogResult answer = DialogResult.None;
            SeenDialog question = Single(DialogResult.Yes, () => answer = HesiodDialogs.ShowYesNoQuestion((IWin32Window)null, "Go on?"));
            Assert.Equal(DialogResult.Yes, answer);
            Assert.Equal(MessageBoxDefaultButton.Button2, question.DefaultButton);

            question = Single(DialogResult.No, () => answer = HesiodDialogs.ShowYesNoQuestion(new NamespaceSnapInBase(), "Stop?"));
            Assert.Equal(DialogResult.No, answer);
            Assert.Equal(new object[] { HesiodDialogs.HESIOD_NAME, "Stop?", MessageBoxDefaultButton.Button2 }, new object[] { question.Caption, question.Message, question.DefaultButton });

            foreach (System.Action info in new System.Action[] {
                () => HesiodDialogs.InfoDialog((IWin32Window)null, "Done."),
                () => HesiodDialogs.InfoDialog(new PropertySheet(), "Done."),
                () => HesiodDialogs.InfoDialog(new NamespaceSnapInBase(), "Done.") })
            {
                SeenDialog seen = Single(DialogResult.OK, info);
                Assert.Equal(new[] { HesiodDialogs.HESIOD_NAME, "Done." }, new[] { seen.Caption, seen.Message });
            }
        }

        [Fact]
        public void ErrorWarningAndDetailDialogsShowTitleAndMessageInTheirOwnForm()
        {
            var owner = new Form();
            foreach (System.Action error in new System.Action[] {
                () => HesiodDialogs.ErrorDialog("Title", "Message"),
                () => HesiodDialogs.ErrorDialog(owner, "Title", "Message"),
                () => HesiodDialogs.ErrorDialog(new PropertySheet(), "Title", "Message"),
                () => HesiodDialogs.ErrorDialog(new NamespaceSnapInBase(), "Title", "Message") })
            {
                SeenDialog seen = Single(DialogResult.OK, error);
                Assert.IsType<ErrorDialog>(seen.Form);
                Assert.Equal(new[] { "Title", "Message" }, new[] { seen.Title, seen.Message });
            }

            Assert.IsType<WarningDialog>(Single(DialogResult.OK, () => HesiodDialogs.WarningDialog("Title", "Message")).Form);

            foreach (System.Action detail in new System.Action[] {
                () => HesiodDialogs.InfoDialogDetail("Title", "Message"),
                () => HesiodDialogs.InfoDialogDetail(owner, "Title", "Message") })
            {
                SeenDialog seen = Single(DialogResult.OK, detail);
                Assert.IsType<InfoDialogDetail>(seen.Form);
                Assert.Equal(FormStartPosition.CenterScreen, seen.Form.StartPosition);
                Assert.Equal("Details", seen.Form.Controls.Find("lblHeading", false).Single().Text);
                Assert.Equal("Message", seen.Message);
            }
        }

        [Theory]
        [InlineData(true, DialogResult.Yes)]
        [InlineData(true, DialogResult.No)]
        [InlineData(false, DialogResult.Yes)]
        [InlineData(false, DialogResult.No)]
        public void AfterConfigurationChangesRestartsOrStartsTheServiceOnlyOnYes(bool running, DialogResult answer)
        {
            string keyName = @"SYSTEM\CurrentControlSet\Services\" + GlobalSettingsInfo.SERVICENAME;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue("Status", running ? "Running" : "Stopped");
                key.SetValue("StartTime", "1");
            }

            SeenDialog question = Single(answer, () => HesiodDialogs.AfterConfigurationChanges(new NamespaceSnapInBase()));

            Assert.Contains(running ? "Do you want to restart the service?" : "Do you want to start the service?", question.Message);
            Assert.Equal(running || answer == DialogResult.Yes, HesiodServiceController.IsServiceActive(GlobalSettingsInfo.SERVICENAME));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
                Assert.Equal(answer == DialogResult.Yes, (string)key.GetValue("StartTime") != "1");
        }

        [Fact]
        public void GenericActionsAddTheHelpActionAndOpenTheViewsTopic()
        {
            ImageListHandler.HelpIconIndex = 7;
            var actions = new ActionsPaneItemCollection();
            GenericActionsHandler.AddGenericActions(actions);

            Assert.Equal(3, actions.Count);
            Assert.IsType<ActionSeparator>(actions[0]);
            Assert.IsType<ActionSeparator>(actions[2]);
            var help = Assert.IsType<Action>(actions[1]);
            Assert.Equal(new object[] { "DRAROTRO Knowledge base", "Help on DRAROTRO Windows Services", 7, "HELP" },
                         new object[] { help.DisplayName, help.Description, help.ImageIndex, help.Tag });

            Assert.True(GenericActionsHandler.HandleGenericAction(new FormView { HelpTopicId = 4242 }, help, new AsyncStatus()));
            Form page = Application.OpenForms.Cast<Form>().Single(f => f.Text.Contains("4242"));
            page.Close();

            Assert.False(GenericActionsHandler.HandleGenericAction(new FormView { HelpTopicId = 1 }, new Action("Refresh", "", 0, "REFRESH"), new AsyncStatus()));
            Assert.Throws<ArgumentNullException>(() => GenericActionsHandler.HandleGenericAction(new FormView(), null, new AsyncStatus()));

            SeenDialog error = Single(DialogResult.OK, () => Assert.True(GenericActionsHandler.HandleGenericAction(new FormView { HelpTopicId = 0 }, help, new AsyncStatus())));
            Assert.Equal("KnowledgeBase error", error.Title);
        }

        [Fact]
        public void ResourcesLoadAndDatesAreClamped()
        {
            Assert.All(new[] { HesiodImages.HesiodIcon, HesiodImages.ActivateIcon, HesiodImages.DeactivateIcon, HesiodImages.OmissionConfigIcon,
                               HesiodImages.RefreshIcon, HesiodImages.PropertiesIcon, HesiodImages.ExpandConfigIcon, HesiodImages.HelpIcon }, Assert.NotNull);

            new GlobalSettingsInfo();
            Assert.Equal("Subject: Drarotro Windows Services - Messages", GlobalSettingsInfo.NotificationSubject);
            Assert.True(GlobalSettingsInfo.NotificationActive);

            Assert.Equal(new[] { 31, 1, 15, 12, 1, 999999, 1, 2026 },
                         new[] { DateValidation.ValidateDay(40), DateValidation.ValidateDay(0), DateValidation.ValidateDay(15),
                                 DateValidation.ValidateMonth(13), DateValidation.ValidateMonth(-3),
                                 DateValidation.ValidateYear(1000000), DateValidation.ValidateYear(0), DateValidation.ValidateYear(2026) });
        }
    }
}
