/*
 * Reads and writes the setup's registry values, builds web clients and addresses for reaching the
 * Deployment Center, and creates network shares through the Windows network API.
 * InstallationHelper builds each registry path from a fixed root and a key name. That key name is
 * either the Windows service key or the product's family and line from the modules config, and a
 * flag picks the registry view. Reads fall back to a default when the key is absent. HttpHelper
 * resolves file names against the deploymentCenter address. NetworkShareHelper copies a
 * SHARE_INFO_2 into unmanaged memory for the native call and frees it in a finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.Win32;
using CalriRa.Core.Interfaces;

namespace CalriRa.Core
{
    /// <summary>
    /// What the setup records under HKLM\SOFTWARE\DRAROTRO: the Windows service's variables under
    /// WindowsService200, the product's under &lt;family&gt;\&lt;line&gt;. The flag picks the 64-bit
    /// registry view (true) or the 32-bit one (false).
    /// </summary>
    public static class InstallationHelper
    {
        /// <summary>
        /// The trailing backslash lets a key name be appended directly, so a family line of "X\Y"
        /// gives SOFTWARE\DRAROTRO\X\Y.
        /// </summary>
        private const string DrarotroRegKey = @"SOFTWARE\DRAROTRO\";

        /// <summary>
        /// Copies the running setup's folder to destDir\packageName.
        /// </summary>
        public static void CopyCalriRa(string destDir, string packageName)
        {
            // Each file's path is cut down to a path relative to this folder by removing the
            // folder's length from its front.
            string source = AppDomain.CurrentDomain.BaseDirectory;
            string target = Path.Combine(destDir, packageName);

            // Subfolders are walked too, so the copy keeps the whole tree; for example,
            // source\bin\a.dll becomes destDir\packageName\bin\a.dll.
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(source.Length).TrimStart('\\', '/'));
                // File.Copy does not create missing folders, so each file's folder is created
                // first; existing files are overwritten.
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }

        public static void SetCalriRaSelectedOption(string familyLine, string value, bool registry64)
        {
            // The familyLine argument is used as the key as given, not built from the modules
            // config.
            SetValue(familyLine, Constants.CalriRaOption, value, registry64);
        }

        public static string GetWindowsServiceVariable(string name)
        {
            // Service variables are always read from the 64-bit view, with an empty string as the
            // default.
            return GetValue(Constants.WindowsServiceRegKey, name, true, string.Empty);
        }

        internal static void SetWindowsServiceVariable(string name, string value)
        {
            SetValue(Constants.WindowsServiceRegKey, name, value, true);
        }

        public static string GetInstallationVariable(XElement modulesConfig, string name, bool registry64, string defaultValue)
        {
            return GetValue(FamilyLine(modulesConfig), name, registry64, defaultValue);
        }

        internal static void SetInstallationVariable(XElement modulesConfig, string name, string value, bool registry64)
        {
            SetValue(FamilyLine(modulesConfig), name, value, registry64);
        }

        /// <summary>
        /// Joins the Product element's family and line attributes, so family "X" and line "Y" give
        /// "X\Y"; a missing element or attribute throws.
        /// </summary>
        private static string FamilyLine(XElement modulesConfig)
        {
            XElement product = modulesConfig.Element(Constants.Product);
            return product.Attribute(Constants.Family).Value + "\\" + product.Attribute(Constants.Line).Value;
        }

        private static RegistryKey LocalMachine(bool registry64)
        {
            // The view is chosen explicitly, so a 32-bit process can reach the 64-bit view and the
            // reverse.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registry64 ? RegistryView.Registry64 : RegistryView.Registry32);
        }

        private static string GetValue(string keyName, string name, bool registry64, string defaultValue)
        {
            // OpenSubKey opens read-only and returns null for a missing key, which gives the
            // default. A missing value in an existing key also gives the default through
            // GetValue's second argument. Convert.ToString turns non-string values into text.
            using (RegistryKey key = LocalMachine(registry64).OpenSubKey(DrarotroRegKey + keyName))
            {
                return key == null ? defaultValue : Convert.ToString(key.GetValue(name, defaultValue));
            }
        }

        private static void SetValue(string keyName, string name, string value, bool registry64)
        {
            // CreateSubKey opens the key writable and creates it and any missing parents; the
            // value is always written as a string.
            using (RegistryKey key = LocalMachine(registry64).CreateSubKey(DrarotroRegKey + keyName))
            {
                key.SetValue(name, value);
            }
        }
    }

    /// <summary>
    /// Talks to the Deployment Center, whose address is the modules config's deploymentCenter, through
    /// the proxy that the proxy step stored (proxyConfig_*), or directly when none is stored.
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// True when the Deployment Center answers.
        /// </summary>
        public static bool CheckConnectivity(XElement modulesConfig)
        {
            try
            {
                using (WebClient client = CreateWebClient(modulesConfig))
                {
                    // Requesting the base address itself is enough. Any exception, whether from
                    // the network, the proxy or an HTTP error status, counts as no answer.
                    client.DownloadString(GetAddress(modulesConfig, string.Empty));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static Uri GetAddress(XElement modulesConfig, string file)
        {
            // Relative resolution replaces everything after the base address's last slash, so the
            // base must end with a slash for the file to land inside its last folder.
            return new Uri(new Uri(modulesConfig.Attribute("deploymentCenter").Value), file);
        }

        internal static WebClient CreateWebClient(XElement modulesConfig)
        {
            WebClient client = new WebClient();
            // A null proxy means a direct connection rather than the system's default proxy; a
            // proxy is attached only when proxyConfig is exactly "1".
            client.Proxy = null;

            if (XmlHelper.GetXmlAttribute(modulesConfig, "proxyConfig", string.Empty) == "1")
            {
                // Server and port are joined as "server:port" to form the proxy address.
                WebProxy proxy = new WebProxy(modulesConfig.Attribute("proxyConfig_Server").Value + ":" + modulesConfig.Attribute("proxyConfig_Port").Value);
                // Credentials are set only when a user is stored; password and domain must then be
                // present too, or reading their Value throws.
                if (modulesConfig.Attribute("proxyConfig_User") != null)
                {
                    proxy.Credentials = new NetworkCredential(modulesConfig.Attribute("proxyConfig_User").Value,
                                                              modulesConfig.Attribute("proxyConfig_Password").Value,
                                                              modulesConfig.Attribute("proxyConfig_Domain").Value);
                }
                client.Proxy = proxy;
            }
            return client;
        }
    }

    public static class NetworkShareHelper
    {
        /// <summary>
        /// Results of NetShareAdd (Win32 error codes)
        /// </summary>
        public enum NetError
        {
            NERR_Success = 0,
            ERROR_ACCESS_DENIED = 5,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_INVALID_NAME = 123,
            ERROR_INVALID_LEVEL = 124,
            NERR_UnknownDevDir = 2116,
            NERR_RedirectedPath = 2117,
            NERR_DuplicateShare = 2118,
            NERR_BufTooSmall = 2123
        }

        private const uint STYPE_DISKTREE = 0;
        private const uint STYPE_SPECIAL = 0x80000000;

        /// <summary>
        /// The sequential Unicode layout has to match the native structure that NetShareAdd reads
        /// at level 2, so the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_2
        {
            public string shi2_netname;
            public uint shi2_type;
            public string shi2_remark;
            public uint shi2_permissions;
            public uint shi2_max_uses;
            public uint shi2_current_uses;
            public string shi2_path;
            public string shi2_passwd;
        }

        private static readonly IWin32Api win32Api = new Win32Api();

        /// <summary>
        /// Shares path as shareName on server, with no limit of users; an administrative share is
        /// hidden from browsing.
        /// </summary>
        public static NetError CreateNetworkShare(string server, string path, string shareName, string description, bool administrativeShare)
        {
            // STYPE_SPECIAL is ORed onto the disk-tree type only for an administrative share;
            // permissions, current uses and password keep their default values.
            SHARE_INFO_2 shareInfo = new SHARE_INFO_2
            {
                shi2_netname = shareName,
                shi2_type = STYPE_DISKTREE | (administrativeShare ? STYPE_SPECIAL : 0),
                shi2_remark = description,
                shi2_max_uses = uint.MaxValue,
                shi2_path = path
            };

            // This unmanaged buffer receives the struct for the native call.
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SHARE_INFO_2)));
            try
            {
                // false: the new buffer holds no earlier structure whose strings would need
                // freeing.
                Marshal.StructureToPtr(shareInfo, buffer, false);
                // Level 2 tells NetShareAdd that the buffer holds a SHARE_INFO_2. Any returned
                // code not listed in NetError is still returned, as its number.
                return (NetError)win32Api.NetShareAdd(server, 2, buffer, IntPtr.Zero);
            }
            finally
            {
                // DestroyStructure releases the unmanaged strings that StructureToPtr allocated;
                // this must come before the buffer itself is freed.
                Marshal.DestroyStructure(buffer, typeof(SHARE_INFO_2));
                Marshal.FreeHGlobal(buffer);
            }
        }
    }

    /// <summary>
    /// The Windows network API (Netapi32.dll).
    /// </summary>
    public class Win32Api : IWin32Api
    {
        /// <summary>
        /// CharSet.Unicode marshals the server name as a wide string, matching the struct's Unicode
        /// strings.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetShareAdd", CharSet = CharSet.Unicode)]
        private static extern int NativeNetShareAdd(string strServer, int dwLevel, IntPtr buf, IntPtr parmerr);

        public int NetShareAdd(string strServer, int dwLevel, IntPtr buf, IntPtr parmerr)
        {
            return NativeNetShareAdd(strServer, dwLevel, buf, parmerr);
        }

        public bool IsWindowsSupported()
        {
            // Win32NT covers every NT-based Windows version.
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }
    }
}
