using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;

namespace CalriRa.Tests
{
    /// <summary>Where things are, and a clean machine: no DRAROTRO registry keys, an empty folder.</summary>
    public static class TestEnvironment
    {
        public static readonly string RepositoryRoot = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        private static string FindRoot(string folder)
        {
            for (var directory = new DirectoryInfo(folder); directory != null; directory = directory.Parent)
                if (File.Exists(Path.Combine(directory.FullName, "CalriRa.slnx")))
                    return directory.FullName;
            return null;
        }

        public static void CleanRegistry()
        {
            foreach (string key in new[] { @"SOFTWARE\DRAROTRO", @"Software\DRAROTRO\SGS900" })
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DRAROTRO").Close();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "calrira-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The modules configuration of the shipped CalriRa.exe.config, installing into installPath.</summary>
        public static XElement ModulesConfig(string installPath, string deploymentCenter)
        {
            XElement modules = XDocument.Load(Path.Combine(RepositoryRoot, "CalriRa", "App.config")).Descendants("modules").Single();
            modules.SetAttributeValue("userInstallPath", installPath);
            modules.SetAttributeValue("deploymentCenter", deploymentCenter);
            return modules;
        }

        /// <summary>Installs the Deployment Center stand-in's ERP package (Apl with CoreServices100, Config\EVO) into installPath\ERP100.</summary>
        public static void ExtractErpPackage(string installPath)
        {
            ZipFile.ExtractToDirectory(Path.Combine(RepositoryRoot, "stubs", "DeploymentCenter", "Erp100.zip"), Path.Combine(installPath, "ERP100"));
        }

        /// <summary>Decrypts what the CoreServices100 stand-in's RijndaelEncryptor wrote.</summary>
        public static string Decrypt(string base64, string key, string iv)
        {
            using (Rijndael rijndael = Rijndael.Create())
            {
                rijndael.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
                rijndael.IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(iv));
                byte[] encrypted = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(rijndael.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length));
            }
        }

        /// <summary>This machine's network (not loopback) address: requests to a loopback address never go through a proxy.</summary>
        public static string NetworkAddress()
        {
            return Dns.GetHostAddresses(Environment.MachineName).First(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a)).ToString();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>A copy of the Deployment Center stand-in's folder, served by python3 -m http.server.</summary>
    public sealed class DeploymentCenterServer : IDisposable
    {
        private readonly Process server;

        public DeploymentCenterServer(string host = "127.0.0.1")
        {
            Folder = TestEnvironment.NewFolder();
            foreach (string file in Directory.GetFiles(Path.Combine(TestEnvironment.RepositoryRoot, "stubs", "DeploymentCenter")))
                if (file.EndsWith(".xml") || file.EndsWith(".zip"))
                    File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));

            int port = TestEnvironment.FreePort();
            Address = "http://" + host + ":" + port + "/";
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind " + host + " --directory " + Folder)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();

            for (DateTime end = DateTime.Now.AddSeconds(20); ; System.Threading.Thread.Sleep(100))
            {
                try { new WebClient { Proxy = null }.DownloadString(Address); break; }
                catch (WebException) when (DateTime.Now < end) { }
            }
        }

        public string Folder { get; private set; }
        public string Address { get; private set; }

        /// <summary>Sets a product's version in the served catalogue.</summary>
        public void SetVersion(string product, string version)
        {
            string catalogue = Path.Combine(Folder, "products.xml");
            XElement products = XElement.Load(catalogue);
            products.Elements("product").Single(p => (string)p.Attribute("name") == product).SetAttributeValue("version", version);
            products.Save(catalogue);
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
        }
    }
}
