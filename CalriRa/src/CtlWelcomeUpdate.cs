/*
 * Runs the welcome page of the update flow. On entry it applies branding, records the install type
 * and path in ModulesConfig, and starts a background chain. That chain checks connectivity, may
 * self-update the setup program, then searches for updates through DCManager and DccManager.
 * Results from the worker thread reach the controls only through BeginInvoke. VerifyProceed keeps
 * Next disabled while noConnectivity is true, the loading circle is visible or the terms box is
 * unchecked. When no updates are found the page logs, marks the outcome NOMODULES and jumps to the
 * finish step.
 */
using MRG.Controls.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalriRa.Core;
using CalriRa.Core.Helpers;
using Res = CalriRa.Properties.Resources;

namespace CalriRa
{
    public class CtlWelcomeUpdate : BaseWizardStep
    {
        private bool requirementsValidation;
        /// <summary>
        /// Starts true, so Next stays disabled and the proxy or no-connectivity text shows until
        /// the background check succeeds.
        /// </summary>
        private bool noConnectivity = true;

        #region ctor

        public CtlWelcomeUpdate()
        {
            InitializeComponent();
            // Places the license link just right of the accept label, so the two read as one line
            // whatever width the resources give the label.
            linkLicense.Left = lblAccept.Left + lblAccept.Width;
        }
        #endregion

        #region CalriRaControl members

        public override bool CanEnterStep()
        {
            return true;
        }

        public override bool CanExitStep(bool forward)
        {
            // Refreshes the button state but never blocks leaving; Next itself is gated by
            // VerifyProceed.
            VerifyProceed();

            return true;
        }

        public override void EnterStep()
        {
            lblWelcomeHeader.Text = string.Format(CultureInfo.InvariantCulture, Res.RES_UpdateWelcomeMessage, BrandingConfig.ProductName);
            
            //Branding fonts and colors
            lblWelcomeHeader.Font = new Font(BrandingConfig.HeaderFontName, BrandingConfig.HeaderFontSize, FontStyle.Bold);
            lblWelcomeHeader.ForeColor = BrandingConfig.HeaderFontColor;
            lblWelcomeHeader.BackColor = Color.Transparent;

            lblUpdateStatus.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize, FontStyle.Bold);
            lblUpdateStatus.ForeColor = BrandingConfig.BaseElementsFontColor;
            lblUpdateStatus.BackColor = Color.Transparent;

            chkAcceptTerms.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize, FontStyle.Bold);

            lblDisclaimer.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize - 1F);

            linkLicense.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkProxyConfig.LinkColor = BrandingConfig.HighlightActiveBackColor;

            lnkFAQ.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize - 1F);
            lnkManual.Font = lnkFAQ.Font;

            lnkFAQ.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkManual.LinkColor = BrandingConfig.HighlightActiveBackColor;

            lcircleLoading.Color = BrandingConfig.HighlightActiveBackColor;
            
            //Update UI
            VerifyProceed();

            // Must run before CheckRequirements, because SendUpdateRequest parses the
            // userInstallType value written here.
            PreloadExistingData();

            CheckRequirements();

            //Inicializar a lista de itens que não vão ser instalados
            if (!StepConfigurations.ContainsKey("AvoidProductsToDownload")) StepConfigurations.Add("AvoidProductsToDownload", new List<string>() { "SQL Express" });
        }

        public override bool IsStepNeeded()
        {
            //true default para instalação
            return true;
        }

        public override bool CanRecedStep()
        {
            //Anteceder no modo de atualização deverá ser sempre inválido
            return false;
        }

        public override void ExitStep()
        {
            // Guarantees the key exists for later steps even when the step is left by a link
            // rather than by Next.
            if (!StepConfigurations.ContainsKey("AvoidProductsToDownload")) StepConfigurations.Add("AvoidProductsToDownload", new List<string>() { "SQL Express" });
        }

        public override string NextButtonText(string txtNextButton)
        {
            // The incoming text is ignored, and only UpdateMode picks the label.
            return UpdateMode ? Res.RES_Update : Res.RES_Install;
        }
        #endregion

        #region Infrastructure methods

        private void CheckRequirements()
        {
            lblDisclaimer.Text = string.Format(CultureInfo.InvariantCulture, Res.RES_VerifyingConnectivity, Environment.NewLine);
            lnkProxyConfig.Visible = false;
            lnkProxyConfig.Left = lnkFAQ.Left;
            StartLoadingCircle();

            // The connectivity check runs on a worker thread. Every later control change in this
            // chain is posted through BeginInvoke, because the continuations are not on the UI
            // thread.
            Task.Factory.StartNew(() =>
            {
                // First, let's check connectivity
                noConnectivity = !HttpHelper.CheckConnectivity(ModulesConfig);
            }).ContinueWith(a =>
            {
                // This continuation has no options, so it runs after the check whether or not the
                // check threw. If it threw, noConnectivity keeps its prior value.
                if (noConnectivity)
                {
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        lblUpdateStatus.Text = Res.RES_StatusNoConnectivity;
                        lnkProxyConfig.Visible = true;
                        if (ModulesConfig.Attribute("proxyConfig") == null)
                            lblDisclaimer.Text = Res.RES_ConfigProxy;
                        else
                            lblDisclaimer.Text = Res.RES_NoConnectivity;
                    }));
                }
                else
                {
                    // May post Application.Exit when a setup self-update starts. Being
                    // asynchronous, it does not stop the rest of this continuation on its own.
                    CheckForNewSetupVersions();

                    BeginInvoke((MethodInvoker) (() =>
                    {
                        if(DccManager.IsServer)
                        {
                            lblUpdateStatus.Text = Res.RES_SearchingUpdates;
                            lblDisclaimer.Text = Res.RES_SearchingUpdates;
                        }
                    }));

                    if (!noConnectivity)
                    {
                        // It is... so let's check for updates
                        SendUpdateRequest();
                    }

                    // Posted after SendUpdateRequest returns, so the counts read here reflect the
                    // finished searches.
                    BeginInvoke((MethodInvoker) (() =>
                    {
                        lblDisclaimer.Text = Res.RES_AcceptEula;
                        if (DCManager.UpdateCount > 0 || DccManager.UpdateCount > 0)
                            lblUpdateStatus.Text = Res.RES_NewVersionsAvailable;
                        else
                        {
                            // With zero updates from both managers, the logs are written beside
                            // the executable, the outcome becomes NOMODULES and the wizard moves
                            // to the "finish" step.
                            Log.LogEvent(Res.RES_NoModules);
                            Log.WriteToFile(Path.Combine(Application.StartupPath, "Installation.Log"));
                            Log.WriteEventsToFile(Path.Combine(Application.StartupPath, "InstallationEvents.Log"));
                            ModulesConfig.SetAttributeValue("userInstallOutcome", "NOMODULES");
                            RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("finish")));
                        }
                    }));
                }

                // Runs on both paths so the loading circle always stops; StopLoadingCircle then
                // calls VerifyProceed, which may enable Next.
                BeginInvoke((MethodInvoker)(() =>
                {
                    StopLoadingCircle();
                    lblDisclaimer.Left = lnkFAQ.Left;
                }));
            }).ContinueWith(b =>
            {
                // A failed self-update check or update search is logged and shown, and leaves the
                // step as without connectivity.
                noConnectivity = true;
                // b.Exception is the AggregateException of the faulted continuation, and its
                // InnerException carries the original error. This path also stops the circle,
                // because the closing BeginInvoke above is never reached when an earlier call
                // throws.
                Log.LogError("Update search failed: " + b.Exception.InnerException.Message);
                BeginInvoke((MethodInvoker)(() =>
                {
                    lblUpdateStatus.Text = b.Exception.InnerException.Message;
                    lnkProxyConfig.Visible = true;
                    StopLoadingCircle();
                    lblDisclaimer.Left = lnkFAQ.Left;
                }));
            }, TaskContinuationOptions.OnlyOnFaulted);

            
        }

        /// <summary>
        /// Runs on the worker thread inside the continuation, so the two-second sleep delays only
        /// the background chain, not the UI. The manager is disposed when the using block ends.
        /// </summary>
        private void CheckForNewSetupVersions()
        {
            // Check if we should auto-update Setup
            using(var setupAutoUpdateManager = new SetupAutoUpdateManager(Log, ModulesConfig, BrandingConfig.PackageName, UpdateMode))
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    Log.LogEvent(Res.RES_SearchSetupUpdates);
                    lblUpdateStatus.Text = Res.RES_SearchSetupUpdates;
                }));

                // If no newer setup version is found, nothing else happens and the update search
                // goes on.
                if (setupAutoUpdateManager.CheckForNewSetupVersion())
                {
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        Log.LogEvent(Res.RES_NewSetupVersionFound);
                        lblUpdateStatus.Text = Res.RES_NewSetupVersionFound;
                    }));

                    // Sleep 2 seconds, so that the user has the time to read the Label text
                    Thread.Sleep(2000);
                    if (setupAutoUpdateManager.ExecuteSetupAutoUpdate())
                    {
                        BeginInvoke((MethodInvoker)(() => Application.Exit()));
                    }
                }
            }
        }

        /// <summary>
        /// Only a server initializes and searches through DCManager. On other machines dccPath
        /// stays empty when handed to DccManager.
        /// </summary>
        private void SendUpdateRequest()
        {
            string dccPath = string.Empty;

            if (DccManager.IsServer)
            {
                DCManager.InitializeDeploymentCenterConnection(ModulesConfig);

                // Parses the value PreloadExistingData stored; parsing uses the invariant culture
                // so the number reads the same under any locale.
                DCManager.InstallType = int.Parse(ModulesConfig.Attribute("userInstallType").Value, CultureInfo.InvariantCulture);
                
                // The handler is attached only for the length of the search, and finally removes
                // it even when SearchUpdates throws.
                DCManager.StatusUpdate += DcManager_StatusUpdate;
                try
                {
                    DCManager.SearchUpdates(ModulesConfig);
                }
                finally
                {
                    DCManager.StatusUpdate -= DcManager_StatusUpdate;
                }

                dccPath = DCManager.DCPath;

                // The cast relies on EnterStep and ExitStep storing a List<string> under this key.
                if (StepConfigurations.ContainsKey("AvoidProductsToDownload"))
                    DCManager.RemoveProductsFromDownloadAndInstall((List<string>)StepConfigurations["AvoidProductsToDownload"]);
            }

            // The network install type also searches through DccManager, using the server path (if
            // any) and DCManager.ChosenProductIndex.
            if (DCManager.InstallType == Constants.InstallRede) // Instalação de tipo rede
            {
                DccManager.SearchUpdates(ModulesConfig, dccPath, DCManager.ChosenProductIndex);
            }
        }

        private void DcManager_StatusUpdate(object sender, EventArgs e)
        {
            // StatusUpdate can be raised from the worker thread, so the label change is posted to
            // the UI thread. The cast assumes the sender always passes StatusUpdateEventArgs.
            BeginInvoke((MethodInvoker)(() => lblDisclaimer.Text = ((StatusUpdateEventArgs)e).Text));
        }

        private void PreloadExistingData()
        {
            // Read on every machine type and stored as userInstallPath at the end.
            string installationPath = InstallationHelper.GetWindowsServiceVariable("SYSTEMINSTALLDIR");

            if (DccManager.IsServer)
            {
                // A server whose INST_TYPE matches Constants.Rede, ignoring case, gets
                // InstallRede, and any other value gets InstallMonoposto. Non-servers always get
                // InstallPosto.
                if (InstallationHelper.GetInstallationVariable(ModulesConfig, "INST_TYPE", true, string.Empty).Equals(Constants.Rede, StringComparison.OrdinalIgnoreCase))
                    ModulesConfig.SetAttributeValue("userInstallType", Constants.InstallRede);
                else
                    ModulesConfig.SetAttributeValue("userInstallType", Constants.InstallMonoposto);
            }
            else
                ModulesConfig.SetAttributeValue("userInstallType", Constants.InstallPosto);

            ModulesConfig.SetAttributeValue("userInstallPath", installationPath);
        }

        private void StartLoadingCircle()
        {
            lcircleLoading.Active = true;
            lcircleLoading.Visible = true;
            // Next waits while the circle turns, as VerifyProceed has it.
            RaiseUpdateUIEvent(new WizardStepEventArgs(false, true, false));
        }

        private void StopLoadingCircle()
        {
            lcircleLoading.Active = false;
            lcircleLoading.Visible = false;
            // Hiding the circle before VerifyProceed matters, because VerifyProceed treats a
            // visible circle as a reason to keep Next disabled.
            VerifyProceed();
        }
        #endregion

        #region Eventos Handler

        private void ChkAcceptTerms_CheckedChanged(object sender, EventArgs e)
        {
            VerifyProceed();
        }

        private void VerifyProceed()
        {
            // The proxy prompt appears when no proxyConfig attribute exists; otherwise the plain
            // no-connectivity text appears.
            if(noConnectivity)
            {
                if (ModulesConfig.Attribute("proxyConfig") == null)
                    lblDisclaimer.Text = Res.RES_ConfigProxy;
                else
                    lblDisclaimer.Text = Res.RES_NoConnectivity;
                // In every case the first argument is true only when connectivity is present, the
                // terms box is checked and the circle is hidden.
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, true, false));
            }
            else if (chkAcceptTerms.CheckState != CheckState.Checked || noConnectivity || lcircleLoading.Visible)
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, true, false));
            else
                RaiseUpdateUIEvent(new WizardStepEventArgs(true, true, false));
        }

        // Tapar o caracter que faz beep quando no combobox da instalação escolhida
        private void CmbTipoInstalacao_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void LblAccept_Click(object sender, EventArgs e)
        {
            // Toggling Checked raises CheckedChanged, which runs VerifyProceed as if the box
            // itself were clicked.
            chkAcceptTerms.Checked = !chkAcceptTerms.Checked;
        }

        private void LinkLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // ExitStep runs first, so the avoided-products list exists before the wizard shows the
            // "eula" step.
            ExitStep();
            RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("eula")));
        }

        private void LnkProxyConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExitStep();
            // The "proxy" step is shown the same way; connectivity is checked again only when this
            // page's EnterStep runs again.
            RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("proxy")));
        }

        private void LnkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Failures to open the URL are written to the console only, and the user sees
                // nothing.
                System.Diagnostics.Process.Start(BrandingConfig.FaqURL);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while opening the URL: " + ex.Message);
            }
        }

        private void LnkManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(BrandingConfig.ManualURL);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while opening the URL: " + ex.Message);
            }
        }

        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlWelcomeUpdate));
            this.chkAcceptTerms = new System.Windows.Forms.CheckBox();
            this.lblDisclaimer = new System.Windows.Forms.Label();
            this.linkLicense = new System.Windows.Forms.LinkLabel();
            this.lblAccept = new System.Windows.Forms.Label();
            this.lcircleLoading = new MRG.Controls.UI.LoadingCircle();
            this.lnkProxyConfig = new System.Windows.Forms.LinkLabel();
            this.lblWelcomeHeader = new System.Windows.Forms.Label();
            this.lnkManual = new System.Windows.Forms.LinkLabel();
            this.lnkFAQ = new System.Windows.Forms.LinkLabel();
            this.lblUpdateStatus = new System.Windows.Forms.Label();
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
            // linkLicense
            // 
            resources.ApplyResources(this.linkLicense, "linkLicense");
            this.linkLicense.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLicense.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(120)))), ((int)(((byte)(170)))));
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
            this.lnkProxyConfig.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(120)))), ((int)(((byte)(170)))));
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
            // lblUpdateStatus
            // 
            resources.ApplyResources(this.lblUpdateStatus, "lblUpdateStatus");
            this.lblUpdateStatus.ForeColor = System.Drawing.Color.DimGray;
            this.lblUpdateStatus.Name = "lblUpdateStatus";
            // 
            // CtlWelcomeUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblUpdateStatus);
            this.Controls.Add(this.lnkManual);
            this.Controls.Add(this.lnkFAQ);
            this.Controls.Add(this.lblWelcomeHeader);
            this.Controls.Add(this.lnkProxyConfig);
            this.Controls.Add(this.lcircleLoading);
            this.Controls.Add(this.linkLicense);
            this.Controls.Add(this.chkAcceptTerms);
            this.Controls.Add(this.lblDisclaimer);
            this.Controls.Add(this.lblAccept);
            this.Name = "CtlWelcomeUpdate";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox chkAcceptTerms;
        private Label lblDisclaimer;
        private LinkLabel linkLicense;
        private Label lblAccept;
        private LoadingCircle lcircleLoading;
        private LinkLabel lnkProxyConfig;
        private Label lblWelcomeHeader;
        private LinkLabel lnkManual;
        private LinkLabel lnkFAQ;
        private Label lblUpdateStatus;
        private System.ComponentModel.IContainer components;
    }
}
