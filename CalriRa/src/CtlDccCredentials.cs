using Drarotro.Hesiod.Core.Impersonation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CalriRa.Core;
using CalriRa.Core.Helpers;

namespace CalriRa
{
    public class CtlDccCredentials : BaseWizardStep
    {
        #region ctor
        /// <summary>
        /// A new instance is created on every EnterStep, and ShowWarning starts whichever instance
        /// is current.
        /// </summary>
        private Timer warningTimer;
        public CtlDccCredentials()
        {
            InitializeComponent();
            StepConfigurations = new Dictionary<string, object>();
        }
        #endregion

        #region Atributos
        /// <summary>
        /// True once either box changes after EnterStep. Untouched, pre-filled credentials are
        /// neither tested again nor saved.
        /// </summary>
        private bool uiDirty;
        /// <summary>
        /// Shown in the password box in place of the saved password, so the real value never shows
        /// in the control.
        /// </summary>
        private string passwordMask = "**********";
        /// <summary>
        /// Assigned only in EnterStep, and only when domain, login and password were all read
        /// non-empty.
        /// </summary>
        private string savedPassword;

        /// <summary>
        /// The password typed, or the saved one while the box still holds the mask.
        /// </summary>
        private string EnteredPassword
        {
            // Case-insensitive check against the mask. With the saved password "s3cret", a box
            // still holding "**********" yields "s3cret", while a box holding "abc" yields "abc".
            get { return txtPassword.Text.Equals(passwordMask, StringComparison.OrdinalIgnoreCase) ? savedPassword : txtPassword.Text; }
        }
        #endregion

        #region CalriRaControl members

        public override bool CanEnterStep()
        {
            return true;
        }

        public override bool CanExitStep(bool forward)
        {
            // Going back skips every check, so half-filled fields never block backward navigation.
            if (forward == false)
                return true;

            // Validar se a pasta partilhada é válida, se apontar para uma unidade
            if (string.IsNullOrEmpty(txtDominio.Text) || string.IsNullOrEmpty(txtPassword.Text))
            {
                ShowWarning(Properties.Resources.RES_PleaseProvideShareData);
                return false;
            }

            // The backslash ensures that Split('\\') returns at least two parts, so the [0] and
            // [1] indexing below and in ExitStep has a domain and a user.
            if (!txtDominio.Text.Contains("\\"))
            {
                ShowWarning(Properties.Resources.RES_ValidateDomainUser);
                return false;
            }

            // An unedited, pre-filled account is accepted without a new login attempt.
            if (uiDirty)
            {
                // Verificar se os valores da consola de administração estão corretos
                try
                {
                    // "CORP\admin" splits into domain "CORP" and user "admin". The password goes
                    // through EnteredPassword, so an untouched mask sends the saved password.
                    Impersonation.TestRemoteLoginGivenUser(txtDominio.Text.Split('\\')[0], 
                                                           txtDominio.Text.Split('\\')[1], 
                                                           EnteredPassword);       
                }
                catch(Exception ex)
                {
                    // Any exception from the login test blocks leaving the step. Its message is
                    // placed after a line break in the resource text.
                    ShowWarning(string.Format(CultureInfo.InvariantCulture, Properties.Resources.RES_UnableToLoginInShare, Environment.NewLine,ex.Message));
                    return false;
                }
                
            }
                
            return true;
        }

        public override void EnterStep()
        {
            string dccDomain = string.Empty;
            string dccLogin = string.Empty;
            string dccPassword = string.Empty;
            lblWarning.Font = new System.Drawing.Font(BrandingConfig.HighlightElementsFontName, BrandingConfig.BaseElementsFontSize, System.Drawing.FontStyle.Bold);
            lblWarning.ForeColor = BrandingConfig.HighlightActiveBackColor;

            lblIntroCredentials.Font = new System.Drawing.Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize, System.Drawing.FontStyle.Bold);
            lblIntroCredentials.ForeColor = BrandingConfig.BaseElementsFontColor;

            // The boxes are pre-filled only when all three values come back non-empty; otherwise
            // they keep their current text.
            EncryptionHelper.GetImpersonationCredentials(out dccDomain, out dccLogin, out dccPassword);

            if(!string.IsNullOrEmpty(dccDomain)
               && !string.IsNullOrEmpty(dccLogin)
               && !string.IsNullOrEmpty(dccPassword))
            {
                savedPassword = dccPassword;
                txtDominio.Text = dccDomain + "\\" + dccLogin;
                txtPassword.Text = passwordMask;
            }

            // Subscribing after the pre-fill keeps the programmatic Text assignments above from
            // marking the page dirty.
            txtDominio.TextChanged += EvtTextChanged;
            txtPassword.TextChanged += EvtTextChanged;

            warningTimer = new Timer();
            warningTimer.Interval = 4000;
            warningTimer.Tick += WarningTimer_Tick;
            // The timer stays idle until ShowWarning starts it.
            warningTimer.Stop();

            // Reset on every entry, so that only edits made during this visit cause a login test
            // and a save.
            uiDirty = false;
            //Update UI
            RaiseUpdateUIEvent(new WizardStepEventArgs(true, false, true, false));
        }

        public override void ExitStep()
        {
            // Unsubscribing here pairs with the subscription in EnterStep, so repeated visits
            // never stack handlers.
            txtDominio.TextChanged -= EvtTextChanged;
            txtPassword.TextChanged -= EvtTextChanged;

            // Uses the same conditions as CanExitStep. "CORP\admin" stores dccLogin "admin" and
            // dccDomain "CORP", and the password is resolved through EnteredPassword.
            if (txtDominio.Text.Length > 0 && txtDominio.Text.Contains("\\") && uiDirty)
            {
                ModulesConfig.SetAttributeValue("dccLogin", txtDominio.Text.Split('\\')[1]);
                ModulesConfig.SetAttributeValue("dccDomain", txtDominio.Text.Split('\\')[0]);
                ModulesConfig.SetAttributeValue("dccPassword", EnteredPassword);
            }
        }

        public override bool IsStepNeeded()
        {
            return true;
        }

        public override bool CanRecedStep()
        {
            return true;
        }
        #endregion

        private void WarningTimer_Tick(object sender, EventArgs e)
        {
            // The timer of an earlier entry stops itself too.
            ((Timer)sender).Stop();

            lblWarning.Visible = false;
        }

        private void EvtTextChanged(object sender, EventArgs e)
        {
            uiDirty = true;
        }

        /// <summary>
        /// Shows the text at once; the tick of the current timer hides it about four seconds later.
        /// </summary>
        private void ShowWarning(string warningText)
        {
            lblWarning.Text = warningText;
            lblWarning.Visible = true;
            warningTimer.Start();
        }

        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlDccCredentials));
            this.lblIntroCredentials = new System.Windows.Forms.Label();
            this.lblDominio = new System.Windows.Forms.Label();
            this.txtDominio = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIntroCredentials
            // 
            resources.ApplyResources(this.lblIntroCredentials, "lblIntroCredentials");
            this.lblIntroCredentials.ForeColor = System.Drawing.Color.DimGray;
            this.lblIntroCredentials.Name = "lblIntroCredentials";
            // 
            // lblDominio
            // 
            resources.ApplyResources(this.lblDominio, "lblDominio");
            this.lblDominio.ForeColor = System.Drawing.Color.DimGray;
            this.lblDominio.Name = "lblDominio";
            // 
            // txtDominio
            // 
            resources.ApplyResources(this.txtDominio, "txtDominio");
            this.txtDominio.ForeColor = System.Drawing.Color.DimGray;
            this.txtDominio.Name = "txtDominio";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.ForeColor = System.Drawing.Color.DimGray;
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.ForeColor = System.Drawing.Color.DimGray;
            this.txtPassword.Name = "txtPassword";
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.ForeColor = System.Drawing.Color.DimGray;
            this.lblWarning.Name = "lblWarning";
            // 
            // CtlDccCredentials
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblDominio);
            this.Controls.Add(this.txtDominio);
            this.Controls.Add(this.lblIntroCredentials);
            this.Name = "CtlDccCredentials";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblIntroCredentials;
        private Label lblDominio;
        private TextBox txtDominio;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblWarning;
        private System.ComponentModel.IContainer components;
    }
}
