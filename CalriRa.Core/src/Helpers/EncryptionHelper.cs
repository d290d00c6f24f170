/*
 * Reads and saves the credentials the service impersonates. Reading takes three binary values
 * under HKLM SOFTWARE\DRAROTRO, decrypts each with DPAPI at machine scope using the entropy from
 * the security library, and decodes the bytes as UTF-16 text. Saving hands the three strings to
 * EncryptProtectedData200. Decryption only succeeds for data protected on this machine with the
 * same entropy.
 */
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
        internal static void GetImpersonationCredentials(out string domain, out string login, out string password)
        {
            // Opened read-only; a missing key gives null, which leaves all three outputs empty.
            RegistryKey regKeyUtilizadorDominio = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAROTRO", false);

            domain = string.Empty;
            login = string.Empty;
            password = string.Empty;

            byte[] encryptedLogin = null;
            byte[] encryptedDomain = null;
            byte[] encryptedPassword = null;

            if (regKeyUtilizadorDominio != null)
            {
                try
                {
                    // The casts expect binary values; a value of another type throws
                    // InvalidCastException to the caller.
                    encryptedLogin = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_User");
                    encryptedDomain = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_Domain");
                    encryptedPassword = (byte[])regKeyUtilizadorDominio.GetValue(@"SVC_Password");

                    // If any of the three values is absent, none is decrypted and all outputs stay
                    // empty.
                    if (encryptedLogin != null && encryptedDomain != null && encryptedPassword != null)
                    {
                        //Decryption of domain
                        domain = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(encryptedDomain, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));

                        //Decryption of login
                        login = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(encryptedLogin, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));

                        //Decryption of Password
                        password = UnicodeEncoding.Unicode.GetString(ProtectedData.Unprotect(encryptedPassword, drarotroSecurity.aditionalEntropy, DataProtectionScope.LocalMachine));
                    }
                }
                finally
                {
                    // Runs even when a cast or Unprotect throws, so the key handle is not leaked.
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
