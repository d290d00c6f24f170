/*
 * Shows a license document as a wizard step that stores no settings. Each time the step is
 * entered, it reloads the file named by the RES_Eula dynamic resource from the executable's folder
 * and restyles it with branding. It then raises a UI update, with Next hidden and Previous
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
    public partial class CtlEula : BaseWizardStep
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CtlEula()
        {
            InitializeComponent();

            this.StepConfigurations = new System.Collections.Generic.Dictionary<string, object>();
        }

        #endregion

        #region BaseWizardStep methods

        public override void EnterStep()
        {
            String licenseFileName = DynamicResourcesConfig.GetResource("RES_Eula");
            // LoadFile(string) reads the file as RTF, so a missing file or one that is not RTF
            // throws here instead of showing an empty box.
            rtbLicense.LoadFile(Path.GetDirectoryName(Application.ExecutablePath) + "\\\\" + licenseFileName);
            rtbLicense.SelectAll();
            // Selecting everything first makes the branding font and color replace any formatting
            // stored in the file; Select(0, 0) then clears the highlight and puts the caret back
            // at the top.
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
