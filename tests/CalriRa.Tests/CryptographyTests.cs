using System.Security.Cryptography;
using System.Text;
using Drarotro.Hesiod.Cryptography200;
using Microsoft.Win32;
using Xunit;

namespace CalriRa.Tests
{
    public class CryptographyTests
    {
        private static string Read(RegistryKey key, string name)
        {
            byte[] value = (byte[])key.GetValue(name);
            return Encoding.Unicode.GetString(ProtectedData.Unprotect(value, CalriRa.Security.EncryptionHelper.aditionalEntropy, DataProtectionScope.LocalMachine));
        }

        [Fact]
        public void SaveEncryptedUserStoresEachValueEncryptedUnderDrarotro()
        {
            // The first save finds no key; the second writes over the values of the first.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DRAROTRO", false);

            new EncryptProtectedData200().SaveEncryptedUser("ACME", "svc-erp", "S3cret!");

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAROTRO"))
            {
                Assert.NotEqual(Encoding.Unicode.GetBytes("svc-erp"), (byte[])key.GetValue("SVC_User"));
                Assert.Equal("ACME", Read(key, "SVC_Domain"));
                Assert.Equal("svc-erp", Read(key, "SVC_User"));
                Assert.Equal("S3cret!", Read(key, "SVC_Password"));
            }

            new EncryptProtectedData200().SaveEncryptedUser(null, "svc-erp", null);

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAROTRO"))
            {
                Assert.Equal("", Read(key, "SVC_Domain"));
                Assert.Equal("", Read(key, "SVC_Password"));
            }
        }
    }
}
