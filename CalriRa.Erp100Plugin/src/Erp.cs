/*
 * Searches the local machine registry for earlier installations and returns one ProductVersion for
 * each install whose connection-settings file can be read. The registry paths to search are not
 * listed in a loop; they are found by reflection over this class's own private constants whose
 * names start with PRIMAVCONST. For each path that exists, the Default and SetupRede subkeys
 * decide where name, version and config path are read from and which install type is reported. The
 * last segment of the key path is then mapped to a version and a platform string. Those two
 * strings locate the settings file, whose server, user, password and database fill in the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Drarotro.Platform.Security;
using CalriRa.Core;
using CalriRa.Security;

namespace CalriRa.Erp100Plugin
{
    static class Erp
    {
        /// <summary>
        /// Prefix that marks a constant as a registry path to scan. PRIMAVCONST itself does not
        /// match, because its name has no underscore after the prefix.
        /// </summary>
        private const string PRIMAVCONST = "PRIMAV_";
        private const string DEFAULT_INSTANCE_KEY = "Default";
        private const string ADM_REGISTRY_KEY = "ADM";
        private const string ERP_REGISTRY_KEY = "ERP";
        private const string POSTO_REGISTRY_KEY = "POSTO";
        private const string ERP_NAME_REGISTRY_KEY = "NOME";
        private const string ERP_VERSION_REGISTRY_KEY = "VERSAO";
        private const string SETUPREDE_REGISTRY_KEY = "SetupRede";
        private const string PERCURSOCONFIG_REGISTRY_KEY = "PERCURSOCONFIG";
        /// <summary>
        /// This is the only constant whose name carries the prefix, so it is the only path
        /// searched. Its last segment, SGS900, drives the platform and version mapping below.
        /// </summary>
        private const string PRIMAV_SGS900 = @"Software\DRAROTRO\SGS900\";
        private const string ERP_PLATFORM_SGS = "SGS";
        private const string ERP_PLATFORM_Starter = "Starter";
        private const string ERP_PLATFORM_900 = "900";
        private const string ERP_PLATFORM_V900 = "V900";

        public static ICollection<ProductVersion> SearchForPreviousInstalledVersions()
        {
            Prisecle erpPrisecle = null;

            List<ProductVersion> productVersions = new List<ProductVersion>();

            // IsLiteral && !IsInitOnly keeps const fields only, so a static readonly field with
            // the prefix would be ignored. GetRawConstantValue then yields the path string.
            foreach (FieldInfo produtoConst in typeof(Erp).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                .Where(f => f.Name.StartsWith(PRIMAVCONST) && f.IsLiteral && !f.IsInitOnly))
            {
                // The key is opened read-only under HKLM. A path that does not exist returns null,
                // and nothing is added for it.
                RegistryKey rkSGS = Registry.LocalMachine.OpenSubKey((string)produtoConst.GetRawConstantValue(), false);

                if (rkSGS != null)
                {
                    RegistryKey rkSGSDefault = rkSGS.OpenSubKey(DEFAULT_INSTANCE_KEY);
                    RegistryKey rkSGSSetupRede = rkSGS.OpenSubKey(SETUPREDE_REGISTRY_KEY);

                    // The install type starts as standalone. It becomes store when Default\ADM
                    // holds a POSTO value, and server when SetupRede\ADM exists; server wins
                    // because it is checked last.
                    int installType = Constants.InstallMonoposto; // NOTE: Standalone

                    if (rkSGSDefault != null || rkSGSSetupRede != null)
                    {
                        RegistryKey rkErpInfo;
                        RegistryKey rkErpAdmInfo;
                        // ERP and ADM info come from Default when it exists, otherwise from
                        // SetupRede. Either subkey may be null, and then Name, Version or
                        // InstallConfigPath end up null through the ?. reads.
                        if (rkSGSDefault != null)
                        {
                            rkErpInfo = rkSGSDefault.OpenSubKey(ERP_REGISTRY_KEY);
                            rkErpAdmInfo = rkSGSDefault.OpenSubKey(ADM_REGISTRY_KEY);

                            // NOTE: Indica que registry "normal" (default) tem POSTO
                            if (rkErpAdmInfo?.GetValue(POSTO_REGISTRY_KEY) != null)
                            {
                                installType = Constants.InstallPosto; // NOTE: POS Store
                            }
                        }
                        else
                        {
                            rkErpInfo = rkSGSSetupRede.OpenSubKey(ERP_REGISTRY_KEY);
                            rkErpAdmInfo = rkSGSSetupRede.OpenSubKey(ADM_REGISTRY_KEY);
                        }

                        // Both halves require SetupRede, so this test reduces to SetupRede being
                        // present, with or without Default.
                        if (rkSGSDefault != null && rkSGSSetupRede != null ||
                            rkSGSDefault == null && rkSGSSetupRede != null)
                        {
                            using (RegistryKey rkSetupRedeAdmInfo = rkSGSSetupRede.OpenSubKey(ADM_REGISTRY_KEY))
                            {
                                if (rkSetupRedeAdmInfo != null)
                                {
                                    installType = Constants.InstallRede; // NOTE: Server
                                }
                            }
                        }

                        // The trailing backslash is trimmed first so that LastIndexOf finds the
                        // separator before the last segment. For example, a name ending in
                        // "\SGS900\" becomes "...\SGS900", which gives platformKey "SGS900", then
                        // version "V900" and platform "Starter".
                        string keyName = rkSGS.Name.TrimEnd('\\').ToUpperInvariant();
                        string platformKey = keyName.Substring(keyName.LastIndexOf(@"\") + 1);
                        // An entry is added only when the settings file exists and reads to a
                        // non-null object. A registry install without that file is not reported.
                        if (PrisecleHelper.ExistsPrisecleFile(GetErpVersion(platformKey), GetErpPlatform(platformKey), DEFAULT_INSTANCE_KEY))
                        {
                            erpPrisecle = PrisecleHelper.ReadPrisecleFile(GetErpVersion(platformKey), GetErpPlatform(platformKey), DEFAULT_INSTANCE_KEY);
                            if (erpPrisecle != null)
                            {
                                productVersions.Add(new ProductVersion
                                {
                                    Name = (string)rkErpInfo?.GetValue(ERP_NAME_REGISTRY_KEY),
                                    Instance = DEFAULT_INSTANCE_KEY,
                                    InstallType = installType.ToString(),
                                    Version = (string)rkErpInfo?.GetValue(ERP_VERSION_REGISTRY_KEY),
                                    ServerName = erpPrisecle != null ? erpPrisecle.Server : string.Empty,
                                    ServerUserName = erpPrisecle != null ? erpPrisecle.User : string.Empty,
                                    ServerUserPassword = erpPrisecle != null ? erpPrisecle.Password : string.Empty,
                                    DatabaseName = erpPrisecle != null ? erpPrisecle.Name : string.Empty,
                                    ProductKey = string.Empty,
                                    InstallConfigPath = (string)rkErpAdmInfo?.GetValue(PERCURSOCONFIG_REGISTRY_KEY)
                                });
                            }
                        }

                        if (rkErpAdmInfo != null)
                        {
                            rkErpAdmInfo.Close();
                        }
                        if (rkErpInfo != null)
                        {
                            rkErpInfo.Close();
                        }
                    }

                    if (rkSGSSetupRede != null)
                    {
                        rkSGSSetupRede.Close();
                    }

                    if (rkSGSDefault != null)
                    {
                        rkSGSDefault.Close();
                    }

                    rkSGS.Close();
                }
            }
            return productVersions;
        }

        /// <summary>
        /// Drops hyphens and digits and compares the rest with "SGS". For example, "SGS900" and
        /// "SGS-900" both give "Starter", while any other letters give an empty string.
        /// </summary>
        private static string GetErpPlatform(string platformKey)
        {
            if (new string(platformKey.Where(c => c != '-' && (c < '0' || c > '9')).ToArray()) == ERP_PLATFORM_SGS)
            {
                return ERP_PLATFORM_Starter;
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps only the digits. "SGS900" gives "900" and so "V900"; "SGS9001" gives "9001" and so
        /// an empty string.
        /// </summary>
        private static string GetErpVersion(string platformKey)
        {
            if (new string(platformKey.Where(c => char.IsDigit(c)).ToArray()) == ERP_PLATFORM_900)
                return ERP_PLATFORM_V900;
            return string.Empty;
        }
    }
}
