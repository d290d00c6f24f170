/*
 * Final page of a setup wizard that reports how the install went and launches follow-up work. On
 * entry it styles its labels from BrandingConfig and reads the userInstallOutcome attribute of
 * ModulesConfig. For the outcomes that call for it, it first runs the plugin post-install
 * operations and then the finish operations, and both write back into ModulesConfig. It then fills
 * a grid from the serialized InstallationEvents.log beside the executable, or hides the grid and
 * restacks the links. On exit, if the outcome still reads OK, it starts at most one follow-up
 * program chosen from ModulesConfig attributes.
 */
using CalriRa.Core;
using CalriRa.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CalriRa
{
    public partial class CtlFinish : BaseWizardStep
    {
        public CtlFinish()
            : base()
        {
            InitializeComponent();
            // Starts empty. ExecutePluginPostInstallOperations and ExitStep only look keys up in
            // it, so a key not added before they run counts as absent.
            this.StepConfigurations = new Dictionary<string, object>();
        }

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
           
            // The header is drawn bold at one point above the base font size, the body label at
            // the base size, and the three links at one point below it; the links share a single
            // Font instance.
            lblFinishHeader.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize + 1, FontStyle.Bold);
            lblFinishHeader.ForeColor = BrandingConfig.BaseElementsFontColor;
            lblFinish.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize);

            lnkFAQ.Font = new Font(BrandingConfig.BaseElementsFontName, BrandingConfig.BaseElementsFontSize - 1);
            lnkManual.Font = lnkFAQ.Font;
            lnkLog.Font = lnkFAQ.Font;

            lnkFAQ.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkManual.LinkColor = BrandingConfig.HighlightActiveBackColor;
            lnkLog.LinkColor = BrandingConfig.HighlightActiveBackColor;

            // Only the NOMODULES case clears this. Every other outcome, including a value that
            // matches no case, keeps the event grid.
            var showEventsLog = true;

            // Matching ignores case through the invariant upper-casing, so "ok" and "Ok" both take
            // the OK branch. A value matching none of the four cases leaves both labels with their
            // designer text.
            switch (ModulesConfig.Attribute("userInstallOutcome").Value.ToUpper(CultureInfo.InvariantCulture))
            {
                case "NOMODULES":
                    lblFinishHeader.Text = Resources.RES_NoModules;
                    if (UpdateMode)
                        lblFinish.Text = Resources.RES_NoModulesDetailUpdate;
                    else
                    {

                        // In update mode nothing runs for NOMODULES. Otherwise plugin operations
                        // run before finish operations, in the same order as the OK case.
                        ExecutePluginPostInstallOperations();
                        ExecuteFinishOperations();

                        lblFinish.Text = Resources.RES_NoModulesDetail;
                    }
                    showEventsLog = false;
                    break;
                case "RESTART":
                    lblFinishHeader.Text = Resources.RES_InstallRestart;
                    lblFinish.Text = Resources.RES_MustReboot;
                    break;
                case "OK":
                    // A failure inside may rewrite the outcome to NOK. ExitStep and NextButtonText
                    // reread the attribute, so they then act on NOK.
                    ExecutePluginPostInstallOperations();
                    ExecuteFinishOperations();

                    lblFinishHeader.Text = Resources.RES_InstallEnded;
                    if (UpdateMode)
                        lblFinish.Text = Resources.RES_UpdateCompleteDetail;
                    else
                    {
                        // A server install gets RES_ExecuteInit, which pairs with the RES_Start
                        // button text that NextButtonText returns for the same case.
                        if (DccManager.IsServer)
                            lblFinish.Text = Resources.RES_ExecuteInit;
                        else
                            lblFinish.Text = Resources.RES_InstallFinished;
                    }

                    break;
                case "NOK":
                    lblFinishHeader.Text = Resources.RES_InstallErrors;
                    lblFinish.Text = Resources.RES_CheckLog;
                    break;
            }

            if (showEventsLog)
            {
                // A missing or malformed events file makes GetInstallationEvents throw, and
                // nothing in this method catches it.
                var events = GetInstallationEvents(Path.Combine(
                        Application.StartupPath,
                        "InstallationEvents.log"));

                foreach (var @event in events.Events)
                {
                    var logMessage = @event.Entity;

                    // Success rows show only the entity. Other types append the message on a
                    // second line, clipped to 63 characters: a 100-character message becomes its
                    // first 63 characters followed by "...", while a message of exactly 63
                    // characters is shown whole.
                    if (@event.Message.Length > 0 && @event.EventType != InstallEventType.Success)
                    {
                        if (@event.Message.Length > 63)
                            logMessage += Environment.NewLine + @event.Message.Substring(0, 63) + "...";
                        else
                            logMessage += Environment.NewLine + @event.Message;
                    }

                    var rowIndex = 0;

                    // Exceptions get the error icon, warnings and errors share the warning icon,
                    // and successes get the success icon.
                    switch (@event.EventType)
                    {
                        case InstallEventType.Exception:
                            rowIndex = grdInstallEvents.Rows.Add(Resources.Error,logMessage);
                            break;
                        case InstallEventType.Warning:
                        case InstallEventType.Error:
                            rowIndex = grdInstallEvents.Rows.Add(Resources.Warning, logMessage);
                            break;
                        case InstallEventType.Success:
                            rowIndex = grdInstallEvents.Rows.Add(Resources.Sucess, logMessage);
                            break;
                    }

                    // Each added row is made at least 35 pixels high; the grid's AllCells row
                    // auto-sizing can still make it taller.
                    grdInstallEvents.Rows[rowIndex].MinimumHeight = 35;
                    grdInstallEvents.Rows[rowIndex].ReadOnly = true;
                }
            }
            else
            {
               
                // With the grid hidden, the links move into its place. The log link takes the
                // grid's top edge and the FAQ link's left edge, and the FAQ and manual links stack
                // below it in 20-pixel steps: a grid top of 100 gives 100, 120 and 140.
                grdInstallEvents.Visible = false;
                lnkLog.Top = grdInstallEvents.Top;
                lnkLog.Left = lnkFAQ.Left;
                lnkFAQ.Top = lnkLog.Top + 20;
                lnkManual.Top = lnkFAQ.Top + 20;
            }

            RaiseUpdateUIEvent(new WizardStepEventArgs(true, false, true, false));
        }

        /// <summary>
        /// Runs after the plugin operations. For the UpdatePackage and UpdateMaintenance install
        /// types it calls CopyCalriRa with userInstallPath joined to keyDisk. Outside update mode
        /// it records the chosen product index under "family\line" from the product element, so
        /// family "Acc" and line "Pro" give "Acc\Pro".
        /// </summary>
        private void ExecuteFinishOperations()
        {
            if (DCManager.InstallType == InstallationType.UpdatePackage
                || DCManager.InstallType == InstallationType.UpdateMaintenance)
            {
                InstallationHelper.CopyCalriRa(
                   Path.Combine(ModulesConfig.Attribute("userInstallPath").Value, ModulesConfig.Attribute("keyDisk").Value), 
                   BrandingConfig.PackageName);
            }

            if (!UpdateMode)
            {
                var productFamily = ModulesConfig.Element("product").Attribute("family").Value;
                var productLine = ModulesConfig.Element("product").Attribute("line").Value;

                if (DccManager.IsServer)
                {
                    // A server stores the option twice, first with the flag true and then with it
                    // false; a client makes only the false call.
                    InstallationHelper.SetCalriRaSelectedOption(productFamily + "\\" + productLine, DCManager.ChosenProductIndex.ToString(), true);
                    InstallationHelper.SetCalriRaSelectedOption(productFamily + "\\" + productLine, DCManager.ChosenProductIndex.ToString(), false);
                }
                else
                {
                    InstallationHelper.SetCalriRaSelectedOption(productFamily + "\\" + productLine, DCManager.ChosenProductIndex.ToString(), false);
                }
            }

        }

        /// <summary>
        /// Copies whichever of the four SQL settings are present in StepConfigurations onto the
        /// matching ModulesConfig attributes, and leaves absent keys' attributes at their earlier
        /// values. It then hands ModulesConfig to ProductOperations. Nothing at all runs when
        /// ProductOperations is null.
        /// </summary>
        private void ExecutePluginPostInstallOperations()
        {
            if (ProductOperations != null)
            {
                if (StepConfigurations.ContainsKey("SelectedSqlServer"))
                {
                    ModulesConfig.SetAttributeValue("userSQLServerName", StepConfigurations["SelectedSqlServer"]);
                }
                if (StepConfigurations.ContainsKey("SelectedSqlServerUserName"))
                {
                    ModulesConfig.SetAttributeValue("userSQLServerLogin", StepConfigurations["SelectedSqlServerUserName"]);
                }
                if (StepConfigurations.ContainsKey("SelectedSqlServerUserPassword"))
                {
                    ModulesConfig.SetAttributeValue("userSQLServerPassword", StepConfigurations["SelectedSqlServerUserPassword"]);
                }
                if (StepConfigurations.ContainsKey("SqlDataFolder"))
                {
                    ModulesConfig.SetAttributeValue("userSqlDataFolder", StepConfigurations["SqlDataFolder"]);
                }

                // Any plugin exception is logged with its stack trace and turns the outcome into
                // NOK instead of propagating, so EnterStep goes on to fill the page.
                try
                {
                    ProductOperations.IsServer = DccManager.IsServer;
                    ProductOperations.ExecutePostInstallationOperations(ModulesConfig);
                }
                catch (Exception ex)
                {
                    Log.LogError("Post Install Operations Failed: " + ex.Message + Environment.NewLine + ex.StackTrace);
                    ModulesConfig.Attribute("userInstallOutcome").SetValue("NOK");
                }
            }
        }

        public override void ExitStep()
        {
            // Starts a follow-up program only when the outcome reads OK, ignoring case. A missing
            // outcome attribute counts as empty and starts nothing, and every attribute read below
            // falls back to an empty string when absent.
            if (XmlHelper.GetXmlAttribute(ModulesConfig, "userInstallOutcome", string.Empty).Equals("OK", StringComparison.OrdinalIgnoreCase))
            {
                //Execute any required post installation routines
                string targetDir = ModulesConfig.Attribute("userInstallPath") == null ? string.Empty : ModulesConfig.Attribute("userInstallPath").Value;
                string executeAfterInstaller = ModulesConfig.Attribute("executeAfterInstaller") == null ? string.Empty : ModulesConfig.Attribute("executeAfterInstaller").Value;
                string executeAfterInstallerParameter = ModulesConfig.Attribute("executeAfterInstallerParameter") == null ? string.Empty : ModulesConfig.Attribute("executeAfterInstallerParameter").Value;
                string executeAfterMigration = ModulesConfig.Attribute("executeAfterMigration") == null ? string.Empty : ModulesConfig.Attribute("executeAfterMigration").Value;
                string executeAfterMigrationParameter = ModulesConfig.Attribute("executeAfterMigrationParameter") == null ? string.Empty : ModulesConfig.Attribute("executeAfterMigrationParameter").Value;
                string executeAfterUpdate = ModulesConfig.Attribute("executeAfterUpdate") == null ? string.Empty : ModulesConfig.Attribute("executeAfterUpdate").Value;
                string executeAfterUpdateParameter = ModulesConfig.Attribute("executeAfterUpdateParameter") == null ? string.Empty : ModulesConfig.Attribute("executeAfterUpdateParameter").Value;

                // A fresh install picks one program: the migration program when a
                // SelectedErpInstance key exists, otherwise the installer program on a server,
                // otherwise the update program. Update mode considers only the update program and
                // also skips a whitespace-only name. [TARGETDIR] is replaced by the install path,
                // so "[TARGETDIR]\init.exe" with path "D:\Prog" becomes "D:\Prog\init.exe".
                if (!UpdateMode)
                {
                    if (StepConfigurations.ContainsKey("SelectedErpInstance"))
                    {
                        if (!string.IsNullOrEmpty(executeAfterMigration))
                            StartApplication(executeAfterMigration.Replace("[TARGETDIR]", targetDir), executeAfterMigrationParameter);
                    }
                    else if (DccManager.IsServer)
                    {
                        if (!string.IsNullOrEmpty(executeAfterInstaller))
                            StartApplication(executeAfterInstaller.Replace("[TARGETDIR]", targetDir), executeAfterInstallerParameter);
                    }
                    else if (!string.IsNullOrEmpty(executeAfterUpdate))
                    {
                        StartApplication(executeAfterUpdate.Replace("[TARGETDIR]", targetDir), executeAfterUpdateParameter);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(executeAfterUpdate))
                {
                    StartApplication(
                        executeAfterUpdate.Replace("[TARGETDIR]", targetDir),
                        executeAfterUpdateParameter);
                }
            }
        }

        private static void StartApplication(string applicationName, string parameter)
        {
            // The working directory is the folder of the program path after [TARGETDIR]
            // substitution; shell execution is off, so FileName must name an executable rather
            // than a document. Its output is not redirected: nothing here would read it.
            var process = new Process
            {
                StartInfo =
                {
                    FileName = applicationName,
                    ErrorDialog = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = false,
                    RedirectStandardError = false,
                    WorkingDirectory = Path.GetDirectoryName(applicationName),
                    Arguments = parameter
                }
            };
            // The process is started and not waited on. A missing or non-executable file makes
            // Start throw, and ExitStep does not catch it.
            process.Start();
        }

        public override bool IsStepNeeded()
        {
            return true;
        }

        /// <summary>
        /// This method and ShowPreviousButton both refuse backward navigation, whatever btnVisible
        /// says.
        /// </summary>
        public override bool CanRecedStep()
        {
            return false;
        }

        public override bool ShowPreviousButton(bool btnVisible)
        {
            return false;
        }

        public override bool ShowNextButton(bool btnVisible)
        {
            return true;
        }

        /// <summary>
        /// RES_Start is returned only for an OK outcome on a non-update server install. Every other
        /// combination, including any non-OK outcome, gets RES_End.
        /// </summary>
        public override string NextButtonText(string txtNextButton)
        {
            if (ModulesConfig.Attribute("userInstallOutcome").Value.ToUpper(CultureInfo.InvariantCulture) == "OK")
            {
                if (UpdateMode)
                    return Resources.RES_End;

                return DccManager.IsServer ? Resources.RES_Start : Resources.RES_End;
            }
            
            return Resources.RES_End;
        }

        /// <summary>
        /// Deserializes the whole XML file into InstallEvents. The finally block closes the reader
        /// even when deserialization throws, and the exception still reaches the caller.
        /// </summary>
        private static InstallEvents GetInstallationEvents(string file)
        {
            StreamReader reader = null;

            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallEvents));
                reader = new StreamReader(file);
                return (InstallEvents)serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        private void LnkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(BrandingConfig.FaqURL);
            }
            catch (Exception ex)
            {
                // A failure to open the address is only written to the console, so nothing appears
                // in the window; the manual link handler does the same.
                Console.WriteLine("An error occurred while opening the URL: " + ex.Message);
            }
        }

        private void LnkManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(BrandingConfig.ManualURL);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while opening the URL: " + ex.Message);
            }
        }

        private void LnkLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens Installation.log in Notepad, which is a different file from the
            // InstallationEvents.log read for the grid. Unlike the other two link handlers, this
            // one has no catch.
            Process.Start("notepad.exe", Path.Combine(Application.StartupPath, "Installation.log"));
        }
    }
}
