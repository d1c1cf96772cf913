/*
 * Lets the user pick a PEM certificate file, shows its issuer, validity dates and chain-check
 * result, and on OK copies the chosen key type, operation and certificate details into an ABI_Keys
 * object exposed as val. The constructor puts this control inside the DialogBox and stores the key
 * index. SelectCert fills the certificate fields when a file is imported, and uiOkButton_Click
 * later reads those fields and the radio buttons into val. The two key-type click handlers keep
 * the Add and Delete choices consistent with the chosen key type. The outcome reaches the dialog
 * as DialogResult: true only when every required value is set, false on cancel.
 */
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CCTK.DataClasses;
using Microsoft.VisualBasic;
using Torritix.Clarity.Controls;

namespace CCTK.Views.PopupContent
{
    public partial class AddCertificate : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Owning dialog, closed by the OK and Cancel handlers after they set its DialogResult.
        /// </summary>
        private DialogBox _dialogBox;
#pragma warning disable 414
        private static bool _showPlainTextSetup;
#pragma warning restore 414

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These strings start empty rather than null because uiOkButton_Click treats an empty
        /// value as "not chosen", so these defaults make a missing selection or certificate fail
        /// validation.
        /// </summary>
        private string _keyType = string.Empty;
        private string _provOperation = string.Empty;
        private string _certificate = string.Empty;
        private string _issuerName = string.Empty;
        private string _validFrom = string.Empty;
        private string _validTill = string.Empty;
        private string _thumbprint = string.Empty;
        private bool _isPrivateKeyPresent = false;
        /// <summary>
        /// Result object, filled in place by uiOkButton_Click, so anyone holding it sees the
        /// entered values once the dialog returns true.
        /// </summary>
        private ABI_Keys _val = new ABI_Keys();
        private int _provkeynum = 0;
        private int _commkeynum = 0;
        /// <summary>
        /// Zero-based position passed to the constructor; written to val.index as a one-based
        /// number.
        /// </summary>
        private int keyindex = 0;

        // Define properties to hold value


        public string keyType {
            // Setters assign only when the value differs and raise no PropertyChanged, so bindings
            // are not told of changes.
            get { return _keyType; }
            set { if (_keyType != value) { _keyType = value; } }
        }
        public string provOperation {
            get { return _provOperation; }
            set { if (_provOperation != value) { _provOperation = value; } }
        }
        public string certificate {
            get { return _certificate; }
            set { if (_certificate != value) { _certificate = value; } }
        }
        public string thumbprint {
            get { return _thumbprint; }
            set { if (_thumbprint != value) { _thumbprint = value; } }
        }
        public string issuerName {
            get { return _issuerName; }
            set { if (_issuerName != value) { _issuerName = value; } }
        }
        public string validFrom {
            get { return _validFrom; }
            set { if (_validFrom != value) { _validFrom = value; } }
        }
        public string validTill {
            get { return _validTill; }
            set { if (_validTill != value) { _validTill = value; } }
        }

        public bool isPrivateKeyPresent {
            get { return _isPrivateKeyPresent; }
            set { if (_isPrivateKeyPresent != value) { _isPrivateKeyPresent = value; } }
        }


        public ABI_Keys val {
            get { return _val; }
            set { if (_val != value) { _val = value; } }
        }
        public int provkeynum {
            get { return _provkeynum; }
            set { if (_provkeynum != value) { _provkeynum = value; } }
        }
        public int commkeynum {
            get { return _commkeynum; }
            set { if (_commkeynum != value) { _commkeynum = value; } }
        }
        public AddCertificate(DialogBox dialogBox,int ProvKeyNum, int CommKeyNum, int KeyIndex)
        {
            InitializeComponent();
            
            _dialogBox = dialogBox;
            // Makes this control the body that the dialog displays.
            _dialogBox.MainContent = this;

            uiOkButton.Click += uiOkButton_Click;
            provkeynum = ProvKeyNum;
            commkeynum = CommKeyNum;
            keyindex = KeyIndex;
        }

        private void SelectCert(object sender, System.Windows.RoutedEventArgs e)
        {
            try { 
            string UEFIVarible = string.Empty;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog()
            {
                DefaultExt = ".pem",
                Filter = "Certificate Files (*.pem)|*.pem"
            };


             // Separate tooltips are needed because toolTip goes on the status icon and toolTip1
             // on the validation label.
             ToolTip toolTip = new Torritix_ToolTip();
             ToolTip toolTip1 = new Torritix_ToolTip();
             // Fetch path of certificate from user
             Nullable<bool> result = dlg.ShowDialog();
            // ShowDialog returns false or null when the user cancels, and then nothing on the form
            // changes.
            if (result == true)
            {

            // Read the contents of .pem file
            string filename = dlg.FileName;
                // The whole file is read as text, and the header check below needs it to begin
                // exactly with the BEGIN CERTIFICATE line, so any text before that line sends it
                // to the error branch.
                string cert = System.IO.File.ReadAllText(filename);

            // If file contents start from '-----BEGIN CERTIFICATE-----‘ , then only perform certificate validation
            if(cert.StartsWith("-----BEGIN CERTIFICATE-----"))
            {
                int certlen = cert.Length;


                    // Convert .pem content to X509Certificate
                    X509Certificate2 ProvKeyCert = ConvertPemtoDer(cert, certlen);

                     // These properties are read from whatever ConvertPemtoDer returned; if a read
                     // throws, the outer catch shows the error alert while the icon and path keep
                     // their previous state.
                     issuerName = ProvKeyCert.Issuer.ToString();
                     validFrom = ProvKeyCert.NotBefore.ToString();
                     validTill = ProvKeyCert.NotAfter.ToString();
                        thumbprint = ProvKeyCert.Thumbprint.ToString();
                        // Stored only once parsing has succeeded, so a file that fails to parse
                        // keeps the previous certificate with its details and path.
                        certificate = cert;

                        // NotAfter is in local time, so it is compared with local now; for
                        // example, a certificate that expired yesterday gives a negative result
                        // and the warning shows. Only the end date is checked, so a certificate
                        // that is not valid yet shows no warning.
                        DateTime currentDateTime = DateTime.Now;

                        if (DateTime.Compare(ProvKeyCert.NotAfter, currentDateTime) < 0)
                        {
                        // Show warning icon because certificate has expired
                          ValidityWarning.Visibility = Visibility.Visible;
                        }
                        else
                        {
                         ValidityWarning.Visibility = Visibility.Hidden;
                        }
                        // Verify certificate for valid certificate chain, not revoked, vaild time associations for certificate.
                     bool status = ProvKeyCert.Verify();
                    
                        
                        // Verify builds the certificate chain under the base policy, and its bool
                        // picks the localized Passed or Failed label.
                        if (status) UEFIVarible = App.rm.GetString("L_Passed");
                        else UEFIVarible = App.rm.GetString("L_Failed");

                        // Fetch and Display the results of certificate verification. “Passed” or “Failed”.
                        CertificateValidationValue.Text = UEFIVarible;
                        if (status)
                        {
                         toolTip1.Content = App.rm.GetString("L_CertValPass");
                        }
                        else toolTip1.Content = App.rm.GetString("L_CertValFail");
                         CertificateValidationValue.ToolTip = toolTip1;

                        // Display Issuer, validFrom and validTill on GUI
                        IssuerValue.Text = issuerName;
                        ValidfromValue.Text = validFrom;
                        ValidtillValue.Text = validTill;
                    
                        // The success icon and file path are set only on this branch, after every
                        // field above has been filled.
                        uiCertImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                        toolTip.Content = App.rm.GetString("L_SuccessfulImportCert");
                        uiCertImage.ToolTip = toolTip;
                        CertPath.Text = filename;


                }
            else
            {
                  // The alert receives the resource key name; the previously imported certificate
                  // values stay in place.
                  string strMsg = "L_CertificateError";
                     App.Instance.ShowWindowAlert(strMsg, MessageBoxButton.OK, MessageBoxImage.Error, 0);
                        uiCertImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                        toolTip.Content = App.rm.GetString("L_UnsuccessfulImportCert");
                        uiCertImage.ToolTip = toolTip;

                }
            }
            }
            catch (Exception)
            {
                  // Covers failures while reading the file, parsing it, reading its properties or
                  // verifying it; only the alert is shown.
                  string strMsg = "L_CertificateError";
                     App.Instance.ShowWindowAlert(strMsg, MessageBoxButton.OK, MessageBoxImage.Error, 0);
                  
            }
    }

        private void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            // Read the selected key type and provisioning operation.
            string errorMessage = string.Empty;
            bool hasError = false;
            ToolTip toolTip = new Torritix_ToolTip();

            // If neither radio button is checked, keyType keeps its earlier value, which starts
            // empty and so fails the check below.
            if (ProvKey.IsChecked == true) { keyType = "Provisioning"; } else if (CommandKey.IsChecked == true) { keyType = "Command"; }
            if (Add.IsChecked == true) { provOperation = "Add"; } else if(Delete.IsChecked == true) { provOperation = "Delete"; }

            // Set all required parameters to the val structure to be used in command-line execution.

            val.keyType = keyType;
            // val.index is one-based, for example keyindex 2 becomes 3.
            val.index= keyindex + 1;
            val.provOperation = provOperation;
            val.certificate = certificate;
            val.issuerName = issuerName;
            val.validFrom = validFrom;
            val.validTill = validTill;
            // The tooltip carries the full PEM text, not the file path.
            val.certtooltip = certificate;
            val.isPrivateKeySelected = isPrivateKeyPresent;
            // CertPath is filled only after a successful import, so this is the path of the
            // certificate stored in certificate.
            val.certificatepath = CertPath.Text;
            val.thumbprint = thumbprint;

            // Verify if all the select parameters are not empty.
            if (val.keyType == string.Empty)
            {
                // All three checks run and each appends its own line, so the message lists every
                // missing item at once.
                errorMessage = App.rm.GetString("L_NoKeyError") + Environment.NewLine;
                hasError = true;
            }
            if (val.provOperation == string.Empty)
            {
                string plainoperation = App.rm.GetString("L_NoProvOpError") + Environment.NewLine;
                errorMessage += plainoperation;
                hasError = true;
            }
            if (val.certificate == string.Empty)
            {
                string plaincertificate = App.rm.GetString("L_NoCertError") + Environment.NewLine;
                errorMessage += plaincertificate;
                hasError = true;
            }
             // The lists are appended to, not replaced. Provisioning gets only Add, matching
             // ProvKeyClick, which disables Delete; Command gets both.
             if (!hasError)
            {                
                val.keytypes.Add("Provisioning");
                val.keytypes.Add("Command");
                if(val.keyType == "Provisioning")
                {
                    val.provOperations.Add("Add");
                }
                else
                {
                    val.provOperations.Add("Add");
                    val.provOperations.Add("Delete");
                }
            // This is the only place DialogResult becomes true.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
            }
            else
            {
                // The combined message goes to the OK button's tooltip, while the alert shows only
                // the generic input error.
                toolTip.Content = errorMessage;
                uiOkButton.ToolTip = toolTip;
                
                string strMsg = "L_InputError";
                App.Instance.ShowWindowAlert(strMsg, MessageBoxButton.OK, MessageBoxImage.Error, 0);
            }
        }

        /// <summary>
        /// Closes with false; val can still hold values from an earlier rejected OK click, because
        /// val is filled before validation.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        /// <summary>
        /// convert the PEM x509 certificate to der x509 certificate
        /// </summary>
        /// <param name="pemcert"></param>
        /// <param name="certlen"></param>
        /// <returns></returns>
        private X509Certificate2 ConvertPemtoDer(string pemcert, int certlen)
        {
            try
            {
                // ASCII bytes of the whole PEM text, including the header lines, go to the
                // X509Certificate2 constructor, which also accepts Base64 PEM as well as DER.
                X509Certificate2 cert = new X509Certificate2(Encoding.ASCII.GetBytes(pemcert));
                return cert;
            }
            catch (Exception)
            {
                // A parse failure returns an empty certificate instead of throwing, so the
                // caller's property reads decide what happens next.
                X509Certificate2 cert = new X509Certificate2();
                return cert;
            }
        }

        /// <summary>
        /// Choosing a provisioning key forces Add and disables Delete; clearing it re-enables
        /// Delete and unchecks Add.
        /// </summary>
        private void ProvKeyClick(object sender, RoutedEventArgs e)
        {
            if (ProvKey.IsChecked == true)
            {               
            Delete.IsEnabled = false;
            Add.IsChecked = true;
            }
            else
            {
            Delete.IsEnabled = true;
            Add.IsChecked = false;
            }
        }

        /// <summary>
        /// Choosing a command key enables Delete and clears Add so the user picks an operation;
        /// clearing it goes back to forced Add with Delete disabled.
        /// </summary>
        private void CommKeyClick(object sender, RoutedEventArgs e)
        {
            if (CommandKey.IsChecked == true)
            {
                Delete.IsEnabled = true;
                Add.IsChecked = false;
            }
            else
            {
               Delete.IsEnabled = false;
                Add.IsChecked = true;
        }
        }

    }
}
