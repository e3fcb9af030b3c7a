using System;
using System.Security.Cryptography;
using System.Text;

namespace innUtils
{
    public class cryptography
    {
        /// <summary>
        /// TripleDES (ECB) keyed by the MD5 hash of the key; the same text and key always give the same Base64 text.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
            {
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
