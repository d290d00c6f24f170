namespace CalriRa.Properties
{
    /// <summary>
    /// The setup's strings and images (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalriRa.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap copy { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("copy", Culture); } }
        internal static System.Drawing.Bitmap Error { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Error", Culture); } }
        internal static System.Drawing.Bitmap Sucess { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Sucess", Culture); } }
        internal static System.Drawing.Bitmap Warning { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Warning", Culture); } }
        internal static string RES_AcceptEula { get { return ResourceManager.GetString("RES_AcceptEula", Culture); } }
        internal static string RES_CheckLog { get { return ResourceManager.GetString("RES_CheckLog", Culture); } }
        internal static string RES_ConfigProxy { get { return ResourceManager.GetString("RES_ConfigProxy", Culture); } }
        internal static string RES_Confirm { get { return ResourceManager.GetString("RES_Confirm", Culture); } }
        internal static string RES_End { get { return ResourceManager.GetString("RES_End", Culture); } }
        internal static string RES_ErrorCreatingDirectory { get { return ResourceManager.GetString("RES_ErrorCreatingDirectory", Culture); } }
        internal static string RES_EvolutionEssentials { get { return ResourceManager.GetString("RES_EvolutionEssentials", Culture); } }
        internal static string RES_EvolutionPlus { get { return ResourceManager.GetString("RES_EvolutionPlus", Culture); } }
        internal static string RES_EvolutionStandard { get { return ResourceManager.GetString("RES_EvolutionStandard", Culture); } }
        internal static string RES_ExecuteInit { get { return ResourceManager.GetString("RES_ExecuteInit", Culture); } }
        internal static string RES_FirstWelcomeMessage { get { return ResourceManager.GetString("RES_FirstWelcomeMessage", Culture); } }
        internal static string RES_Help { get { return ResourceManager.GetString("RES_Help", Culture); } }
        internal static string RES_Install { get { return ResourceManager.GetString("RES_Install", Culture); } }
        internal static string RES_InstallEnded { get { return ResourceManager.GetString("RES_InstallEnded", Culture); } }
        internal static string RES_InstallErrors { get { return ResourceManager.GetString("RES_InstallErrors", Culture); } }
        internal static string RES_InstallFinished { get { return ResourceManager.GetString("RES_InstallFinished", Culture); } }
        internal static string RES_InstallRestart { get { return ResourceManager.GetString("RES_InstallRestart", Culture); } }
        internal static string RES_MigrateFromPreviousVersion { get { return ResourceManager.GetString("RES_MigrateFromPreviousVersion", Culture); } }
        internal static string RES_MustReboot { get { return ResourceManager.GetString("RES_MustReboot", Culture); } }
        internal static string RES_NetworkShareTag { get { return ResourceManager.GetString("RES_NetworkShareTag", Culture); } }
        internal static string RES_NewSetupVersionFound { get { return ResourceManager.GetString("RES_NewSetupVersionFound", Culture); } }
        internal static string RES_NewVersionsAvailable { get { return ResourceManager.GetString("RES_NewVersionsAvailable", Culture); } }
        internal static string RES_Next { get { return ResourceManager.GetString("RES_Next", Culture); } }
        internal static string RES_NoConnectivity { get { return ResourceManager.GetString("RES_NoConnectivity", Culture); } }
        internal static string RES_NoModules { get { return ResourceManager.GetString("RES_NoModules", Culture); } }
        internal static string RES_NoModulesDetail { get { return ResourceManager.GetString("RES_NoModulesDetail", Culture); } }
        internal static string RES_NoModulesDetailUpdate { get { return ResourceManager.GetString("RES_NoModulesDetailUpdate", Culture); } }
        internal static string RES_PleaseProvideShareData { get { return ResourceManager.GetString("RES_PleaseProvideShareData", Culture); } }
        internal static string RES_Previous { get { return ResourceManager.GetString("RES_Previous", Culture); } }
        internal static string RES_Return { get { return ResourceManager.GetString("RES_Return", Culture); } }
        internal static string RES_SearchingUpdates { get { return ResourceManager.GetString("RES_SearchingUpdates", Culture); } }
        internal static string RES_SearchSetupUpdates { get { return ResourceManager.GetString("RES_SearchSetupUpdates", Culture); } }
        internal static string RES_ServerInstall { get { return ResourceManager.GetString("RES_ServerInstall", Culture); } }
        internal static string RES_ShareCreated { get { return ResourceManager.GetString("RES_ShareCreated", Culture); } }
        internal static string RES_ShareCreationError { get { return ResourceManager.GetString("RES_ShareCreationError", Culture); } }
        internal static string RES_ShareDesc { get { return ResourceManager.GetString("RES_ShareDesc", Culture); } }
        internal static string RES_ShareDuplicated { get { return ResourceManager.GetString("RES_ShareDuplicated", Culture); } }
        internal static string RES_Start { get { return ResourceManager.GetString("RES_Start", Culture); } }
        internal static string RES_StatusNoConnectivity { get { return ResourceManager.GetString("RES_StatusNoConnectivity", Culture); } }
        internal static string RES_UnableToLoginInShare { get { return ResourceManager.GetString("RES_UnableToLoginInShare", Culture); } }
        internal static string RES_Update { get { return ResourceManager.GetString("RES_Update", Culture); } }
        internal static string RES_UpdateCompleteDetail { get { return ResourceManager.GetString("RES_UpdateCompleteDetail", Culture); } }
        internal static string RES_UpdateWelcomeMessage { get { return ResourceManager.GetString("RES_UpdateWelcomeMessage", Culture); } }
        internal static string RES_ValidateDomainUser { get { return ResourceManager.GetString("RES_ValidateDomainUser", Culture); } }
        internal static string RES_VerifyingConnectivity { get { return ResourceManager.GetString("RES_VerifyingConnectivity", Culture); } }
        internal static string RES_VerifyingSucess { get { return ResourceManager.GetString("RES_VerifyingSucess", Culture); } }
        internal static string RES_Workstation { get { return ResourceManager.GetString("RES_Workstation", Culture); } }
        internal static string RES_WorkstationInstall { get { return ResourceManager.GetString("RES_WorkstationInstall", Culture); } }
        internal static string RES_DownloadingProduct { get { return ResourceManager.GetString("RES_DownloadingProduct", Culture); } }
        internal static string RES_InstallationDone { get { return ResourceManager.GetString("RES_InstallationDone", Culture); } }
        internal static string RES_InstallHeader { get { return ResourceManager.GetString("RES_InstallHeader", Culture); } }
        internal static string RES_InstallingProduct { get { return ResourceManager.GetString("RES_InstallingProduct", Culture); } }
        internal static string RES_SqlConnectionFailed { get { return ResourceManager.GetString("RES_SqlConnectionFailed", Culture); } }
    }
}
