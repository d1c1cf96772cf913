using System;
using System.IO;
using System.Security.Cryptography;

namespace CCTK.UpdateSyscfg
{
    /// <summary> Hash helper extension methods. </summary>
    /// <typeparam name="T"> Type of hash algorithm to use. </typeparam>
    internal static class HashProvider<T> where T : HashAlgorithm, new()
    {
        #region Private - Static Methods

        /// <summary> Get the hash of a file as a string. </summary>
        /// <param name="path"> Path to the file to hash. </param>
        /// <returns> The hash string. </returns>
        private static string GetHashString(string path)
        {
            // The reader is used only for its base stream, so the file is hashed as raw bytes and
            // no text decoding happens.
            using (StreamReader streamReader = new StreamReader(path))
            {
                using (T hashProvider = new T())
                {
                    // The result is upper-case hex with no separators.
                    return BitConverter.ToString(hashProvider.ComputeHash(streamReader.BaseStream)).Replace("-", "");
                }
            }
        }

        #endregion Private - Static Methods
        #region Internal - Methods

        /// <summary> Determine if the hash of the provided file matches the expected value. </summary>
        /// <param name="expected"> Expected hash value. </param>
        /// <param name="path"> Path to the file to hash. </param>
        /// <returns> true if the hash values match. </returns>
        internal static bool Verify(string expected, string path)
        {
            string algHash = GetHashString(path);
            // The comparison ignores case, so lower-case expected hashes also match. A null
            // expected value never matches.
            return string.Equals(expected, algHash, StringComparison.OrdinalIgnoreCase);
        }

        #endregion Internal - Methods
    }
}
