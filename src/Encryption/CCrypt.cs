using System;
using System.Security.Cryptography;
using System.Text;

namespace BRATEZA.Encryption
{
    /// <summary>
    /// Reversible encryption of the strings the database keeps secret (operator passwords):
    /// AES with the program's own key, as Base64 text.
    /// </summary>
    public class CCrypt
    {
        private static readonly byte[] sm_abySalt = Encoding.UTF8.GetBytes("BRATEZA.Encryption.CCrypt");

        private static SymmetricAlgorithm CreateAlgorithm()
        {
            SymmetricAlgorithm oAlgorithm = Aes.Create();
            using (Rfc2898DeriveBytes oKey = new Rfc2898DeriveBytes("BRATEZA database", sm_abySalt, 1000))
            {
                oAlgorithm.Key = oKey.GetBytes(32);
                oAlgorithm.IV = oKey.GetBytes(16);
            }
            return oAlgorithm;
        }

        /// <summary>
        /// The text encrypted, as Base64; "" stays "".
        /// </summary>
        public string EncryptString(string sText)
        {
            if (string.IsNullOrEmpty(sText))
            {
                return "";
            }
            using (SymmetricAlgorithm oAlgorithm = CreateAlgorithm())
            using (ICryptoTransform oEncryptor = oAlgorithm.CreateEncryptor())
            {
                byte[] abyText = Encoding.UTF8.GetBytes(sText);
                return Convert.ToBase64String(oEncryptor.TransformFinalBlock(abyText, 0, abyText.Length));
            }
        }

        /// <summary>
        /// The text that EncryptString made this from; "" stays "".
        /// </summary>
        public string DecryptString(string sEncrypted)
        {
            if (string.IsNullOrEmpty(sEncrypted))
            {
                return "";
            }
            using (SymmetricAlgorithm oAlgorithm = CreateAlgorithm())
            using (ICryptoTransform oDecryptor = oAlgorithm.CreateDecryptor())
            {
                byte[] abyEncrypted = Convert.FromBase64String(sEncrypted);
                return Encoding.UTF8.GetString(oDecryptor.TransformFinalBlock(abyEncrypted, 0, abyEncrypted.Length));
            }
        }
    }
}
