/*
 * Shows a help document as a wizard step that stores no settings. Each time the step is entered,
 * it reloads the file named by the RES_WelcomeHelp dynamic resource from the executable's folder
 * into rtbLicense and applies branding. It then raises a UI update, with Next hidden and Previous
 * labelled RES_Previous.
 */
using CalriRa.Core;
using CalriRa.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalriRa
{
    public partial class CtlWelcomeHelp : BaseWizardStep
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CtlWelcomeHelp()
        {
            InitializeComponent();

            this.StepConfigurations = new System.Collections.Generic.Dictionary<string, object>();
        }

        #endregion

        #region BaseWizardStep methods

        public override void EnterStep()
        {
            String helpFileName = DynamicResourcesConfig.GetResource("RES_WelcomeHelp");
            // LoadFile(string) expects RTF content, so a missing or non-RTF file throws here
            // rather than leaving the box blank.
            rtbLicense.LoadFile(Path.GetDirectoryName(Application.ExecutablePath) + "\\\\" + helpFileName);
            rtbLicense.SelectAll();
            // After SelectAll the branding font and color cover the whole document, overriding the
            // file's own formatting; Select(0, 0) then removes the highlight and returns the caret
            // to the start.
            rtbLicense.SelectionFont = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize);
            rtbLicense.SelectionColor = BrandingConfig.BaseElementsFontColor;
            rtbLicense.Select(0, 0);

            // Show the controls 
            rtbLicense.Visible = true;

            // Update UI Event
            RaiseUpdateUIEvent(new WizardStepEventArgs(true, true, false, true));
        }

        public override void ExitStep()
        {
        }

        public override bool IsStepNeeded()
        {
            return true;
        }

        public override bool CanRecedStep()
        {
            return true;
        }

        public override bool ShowNextButton(bool btnVisible)
        {
            return false;
        }

        public override string PreviousButtonText(string txtPreviousButton)
        {
            return Resources.RES_Previous;
        }

        #endregion
    }
}
