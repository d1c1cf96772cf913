// Stand-in for the vendor's command-line BIOS utility (cctk.exe), which cannot be had here. This
// file: -M "<file>" and -X "<file>" --passphrase=<pp>, which undo the protection the program puts
// on an exported configuration or profile XML (format in README.md) into a temporary file.

using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CctkStandIn
{
    public static partial class Program
    {
        private const string PROTECT_PLAIN = "CCTKN1:";
        private const string PROTECT_PASSPHRASE = "CCTKP1:";
        private const int PBKDF2_ITERATIONS = 100000;
        private const int SALT_SIZE = 16;
        private const int IV_SIZE = 16;
        private const int TAG_SIZE = 32;

        /// <summary>
        /// Writes the file's plain bytes to a new temporary file and prints that file's path with
        /// no line end. A file protected without a passphrase is always undone; one protected with
        /// a passphrase only with the right one (passphrase null: -M); anything else is written
        /// unchanged.
        /// </summary>
        private static int Unprotect(string path, string passphrase)
        {
            byte[] data = File.ReadAllBytes(path);
            string text = Encoding.ASCII.GetString(data);
            byte[] result = data;
            if (text.StartsWith(PROTECT_PLAIN))
            {
                result = Convert.FromBase64String(text.Substring(PROTECT_PLAIN.Length));
            }
            else if (text.StartsWith(PROTECT_PASSPHRASE) && passphrase != null)
            {
                result = Decrypt(Convert.FromBase64String(text.Substring(PROTECT_PASSPHRASE.Length)), passphrase) ?? data;
            }
            string output = Path.GetTempFileName();
            File.WriteAllBytes(output, result);
            Console.Out.Write(output);
            return 0;
        }

        /// <summary>
        /// Plain bytes of salt, iv, ciphertext and tag: keys from PBKDF2-SHA256 over the
        /// passphrase, the HMAC-SHA256 tag checked, then AES-256-CBC undone. Null when the
        /// passphrase is wrong (never empty: an empty one protects without a passphrase).
        /// </summary>
        private static byte[] Decrypt(byte[] body, string passphrase)
        {
            if (passphrase.Length == 0 || body.Length < SALT_SIZE + IV_SIZE + TAG_SIZE)
            {
                return null;
            }
            byte[] salt = body.Take(SALT_SIZE).ToArray();
            byte[] iv = body.Skip(SALT_SIZE).Take(IV_SIZE).ToArray();
            byte[] signed = body.Take(body.Length - TAG_SIZE).ToArray();
            byte[] tag = body.Skip(body.Length - TAG_SIZE).ToArray();
            byte[] keys;
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passphrase), salt, PBKDF2_ITERATIONS, HashAlgorithmName.SHA256))
            {
                keys = pbkdf2.GetBytes(64);
            }
            using (HMACSHA256 hmac = new HMACSHA256(keys.Skip(32).ToArray()))
            {
                if (!hmac.ComputeHash(signed).SequenceEqual(tag))
                {
                    return null;
                }
            }
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = aes.CreateDecryptor(keys.Take(32).ToArray(), iv))
                {
                    int offset = SALT_SIZE + IV_SIZE;
                    return decryptor.TransformFinalBlock(signed, offset, signed.Length - offset);
                }
            }
        }
    }
}
