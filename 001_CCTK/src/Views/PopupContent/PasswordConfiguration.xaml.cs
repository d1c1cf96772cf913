/*
 * Edits a password policy held as a comma-separated string: a minimum length followed by four
 * "1"/"0" flags for lower case, upper case, digit and special character. The constructor parses
 * the Option's ValuetoSet into the spinner and the flag properties. Save rebuilds the same format
 * into val and closes the hosting DialogBox with DialogResult true. Cancel closes it with false
 * and leaves val untouched. The flag and length backing fields are static, so their values are
 * shared by every instance and survive between dialogs.
 */
using ControlLibrary.Controls.Dialog;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CCTK.UtilityClasses;

namespace CCTK.Views.PopupContent
{
    public partial class PasswordConfiguration : UserControl, INotifyPropertyChanged
    {
        private DialogBox _dialogBox;

        /// <summary>
        /// Result string built by save; it stays empty until save runs.
        /// </summary>
        private string _val = string.Empty;

        /// <summary>
        /// Localized placeholder text that counts as "no policy", the same as an empty string.
        /// </summary>
        private string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");

        public bool lowerCase
        {
            get => _lowerCase;
            set { if (_lowerCase != value) _lowerCase = value; }
        }

        public bool upperCase
        {
            get => _upperCase;
            set { if (_upperCase != value) _upperCase = value; }
        }

        public bool digit
        {
            get => _digit;
            set { if (_digit != value) _digit = value; }
        }

        public bool splChar
        {
            get => _splChar;
            set { if (_splChar != value) _splChar = value; }
        }

        public string val
        {
            get => _val;
            set { if (_val != value) _val = value; }
        }

        public string minLength
        {
            get => _minlen;
            set { if (_minlen != value) _minlen = value; }
        }

        public PasswordConfiguration(DialogBox dialogBox, DataClasses.Option passwordCfg)
        {
            // With a null option, InitializeComponent is not called and the DialogBox is neither
            // stored nor given this control as content.
            if (passwordCfg != null)
            {
                InitializeComponent();
                _dialogBox = dialogBox;
                _dialogBox.MainContent = this;
                string val = "";
                string[] vals = new string[5];
                val = passwordCfg.ValuetoSet;

                // With no policy, the spinner defaults to 4 and all four flags are cleared.
                if (val == __notSpecified || val == string.Empty)
                {
                    minLenSpinner.Value = 4;
                    lowerCase = false;
                    upperCase = false;
                    digit = false;
                    splChar = false;
                }
                else
                {
                    // The string must have at least five fields, and the first must parse as a
                    // UInt16. For example, "8,1,0,1,0" gives a spinner value of 8, lowerCase true,
                    // upperCase false, digit true and splChar false.
                    vals = val.Split(',');
                    minLenSpinner.Value = System.Convert.ToUInt16(vals[0]);

                    lowerCase = vals[1] == "1";
                    upperCase = vals[2] == "1";
                    digit = vals[3] == "1";
                    splChar = vals[4] == "1";
                }

                DataContext = this;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// Static, so every PasswordConfiguration reads and writes the same values. _minlen changes
        /// only on save, not when the constructor loads a policy.
        /// </summary>
        static bool _lowerCase = false;
        static bool _upperCase = false;
        static bool _digit = false;
        static bool _splChar = false;
        static string _minlen = "4";

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {
            // _minlen must be refreshed from the spinner before minLength is read on the next
            // line.
            _minlen = System.Convert.ToString(minLenSpinner.Value);
            val = minLength;
            // Appends the flags in the same order the constructor parses them. For example, a
            // spinner value of 6 with only lowerCase set gives "6,1,0,0,0".
            val += lowerCase ? ",1" : ",0";
            val += upperCase ? ",1" : ",0";
            val += digit ? ",1" : ",0";
            val += splChar ? ",1" : ",0";

            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        // Create the OnPropertyChanged method to raise the event 
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }

        public string MinLenValue
        {
            get => (string)GetValue(MinLenValueProperty);
            set => SetValue(MinLenValueProperty, value);
        }

        /// <summary>
        /// String dependency property whose change callback is SetTimeValueStatic.
        /// </summary>
        public static readonly DependencyProperty MinLenValueProperty =
            DependencyProperty.Register(
                "MinLenValue",
                typeof(string),
                typeof(PasswordConfiguration),
                new UIPropertyMetadata(SetTimeValueStatic)
            );

        public PasswordConfiguration()
        {
            InitializeComponent();
        }

        private static void SetTimeValueStatic(DependencyObject D, DependencyPropertyChangedEventArgs E)
        {
            new PasswordConfiguration();
        }
    }
}
