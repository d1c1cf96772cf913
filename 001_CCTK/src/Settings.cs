using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace CCTK
{
    /// <summary>
    /// The user's settings from the Settings window (download folder, proxy) and the state of the
    /// catalog sync, kept under HKEY_CURRENT_USER\Software\Torritix\CCTK. The Prev* values hold
    /// what was last saved, so that Cancel can restore it.
    /// </summary>
    public static class Settings
    {
        private const string RegistryPath = @"Software\Torritix\CCTK";

        /// <summary>
        /// True once the registry has been read in this run.
        /// </summary>
        public static bool IsInitialize { get; set; }

        /// <summary>
        /// MD5 of the catalog file last checked that holds something new; it becomes current
        /// when the update is installed.
        /// </summary>
        public static byte[] CatalogMD5Checkup { get; set; }

        /// <summary>
        /// MD5 of the catalog file whose content is installed.
        /// </summary>
        public static byte[] CurrentCatalogMD5Checkup { get; set; }

        /// <summary>
        /// The General tab.
        /// </summary>
        public static class General
        {
            /// <summary>
            /// The folder catalogs are downloaded and extracted into.
            /// </summary>
            public static string DownloadPath { get; set; }

            public static string PrevDownloadPath { get; set; }

            /// <summary>
            /// The proxy the catalog is downloaded through.
            /// </summary>
            public static class CustomProxySettings
            {
                /// <summary>
                /// True to use the system's proxy, false for the server and port below.
                /// </summary>
                public static bool UseDefaultProxy { get; set; } = true;

                public static string Server { get; set; }

                public static string Port { get; set; }

                public static bool UseAuthentication { get; set; }

                public static bool PrevUseDefaultProxy { get; set; } = true;

                public static string PrevServer { get; set; }

                public static string PrevPort { get; set; }

                public static bool PrevUseAuthentication { get; set; }

                /// <summary>
                /// The credential the custom proxy is answered with.
                /// </summary>
                public static class ProxyAuthentication
                {
                    public static string UserName { get; set; }

                    public static string Password { get; set; }

                    public static string Domain { get; set; }

                    public static string PrevUserName { get; set; }

                    public static string PrevPassword { get; set; }
                }
            }
        }

        /// <summary>
        /// The Sync tab: the outcome of the last check and the installed catalog and profile
        /// versions.
        /// </summary>
        public static class Sync
        {
            public static string Status { get; set; }

            public static string LastCheck { get; set; }

            public static string LastUpdate { get; set; }

            /// <summary>
            /// Version of the installed catalog (syscfg.xml and its companions), for example
            /// "4.10.0".
            /// </summary>
            public static string Version { get; set; }

            /// <summary>
            /// Version of the installed recommended profiles.
            /// </summary>
            public static string ProfileVersion { get; set; }

            public static string PrevLastCheck { get; set; }

            public static string PrevLastUpdate { get; set; }
        }

        /// <summary>
        /// Reads the proxy settings; the saved values also become the Prev* values.
        /// </summary>
        public static void ReadRegistryForProxy()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                General.CustomProxySettings.UseDefaultProxy = ReadBool(key, "UseDefaultProxy", true);
                General.CustomProxySettings.Server = ReadString(key, "ProxyServer");
                General.CustomProxySettings.Port = ReadString(key, "ProxyPort");
                General.CustomProxySettings.UseAuthentication = ReadBool(key, "UseAuthentication", false);
                General.CustomProxySettings.ProxyAuthentication.UserName = ReadString(key, "ProxyUserName");
                General.CustomProxySettings.ProxyAuthentication.Domain = ReadString(key, "ProxyDomain");

                // The password is kept encrypted for the current user (DPAPI), as base64.
                string password = ReadString(key, "ProxyPassword");
                if (!string.IsNullOrEmpty(password))
                {
                    password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser));
                }
                General.CustomProxySettings.ProxyAuthentication.Password = password;
            }

            General.CustomProxySettings.PrevUseDefaultProxy = General.CustomProxySettings.UseDefaultProxy;
            General.CustomProxySettings.PrevServer = General.CustomProxySettings.Server;
            General.CustomProxySettings.PrevPort = General.CustomProxySettings.Port;
            General.CustomProxySettings.PrevUseAuthentication = General.CustomProxySettings.UseAuthentication;
            General.CustomProxySettings.ProxyAuthentication.PrevUserName = General.CustomProxySettings.ProxyAuthentication.UserName;
            General.CustomProxySettings.ProxyAuthentication.PrevPassword = General.CustomProxySettings.ProxyAuthentication.Password;
        }

        /// <summary>
        /// Reads the download folder; empty when none was saved.
        /// </summary>
        public static void ReadRegistryForDownloadPath()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                General.DownloadPath = ReadString(key, "DownloadPath");
            }

            General.PrevDownloadPath = General.DownloadPath;
        }

        /// <summary>
        /// Reads the sync state: last status and times, installed versions and catalog checksum.
        /// </summary>
        public static void ReadyRegistryForSync()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                Sync.Status = ReadString(key, "SyncStatus");
                Sync.LastCheck = ReadString(key, "SyncLastCheck");
                Sync.LastUpdate = ReadString(key, "SyncLastUpdate");
                Sync.Version = ReadString(key, "CatalogVersion");
                Sync.ProfileVersion = ReadString(key, "ProfileVersion");
                CurrentCatalogMD5Checkup = key.GetValue("CatalogMD5") as byte[];
            }

            Sync.PrevLastCheck = Sync.LastCheck;
            Sync.PrevLastUpdate = Sync.LastUpdate;
        }

        /// <summary>
        /// Saves the proxy settings, the password encrypted as ReadRegistryForProxy reads it.
        /// </summary>
        public static void UpdateProxyRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("UseDefaultProxy", General.CustomProxySettings.UseDefaultProxy ? 1 : 0, RegistryValueKind.DWord);
                key.SetValue("ProxyServer", General.CustomProxySettings.Server ?? string.Empty);
                key.SetValue("ProxyPort", General.CustomProxySettings.Port ?? string.Empty);
                key.SetValue("UseAuthentication", General.CustomProxySettings.UseAuthentication ? 1 : 0, RegistryValueKind.DWord);
                key.SetValue("ProxyUserName", General.CustomProxySettings.ProxyAuthentication.UserName ?? string.Empty);
                key.SetValue("ProxyDomain", General.CustomProxySettings.ProxyAuthentication.Domain ?? string.Empty);

                string password = General.CustomProxySettings.ProxyAuthentication.Password;
                if (!string.IsNullOrEmpty(password))
                {
                    password = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
                }
                key.SetValue("ProxyPassword", password ?? string.Empty);
            }
        }

        /// <summary>
        /// Saves the download folder.
        /// </summary>
        public static void UpdateDownloadPathRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("DownloadPath", General.DownloadPath ?? string.Empty);
            }
        }

        /// <summary>
        /// Saves the status and the times of the last check and update.
        /// </summary>
        public static void UpdateSyncRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("SyncStatus", Sync.Status ?? string.Empty);
                key.SetValue("SyncLastCheck", Sync.LastCheck ?? string.Empty);
                key.SetValue("SyncLastUpdate", Sync.LastUpdate ?? string.Empty);
            }
        }

        /// <summary>
        /// Saves the installed catalog version, the profile version, or both.
        /// </summary>
        public static void UpdateVersionRegistry(bool syscfg, bool profile)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                if (syscfg)
                {
                    key.SetValue("CatalogVersion", Sync.Version ?? string.Empty);
                }
                if (profile)
                {
                    key.SetValue("ProfileVersion", Sync.ProfileVersion ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Saves the checksum of the installed catalog.
        /// </summary>
        public static void UpateMd5ChecksumRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("CatalogMD5", CurrentCatalogMD5Checkup ?? new byte[0], RegistryValueKind.Binary);
            }
        }

        private static string ReadString(RegistryKey key, string name)
        {
            return key.GetValue(name) as string ?? string.Empty;
        }

        private static bool ReadBool(RegistryKey key, string name, bool defaultValue)
        {
            object value = key.GetValue(name);
            return value is int ? (int)value != 0 : defaultValue;
        }
    }
}
