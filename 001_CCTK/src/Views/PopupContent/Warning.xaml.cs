/*
 * Shows an export warning and lets the user choose how the exported configuration is protected:
 * with a passphrase, without one, or with no encryption. EncWithPassphrase, EncWithoutPassphrase
 * and NoEncryption each set EncType and switch which password fields and warning elements are
 * visible. Every edit in the masked, confirm or plain field, and every toggle of the show-text
 * checkbox, reruns ShowPwdValidationresultSetup, which checks length and character classes,
 * colours borders, sets tooltips and decides whether OK is enabled. OK copies the masked password
 * into a SecureString and setuppwd, sets DialogResultString to CONTINUE and closes; Cancel sets
 * CANCEL. EncType, DialogResultString and GetPassword carry the outcome after the dialog closes.
 */
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Security;
using Torritix.Clarity.Controls;
using System.Resources;
using System.CodeDom;
using System.Security.Policy;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for Warning.xaml
    /// </summary>
    public partial class Warning : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// _setuppwd is still empty when the constructor copies it into both password boxes, so
        /// both start blank.
        /// </summary>
        private string _setuppwd = string.Empty;
        private string _textvalue = string.Empty;
        private string _EncType = string.Empty;
        /// <summary>
        /// OK writes ButtonContinue and Cancel writes ButtonCancel into DialogResultString. Both
        /// also set DialogResult to true, so only this string tells the two apart.
        /// </summary>
        private string ButtonContinue = "CONTINUE";
        private string ButtonMask = "MASK";
        private string ButtonCancel = "CANCEL";
        /// <summary>
        /// A static copy of the last ShowPlainTextSetup value, written by the property-change
        /// callback and shared by all instances.
        /// </summary>
        private static bool _showPlainTextSetup = false;
        /// <summary>
        /// The key handlers stop further typing at this length. The validator uses its own local
        /// limits of 10 and 32.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;
        /// <summary>
        /// Brushes for invalid borders (c2Redbrush) and for neutral or valid borders
        /// (GreyborderBrush), built once and shared by all instances.
        /// </summary>
        private static Color color = (Color)ColorConverter.ConvertFromString("#c20000");
        private static Color border_color = (Color)ColorConverter.ConvertFromString("#cccccc");
        private static Brush c2Redbrush = new SolidColorBrush(color);
        private static Brush GreyborderBrush = new SolidColorBrush(border_color);

        private ControlLibrary.Controls.Dialog.DialogBox _dialogBox;
        /// <summary>
        /// Only the OK handler fills this. GetPassword("setup") returns it, so before OK it is an
        /// empty SecureString.
        /// </summary>
        private SecureString _strPasswordSetup = new SecureString();

        public string EncType
        {
            get { return _EncType; }
            set
            {
                _EncType = value;
            }
        }

        public string TextValue
        {
            get { return _textvalue; }
            set
            {
                _textvalue = value;
            }
        }

        public string setuppwd
        {
            get { return _setuppwd; }
            set
            {
                _setuppwd = value;
            }
        }

        /// <summary>
        /// Set to CONTINUE or CANCEL just before the dialog closes.
        /// </summary>
        public static readonly DependencyProperty DialogResultStringProperty = DependencyProperty.Register("DialogResultString", typeof(string), typeof(Warning));

        public string DialogResultString
        {
            get { return (string)GetValue(DialogResultStringProperty); }
            set { SetValue(DialogResultStringProperty, value); }
        }

        /// <summary>
        /// Changing this property runs OnShowPlainTextOptionChanged1, which syncs the plain field
        /// and the confirm field.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextSetupProperty =
          DependencyProperty.Register("ShowPlainTextSetup",
                                      typeof(bool),
                                      typeof(Warning),
                                      new UIPropertyMetadata(false, OnShowPlainTextOptionChanged1));

        public bool ShowPlainTextSetup
        {
            get { return (bool)GetValue(ShowPlainTextSetupProperty); }
            set { SetValue(ShowPlainTextSetupProperty, value); }
        }

        public Warning(ControlLibrary.Controls.Dialog.DialogBox dialogBox, string exportType)
        {
            InitializeComponent();

            // Only the exact string "iniexport" selects the INI warning text; any other value,
            // null included, shows the SCE text.
            if (exportType == "iniexport")
            {
                ContentText.Text = App.rm.GetString("L_ExportConfigWarning");
            }
            else
            {
                ContentText.Text = App.rm.GetString("L_ExportConfigSCEWarning");
            }

            _dialogBox = dialogBox;
            _dialogBox.MainContent = this;

            uiOkButton.Click += new RoutedEventHandler(this.uiOkButton_Click);

            // Masked and confirm edits go straight to validation. Plain-text edits first mirror
            // into the masked box, whose PasswordChanged then validates. Toggling the checkbox in
            // either direction also revalidates.
            uiPasswordMaskedSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
            uiPasswordConfirmSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
            uiPasswordPlainSetup.TextChanged += new TextChangedEventHandler(uiPasswordPlainSetup_TextChanged);
            uiClearTextCheckSetup.Checked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);
            uiClearTextCheckSetup.Unchecked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);

            uiPasswordMaskedSetup.Password = setuppwd;
            uiPasswordPlainSetup.Text = setuppwd;

            // The checkbox, masked field and confirm field start hidden. OK starts disabled and is
            // enabled later by a mode handler or by validation.
            uiClearTextCheckSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordMaskedSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordConfirmSetup.Visibility = System.Windows.Visibility.Hidden;

            // This equals the registered default, so the change callback does not run here.
            ShowPlainTextSetup = false;
            uiOkButton.IsEnabled = false;
        }

        /// <summary>
        /// Handles both Checked and Unchecked. It only reruns validation and changes no field
        /// visibility.
        /// </summary>
        private void uiClearTextCheckSetup_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSetup();
        }


        /// <summary>
        /// Records the new value in the shared static. For a Warning instance, turning the option
        /// on copies the masked password into the plain box, and turning it off clears the confirm
        /// box so the user must retype it.
        /// </summary>
        private static void OnShowPlainTextOptionChanged1(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSetup = (bool)args.NewValue;

            Warning enc = instance as Warning;

            if (enc != null)
            {
                if (_showPlainTextSetup)
                {
                    enc.uiPasswordPlainSetup.Text = enc.uiPasswordMaskedSetup.Password;
                }
                else
                {
                    enc.uiPasswordConfirmSetup.Password = string.Empty;
                }
            }
        }

        /// <summary>
        /// Rejects a keystroke other than an edit or navigation key once the masked box already
        /// holds 32 characters. The plain box uses this handler too; this still works because its
        /// text is mirrored into the masked box.
        /// </summary>
        private void setupPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordMaskedSetup.Password.Length >= PASSWORD_MAX_LENGTH && !IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// These keys stay allowed at the length cap so the user can still delete, move the caret,
        /// leave the field, confirm or dismiss.
        /// </summary>
        internal static bool IsEditOrNavigationKey(Key key)
        {
            return key == Key.Back || key == Key.Delete || key == Key.Tab
                || key == Key.Left || key == Key.Right || key == Key.Up || key == Key.Down
                || key == Key.Home || key == Key.End || key == Key.Enter || key == Key.Escape;
        }

        /// <summary>
        /// Applies the same cap as setupPwd_KeyDown, measured on the confirm field's own length.
        /// </summary>
        private void setupConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordConfirmSetup.Password.Length >= PASSWORD_MAX_LENGTH && !IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// The OK handler and the key-length checks read only uiPasswordMaskedSetup, so plain-text
        /// typing must be copied across. The assignment raises PasswordChanged, which reruns
        /// validation.
        /// </summary>
        private void uiPasswordPlainSetup_TextChanged(object sender, TextChangedEventArgs e)
        {
            uiPasswordMaskedSetup.Password = uiPasswordPlainSetup.Text;
        }

        private void uiPassword_TextChangedSetup(object sender, EventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        /// <summary>
        /// Recomputes OK's enabled state from scratch on every call. OK is switched off first, then
        /// the visible field is checked for length and character classes, and the closing block
        /// adjusts the result when all fields are empty.
        /// </summary>
        private void ShowPwdValidationresultSetup()
        {
            uiOkButton.IsEnabled = false;
            string errorStr = string.Empty;
            // New tooltips are created on every call, so the previous message is replaced rather
            // than added to.
            ToolTip tooltip = new Torritix_ToolTip();
            ToolTip tooltip_confirm = new Torritix_ToolTip();
            bool result1 = true;
            // Length rule for validation: 10 to 32 characters inclusive. For example, 9 characters
            // fails and 32 passes.
            int PASSCODE_MINLEN = 10;
            int PASSCODE_MAXLEN = 32;

            // Plain-text mode validates the visible text box and needs no confirm field, so a
            // valid text alone enables OK.
            if (uiClearTextCheckSetup.IsChecked == true)
            {
                if (uiPasswordPlainSetup.Text != string.Empty)
                {
                    if ((uiPasswordPlainSetup.Text.Length < PASSCODE_MINLEN) || (uiPasswordPlainSetup.Text.Length > PASSCODE_MAXLEN))
                    {
                        result1 = false;
                        // This is the first check, so errorStr holds only this message when
                        // string.Format inserts PASSCODE_MINLEN into it.
                        errorStr = (errorStr + App.rm.GetString("L_PwdMinLen") + Environment.NewLine);
                        errorStr = string.Format(errorStr, PASSCODE_MINLEN);
                    }
                    // Each class check is independent and appends its own line, so a failure lists
                    // every missing class. For example, "abcdefghij" gets the upper-case, digit
                    // and special-character lines.
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordPlainSetup.Text, "[a-z]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_LowerCase") + Environment.NewLine);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordPlainSetup.Text, "[A-Z]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_UpperCase") + Environment.NewLine);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordPlainSetup.Text, "[0-9]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_Digit") + Environment.NewLine);
                    }
                    // Requires at least one character from the listed ranges.
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordPlainSetup.Text, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_SpecialChar") + Environment.NewLine);
                    }
                    if (result1)
                    {
                        uiPasswordPlainSetup.BorderBrush = GreyborderBrush;
                        tooltip.Content = App.rm.GetString("L_PassphraseSuccess");
                        uiPasswordPlainSetup.ToolTip = tooltip;
                        uiOkButton.IsEnabled = true;
                    }
                    else
                    {
                        tooltip.Content = errorStr;
                        uiPasswordPlainSetup.ToolTip = tooltip;
                        uiPasswordPlainSetup.BorderBrush = c2Redbrush;
                        uiOkButton.IsEnabled = false;
                    }
                }
                else
                {
                    uiOkButton.IsEnabled = false;

                }
            }
            else
            {
                // Masked mode validates the masked field, then requires the confirm field to match
                // before OK is enabled.
                if (uiPasswordMaskedSetup.Password != string.Empty)
                {
                    if ((uiPasswordMaskedSetup.Password.Length < PASSCODE_MINLEN) || (uiPasswordMaskedSetup.Password.Length > PASSCODE_MAXLEN))
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_PwdMinLen") + Environment.NewLine);
                        errorStr = string.Format(errorStr, PASSCODE_MINLEN);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordMaskedSetup.Password, "[a-z]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_LowerCase") + Environment.NewLine);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordMaskedSetup.Password, "[A-Z]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_UpperCase") + Environment.NewLine);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordMaskedSetup.Password, "[0-9]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_Digit") + Environment.NewLine);
                    }
                    if (!System.Text.RegularExpressions.Regex.Match(uiPasswordMaskedSetup.Password, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", System.Text.RegularExpressions.RegexOptions.ECMAScript).Success)
                    {
                        result1 = false;
                        errorStr = (errorStr + App.rm.GetString("L_SpecialChar") + Environment.NewLine);
                    }
                    // The masked field's own result only styles that field; whether OK is enabled
                    // is decided by the confirm comparison below.
                    if (result1)
                    {
                        uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                        tooltip.Content = App.rm.GetString("L_PassphraseSuccess");
                        uiPasswordMaskedSetup.ToolTip = tooltip;
                    }
                    else
                    {
                        tooltip.Content = errorStr;
                        uiPasswordMaskedSetup.ToolTip = tooltip;
                        uiPasswordMaskedSetup.BorderBrush = c2Redbrush;
                    }

                    // An empty confirm field gets a neutral border and keeps OK off, with no error
                    // shown.
                    if (uiPasswordConfirmSetup.Password == string.Empty)
                    {
                        uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                        uiOkButton.IsEnabled = false;

                    }
                    else if (result1 && (uiPasswordMaskedSetup.Password == uiPasswordConfirmSetup.Password))
                    {
                        uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                        tooltip_confirm.Content = App.rm.GetString("L_PassphraseMatch");
                        uiPasswordConfirmSetup.ToolTip = tooltip_confirm;
                        uiOkButton.IsEnabled = true;
                    }
                    else
                    {
                        uiPasswordConfirmSetup.BorderBrush = c2Redbrush;
                        tooltip_confirm.Content = App.rm.GetString("L_PassphraseNoMatch");
                        uiPasswordConfirmSetup.ToolTip = tooltip_confirm;
                        uiOkButton.IsEnabled = false;
                    }
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
            }

            // Final override when all three fields are empty: with EncWithPass checked, OK stays
            // off; otherwise OK is turned back on.
            if (EncWithPass.IsChecked == true)
            {
                if ((uiPasswordMaskedSetup.Password == string.Empty) && (uiPasswordConfirmSetup.Password == string.Empty) && (uiPasswordPlainSetup.Text == string.Empty))
                {
                    uiOkButton.IsEnabled = false;
                }
            }
            else
            {
                if ((uiPasswordMaskedSetup.Password == string.Empty) && (uiPasswordConfirmSetup.Password == string.Empty) && (uiPasswordPlainSetup.Text == string.Empty))
                {
                    uiOkButton.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// A length outside 4 to 32 only plays a system beep; the handler still stores the password
        /// and closes either way.
        /// </summary>
        private void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(uiPasswordMaskedSetup.Password))
            {
                if ((uiPasswordMaskedSetup.Password.Length < 4) || (uiPasswordMaskedSetup.Password.Length > PASSWORD_MAX_LENGTH))
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }

            // Read from the masked box, which mirrors plain-text edits, so both passphrase views
            // end up here. In the other modes, this is whatever the hidden masked box holds.
            _strPasswordSetup = ToSecureString(uiPasswordMaskedSetup.Password);
            setuppwd = uiPasswordMaskedSetup.Password;
            DialogResultString = ButtonContinue;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Only "setup", in any letter case, returns the stored password; any other type gets a new
        /// empty SecureString. A null type throws from ToLower.
        /// </summary>
        public SecureString GetPassword(string type)
        {
            if (type.ToLower().CompareTo("setup") == 0)
            {
                return _strPasswordSetup;
            }
            else
            {
                SecureString Empty = ToSecureString("");
                return Empty;
            }
        }

        /// <summary>
        /// Copies the string character by character into a new SecureString that stays writable. An
        /// empty string yields an empty SecureString.
        /// </summary>
        public SecureString ToSecureString(string str)
        {
            SecureString secString = new SecureString();

            foreach (char chr in str)
            {
                secString.AppendChar(chr);
            }
            return secString;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// If show-text was checked, unchecking it fires the Unchecked handler and revalidates
        /// before the dialog reports CANCEL with DialogResult true.
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            uiClearTextCheckSetup.IsChecked = false;
            DialogResultString = ButtonCancel;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Passphrase mode: OK stays off until validation passes, the warnings hide, and the
        /// visible fields follow the show-text checkbox. In plain mode, the masked password is
        /// copied into the text box, and its TextChanged handler mirrors it back.
        /// </summary>
        private void EncWithPassphrase(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiClearTextCheckSetup.Visibility = System.Windows.Visibility.Visible;
            WarningImg.Visibility = Visibility.Collapsed;
            WarningText.Visibility = Visibility.Collapsed;
            WarningABIText.Visibility = Visibility.Collapsed;
            if (uiClearTextCheckSetup.IsChecked == true)
            {
                uiPasswordMaskedSetup.Visibility = System.Windows.Visibility.Hidden;
                uiPasswordConfirmSetup.Visibility = System.Windows.Visibility.Hidden;
                uiPasswordPlainSetup.Visibility = System.Windows.Visibility.Visible;
                uiPasswordPlainSetup.Text = uiPasswordMaskedSetup.Password;
                ShowPwdValidationresultSetup();
            }
            else
            {
                uiPasswordMaskedSetup.Visibility = System.Windows.Visibility.Visible;
                uiPasswordConfirmSetup.Visibility = System.Windows.Visibility.Visible;
                uiPasswordPlainSetup.Visibility = System.Windows.Visibility.Hidden;
                ShowPwdValidationresultSetup();
            }
            EncType = "EncWithPassphrase";
        }

        /// <summary>
        /// Both non-passphrase modes hide every password field, show the warning elements and
        /// enable OK without validation. The fields keep whatever was typed in them.
        /// </summary>
        private void EncWithoutPassphrase(object sender, RoutedEventArgs e)
        {
            uiClearTextCheckSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordMaskedSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordConfirmSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordPlainSetup.Visibility = System.Windows.Visibility.Hidden;
            WarningImg.Visibility = Visibility.Visible;
            WarningText.Visibility = Visibility.Visible;
            WarningABIText.Visibility = Visibility.Visible;
            uiOkButton.IsEnabled = true;

            EncType = "EncWithoutPassphrase";
        }

        private void NoEncryption(object sender, RoutedEventArgs e)
        {
            uiClearTextCheckSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordMaskedSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordConfirmSetup.Visibility = System.Windows.Visibility.Hidden;
            uiPasswordPlainSetup.Visibility = System.Windows.Visibility.Hidden;
            WarningImg.Visibility = Visibility.Visible;
            WarningText.Visibility = Visibility.Visible;
            WarningABIText.Visibility = Visibility.Visible;

            uiOkButton.IsEnabled = true;

            EncType = "NoEncryption";
        }
    }
}
