using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CalriRa.Core;
using CalriRa.Core.Helpers;
using Xunit;

namespace CalriRa.Tests
{
    /// <summary>
    /// What a user does with the wizard, run in the child process; a[0] is the Deployment Center's
    /// address, a[1] the folder it serves, a[2] where to install.
    /// </summary>
    public static class WizardScenarios
    {
        private static string StartupFile(string name)
        {
            return Path.Combine(Application.StartupPath, name);
        }

        public static void Start(string[] a)
        {
            var wizard = new WizardRun(a[0]);
            Assert.True(wizard.On("welcome"));
            wizard.WaitChecked();
            Assert.Equal(new object[] { "Install", false, "Help", true },
                         new object[] { wizard.Form.NextButton.Text, wizard.Form.NextButton.Enabled, wizard.Form.PreviousButton.Text, wizard.Form.PreviousButton.Visible });

            wizard.Previous();
            Assert.True(wizard.On("welcomehelp"));
            Assert.Contains("Installation type.", wizard.Text("rtbLicense"));
            Assert.Equal(9f, wizard.Get<RichTextBox>("rtbLicense").SelectionFont.Size);
            Assert.False(wizard.Form.NextButton.Visible);
            Assert.Equal("Previous", wizard.Form.PreviousButton.Text);
            wizard.Previous();
            Assert.True(wizard.On("welcome"));

            wizard.WaitChecked();
            wizard.Click("linkLicense");
            Assert.True(wizard.On("eula"));
            Assert.Contains("End-user licence agreement", wizard.Text("rtbLicense"));
            Assert.False(wizard.Form.NextButton.Visible);
            wizard.Previous();

            wizard.AcceptWelcome(a[2]);
            Assert.True(wizard.On("dcccredentials"));
            Assert.False(wizard.Form.PreviousButton.Visible);
            Assert.Equal("Next", wizard.Form.NextButton.Text);
            wizard.Form.Close();

            InstallationHelper.SetWindowsServiceVariable("SYSTEMINSTALLDIR", a[2]);
            wizard = new WizardRun(a[0]);
            Assert.True(wizard.On("welcomeupdate"));
            Assert.Equal("Update", wizard.Form.NextButton.Text);
            Assert.False(wizard.Form.PreviousButton.Visible);
        }

        public static void Welcome(string[] a)
        {
            PluginTests.InstallSgs900("Default", false);
            PluginTests.WriteConnectionFile();
            var wizard = new WizardRun(a[0]);
            wizard.WaitChecked();

            Assert.Equal("Welcome to the ERP 10 Evolution setup", wizard.Text("lblWelcomeHeader"));
            var types = wizard.Get<ComboBox>("cmbTipoInstalacao");
            Assert.Equal(new[] { "Server installation", "Workstation installation", "Migrate from ERP 9 9.15 (Default)" }, types.Items.Cast<object>().Select(types.GetItemText));
            Assert.Equal(2, types.SelectedIndex);
            var licences = wizard.Get<ComboBox>("cmbProductLicence");
            Assert.Equal(3, licences.Items.Count);
            licences.SelectedIndex = 2;
            Assert.Equal(2, wizard.Form.CurrentStep.DCManager.ChosenProductIndex);

            var folder = wizard.Get<TextBox>("txtPastaInstalacao");
            MethodInfo keyPress = wizard.Form.CurrentStep.GetType().GetMethod("TxtInstallFolder_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(new[] { true, true, false, false }, new[] { '*', '|', '\\', 'a' }.Select(c =>
            {
                var e = new KeyPressEventArgs(c);
                keyPress.Invoke(wizard.Form.CurrentStep, new object[] { folder, e });
                return e.Handled;
            }));

            string blocked = Path.Combine(a[2], "file");
            Directory.CreateDirectory(a[2]);
            File.WriteAllText(blocked, "");
            types.SelectedIndex = 1;
            folder.Text = Path.Combine(blocked, "ERP");
            wizard.Get<CheckBox>("chkAcceptTerms").Checked = true;
            wizard.Next();
            Assert.True(wizard.On("welcome"));
            Assert.Equal("The installation folder could not be created. Choose another folder.", wizard.Text("lblDisclaimer"));

            folder.Text = Path.Combine(a[2], "ERP");
            wizard.Next();
            Assert.True(wizard.On("dcccredentials"));
            Assert.True(Directory.Exists(Path.Combine(a[2], "ERP")));
            Assert.Equal(new[] { "1", Path.Combine(a[2], "ERP") }, new[] { (string)wizard.Modules.Attribute("userInstallType"), (string)wizard.Modules.Attribute("userInstallPath") });

            File.WriteAllText(StartupFile("Installation.log"), "");
            wizard.Form.CurrentStep.Log.WriteToFile(StartupFile("Installation.log"));
            Assert.Contains("A new version of the setup was found", File.ReadAllText(StartupFile("Installation.log")));
        }

        public static void Advanced(string[] a)
        {
            var wizard = new WizardRun("http://127.0.0.1:" + TestEnvironment.FreePort() + "/");
            wizard.WaitChecked();
            Assert.False(wizard.Form.NextButton.Enabled);
            Assert.True(wizard.Get<Control>("lnkProxyConfig").Visible);
            Assert.Equal("The Deployment Center could not be reached. If this computer reaches the Internet through a proxy, configure it.", wizard.Text("lblDisclaimer"));

            wizard.Click("lnkAdvancedConfigurations");
            Assert.True(wizard.On("sql"));
            Assert.Equal(new[] { @".\PRIEXPRESS100", "sa", "<SA_PASSWORD>", @"C:\Program Files\Microsoft SQL Server" },
                         new[] { "txtServer", "txtUser", "txtPassword", "txtDataFolder" }.Select(wizard.Text));
            wizard.Get<TextBox>("txtServer").Text = "127.0.0.1," + TestEnvironment.FreePort();
            wizard.Next();
            Assert.True(wizard.On("sql"));
            Assert.True(wizard.Get<Control>("lblWarning").Visible);
            Assert.StartsWith("The connection to SQL Server failed:", wizard.Text("lblWarning"));
            Assert.Equal(@".\PRIEXPRESS100", wizard.Configurations["SelectedSqlServer"]);
            Assert.False(wizard.Configurations.ContainsKey("SqlServerConnectionSuccessfull"));
            wizard.Previous();
            Assert.True(wizard.On("welcome"));
            Assert.Equal(@".\PRIEXPRESS100", wizard.Configurations["SelectedSqlServer"]);
        }

        public static void Proxy(string[] a)
        {
            var wizard = new WizardRun("http://127.0.0.1:" + TestEnvironment.FreePort() + "/");
            wizard.WaitChecked();
            wizard.Modules.SetAttributeValue("deploymentCenter", a[0]);
            wizard.Click("lnkProxyConfig");
            Assert.True(wizard.On("proxy"));
            Assert.Equal(new[] { "Confirm", "Return" }, new[] { wizard.Form.NextButton.Text, wizard.Form.PreviousButton.Text });

            var warning = wizard.Get<Control>("lblWarning");
            wizard.Get<TextBox>("txtProxyServer").Text = "127.0.0.1";
            wizard.Next();
            Assert.True(wizard.On("proxy") && warning.Visible);
            Dialogs.Pump(() => !warning.Visible, 5000);

            wizard.Get<TextBox>("txtPort").Text = TestEnvironment.FreePort().ToString();
            wizard.Get<CheckBox>("chkProxyAuthentication").Checked = true;
            wizard.Get<TextBox>("txtDominio").Text = "ACME";
            wizard.Get<TextBox>("txtUser").Text = "proxyuser";
            wizard.Next();
            Assert.True(wizard.On("proxy") && warning.Visible);

            wizard.Get<TextBox>("txtPassword").Text = "pw";
            wizard.Next();
            Assert.True(wizard.On("welcome"));
            Assert.Equal(new[] { "1", "127.0.0.1", "ACME", "proxyuser", "pw" },
                         new[] { "proxyConfig", "proxyConfig_Server", "proxyConfig_Domain", "proxyConfig_User", "proxyConfig_Password" }.Select(n => (string)wizard.Modules.Attribute(n)));
            wizard.WaitChecked();
            Assert.Equal("The Deployment Center could not be reached through the configured proxy.", wizard.Text("lblDisclaimer"));
            Assert.False(wizard.Form.NextButton.Enabled);
        }

        public static void Credentials(string[] a)
        {
            EncryptionHelper.SetImpersonationCredentials("ACME", "installer", "Install#2026");
            var wizard = new WizardRun(a[0]);
            wizard.AcceptWelcome(a[2]);
            Assert.Equal(new[] { "ACME\\installer", "**********" }, new[] { wizard.Text("txtDominio"), wizard.Text("txtPassword") });
            wizard.Next();
            Assert.True(wizard.On("download"));
            Assert.Null(wizard.Modules.Attribute("dccLogin"));
            Dialogs.Pump(() => wizard.Form.NextButton.Enabled);
            wizard.Form.Close();

            // Only the user edited: the sign-in is tried with the stored password behind the mask.
            TestEnvironment.CleanRegistry();
            EncryptionHelper.SetImpersonationCredentials("ACME", "installer", "Install#2026");
            wizard = new WizardRun(a[0]);
            wizard.AcceptWelcome(a[2]);
            wizard.Get<TextBox>("txtDominio").Text = "DRAROTRO\\installer";
            wizard.Next();
            Assert.True(wizard.On("download"));
            Assert.Equal("Install#2026", (string)wizard.Modules.Attribute("dccPassword"));
            Dialogs.Pump(() => wizard.Form.NextButton.Enabled);
            wizard.Form.Close();

            TestEnvironment.CleanRegistry();
            wizard = new WizardRun(a[0]);
            wizard.AcceptWelcome(a[2]);
            var warning = wizard.Get<Control>("lblWarning");
            var user = wizard.Get<TextBox>("txtDominio");
            var password = wizard.Get<TextBox>("txtPassword");

            foreach (var attempt in new[] {
                new[] { "", "", "Enter the user and the password." },
                new[] { "installer", "Install#2026", "Enter the user as DOMAIN\\user." },
                new[] { "DRAROTRO\\installer", "wrong", "The account could not sign in.\nLogon failure: unknown user name or bad password." } })
            {
                user.Text = attempt[0];
                password.Text = attempt[1];
                wizard.Next();
                Assert.True(wizard.On("dcccredentials") && warning.Visible);
                Assert.Equal(attempt[2], warning.Text.Replace("\r", ""));
            }

            password.Text = "Install#2026";
            wizard.Next();
            Assert.True(wizard.On("download"));
            Assert.Equal(new[] { "DRAROTRO", "installer", "Install#2026" }, new[] { "dccDomain", "dccLogin", "dccPassword" }.Select(n => (string)wizard.Modules.Attribute(n)));
            Dialogs.Pump(() => wizard.Form.NextButton.Enabled);
        }
    
        private static int Rows(WizardRun wizard)
        {
            return wizard.Get<DataGridView>("grdInstallEvents").Rows.Count;
        }

        private static string[] Finish(WizardRun wizard)
        {
            return new[] { wizard.Text("lblFinishHeader"), wizard.Text("lblFinish"), wizard.Form.NextButton.Text };
        }

        private static void InstalledVersions(XElement modules, string erp, string sql)
        {
            InstallationHelper.SetInstallationVariable(modules, "ERP 10", erp, true);
            InstallationHelper.SetInstallationVariable(modules, "SQL Express", sql, true);
        }

        public static void Update(string[] a)
        {
            XElement modules = TestEnvironment.ModulesConfig(a[2], a[0]);
            InstallationHelper.SetWindowsServiceVariable("SYSTEMINSTALLDIR", a[2]);
            InstallationHelper.SetInstallationVariable(modules, "INST_TYPE", "Rede", true);
            InstalledVersions(modules, "10.0.0", "15.0.0");

            // A catalogue that cannot be read ends the search with its error, and Next stays disabled.
            File.Move(Path.Combine(a[1], "products.xml"), Path.Combine(a[1], "products.xml.away"));
            var wizard = new WizardRun(a[0]);
            wizard.WaitChecked();
            Assert.Contains("(404)", wizard.Text("lblUpdateStatus"));
            Assert.False(wizard.Form.NextButton.Enabled);
            wizard.Form.Close();
            File.Move(Path.Combine(a[1], "products.xml.away"), Path.Combine(a[1], "products.xml"));

            wizard = new WizardRun(a[0]);
            Assert.True(wizard.On("welcomeupdate"));
            wizard.WaitFor("finish");
            Assert.Equal(new[] { "There is nothing new to install", "There are no updates for the installed products.", "End" }, Finish(wizard));
            Assert.False(wizard.Get<Control>("grdInstallEvents").Visible);
            Assert.True(File.Exists(StartupFile("Installation.Log")) && File.Exists(StartupFile("InstallationEvents.Log")));
            wizard.Next();
            Assert.True(wizard.Form.IsDisposed);

            XElement catalogue = XElement.Load(Path.Combine(a[1], "products.xml"));
            foreach (XElement product in catalogue.Elements())
                product.SetAttributeValue("version", product.Attribute("version").Value + ".1");
            catalogue.Save(Path.Combine(a[1], "products.xml"));

            wizard = new WizardRun(a[0]);
            wizard.Get<CheckBox>("chkAcceptTerms").Checked = true;
            Dialogs.Pump(() => wizard.Text("lblUpdateStatus") == "New versions are available.");
            wizard.WaitChecked();
            wizard.Next();
            wizard.InstallWith("DRAROTRO\\installer", "Install#2026");
            Assert.True(wizard.On("finish"));
            Assert.Equal(new[] { "Installation ended", "The products are updated.", "End" }, Finish(wizard));
            Assert.Equal(1, Rows(wizard));
            Assert.Equal(new[] { "10.0.0.1", "15.0.0" }, new[] { "ERP 10", "SQL Express" }.Select(p => InstallationHelper.GetInstallationVariable(modules, p, true, "")));
        }

        public static void FreshServerInstall(string[] a)
        {
            var wizard = new WizardRun(a[0]);
            wizard.AcceptWelcome(a[2]);
            wizard.InstallWith("DRAROTRO\\installer", "Install#2026");

            Assert.True(wizard.On("networkshare"));
            string command = wizard.Text("txtInstallCommand");
            Assert.Equal("The installation folder is shared. To install a workstation, run this on it:", wizard.Text("lblShareExplain"));
            Assert.StartsWith(@"\\" + Environment.MachineName + @"\AppShare", command);
            Assert.EndsWith("CalriRaErp100", command);
            Assert.Contains("AppShare\t" + a[2], File.ReadAllText(StartupFile("netshares.txt")));
            Assert.True(File.Exists(Path.Combine(a[2], "ERP100", "CalriRaErp100", "CalriRa.Tests.exe")));
            wizard.Get<Button>("cmdBrowseLic").PerformClick();
            Assert.Equal(command, Clipboard.GetText());

            wizard.Next();
            Assert.True(wizard.On("finish"));
            Assert.Equal(new[] { "Installation ended", "The installation ended. Start the product to finish its configuration.", "Start" }, Finish(wizard));
            Assert.Equal(2, Rows(wizard));
            string connection = File.ReadAllText(Path.Combine(a[2], "ERP100", "Config", "EVO", "Prisecle.dat"));
            Assert.Contains("serverName=\".\\PRIEXPRESS100\"", TestEnvironment.Decrypt(connection, CalriRa.Security.EncryptionHelper.rijndaelEncryptorKey, CalriRa.Security.EncryptionHelper.rijndaelEncryptorIV));
            Assert.Equal(new[] { a[2], "Rede", "0" }, new[] { InstallationHelper.GetWindowsServiceVariable("SYSTEMINSTALLDIR"),
                InstallationHelper.GetInstallationVariable(wizard.Modules, "INST_TYPE", true, ""), InstallationHelper.GetInstallationVariable(wizard.Modules, Constants.CalriRaOption, false, "") });
            EncryptionHelper.GetImpersonationCredentials(out string domain, out string login, out string password);
            Assert.Equal(new[] { "DRAROTRO", "installer", "Install#2026" }, new[] { domain, login, password });

            // A follow-up program that writes more than a pipe holds before it is done.
            File.Copy("/bin/sh", Path.Combine(a[2], "sh"));
            wizard.Modules.SetAttributeValue("executeAfterInstaller", "[TARGETDIR]/sh");
            wizard.Modules.SetAttributeValue("executeAfterInstallerParameter", "-c \"seq 30000; touch installer-ran\"");
            wizard.Next();
            Assert.True(wizard.Form.IsDisposed);
            Dialogs.Pump(() => File.Exists(Path.Combine(a[2], "installer-ran")), 10000);
        }

        public static void Workstation(string[] a)
        {
            string dcc = Path.GetFullPath(Path.Combine(Application.StartupPath, "..", "DCC"));
            XElement catalogue = XElement.Load(Path.Combine(dcc, "products.xml"));
            var outcomes = new[] {
                new[] { "Installation ended", "The workstation installation ended.", "End" },
                new[] { "Installation ended with errors", "Some products could not be installed. The installation log tells why.", "End" },
                new[] { "Installation ended: restart required", "Restart the computer to finish the installation.", "End" } };

            for (int run = 0; run < 3; run++)
            {
                TestEnvironment.CleanRegistry();
                if (run == 1)
                {
                    File.WriteAllText(Path.Combine(dcc, "Reports.zip"), "not a package");
                    catalogue.Add(new XElement("product", new XAttribute("name", "Reports"), new XAttribute("version", "1.0.0"), new XAttribute("package", "Reports.zip")));
                }
                if (run == 2)
                {
                    catalogue.Elements().Last().Remove();
                    catalogue.Elements().First().SetAttributeValue("reboot", "true");
                }
                catalogue.Save(Path.Combine(dcc, "products.xml"));

                var wizard = new WizardRun(a[0]);
                wizard.WaitChecked();
                var types = wizard.Get<ComboBox>("cmbTipoInstalacao");
                Assert.Equal(new object[] { "Workstation", false, false }, new object[] { types.Text, types.Enabled, wizard.Get<Control>("cmbProductLicence").Visible });
                wizard.AcceptWelcome(a[2] + run);
                wizard.InstallWith("DRAROTRO\\installer", "Install#2026");

                Assert.True(wizard.On("finish"));
                Assert.Equal(outcomes[run], Finish(wizard));
                Assert.Equal(new[] { "2", "Local" }, new[] { (string)wizard.Modules.Attribute("userInstallType"), InstallationHelper.GetInstallationVariable(wizard.Modules, "INST_TYPE", true, "") });
                Assert.True(File.Exists(Path.Combine(a[2] + run, "ERP100", "Apl", "Drarotro.Platform.CoreServices100.dll")));
                if (run == 1)
                    Assert.StartsWith("Reports" + Environment.NewLine, (string)wizard.Get<DataGridView>("grdInstallEvents").Rows[2].Cells[1].Value);
                wizard.Next();
            }
        }

        public static void Finish(string[] a)
        {
            string install = a[2];
            TestEnvironment.ExtractErpPackage(install);

            var wizard = new WizardRun(a[0]);
            wizard.WaitChecked();
            wizard.Modules.SetAttributeValue("userInstallPath", install);
            wizard.Modules.SetAttributeValue("userInstallType", 0);
            wizard.Modules.SetAttributeValue("userInstallOutcome", "nomodules");
            wizard.Show("finish");
            Assert.Equal(new[] { "There is nothing new to install", "Everything that the Deployment Center offers is already installed.", "End" }, Finish(wizard));
            Assert.Equal(wizard.Get<Control>("grdInstallEvents").Top, wizard.Get<Control>("lnkLog").Top);
            Assert.True(File.Exists(Path.Combine(install, "ERP100", "Config", "EVO", "Prisecle.dat")));

            var log = new Logger();
            log.LogInstallEvent("ERP 10", "10.0.0", InstallEventType.Success);
            log.LogInstallEvent("Reports", new string('x', 100), InstallEventType.Warning);
            log.LogInstallEvent("Help", "The setup stopped.", InstallEventType.Exception);
            log.WriteEventsToFile(StartupFile("InstallationEvents.log"));
            wizard = new WizardRun(a[0]);
            wizard.WaitChecked();
            wizard.Modules.SetAttributeValue("userInstallOutcome", "NOK");
            wizard.Show("finish");
            var rows = wizard.Get<DataGridView>("grdInstallEvents").Rows;
            Assert.Equal(new[] { "ERP 10", "Reports" + Environment.NewLine + new string('x', 63) + "...", "Help" + Environment.NewLine + "The setup stopped." },
                         Enumerable.Range(0, rows.Count).Select(r => (string)rows[r].Cells[1].Value));
        }

        public static void Migration(string[] a)
        {
            string previous = TestEnvironment.NewFolder() + "/";
            File.WriteAllText(previous + "Prisecle.bin", "previous connection");
            PluginTests.InstallSgs900("Default", false);
            PluginTests.WriteConnectionFile();
            using (var adm = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\DRAROTRO\SGS900\Default\ADM", true))
                adm.SetValue("PERCURSOCONFIG", previous);

            var wizard = new WizardRun(a[0]);
            wizard.AcceptWelcome(a[2]);
            Assert.True(wizard.On("sql"));
            Assert.Equal(new object[] { true, previous, "1" }, new object[] { wizard.Configurations["ProceedToInstall"],
                (string)wizard.Modules.Attribute("previousInstallConfigDir"), (string)wizard.Modules.Attribute("userInstallType") });

            // What the sql step stores once its connection test passes.
            wizard.Configurations["SqlServerConnectionSuccessfull"] = true;
            wizard.Previous();
            Assert.True(wizard.On("download"));
            Dialogs.Pump(() => wizard.Form.NextButton.Enabled, 60000);
            wizard.Next();
            Assert.True(wizard.On("finish"));
            Assert.Equal("previous connection", File.ReadAllText(Path.Combine(a[2], "ERP100", "Config", "EVO", "Prisecle.bin")));
            Assert.False(File.Exists(Path.Combine(a[2], "ERP100", "Config", "EVO", "Prisecle.dat")));
        }
    }
}
