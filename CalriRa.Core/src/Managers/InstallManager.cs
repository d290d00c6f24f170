/*
 * Installs a product by unpacking its zip package under the user's install folder and recording
 * its version, and records the install folder and type. Both methods read their inputs from
 * attributes of the modules configuration.
 */
using System.ServiceProcess;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;
using CalriRa.Core.DeploymentCenter;

namespace CalriRa.Core.Managers
{
    internal class InstallManager
    {
        public InstallManager()
        {
        }

        /// <summary>
        /// Extracts the product's package, found in packagesPath, into &lt;userInstallPath&gt;\&lt;keyDisk&gt;
        /// and records the installed version.
        /// </summary>
        public void Install(XElement modulesConfig, DeploymentCenterProduct product, string packagesPath)
        {
            string target = Path.Combine(modulesConfig.Attribute("userInstallPath").Value, modulesConfig.Attribute("keyDisk").Value);

            using (ZipArchive package = ZipFile.OpenRead(Path.Combine(packagesPath, product.Package)))
            {
                foreach (ZipArchiveEntry entry in package.Entries)
                {
                    string path = Path.Combine(target, entry.FullName);
                    // An empty Name marks a directory entry, so that folder is created; for a file
                    // entry its parent folder is created, since ExtractToFile does not create it.
                    Directory.CreateDirectory(entry.Name.Length == 0 ? path : Path.GetDirectoryName(path));
                    if (entry.Name.Length > 0)
                    {
                        // Passing true overwrites files left by an earlier install.
                        entry.ExtractToFile(path, true);
                    }
                }
            }

            InstallationHelper.SetInstallationVariable(modulesConfig, product.Name, product.Version, true);
        }

        /// <summary>
        /// Records where the product is installed (SYSTEMINSTALLDIR) and how (INST_TYPE: Rede, Unico or
        /// Local for the install types 0, 1 and 2).
        /// </summary>
        public void RegisterInstallation(XElement modulesConfig)
        {
            string[] installTypes = { Constants.Rede, Constants.Unico, Constants.Local };

            InstallationHelper.SetWindowsServiceVariable("SYSTEMINSTALLDIR", modulesConfig.Attribute("userInstallPath").Value);
            // A userInstallType of "1" picks Unico; a value outside 0 to 2 throws
            // IndexOutOfRangeException after SYSTEMINSTALLDIR has already been written.
            InstallationHelper.SetInstallationVariable(modulesConfig, "INST_TYPE", installTypes[int.Parse(modulesConfig.Attribute("userInstallType").Value)], true);
        }
    }
}
