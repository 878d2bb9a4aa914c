// Stand-in for the maker's IxreLio library, which is not served: only the members that
// DDSHandler calls. SymmIOS.Decrypt does the real work of the scheme that metadata.xml is
// written in: base64 of a 16-byte IV followed by AES-256-CBC ciphertext (PKCS7 padding),
// keyed by SHA-256 of the key string's UTF-8 bytes; the plain text is UTF-8.
using System;
using System.Security.Cryptography;
using System.Text;

namespace IxreLio
{
    public static class Constants
    {
        /// <summary>Key string that metadata.xml files are encrypted under.</summary>
        public const string IOSEXCHANGE = "ios-exchange-key";

        /// <summary>Marks a corporate admin's user name that carries no email: "{corporate id}_..." .</summary>
        public const string CORPORATE_ADMIN_NO_EMAIL_USER_SUFFIX = "_corporateadmin.noemail";
    }

    public static class SymmIOS
    {
        private const int IV_LENGTH = 16;

        /// <summary>
        /// Decrypts data under key. Returns false, leaving decrypted as it was, for anything
        /// that does not decrypt (not base64, too short, wrong key).
        /// </summary>
        public static bool Decrypt(string data, string key, ref string decrypted)
        {
            try
            {
                byte[] abData = Convert.FromBase64String(data);
                if (abData.Length < 2 * IV_LENGTH)
                {
                    return false;
                }

                byte[] abIV = new byte[IV_LENGTH];
                Array.Copy(abData, abIV, IV_LENGTH);
                using (SHA256 sha = SHA256.Create())
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(sha.ComputeHash(Encoding.UTF8.GetBytes(key)), abIV))
                {
                    byte[] abPlain = decryptor.TransformFinalBlock(abData, IV_LENGTH, abData.Length - IV_LENGTH);
                    decrypted = Encoding.UTF8.GetString(abPlain);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
