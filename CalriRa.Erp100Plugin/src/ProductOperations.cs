/*
 * Supplies an installer with the product's earlier installs and with one post-install step that
 * writes the database connection file. Earlier installs come from a fresh registry scan on each
 * read of ProductPreviousVersions. After a fresh server install, the step either copies the
 * previous install's binary config file or builds a new file. A new file holds the entered SQL
 * Server settings as an XML element, encrypted by a Rijndael encryptor loaded from the installed
 * core services assembly. All paths and values are read from attributes of the modulesConfig
 * element, so each attribute a branch reads must be present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Linq;
using System.Resources;
using CalriRa.Core;
using CalriRa.Security;

namespace CalriRa.Erp100Plugin
{
    public class ProductOperations : IProductOperations
    {
        #region IProductOperations Members
        
        /// <summary>
        /// IsServer and UpdateMode are read only by ExecutePostInstallationOperations, so they must
        /// be set before it runs. An update or a non-server install does no file work at all.
        /// </summary>
        public bool IsServer { get; set; }

        public bool UpdateMode { get; set; }

        public void ExecutePostInstallationOperations(XElement modulesConfig)
        {
            if (!UpdateMode && IsServer)
            {
                // The attribute's presence alone chooses the branch. If it is present, the earlier
                // binary file is reused unchanged; if not, a new encrypted file is built from this
                // install's SQL Server values.
                if (modulesConfig.Attribute("previousInstallConfigDir") != null)
                {
                    // NOTE: Copia ficheiro xxxw.bin da instalação anterior.
                    CopyPrisecle(modulesConfig);
                }
                else
                {
                    // NOTE: Cria configuração .DAT com dados de ligação a SQL Server da instalação actual.
                    CreateTemporaryPrisecle(modulesConfig);
                }
            }
        }

        public ICollection<ProductVersion> ProductPreviousVersions
        {
            // Each read rescans the registry and returns a new list.
            get { return Erp.SearchForPreviousInstalledVersions(); }
        }

        private Logger _logger;

        public Logger Log
        {
            set
            {
                _logger = value;
            }
            get
            {
                return _logger;
            }
        }
        #endregion

        private void CopyPrisecle(XElement modulesConfig)
        {
            // The two parts are joined by plain concatenation, not Path.Combine, so the directory
            // must end with a separator. For example, "C:\Old\" + "a.bin" gives "C:\Old\a.bin".
            string sourceFileName = modulesConfig.Attribute("previousInstallConfigDir").Value
                                               + modulesConfig.Attribute("prisicleBinFileName").Value;
            string destFileName = Path.Combine(modulesConfig.Attribute("userInstallPath").Value,
                                                modulesConfig.Attribute("keyDisk").Value,
                                                "Config", 
                                                modulesConfig.Element("product").
                                                  Attribute("line").Value,
                                                modulesConfig.Attribute("prisicleBinFileName").Value);

            // If the source file or the target folder is missing, nothing is copied and no error
            // is raised. An existing target file is overwritten.
            if (File.Exists(sourceFileName) && Directory.Exists(Path.GetDirectoryName(destFileName)))
            {
                File.Copy(sourceFileName, destFileName, true);
            }
        }

        private static void CreateTemporaryPrisecle(XElement modulesConfig)
        {
            XmlDocument tempPrisecleFile = new XmlDocument();
            // The element is never appended to the document. OuterXml below serializes this
            // element on its own.
            XmlElement root = tempPrisecleFile.CreateElement("prisecle");
            root.SetAttribute("serverName", modulesConfig.Attribute("userSQLServerName").Value);
            root.SetAttribute("serverLogin", modulesConfig.Attribute("userSQLServerLogin").Value);
            root.SetAttribute("serverPassword", modulesConfig.Attribute("userSQLServerPassword").Value);
            // The timeout is fixed at 120. DataFolder is always written, as an empty string when
            // no data folder was given.
            root.SetAttribute("serverTimeout", "120");
            if (modulesConfig.Attribute("userSqlDataFolder") != null)
            {
                root.SetAttribute("DataFolder", modulesConfig.Attribute("userSqlDataFolder").Value);
            }
            else
            {
                root.SetAttribute("DataFolder", "");
            }

            if (modulesConfig.Attribute("previousInstallConfigDir") != null)
            {
                root.SetAttribute("migration", 
                                  "true");
            }
            string userInstallPath = modulesConfig.Attribute("userInstallPath").Value;
            string keyDisk = modulesConfig.Attribute("keyDisk").Value;

            string destFileName = Path.Combine(userInstallPath, keyDisk, "Config",
                modulesConfig.Element("product").Attribute("line").Value,
                modulesConfig.Attribute("prisicleDatFileName").Value);

            try
            {
                // The assembly is looked up inside the new install. If it is absent, no file is
                // written and no error is raised.
                string fileName = Path.Combine(userInstallPath, keyDisk, @"Apl\Drarotro.Platform.CoreServices100.dll");
                if (File.Exists(fileName))
                {
                    Assembly coreServicesAssembly = Assembly.LoadFrom(fileName);
                    // The type is found by name and used through dynamic, so IV, Key and
                    // EncryptText are bound only at run time. If the type is missing, GetType
                    // returns null and CreateInstance throws.
                    dynamic rijndaelEncryptor = Activator.CreateInstance(coreServicesAssembly.GetType("Drarotro.Platform.CoreServices100.Cryptography.RijndaelEncryptor"));

                    // IV and Key must be set before EncryptText is called. The values come from
                    // EncryptionHelper.
                    rijndaelEncryptor.IV = EncryptionHelper.rijndaelEncryptorIV;
                    rijndaelEncryptor.Key = EncryptionHelper.rijndaelEncryptorKey;

                    string encModuleTokenSection = rijndaelEncryptor.EncryptText(root.OuterXml);

                    if (File.Exists(destFileName))
                    {
                        File.Delete(destFileName);
                    }
                    // WriteAllText needs the Config\<product line> folder to exist. If it does
                    // not, the exception leaves this method through the rethrow below.
                    File.WriteAllText(destFileName, encModuleTokenSection);
                }
            }
            catch
            {
                // The caller logs the failure and reports the installation as not done.
                throw;
            }
        }
    }
}
