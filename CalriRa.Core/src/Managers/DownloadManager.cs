using CalriRa.Core.DeploymentCenter;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace CalriRa.Core.Managers
{
    internal class DownloadManager
    {
        public DownloadManager()
        {
        }

        /// <summary>
        /// Fetches the product's package from the Deployment Center into dcPath, and puts the product
        /// into the catalogue (products.xml) of what dcPath holds, without its edition: a workstation
        /// installs all that its server's DCC holds.
        /// </summary>
        public void Download(XElement modulesConfig, DeploymentCenterProduct product, string dcPath)
        {
            Directory.CreateDirectory(dcPath);
            using (WebClient client = HttpHelper.CreateWebClient(modulesConfig))
            {
                client.DownloadFile(HttpHelper.GetAddress(modulesConfig, product.Package), Path.Combine(dcPath, product.Package));
            }

            string catalogueFile = Path.Combine(dcPath, "products.xml");
            XElement catalogue = File.Exists(catalogueFile) ? XElement.Load(catalogueFile) : new XElement("products");
            catalogue.Elements("product").Where(p => (string)p.Attribute("name") == product.Name).Remove();
            XElement entry = new XElement(product.Element);
            entry.Attribute("edition")?.Remove();
            catalogue.Add(entry);
            catalogue.Save(catalogueFile);
        }
    }
}
