/*
 * Edits a connection profile inside a host dialog. The constructor chooses a stored comma-joined
 * string according to the view mode, splits it into eight fields and fills the interface, network
 * name, key and signature properties. It also selects the matching entry of the
 * preferred-interface list. Save escapes the fields and rejoins them into val in the same order,
 * then closes with a true result; Cancel closes with false. algorithm, digest, sign and ssidHidden
 * sit in static fields, so every instance reads and writes the same values.
 */
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using CCTK.Views.PopupContent;
using CCTK.UtilityClasses;
using CCTK.DataClasses;
using System.Windows.Interop;
using System.Security.Cryptography;
using Torritix.CCTK.BusinessLogic;
using System.Security.Cryptography.X509Certificates;

namespace CCTK.Views.PopupContent
{
    public partial class ConnectionProfile : UserControl, INotifyPropertyChanged
    {
        private static string _preferredInterface = String.Empty;
        private static string _preSharedKey = String.Empty;

        /// <summary>
        /// Static, so every ConnectionProfile shares these values and an earlier dialog's values
        /// remain until they are overwritten.
        /// </summary>
        private static string _algorithm = String.Empty;
        private static string _digest = String.Empty;
        private static string _sign = String.Empty;
        private static string _autointerface = String.Empty;
        private static bool _ssidHidden = false;

        private string _val = String.Empty;
        /// <summary>
        /// Localized marker for an unset profile; a stored value equal to it, like an empty one,
        /// clears the fields instead of being split.
        /// </summary>
        private string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        public event PropertyChangedEventHandler PropertyChanged;
        private DialogBox _dialogBox;

        /// <summary>
        /// Reads and writes the PreferredInterface control's text; the constructor also sets that
        /// control's SelectedIndex for the three known values.
        /// </summary>
        public string preferredInterface
        {
            get
            {
                return (PreferredInterface.Text);
            }
            set
            {
                if (PreferredInterface.Text != value)
                {
                    PreferredInterface.Text = value;
                }
            }
        }

        public string ssidName
        {
            get
            {
                return (SSIDName.Text);
            }
            set
            {
                if (SSIDName.Text != value)
                {
                    SSIDName.Text = value;
                }
            }
        }

        /// <summary>
        /// Backed by the control's Password value rather than a field, so the key never passes
        /// through a private field here.
        /// </summary>
        public string preSharedKey
        {
            get
            {
                return (PreSharedKey.Password);
            }
            set
            {
                if (PreSharedKey.Password != value)
                {
                    PreSharedKey.Password = value;
                }
            }
        }

        public string algorithm
        {
            get
            {
                return (_algorithm);
            }
            set
            {
                if (_algorithm != value)
                {
                    _algorithm = value;
                }
            }
        }

        public string digest
        {
            get
            {
                return (_digest);
            }
            set
            {
                if (_digest != value)
                {
                    _digest = value;
                }
            }

        }

        public string sign
        {
            get
            {
                return (_sign);
            }
            set
            {
                if (_sign != value)
                {
                    _sign = value;
                }
            }
        }


        /// <summary>
        /// Backed by the AutoPreferedInterface control's text and stored as the seventh field.
        /// </summary>
        public string autointerface
        {
            get
            {
                return (AutoPreferedInterface.Text);
            }
            set
            {
                if (AutoPreferedInterface.Text != value)
                {
                    AutoPreferedInterface.Text = value;
                }
            }
        }

        /// <summary>
        /// Static backing, so the flag carries over between dialog instances.
        /// </summary>
        public bool ssidHidden
        {
            get
            {
                return (_ssidHidden);
            }
            set
            {
                if (_ssidHidden != value)
                {
                    _ssidHidden = value;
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
        /// The control is built only when connPro is non-null; the option's contents are not read,
        /// because the text comes from CCCTKOperations according to ViewMode. A view mode outside
        /// the four leaves the value empty, which clears the fields.
        /// </summary>
        public ConnectionProfile(DialogBox dialogBox, Option connPro, SelectFileViewModes ViewMode)
        {
            if (connPro != null)
            {
                InitializeComponent();
                _dialogBox = dialogBox;
                _dialogBox.MainContent = this;
                var connProfileVal = "";String[] SplitList = new String[7];
                if (ViewMode == SelectFileViewModes.HOST)
                {
                    connProfileVal = CCCTKOperations.HostConnectProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.GENERIC)
                {
                    connProfileVal = CCCTKOperations.GenericConnectProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.SAVED)
                {
                    connProfileVal = CCCTKOperations.SavedConnectProfileVal;
                }
                else if (ViewMode == SelectFileViewModes.RECOMMENDED)
                {
                    connProfileVal = CCCTKOperations.RecommendedConnectProfileVal;
                }
                // An empty or not-specified value clears the seven string fields, while ssidHidden
                // is left at whatever value it already held.
                if ((connProfileVal == __notSpecified) || (connProfileVal == ""))
                {
                    preferredInterface = string.Empty;
                    ssidName = string.Empty;
                    preSharedKey = string.Empty;
                    algorithm = string.Empty;
                    digest = string.Empty;
                    sign = string.Empty;
                    autointerface = string.Empty;
                }
                else if (connProfileVal != __notSpecified)
                {
                    SplitList = CCCTKOperations.SplitProfileFields(connProfileVal);
                    preferredInterface = SplitList[0];
                    // Maps the stored text onto a list position, with Wired at 0, Wi-Fi at 1 and
                    // Auto at 2; any other text leaves the selection unchanged.
                    if (preferredInterface == "Wi-Fi")
                    {
                        PreferredInterface.SelectedIndex = 1;
                    }
                    else if (preferredInterface == "Wired")
                    {
                        PreferredInterface.SelectedIndex = 0;
                    }
                    else if (preferredInterface == "Auto")
                    {
                        PreferredInterface.SelectedIndex = 2;
                    }
                    ssidName = SplitList[1];
                    preSharedKey = SplitList[2];
                    algorithm = SplitList[3];
                    digest = SplitList[4];
                    sign = SplitList[5];
                    autointerface = SplitList[6];
                    // The eighth field must be exactly True, which is what bool text conversion
                    // writes on save.
                    ssidHidden = (SplitList[7] == "True") ? true : false;
                }
                this.DataContext = this;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes with a false result and leaves val as it was.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        /// <summary>
        /// Produces eight fields, the last being ssidHidden appended as the bool's own text True or
        /// False without escaping. Example: Wi-Fi, name Lab, an empty key and other fields, and
        /// hidden false give Wi-Fi,Lab,,,,,,False, provided escaping leaves these values unchanged.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {

            // The field order matches the load split. The key goes out as plain text inside the
            // comma-separated value; each field is escaped, so a comma in it stays in its field.
            val = CCCTKOperations.EscapeProfileField(preferredInterface) + ",";
            val = val + CCCTKOperations.EscapeProfileField(ssidName) + ",";
            val = val + CCCTKOperations.EscapeProfileField(PreSharedKey.Password) + ",";
            val = val + CCCTKOperations.EscapeProfileField(algorithm) + ",";
            val = val + CCCTKOperations.EscapeProfileField(digest) + ",";
            val = val + CCCTKOperations.EscapeProfileField(sign) + ",";
            val = val + CCCTKOperations.EscapeProfileField(autointerface) + ",";
            val = val + ssidHidden;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();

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
        /// Builds only the visual tree; _dialogBox stays unset, while the Save and Cancel handlers
        /// depend on it.
        /// </summary>
        public ConnectionProfile()
        {
            InitializeComponent();
        }


        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            ConnectionProfile timePicker = new ConnectionProfile();
        }


    }
}
