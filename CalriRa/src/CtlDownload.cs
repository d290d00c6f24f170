/*
 * Runs the installation on a background task and keeps the step's label and loading circle current
 * through BeginInvoke. EnterStep styles the controls from BrandingConfig, shows Next disabled,
 * starts Install, and enables Next once that task ends. Install takes the product list and package
 * folder from DCManager on a server and from DccManager otherwise. It relies on the wizard having
 * set ModulesConfig, BrandingConfig, both managers and Log before the step is entered.
 */
using MRG.Controls.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalriRa.Core;
using CalriRa.Core.DeploymentCenter;
using CalriRa.Core.Helpers;
using CalriRa.Core.Managers;
using Res = CalriRa.Properties.Resources;

namespace CalriRa
{
    /// <summary>
    /// Wizard step that installs what the Deployment Center offers. A server downloads the products
    /// newer than the installed ones into its DCC folder, then installs them; a workstation installs
    /// them from the server's DCC folder. The step then records the installation, saves the service
    /// credentials, sets userInstallOutcome (OK, RESTART or NOK), writes both logs and lets Next go on.
    /// </summary>
    public class CtlDownload : BaseWizardStep
    {
        #region ctor
        /// <summary>
        /// StepConfigurations starts empty, so the AvoidProductsToDownload lookup in Install finds
        /// nothing unless the dictionary is filled or replaced first.
        /// </summary>
        public CtlDownload()
        {
            InitializeComponent();
            StepConfigurations = new Dictionary<string, object>();
        }
        #endregion

        #region CalriRaControl members

        public override void EnterStep()
        {
            // RES_InstallHeader is a format string that takes the product name as its first
            // argument.
            lblDownloadHeader.Text = string.Format(CultureInfo.InvariantCulture, Res.RES_InstallHeader, BrandingConfig.ProductName);
            lblDownloadHeader.Font = new Font(BrandingConfig.HeaderFontName, BrandingConfig.HeaderFontSize, FontStyle.Bold);
            lblDownloadHeader.ForeColor = BrandingConfig.HeaderFontColor;
            lblStatus.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize);
            lblStatus.ForeColor = BrandingConfig.BaseElementsFontColor;
            lcircleLoading.Color = BrandingConfig.HighlightActiveBackColor;
            lcircleLoading.Active = true;
            lcircleLoading.Visible = true;

            // Next is visible but disabled and Previous is hidden, so the user cannot leave while
            // the work runs.
            RaiseUpdateUIEvent(new WizardStepEventArgs(false, false, true, false));

            // The work runs off the UI thread; the step's controls are updated through BeginInvoke.
            Task.Factory.StartNew(Install).ContinueWith(a => BeginInvoke((MethodInvoker)(() =>
            {
                // This runs on the UI thread once Install's task has ended, whether or not
                // products failed, and then enables Next.
                lcircleLoading.Active = false;
                lcircleLoading.Visible = false;
                lblStatus.Text = Res.RES_InstallationDone;
                RaiseUpdateUIEvent(new WizardStepEventArgs(true, false, true, false));
            })));
        }

        /// <summary>
        /// Going back is refused here, and ShowPreviousButton hides the button whatever it is
        /// given.
        /// </summary>
        public override bool CanRecedStep()
        {
            return false;
        }

        public override bool ShowPreviousButton(bool btnVisible)
        {
            return false;
        }
        #endregion

        #region Infrastructure methods

        /// <summary>
        /// Runs on a worker thread. failed records any product or overall error, and reboot
        /// collects the products' reboot flags; the two together decide the outcome.
        /// </summary>
        private void Install()
        {
            bool failed = false;
            bool reboot = false;

            try
            {
                IList<DeploymentCenterProduct> products;
                string packagesPath;

                // In install mode the install type comes from userInstallType; in update mode
                // DCManager keeps the value it already has. A missing or non-numeric value throws
                // and is caught below.
                if (!UpdateMode)
                    DCManager.InstallType = int.Parse(ModulesConfig.Attribute("userInstallType").Value, CultureInfo.InvariantCulture);

                if (DccManager.IsServer)
                {
                    // In update mode the welcome step has searched already.
                    if (!UpdateMode)
                    {
                        DCManager.InitializeDeploymentCenterConnection(ModulesConfig);
                        // The handler forwards search status texts to the label only during the
                        // search, and is then removed so that no second handler builds up.
                        DCManager.StatusUpdate += DcManager_StatusUpdate;
                        DCManager.SearchUpdates(ModulesConfig);
                        DCManager.StatusUpdate -= DcManager_StatusUpdate;
                        // Another step may list product names to skip; the stored value must be a
                        // List<string>.
                        if (StepConfigurations.ContainsKey("AvoidProductsToDownload"))
                            DCManager.RemoveProductsFromDownloadAndInstall((List<string>)StepConfigurations["AvoidProductsToDownload"]);
                    }
                    products = DCManager.Products;
                    packagesPath = DCManager.DCPath;
                }
                else
                {
                    // An empty dccPath makes DccManager read the DCC folder beside the setup.
                    if (!UpdateMode)
                        DccManager.SearchUpdates(ModulesConfig, string.Empty, DCManager.ChosenProductIndex);
                    products = DccManager.Products;
                    packagesPath = DccManager.DccPath;
                }

                DownloadManager downloadManager = new DownloadManager();
                InstallManager installManager = new InstallManager();
                // ToList iterates a snapshot of the manager's list.
                foreach (DeploymentCenterProduct product in products.ToList())
                {
                    // Each product has its own try, so one failure is logged and the loop goes on
                    // to the next product.
                    try
                    {
                        // Only a server downloads; a workstation installs straight from the
                        // server's DCC folder.
                        if (DccManager.IsServer)
                        {
                            ShowStatus(Res.RES_DownloadingProduct, product.Name);
                            downloadManager.Download(ModulesConfig, product, packagesPath);
                        }
                        ShowStatus(Res.RES_InstallingProduct, product.Name);
                        installManager.Install(ModulesConfig, product, packagesPath);

                        Log.LogInstallEvent(product.Name, product.Version, InstallEventType.Success);
                        // A single product needing a reboot makes the outcome RESTART, unless
                        // something failed.
                        reboot |= product.Reboot;
                        if (product.Reboot)
                            Log.LogInstallEvent(product.Name, Res.RES_MustReboot, InstallEventType.Reboot);
                    }
                    catch (Exception ex)
                    {
                        failed = true;
                        Log.LogInstallEvent(product.Name, ex.Message, InstallEventType.Error);
                    }
                }

                // The installation is registered even when some products failed.
                installManager.RegisterInstallation(ModulesConfig);
                if (ModulesConfig.Attribute("dccLogin") != null)
                {
                    // This runs only when dccLogin is present; dccDomain and dccPassword must then
                    // exist too.
                    EncryptionHelper.SetImpersonationCredentials(ModulesConfig.Attribute("dccDomain").Value, ModulesConfig.Attribute("dccLogin").Value, ModulesConfig.Attribute("dccPassword").Value);
                }
            }
            catch (Exception ex)
            {
                // Catches errors outside the per-product loop, such as in the search, parsing or
                // registration, and logs them under the product name.
                failed = true;
                Log.LogInstallEvent(BrandingConfig.ProductName, ex.Message, InstallEventType.Error);
            }

            // A failure outranks a reboot: failed with reboot gives NOK, no failure with reboot
            // gives RESTART, and otherwise the outcome is OK.
            ModulesConfig.SetAttributeValue("userInstallOutcome", failed ? "NOK" : reboot ? "RESTART" : "OK");
            // Both logs are written beside the executable before the continuation enables Next.
            Log.WriteToFile(Path.Combine(Application.StartupPath, "Installation.log"));
            Log.WriteEventsToFile(Path.Combine(Application.StartupPath, "InstallationEvents.log"));
        }

        private void ShowStatus(string format, string product)
        {
            // Install runs off the UI thread, so the label is updated through BeginInvoke; the
            // product name fills the format's first argument.
            BeginInvoke((MethodInvoker)(() => lblStatus.Text = string.Format(CultureInfo.CurrentCulture, format, product)));
        }

        private void DcManager_StatusUpdate(object sender, EventArgs e)
        {
            // The cast expects the manager to raise StatusUpdateEventArgs.
            BeginInvoke((MethodInvoker)(() => lblStatus.Text = ((StatusUpdateEventArgs)e).Text));
        }
        #endregion

        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent does not assign components, so the null check guards the
            // dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts and positions come from the resource file through ApplyResources; EnterStep later
        /// replaces the fonts and colours with branding values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlDownload));
            this.lblDownloadHeader = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lcircleLoading = new MRG.Controls.UI.LoadingCircle();
            this.SuspendLayout();
            // 
            // lblDownloadHeader
            // 
            resources.ApplyResources(this.lblDownloadHeader, "lblDownloadHeader");
            this.lblDownloadHeader.Name = "lblDownloadHeader";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.ForeColor = System.Drawing.Color.DimGray;
            this.lblStatus.Name = "lblStatus";
            // 
            // lcircleLoading
            // 
            resources.ApplyResources(this.lcircleLoading, "lcircleLoading");
            this.lcircleLoading.BackColor = System.Drawing.Color.Transparent;
            this.lcircleLoading.InnerCircleRadius = 8;
            this.lcircleLoading.Name = "lcircleLoading";
            this.lcircleLoading.NumberSpoke = 24;
            this.lcircleLoading.OuterCircleRadius = 9;
            this.lcircleLoading.RotationSpeed = 50;
            this.lcircleLoading.SpokeThickness = 4;
            this.lcircleLoading.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.IE7;
            // 
            // CtlDownload
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lcircleLoading);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblDownloadHeader);
            this.Name = "CtlDownload";
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblDownloadHeader;
        private Label lblStatus;
        private LoadingCircle lcircleLoading;
        private System.ComponentModel.IContainer components;
    }
}
