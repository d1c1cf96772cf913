/*
 * Edits a cloud application profile inside a host dialog. The constructor picks one stored
 * comma-joined profile string according to the view mode, splits it into ten fields and loads them
 * into the properties. Some of those properties read and write text controls directly, and the
 * rest live in private fields. The two certificate buttons read a .pem file and keep its full text
 * as the request or response certificate; when the file carries a PEM header, they also show its
 * issuer, validity dates and a chain-check result. Save escapes the fields and rejoins them into
 * val in the constructor's read order, then closes the dialog with a true result, while Cancel
 * closes it with false.
 */
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using CCTK.Views.PopupContent;
using CCTK.UtilityClasses;
using CCTK.DataClasses;
using System.Windows.Interop;
using System.Security.Cryptography;
using Torritix.CCTK.BusinessLogic;
using System.Security.Cryptography.X509Certificates;

namespace CCTK.Views.PopupContent
{
    public partial class CloudAppProfile : UserControl, INotifyPropertyChanged
    {
        private string _urlType = String.Empty;
        private string _urlVal = String.Empty;
        /// <summary>
        /// Full PEM text of the request certificate, filled either from the third split field or by
        /// OnCertClick.
        /// </summary>
        private string _urlCert = String.Empty;
        private string _urlFormat = String.Empty;
        private string _responseURL = String.Empty;
        private bool _signed = false;
        private string _responseUrlCert = String.Empty;
        private string _algorithmVal = String.Empty;
        private string _digestVal = String.Empty;
        private string _signValueVal = String.Empty;
        /// <summary>
        /// Receives the joined profile string built by OnSaveCLick and stays empty until a save
        /// happens.
        /// </summary>
        private string _val = String.Empty;
        /// <summary>
        /// Localized marker for an unset profile; a stored value equal to it, like an empty one,
        /// clears the fields instead of being split.
        /// </summary>
        private string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Host dialog given to the four-argument constructor; the Save and Cancel handlers close
        /// it through this reference, so they rely on that constructor having run.
        /// </summary>
        private DialogBox _dialogBox;

        /// <summary>
        /// Like urlVal and urlFormat, this property is backed by a control's text rather than a
        /// field, so whatever the user types there is what save reads.
        /// </summary>
        public string urlType
        {
            get
            {
                return (URLType.Text);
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
                return (URL.Text);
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
        /// Backed by a private field rather than a control; written back as the third field on
        /// save.
        /// </summary>
        public string certificate
        {
            get
            {
                return (_urlCert);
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
                return (_responseURL);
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
        /// True only when the stored sixth field is exactly the text True; save writes it back as
        /// the literal True or False.
        /// </summary>
        public bool signed
        {
            get
            {
                return (_signed);
            }
            set
            {
                if (_signed != value)
                {
                    _signed = value;
                }
            }

        }

        /// <summary>
        /// Backed by a private field and filled from the seventh split field or by
        /// OnResponseCertCLick.
        /// </summary>
        public string responseCertificate
        {
            get
            {
                return (_responseUrlCert);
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
                return (_algorithmVal);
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
                return (_digestVal);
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
                return (_signValueVal);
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
        /// Result string of OnSaveCLick, which can be read after the dialog closes with a true
        /// result.
        /// </summary>
        public string val
        {
            get
            {
                return (_val);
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
        /// The control is built only when cloudPro is non-null; the option's contents are not read,
        /// because the profile text comes from CCCTKOperations according to ViewMode. Setting
        /// MainContent places this control inside the host dialog before its fields are filled.
        /// </summary>
        public CloudAppProfile(DialogBox dialogBox, Option cloudPro, SelectFileViewModes ViewMode)
        {

            if (cloudPro != null)
            {
                InitializeComponent();
                _dialogBox = dialogBox;
                _dialogBox.MainContent = this;
                var cloudProfileVal = "";String[] SplitList = new String[9];
                // A view mode outside these four leaves the value empty, which takes the clearing
                // branch below.
                if (ViewMode == SelectFileViewModes.HOST)
                {
                    cloudProfileVal = CCCTKOperations.HostCloudAppProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.GENERIC)
                {
                    cloudProfileVal = CCCTKOperations.GenericCloudAppProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.SAVED)
                {
                    cloudProfileVal = CCCTKOperations.SavedCloudAppProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.RECOMMENDED)
                {
                    cloudProfileVal = CCCTKOperations.RecommendedCloudAppProfileVal;
                }
                // An empty or not-specified value resets every field rather than being split, so
                // the dialog opens blank.
                if ((cloudProfileVal == __notSpecified) || (cloudProfileVal == ""))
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
                else if (cloudProfileVal != __notSpecified)
                {
                    // The layout is ten fields in order: URL type, URL, request certificate,
                    // format, response URL, signed flag, response certificate, algorithm, digest,
                    // sign value. Fewer than ten fields makes the indexing throw. Each field was
                    // escaped when joined, so a comma inside one stays in it.
                    SplitList = CCCTKOperations.SplitProfileFields(cloudProfileVal);
                    urlType = SplitList[0];
                    urlVal = SplitList[1];
                    certificate = SplitList[2];
                    urlFormat = SplitList[3];
                    responseURL = SplitList[4];
                    // Only the exact text True sets the flag; False, true or any other text leaves
                    // it false.
                    signed = (SplitList[5] == "True") ? true : false;
                    responseCertificate = SplitList[6];
                    algorithm = SplitList[7];
                    digest = SplitList[8];
                    sign = SplitList[9];

                }
                // Pointing the data context at the control itself lets XAML bindings resolve
                // against these properties; this happens only on the non-null path.
                this.DataContext = this;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes with a false result and leaves val as it was, so no joined string is produced.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        /// <summary>
        /// Joins the ten fields in the constructor's read order; sign has no trailing comma, so the
        /// nine separators give exactly ten parts. Example: urlType A, urlVal B, signed true and
        /// the rest empty give A,B,,,,True,,,, provided escaping leaves these values unchanged.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {

            val = CCCTKOperations.EscapeProfileField(urlType) + ",";
            val = val + CCCTKOperations.EscapeProfileField(urlVal) + ",";
            val = val + CCCTKOperations.EscapeProfileField(certificate) + ",";
            val = val + CCCTKOperations.EscapeProfileField(urlFormat) + ",";
            val = val + CCCTKOperations.EscapeProfileField(responseURL) + ",";
            // signed is not escaped, because True and False contain no comma and the constructor
            // compares against the exact text True.
            val = val + (signed ? "True," : "False,");
            val = val + CCCTKOperations.EscapeProfileField(responseCertificate) + ",";
            val = val + CCCTKOperations.EscapeProfileField(algorithm) + ",";
            val = val + CCCTKOperations.EscapeProfileField(digest) + ",";
            val = val + CCCTKOperations.EscapeProfileField(sign);
            _dialogBox.DialogResult = true;
            _dialogBox.Close();

        }

        /// <summary>
        /// Lets the user pick a .pem file and stores its whole text as the request certificate. A
        /// file that starts with the PEM header is also parsed so that its issuer, validity dates
        /// and chain-check result can be shown. Any other file is stored as-is, and the display
        /// labels keep their previous text. Canceling the file dialog changes nothing.
        /// </summary>
        private void OnCertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = ".pem";
                openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
                bool? browseCert = openFileDialog.ShowDialog();
                string subjectValue = String.Empty;
                string issuer = String.Empty;
                string validFrom = String.Empty;
                string validTill = String.Empty;
                string thumbPrint = String.Empty;
                string status = String.Empty;
                string file = String.Empty;
                if (browseCert == true)
                {
                    string filename = openFileDialog.FileName;
                    // The text is read first to test for the header and to keep the PEM content;
                    // the same file is read again as bytes below for parsing.
                    string Text = File.ReadAllText(filename);
                    if (Text.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        FileStream fs;
                        fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        int bufflength = (int)fs.Length;
                        byte[] buff = new byte[bufflength];
                        bufflength = fs.Read(buff, 0, bufflength);
                        fs.Close();
                        X509Certificate2 certificate2 = new X509Certificate2();
                        // Import takes the raw PEM bytes; a malformed body throws and goes to the
                        // catch below before certificate is assigned, so the stored certificate
                        // stays unchanged.
                        certificate2.Import(buff);
                        subjectValue = certificate2.Subject;
                        issuer = certificate2.Issuer;
                        // Dates are formatted with the current culture.
                        validFrom = certificate2.NotBefore.ToString();
                        validTill = certificate2.NotAfter.ToString();
                        thumbPrint = certificate2.Thumbprint;
                        // Verify checks the certificate chain against the machine's certificate
                        // stores, so the Passed or Failed result can differ from one machine to
                        // another.
                        if (certificate2.Verify())
                        {
                            status = App.rm.GetString("L_Passed");
                        }
                        else
                        {
                            status = App.rm.GetString("L_Failed");
                        }
                        file = Text;
                        certificate = file;
                        CertificateValidationValue.Text = status;
                        IssuerValue.Text = issuer;
                        ValidfromValue.Text = validFrom;
                        ValidtillValue.Text = validTill;
                    }
                    else
                    {
                        file = Text;
                        certificate = file;
                    }
                }
            }
            catch (Exception)
            {
                string strErrorMessage = "L_CertificateError";
                App.Instance.ShowWindowAlert(strErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error, 0);
            }
        }

        /// <summary>
        /// Mirrors OnCertClick, but stores the text into responseCertificate and fills the
        /// response-side labels.
        /// </summary>
        private void OnResponseCertCLick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = ".pem";
                openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
                bool? browseCert = openFileDialog.ShowDialog();
                string file = String.Empty;
                string subjectValue = String.Empty;
                string issuer = String.Empty;
                string validFrom = String.Empty;
                string validTill = String.Empty;
                string thumbPrint = String.Empty;
                string status = String.Empty;
                if (browseCert == true)
                {
                    string filename = openFileDialog.FileName;
                    string Text = File.ReadAllText(filename);
                    if (Text.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        FileStream fs;
                        fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        int bufflength = (int)fs.Length;
                        byte[] buff = new byte[bufflength];
                        bufflength = fs.Read(buff, 0, bufflength);
                        fs.Close();
                        X509Certificate2 certificate2 = new X509Certificate2();
                        certificate2.Import(buff);
                        subjectValue = certificate2.Subject;
                        issuer = certificate2.Issuer;
                        validFrom = certificate2.NotBefore.ToString();
                        validTill = certificate2.NotAfter.ToString();
                        thumbPrint = certificate2.Thumbprint;
                        if (certificate2.Verify())
                        {
                            status = App.rm.GetString("L_Passed");
                        }
                        else
                        {
                            status = App.rm.GetString("L_Failed");
                        }
                        file = Text;
                        responseCertificate = file;
                        ResponseCertificateValidationValue.Text = status;
                        ReponseIssuerValue.Text = issuer;
                        ResponseValidfromValue.Text = validFrom;
                        ResponseValidtillValue.Text = validTill;
                    }
                    else
                    {
                        file = Text;
                        responseCertificate = file;
                    }
                }
               
            }
            catch (Exception)
            {
                string strErrorMessage = "L_CertificateError";
                App.Instance.ShowWindowAlert(strErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error, 0);
            }
        }


        /// <summary>
        /// The null check keeps the raise from throwing when no listener is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Invoke the event if the event is not null
            if (PropertyChanged != null)
            {
                // invoke the event
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs on load, once uiSaveButton and uiCancelButton exist, and hands both buttons to
        /// DynamicButtonSizeChange.
        /// </summary>
        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            new DynamicButtonSizeChange(ref this.uiSaveButton, ref this.uiCancelButton);
        }
        /// <summary>
        /// Builds only the visual tree: _dialogBox and the profile fields stay unset, while the
        /// Save and Cancel handlers depend on _dialogBox.
        /// </summary>
        public CloudAppProfile()
        {
            InitializeComponent();
        }


        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            CloudAppProfile timePicker = new CloudAppProfile();
        }

        private void URLType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }


    }
}
