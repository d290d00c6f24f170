using Microsoft.Win32;
using Drarotro.Hesiod.Cryptography200;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using drarotroSecurity = CalriRa.Security.EncryptionHelper;

namespace CalriRa.Core.Helpers
{
    internal static class EncryptionHelper
    {
        /// <summary>
        /// To get from Registry the ImpersonateUser to enable the service to give rights to DataBase
        /// </summary>
        internal static void GetImpersionationCredentials(out string domain, out string login, out string password)
        {
            RegistryKey regKeyUtilizadorDominio = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAROTRO", false);

            domain = string.Empty;
            login = string.Empty;
            password = string.Empty;

            byte[] aticsImpersonationLogin = null;
            byte[] aticsImpersonationDomain = null;
            byte[] aticsImpersonationPassword = null;

            string info;

            if (regKeyUtilizadorDominio != null)
            {
                try
                {
                    aticsImpersonationLogin = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_User");
                    aticsImpersonationDomain = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_Domain");
                    aticsImpersonationPassword = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_Password");

                    if (aticsImpersonationLogin != null && aticsImpersonationDomain != null && aticsImpersonationPassword != null)
                    {
                        //Decryption of domain
                        info = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(aticsImpersonationDomain, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));
                        domain = info;

                        //Decryption of login
                        info = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(aticsImpersonationLogin, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));
                        login = info;

                        //Decryption of Password
                        info = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(aticsImpersonationPassword, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));
                        password = info;
                    }
                }
                finally
                {
                    regKeyUtilizadorDominio.Close();
                }
            }


        }

        /// <summary>
        /// To save the credentials of the ImpersonateUser to enable the service to give rights to DataBase
        /// </summary>
        internal static void SetImpersonationCredentials(string domain, string login, string password)
        {
            EncryptProtectedData200 impersonation = new EncryptProtectedData200();
            impersonation.SaveEncryptedUser(domain, login, password);
        }
    }
}
