/*
 * Wizard step that collects a proxy server, port and optional domain credentials. Moving forward
 * is refused while a required field is empty, and a warning label then shows until a 1.5 second
 * timer hides it. When every required field is filled, the values are written into both the step's
 * StepConfigurations and ModulesConfig. Going back skips validation and stores nothing. The
 * authentication checkbox enables or disables the credential fields.
 */
using CalriRa.Core;
using CalriRa.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriRa
{
    public partial class CtlProxy : BaseWizardStep
    {
        #region Members
        /// <summary>
        /// Created in EnterStep, so CanExitStep relies on the step having been entered first.
        /// </summary>
        Timer warningTimer;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CtlProxy()
        {
            InitializeComponent();

            this.StepConfigurations = new System.Collections.Generic.Dictionary<string, object>();
       }

        #endregion

        #region BaseWizardStep methods

        public override bool CanEnterStep()
        {
            return true;
        }

        public override bool CanExitStep(bool forward)
        {
            bool ret = true;

            if (forward)
            {
                // Server and port only need to be non-empty; the port is not checked to be
                // numeric, and whitespace counts as content.
                if (txtProxyServer.Text.Length == 0 || txtPort.Text.Length == 0)
                    ret = false;

                // Credentials are required only when authentication is ticked, and then all three
                // of domain, user and password must be filled.
                if (chkProxyAuthentication.Checked)
                {
                    if (txtDominio.Text.Length == 0 || txtUser.Text.Length == 0 || txtPassword.Text.Length == 0)
                    {
                        ret = false;
                    }
                }
                
                if(!ret)
                {
                    lblWarning.Visible = true;
                    // Starting the timer lets its tick hide the warning after 1500 ms.
                    warningTimer.Start();
                }
                else
                {
                    StoreProxySettings();
                }
            }

            return ret;
        }

        public override void EnterStep()
        {
            lblWarning.Font = new Font(BrandingConfig.HighlightElementsFontName, BrandingConfig.BaseElementsFontSize, FontStyle.Bold);
            lblWarning.ForeColor = BrandingConfig.HighlightActiveBackColor;

            // Syncs the credential fields with the checkbox, whose state carries over between
            // visits because the controls are not reset.
            EnableCredentialFields();

            // A new timer is created on every entry; an earlier one still running stops at its
            // next tick.
            warningTimer = new Timer();
            // Interval of 1500 ms; the timer runs only after a failed forward exit starts it.
            warningTimer.Interval = 1500;
            warningTimer.Tick += WarningTimer_Tick;
            warningTimer.Stop();

            // Update UI Event
            RaiseUpdateUIEvent(new WizardStepEventArgs(true, true, true, true));
        }

        public override void ExitStep()
        {
        }

        #endregion

        #region Members

        private void StoreProxySettings()
        {
            // Dictionary.Add throws on an existing key, so each key is removed first; removing an
            // absent key does nothing, so the step can be confirmed repeatedly.
            this.StepConfigurations.Remove("proxyConfig");
            this.StepConfigurations.Add("proxyConfig", "1");
            StepConfigurations.Remove("proxyConfig_Server");
            StepConfigurations.Add("proxyConfig_Server", txtProxyServer.Text);
            StepConfigurations.Remove("proxyConfig_Port");
            StepConfigurations.Add("proxyConfig_Port", txtPort.Text);
            // When authentication is unticked, credentials stored by an earlier confirmation are
            // removed from both stores.
            StepConfigurations.Remove("proxyConfig_User");
            StepConfigurations.Remove("proxyConfig_Domain");
            StepConfigurations.Remove("proxyConfig_Password");
            if(chkProxyAuthentication.Checked)
            {
                StepConfigurations.Add("proxyConfig_User", txtUser.Text);
                StepConfigurations.Add("proxyConfig_Domain", txtDominio.Text);
                StepConfigurations.Add("proxyConfig_Password", txtPassword.Text);
            }
      

            // ReloadConfig from XML with proxy configurations in memory
            ModulesConfig.SetAttributeValue("proxyConfig", "1");
            // Values are stored as entered text, so the port stays a string.
            ModulesConfig.SetAttributeValue("proxyConfig_Server", txtProxyServer.Text);
            ModulesConfig.SetAttributeValue("proxyConfig_Port", txtPort.Text);
            if(chkProxyAuthentication.Checked)
            {
                ModulesConfig.SetAttributeValue("proxyConfig_User", txtUser.Text);
                ModulesConfig.SetAttributeValue("proxyConfig_Domain", txtDominio.Text);
                ModulesConfig.SetAttributeValue("proxyConfig_Password", txtPassword.Text);               
            } 
            else
            {
                ModulesConfig.SetAttributeValue("proxyConfig_User", null);
                ModulesConfig.SetAttributeValue("proxyConfig_Domain", null);
                ModulesConfig.SetAttributeValue("proxyConfig_Password", null);
            }
        }
        #endregion

        public override bool IsStepNeeded()
        {
            return true;
        }

        public override bool CanRecedStep()
        {
            return true;
        }

        public override bool ShowPreviousButton(bool btnVisible)
        {
            return true;
        }

        public override bool ShowNextButton(bool btnVisible)
        {
            return true;
        }

        public override string NextButtonText(string txtNextButton)
        {
            // On this step Next reads RES_Confirm and Previous reads RES_Return.
            return Resources.RES_Confirm;
        }

        public override string PreviousButtonText(string txtPreviousButton)
        {
            return Resources.RES_Return;
        }

      
        /// <summary>
        /// Each tick stops the timer that raised it, so the warning shows once for one interval.
        /// </summary>
        private void WarningTimer_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            this.lblWarning.Visible = false;
        }

        private void EnableCredentialFields()
        {            
            lblDominio.Enabled = chkProxyAuthentication.Checked;
            lblUser.Enabled = chkProxyAuthentication.Checked;
            lblPassword.Enabled = chkProxyAuthentication.Checked;
            txtDominio.Enabled = chkProxyAuthentication.Checked;
            txtUser.Enabled = chkProxyAuthentication.Checked;
            txtPassword.Enabled = chkProxyAuthentication.Checked;
        }

        private void ChkProxyAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // Called on every toggle, so the credential fields follow the checkbox at once.
            EnableCredentialFields();
        }
    }
}
