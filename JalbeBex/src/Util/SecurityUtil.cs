using System.Security.Cryptography;
using System.Text;

namespace JalbeBex.Util
{
    /// <summary>
    /// The one 3DES scheme used for stored keys, passwords and time tokens: the key text of any
    /// length is hashed with MD5 into a two-key 3DES key, ECB with PKCS7 padding, UTF-8 text,
    /// Base64 cipher text.
    /// </summary>
    public static class SecurityUtil
    {
        public static string Encode3DES(string plain, string key)
        {
            using (var des = Create(key))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain ?? "");
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// An empty text decodes to empty; text that is not this scheme's cipher throws.
        /// </summary>
        public static string Decode3DES(string cipher, string key)
        {
            if (string.IsNullOrEmpty(cipher))
            {
                return "";
            }
            using (var des = Create(key))
            {
                byte[] data = Convert.FromBase64String(cipher);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static TripleDESCryptoServiceProvider Create(string key)
        {
            using (var md5 = MD5.Create())
            {
                return new TripleDESCryptoServiceProvider
                {
                    Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key ?? "")),
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
            }
        }
    }
}
