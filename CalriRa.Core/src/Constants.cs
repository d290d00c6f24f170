/*
 * Shared string and integer constants for the installer: registry paths and value names,
 * application and family codes, configuration attribute names and install-type codes.
 */
namespace CalriRa.Core
{
    public static class Constants
    {
        public const string ApplicationAuc = "AUC";
        public const string WindowsServiceName = "DRAROTROWindowsService200";
        public const string WindowsServiceRegKey = "WindowsService200";
        public const string Family = "family";
        public const string Line = "line";
        public const string Group = "group";
        public const string ProductIndex = "productIndex";
        public const string Application = "application";
        public const string Product = "product";
        public const string Module = "module";
        public const string Local = "Local";
        public const string Unico = "Unico";
        public const string Rede = "Rede";
        public const string Upgrade = "Upgrade";
        public const string EmptyVersion = "0.0.0";
        /// <summary>
        /// Install types 0, 1 and 2 line up with the array in InstallManager.RegisterInstallation,
        /// which records them as Rede, Unico and Local, so keep the two in step.
        /// </summary>
        public const int InstallRede = 0;
        public const int InstallMonoposto = 1;
        public const int InstallPosto = 2;
        public const string FamilyWindowsServices = "AWS200";
        public const string LineWindowsServices = "LE";
        public const string ApplicationWindowsServices = "AWS";
        public const string ApplicationDeploymentCenter = "AUP";
        public const string AvoidProductsToDownload = "AvoidProductsToDownload";
        public const string CalriRaOption = "OPT";
        /// <summary>
        /// Standard Windows key whose values run once at the next logon and are then deleted.
        /// </summary>
        public const string RunOncePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
        public const string CalriRaRestart = "CalriRa_Restart";
    }
}
