/*
 * Code-behind for the settings dialog that edits shared static Settings values for download path,
 * proxy and sync. Each Prev* field is a snapshot of the last accepted state. OK validates the
 * values, writes them to the registry and refreshes the snapshot, while Cancel copies the snapshot
 * back over the path and proxy values. Restore Default changes only the in-memory values and the
 * General tab fields, so it is saved only if OK follows.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK;
using CCTK;
using CCTK.UtilityClasses;
using CCTK.NewViews.Minor;

namespace CCTK.NewViews.Popup
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Torritix.Clarity.Controls.Torritix_Window
    {
        #region Constructor

        public SettingsView()
        {
            // read user customization informations from system registry. 
            if (!Settings.IsInitialize)
            {
                Settings.IsInitialize = true;
                Settings.ReadRegistryForProxy();
                Settings.ReadRegistryForDownloadPath();
                Settings.ReadyRegistryForSync();
            }
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// cancels the user's proxy selection changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // Reverts the download path and proxy fields to the snapshot taken at the last OK;
            // nothing is written to the registry.
            Settings.General.DownloadPath = Settings.General.PrevDownloadPath;

            Settings.General.CustomProxySettings.Server = Settings.General.CustomProxySettings.PrevServer;
            Settings.General.CustomProxySettings.Port = Settings.General.CustomProxySettings.PrevPort;
            Settings.General.CustomProxySettings.UseDefaultProxy = Settings.General.CustomProxySettings.PrevUseDefaultProxy;
            Settings.General.CustomProxySettings.UseAuthentication = Settings.General.CustomProxySettings.PrevUseAuthentication;
            Settings.General.CustomProxySettings.ProxyAuthentication.UserName = Settings.General.CustomProxySettings.ProxyAuthentication.PrevUserName;
            Settings.General.CustomProxySettings.ProxyAuthentication.Password = Settings.General.CustomProxySettings.ProxyAuthentication.PrevPassword;
            // For sync the copy runs from the current values into Prev, the same direction as in
            // onOkBtn, so Cancel leaves the sync values unchanged.
            Settings.Sync.PrevLastCheck = Settings.Sync.LastCheck;
            Settings.Sync.PrevLastUpdate = Settings.Sync.LastUpdate;

            this.Close();
        }

        /// <summary>
        /// Validates the proxy and download location settings, saves them and closes the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onOkBtn(object sender, RoutedEventArgs e)
        {
            // Fresh view instances run the checks; && skips the download-location check when the
            // proxy check fails.
            ProxyView proxySettings = new ProxyView();
            DownloadLocationView downloadSettings = new DownloadLocationView();

            // If either check fails, the window stays open and nothing is saved or snapshotted.
            if (proxySettings.ValidateProxySettings() && downloadSettings.ValidateDownloadLocation())
            {
                // Registry writes come first, and the snapshot is updated only after them.
                Settings.UpdateProxyRegistry();
                Settings.UpdateDownloadPathRegistry();
                Settings.UpdateSyncRegistry();

                // The snapshot now matches the saved values, so a later Cancel returns to these.
                Settings.General.PrevDownloadPath = Settings.General.DownloadPath;

                Settings.General.CustomProxySettings.PrevServer = Settings.General.CustomProxySettings.Server;
                Settings.General.CustomProxySettings.PrevPort = Settings.General.CustomProxySettings.Port;
                Settings.General.CustomProxySettings.PrevUseDefaultProxy = Settings.General.CustomProxySettings.UseDefaultProxy;
                Settings.General.CustomProxySettings.PrevUseAuthentication = Settings.General.CustomProxySettings.UseAuthentication;
                Settings.General.CustomProxySettings.ProxyAuthentication.PrevUserName = Settings.General.CustomProxySettings.ProxyAuthentication.UserName;
                Settings.General.CustomProxySettings.ProxyAuthentication.PrevPassword = Settings.General.CustomProxySettings.ProxyAuthentication.Password;
                Settings.Sync.PrevLastCheck = Settings.Sync.LastCheck;
                Settings.Sync.PrevLastUpdate = Settings.Sync.LastUpdate;

                this.Close();

            }

        }


        /// <summary>
        /// Resets the user's personalized selections to default values.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onRestoreDefault(object sender, RoutedEventArgs e)
        {
            // Only in-memory values change here; a following Cancel restores the snapshot, while
            // OK saves these defaults. Sync values are not touched.
            Settings.General.DownloadPath = CCCTKOperations.UserDataPath;
            Settings.General.CustomProxySettings.UseDefaultProxy = true;
            Settings.General.CustomProxySettings.Server = string.Empty;
            Settings.General.CustomProxySettings.Port = string.Empty;
            Settings.General.CustomProxySettings.UseAuthentication = false;
            Settings.General.CustomProxySettings.ProxyAuthentication.UserName = string.Empty;
            Settings.General.CustomProxySettings.ProxyAuthentication.Password = string.Empty;

            // The General tab's fields show the restored values.
            generalTabView.proxyView.RestoreDefault();
            // The default-proxy box is checked explicitly so the view matches UseDefaultProxy
            // being true.
            generalTabView.proxyView.defaultProxy.IsChecked = true;
            generalTabView.downloadLocationView.DownloadPath = Settings.General.DownloadPath;
        }
    }
}
