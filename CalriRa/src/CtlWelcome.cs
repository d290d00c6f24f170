/*
 * Runs the installer wizard's opening step, which collects an install type (server, workstation,
 * or migration from a detected previous version), an install folder, a licence edition and
 * acceptance of the terms, and decides when Next may be used. EnterStep applies branding, fills
 * the combo boxes on first entry, seeds default SQL settings in the shared StepConfigurations
 * dictionary, then starts a background connectivity check that, when online, looks for a newer
 * setup and may exit the application to run it. VerifyProceed is where the Next state and
 * disclaimer text are recomputed; it is called after input changes and whenever the loading
 * spinner is toggled. StoreInformation writes the choices back as attributes on ModulesConfig
 * before the step is left or before jumping to the eula, proxy or sql steps, so EnterStep can
 * restore them on a later visit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Linq;
using MRG.Controls.UI;
using CalriRa.Core;
using CalriRa.Helpers;

using CalriRa.Properties;

namespace CalriRa
{
    public partial class CtlWelcome : BaseWizardStep
    {
        /// <summary>
        /// Set in the constructor from the productsConfig element of the executable's own config
        /// file.
        /// </summary>
        private XElement productsConfig;
        /// <summary>
        /// Starts true so that VerifyProceed keeps Next disabled until the background check in
        /// CheckRequirements proves connectivity; it is written on a worker task and read later by
        /// the continuation and on the UI thread.
        /// </summary>
        private bool noConnectivity = true;

        public CtlWelcome()
        {
            InitializeComponent();

            // Places the licence link immediately after the accept label so the two read as one
            // line; this needs the label's designer-applied position and width, so it has to
            // follow InitializeComponent.
            linkLicense.Left = lblAccept.Left + lblAccept.Width;

            this.StepConfigurations = new Dictionary<string, object>();
            cmbTipoInstalacao.Cursor = Cursors.Arrow;

            // The file loaded is the running executable's path with ".config" appended, e.g.
            // app.exe gives app.exe.config; First throws InvalidOperationException if no
            // productsConfig element exists, so construction fails in that case.
            XDocument doc = XDocument.Load(Application.ExecutablePath + ".config", LoadOptions.None);
            productsConfig = doc.Descendants("productsConfig").First();
        }

        /// <summary>
        /// Entries that are ProductVersion objects are displayed through the localized migration
        /// template with the version's string form as argument; plain string entries such as the
        /// server and workstation labels are shown unchanged.
        /// </summary>
        private void cmbTipoInstalacao_Format(object sender, ListControlConvertEventArgs e)
        {

            if (e.Value.GetType().Equals(typeof(ProductVersion)))
            {
                e.Value = string.Format(CultureInfo.CurrentCulture, Resources.RES_MigrateFromPreviousVersion, e.Value);
            }
        }

        public override bool CanEnterStep()
        {
            return true;
        }

        /// <summary>
        /// Going forward with a previous version selected and no confirmed SQL connection, the
        /// choices are saved, the sql step is shown, and ProceedToInstall is set so that EnterStep
        /// jumps straight to download on return; false is returned so the wizard does not navigate
        /// itself. Going back instead opens the welcomehelp step.
        /// </summary>
        public override bool CanExitStep(bool forward)
        {
            var retval = true;

            if (forward)
            {
                VerifyProceed();

                if (cmbTipoInstalacao.SelectedItem.GetType().Equals(typeof(ProductVersion)) && !StepConfigurations.Keys.Contains("SqlServerConnectionSuccessfull"))
                {
                    this.StoreInformation();
                    RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("sql")));
                    // Remove comes before Add because Dictionary.Add throws on a duplicate key,
                    // while Remove on a missing key just returns false.
                    StepConfigurations.Remove("ProceedToInstall");
                    StepConfigurations.Add("ProceedToInstall", true);
                    retval = false;
                }
            }
            else
            {
                RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("welcomehelp")));
                retval = false;
            }

            // The install folder is created on every call, backward as well as forward; an
            // existing folder is not an error for CreateDirectory, but any exception shows the
            // error text in the highlight colour and blocks the exit.
            try
            {
                Directory.CreateDirectory(txtPastaInstalacao.Text);
            }
            catch
            {
                lblDisclaimer.Text = Resources.RES_ErrorCreatingDirectory;
                lblDisclaimer.ForeColor = BrandingConfig.HighlightActiveBackColor;
                return false;
            }

            return retval;
        }

        /// <summary>
        /// Restyles every control from BrandingConfig on each entry, then either forwards to
        /// download (returning from a confirmed SQL check) or fills defaults and starts the
        /// connectivity check.
        /// </summary>
        public override void EnterStep()
        {
            lblWelcomeHeader.Text = string.Format(CultureInfo.InvariantCulture, Resources.RES_FirstWelcomeMessage, BrandingConfig.ProductName);
            
            lblWelcomeHeader.Font = new Font(BrandingConfig.HeaderFontName, BrandingConfig.HeaderFontSize, FontStyle.Bold);
            lblWelcomeHeader.ForeColor = BrandingConfig.HeaderFontColor;
            lblWelcomeHeader.BackColor = Color.Transparent;

            lblTipoInstalacao.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize);
            lblTipoInstalacao.ForeColor = BrandingConfig.BaseElementsFontColor;
            lblPastaInstalacao.Font = lblTipoInstalacao.Font;
            lblPastaInstalacao.ForeColor = lblTipoInstalacao.ForeColor;
            cmbTipoInstalacao.Font = lblTipoInstalacao.Font;
            cmbTipoInstalacao.ForeColor = lblTipoInstalacao.ForeColor;
            txtPastaInstalacao.Font = lblTipoInstalacao.Font;
            txtPastaInstalacao.ForeColor = lblTipoInstalacao.ForeColor;
            cmdBrowserFolder.BackColor = BrandingConfig.HighlightActiveBackColor;
            cmdBrowserFolder.ForeColor = BrandingConfig.HighlightElementsFontColor;

            chkAcceptTerms.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize, FontStyle.Bold);
            chkAcceptTerms.ForeColor = lblTipoInstalacao.ForeColor;
            lblDisclaimer.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize - 1);
            lblDisclaimer.ForeColor = lblTipoInstalacao.ForeColor;
            linkLicense.LinkColor = BrandingConfig.HighlightActiveBackColor;

            lnkProxyConfig.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkFAQ.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize - 1);
            lnkManual.Font = lnkFAQ.Font;
            lnkFAQ.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkManual.LinkColor = BrandingConfig.HighlightActiveBackColor;

            lnkAdvancedConfigurations.Font = lnkFAQ.Font;
            lnkAdvancedConfigurations.LinkColor = BrandingConfig.HighlightActiveBackColor;

            // Both flags present and true means the migration path already passed the sql step, so
            // this step hands off to download without rebuilding its state.
            if (StepConfigurations.ContainsKey("ProceedToInstall") && StepConfigurations.Keys.Contains("SqlServerConnectionSuccessfull") && (bool)StepConfigurations["SqlServerConnectionSuccessfull"] && (bool)StepConfigurations["ProceedToInstall"])
            {
                RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("download")));
            }
            else
            {
                // The single ContainsKey check on SelectedSqlServer guards all four Add calls,
                // which would otherwise throw on a second entry into the step.
                if (!StepConfigurations.ContainsKey("SelectedSqlServer"))
                {
                    StepConfigurations.Add("SqlInstallForder", @"C:\Program Files\Microsoft SQL Server");
                    StepConfigurations.Add("SelectedSqlServer", @".\PRIEXPRESS100");
                    StepConfigurations.Add("SelectedSqlServerUserName", "sa");
                    StepConfigurations.Add("SelectedSqlServerUserPassword", "<SA_PASSWORD>");
                }

                // The list is filled only once, so re-entering the step keeps whatever the user
                // selected before.
                if (cmbTipoInstalacao.Items.Count == 0)
                {
                    if (DccManager.IsServer)
                    {
                        cmbTipoInstalacao.Items.Add(Resources.RES_ServerInstall);
                        cmbTipoInstalacao.Items.Add(Resources.RES_WorkstationInstall);

                        // A userInstallType saved by StoreInformation wins over the config's
                        // defaultInstallation; the value is an index into the two items just
                        // added, e.g. "1" selects the workstation entry.
                        if (ModulesConfig.Attribute("userInstallType") == null)
                        {
                            cmbTipoInstalacao.SelectedIndex = int.Parse(ModulesConfig.Attribute("defaultInstallation").Value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            cmbTipoInstalacao.SelectedIndex = int.Parse(ModulesConfig.Attribute("userInstallType").Value, CultureInfo.InvariantCulture);
                        }

                        // Each previous version is appended and selected in turn, so the last one
                        // listed ends up selected and overrides the saved index; with two previous
                        // versions they land at indexes 2 and 3 and index 3 is selected.
                        if (!UpdateMode && StepsConfig.ProductOperations != null)
                        {
                            foreach (ProductVersion productVersion in StepsConfig.ProductOperations.ProductPreviousVersions)
                            {
                                int index = cmbTipoInstalacao.Items.Add(productVersion);
                                cmbTipoInstalacao.SelectedIndex = index;
                            }
                        }
                    }
                    else
                    {
                        // Non-server machines get one fixed workstation entry, a disabled combo,
                        // and no licence or advanced SQL controls.
                        cmbTipoInstalacao.Items.Add(Resources.RES_Workstation);
                        cmbTipoInstalacao.SelectedIndex = 0;
                        cmbTipoInstalacao.Enabled = false;
                        lnkAdvancedConfigurations.Visible = false;
                        txtProductLicence.Visible = false;
                        cmbProductLicence.Visible = false;
                    }
                }

                lcircleLoading.Color = BrandingConfig.HighlightActiveBackColor;

                // Selecting index 0 fires SelectedIndexChanged, which publishes 0 to
                // DCManager.ChosenProductIndex before the user touches the list.
                if (cmbProductLicence.Items.Count == 0)
                {
                    cmbProductLicence.Items.Add(Resources.RES_EvolutionEssentials);
                    cmbProductLicence.Items.Add(Resources.RES_EvolutionStandard);
                    cmbProductLicence.Items.Add(Resources.RES_EvolutionPlus);

                    cmbProductLicence.SelectedIndex = 0;
                }

                // A path saved on an earlier visit takes precedence over the fixed default;
                // assigning Text fires TextChanged, which calls VerifyProceed.
                if (ModulesConfig.Attribute("userInstallPath") == null)
                {
                    txtPastaInstalacao.Text = @"C:\Program Files\ErpSuite";
                }
                else
                {
                    txtPastaInstalacao.Text = ModulesConfig.Attribute("userInstallPath").Value;
                }

                VerifyProceed();

                // Runs last so the spinner it shows is visible to VerifyProceed, keeping Next
                // disabled while the check is pending.
                CheckRequirements();
            }

        }

        /// <summary>
        /// Called from the continuation in CheckRequirements rather than on the UI thread, which is
        /// why every control update is posted with BeginInvoke; when an update is found and
        /// ExecuteSetupAutoUpdate reports success, an application exit is posted.
        /// </summary>
        private void CheckForNewSetupVersions()
        {
            using (SetupAutoUpdateManager setupAutoUpdateManager = new SetupAutoUpdateManager(Log, ModulesConfig, BrandingConfig.PackageName, UpdateMode))
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    Log.LogEvent(Resources.RES_SearchSetupUpdates);
                    lblDisclaimer.Text = Resources.RES_SearchSetupUpdates;
                }));

                if (setupAutoUpdateManager.CheckForNewSetupVersion())
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        Log.LogEvent(Resources.RES_NewSetupVersionFound);
                        lblDisclaimer.Text = Resources.RES_NewSetupVersionFound;
                    }));

                    // Two-second pause so the "new version found" message stays readable before
                    // the update starts.
                    Thread.Sleep(2000);
                    if (setupAutoUpdateManager.ExecuteSetupAutoUpdate())
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            Application.Exit();
                        }));
                    }
                }
            }

            // Reached when no newer setup exists and also when the update did not report success,
            // putting the disclaimer back to the accept prompt.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                lblDisclaimer.Text = Resources.RES_AcceptEula;
            }));
        }

        public override void ExitStep()
        {
            this.StoreInformation();
        }

        /// <summary>
        /// Persists the choices as attributes on ModulesConfig; EnterStep reads userInstallType and
        /// userInstallPath back on the next visit.
        /// </summary>
        private void StoreInformation()
        {
            // The previous version's own InstallType and configuration folder are stored. For a fresh
            // install, any "previousInstallConfigDir" left over from choosing a migration earlier is removed.
            if (cmbTipoInstalacao.SelectedItem.GetType().Equals(typeof(ProductVersion)))
            {
                ModulesConfig.SetAttributeValue("userInstallType", ((ProductVersion)cmbTipoInstalacao.SelectedItem).InstallType);
                ModulesConfig.SetAttributeValue("previousInstallConfigDir", ((ProductVersion)cmbTipoInstalacao.SelectedItem).InstallConfigPath);
            }
            else
            {
                if (ModulesConfig.Attribute("previousInstallConfigDir") != null)
                {
                    ModulesConfig.Attribute("previousInstallConfigDir").Remove();
                }

                // On a server the combo index itself is saved (0 for the server entry, 1 for the
                // workstation entry, matching the order they were added); elsewhere
                // Constants.InstallPosto is saved.
                ModulesConfig.SetAttributeValue("userInstallType", DccManager.IsServer ? cmbTipoInstalacao.SelectedIndex : Constants.InstallPosto);
            }
            ModulesConfig.SetAttributeValue("userInstallPath", txtPastaInstalacao.Text);
        }

        public override bool IsStepNeeded()
        {
            return true;
        }

        public override bool CanRecedStep()
        {
            return false;
        }

        public override string NextButtonText(System.String txtNextButton)
        {
            if (UpdateMode)
                return Resources.RES_Update;

            return Resources.RES_Install;
        }


        public override bool ShowNextButton(System.Boolean btnVisible)
        {
            return true;
        }

        /// <summary>
        /// Outside update mode the Previous button is labelled Help, matching the backward branch
        /// of CanExitStep that opens welcomehelp.
        /// </summary>
        public override string PreviousButtonText(System.String txtPreviousButton)
        {
            if (!UpdateMode)
                return Resources.RES_Help;

            return base.PreviousButtonText(txtPreviousButton);
        }

        /// <summary>
        /// The Previous button is hidden entirely in update mode.
        /// </summary>
        public override bool ShowPreviousButton(System.Boolean btnVisible)
        {
            return !UpdateMode;
        }

        /// <summary>
        /// Shows the spinner (which disables Next through VerifyProceed), tests connectivity on a
        /// task, and handles the result in a continuation that does its UI work through
        /// BeginInvoke.
        /// </summary>
        private void CheckRequirements()
        {
            lblDisclaimer.Text = string.Format(CultureInfo.InvariantCulture, Resources.RES_VerifyingConnectivity, Environment.NewLine);
            lnkProxyConfig.Visible = false;
            this.StartLoadingCircle();

            Task.Factory.StartNew(() =>
            {
                noConnectivity = !HttpHelper.CheckConnectivity(ModulesConfig);
            }).ContinueWith(a =>
            {
                // Without connectivity the proxy link appears and the message depends on whether a
                // proxyConfig attribute already exists: none prompts for proxy setup, otherwise a
                // plain no-connectivity message.
                if (noConnectivity)
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        lnkProxyConfig.Visible = true;
                        if (ModulesConfig.Attribute("proxyConfig") == null)
                        {
                            lblDisclaimer.Text = Resources.RES_ConfigProxy;
                        }
                        else
                        {
                            lblDisclaimer.Text = Resources.RES_NoConnectivity;
                        }
                    }));
                }
                else
                {
                    this.CheckForNewSetupVersions();
                }

                // Posted in both branches; hiding the spinner calls VerifyProceed, which now sees
                // the final noConnectivity value and sets the Next state accordingly.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.StopLoadingCircle();
                    lblDisclaimer.Left = lnkFAQ.Left;
                }));
            });
        }

        /// <summary>
        /// VerifyProceed is called after toggling visibility because it reads
        /// lcircleLoading.Visible to decide whether Next is allowed.
        /// </summary>
        private void StartLoadingCircle()
        {
            lcircleLoading.Active = true;
            lcircleLoading.Visible = true;
            this.VerifyProceed();
        }

        private void StopLoadingCircle()
        {
            lcircleLoading.Active = false;
            lcircleLoading.Visible = false;
            this.VerifyProceed();
        }

        /// <summary>
        /// The dialog opens at the typed folder when it exists, otherwise at Program Files; a
        /// confirmed choice replaces the text and so triggers VerifyProceed.
        /// </summary>
        private void CmdBrowserFolder_Click(object sender, EventArgs e)
        {
            FolderSelectDialog fsd = new FolderSelectDialog();

            if (Directory.Exists(txtPastaInstalacao.Text))
            { fsd.InitialDirectory = txtPastaInstalacao.Text; }
            else
            { fsd.InitialDirectory = @"C:\Program Files"; }

            if (fsd.ShowDialog())
            {
                txtPastaInstalacao.Text = fsd.FileName;
            }
        }

        private void TxtInstallFolder_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace, separator and control characters pass untouched; any other typed
            // character is tested alone against the pattern, so one of * < > ? " | / fails the
            // match and is dropped by setting Handled, e.g. typing '?' inserts nothing.
            if ((e.KeyChar != (char)8) && (!Char.IsSeparator(e.KeyChar) && (!Char.IsControl(e.KeyChar))))
            {
                Regex rg = new Regex("^[^*<>?\"*|/]+$");
                e.Handled = !rg.IsMatch(e.KeyChar.ToString());
            }
        }

        private void TxtInstallFolder_TextChanged(object sender, EventArgs e)
        {
            this.VerifyProceed();
        }

        /// <summary>
        /// Unticking restores the accept prompt before VerifyProceed recomputes the Next state.
        /// </summary>
        private void ChkAcceptTerms_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkAcceptTerms.Checked)
            {
                lblDisclaimer.Text = Resources.RES_AcceptEula;
            }
            this.VerifyProceed();
        }

        /// <summary>
        /// Checks in order: no connectivity, then an empty folder or unticked terms, then a visible
        /// spinner; only when all pass does it show the success text and pass true as the first
        /// argument, and isVisible is true only on a server outside update mode.
        /// </summary>
        private void VerifyProceed()
        {
            var isVisible = !UpdateMode && DccManager.IsServer;

            lblDisclaimer.ForeColor = lblTipoInstalacao.ForeColor;
            // A height of 0 leaves the height unbounded, so the disclaimer wraps at 350 pixels;
            // the success branch widens the limit to the control's width.
            lblDisclaimer.MaximumSize = new Size(350, 0);

            // Connectivity is checked first, so its message replaces any other disclaimer text
            // until the check succeeds.
            if (noConnectivity)
            {
                if (ModulesConfig.Attribute("proxyConfig") == null)
                {
                    lblDisclaimer.Text = Resources.RES_ConfigProxy;
                }
                else
                {
                    lblDisclaimer.Text = Resources.RES_NoConnectivity;
                }
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, isVisible, true, isVisible));
                return;
            }
            else if (txtPastaInstalacao.Text.Length == 0 || chkAcceptTerms.CheckState != CheckState.Checked)
            {
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, isVisible, true, isVisible));
                return;
            }
            else if (DccManager.IsServer && chkAcceptTerms.CheckState != CheckState.Checked)
            {
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, isVisible, true, isVisible));
                return;
            }
            else if (lcircleLoading.Visible)
            {
                RaiseUpdateUIEvent(new WizardStepEventArgs(false, isVisible, true, isVisible));
                return;
            }
            else
            {
                lblDisclaimer.Text = Resources.RES_VerifyingSucess;
                lblDisclaimer.MaximumSize = new Size(Width, 0);

                RaiseUpdateUIEvent(new WizardStepEventArgs(true, isVisible, true, isVisible));
                return;
            }
        }

        /// <summary>
        /// Swallows all typing so the install type can only be changed by picking from the list.
        /// </summary>
        private void CmbInstallationType_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Same as the install type combo: keyboard input is discarded.
        /// </summary>
        private void CmbProductLicence_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Publishes the chosen licence edition index to DCManager.ChosenProductIndex each time the
        /// selection changes.
        /// </summary>
        private void CmbProductLicence_SelectedIndexChanged(object sender, EventArgs e)
        {
            DCManager.ChosenProductIndex = cmbProductLicence.SelectedIndex;
        }
        
        /// <summary>
        /// Only previous-version selections are recorded, under SelectedErpInstance; picking a
        /// server or workstation entry afterwards leaves an earlier entry in the dictionary.
        /// </summary>
        private void cmbTipoInstalacao_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTipoInstalacao.SelectedItem.GetType().Equals(typeof(ProductVersion)))
            {
                var selectedProduct = (ProductVersion)cmbTipoInstalacao.SelectedItem;

                StepConfigurations.Remove("SelectedErpInstance");
                StepConfigurations.Add("SelectedErpInstance", selectedProduct);
            }
        }

        /// <summary>
        /// Lets the label act as part of the checkbox; changing Checked fires CheckedChanged and so
        /// VerifyProceed.
        /// </summary>
        private void LblAccept_Click(object sender, EventArgs e)
        {
            chkAcceptTerms.Checked = !chkAcceptTerms.Checked;
        }

        /// <summary>
        /// ExitStep saves the current choices first so EnterStep can restore them when the wizard
        /// comes back from the eula step.
        /// </summary>
        private void LinkLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ExitStep();
            this.RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("eula")));
        }

        /// <summary>
        /// Saves the choices before opening the proxy step, as with the licence link.
        /// </summary>
        private void LnkProxyConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ExitStep();
            this.RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("proxy")));
        }
        
        /// <summary>
        /// A failure to open the FAQ address is only written to the console; the wizard carries on.
        /// </summary>
        private void LnkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(BrandingConfig.FaqURL);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while opening the URL: " + ex.Message);
            }
        }

        /// <summary>
        /// Same handling as the FAQ link, for the manual address.
        /// </summary>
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

        /// <summary>
        /// Opens the sql step directly, after saving the choices so they survive the round trip.
        /// </summary>
        private void lnkAdvancedConfigurations_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ExitStep();
            this.RaiseShowStepEvent(new WizardStepEventArgs(StepsConfig.GetStepByName("sql")));
        }

        /// <summary>
        /// Opens the list on any click on the combo, not just on its arrow.
        /// </summary>
        private void cmbTipoInstalacao_Click(object sender, EventArgs e)
        {
            if (!cmbTipoInstalacao.DroppedDown)
            {
                cmbTipoInstalacao.DroppedDown = true;
            }
        }

        private void CmbProductLicence_Click(object sender, EventArgs e)
        {
            if (!cmbProductLicence.DroppedDown)
            {
                cmbProductLicence.DroppedDown = true;
            }
        }
    }
}
