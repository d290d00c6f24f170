namespace CalriRa.Security {
    /// <summary>
    /// Fields are neither readonly nor const, so any code in this assembly can reassign them.
    /// </summary>
    internal static class EncryptionHelper {
        internal static byte[] aditionalEntropy = new byte[]{0, 0, 0, 0, 0, 0, 0};
        internal static string rijndaelEncryptorIV = "RIJNDAEL_IV_PLACEHOLDER";
        internal static string rijndaelEncryptorKey = "RIJNDAEL_KEY_PLACEHOLDER";
    }
}
