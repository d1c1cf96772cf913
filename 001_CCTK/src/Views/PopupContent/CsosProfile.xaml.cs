/*
 * Edits one CSOS profile inside a dialog. The constructor picks a stored comma-separated profile
 * string by view mode, splits it into 21 fields and pushes them into the form. The Save handler
 * escapes the form's current values, joins them into val in the same order, and closes the dialog
 * with a true result. Ten properties read and write named controls directly, so they always hold
 * what the user typed; the rest sit on private fields, which the four certificate buttons fill
 * with the full text of a chosen .pem file. The stored string carries no field names, only order,
 * so load and save positions must match.
 */
using ControlLibrary.Controls.Dialog;
using CCTK.DataClasses;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using CCTK.Properties;
using System.Windows.Threading;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Text;
using System.Security;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for CsosProfile.xaml
    /// </summary>
    public partial class CsosProfile : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Localized marker for an unset profile. A stored profile string equal to this text is
        /// treated like an empty one and clears every field.
        /// </summary>
        string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        /// <summary>
        /// Raised through OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        string _clientID = string.Empty;
        string _clientSecret = string.Empty;
        string _oauthgrant = string.Empty;
        string _urlType = string.Empty;
        string _oauthurlType = string.Empty;
        string _oauthurl = string.Empty;
        string _oauthcertificate = string.Empty;
        string _oauthurlFormat = string.Empty;
        string _oauthresponseURL = string.Empty;
        string _oauthresponseCertificate = string.Empty;
        string _urlVal = string.Empty;
        string _urlCert = string.Empty;
        string _urlFormat = string.Empty;
        string _responseURL = string.Empty;
        string _responseUrlCert = string.Empty;
        string _algorithmVal = string.Empty;
        string _digestVal = string.Empty;
        string _signValueVal = string.Empty;
        string _val = string.Empty;
        /// <summary>
        /// _oauthSigned backs oauthSigned. The OAuth-enabled state lives in the OauthEnabled check
        /// box itself, not in a field.
        /// </summary>
        bool _oauthenabled, _oauthSigned;
        /// <summary>
        /// Reads the check box directly, so an indeterminate (null) IsChecked reads as false. The
        /// setter writes the box only when the value differs.
        /// </summary>
        public bool oauthenabled
        {
            get => OauthEnabled.IsChecked == true;
            set
            {
                if (OauthEnabled.IsChecked != value)
                {
                    OauthEnabled.IsChecked = value;
                }
            }
        }
        /// <summary>
        /// Backed by ClientID.Text, position 1 of the profile string. The getter returns whatever
        /// is typed at that moment, so Save picks up edits without any binding or change
        /// notification.
        /// </summary>
        public string clientID
        {
            get => ClientID.Text;
            set
            {
                if (ClientID.Text != value)
                {
                    ClientID.Text = value;
                }
            }
        }
        /// <summary>
        /// Kept on the control's Password property rather than in a field. It goes into the profile
        /// string at position 2 after escaping, with no further encoding.
        /// </summary>
        public string clientSecret
        {
            get => ClientSecret.Password;
            set
            {
                if (ClientSecret.Password != value)
                {
                    ClientSecret.Password = value;
                }
            }
        }
        /// <summary>
        /// Position 3 of the profile string; backed by OauthGrant.Text.
        /// </summary>
        public string oauthgrant
        {
            get => OauthGrant.Text;
            set
            {
                if (OauthGrant.Text != value)
                {
                    OauthGrant.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 4; backed by OAuthURLType.Text.
        /// </summary>
        public string oauthurlType
        {
            get => OAuthURLType.Text;
            set
            {
                if (OAuthURLType.Text != value)
                {
                    OAuthURLType.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 5; backed by OAuthURL.Text.
        /// </summary>
        public string oauthurl
        {
            get => OAuthURL.Text;
            set
            {
                if (OAuthURL.Text != value)
                {
                    OAuthURL.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 6. Holds the full text of the OAuth certificate file, set from the loaded
        /// profile or by OnOAuthCertificateClick; no control holds it.
        /// </summary>
        public string oauthcertificate
        {
            get => _oauthcertificate;
            set
            {
                if (_oauthcertificate != value)
                {
                    _oauthcertificate = value;
                }
            }
        }
        /// <summary>
        /// Position 7; backed by OAuthURLFormat.Text.
        /// </summary>
        public string oauthurlformat
        {
            get => OAuthURLFormat.Text;
            set
            {
                if (OAuthURLFormat.Text != value)
                {
                    OAuthURLFormat.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 8. Field-backed, and the setter raises no PropertyChanged, so anything bound to
        /// it sees only the value present when DataContext is set.
        /// </summary>
        public string oauthresponseURL
        {
            get => _oauthresponseURL;
            set
            {
                if (_oauthresponseURL != value)
                {
                    _oauthresponseURL = value;
                }
            }
        }
        /// <summary>
        /// Backs signed, the flag at position 16.
        /// </summary>
        private bool _signed;
        /// <summary>
        /// Bound two-way to the OAuth Signed check box. The setter raises no PropertyChanged, so
        /// the box sees only the value present when the DataContext is set.
        /// </summary>
        public bool oauthSigned
        {
            get => _oauthSigned;
            set
            {
                if (_oauthSigned != value)
                {
                    _oauthSigned = value;
                }
            }
        }
        /// <summary>
        /// Position 10. Full text of the OAuth response certificate file, filled by
        /// OnOAuthResponseCertificateClick or from the loaded profile.
        /// </summary>
        public string oauthresponseCertificate
        {
            get => _oauthresponseCertificate;
            set
            {
                if (_oauthresponseCertificate != value)
                {
                    _oauthresponseCertificate = value;
                }
            }
        }
        /// <summary>
        /// Position 11; backed by URLType.Text.
        /// </summary>
        public string urlType
        {
            get => URLType.Text;
            set
            {
                if (URLType.Text != value)
                {
                    URLType.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 12; backed by URL.Text.
        /// </summary>
        public string urlVal
        {
            get => URL.Text;
            set
            {
                if (URL.Text != value)
                {
                    URL.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 13. Full text of the certificate file picked through OnCertClick, stored in the
        /// field _urlCert.
        /// </summary>
        public string certificate
        {
            get => _urlCert;
            set
            {
                if (_urlCert != value)
                {
                    _urlCert = value;
                }
            }
        }
        /// <summary>
        /// Position 14; backed by URLFormat.Text.
        /// </summary>
        public string urlFormat
        {
            get => URLFormat.Text;
            set
            {
                if (URLFormat.Text != value)
                {
                    URLFormat.Text = value;
                }
            }
        }
        /// <summary>
        /// Position 15. Field-backed with no change notification, like the other field-backed
        /// properties.
        /// </summary>
        public string responseURL
        {
            get => _responseURL;
            set
            {
                if (_responseURL != value)
                {
                    _responseURL = value;
                }
            }
        }
        /// <summary>
        /// Flag at position 16; Save writes it as the literal "True" or "False".
        /// </summary>
        public bool signed
        {
            get => _signed;
            set
            {
                if (_signed != value)
                {
                    _signed = value;
                }
            }
        }
        /// <summary>
        /// Position 17. Filled with the full file text by OnResponseCertCLick or from the loaded
        /// profile.
        /// </summary>
        public string responseCertificate
        {
            get => _responseUrlCert;
            set
            {
                if (_responseUrlCert != value)
                {
                    _responseUrlCert = value;
                }
            }
        }
        /// <summary>
        /// Position 18. In this class only the constructor writes it, so Save writes back whatever
        /// was loaded.
        /// </summary>
        public string algorithm
        {
            get => _algorithmVal;
            set
            {
                if (_algorithmVal != value)
                {
                    _algorithmVal = value;
                }
            }
        }
        /// <summary>
        /// Position 19; written only by the constructor, like algorithm.
        /// </summary>
        public string digest
        {
            get => _digestVal;
            set
            {
                if (_digestVal != value)
                {
                    _digestVal = value;
                }
            }
        }
        /// <summary>
        /// Position 20, the last field; Save appends it with no trailing comma.
        /// </summary>
        public string sign
        {
            get => _signValueVal;
            set
            {
                if (_signValueVal != value)
                {
                    _signValueVal = value;
                }
            }
        }
        /// <summary>
        /// Receives the composed profile string in OnSaveCLick. Nothing in this class reads it back
        /// into the form.
        /// </summary>
        public string val
        {
            get => _val;
            set
            {
                if (_val != value)
                {
                    _val = value;
                }
            }
        }
        /// <summary>
        /// Host dialog from the main constructor. Its MainContent becomes this control, and its
        /// DialogResult tells Save apart from Cancel.
        /// </summary>
        DialogBox _dialogBox;
        /// <summary>
        /// Loads the profile for ViewMode into the form. When csosPro is null, everything is
        /// skipped, including InitializeComponent and the dialog wiring. Otherwise csosPro is only
        /// null-checked and never read.
        /// </summary>
        public CsosProfile(DialogBox dialogBox, Option csosPro, Torritix.CCTK.BusinessLogic.SelectFileViewModes ViewMode)
        {
            if(csosPro != null)
            {
                // InitializeComponent must run before the property assignments below, because most
                // of them write named controls.
                InitializeComponent();
                _dialogBox = dialogBox;
                // Places this control as the dialog's content; Save and Cancel later close that
                // same dialog.
                _dialogBox.MainContent = this;
                // A view mode other than the four tested below leaves values empty, which takes
                // the clearing branch.
                string values = string.Empty;
                // Placeholder only; it is replaced by the split result before any element is read.
                string[] x = new string[20];
                if (ViewMode == Torritix.CCTK.BusinessLogic.SelectFileViewModes.HOST)
                {
                    values = Torritix.CCTK.BusinessLogic.CCCTKOperations.HostCSOSProfileVal;
                }
                else if (ViewMode == Torritix.CCTK.BusinessLogic.SelectFileViewModes.GENERIC)
                {
                    values = Torritix.CCTK.BusinessLogic.CCCTKOperations.GenericCSOSProfileVal;
                }
                else if (ViewMode == Torritix.CCTK.BusinessLogic.SelectFileViewModes.SAVED)
                {
                    values = Torritix.CCTK.BusinessLogic.CCCTKOperations.SavedCSOSProfileVal;
                }
                else if (ViewMode == Torritix.CCTK.BusinessLogic.SelectFileViewModes.RECOMMENDED)
                {
                    values = Torritix.CCTK.BusinessLogic.CCCTKOperations.RecommendedCSOSProfileVal;
                }
                // Example: values equal to the localized not-specified text, or "", sets every
                // text field to empty and all three flags to false.
                if (values == __notSpecified || values == "")
                {
                    oauthenabled = false;
                    clientID = string.Empty;
                    clientSecret = string.Empty;
                    oauthgrant = string.Empty;
                    oauthurlType = string.Empty;
                    oauthurl = string.Empty;
                    oauthcertificate = string.Empty;
                    oauthurlformat = string.Empty;
                    oauthresponseURL = string.Empty;
                    oauthSigned = false;
                    oauthresponseCertificate = string.Empty;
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
                    // SplitProfileFields reverses the escaping that Save applies. Indices 0 to 20
                    // are read, so the result must hold at least 21 entries, or an
                    // IndexOutOfRangeException escapes the constructor.
                    x = Torritix.CCTK.BusinessLogic.CCCTKOperations.SplitProfileFields(values);
                    // Exact, case-sensitive match: "True" gives true, but "true" or "TRUE" gives
                    // false. This assignment writes the check box itself.
                    oauthenabled = x[0] == "True" ? true : false;
                    clientID = x[1];
                    clientSecret = x[2];
                    oauthgrant = x[3];
                    oauthurlType = x[4];
                    oauthurl = x[5];
                    oauthcertificate = x[6];
                    oauthurlformat = x[7];
                    oauthresponseURL = x[8];
                    // Same exact "True" match, for the OAuth signed flag at position 9.
                    oauthSigned = x[9] == "True" ? true : false;
                    oauthresponseCertificate = x[10];
                    urlType = x[11];
                    urlVal = x[12];
                    certificate = x[13];
                    urlFormat = x[14];
                    responseURL = x[15];
                    signed = x[16] == "True" ? true : false;
                    responseCertificate = x[17];
                    algorithm = x[18];
                    digest = x[19];
                    sign = x[20];
                }
                // Set after every field is filled. The field-backed properties never raise
                // PropertyChanged, so bindings resolved after this point are the only way they
                // show the loaded values.
                this.DataContext = this;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes with DialogResult false without composing val. Text already typed into the
        /// controls is not reverted.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        /// <summary>
        /// Rebuilds val from the current form in the fixed 21-field order the constructor splits.
        /// Flags are written as bare True or False, and every string goes through
        /// EscapeProfileField so a comma inside a value does not become a separator. Example: OAuth
        /// off, client ID "abc", everything else empty and both other flags false gives
        /// "False,abc,,,,,,,,False,,,,,,,False,,,,", assuming escaping leaves "abc" and ""
        /// unchanged.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {
            val = (oauthenabled == true) ? "True," : "False,";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(clientID) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(clientSecret) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthgrant) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthurlType) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthurl) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthcertificate) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthurlformat) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthresponseURL) + ",";
            val = val + (oauthSigned == true ? "True," : "False,");
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(oauthresponseCertificate) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(urlType) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(urlVal) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(certificate) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(urlFormat) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(responseURL) + ",";
            val = val + (signed == true ? "True," : "False,");
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(responseCertificate) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(algorithm) + ",";
            val = val + Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(digest) + ",";
            // The last field has no trailing comma, and each field is escaped, so the split on
            // load yields exactly 21 entries.
            val += Torritix.CCTK.BusinessLogic.CCCTKOperations.EscapeProfileField(sign);
            // DialogResult is set before Close so the dialog ends with a true result once val
            // holds the new string.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }
        /// <summary>
        /// Lets the user pick a .pem file for the request certificate. If the picker is cancelled,
        /// nothing changes. A file that starts with the PEM certificate header is also imported to
        /// fill the validation, issuer and validity labels. Any exception from reading or importing
        /// shows the L_CertificateError alert.
        /// </summary>
        private void OnCertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".pem";
                ofd.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = ofd.ShowDialog();
                string subject = string.Empty;
                string issuer = string.Empty;
                String validFromVal = string.Empty;
                String validToVal = string.Empty;
                String thubmPrintVal = string.Empty;
                String certificateVal = string.Empty;
                String boolVal = string.Empty;
                if (result == true)
                {

                    String filePath = ofd.FileName;
                    string certificateString = System.IO.File.ReadAllText(filePath);
                    // Exact, case-sensitive prefix test. A file with leading blank lines or spaces
                    // goes to the else branch and is stored without being parsed.
                    if (certificateString.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        // The file is opened a second time to get raw bytes for Import; the text
                        // read above is what gets stored.
                        using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            // The buffer is sized from the stream length and passed whole to
                            // Import.
                            int len = (int)fs.Length;
                            byte[] cert = new byte[len];
                            len = fs.Read(cert, 0, len);
                            fs.Close();
                            X509Certificate2 cert2 = new X509Certificate2();
                            // Import parses the bytes into this certificate object. Bytes it
                            // cannot parse throw a CryptographicException, which the catch below
                            // turns into the alert.
                            cert2.Import(cert);
                            subject = cert2.Subject;
                            issuer = cert2.Issuer;
                            // NotBefore and NotAfter are local times, formatted with the current
                            // culture.
                            validFromVal = cert2.NotBefore.ToString();
                            validToVal = cert2.NotAfter.ToString();
                            thubmPrintVal = cert2.Thumbprint;
                            // Verify builds a chain under the basic validation policy, including
                            // revocation checks, so the result depends on the machine's trust
                            // stores and network access.
                            if (cert2.Verify())
                            {
                                boolVal = App.rm.GetString("L_Passed");
                            }
                            else
                            {
                                boolVal = App.rm.GetString("L_Failed");
                            }
                        }
                        // Reached only after a successful import, so a PEM-headed file that fails
                        // to parse leaves the previous certificate and labels in place.
                        certificate = certificateString;
                        CertificateValidationValue.Text = boolVal;
                        IssuerValue.Text = issuer;
                        ValidfromValue.Text = validFromVal;
                        ValidtillValue.Text = validToVal;
                    }
                    else
                    {
                        // Non-PEM content is kept as-is, and the four labels keep whatever they
                        // last showed.
                        certificate = certificateString;
                    }
                }
            }
            catch (Exception)
            {
                // All four certificate handlers pass this same L_CertificateError value.
                string __certificateErrorPreffix = "L_CertificateError";
                App.Instance.ShowWindowAlert(__certificateErrorPreffix, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as OnCertClick for the response certificate, with the branches in reverse
        /// order; it fills responseCertificate and the Response labels.
        /// </summary>
        private void OnResponseCertCLick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".pem";
                ofd.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = ofd.ShowDialog();
                string subject = string.Empty;
                string issuer = string.Empty, validFromVal = string.Empty, validToVal = string.Empty,
                    thubmPrintVal = string.Empty, certificateVal = string.Empty, boolVal = string.Empty;
                if (result == true)
                {

                    String filePath = ofd.FileName;
                    string certificateString = System.IO.File.ReadAllText(filePath);
                    // Negated test, so the non-PEM case comes first here.
                    if (!certificateString.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        certificateVal = certificateString;
                        responseCertificate = certificateVal;
                    }
                    else
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            int len = (int)fs.Length;
                            byte[] cert = new byte[len];
                            len = fs.Read(cert, 0, len);
                            fs.Close();
                            X509Certificate2 cert2 = new X509Certificate2();
                            cert2.Import(cert);
                            subject = cert2.Subject;
                            issuer = cert2.Issuer;
                            validFromVal = cert2.NotBefore.ToString();
                            validToVal = cert2.NotAfter.ToString();
                            thubmPrintVal = cert2.Thumbprint;
                            if (cert2.Verify())
                            {
                                boolVal = App.rm.GetString("L_Passed");
                            }
                            else
                            {
                                boolVal = App.rm.GetString("L_Failed");
                            }
                        }
                        // Set only after the import succeeds, as in the other handlers.
                        certificateVal = certificateString;
                        responseCertificate = certificateVal;
                        ResponseCertificateValidationValue.Text = boolVal;
                        ResponseIssuerValue.Text = issuer;
                        ResponseValidfromValue.Text = validFromVal;
                        ResponseValidtillValue.Text = validToVal;
                    }
                }
            }
            catch (Exception)
            {
                string __certificateErrorPreffix = "L_CertificateError";
                App.Instance.ShowWindowAlert(__certificateErrorPreffix, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same flow for the OAuth certificate; it writes oauthcertificate and the OAuth labels.
        /// </summary>
        private void OnOAuthCertificateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".pem";
                ofd.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = ofd.ShowDialog();
                string subject = string.Empty;
                string issuer = string.Empty, validFromVal = string.Empty, validToVal = string.Empty,
                    thubmPrintVal = string.Empty, certificateVal = string.Empty, boolVal = string.Empty;
                if (result == true)
                {

                    String filePath = ofd.FileName;
                    string certificateString = System.IO.File.ReadAllText(filePath);
                    if (certificateString.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            int len = (int)fs.Length;
                            byte[] cert = new byte[len];
                            len = fs.Read(cert, 0, len);
                            fs.Close();
                            X509Certificate2 cert2 = new X509Certificate2();
                            cert2.Import(cert);
                            subject = cert2.Subject;
                            issuer = cert2.Issuer;
                            validFromVal = cert2.NotBefore.ToString();
                            validToVal = cert2.NotAfter.ToString();
                            thubmPrintVal = cert2.Thumbprint;
                            if (cert2.Verify())
                            {
                                boolVal = App.rm.GetString("L_Passed");
                            }
                            else
                            {
                                boolVal = App.rm.GetString("L_Failed");
                            }
                        }
                        certificateVal = certificateString;
                        oauthcertificate = certificateVal;
                        OAuthCertificateValidationValue.Text = boolVal;
                        OAuthIssuerValue.Text = issuer;
                        OAuthValidfromValue.Text = validFromVal;
                        OAuthValidtillValue.Text = validToVal;
                    }
                    else
                    {
                        certificateVal = certificateString;
                        oauthcertificate = certificateVal;
                    }
                }
            }
            catch (Exception)
            {
                string __certificateErrorPreffix = "L_CertificateError";
                App.Instance.ShowWindowAlert(__certificateErrorPreffix, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
       
        /// <summary>
        /// Same flow for the OAuth response certificate, with the non-PEM branch first; it writes
        /// oauthresponseCertificate and the OAuthResponse labels.
        /// </summary>
        private void OnOAuthResponseCertificateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".pem";
                ofd.Filter = "Certificate Files (*.pem)|*.pem";
                bool? result = ofd.ShowDialog();
                string subject = string.Empty;
                string issuer = string.Empty, validFromVal = string.Empty, validToVal = string.Empty,
                    thubmPrintVal = string.Empty, certificateVal = string.Empty, boolVal = string.Empty;
                if (result == true)
                {

                    String filePath = ofd.FileName;
                    string certificateString = System.IO.File.ReadAllText(filePath);
                    if (!certificateString.StartsWith("-----BEGIN CERTIFICATE-----"))
                    {
                        certificateVal = certificateString;
                        oauthresponseCertificate = certificateVal;
                    }
                    else
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            int len = (int)fs.Length;
                            byte[] cert = new byte[len];
                            len = fs.Read(cert, 0, len);
                            fs.Close();
                            X509Certificate2 cert2 = new X509Certificate2();
                            cert2.Import(cert);
                            subject = cert2.Subject;
                            issuer = cert2.Issuer;
                            validFromVal = cert2.NotBefore.ToString();
                            validToVal = cert2.NotAfter.ToString();
                            thubmPrintVal = cert2.Thumbprint;
                            if (cert2.Verify())
                            {
                                boolVal = App.rm.GetString("L_Passed");
                            }
                            else
                            {
                                boolVal = App.rm.GetString("L_Failed");
                            }
                        }
                        certificateVal = certificateString;
                        oauthresponseCertificate = certificateVal;
                        OAuthResponseCertificateValidationValue.Text = boolVal;
                        OAuthResponseIssuerValue.Text = issuer;
                        OAuthResponseValidfromValue.Text = validFromVal;
                        OAuthResponseValidtillValue.Text = validToVal;
                    }
                }
            }
            catch (Exception)
            {
                string __certificateErrorPreffix = "L_CertificateError";
                App.Instance.ShowWindowAlert(__certificateErrorPreffix, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for propertyName only when at least one handler is attached; the
        /// null check avoids a NullReferenceException when none is.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Runs when the control loads and passes the Save and Cancel buttons by reference to
        /// DynamicButtonSizeChange. The created object is not kept.
        /// </summary>
        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            new UtilityClasses.DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }
        /// <summary>
        /// Builds the visual tree only. _dialogBox and DataContext stay unset and no profile is
        /// loaded, so the field-backed properties keep their empty defaults.
        /// </summary>
        public CsosProfile()
        {
            InitializeComponent();
        }
        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            CsosProfile _this = new CsosProfile();
        }
        /// <summary>
        /// Selection changes trigger no work here; Save reads the chosen URL type through urlType
        /// when it composes the profile.
        /// </summary>
        private void URLType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
