/*
 * Lets the user pick a download folder that is stored in Settings.General.DownloadPath and
 * mirrored in the downloadLocation text box. The Browse handler opens a folder dialog; on OK it
 * stores the choice and validates it. ValidateDownloadLocation runs
 * FilePathUtility.ValidateDirectoryPath and either shows a localized error in validationMessage or
 * clears it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace CCTK.NewViews
{
    /// <summary>
    /// Download Locaion View to be used in workflow
    /// </summary>
    public partial class DownloadLocationView : System.Windows.Controls.UserControl
    {
        private string _downloadPathValidationMessage = string.Empty;

        public delegate void ExceptionReporter(Exception exc);

        public DownloadLocationView()
        {
            InitializeComponent();
            // An empty setting is filled with the user data path before it is read, so the view
            // always starts with a path; that starting path is not validated here.
            if (String.IsNullOrEmpty(Settings.General.DownloadPath))
            {
                Settings.General.DownloadPath = Torritix.CCTK.BusinessLogic.CCCTKOperations.UserDataPath;
            }
            DownloadPath = Settings.General.DownloadPath;
        }


        /// <summary>
        /// Browse button clicked, select folder dialog
        /// </summary>
        /// <param name="sender">Clicked component</param>
        /// <param name="e">Event object</param>
        private void onDownloadLocation(Object sender, RoutedEventArgs e)
        {
            DoSelectDownloadPath();
        }



        private void DoSelectDownloadPath()
        {
            string selectedPath = DownloadPath;
            FolderBrowserDialog oDlg = new FolderBrowserDialog()
            {
                ShowNewFolderButton = true,
                Description = App.rm.GetString("L_DownloadFileLocationLabel"),
                SelectedPath = selectedPath
            };

            if (oDlg.ShowDialog() == DialogResult.OK)
            {
                DownloadPath = oDlg.SelectedPath;
                // Validation runs only after OK, so cancelling leaves both the path and the
                // message unchanged.
                ValidateDownloadLocation();
            }
        }

        public string DownloadPathValidationMessage
        {
            get
            {
                return _downloadPathValidationMessage;

            }
            private set
            {
                _downloadPathValidationMessage = value;
                // Writing the text block in the setter keeps the displayed message equal to the
                // property.
                validationMessage.Text = value;
            }
        }

        /// <summary>
        /// Validates the Download location path, displays the error message if it encounters
        /// any issue in the path
        /// </summary>
        /// <returns>true if the path is valid, false otherwise</returns>
        public bool ValidateDownloadLocation()
        {
            string outPath;
            FilePathUtility.PathValidationResult pathValidation;
            // With its default arguments this creates a missing folder and rejects reserved
            // locations; outPath is not used. Every failure result maps to the same message.
            pathValidation = FilePathUtility.ValidateDirectoryPath(this.DownloadPath, out outPath);
            if (pathValidation != FilePathUtility.PathValidationResult.VALID_PATH)
            {
                string detailedErrMsg;

                detailedErrMsg = App.rm.GetString("L_InaccessibleFolderLocation");
                this.DownloadPathValidationMessage = detailedErrMsg;
                return false;
            }
            this.DownloadPathValidationMessage = string.Empty;
            return true;
        }

        public string DownloadPath
        {
            get { return Settings.General.DownloadPath; }
            set
            {
                // The setting is written only when it changes, but the text box is refreshed on
                // every set.
                if (Settings.General.DownloadPath != value)
                {
                    Settings.General.DownloadPath = value;
                }

                downloadLocation.Text = value;
            }
        }
    }
}
