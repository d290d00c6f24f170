using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CalriRa.Core;
using CalriRa.Erp100Plugin;
using Microsoft.Win32;
using Xunit;

namespace CalriRa.Tests
{
    public class PluginTests
    {
        internal static readonly string ConnectionFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAROTRO", "V900", "Starter", "Default.xml");

        internal static void InstallSgs900(string instance, bool posto)
        {
            using (RegistryKey erp = Registry.LocalMachine.CreateSubKey(@"Software\DRAROTRO\SGS900\" + instance + @"\ERP"))
            {
                erp.SetValue("NOME", "ERP 9");
                erp.SetValue("VERSAO", "9.15");
            }
            using (RegistryKey adm = Registry.LocalMachine.CreateSubKey(@"Software\DRAROTRO\SGS900\" + instance + @"\ADM"))
            {
                adm.SetValue("PERCURSOCONFIG", @"C:\ERP9\Config\");
                if (posto)
                    adm.SetValue("POSTO", "1");
            }
        }

        internal static void WriteConnectionFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConnectionFile));
            new XElement("prisecle", new XAttribute("server", @"SRV\ERP9"), new XAttribute("user", "sa"),
                         new XAttribute("password", "pw9"), new XAttribute("database", "PRIEMPRE")).Save(ConnectionFile);
        }

        [Theory]
        [InlineData(true, false, false, "1")]
        [InlineData(true, true, false, "2")]
        [InlineData(false, false, true, "0")]
        [InlineData(true, false, true, "0")]
        public void PreviousVersionsListTheInstalledErpWithItsConnection(bool withDefault, bool posto, bool setupRede, string installType)
        {
            TestEnvironment.CleanRegistry();
            if (withDefault) InstallSgs900("Default", posto);
            if (setupRede) InstallSgs900("SetupRede", false);
            WriteConnectionFile();

            ProductVersion version = Assert.Single(new ProductOperations().ProductPreviousVersions);

            Assert.Equal(new[] { "ERP 9", "9.15", "Default", installType, @"SRV\ERP9", "sa", "pw9", "PRIEMPRE" },
                         new[] { version.Name, version.Version, version.Instance, version.InstallType, version.ServerName,
                                 version.ServerUserName, version.ServerUserPassword, version.DatabaseName });
            // Mono's registry loses the values of a key once another handle to it is closed, which
            // Erp.cs does for SetupRede\ADM; on Windows the path is read in every case.
            if (withDefault)
                Assert.Equal(@"C:\ERP9\Config\", version.InstallConfigPath);

            File.Delete(ConnectionFile);
            Assert.Empty(new ProductOperations().ProductPreviousVersions);
        }

        [Theory]
        [InlineData(@"Default\ERP", "ERP 9")]
        [InlineData(@"Default\ADM", null)]
        [InlineData(@"SetupRede\ERP", "ERP 9")]
        public void PreviousVersionsAreListedWhenTheErpOrAdmKeyIsMissing(string onlyKey, string name)
        {
            TestEnvironment.CleanRegistry();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DRAROTRO\SGS900\" + onlyKey))
                key.SetValue("NOME", "ERP 9");
            WriteConnectionFile();

            ProductVersion version = Assert.Single(new ProductOperations().ProductPreviousVersions);

            Assert.Equal(new[] { name, "1", @"SRV\ERP9" }, new[] { version.Name, version.InstallType, version.ServerName });
            File.Delete(ConnectionFile);
        }

        private static XElement InstalledServer(out string configFolder)
        {
            string install = TestEnvironment.NewFolder();
            XElement modules = TestEnvironment.ModulesConfig(install, "http://127.0.0.1:1/");
            string keyDisk = modules.Attribute("keyDisk").Value;
            configFolder = Path.Combine(install, keyDisk, "Config", "EVO");
            TestEnvironment.ExtractErpPackage(install);
            modules.SetAttributeValue("userSQLServerName", @".\PRIEXPRESS100");
            modules.SetAttributeValue("userSQLServerLogin", "sa");
            modules.SetAttributeValue("userSQLServerPassword", "<SA_PASSWORD>");
            return modules;
        }

        [Fact]
        public void PostInstallOnAFreshServerWritesTheEncryptedTemporaryConnection()
        {
            XElement modules = InstalledServer(out string configFolder);

            new ProductOperations { IsServer = true }.ExecutePostInstallationOperations(modules);

            string written = File.ReadAllText(Path.Combine(configFolder, "Prisecle.dat"));
            XElement prisecle = XElement.Parse(TestEnvironment.Decrypt(written, CalriRa.Security.EncryptionHelper.rijndaelEncryptorKey, CalriRa.Security.EncryptionHelper.rijndaelEncryptorIV));
            Assert.Equal(new[] { @".\PRIEXPRESS100", "sa", "<SA_PASSWORD>", "120", "" },
                         new[] { "serverName", "serverLogin", "serverPassword", "serverTimeout", "DataFolder" }.Select(a => (string)prisecle.Attribute(a)));
        }

        [Fact]
        public void PostInstallAfterAMigrationCopiesThePreviousConnectionFile()
        {
            XElement modules = InstalledServer(out string configFolder);
            string previous = TestEnvironment.NewFolder() + "/";
            File.WriteAllText(previous + "Prisecle.bin", "previous connection");
            modules.SetAttributeValue("previousInstallConfigDir", previous);

            new ProductOperations { IsServer = true }.ExecutePostInstallationOperations(modules);

            Assert.Equal("previous connection", File.ReadAllText(Path.Combine(configFolder, "Prisecle.bin")));
            Assert.False(File.Exists(Path.Combine(configFolder, "Prisecle.dat")));
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void PostInstallDoesNothingInUpdateModeOrOnAWorkstation(bool updateMode, bool isServer)
        {
            XElement modules = InstalledServer(out string configFolder);

            new ProductOperations { IsServer = isServer, UpdateMode = updateMode }.ExecutePostInstallationOperations(modules);

            Assert.Empty(Directory.GetFiles(configFolder));
        }
    }
}
