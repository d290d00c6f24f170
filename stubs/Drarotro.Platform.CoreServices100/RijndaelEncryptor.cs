// Stand-in for Drarotro.Platform.CoreServices100.dll, the ERP platform's core services, which the ERP
// plug-in loads from <install>\<keyDisk>\Apl: only the encryptor it calls. The key is the SHA-256 of
// Key and the IV the MD5 of IV; the text is encrypted with Rijndael (AES) and given back in Base64.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Drarotro.Platform.CoreServices100.Cryptography
{
    public class RijndaelEncryptor
    {
        public string IV { get; set; }
        public string Key { get; set; }

        public string EncryptText(string text)
        {
            using (Rijndael rijndael = Rijndael.Create())
            using (MemoryStream encrypted = new MemoryStream())
            {
                rijndael.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Key));
                rijndael.IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(IV));
                using (CryptoStream stream = new CryptoStream(encrypted, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] clear = Encoding.UTF8.GetBytes(text);
                    stream.Write(clear, 0, clear.Length);
                }
                return Convert.ToBase64String(encrypted.ToArray());
            }
        }
    }
}
