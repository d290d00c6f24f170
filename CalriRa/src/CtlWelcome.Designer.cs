namespace CalriRa
{
    partial class CtlWelcome
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlWelcome));
            this.chkAcceptTerms = new System.Windows.Forms.CheckBox();
            this.lblDisclaimer = new System.Windows.Forms.Label();
            this.lblTipoInstalacao = new System.Windows.Forms.Label();
            this.cmbTipoInstalacao = new System.Windows.Forms.ComboBox();
            this.lblPastaInstalacao = new System.Windows.Forms.Label();
            this.txtPastaInstalacao = new System.Windows.Forms.TextBox();
            this.cmdBrowserFolder = new System.Windows.Forms.Button();
            this.linkLicense = new System.Windows.Forms.LinkLabel();
            this.lblAccept = new System.Windows.Forms.Label();
            this.lcircleLoading = new MRG.Controls.UI.LoadingCircle();
            this.lnkProxyConfig = new System.Windows.Forms.LinkLabel();
            this.lblWelcomeHeader = new System.Windows.Forms.Label();
            this.lnkManual = new System.Windows.Forms.LinkLabel();
            this.lnkFAQ = new System.Windows.Forms.LinkLabel();
            this.lnkAdvancedConfigurations = new System.Windows.Forms.LinkLabel();
            this.txtProductLicence = new System.Windows.Forms.Label();
            this.cmbProductLicence = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // chkAcceptTerms
            // 
            resources.ApplyResources(this.chkAcceptTerms, "chkAcceptTerms");
            this.chkAcceptTerms.ForeColor = System.Drawing.Color.DimGray;
            this.chkAcceptTerms.Name = "chkAcceptTerms";
            this.chkAcceptTerms.UseVisualStyleBackColor = true;
            this.chkAcceptTerms.CheckedChanged += new System.EventHandler(this.ChkAcceptTerms_CheckedChanged);
            // 
            // lblDisclaimer
            // 
            resources.ApplyResources(this.lblDisclaimer, "lblDisclaimer");
            this.lblDisclaimer.ForeColor = System.Drawing.Color.DimGray;
            this.lblDisclaimer.Name = "lblDisclaimer";
            // 
            // lblTipoInstalacao
            // 
            resources.ApplyResources(this.lblTipoInstalacao, "lblTipoInstalacao");
            this.lblTipoInstalacao.ForeColor = System.Drawing.Color.DimGray;
            this.lblTipoInstalacao.Name = "lblTipoInstalacao";
            // 
            // cmbTipoInstalacao
            // 
            resources.ApplyResources(this.cmbTipoInstalacao, "cmbTipoInstalacao");
            this.cmbTipoInstalacao.ForeColor = System.Drawing.Color.DimGray;
            this.cmbTipoInstalacao.FormattingEnabled = true;
            this.cmbTipoInstalacao.Name = "cmbTipoInstalacao";
            this.cmbTipoInstalacao.SelectedIndexChanged += new System.EventHandler(this.cmbTipoInstalacao_SelectedIndexChanged);
            this.cmbTipoInstalacao.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbTipoInstalacao_Format);
            this.cmbTipoInstalacao.Click += new System.EventHandler(this.cmbTipoInstalacao_Click);
            this.cmbTipoInstalacao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CmbInstallationType_KeyPress);
            // 
            // lblPastaInstalacao
            // 
            resources.ApplyResources(this.lblPastaInstalacao, "lblPastaInstalacao");
            this.lblPastaInstalacao.ForeColor = System.Drawing.Color.DimGray;
            this.lblPastaInstalacao.Name = "lblPastaInstalacao";
            // 
            // txtPastaInstalacao
            // 
            this.txtPastaInstalacao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtPastaInstalacao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            resources.ApplyResources(this.txtPastaInstalacao, "txtPastaInstalacao");
            this.txtPastaInstalacao.ForeColor = System.Drawing.Color.DimGray;
            this.txtPastaInstalacao.Name = "txtPastaInstalacao";
            this.txtPastaInstalacao.TextChanged += new System.EventHandler(this.TxtInstallFolder_TextChanged);
            this.txtPastaInstalacao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtInstallFolder_KeyPress);
            // 
            // cmdBrowserFolder
            // 
            this.cmdBrowserFolder.BackColor = System.Drawing.Color.FromArgb(34, 120, 170);
            resources.ApplyResources(this.cmdBrowserFolder, "cmdBrowserFolder");
            this.cmdBrowserFolder.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cmdBrowserFolder.FlatAppearance.BorderSize = 0;
            this.cmdBrowserFolder.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.cmdBrowserFolder.Name = "cmdBrowserFolder";
            this.cmdBrowserFolder.UseVisualStyleBackColor = false;
            this.cmdBrowserFolder.Click += new System.EventHandler(this.CmdBrowserFolder_Click);
            // 
            // linkLicense
            // 
            resources.ApplyResources(this.linkLicense, "linkLicense");
            this.linkLicense.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLicense.LinkColor = System.Drawing.Color.FromArgb(34, 120, 170);
            this.linkLicense.Name = "linkLicense";
            this.linkLicense.TabStop = true;
            this.linkLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLicense_LinkClicked);
            // 
            // lblAccept
            // 
            resources.ApplyResources(this.lblAccept, "lblAccept");
            this.lblAccept.ForeColor = System.Drawing.Color.DimGray;
            this.lblAccept.Name = "lblAccept";
            this.lblAccept.Click += new System.EventHandler(this.LblAccept_Click);
            // 
            // lcircleLoading
            // 
            this.lcircleLoading.Active = true;
            resources.ApplyResources(this.lcircleLoading, "lcircleLoading");
            this.lcircleLoading.BackColor = System.Drawing.Color.Transparent;
            this.lcircleLoading.Color = System.Drawing.Color.DodgerBlue;
            this.lcircleLoading.InnerCircleRadius = 8;
            this.lcircleLoading.Name = "lcircleLoading";
            this.lcircleLoading.NumberSpoke = 24;
            this.lcircleLoading.OuterCircleRadius = 9;
            this.lcircleLoading.RotationSpeed = 50;
            this.lcircleLoading.SpokeThickness = 4;
            this.lcircleLoading.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.IE7;
            // 
            // lnkProxyConfig
            // 
            resources.ApplyResources(this.lnkProxyConfig, "lnkProxyConfig");
            this.lnkProxyConfig.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkProxyConfig.LinkColor = System.Drawing.Color.FromArgb(34, 120, 170);
            this.lnkProxyConfig.Name = "lnkProxyConfig";
            this.lnkProxyConfig.TabStop = true;
            this.lnkProxyConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkProxyConfig_LinkClicked);
            // 
            // lblWelcomeHeader
            // 
            this.lblWelcomeHeader.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblWelcomeHeader, "lblWelcomeHeader");
            this.lblWelcomeHeader.ForeColor = System.Drawing.Color.Black;
            this.lblWelcomeHeader.Name = "lblWelcomeHeader";
            // 
            // lnkManual
            // 
            resources.ApplyResources(this.lnkManual, "lnkManual");
            this.lnkManual.Name = "lnkManual";
            this.lnkManual.TabStop = true;
            this.lnkManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkManual_LinkClicked);
            // 
            // lnkFAQ
            // 
            resources.ApplyResources(this.lnkFAQ, "lnkFAQ");
            this.lnkFAQ.Name = "lnkFAQ";
            this.lnkFAQ.TabStop = true;
            this.lnkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkFAQ_LinkClicked);
            // 
            // lnkAdvancedConfigurations
            // 
            resources.ApplyResources(this.lnkAdvancedConfigurations, "lnkAdvancedConfigurations");
            this.lnkAdvancedConfigurations.Name = "lnkAdvancedConfigurations";
            this.lnkAdvancedConfigurations.TabStop = true;
            this.lnkAdvancedConfigurations.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAdvancedConfigurations_LinkClicked);
            // 
            // txtProductLicence
            // 
            resources.ApplyResources(this.txtProductLicence, "txtProductLicence");
            this.txtProductLicence.ForeColor = System.Drawing.Color.DimGray;
            this.txtProductLicence.Name = "txtProductLicence";
            // 
            // cmbProductLicence
            // 
            resources.ApplyResources(this.cmbProductLicence, "cmbProductLicence");
            this.cmbProductLicence.ForeColor = System.Drawing.Color.DimGray;
            this.cmbProductLicence.FormattingEnabled = true;
            this.cmbProductLicence.Name = "cmbProductLicence";
            this.cmbProductLicence.SelectedIndexChanged += new System.EventHandler(this.CmbProductLicence_SelectedIndexChanged);
            this.cmbProductLicence.Click += new System.EventHandler(this.CmbProductLicence_Click);
            this.cmbProductLicence.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CmbProductLicence_KeyPress);
            // 
            // CtlWelcome
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbProductLicence);
            this.Controls.Add(this.txtProductLicence);
            this.Controls.Add(this.lnkAdvancedConfigurations);
            this.Controls.Add(this.lnkProxyConfig);
            this.Controls.Add(this.lnkManual);
            this.Controls.Add(this.lnkFAQ);
            this.Controls.Add(this.lblWelcomeHeader);
            this.Controls.Add(this.lcircleLoading);
            this.Controls.Add(this.linkLicense);
            this.Controls.Add(this.cmdBrowserFolder);
            this.Controls.Add(this.lblTipoInstalacao);
            this.Controls.Add(this.cmbTipoInstalacao);
            this.Controls.Add(this.lblPastaInstalacao);
            this.Controls.Add(this.txtPastaInstalacao);
            this.Controls.Add(this.chkAcceptTerms);
            this.Controls.Add(this.lblDisclaimer);
            this.Controls.Add(this.lblAccept);
            this.Name = "CtlWelcome";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox chkAcceptTerms;
        private System.Windows.Forms.Label lblDisclaimer;
        private System.Windows.Forms.Label lblTipoInstalacao;
        private System.Windows.Forms.ComboBox cmbTipoInstalacao;
        private System.Windows.Forms.Label lblPastaInstalacao;
        private System.Windows.Forms.TextBox txtPastaInstalacao;
        private System.Windows.Forms.Button cmdBrowserFolder;
        private System.Windows.Forms.LinkLabel linkLicense;
        private System.Windows.Forms.Label lblAccept;
        private MRG.Controls.UI.LoadingCircle lcircleLoading;
        private System.Windows.Forms.LinkLabel lnkProxyConfig;
        private System.Windows.Forms.Label lblWelcomeHeader;
        private System.Windows.Forms.LinkLabel lnkManual;
        private System.Windows.Forms.LinkLabel lnkFAQ;
        private System.Windows.Forms.LinkLabel lnkAdvancedConfigurations;
        private System.Windows.Forms.Label txtProductLicence;
        private System.Windows.Forms.ComboBox cmbProductLicence;
    }
}
