using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using CalriRa.Core;
using CalriRa.Core.Helpers;
using Microsoft.Win32;
using Xunit;

namespace CalriRa.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ServiceCredentialsReadBackAsTheyWereSet()
        {
            TestEnvironment.CleanRegistry();
            EncryptionHelper.GetImpersonationCredentials(out string domain, out string login, out string password);
            Assert.Equal(new[] { "", "", "" }, new[] { domain, login, password });

            EncryptionHelper.SetImpersonationCredentials("ACME", "svc-erp", "S3cret!");
            EncryptionHelper.GetImpersonationCredentials(out domain, out login, out password);

            Assert.Equal(new[] { "ACME", "svc-erp", "S3cret!" }, new[] { domain, login, password });
        }

        [Fact]
        public void ConnectivityNeedsTheDeploymentCenterAndAWorkingProxy()
        {
            XElement modules;
            using (var server = new DeploymentCenterServer(TestEnvironment.NetworkAddress()))
            {
                modules = TestEnvironment.ModulesConfig("/tmp", server.Address);
                Assert.True(HttpHelper.CheckConnectivity(modules));

                modules.SetAttributeValue("proxyConfig", "1");
                modules.SetAttributeValue("proxyConfig_Server", "127.0.0.1");
                modules.SetAttributeValue("proxyConfig_Port", TestEnvironment.FreePort());
                Assert.False(HttpHelper.CheckConnectivity(modules));
            }
            modules.Attribute("proxyConfig").Remove();
            Assert.False(HttpHelper.CheckConnectivity(modules));
        }

        [Fact]
        public void ASetupUpdateIsFoundOnlyWhenNewerThanTheRunningSetup()
        {
            Version running = AssemblyName.GetAssemblyName(System.Windows.Forms.Application.ExecutablePath).Version;
            using (var server = new DeploymentCenterServer())
            {
                XElement modules = TestEnvironment.ModulesConfig("/tmp", server.Address);
                foreach (var offered in new[] { running, new Version(running.Major, running.Minor, running.Build + 1, 0) })
                {
                    new XElement("setups",
                        new XElement("setup", new XAttribute("package", "CalriRaErp100"), new XAttribute("version", offered), new XAttribute("file", "setup/CalriRa.exe")),
                        new XElement("setup", new XAttribute("package", "OtherPackage"), new XAttribute("version", "99.0.0.0"), new XAttribute("file", "other.exe")))
                        .Save(Path.Combine(server.Folder, "setup.xml"));

                    using (var manager = new SetupAutoUpdateManager(new Logger(), modules, "CalriRaErp100", false))
                        Assert.Equal(offered > running, manager.CheckForNewSetupVersion());
                }
            }
        }

        [Fact]
        public void TheServerSearchCountsProductsNewerThanInstalledInTheChosenEdition()
        {
            TestEnvironment.CleanRegistry();
            using (var server = new DeploymentCenterServer())
            {
                XElement catalogue = XElement.Load(Path.Combine(server.Folder, "products.xml"));
                catalogue.Add(new XElement("product", new XAttribute("name", "ERP 10 Plus"), new XAttribute("version", "10.0.0"),
                                           new XAttribute("package", "Erp100.zip"), new XAttribute("edition", "2")));
                catalogue.Save(Path.Combine(server.Folder, "products.xml"));

                XElement modules = TestEnvironment.ModulesConfig("/opt/erp", server.Address);
                InstallationHelper.SetInstallationVariable(modules, "ERP 10", "10.0.0", true);
                var manager = new DeploymentCenterManager();
                var status = new List<string>();
                manager.StatusUpdate += (s, e) => status.Add(((StatusUpdateEventArgs)e).Text);

                manager.InitializeDeploymentCenterConnection(modules);
                manager.SearchUpdates(modules);

                Assert.Equal(Path.Combine("/opt/erp", "ERP100", "DCC"), manager.DCPath);
                Assert.Equal(2, status.Count);
                Assert.Equal("SQL Express", Assert.Single(manager.Products).Name);

                server.SetVersion("ERP 10", "10.0.1");
                manager.ChosenProductIndex = 2;
                manager.SearchUpdates(modules);
                Assert.Equal(3, manager.UpdateCount);

                manager.RemoveProductsFromDownloadAndInstall(new List<string> { "SQL Express" });
                Assert.Equal(2, manager.UpdateCount);
            }
        }

        [Fact]
        public void TheClientCountsWhatItsDccHoldsNewerThanInstalled()
        {
            TestEnvironment.CleanRegistry();
            string dcc = TestEnvironment.NewFolder();
            File.Copy(Path.Combine(TestEnvironment.RepositoryRoot, "stubs", "DeploymentCenter", "products.xml"), Path.Combine(dcc, "products.xml"));
            XElement modules = TestEnvironment.ModulesConfig("/opt/erp", "http://127.0.0.1:1/");
            InstallationHelper.SetInstallationVariable(modules, "SQL Express", "15.0.0", true);

            var client = new DeploymentCenterClientManager();
            Assert.True(client.IsServer);
            client.SearchUpdates(modules, dcc, 0);
            Assert.Equal("ERP 10", Assert.Single(client.Products).Name);

            client.SearchUpdates(modules, TestEnvironment.NewFolder(), 0);
            Assert.Equal(0, client.UpdateCount);

            string besideSetup = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "DCC"));
            Directory.CreateDirectory(besideSetup);
            try
            {
                File.Copy(Path.Combine(dcc, "products.xml"), Path.Combine(besideSetup, "products.xml"));
                client = new DeploymentCenterClientManager();
                Assert.False(client.IsServer);
                client.SearchUpdates(modules, string.Empty, 0);
                Assert.Equal(1, client.UpdateCount);
            }
            finally
            {
                Directory.Delete(besideSetup, true);
            }
        }

        [Fact]
        public void ANetworkShareIsCreatedOnceThroughNetapi32()
        {
            string shareName = "Share" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = TestEnvironment.NewFolder();

            Assert.Equal(NetworkShareHelper.NetError.NERR_Success, NetworkShareHelper.CreateNetworkShare(Environment.MachineName, folder, shareName, "desc", false));
            Assert.Equal(NetworkShareHelper.NetError.NERR_DuplicateShare, NetworkShareHelper.CreateNetworkShare(Environment.MachineName, folder, shareName.ToUpperInvariant(), "desc", false));
        }

        [Fact]
        public void InstallEventsAndRegistryValuesReadBack()
        {
            string file = Path.Combine(TestEnvironment.NewFolder(), "InstallationEvents.log");
            var log = new Logger();
            log.LogInstallEvent("ERP 10", null, InstallEventType.Success);
            log.LogInstallEvent("SQL Express", "The package is damaged.", InstallEventType.Error);
            log.WriteEventsToFile(file);

            InstallEvents events;
            using (var reader = new StreamReader(file))
                events = (InstallEvents)new XmlSerializer(typeof(InstallEvents)).Deserialize(reader);
            Assert.Equal(new[] { "ERP 10", "", "Success", "SQL Express", "The package is damaged.", "Error" },
                         new[] { events.Events[0].Entity, events.Events[0].Message, events.Events[0].EventType.ToString(),
                                 events.Events[1].Entity, events.Events[1].Message, events.Events[1].EventType.ToString() });

            TestEnvironment.CleanRegistry();
            XElement modules = TestEnvironment.ModulesConfig("/opt/erp", "http://127.0.0.1:1/");
            Assert.Equal("", InstallationHelper.GetWindowsServiceVariable("SYSTEMINSTALLDIR"));
            Assert.Equal("none", InstallationHelper.GetInstallationVariable(modules, Constants.CalriRaOption, true, "none"));

            InstallationHelper.SetWindowsServiceVariable("SYSTEMINSTALLDIR", "/opt/erp");
            InstallationHelper.SetCalriRaSelectedOption("ERP100\\EVO", "2", false);
            Assert.Equal("/opt/erp", InstallationHelper.GetWindowsServiceVariable("SYSTEMINSTALLDIR"));
            Assert.Equal("2", InstallationHelper.GetInstallationVariable(modules, Constants.CalriRaOption, false, "none"));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAROTRO\WindowsService200"))
                Assert.Equal("/opt/erp", key.GetValue("SYSTEMINSTALLDIR"));
        }
    }
}
