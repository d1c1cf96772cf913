using System.Security;
using CCTK.UtilityClasses;

namespace CCTK.Converters
{
    /// <summary>
    /// Converts passwords between the plain strings the settings keep and the SecureString the
    /// password boxes use, through XmlSerialized's conversions.
    /// </summary>
    public static class PasswordManager
    {
        /// <summary>
        /// Copies a string into a SecureString; null gives an empty one.
        /// </summary>
        public static SecureString ConvertStringToSecureString(string password)
        {
            return XmlSerialized.ToSecureString(password ?? string.Empty);
        }

        /// <summary>
        /// Reads a SecureString back into a string; null gives an empty string.
        /// </summary>
        public static string ConvertSecureStringToString(SecureString securePassword)
        {
            return securePassword == null ? string.Empty : XmlSerialized.convertToUNSecureString(securePassword);
        }
    }
}
