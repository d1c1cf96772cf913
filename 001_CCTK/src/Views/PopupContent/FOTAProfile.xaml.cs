/*
 * Edits a FOTA profile that is stored as one comma-joined string of ten fields, inside a host
 * dialog box. The main constructor takes the stored string for the given view mode from
 * CCCTKOperations, splits it with SplitProfileFields and spreads the fields over the properties.
 * Three of those properties (urlType, urlVal and urlFormat) read and write XAML controls directly,
 * while the rest live in private fields. The two certificate buttons load a .pem file into the
 * certificate or responseCertificate property and show that certificate's details. Save joins the
 * escaped fields back into val and closes the dialog with DialogResult true, so the caller can
 * read val; Cancel closes it with false.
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
    /// Interaction logic for FOTAProfile.xaml
    /// </summary>
    public partial class FOTAProfile : UserControl, INotifyPropertyChanged
    {
        private string _urlType = string.Empty;
        private string _urlVal = string.Empty;
        private string _urlCert = string.Empty;
        private string _urlFormat = string.Empty;
        private string _responseURL = string.Empty;
        private bool _signed;
        private string _responseUrlCert = string.Empty;
        private string _algorithmVal = string.Empty;
        private string _digestVal = string.Empty;
        private string _signValueVal = string.Empty;
        private string _val = string.Empty;
        /// <summary>
        /// Localized placeholder text. A stored profile string equal to it is handled like an empty
        /// one, and every field is cleared.
        /// </summary>
        string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        /// <summary>
        /// Host dialog, set only by the main constructor. Save and Cancel close it, so they need
        /// that constructor to have run.
        /// </summary>
        ControlLibrary.Controls.Dialog.DialogBox _dialogBox;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backed by the URLType control's Text rather than a field, so reading it returns whatever
        /// the control shows at that moment; urlVal and urlFormat work the same way with the URL
        /// and URLFormat controls.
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

        /// <summary>
        /// Holds the whole text of the chosen certificate file, PEM or not, or the third field of
        /// the loaded profile string.
        /// </summary>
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

        public string urlFormat
        {
            get
            {
                return URLFormat.Text;
            }
            set
            {
                if (URLFormat.Text != value)
                {
                    URLFormat.Text = value;
                }
            }
        }

        public string responseURL
        {
            get
            {
                return _responseURL;
            }
            set
            {
                if (_responseURL != value)
                {
                    _responseURL = value;
                }
            }
        }

        /// <summary>
        /// Kept as a bool here, but it travels in the profile string as the literal text True or
        /// False at index 5.
        /// </summary>
        public bool signed
        {
            get
            {
                return _signed;
            }
            set
            {
                if (_signed != value)
                {
                    _signed = value;
                }
            }
        }

        public string responseCertificate
        {
            get
            {
                return _responseUrlCert;
            }
            set
            {
                if (_responseUrlCert != value)
                {
                    _responseUrlCert = value;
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
        /// The joined profile string built by Save. Nothing else in this class assigns it, so
        /// callers should read it only after the dialog returned a true DialogResult.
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
        /// When fotaPro is null, nothing runs at all: no InitializeComponent, no link to the dialog
        /// and no DataContext. Otherwise the view mode picks one of four stored strings. Any other
        /// mode leaves the source string empty, which leads to the clearing branch.
        /// </summary>
        public FOTAProfile(ControlLibrary.Controls.Dialog.DialogBox dialogBox, Option fotaPro, SelectFileViewModes ViewMode)
        {
            if (fotaPro != null)
            {
                InitializeComponent();
                _dialogBox = dialogBox;
                _dialogBox.MainContent = this;
                // This local holds the source string and shadows the val backing field, which
                // stays untouched here.
                string _val = string.Empty;
                string[] FotaVal = new string[9];
                if (ViewMode == SelectFileViewModes.HOST)
                {
                    _val = CCCTKOperations.HostFOTAProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.GENERIC)
                {
                    _val = CCCTKOperations.GenericFOTAProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.SAVED)
                {
                    _val = CCCTKOperations.SavedFOTAProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.RECOMMENDED)
                {
                    _val = CCCTKOperations.RecommendedFOTAProfileVal;
                }
                // The placeholder and the empty string both reset every field, so the dialog opens
                // blank.
                if (_val == __notSpecified || _val == "")
                {
                    urlType = string.Empty;
                    urlVal = string.Empty;
                    certificate = string.Empty;
                    urlFormat = string.Empty;
                    responseURL = string.Empty;
                    signed = false;
                    responseCertificate = string.Empty;
                    algorithm = string.Empty;
                    digest = string.Empty;
                    sign = string.Empty;
                }
                else
                {
                    // The text needs at least ten comma-separated fields, or indexing throws. A
                    // comma inside a field, such as one in certificate text from a non-PEM file,
                    // was escaped when joined, so it stays in its field.
                    FotaVal = CCCTKOperations.SplitProfileFields(_val);
                    urlType = FotaVal[0];
                    urlVal = FotaVal[1];
                    certificate = FotaVal[2];
                    urlFormat = FotaVal[3];
                    responseURL = FotaVal[4];
                    // This is an exact, case-sensitive match: "True" gives true, while "true",
                    // "False" or any other text gives false.
                    signed = (FotaVal[5] == "True") ? true : false;
                    responseCertificate = FotaVal[6];
                    algorithm = FotaVal[7];
                    digest = FotaVal[8];
                    sign = FotaVal[9];
                }
                // Assigned only after every field is filled. The setters raise no PropertyChanged,
                // so bindings pick up these values only at the moment the DataContext is set.
                DataContext = this;//Prepopulate Binding
            }


        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }



        // cancel button should work as close
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // A false result tells the caller to ignore val, which Save has not assigned on this
            // path.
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
        /// Builds ten fields joined by nine commas, in the same order the constructor reads them
        /// from SplitProfileFields. Each text field is escaped, so a comma inside certificate text
        /// stays in its own field on the next load.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {
            val = CCCTKOperations.EscapeProfileField(urlType) + ",";
            val = val + CCCTKOperations.EscapeProfileField(urlVal) + ",";
            val = val + CCCTKOperations.EscapeProfileField(certificate) + ",";
            val = val + CCCTKOperations.EscapeProfileField(urlFormat) + ",";
            val = val + CCCTKOperations.EscapeProfileField(responseURL) + ",";
            // Written unescaped as True or False, so the constructor's exact comparison reads the
            // flag back unchanged.
            val = val + (signed ? "True," : "False,");
            val = val + CCCTKOperations.EscapeProfileField(responseCertificate) + ",";
            val = val + CCCTKOperations.EscapeProfileField(algorithm) + ",";
            val = val + CCCTKOperations.EscapeProfileField(digest) + ",";
            val = val + CCCTKOperations.EscapeProfileField(sign);
            // val is complete before the result is set and the dialog closes, so a caller that
            // sees true also sees the new string.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        //dynamic resizing of buttons based on their content

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            _ = new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }

        /// <summary>
        /// Lets the user pick a .pem file for the profile's certificate. PEM text is parsed, and
        /// its issuer, validity dates and chain-check result are shown before it is stored; any
        /// other text is stored without parsing.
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
                    // The file is read as text first. That text is used both for the header test
                    // and as the value stored in the profile.
                    GetServerCert = File.ReadAllText(filePath);
                    // Only text that starts exactly with the PEM certificate header is parsed.
                    // Anything else, even a file with leading blank lines, goes to the plain-store
                    // branch.
                    if (GetServerCert.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        // The same file is read a second time, as raw bytes, because
                        // X509Certificate2.Import takes a byte array.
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
                        // Verify checks the certificate chain under the default policy on this
                        // machine. Its result only chooses the Passed or Failed label and never
                        // stops the certificate from being stored.
                        if (cert.Verify())
                        {
                            CertificateValidation = App.rm.GetString("L_Passed");
                        }
                        else
                        {

                            CertificateValidation = App.rm.GetString("L_Failed");

                        }
                        // Reached only after Import succeeded. If Import throws, certificate keeps
                        // its previous value and the labels are unchanged.
                        certificate = GetServerCert;
                        CertificateValidationValue.Text = CertificateValidation;
                        IssuerValue.Text = Issuer;
                        ValidfromValue.Text = Validfrom;
                        ValidtillValue.Text = Validtill;
                    }
                    else
                    {
                        // Non-PEM text is stored with no check at all, and the detail labels keep
                        // whatever they showed before.
                        certificate = GetServerCert;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, from opening the dialog through Import, ends here. The resource
                // key is passed to the alert, and the stored values are not changed by the failed
                // attempt.
                string abc = "L_CertificateError";
                App.Instance.ShowWindowAlert(abc, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Same flow as OnCertClick, but it fills responseCertificate and the Response labels. It
        /// leaves the certificate property and that property's labels alone.
        /// </summary>
        private void OnResponseCertCLick(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.DefaultExt = ".pem"; // Required file extension
                dlg.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = dlg.ShowDialog();
                string GetServerCert = string.Empty;
                string Subject = string.Empty;
                string Issuer = string.Empty;
                string Validfrom = string.Empty;
                string Validtill = string.Empty;
                string Thumbprint = string.Empty;
                string CertificateValidation = string.Empty;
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
                        if (cert.Verify())
                        {
                            CertificateValidation = App.rm.GetString("L_Passed");
                        }
                        else
                        {

                            CertificateValidation = App.rm.GetString("L_Failed");

                        }

                        GetServerCert = GetServerCert;
                        // As in OnCertClick, this runs only after a successful import, so a failed
                        // import leaves responseCertificate unchanged.
                        responseCertificate = GetServerCert;
                        ResponseCertificateValidationValue.Text = CertificateValidation;
                        ReponseIssuerValue.Text = Issuer;
                        ResponseValidfromValue.Text = Validfrom;
                        ResponseValidtillValue.Text = Validtill;
                    }
                    else
                    {
                        GetServerCert = GetServerCert;
                        responseCertificate = GetServerCert;
                    }
                }
            }
            catch (Exception)
            {
                string abc = "L_CertificateError";
                App.Instance.ShowWindowAlert(abc, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Builds the controls only. _dialogBox stays null and DataContext is not set, so Save and
        /// Cancel depend on the main constructor.
        /// </summary>
        public FOTAProfile()
        {
            InitializeComponent();
        }
        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            new FOTAProfile();
        }
        private void URLType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
