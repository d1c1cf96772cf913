/*
 * Asks for a private-key passphrase inside a DialogBox. The user types it either into a masked
 * field with a confirmation field, or into a plain-text field toggled by a checkbox. Each change
 * to the masked fields or the checkbox reruns ShowPwdValidationresultSetup, which decides whether
 * OK is enabled. OK checks the length, stores the password as a SecureString and in setuppwd, and
 * sets DialogResultString to the continue label. Both OK and cancel set DialogResult true, so
 * callers must read DialogResultString to tell them apart. The stored password is then read back
 * with GetPassword("setup").
 */
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Torritix.Clarity.Controls;

namespace CCTK.Views.PopupContent
{
    public partial class PrivateKeyPass : UserControl, INotifyPropertyChanged
    {
        private DialogBox _dialogBox;
        /// <summary>
        /// Upper length limit. The key handlers block typing past it, and OK rejects anything
        /// longer.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;
        private string _setuppwd = string.Empty;

        public string TextValue { get => _textvalue; set => _textvalue = value; }
        private string _textvalue = string.Empty;

        /// <summary>
        /// Static copy of the last ShowPlainTextSetup value, written only by the property-changed
        /// callback.
        /// </summary>
        private static bool _showPlainTextSetup = false;

        private string ButtonContinue = "CONTINUE";
        private string ButtonCancel = "CANCEL";
        private SecureString _strPasswordSetup = new SecureString();

        private static System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#c20000");
        private static Color border_color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#cccccc");
        /// <summary>
        /// Border brush for mismatched entries; GreyborderBrush is the neutral one.
        /// </summary>
        private static Brush c2Redbrush = new System.Windows.Media.SolidColorBrush(color);
        private static Brush GreyborderBrush = new System.Windows.Media.SolidColorBrush(border_color);

        public string setuppwd { get => _setuppwd; set => _setuppwd = value; }

        public static readonly DependencyProperty DialogResultStringProperty =
            DependencyProperty.Register("DialogResultString", typeof(string), typeof(PassphrasePrompt));

        public string DialogResultString
        {
            get => (string)GetValue(DialogResultStringProperty);
            set => SetValue(DialogResultStringProperty, value);
        }

        public static readonly DependencyProperty ShowPlainTextSetupProperty =
            DependencyProperty.Register("ShowPlainTextSetup", typeof(bool), typeof(PassphrasePrompt),
                new UIPropertyMetadata(false, OnShowPlainTextOptionChanged1));

        public bool ShowPlainTextSetup
        {
            get => (bool)GetValue(ShowPlainTextSetupProperty);
            set => SetValue(ShowPlainTextSetupProperty, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// setuppwd is still empty here, so both entry fields start blank. OK stays disabled until
        /// a change reruns validation.
        /// </summary>
        public PrivateKeyPass(DialogBox dialogBox)
        {
            InitializeComponent();
            ContentText.Text = App.rm.GetString("L_ProvidePrivatePass");
            _dialogBox = dialogBox;
            _dialogBox.MainContent = this;
            uiOkButton.Click += new RoutedEventHandler(uiOkButton_Click);
            uiPasswordMaskedSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
            uiPasswordConfirmSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
            uiPasswordPlainSetup.TextChanged += new TextChangedEventHandler(uiPasswordPlainSetup_TextChanged);
            uiClearTextCheckSetup.Checked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);
            uiClearTextCheckSetup.Unchecked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);
            uiPasswordMaskedSetup.Password = setuppwd;
            uiPasswordPlainSetup.Text = setuppwd;
            ShowPlainTextSetup = false;
            uiOkButton.IsEnabled = false;
        }

        private void uiClearTextCheckSetup_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        /// <summary>
        /// Showing plain text copies the masked password into the plain field. Hiding it clears the
        /// confirmation field so the user has to retype it.
        /// </summary>
        private static void OnShowPlainTextOptionChanged1(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSetup = (bool)args.NewValue;
            PassphrasePrompt control = instance as PassphrasePrompt;

            if (control != null)
            {
                if (_showPlainTextSetup)
                    control.uiPasswordPlainSetup.Text = control.uiPasswordMaskedSetup.Password;
                else
                    control.uiPasswordConfirmSetup.Password = string.Empty;
            }
        }

        private void setupPwd_KeyDown(object sender, KeyEventArgs e)
        {
            // Once 32 characters are reached, only keys that Warning.IsEditOrNavigationKey accepts
            // get through. Any other key shows the length alert and is swallowed.
            if (uiPasswordMaskedSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        private void setupConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordConfirmSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        private void uiPasswordPlainSetup_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the masked field in step with the plain one. Setting Password raises
            // PasswordChanged, which reruns validation.
            uiPasswordMaskedSetup.Password = uiPasswordPlainSetup.Text;
        }

        private void uiPassword_TextChangedSetup(object sender, EventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        //To check Two Password Matches for setup access
        private void ShowPwdValidationresultSetup()
        {
            // Starts disabled; the later branches turn OK back on when their case holds.
            uiOkButton.IsEnabled = false;
            // In plain-text mode, any non-empty text is enough because there is no confirmation
            // field.
            if (uiClearTextCheckSetup.IsChecked == true)
            {
                if (!String.IsNullOrEmpty(uiPasswordPlainSetup.Text))
                {
                    uiOkButton.IsEnabled = true;
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
            }
            else
            {
                if (uiPasswordConfirmSetup.Password == string.Empty)
                {
                    uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                }
                // The branches run in order and can overwrite each other. Masked "abcd" with
                // confirm "abcd" turns the borders grey and enables OK. Masked "abcd" with confirm
                // "" matches no branch after the grey reset, so OK stays disabled. Masked "abcd"
                // with confirm "abce" turns both borders red and disables OK.
                if (uiPasswordMaskedSetup.Password == uiPasswordConfirmSetup.Password)
                {
                    uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                    ToolTip tip = new Torritix_ToolTip() { Content = App.rm.GetString("L_PwdMatch") };
                    uiPasswordConfirmSetup.ToolTip = tip;
                    uiOkButton.IsEnabled = true;
                }
                if (uiPasswordMaskedSetup.Password != uiPasswordConfirmSetup.Password
                    && uiPasswordConfirmSetup.Password != string.Empty)
                {
                    uiPasswordMaskedSetup.BorderBrush = c2Redbrush;
                    uiPasswordConfirmSetup.BorderBrush = c2Redbrush;
                    ToolTip tip = new Torritix_ToolTip() { Content = App.rm.GetString("L_PwdNoMatch") };
                    uiPasswordConfirmSetup.ToolTip = tip;
                    uiOkButton.IsEnabled = false;
                }
                // With every field empty OK is enabled, allowing an empty passphrase.
                if (uiPasswordMaskedSetup.Password == string.Empty && uiPasswordConfirmSetup.Password == string.Empty && uiPasswordPlainSetup.Text == string.Empty)
                {
                    uiOkButton.IsEnabled = true;
                }
            }
        }

        private void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty password skips the length check and is accepted as an empty SecureString. A
            // non-empty one must be 4 to 32 characters long. For example, "abc" only beeps and
            // leaves the dialog open.
            if (!String.IsNullOrEmpty(uiPasswordMaskedSetup.Password))
            {
                if (uiPasswordMaskedSetup.Password.Length < 4 || uiPasswordMaskedSetup.Password.Length > PASSWORD_MAX_LENGTH)
                {
                    System.Media.SystemSounds.Beep.Play();
                    return;
                }

            }

            _strPasswordSetup = ToSecureString(uiPasswordMaskedSetup.Password);
            setuppwd = uiPasswordMaskedSetup.Password;
            DialogResultString = ButtonContinue;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        public SecureString GetPassword(string type)
        {
            // The type is compared case-insensitively, so "Setup" also matches. Any other value
            // gets a new empty SecureString, and a null type throws.
            if (type.ToLower().CompareTo("setup") == 0)
                return _strPasswordSetup;
            else
                return ToSecureString("");
        }

        /// <summary>
        /// Copies the string one character at a time into a new SecureString. A null string throws.
        /// </summary>
        public SecureString ToSecureString(string str)
        {
            SecureString secureStr = new SecureString();

            foreach (var ch in str)
                secureStr.AppendChar(ch);

            return secureStr;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // Unchecking the box raises Unchecked, which reruns validation before the dialog
            // closes. DialogResult is still true, and only DialogResultString marks this as a
            // cancel.
            uiClearTextCheckSetup.IsChecked = false;
            DialogResultString = ButtonCancel;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        private void ShowPassword(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiClearTextCheckSetup.Visibility = Visibility.Visible;
            // Plain mode hides both masked fields and copies the masked password into the plain
            // field. That copy raises TextChanged, which writes the same text back to the masked
            // field. OK is then enabled whenever the plain text is non-empty.
            if (uiClearTextCheckSetup.IsChecked == true)
            {
                uiPasswordMaskedSetup.Visibility = Visibility.Collapsed;
                uiPasswordConfirmSetup.Visibility = Visibility.Collapsed;
                uiPasswordPlainSetup.Visibility = Visibility.Visible;
                uiPasswordPlainSetup.Text = uiPasswordMaskedSetup.Password;
                ShowPwdValidationresultSetup();
                if (uiPasswordPlainSetup.Text.Length > 0)
                    uiOkButton.IsEnabled = true;
            }
            else
            {
                // Masked mode restores both masked fields and reruns the match check to decide OK.
                uiPasswordMaskedSetup.Visibility = Visibility.Visible;
                uiPasswordConfirmSetup.Visibility = Visibility.Visible;
                uiPasswordPlainSetup.Visibility = Visibility.Collapsed;
                ShowPwdValidationresultSetup();
            }
        }
    }
}
