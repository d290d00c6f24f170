/*
 * Network-install step that creates a network share of the install folder on this machine through
 * NetworkShareHelper and shows the path other machines use to reach the package. EnterStep passes
 * straight on when the earlier install outcome was NOK or RESTART, or the wizard is in update
 * mode. Otherwise it brands the controls, tries the share name AppShare, and retries once as
 * AppSharev10 if that name is taken. The final result then picks the message and command text.
 * cmdBrowseLic copies that text to the clipboard, and the box selects all its text while focused.
 */
using CalriRa.Core;
using CalriRa.Properties;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CalriRa
{
    public partial class CtlNetworkShare : BaseWizardStep
    {

        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CtlNetworkShare()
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
            return true;
        }

        public override void EnterStep()
        {
            // The comparison uses the upper-cased value, so "nok" or "Restart" also match. In
            // these cases, and in update mode, the step raises CanProceed with null and returns
            // before any share is created or UI event raised.
            if (ModulesConfig.Attribute("userInstallOutcome").Value.ToUpper(CultureInfo.InvariantCulture).Equals("NOK") ||
                ModulesConfig.Attribute("userInstallOutcome").Value.ToUpper(CultureInfo.InvariantCulture).Equals("RESTART") ||
                      this.UpdateMode)
            {
                RaiseCanProceedEvent(null);
                return;
            }

            ApplyUIBranding();

            var shareName = "AppShare";
            var pathToShare = ModulesConfig.Attribute("userInstallPath").Value;
            // Package path relative to the share root; for example, keyDisk "Disk1" and package
            // "Pkg" give "Disk1\Pkg", which is appended to the UNC share path below.
            var partialPathToInstaller = Path.Combine(ModulesConfig.Attribute("keyDisk").Value, BrandingConfig.PackageName);
            // With machine "PC1" this yields \\PC1\AppShare; it is rebuilt below if the fallback
            // name is used.
            var networkShare = String.Format(CultureInfo.InvariantCulture, "\\\\{0}\\{1}", Environment.MachineName, shareName);

            var netError = NetworkShareHelper.CreateNetworkShare(Environment.MachineName, pathToShare, shareName, Resources.RES_ShareDesc, false);
            // Only a duplicate-name result triggers the single retry. If AppSharev10 is also
            // taken, netError stays NERR_DuplicateShare and the message reports that second name.
            if (netError.Equals(NetworkShareHelper.NetError.NERR_DuplicateShare))
            {
                // Share already exists - creates the same share with new name
                shareName = "AppSharev10";
                networkShare = String.Format(CultureInfo.InvariantCulture, "\\\\{0}\\{1}", Environment.MachineName, shareName);
                netError = NetworkShareHelper.CreateNetworkShare(Environment.MachineName, pathToShare, shareName, Resources.RES_ShareDesc, false);
            }

            switch (netError)
            {
                // Sharing network folder and output the install command
                case NetworkShareHelper.NetError.NERR_Success:
                    {
                        // Only a newly created share gets the package copied into
                        // userInstallPath\keyDisk; the duplicate branch copies nothing and only
                        // shows the command.
                        InstallationHelper.CopyCalriRa(Path.Combine(ModulesConfig.Attribute("userInstallPath").Value, ModulesConfig.Attribute("keyDisk").Value), BrandingConfig.PackageName);
                        lblShareExplain.Text = Resources.RES_ShareCreated;
                        this.txtInstallCommand.Text = Path.Combine(networkShare, partialPathToInstaller);
                    }
                    break;

                case NetworkShareHelper.NetError.NERR_DuplicateShare:
                    lblShareExplain.Text = String.Format(CultureInfo.InvariantCulture, Resources.RES_ShareDuplicated, shareName);
                    this.txtInstallCommand.Text = Path.Combine(networkShare, partialPathToInstaller);
                    break;

                default:
                    lblShareExplain.Text = Resources.RES_ShareCreationError;
                    // On any other error no UNC path exists, so the text is the
                    // RES_NetworkShareTag string followed by the relative package path.
                    this.txtInstallCommand.Text = Resources.RES_NetworkShareTag + partialPathToInstaller;
                    break;
            }

            RaiseUpdateUIEvent(new WizardStepEventArgs(true, true, true, false));
        }

        // Aplicar cores e ajustes à interface
        private void ApplyUIBranding()
        {
            lblFinishHeader.Font = new Font(BrandingConfig.HeaderFontName, BrandingConfig.HeaderFontSize, FontStyle.Bold);
            lblFinishHeader.ForeColor = BrandingConfig.HeaderFontColor;
            lblFinishHeader.BackColor = Color.Transparent;
            lblShareExplain.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize);
            lblShareExplain.ForeColor = BrandingConfig.BaseElementsFontColor;
            txtInstallCommand.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize-1);
            // The chained assignment sets the label's color again along with the text box's.
            txtInstallCommand.ForeColor = lblShareExplain.ForeColor = BrandingConfig.BaseElementsFontColor;

            // Every pixel that is not fully transparent is repainted with the highlight color,
            // including that color's alpha, so the icon keeps its shape but partly transparent
            // edge pixels become solid.
            var backgroundImage = Resources.copy;
            for (int i = 0; i < backgroundImage.Height; i++)
            {
                for (int j = 0; j < backgroundImage.Width; j++)
                {
                    if (backgroundImage.GetPixel(j, i).A != 0)
                        backgroundImage.SetPixel(j, i, BrandingConfig.HighlightActiveBackColor);
                }
            }

            cmdBrowseLic.BackgroundImage = backgroundImage;
            cmdBrowseLic.FlatAppearance.MouseOverBackColor = Color.Transparent;
            cmdBrowseLic.FlatAppearance.MouseDownBackColor = Color.Transparent;
            cmdBrowseLic.FlatAppearance.CheckedBackColor = BrandingConfig.HighlightActiveBackColor;
            // Alpha 0 makes the border invisible as well as zero width.
            cmdBrowseLic.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            cmdBrowseLic.FlatAppearance.BorderSize = 0;
        }

        public override void ExitStep()
        {
        }

        public override bool IsStepNeeded()
        {
            // The step appears only when userInstallType parses to Constants.InstallRede; a
            // non-numeric value makes int.Parse throw FormatException.
            return (int.Parse(ModulesConfig.Attribute("userInstallType").Value, CultureInfo.InvariantCulture) == Constants.InstallRede);
        }

        public override bool CanRecedStep()
        {
            // Returning to the previous step from here is not allowed.
            return false;
        }

        public override bool ShowNextButton(bool btnVisible)
        {
            return true;
        }

        #endregion

        #region Events
        private void cmdBrowseLic_Click(object sender, EventArgs e)
        {
            // Copies whatever the box currently shows, including the error-case text.
            Clipboard.SetText(this.txtInstallCommand.Text);
        }

        private void txtInstallCommand_Leave(object sender, EventArgs e)
        {
            txtInstallCommand.Select(0, 0);
        }

        private void txtInstallCommand_Enter(object sender, EventArgs e)
        {
            // Deferred with BeginInvoke so SelectAll runs after the focus change and any mouse
            // click that placed the caret have been processed; a direct call would be undone by
            // that click.
            this.BeginInvoke(new Action(() => { txtInstallCommand.SelectAll(); }));
        }
        #endregion

    }
}
