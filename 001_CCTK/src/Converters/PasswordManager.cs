using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CCTK.Converters
{
    /// <summary>
    /// Converts passwords between the plain strings the settings keep and the SecureString the
    /// password boxes use.
    /// </summary>
    public static class PasswordManager
    {
        /// <summary>
        /// Copies a string into a read-only SecureString; null gives an empty one.
        /// </summary>
        public static SecureString ConvertStringToSecureString(string password)
        {
            SecureString secureString = new SecureString();
            if (password != null)
            {
                foreach (char c in password)
                {
                    secureString.AppendChar(c);
                }
            }
            secureString.MakeReadOnly();
            return secureString;
        }

        /// <summary>
        /// Reads a SecureString back into a string; null gives an empty string. The unmanaged
        /// copy is zeroed before it is freed.
        /// </summary>
        public static string ConvertSecureStringToString(SecureString securePassword)
        {
            if (securePassword == null)
            {
                return string.Empty;
            }

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
