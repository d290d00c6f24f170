/*
 * Collects the SQL Server name, login, password and data folder, and fills the boxes on entry from
 * the StepConfigurations dictionary. On Next it opens a real connection with those values. Only a
 * successful open writes them back along with the success flag; a failure is logged and shown in
 * the warning label.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalriRa.Core;
using Res = CalriRa.Properties.Resources;

namespace CalriRa
{
    /// <summary>
    /// Wizard step (side step) for the SQL Server that the product uses: server, user, password and
    /// data folder. Next tests the connection and, when it succeeds, stores the values and
    /// SqlServerConnectionSuccessfull, and goes back to the step that opened it; when it fails, the
    /// error is shown and the step stays. Previous goes back without storing.
    /// </summary>
    public class CtlSql : BaseWizardStep
    {
        #region ctor
        public CtlSql()
        {
            InitializeComponent();
            // An empty dictionary of its own, so Stored and CanExitStep work before the wizard
            // hands in the dictionary that all steps share.
            StepConfigurations = new Dictionary<string, object>();
        }
        #endregion

        #region CalriRaControl members

        public override void EnterStep()
        {
            lblWarning.Font = new Font(BrandingConfig.HighlightElementsFontName, BrandingConfig.BaseElementsFontSize, FontStyle.Bold);
            lblWarning.ForeColor = BrandingConfig.HighlightActiveBackColor;
            // Hidden on every entry so the message from an earlier failed attempt does not show
            // when the step is opened again.
            lblWarning.Visible = false;

            // The welcome step puts its defaults in on the first visit; the data folder starts as the
            // SQL Server installation folder.
            txtServer.Text = Stored("SelectedSqlServer");
            txtUser.Text = Stored("SelectedSqlServerUserName");
            txtPassword.Text = Stored("SelectedSqlServerUserPassword");
            // A stored SqlDataFolder wins; otherwise the value under SqlInstallForder is shown,
            // and the box is empty if neither key exists.
            txtDataFolder.Text = StepConfigurations.ContainsKey("SqlDataFolder") ? Stored("SqlDataFolder") : Stored("SqlInstallForder");

            // All four flags are true, so once the wizard's UpdateUI handler applies them to the
            // current step, both buttons are enabled and shown.
            RaiseUpdateUIEvent(new WizardStepEventArgs(true, true, true, true));
        }

        public override bool CanExitStep(bool forward)
        {
            if (!forward)
                return true;

            // No integrated security is set, so the name and password are tried as a SQL Server
            // login. The 10-second timeout bounds how long Next can hang on an unreachable server.
            SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder
            {
                DataSource = txtServer.Text,
                UserID = txtUser.Text,
                Password = txtPassword.Text,
                ConnectTimeout = 10
            };

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connection.ConnectionString))
                {
                    sqlConnection.Open();
                }
            }
            catch (Exception ex)
            {
                Log.LogError("SQL Server connection failed: " + ex.Message);
                lblWarning.Text = string.Format(CultureInfo.CurrentCulture, Res.RES_SqlConnectionFailed, Environment.NewLine, ex.Message);
                lblWarning.Visible = true;
                // False makes the wizard's Next handler return before ExitStep, so the typed
                // values stay on screen and nothing is stored.
                return false;
            }

            // Reached only after a successful open. The values go into the shared dictionary, and
            // EnterStep reads them back on the next visit.
            StepConfigurations["SelectedSqlServer"] = txtServer.Text;
            StepConfigurations["SelectedSqlServerUserName"] = txtUser.Text;
            StepConfigurations["SelectedSqlServerUserPassword"] = txtPassword.Text;
            StepConfigurations["SqlDataFolder"] = txtDataFolder.Text;
            StepConfigurations["SqlServerConnectionSuccessfull"] = true;
            return true;
        }

        public override string NextButtonText(string txtNextButton)
        {
            return Res.RES_Confirm;
        }

        public override string PreviousButtonText(string txtPreviousButton)
        {
            return Res.RES_Return;
        }
        #endregion

        private string Stored(string key)
        {
            return StepConfigurations.ContainsKey(key) ? Convert.ToString(StepConfigurations[key], CultureInfo.InvariantCulture) : string.Empty;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlSql));
            this.lblIntro = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblDataFolder = new System.Windows.Forms.Label();
            this.txtDataFolder = new System.Windows.Forms.TextBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIntro
            // 
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.ForeColor = System.Drawing.Color.DimGray;
            this.lblIntro.Name = "lblIntro";
            // 
            // lblServer
            // 
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.ForeColor = System.Drawing.Color.DimGray;
            this.lblServer.Name = "lblServer";
            // 
            // txtServer
            // 
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.ForeColor = System.Drawing.Color.DimGray;
            this.txtServer.Name = "txtServer";
            // 
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.ForeColor = System.Drawing.Color.DimGray;
            this.lblUser.Name = "lblUser";
            // 
            // txtUser
            // 
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.ForeColor = System.Drawing.Color.DimGray;
            this.txtUser.Name = "txtUser";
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
            // lblDataFolder
            // 
            resources.ApplyResources(this.lblDataFolder, "lblDataFolder");
            this.lblDataFolder.ForeColor = System.Drawing.Color.DimGray;
            this.lblDataFolder.Name = "lblDataFolder";
            // 
            // txtDataFolder
            // 
            resources.ApplyResources(this.txtDataFolder, "txtDataFolder");
            this.txtDataFolder.ForeColor = System.Drawing.Color.DimGray;
            this.txtDataFolder.Name = "txtDataFolder";
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.Name = "lblWarning";
            // 
            // CtlSql
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.txtDataFolder);
            this.Controls.Add(this.lblDataFolder);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.lblIntro);
            this.Name = "CtlSql";
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblIntro;
        private Label lblServer;
        private TextBox txtServer;
        private Label lblUser;
        private TextBox txtUser;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblDataFolder;
        private TextBox txtDataFolder;
        private Label lblWarning;
        private System.ComponentModel.IContainer components;
    }
}
