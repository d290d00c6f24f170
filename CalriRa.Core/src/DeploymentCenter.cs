using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CalriRa.Core.DeploymentCenter;

namespace CalriRa.Core.DeploymentCenter
{
    /// <summary>
    /// A product of a Deployment Center catalogue (products.xml): name, version, package file, the
    /// edition (licence index) it belongs to, if any, and whether installing it needs a reboot.
    /// </summary>
    public class DeploymentCenterProduct
    {
        public string Name { get; private set; }
        public string Version { get; private set; }
        public string Package { get; private set; }
        public bool Reboot { get; private set; }
        public XElement Element { get; private set; }

        /// <summary>
        /// The catalogue's products that belong to every edition or to the chosen one.
        /// </summary>
        public static IEnumerable<DeploymentCenterProduct> ReadCatalogue(XElement catalogue, int chosenProductIndex)
        {
            return catalogue.Elements("product")
                .Where(p => p.Attribute("edition") == null || (int)p.Attribute("edition") == chosenProductIndex)
                .Select(p => new DeploymentCenterProduct
                {
                    Name = p.Attribute("name").Value,
                    Version = p.Attribute("version").Value,
                    Package = p.Attribute("package").Value,
                    Reboot = (bool?)p.Attribute("reboot") ?? false,
                    Element = p
                });
        }

        /// <summary>
        /// True when this version is newer than the one installed (Constants.EmptyVersion when none is).
        /// </summary>
        public bool IsNewerThanInstalled(XElement modulesConfig)
        {
            return new Version(Version) > new Version(InstallationHelper.GetInstallationVariable(modulesConfig, Name, true, Constants.EmptyVersion));
        }
    }
}

namespace CalriRa.Core
{
    /// <summary>
    /// Searches the Deployment Center's catalogue for the products to download and install on a server.
    /// </summary>
    public class DeploymentCenterManager
    {
        private readonly List<DeploymentCenterProduct> products = new List<DeploymentCenterProduct>();

        public event EventHandler StatusUpdate;

        /// <summary>
        /// The licence edition chosen on the welcome step.
        /// </summary>
        public int ChosenProductIndex { get; set; }

        /// <summary>
        /// The user's install type (Constants.InstallRede, InstallMonoposto, InstallPosto).
        /// </summary>
        public int InstallType { get; set; }

        /// <summary>
        /// The server's package store, &lt;userInstallPath&gt;\&lt;keyDisk&gt;\DCC, which workstations install from.
        /// </summary>
        public string DCPath { get; private set; }

        public IList<DeploymentCenterProduct> Products
        {
            get { return products; }
        }

        public int UpdateCount
        {
            get { return products.Count; }
        }

        public void InitializeDeploymentCenterConnection(XElement modulesConfig)
        {
            DCPath = Path.Combine(modulesConfig.Attribute("userInstallPath").Value, modulesConfig.Attribute("keyDisk").Value, "DCC");
        }

        /// <summary>
        /// Finds the catalogue's products that are newer than the installed ones.
        /// </summary>
        public void SearchUpdates(XElement modulesConfig)
        {
            products.Clear();

            XElement catalogue;
            using (WebClient client = HttpHelper.CreateWebClient(modulesConfig))
            {
                catalogue = XElement.Parse(client.DownloadString(HttpHelper.GetAddress(modulesConfig, "products.xml")));
            }

            foreach (DeploymentCenterProduct product in DeploymentCenterProduct.ReadCatalogue(catalogue, ChosenProductIndex))
            {
                StatusUpdate?.Invoke(this, new StatusUpdateEventArgs("Searching updates: " + product.Name));
                if (product.IsNewerThanInstalled(modulesConfig))
                {
                    products.Add(product);
                }
            }
        }

        public void RemoveProductsFromDownloadAndInstall(List<string> productNames)
        {
            products.RemoveAll(p => productNames.Contains(p.Name));
        }
    }

    /// <summary>
    /// Finds what a DCC folder (a server's package store) holds newer than what is installed. The setup
    /// runs on a workstation when it runs from the copy that the server made, with a DCC folder beside it.
    /// </summary>
    public class DeploymentCenterClientManager
    {
        private readonly List<DeploymentCenterProduct> products = new List<DeploymentCenterProduct>();

        public DeploymentCenterClientManager()
        {
            IsServer = !Directory.Exists(LocalDccPath);
        }

        private static string LocalDccPath
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "DCC")); }
        }

        public bool IsServer { get; private set; }

        /// <summary>
        /// The DCC folder that the last search read.
        /// </summary>
        public string DccPath { get; private set; }

        public IList<DeploymentCenterProduct> Products
        {
            get { return products; }
        }

        public int UpdateCount
        {
            get { return products.Count; }
        }

        /// <summary>
        /// Reads dccPath's catalogue, or when dccPath is empty that of the DCC beside the setup.
        /// </summary>
        public void SearchUpdates(XElement modulesConfig, string dccPath, int chosenProductIndex)
        {
            DccPath = string.IsNullOrEmpty(dccPath) ? LocalDccPath : dccPath;
            products.Clear();

            string catalogue = Path.Combine(DccPath, "products.xml");
            if (File.Exists(catalogue))
            {
                products.AddRange(DeploymentCenterProduct.ReadCatalogue(XElement.Load(catalogue), chosenProductIndex).Where(p => p.IsNewerThanInstalled(modulesConfig)));
            }
        }
    }

    /// <summary>
    /// Finds a newer setup for the package in the Deployment Center's setup.xml, and starts it.
    /// </summary>
    public class SetupAutoUpdateManager : IDisposable
    {
        private readonly Logger log;
        private readonly XElement modulesConfig;
        private readonly string packageName;
        private readonly WebClient client;
        private XElement newSetup;

        public SetupAutoUpdateManager(Logger log, XElement modulesConfig, string packageName, bool updateMode)
        {
            this.log = log;
            this.modulesConfig = modulesConfig;
            this.packageName = packageName;
            client = HttpHelper.CreateWebClient(modulesConfig);
        }

        /// <summary>
        /// True when setup.xml offers the package a version newer than the running setup.
        /// </summary>
        public bool CheckForNewSetupVersion()
        {
            try
            {
                newSetup = XElement.Parse(client.DownloadString(HttpHelper.GetAddress(modulesConfig, "setup.xml")))
                    .Elements("setup")
                    .Where(s => (string)s.Attribute("package") == packageName)
                    .OrderByDescending(s => new Version(s.Attribute("version").Value))
                    .FirstOrDefault();
            }
            catch (Exception ex)
            {
                log.LogError("Setup version check failed: " + ex.Message);
                newSetup = null;
            }

            return newSetup != null && new Version(newSetup.Attribute("version").Value) > AssemblyName.GetAssemblyName(Application.ExecutablePath).Version;
        }

        /// <summary>
        /// Downloads the new setup that setup.xml names and starts it; true when it started.
        /// </summary>
        public bool ExecuteSetupAutoUpdate()
        {
            try
            {
                string file = newSetup.Attribute("file").Value;
                string folder = Path.Combine(Path.GetTempPath(), packageName, newSetup.Attribute("version").Value);
                string setup = Path.Combine(folder, Path.GetFileName(file));

                Directory.CreateDirectory(folder);
                client.DownloadFile(HttpHelper.GetAddress(modulesConfig, file), setup);
                log.LogEvent("Starting the new setup " + setup);
                Process.Start(setup);
                return true;
            }
            catch (Exception ex)
            {
                log.LogError("Setup update failed: " + ex.Message);
                return false;
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
