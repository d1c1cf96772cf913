/*
 * Edits an HTTP boot profile that is stored as one comma-joined string of six fields: URL type,
 * URL, certificate, algorithm, digest and sign. The main constructor takes the stored string for
 * the given view mode from CCCTKOperations and splits it with SplitProfileFields. urlType and
 * urlVal go straight to the URLType and URL controls, and the other fields go to private fields.
 * The certificate button loads a .pem file into certificate and shows its issuer, validity dates
 * and chain check. Save rebuilds the escaped string in val and closes the dialog with DialogResult
 * true; Cancel closes it with false.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ControlLibrary.Controls.Dialog;
using Torritix;
using Torritix.CCTK.BusinessLogic;
using static System.Net.Mime.MediaTypeNames;
using System.CodeDom.Compiler;
using CCTK.DataClasses;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Policy;
using CCTK.UtilityClasses;


namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for HttpBootProfile.xaml
    /// </summary>
    public partial class HttpBootProfile : UserControl, INotifyPropertyChanged
    {
        private string _urlType = string.Empty;
        private string _urlVal = string.Empty;
        private string _urlCert = string.Empty;
        private string _algorithmVal = string.Empty;
        private string _digestVal = string.Empty;
        private string _signValueVal = string.Empty;
        private string _val = string.Empty;
        /// <summary>
        /// A stored profile string equal to this localized placeholder counts as empty.
        /// </summary>
        string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        ControlLibrary.Controls.Dialog.DialogBox _dialogBox;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads and writes the URLType control's Text, so it always reflects the current UI value;
        /// urlVal does the same with the URL control.
        /// </summary>
        public string urlType
        {
            get
            {
                return URLType.Text;
            }
            set
            {
                if (URLType.Text != value)
                {
                    URLType.Text = value;
                }
            }
        }

        public string urlVal
        {
            get
            {
                return URL.Text;
            }
            set
            {
                if (URL.Text != value)
                {
                    URL.Text = value;
                }
            }
        }

        public string certificate
        {
            get
            {
                return _urlCert;
            }
            set
            {
                if (_urlCert != value)
                {
                    _urlCert = value;
                }
            }
        }

        public string algorithm
        {
            get
            {
                return _algorithmVal;
            }
            set
            {
                if (_algorithmVal != value)
                {
                    _algorithmVal = value;
                }
            }
        }

        public string digest
        {
            get
            {
                return _digestVal;
            }
            set
            {
                if (_digestVal != value)
                {
                    _digestVal = value;
                }
            }
        }

        public string sign
        {
            get
            {
                return _signValueVal;
            }
            set
            {
                if (_signValueVal != value)
                {
                    _signValueVal = value;
                }
            }
        }

        /// <summary>
        /// Filled only by Save. Read it after the dialog returns a true DialogResult.
        /// </summary>
        public string val
        {
            get
            {
                return _val;
            }
            set
            {
                if (_val != value)
                {
                    _val = value;
                }
            }
        }

        /// <summary>
        /// A null httpbootPro skips everything, including InitializeComponent. A view mode outside
        /// the four handled ones leaves the source string empty, so every field is cleared.
        /// </summary>
        public HttpBootProfile(ControlLibrary.Controls.Dialog.DialogBox dialogBox, Option httpbootPro, SelectFileViewModes ViewMode)
        {
            if (httpbootPro != null)
            {
                InitializeComponent();
                _dialogBox = dialogBox;
                _dialogBox.MainContent = this;
                // Local copy of the source string. It shadows the val backing field.
                string _val = string.Empty;
                string[] FotaVal = new string[9];
                if (ViewMode == SelectFileViewModes.HOST)
                {
                    _val = CCCTKOperations.HostHttpBootProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.GENERIC)
                {
                    _val = CCCTKOperations.GenericHttpBootProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.SAVED)
                {
                    _val = CCCTKOperations.SavedHttpBootProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.RECOMMENDED)
                {
                    _val = CCCTKOperations.RecommendedHttpBootProfileVal;
                }
                // A placeholder or empty source string gives a blank dialog.
                if (_val == __notSpecified || _val == "")
                {
                    urlType = string.Empty;
                    urlVal = string.Empty;
                    certificate = string.Empty;
                    algorithm = string.Empty;
                    digest = string.Empty;
                    sign = string.Empty;
                }
                else
                {
                    // The text needs at least six comma-separated fields, or indexing throws. A
                    // comma inside a field was escaped when joined, so it stays in its field.
                    FotaVal = CCCTKOperations.SplitProfileFields(_val);
                    urlType = FotaVal[0];
                    urlVal = FotaVal[1];
                    certificate = FotaVal[2];
                    algorithm = FotaVal[3];
                    digest = FotaVal[4];
                    sign = FotaVal[5];
                }
                // Assigned last because the setters raise no PropertyChanged, so bindings read the
                // filled values only once, here.
                DataContext = this;//Prepopulate Binding
            }


        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }



        // cancel button should work as close
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        protected void OnPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Joins six fields with five commas, in the order the constructor splits them. Each field
        /// is escaped, so a comma inside certificate text stays in its field on the next load.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {
            val = CCCTKOperations.EscapeProfileField(urlType) + ",";
            val = val + CCCTKOperations.EscapeProfileField(urlVal) + ",";
            val = val + CCCTKOperations.EscapeProfileField(certificate) + ",";
            val = val + CCCTKOperations.EscapeProfileField(algorithm) + ",";
            val = val + CCCTKOperations.EscapeProfileField(digest) + ",";
            val = val + CCCTKOperations.EscapeProfileField(sign);
            // val is set before closing, so the caller sees it as soon as the result is true.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        //dynamic resizing of buttons based on their content

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            _ = new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }

        /// <summary>
        /// Reads the chosen file as text. If it starts with the PEM certificate header, the file is
        /// read again as bytes and imported, and the issuer, validity and Passed/Failed labels are
        /// filled before the text is stored. Other text is stored without parsing.
        /// </summary>
        private void OnCertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.DefaultExt = ".pem"; // Required file extension
                dlg.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = dlg.ShowDialog();
                string Subject = string.Empty;
                string Issuer = string.Empty;
                string Validfrom = string.Empty;
                string Validtill = string.Empty;
                string Thumbprint = string.Empty;
                string CertificateValidation = string.Empty;
                string GetServerCert = string.Empty;
                if (result == true)
                {
                    string filePath = dlg.FileName;
                    GetServerCert = File.ReadAllText(filePath);
                    if (GetServerCert.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        int certsize = (int)fileStream.Length;
                        byte[] buffer = new byte[certsize];
                        certsize = fileStream.Read(buffer, 0, certsize);
                        fileStream.Close();
                        X509Certificate2 cert = new X509Certificate2();
                        cert.Import(buffer);
                        Subject = cert.Subject;
                        Issuer = cert.Issuer;
                        Validfrom = cert.NotBefore.ToString();
                        Validtill = cert.NotAfter.ToString();
                        Thumbprint = cert.Thumbprint;
                        // Chain check under the default policy. It only chooses the label text and
                        // never blocks storing.
                        if (cert.Verify())
                        {
                            CertificateValidation = App.rm.GetString("L_Passed");
                        }
                        else
                        {

                            CertificateValidation = App.rm.GetString("L_Failed");

                        }
                        // Reached only after Import succeeded, so a file that fails to import
                        // leaves certificate unchanged.
                        certificate = GetServerCert;
                        CertificateValidationValue.Text = CertificateValidation;
                        IssuerValue.Text = Issuer;
                        ValidfromValue.Text = Validfrom;
                        ValidtillValue.Text = Validtill;
                    }
                    else
                    {
                        certificate = GetServerCert;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from reading or importing ends in this alert, keyed by the
                // resource name.
                string abc = "L_CertificateError";
                App.Instance.ShowWindowAlert(abc, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Builds the controls only. _dialogBox stays null, so Save and Cancel need the main
        /// constructor.
        /// </summary>
        public HttpBootProfile()
        {
            InitializeComponent();
        }
        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            new HttpBootProfile();
        }
        private void URLType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
