/*
 * Runs the catalog sync tab: it checks for a newer catalog, either downloaded from a fixed remote
 * address or taken from a local file the user picks, and installs it into the application folder.
 * A click starts a worker thread whose whole body is marshalled back onto the UI thread, where
 * each step runs in turn: download, signature check, cab extraction, a check that the expected
 * files are present, and a version and hash comparison. IsUpdateAvailable fills the static
 * VersionStr and ProfileVersionStr, which the rest of CheckAndUpdate and Update then read. The
 * outcome is shown as a status text and saved into Settings.Sync, and the temporary folders are
 * then deleted.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CCTK.UpdateSyscfg;
using Torritix.CCTK.BusinessLogic;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace CCTK.NewViews
{
    public partial class SyncTabView : UserControl
    {
        /// <summary>
        /// Worker thread created anew on each Check click; the field always holds the most recent
        /// one, which CheckAndUpdate reaches through this field.
        /// </summary>
        private Thread updateMetaData;
        /// <summary>
        /// Assigned each time ShowFileOpenDialog runs, so it is null until the file dialog has been
        /// opened once.
        /// </summary>
        public static ResourceManager rm = null;
        /// <summary>
        /// Static, so the chosen offline catalog path is shared by every instance of this view. The
        /// browse handler writes it and sets it to empty on cancel. offlineUpdateSelected reads it
        /// to decide whether Check is enabled, and CheckAndUpdate reads it as the source file.
        /// </summary>
        public static string offlineUpdateFilePath = null;
        /// <summary>
        /// Catalog version string set by IsUpdateAvailable. CheckAndUpdate compares it with the
        /// installed version and stores it in Settings.Sync.Version after an accepted update.
        /// </summary>
        public static string VersionStr = string.Empty;
        /// <summary>
        /// Profile version string set by IsUpdateAvailable; Update writes it to
        /// Settings.Sync.ProfileVersion once profiles have been copied.
        /// </summary>
        public static string ProfileVersionStr = string.Empty;

        /// <summary>
        /// Shows the last saved sync state and starts in online mode, with the offline path box and
        /// browse button disabled until offline is selected.
        /// </summary>
        public SyncTabView()
        {
            InitializeComponent();

            statusValue.Text = Settings.Sync.Status;
            lastCheckValue.Text = Settings.Sync.LastCheck;
            lastUpdateValue.Text = Settings.Sync.LastUpdate;
            versionValue.Text = Settings.Sync.Version;

            // These four assignments match the state onlineUpdateSelected sets, so the view opens
            // as if online had just been chosen.
            onlline.IsChecked = true;
            offline.IsChecked = false;
            OfflineUpdatePath.IsEnabled = false;
            OfflineUpdateBrowseBtn.IsEnabled = false;
        }

        /// <summary>
        /// The thread only queues CheckAndUpdate's body back onto this UI thread with
        /// Dispatcher.Invoke. That body cannot run until this handler returns, so the last check
        /// time set below is already in place when CheckAndUpdate copies it into
        /// Settings.Sync.LastCheck.
        /// </summary>
        private void onCheckClick(object sender, RoutedEventArgs e)
        {
            updateMetaData = new Thread(() =>
            {
                CheckAndUpdate();
            });

            // A foreground thread keeps the process alive until the check has finished, even if
            // the window closes first.
            updateMetaData.IsBackground = false;
            updateMetaData.SetApartmentState(ApartmentState.STA);
            updateMetaData.Start();

            // The stamp is written as time and then date, separated by a space, for example "10:15
            // AM 3/4/2024", and it is recorded when the check starts rather than when it ends.
            string time = DateTime.Now.ToShortTimeString();
            string date = DateTime.Now.ToShortDateString();

            lastCheckValue.Text = time + " " + date;
        }

        /// <summary>
        /// Switches the view to online mode. Check is re-enabled here whatever offline path was
        /// chosen earlier, because online mode needs no local file.
        /// </summary>
        private void onlineUpdateSelected(Object sender, RoutedEventArgs e)
        {
            try
            {
                onlline.IsChecked = true;
                offline.IsChecked = false;
                OfflineUpdatePath.IsEnabled = false;
                OfflineUpdateBrowseBtn.IsEnabled = false;
                checkmainstack.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // The loop walks down to the innermost exception so that only the root cause's
                // message is written to the console; the same pattern recurs in the other catch
                // blocks.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// An empty result (dialog cancelled) also resets the shared offline path to empty and
        /// disables Check, so CheckAndUpdate's offline branch cannot run without a file.
        /// </summary>
        private void onOfflineUpdatePath(Object sender, RoutedEventArgs e)
        {
            offlineUpdateFilePath = ShowFileOpenDialog();
            if (!string.IsNullOrEmpty(offlineUpdateFilePath))
            {
                OfflineUpdatePath.Text = offlineUpdateFilePath;
                checkmainstack.IsEnabled = true;
            }
            else
            {
                checkmainstack.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens a single-file Windows Forms dialog that requires the file to exist, with filter,
        /// extension and title taken from the resources. It returns the chosen full path, or an
        /// empty string when the user cancels, never null.
        /// </summary>
        public string ShowFileOpenDialog()
        {
            string filePath = string.Empty;
            using (var fileDialog = new OpenFileDialog())
            {
                rm = Properties.Resources.ResourceManager;
                fileDialog.Filter = rm.GetString("L_CatalogFilesFilter");
                fileDialog.DefaultExt = rm.GetString("L_CatalogFilesDefautExtension");
                fileDialog.Title = rm.GetString("L_AlertDefaultTitle");
                // Takes the parent of the Documents folder and appends Downloads, so
                // C:\Users\<user>\Documents becomes C:\Users\<user>\Downloads as the starting
                // folder.
                string parentPath = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                fileDialog.InitialDirectory = Path.Combine(parentPath, "Downloads");
                fileDialog.CheckFileExists = true;
                fileDialog.Multiselect = false;
                fileDialog.RestoreDirectory = true;
                // Any result other than OK, including closing the dialog, is treated as a cancel.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = fileDialog.FileName;
                    Debug.WriteLine("OPEN: " + filePath);
                }
                else
                {
                    filePath = string.Empty;
                    Debug.WriteLine("OPEN: Cancelled");
                }
            }

            return filePath;
        }

        /// <summary>
        /// Switches to offline mode. Check stays disabled until a file has been chosen, but if a
        /// path was chosen earlier it keeps the enabled state it already had.
        /// </summary>
        private void offlineUpdateSelected(Object sender, RoutedEventArgs e)
        {
            try
            {
                onlline.IsChecked = false;
                offline.IsChecked = true;
                OfflineUpdatePath.IsEnabled = true;
                OfflineUpdateBrowseBtn.IsEnabled = true;
                if (string.IsNullOrEmpty(offlineUpdateFilePath))
                {
                    checkmainstack.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Runs one full sync pass, sets the status text from the first step that fails or from the
        /// final result, and then saves the sync state and deletes the temporary files. The early
        /// returns in the offline branch skip both the saving and the cleanup.
        /// </summary>
        private void CheckAndUpdate()
        {

            // Invoke runs the whole body synchronously on the UI thread, which is why the controls
            // can be read and written directly here and in every method called from it.
            this.Dispatcher.Invoke(() =>
            {
                string localFilePath = string.Empty; ;
                string downloadFilePath = string.Empty;
                // The catalog is downloaded and extracted into a dedicated subfolder of the
                // download path. That subfolder is deleted recursively at the end, so nothing else
                // should be stored there; the download path setting itself is left as chosen.
                string cabFolderPath = Path.Combine(Settings.General.DownloadPath, "TorritixCommandConfigureCabFile");
                // Online mode downloads into the dedicated cab folder, which is created first so
                // the download has a target directory.
                if (onlline.IsChecked == true)
                {
                    downloadFilePath = Path.Combine(cabFolderPath, "TorritixCommandConfigureCatalog.cab");
                    CCCTKOperations.CreateSecureDirectory(cabFolderPath);
                }
                else if (offline.IsChecked == true)
                {
                    // Offline mode accepts the chosen file only when the folder holding it has
                    // protected access rules, meaning rules that do not inherit from parent
                    // folders; otherwise the pass ends with an unsafe-folder status.
                    DirectorySecurity directorySecurity = Directory.GetAccessControl(Path.GetDirectoryName(offlineUpdateFilePath));
                    if (directorySecurity.AreAccessRulesProtected)
                    {
                        if (!string.IsNullOrEmpty(offlineUpdateFilePath))
                        {
                            downloadFilePath = offlineUpdateFilePath;
                        }
                        else
                        {
                            // Returns with no status change and without saving anything or
                            // cleaning up.
                            return;
                        }
                    }
                    else
                    {
                        // The status is only shown and is not written to Settings.Sync, because
                        // the return skips the bookkeeping below.
                        statusValue.Text = App.rm.GetString("L_UnsecureDir");
                        return;
                    }
                }
                else
                {
                    return;
                }

                if (!string.IsNullOrEmpty(downloadFilePath))
                {
                    localFilePath = downloadFilePath;
                }
                else
                {
                    localFilePath = Path.Combine(CCCTKOperations.UserDataPath, "TorritixCommandConfigureCatalog.cab");
                }

                // The extract folder sits inside the cab folder, so both are removed at the end.
                // In offline mode the cab folder is used only for extraction.
                string localTempPath = Path.Combine(cabFolderPath, "Extract");
                string installPath = App.ExeDirectory;
                Version installVer;
                Version catalogVer;
                Version installProfile;
                Version catalogProfile;
                MessageBoxResult UserConsentOnDowngrade;

                // Starts as true so that offline mode, which downloads nothing, goes straight to
                // the signature check.
                bool downloaded = true;
                if (onlline.IsChecked == true)
                {
                    Uri remotePath = new Uri("https://downloads.example/catalog/TorritixCommandConfigureCatalog.cab");

                    downloaded = DownloadFile("Torritix Command | Configure", remotePath, localFilePath, null, null, true);
                }

                // Each step runs only if the one before it succeeded. The first failure decides
                // the status text, and every outcome then reaches the shared bookkeeping and
                // cleanup below.
                if (!downloaded)
                {
                    statusValue.Text = App.rm.GetString("L_NoNetwork");
                }
                else if (!ValidateSignature(localFilePath))
                {
                    statusValue.Text = App.rm.GetString("L_SignatureFailure");
                }
                else if (!Extract(localFilePath, localTempPath))
                {
                    statusValue.Text = App.rm.GetString("L_ExtractFailure");
                }
                else if (!isValidCabFile(localTempPath))
                {
                    // A cab that is missing any expected file gets the same status text as a
                    // failed signature.
                    statusValue.Text = App.rm.GetString("L_SignatureFailure");
                }
                else if (IsUpdateAvailable(localFilePath, localTempPath))
                {
                    // An empty setting or string leaves the version at 0.0, so for example a first
                    // sync with catalog "1.2" compares as greater than the installed version.
                    installVer = new Version();
                    catalogVer = new Version();
                    installProfile = new Version();
                    catalogProfile = new Version();

                    if (!string.IsNullOrEmpty(Settings.Sync.Version))
                    {
                        installVer = new Version(Settings.Sync.Version);
                    }

                    if (!string.IsNullOrEmpty(VersionStr))
                    {
                        catalogVer = new Version(VersionStr);
                    }

                    if (!string.IsNullOrEmpty(Settings.Sync.ProfileVersion))
                    {
                        installProfile = new Version(Settings.Sync.ProfileVersion);
                    }

                    if (!string.IsNullOrEmpty(ProfileVersionStr))
                    {
                        catalogProfile = new Version(ProfileVersionStr);
                    }

                    // CompareTo returns 1 only when the catalog is strictly newer. Equal versions
                    // also show the downgrade alert; this is what happens when IsUpdateAvailable
                    // found the same catalog and set VersionStr to the installed version.
                    if (catalogVer.CompareTo(installVer) == 1)
                    {
                        UserConsentOnDowngrade = App.Instance.ShowWindowAlert("L_UpdateAvailable", MessageBoxButton.YesNo, MessageBoxImage.Warning, 0);
                    }
                    else
                    {
                        UserConsentOnDowngrade = App.Instance.ShowWindowAlert("L_DowngradeAlert", MessageBoxButton.YesNo, MessageBoxImage.Warning, 0);
                    }

                    bool profileUpdateAvailable = false;
                    // Worked case: installed profile "1.0" and catalog profile "1.1" give
                    // CompareTo 1, so profiles are updated even if the user answers No to the
                    // catalog alert.
                    if (catalogProfile.CompareTo(installProfile) == 1)
                    {
                        profileUpdateAvailable = true;
                    }

                    // A Yes replaces the catalog files. A No still runs Update when only the
                    // profiles are newer, and in that case only the profile part runs because
                    // syscfgUpdateConsent is false.
                    if (UserConsentOnDowngrade.Equals(MessageBoxResult.Yes) || profileUpdateAvailable)
                    {
                        // Profile consent is always passed as true, so profiles are copied on
                        // every Update call, including a catalog-only Yes where the profile
                        // versions are equal.
                        if (!Update(installPath, localTempPath, UserConsentOnDowngrade.Equals(MessageBoxResult.Yes), true))
                        {
                            statusValue.Text = App.rm.GetString("L_UpdateFailure");
                        }
                        else
                        {
                            statusValue.Text = App.rm.GetString("L_Success");

                            string time = DateTime.Now.ToShortTimeString();
                            string date = DateTime.Now.ToShortDateString();
                            lastUpdateValue.Text = time + " " + date;
                            if (UserConsentOnDowngrade.Equals(MessageBoxResult.Yes))
                            {
                                // The catalog version is recorded only when the catalog files were
                                // replaced. The label is cleared first and then set from the
                                // stored setting.
                                Settings.Sync.Version = VersionStr;
                                versionValue.Text = string.Empty;
                                versionValue.Text = Settings.Sync.Version;
                                Settings.UpdateVersionRegistry(true, true);
                            }
                            else
                            {
                                Settings.UpdateVersionRegistry(false, true);
                            }

                            // The pending hash that IsUpdateAvailable computed becomes the current
                            // one only after a successful Update, so a failed or declined update
                            // is compared against the old hash again on the next check.
                            Settings.CurrentCatalogMD5Checkup = Settings.CatalogMD5Checkup;
                            Settings.UpateMd5ChecksumRegistry();
                        }
                    }
                    else
                    {
                        // Reached when the user declines and no newer profile exists; nothing is
                        // installed.
                        statusValue.Text = App.rm.GetString("L_Complete");
                    }
                }
                else
                {
                    statusValue.Text = App.rm.GetString("L_NoUpdate");
                }

                // The previous check and update values are kept before they are overwritten, and
                // the status, last check and last update are saved from whatever the labels show
                // now.
                Settings.Sync.PrevLastCheck = Settings.Sync.LastCheck;
                Settings.Sync.PrevLastUpdate = Settings.Sync.LastUpdate;
                Settings.Sync.Status = statusValue.Text;
                Settings.Sync.LastCheck = lastCheckValue.Text;
                Settings.Sync.LastUpdate = lastUpdateValue.Text;
                updateMetaData.Abort();

                // Only a cab this pass downloaded is deleted; an offline file belongs to the user
                // and stays where it is.
                if (File.Exists(localFilePath) && offline.IsChecked == false)
                {
                    File.Delete(localFilePath);
                }

                // Deleting the extract folder also removes the .bkp copies that Update wrote
                // there, so those backups last only until the end of the pass.
                if (Directory.Exists(localTempPath))
                {
                    Directory.Delete(localTempPath, true);
                }
                if (Directory.Exists(cabFolderPath))
                {
                    Directory.Delete(cabFolderPath, true);
                }
            });
        }

        /// <summary>
        /// Returns true only when syscfg.xml, resdictionary.xml, OptionNames.xml and each of the
        /// nine localized OptionNames files all exist in the extract folder.
        /// </summary>
        public bool isValidCabFile(string extractPath)
        {
            bool retVal = false;
            string versionFile = Path.Combine(extractPath, "version.txt");
            string syscfgFile = Path.Combine(extractPath, "syscfg.xml");
            string resdictionaryFile = Path.Combine(extractPath, "resdictionary.xml");
            string optionNamesFile = Path.Combine(extractPath, "OptionNames.xml");
            string optionNames_DE_DE_File = Path.Combine(extractPath, "OptionNames_de-DE.xml");
            string optionNames_ES_ES_File = Path.Combine(extractPath, "OptionNames_es-ES.xml");
            string optionNames_FR_FR_File = Path.Combine(extractPath, "OptionNames_fr-FR.xml");
            string optionNames_IT_IT_File = Path.Combine(extractPath, "OptionNames_it-IT.xml");
            string optionNames_JA_JP_File = Path.Combine(extractPath, "OptionNames_ja-JP.xml");
            string optionNames_NL_NL_File = Path.Combine(extractPath, "OptionNames_nl-NL.xml");
            string optionNames_ZH_CN_File = Path.Combine(extractPath, "OptionNames_zh-CN.xml");
            string optionNames_ZH_HK_File = Path.Combine(extractPath, "OptionNames_zh-HK.xml");
            string optionNames_ZH_TW_File = Path.Combine(extractPath, "OptionNames_zh-TW.xml");
            
            if (!File.Exists(versionFile))
            {
                retVal = false;
            }

            // The chain stops at the first missing file and returns false; the final else is
            // reached only when every file checked in the chain is present.
            if (!File.Exists(syscfgFile))
            {
                retVal = false;
            }
            else if (!File.Exists(resdictionaryFile))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNamesFile))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_DE_DE_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_ES_ES_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_FR_FR_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_IT_IT_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_JA_JP_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_NL_NL_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_ZH_CN_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_ZH_HK_File))
            {
                retVal = false;
            }
            else if (!File.Exists(optionNames_ZH_TW_File))
            {
                retVal = false;
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Waits until the transfer completes, fails or is cancelled, polling once a second while
        /// the dispatcher keeps the window drawn. It returns false only when the host test fails
        /// or the operation reports an exception, so a cancelled transfer with no exception still
        /// returns true.
        /// </summary>
        public bool DownloadFile(string appName,
           Uri remote,
           string local,
           ProxyInfo proxyInfo = null,
           CancellationToken? cancellationToken = null,
           bool useLongTimeOut = false)
        {
            // Proxy choice follows AutoSelectProxy's order: the proxy passed in, then the
            // default-proxy setting, then the custom server setting, and otherwise no proxy.
            statusValue.Text = App.rm.GetString("L_Downloading");
            proxyInfo = AutoSelectProxy(remote, proxyInfo);
            IFileTransferManager transferManager = FileTransferManagerFactory.GetTransferManager(appName);
            // .Result blocks the UI thread until the operation has been created.
            var operation = transferManager.CreateOperationAsync(remote, local).Result;
            // With a proxy, the direct host test is skipped because the connection goes through
            // the proxy. Credentials are copied field by field into a NetworkCredential.
            if (proxyInfo?.Address != null)
            {
                operation.Proxy = new WebProxy(proxyInfo.Address);
                if (proxyInfo.Credential != null)
                    operation.Proxy.Credentials = new NetworkCredential(proxyInfo.Credential.UserName, proxyInfo.Credential.Password, proxyInfo.Credential.Domain);
            }
            else if (!string.IsNullOrEmpty(remote.Host))
            {
                // Without a proxy, a failed TCP test ends the download early. The unwrap loop
                // prints the innermost exception, which is the socket error rather than
                // TestRemoteHost's wrapper message.
                try
                {
                    TestRemoteHost(remote);
                }
                catch (Exception ex)
                {
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }
                    Console.WriteLine(ex.Message);
                    return false;
                }
            }

            // Set retry delay directly to work with potential network
            operation.MinimumRetryDelay = 10;
            // Set NoProgress Timeout.
            operation.NoProgressTimeout = 3600;

            // The transfer runs in the background; the loop below waits for it to reach a terminal
            // state.
            operation.Start();
            // This runs on the UI thread inside CheckAndUpdate, so the wait below lets the window
            // draw the status while the transfer runs; the window takes no input until it ends.
            Window window = Window.GetWindow(this);
            window.IsEnabled = false;
            // The loop ends on Completed, Failed or Canceled, or when the optional token requests
            // cancellation.
            while (operation.TransferStatus != TransferOperationStatus.Completed &&
               operation.TransferStatus != TransferOperationStatus.Failed &&
               operation.TransferStatus != TransferOperationStatus.Canceled)
            {
                // The token is checked once per pass, so a cancel request takes effect within
                // about a second.
                if (cancellationToken.HasValue)
                {
                    if (cancellationToken.Value.IsCancellationRequested)
                    {
                        operation.Cancel();
                        break;
                    }
                }
                // PushFrame runs a nested message loop until the delay's continuation sets
                // Continue to false, so each pass waits about 1000 ms while pending UI work is
                // processed.
                DispatcherFrame frame = new DispatcherFrame();
                Task.Delay(1000).ContinueWith(t => frame.Continue = false);
                Dispatcher.PushFrame(frame);
            }
            window.IsEnabled = true;
            // Success is decided only by Exception being null, so a Failed status with no
            // exception still returns true.
            if (operation.Exception != null) return false;
            return true;
        }

        /// <summary>
        /// validate Signature
        /// </summary>
        public bool ValidateSignature(string Localfilepath)
        {
            // Sets the status and then checks the signature of the cab file itself, before
            // anything is extracted from it.
            statusValue.Text = App.rm.GetString("L_SignatureValidation");
            bool IsCatalogSigned = VerificationProvider.IsTorritixSigned(Localfilepath);

            if (!IsCatalogSigned)
            {
                Console.WriteLine("Failed ...\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// method to extract content from a .cab file.
        /// </summary>
        public bool Extract(string Localfilepath, string ExtractedPath)
        {
            // The extract folder is later checked by isValidCabFile and read by IsUpdateAvailable
            // and Update.
            statusValue.Text = App.rm.GetString("L_Extrating");
            if (!RemoteFile.ExtractAllFilesFromCab(Localfilepath, ExtractedPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether anything needs installing and, as side effects, sets VersionStr,
        /// ProfileVersionStr and usually the pending Settings.CatalogMD5Checkup. A catalog counts
        /// as unchanged only when its MD5 equals the current stored hash and its version equals the
        /// installed version; then only a different, non-empty profile version makes an update
        /// available.
        /// </summary>
        public bool IsUpdateAvailable(string downloadedCatalogfile, string extractPath)
        {
            // The array is replaced by ComputeHash; MD5 always yields 16 bytes.
            byte[] newCatalogMD5_checkUp = new byte[16];
            bool isUpdateAvailable = false;
            Version installVer = new Version();
            Version instalProfilVer = new Version();
            Version catalogVer = new Version();
            Version catalogProfilVer = new Version();
            string catalogStr = string.Empty;
            string catalogProfilStr = string.Empty;

            // Version(string) needs at least major.minor, so a stored value such as "4" would
            // throw here.
            if (!string.IsNullOrEmpty(Settings.Sync.Version))
            {
                installVer = new Version(Settings.Sync.Version);
            }

            if (!string.IsNullOrEmpty(Settings.Sync.ProfileVersion))
            {
                instalProfilVer = new Version(Settings.Sync.ProfileVersion);
            }

            // Only the first line of version.txt is read. A missing file or an empty first line
            // leaves the catalog version at 0.0 and catalogStr empty.
            if (File.Exists(Path.Combine(extractPath, "version.txt")))
            {
                StreamReader sReader = new StreamReader(Path.Combine(extractPath, "version.txt"));
                catalogStr = sReader.ReadLine();
                if (!string.IsNullOrEmpty(catalogStr))
                {
                    catalogVer = new Version(catalogStr);
                }
                sReader.Close();
            }

            // Profile versions come from their own version.txt inside the
            // TorritixRecommendedProfiles folder of the extract.
            if (File.Exists(Path.Combine(extractPath, "TorritixRecommendedProfiles", "version.txt")))
            {
                StreamReader sReaderProfile = new StreamReader(Path.Combine(extractPath, "TorritixRecommendedProfiles", "version.txt"));
                catalogProfilStr = sReaderProfile.ReadLine();
                if (!string.IsNullOrEmpty(catalogProfilStr))
                {
                    catalogProfilVer = new Version(catalogProfilStr);
                }
                sReaderProfile.Close();
            }

            // Creating a Checkup for downloaded catalog; if it matches the current catalog MD5 and the downloaded
            // catalog version equals the installed catalog version, only a profile update can be available
            using (var md5 = MD5.Create())
            {
                // The hash covers the whole cab file as downloaded or chosen, not the extracted
                // contents.
                using (var stream = File.OpenRead(downloadedCatalogfile))
                {
                    newCatalogMD5_checkUp = md5.ComputeHash(stream);
                    // A null or empty stored hash, as before any successful update, always takes
                    // the else branch and reports an update.
                    if (Settings.CurrentCatalogMD5Checkup != null &&
                        Settings.CurrentCatalogMD5Checkup.Length > 0 &&
                        newCatalogMD5_checkUp.SequenceEqual(Settings.CurrentCatalogMD5Checkup) &&
                        installVer.CompareTo(catalogVer) == 0)
                    {
                        // The catalog is unchanged, so the installed version is passed on;
                        // CheckAndUpdate then sees equal versions and shows the downgrade alert.
                        VersionStr = Settings.Sync.Version;

                        Version v = new Version();
                        // A catalog profile version of 0.0 (missing or empty profile version.txt)
                        // counts as no profile update, so the installed profile version is kept.
                        if (instalProfilVer.CompareTo(catalogProfilVer) == 0 || catalogProfilVer.CompareTo(v) == 0)
                        {
                            ProfileVersionStr = Settings.Sync.ProfileVersion;
                            isUpdateAvailable = false;
                        }
                        else
                        {
                            // The hash is saved as pending here too, so after a profile-only
                            // update the current hash still matches the catalog.
                            Settings.CatalogMD5Checkup = newCatalogMD5_checkUp;
                            ProfileVersionStr = catalogProfilStr;
                            isUpdateAvailable = true;
                        }
                    }
                    else
                    {
                        // A changed hash or a different version always counts as an update, even
                        // when the catalog version is lower; CheckAndUpdate then offers it as a
                        // downgrade.
                        Settings.CatalogMD5Checkup = newCatalogMD5_checkUp;
                        VersionStr = catalogStr;
                        isUpdateAvailable = true;

                        Version v = new Version();
                        // Same rule as the unchanged branch: the catalog profile version is used
                        // only when it differs from the installed one and is not 0.0.
                        if (instalProfilVer.CompareTo(catalogProfilVer) == 0 || catalogProfilVer.CompareTo(v) == 0)
                        {
                            ProfileVersionStr = Settings.Sync.ProfileVersion;
                        }
                        else
                        {
                            ProfileVersionStr = catalogProfilStr;
                        }
                    }
                }
            }

            return isUpdateAvailable;
        }

        /// <summary>
        /// Installs extracted files into installPath, catalog files with the first flag and
        /// profiles with the second. Any exception stops it and returns false, but files already
        /// replaced stay replaced, because nothing is rolled back.
        /// </summary>
        public bool Update(string installPath, string extractPath, bool syscfgUpdateConsent, bool profileUpdateConsent)
        {
            if (syscfgUpdateConsent)
            {
                statusValue.Text = App.rm.GetString("L_Updating");
            }

            try
            {
                // Each catalog file is replaced only when both the extracted copy and the
                // installed copy exist, so a file that does not yet exist in the install is never
                // added.
                if (syscfgUpdateConsent)
                {
                    statusValue.Text = App.rm.GetString("L_UpdatingMultiPlatformPackage");
                    string destination = Path.Combine(installPath, "syscfg.xml");
                    string source = Path.Combine(extractPath, "syscfg.xml");

                    // File.Replace moves the source over the destination and saves the old
                    // destination under the backup name, so the extracted source no longer exists
                    // afterwards.
                    if (File.Exists(source) && File.Exists(destination))
                    {
                        // Create a third name for the backup, this file will exist at the completion of the File.Replace operation.
                        string backup = Path.Combine(extractPath, "syscfg.bkp");
                        // Replace the file.
                        if (File.Exists(source))
                        {
                            // The backup lands in the extract folder, which CheckAndUpdate deletes
                            // at the end of the pass.
                            File.Replace(source, destination, backup);
                        }
                    }
                    string destination_1 = Path.Combine(installPath, "resdictionary.xml");
                    string source_1 = Path.Combine(extractPath, "resdictionary.xml");

                    if (File.Exists(source_1) && File.Exists(destination_1))
                    {
                        // Create a third name for the backup, this file will exist at the completion of the File.Replace operation.
                        string backup_1 = Path.Combine(extractPath, "resdictionary.bkp");
                        // Replace the file.
                        if (File.Exists(source_1))
                        {
                            File.Replace(source_1, destination_1, backup_1);
                        }
                    }
                    // The OptionNames files live in the install's Localization subfolder, while in
                    // the extract they sit at the top level.
                    string destination_2 = Path.Combine(installPath, @"Localization\OptionNames.xml");
                    string source_2 = Path.Combine(extractPath, "OptionNames.xml");
                    if (File.Exists(source_2) && File.Exists(destination_2))
                    {
                        // Create a third name for the backup, this file will exist at the completion of the File.Replace operation.
                        string backup_2 = Path.Combine(extractPath, "OptionNames.bkp");
                        // Replace the file.
                        if (File.Exists(source_2))
                        {
                            File.Replace(source_2, destination_2, backup_2);
                        }
                    }
                    string destination_3 = Path.Combine(installPath, @"Localization\OptionNames_de-DE.xml");
                    string source_3 = Path.Combine(extractPath, "OptionNames_de-DE.xml");
                    if (File.Exists(source_3) && File.Exists(destination_3))
                    {
                        string backup_3 = Path.Combine(extractPath, "OptionNames_de-DE.bkp");
                        // Replace the file.
                        if (File.Exists(source_3))
                        {
                            File.Replace(source_3, destination_3, backup_3);
                        }
                    }
                    string destination_4 = Path.Combine(installPath, @"Localization\OptionNames_es-ES.xml");
                    string source_4 = Path.Combine(extractPath, "OptionNames_es-ES.xml");
                    if (File.Exists(source_4) && File.Exists(destination_4))
                    {
                        string backup_4 = Path.Combine(extractPath, "OptionNames_es-ES.bkp");
                        // Replace the file.
                        if (File.Exists(source_4))
                        {
                            File.Replace(source_4, destination_4, backup_4);
                        }
                    }
                    string destination_5 = Path.Combine(installPath, @"Localization\OptionNames_fr-FR.xml");
                    string source_5 = Path.Combine(extractPath, "OptionNames_fr-FR.xml");
                    if (File.Exists(source_5) && File.Exists(destination_5))
                    {
                        string backup_5 = Path.Combine(extractPath, "OptionNames_fr-FR.bkp");
                        // Replace the file.
                        if (File.Exists(source_5))
                        {
                            File.Replace(source_5, destination_5, backup_5);
                        }
                    }
                    string destination_6 = Path.Combine(installPath, @"Localization\OptionNames_it-IT.xml");
                    string source_6 = Path.Combine(extractPath, "OptionNames_it-IT.xml");
                    if (File.Exists(source_6) && File.Exists(destination_6))
                    {
                        string backup_6 = Path.Combine(extractPath, "OptionNames_it-IT.bkp");
                        // Replace the file.
                        if (File.Exists(source_6))
                        {
                            File.Replace(source_6, destination_6, backup_6);
                        }
                    }
                    string destination_7 = Path.Combine(installPath, @"Localization\OptionNames_ja-JP.xml");
                    string source_7 = Path.Combine(extractPath, "OptionNames_ja-JP.xml");
                    if (File.Exists(source_7) && File.Exists(destination_7))
                    {
                        string backup_7 = Path.Combine(extractPath, "OptionNames_ja-JP.bkp");
                        // Replace the file.
                        if (File.Exists(source_7))
                        {
                            File.Replace(source_7, destination_7, backup_7);
                        }
                    }
                    string destination_8 = Path.Combine(installPath, @"Localization\OptionNames_nl-NL.xml");
                    string source_8 = Path.Combine(extractPath, "OptionNames_nl-NL.xml");
                    if (File.Exists(source_8) && File.Exists(destination_8))
                    {
                        string backup_8 = Path.Combine(extractPath, "OptionNames_nl-NL.bkp");
                        // Replace the file.
                        if (File.Exists(source_8))
                        {
                            File.Replace(source_8, destination_8, backup_8);
                        }
                    }
                    string destination_9 = Path.Combine(installPath, @"Localization\OptionNames_zh-CN.xml");
                    string source_9 = Path.Combine(extractPath, "OptionNames_zh-CN.xml");
                    if (File.Exists(source_9) && File.Exists(destination_9))
                    {
                        string backup_9 = Path.Combine(extractPath, "OptionNames_zh-CN.bkp");
                        // Replace the file.
                        if (File.Exists(source_9))
                        {
                            File.Replace(source_9, destination_9, backup_9);
                        }
                    }
                    string destination_10 = Path.Combine(installPath, @"Localization\OptionNames_zh-HK.xml");
                    string source_10 = Path.Combine(extractPath, "OptionNames_zh-HK.xml");
                    if (File.Exists(source_10) && File.Exists(destination_10))
                    {
                        string backup_10 = Path.Combine(extractPath, "OptionNames_zh-HK.bkp");
                        // Replace the file.
                        if (File.Exists(source_10))
                        {
                            File.Replace(source_10, destination_10, backup_10);
                        }
                    }
                    string destination_11 = Path.Combine(installPath, @"Localization\OptionNames_zh-TW.xml");
                    string source_11 = Path.Combine(extractPath, "OptionNames_zh-TW.xml");
                    if (File.Exists(source_11) && File.Exists(destination_11))
                    {
                        string backup_11 = Path.Combine(extractPath, "OptionNames_zh-TW.bkp");
                        // Replace the file.
                        if (File.Exists(source_11))
                        {
                            File.Replace(source_11, destination_11, backup_11);
                        }
                    }
                }

                // Profiles are copied only when the install already has a
                // TorritixRecommendedProfiles folder. Otherwise they are silently skipped, but the
                // profile version is still recorded.
                if (profileUpdateConsent)
                {
                    statusValue.Text = App.rm.GetString("L_UpdatingTorritixRecommendedPackage");
                    if (Directory.Exists(extractPath))
                    {
                        string recommProfDir = Path.Combine(extractPath, "TorritixRecommendedProfiles");
                        if (Directory.Exists(recommProfDir))
                        {
                            // Only files with the .cctk extension are installed from the extracted
                            // profiles folder; any other file there is ignored.
                            string[] fileEntries = Directory.GetFiles(recommProfDir, "*.cctk");
                            foreach (string fileName in fileEntries)
                            {
                                if (File.Exists(fileName))
                                {
                                    string updatedFileName = Path.GetFileName(fileName);
                                    string updatedFile = Path.GetFileNameWithoutExtension(fileName);
                                    // The target keeps the file's own name inside the install's
                                    // profiles folder; GetFullPath makes the path absolute.
                                    string dstBackupFile = Path.Combine(Path.GetFullPath(Path.Combine(installPath, "TorritixRecommendedProfiles")), updatedFileName);

                                    if (Directory.Exists(Path.GetFullPath(Path.Combine(installPath, "TorritixRecommendedProfiles"))))
                                    {
                                        if (File.Exists(dstBackupFile))
                                        {
                                            // An existing profile is replaced and its old copy is
                                            // backed up as <name>.bkp beside the extracted
                                            // profiles. A new profile is copied, overwriting is
                                            // allowed.
                                            File.Replace(fileName, dstBackupFile, Path.Combine(recommProfDir, updatedFile + ".bkp"));
                                        }
                                        else
                                        {
                                            File.Copy(fileName, dstBackupFile, true);
                                        }
                                    }
                                }
                            }
                            // The version is recorded and the profile list is reloaded only when
                            // the extract has a profiles folder; without one, the stored profile
                            // version stays as it was.
                            Settings.Sync.ProfileVersion = ProfileVersionStr;
                            App.Instance.MainViewModel.InitProfiles();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from either the catalog part or the profile part end here, so the caller
                // only sees false.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the connection to a remote host
        /// </summary>
        /// <param name="remoteUri">The URI of the remote service</param>
        /// <remarks>The URI may contain an explicit port.  Otherwise 443 will be attempted</remarks>
        public static void TestRemoteHost(Uri remoteUri)
        {
            // Uri.Port is already 443 for an https address with no explicit port. It is -1 for
            // schemes without a default port, and those cases and file URIs fall back to 443.
            int port = remoteUri.Port;
            if (port <= 0 || remoteUri.IsFile)
                port = 443; // HTTPS port
            // The TcpClient constructor connects synchronously and the using block closes the
            // connection at once; only whether the connect succeeded matters.
            try
            {
                // First attempt a TCP connection,  the client will block for a timeout if no connection can be made
                using (var client = new TcpClient(remoteUri.Host, port))
                {
                    // No exception, so success.
                }
            }
            catch (SocketException ex)
            {
                // Most likely there is no network
                throw new Exception(string.Format(CultureInfo.CurrentCulture,
                    "Communication with the remote host {0}:{1} failed, maybe there is no network"
                    , remoteUri.Host, port), ex);
            }
            catch (Exception ex)
            {
                // Any non-socket failure, such as an empty host, is wrapped with the URI in the
                // message; the original exception is kept as the inner exception.
                throw new Exception("The remote URI specified [" + remoteUri.ToString() + "] is invalid - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Creates the default  proxy <see cref="ProxyInfo"/> information to connect to the specified Uri
        /// </summary>
        /// <param name="uri">The URi that this proxy relates to</param>
        /// <returns>Returns null if proxy not found</returns>

        private static ProxyInfo CreateDefaultProxy(Uri uri)
        {
            try
            {
                Process process = Process.GetProcessesByName("explorer").FirstOrDefault();

                return null;
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Automatically selects a proxy based on the uri and any explicit proxy information
        /// </summary>
        /// <param name="uri">The uri a proxy is needed for</param>
        /// <param name="proxyInfo">Any explicit proxy information, overrides automatic detection</param>
        public static ProxyInfo AutoSelectProxy(Uri uri, ProxyInfo proxyInfo)
        {
            // If the caller supplied the needed info then don't bother trying to autoselect
            if (proxyInfo != null)
                return proxyInfo;

            // The default-proxy setting takes precedence over a configured custom server, and
            // CreateDefaultProxy's result is returned as it is. A null proxy makes DownloadFile
            // run the direct host test.
            if (Settings.General.CustomProxySettings.UseDefaultProxy)
                return CreateDefaultProxy(uri);

            // A server setting that is blank or only whitespace means no proxy at all.
            string customProxyServer = Settings.General.CustomProxySettings.Server;
            if (!string.IsNullOrWhiteSpace(customProxyServer))
                return CreateCustomProxy(customProxyServer);

            return null;
        }

        /// <summary>
        /// Creates an explicit <see cref="ProxyInfo"/> based on the setting information
        /// </summary>
        /// <param name="customProxyServer">The custom proxy server information to use</param>
        /// <returns><see cref="ProxyInfo"/> with successfully parse server address information or null</returns>
        private static ProxyInfo CreateCustomProxy(string customProxyServer)
        {
            // The port comes from settings as text, for example "8080" gives port 8080, while an
            // empty or non-numeric value such as "abc" leaves the port null.
            string portStr = Settings.General.CustomProxySettings.Port;

            int? tryPort = null;
            int parsedPort;
            if (int.TryParse(portStr, out parsedPort))
                tryPort = parsedPort;

            Uri tryProxyAddr = null;
            // The return code is ignored; only whether an address came back decides whether a
            // proxy is used.
            ProxyUriUtility.ReturnCodes code = ProxyUriUtility.MakeProxyUri(customProxyServer, tryPort, /*protoc*/null, out tryProxyAddr);

            if (tryProxyAddr == null)
                return null;

            ProxyCredential cred = null;
            // Credentials are attached only when authentication is enabled; otherwise Credential
            // stays null and DownloadFile sets no proxy credentials.
            if (Settings.General.CustomProxySettings.UseAuthentication)
            {
                cred = new ProxyCredential()
                {
                    UserName = Settings.General.CustomProxySettings.ProxyAuthentication.UserName,
                    Password = Settings.General.CustomProxySettings.ProxyAuthentication.Password,
                    Domain = Settings.General.CustomProxySettings.ProxyAuthentication.Domain
                };
            }

            // The returned address is what DownloadFile turns into a WebProxy.
            var proxyInfo = new ProxyInfo()
            {
                Credential = cred,
                Address = tryProxyAddr
            };

            return proxyInfo;
        }
    }
}
