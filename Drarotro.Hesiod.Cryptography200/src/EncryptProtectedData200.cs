using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Drarotro.Hesiod.Cryptography200
{
    /// <summary>
    /// COM clients bind to these GUIDs; changing them breaks existing registrations.
    /// </summary>
    [Guid("2A6B56E2-F74F-4F13-A76E-0D9F54AF86F2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IEncryptProtectedData200))]
    [ComVisible(true)]
    public class EncryptProtectedData200 : IEncryptProtectedData200
    {
        /// <summary>
        /// Path relative to HKLM, shared with the reading service.
        /// </summary>
        private string svcPath = "SOFTWARE\\DRAROTRO";

        // Placeholder entropy; replace with the value used by the consuming service.
        private static byte[] s_aditionalEntropy = new byte[] { 0, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Encrypts the string values to byte arrays and store them in registry.
        /// </summary>
        [ComVisible(true)]
        public void SaveEncryptedUser(string Domain, string User, string Password)
        {
            // Null becomes an empty string, so a value is still written and decrypts to "".
            if (Domain == null) Domain = string.Empty;
            if (User == null) User = string.Empty;
            if (Password == null) Password = string.Empty;

            // UTF-16 bytes, so the reading service must decode with Encoding.Unicode to get the
            // same string back.
            byte[] clearTextDomain = Encoding.Unicode.GetBytes(Domain);
            byte[] clearTextUser = Encoding.Unicode.GetBytes(User);
            byte[] clearTextPassword = Encoding.Unicode.GetBytes(Password);

            // Encrypt the data.
            // To encrypt and decrypt data using a machine store key, set the 
            // scope parameter to DataProtectionScope.LocalMachine.

            byte[] encryptedDomain = ProtectedData.Protect(clearTextDomain, s_aditionalEntropy, DataProtectionScope.LocalMachine);
            // Any process on this machine can decrypt with LocalMachine scope, provided it passes
            // identical entropy bytes.
            byte[] encryptedUser = ProtectedData.Protect(clearTextUser, s_aditionalEntropy, DataProtectionScope.LocalMachine);
            byte[] encryptedPassword = ProtectedData.Protect(clearTextPassword, s_aditionalEntropy, DataProtectionScope.LocalMachine);

            // Store array in registry key
            Microsoft.Win32.RegistryKey key;

            // The key under HKLM is created when missing; the caller needs write access.
            key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(svcPath);
            key.SetValue("SVC_User", encryptedUser, Microsoft.Win32.RegistryValueKind.Binary);
            key.SetValue("SVC_Password", encryptedPassword, Microsoft.Win32.RegistryValueKind.Binary);
            key.SetValue("SVC_Domain", encryptedDomain, Microsoft.Win32.RegistryValueKind.Binary);
            key.Close();
        }
    }

    [Guid("58795257-7B4B-40D6-9262-124E3471B768")]
    [ComVisible(true)]
    public interface IEncryptProtectedData200
    {
        [ComVisible(true)]
        void SaveEncryptedUser(string Domain, string User, string Password);
    }
}
