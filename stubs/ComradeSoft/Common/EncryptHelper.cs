// Stand-in for the maker's common library (ComradeSoft.Common.EncryptHelper): AES decryption of
// base64 text, the key taken as the UTF-8 bytes of the given text (SHA-256 of it when it is not
// 16, 24 or 32 bytes long), ECB mode with PKCS7 padding.
using System;
using System.Security.Cryptography;
using System.Text;

namespace ComradeSoft.Common
{
    public static class EncryptHelper
    {
        public static string DecryptByAES(string cipher, string key)
        {
            if (string.IsNullOrEmpty(cipher)) return "";
            byte[] k = Encoding.UTF8.GetBytes(key ?? "");
            if (k.Length != 16 && k.Length != 24 && k.Length != 32) k = SHA256.HashData(k);
            using var aes = Aes.Create();
            aes.Key = k;
            byte[] plain = aes.DecryptEcb(Convert.FromBase64String(cipher), PaddingMode.PKCS7);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
