// Stand-in for Drarotro.Hesiod.Core, the companion Windows service's core library: only the members
// that Drarotro.Hesiod.UI and CalriRa call. There is no Windows service manager, knowledge base or
// domain sign-in here; each class below does the plain local work described on it.
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Drarotro.Hesiod.Core
{
    /// <summary>
    /// Stand-in for the Windows service manager: keeps each service's state itself, under
    /// HKLM\SYSTEM\CurrentControlSet\Services\&lt;name&gt; (Status, StartTime), so it lasts between runs.
    /// </summary>
    public static class HesiodServiceController
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        public static bool IsServiceActive(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName))
            {
                return key != null && "Running".Equals(key.GetValue("Status"));
            }
        }

        public static void StartService(string serviceName, int timeoutMilliseconds)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + serviceName))
            {
                key.SetValue("Status", "Running");
                key.SetValue("StartTime", DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
            }
        }

        public static void RestartService(string serviceName, int timeoutMilliseconds)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + serviceName))
            {
                key.SetValue("Status", "Stopped");
            }
            StartService(serviceName, timeoutMilliseconds);
        }
    }
}

namespace Drarotro.Hesiod.Core.KnowledgeBase
{
    /// <summary>Stand-in for the knowledge base: opens a window with the topic's page.</summary>
    public static class HelpCenter
    {
        public static void HandleHelpTopic(int helpTopicId, string product, int lcid)
        {
            if (helpTopicId <= 0)
                throw new ArgumentOutOfRangeException("helpTopicId", helpTopicId, "The knowledge base has no such topic.");

            Form page = new Form { Text = string.Format(CultureInfo.InvariantCulture, "{0} - help topic {1}", product, helpTopicId) };
            page.Controls.Add(new Label { Dock = DockStyle.Fill, Text = string.Format(CultureInfo.InvariantCulture, "Topic {0}, language {1}", helpTopicId, lcid) });
            page.Show();
        }
    }
}

namespace Drarotro.Hesiod.Core.Globalization
{
    public static class GlobalizationHelper
    {
        /// <summary>The LCID of the user's interface culture, or of its neutral parent.</summary>
        public static int GetCurrentCultureLcid(bool neutral)
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            return (neutral && !culture.IsNeutralCulture ? culture.Parent : culture).LCID;
        }
    }
}

namespace Drarotro.Hesiod.Core.Impersonation
{
    /// <summary>
    /// Sign-in stand-in: accepts only the accounts that the appSettings key "ImpersonationAccounts"
    /// holds, as DOMAIN\user=password entries separated by ';'.
    /// </summary>
    public static class Impersonation
    {
        public static void TestRemoteLoginGivenUser(string domain, string user, string password)
        {
            string accounts = ConfigurationManager.AppSettings["ImpersonationAccounts"] ?? string.Empty;
            string login = domain + "\\" + user + "=";

            if (!accounts.Split(';').Any(a => a.StartsWith(login, StringComparison.OrdinalIgnoreCase) && a.Substring(login.Length) == password))
                throw new UnauthorizedAccessException("Logon failure: unknown user name or bad password.");
        }
    }
}
