namespace CalriRa
{
    partial class CtlProxy
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlProxy));
            this.lblIntro = new System.Windows.Forms.Label();
            this.lblProxyServer = new System.Windows.Forms.Label();
            this.txtProxyServer = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.chkProxyAuthentication = new System.Windows.Forms.CheckBox();
            this.lblDominio = new System.Windows.Forms.Label();
            this.txtDominio = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIntro
            // 
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.ForeColor = System.Drawing.Color.DimGray;
            this.lblIntro.Name = "lblIntro";
            // 
            // lblProxyServer
            // 
            resources.ApplyResources(this.lblProxyServer, "lblProxyServer");
            this.lblProxyServer.ForeColor = System.Drawing.Color.DimGray;
            this.lblProxyServer.Name = "lblProxyServer";
            // 
            // txtProxyServer
            // 
            resources.ApplyResources(this.txtProxyServer, "txtProxyServer");
            this.txtProxyServer.ForeColor = System.Drawing.Color.DimGray;
            this.txtProxyServer.Name = "txtProxyServer";
            // 
            // lblPort
            // 
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.ForeColor = System.Drawing.Color.DimGray;
            this.lblPort.Name = "lblPort";
            // 
            // txtPort
            // 
            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.ForeColor = System.Drawing.Color.DimGray;
            this.txtPort.Name = "txtPort";
            // 
            // chkProxyAuthentication
            // 
            resources.ApplyResources(this.chkProxyAuthentication, "chkProxyAuthentication");
            this.chkProxyAuthentication.ForeColor = System.Drawing.Color.DimGray;
            this.chkProxyAuthentication.Name = "chkProxyAuthentication";
            this.chkProxyAuthentication.UseVisualStyleBackColor = true;
            this.chkProxyAuthentication.CheckedChanged += new System.EventHandler(this.ChkProxyAuthentication_CheckedChanged);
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
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.ForeColor = System.Drawing.Color.DimGray;
            this.lblWarning.Name = "lblWarning";
            // 
            // CtlProxy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblDominio);
            this.Controls.Add(this.txtDominio);
            this.Controls.Add(this.chkProxyAuthentication);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.lblProxyServer);
            this.Controls.Add(this.txtProxyServer);
            this.Controls.Add(this.lblIntro);
            this.Name = "CtlProxy";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblIntro;
        private System.Windows.Forms.Label lblProxyServer;
        private System.Windows.Forms.TextBox txtProxyServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox chkProxyAuthentication;
        private System.Windows.Forms.Label lblDominio;
        private System.Windows.Forms.TextBox txtDominio;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblWarning;
    }
}
