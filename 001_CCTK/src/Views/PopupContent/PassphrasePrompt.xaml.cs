/*
 * A WPF popup that collects a passphrase inside a DialogBox, typed either as a masked entry with a
 * confirmation box or as visible plain text. The constructor installs the control as the dialog's
 * content and wires the password, text and checkbox events, so each edit reruns
 * ShowPwdValidationresultSetup, which colours the borders and decides whether Ok is enabled. The
 * plain box copies its text into the masked box, so the Ok handler reads only the masked box,
 * turns it into a SecureString and closes the dialog. Callers read DialogResultString and
 * GetPassword("setup") after it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for PassphrasePrompt.xaml
    /// </summary>
    public partial class PassphrasePrompt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Host dialog, given in the constructor and closed by both the Ok and the cancel handlers.
        /// </summary>
        private DialogBox _dialogBox;
        
        /// <summary>
        /// Typing limit used by the KeyDown handlers; the Ok handler checks its own literal 32
        /// instead.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;

        /// <summary>
        /// Static, so it holds the value last set on any instance rather than one value per prompt.
        /// </summary>
        private static bool _showPlainTextSetup = false;

        /// <summary>
        /// Starts empty and is filled from the masked box when Ok is clicked.
        /// </summary>
        private string _setuppwd = string.Empty;
        private string _textvalue = string.Empty;
        
        
        /// <summary>
        /// Parsed once when the type is initialised; red marks mismatched boxes and grey restores
        /// the normal border.
        /// </summary>
        private static System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#c20000");
        private static System.Windows.Media.Color border_color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#cccccc");
        //If password is incorrect then change text boox border to red
        private static System.Windows.Media.Brush c2Redbrush = new System.Windows.Media.SolidColorBrush(color);
        private static System.Windows.Media.Brush GreyborderBrush = new System.Windows.Media.SolidColorBrush(border_color);

        public string TextValue { 
            get { return _textvalue; } 
            set { _textvalue = value; } 
        }

        public string setuppwd
        {
            get { return _setuppwd; }
            set { _setuppwd = value; }
        }

        /// <summary>
        /// One of these is written into DialogResultString so the caller can tell which button
        /// closed the dialog.
        /// </summary>
        private string ButtonContinue = "CONTINUE";
        private string ButtonCancel = "CANCEL";

        public static readonly DependencyProperty DialogResultStringProperty =
                DependencyProperty.Register("DialogResultString", typeof(string), typeof(PassphrasePrompt));

        public string DialogResultString
        {
            get { return (string)GetValue(DialogResultStringProperty); }
            set { this.SetValue(DialogResultStringProperty, value); }
        }

        /// <summary>
        /// Defaults to false; the callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextSetupProperty =
                DependencyProperty.Register("ShowPlainTextSetup", typeof(bool), typeof(PassphrasePrompt),
                    new UIPropertyMetadata(false, new PropertyChangedCallback(OnShowPlainTextOptionChanged1)));

        public bool ShowPlainTextSetup
        {
            get { return (bool)GetValue(ShowPlainTextSetupProperty); }
            set { this.SetValue(ShowPlainTextSetupProperty, value); }
        }

        public PassphrasePrompt(DialogBox dialogBox)
        {
            // Must run before any named control below is touched, because it creates them.
            InitializeComponent();
            ContentText.Text = App.rm.GetString("L_ProvidePassphrase");
            _dialogBox = dialogBox;
            _dialogBox.MainContent = this;

            //Hooking events to buttons. Using routed event like button onclick.
            uiOkButton.Click += new System.Windows.RoutedEventHandler(uiOkButton_Click);

            //Register Event for validating original and new password fields
            uiPasswordMaskedSetup.PasswordChanged += new System.Windows.RoutedEventHandler(uiPassword_TextChangedSetup);
            // Both masked boxes share one handler, so an edit in either rechecks the pair.
            uiPasswordConfirmSetup.PasswordChanged += new System.Windows.RoutedEventHandler(uiPassword_TextChangedSetup);
            uiPasswordPlainSetup.TextChanged += uiPasswordPlainSetup_TextChanged;

            uiClearTextCheckSetup.Checked += new System.Windows.RoutedEventHandler(uiClearTextCheckSetup_Checked);
            // One handler serves both Checked and Unchecked, so toggling reruns validation under
            // the other mode's rules.
            uiClearTextCheckSetup.Unchecked += new System.Windows.RoutedEventHandler(uiClearTextCheckSetup_Checked);

            uiPasswordMaskedSetup.Password = setuppwd;
            uiPasswordPlainSetup.Text = setuppwd;

            // The value is already the default false, so no change callback fires here.
            ShowPlainTextSetup = false;
            // Ok stays disabled until validation enables it.
            uiOkButton.IsEnabled = false;

        }

        private void uiClearTextCheckSetup_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            //Reevaluate password validation with a new pattern
            ShowPwdValidationresultSetup();
        }

        /// <summary>
        /// Entering plain mode copies the masked password into the plain box. Leaving plain mode
        /// clears the confirm box, so the user has to confirm the passphrase again.
        /// </summary>
        private static void OnShowPlainTextOptionChanged1(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSetup = (bool)args.NewValue;
            PassphrasePrompt passphrase = instance as PassphrasePrompt;
            if (passphrase != null)
            {
                if (_showPlainTextSetup)
                {
                    passphrase.uiPasswordPlainSetup.Text = passphrase.uiPasswordMaskedSetup.Password;
                }
                else
                {
                    passphrase.uiPasswordConfirmSetup.Password = string.Empty;
                }
            }
        }
        /// <summary>
        /// Enters Setup password
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void setupPwd_KeyDown(object sender, KeyEventArgs e)
        {
            // Once 32 characters are present, character keys are swallowed and an alert is shown,
            // while edit and navigation keys still pass. For example, with 32 characters typed,
            // 'a' is not inserted but Backspace still works.
            if (this.uiPasswordMaskedSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enters Setup password
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void setupConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPasswordConfirmSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text changed for the plain text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void uiPasswordPlainSetup_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This mirroring lets plain-mode input reach the masked box, the only box the Ok
            // handler reads; it also raises PasswordChanged there, which reruns validation.
            uiPasswordMaskedSetup.Password = uiPasswordPlainSetup.Text;
        }
        #region SetupPassword

        void uiPassword_TextChangedSetup(object sender, EventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        #endregion

        /// <summary>
        /// Password validation
        /// 1) When the plain text password is empty, disable the Ok button
        /// 2) When the password and confirm password is mismatched, disable Ok button
        /// 3) When the password and confirm password is identical, allow the password modification
        /// </summary>
        private void ShowPwdValidationresultSetup()
        {

            // Starts disabled, and each branch below may turn it back on.
            uiOkButton.IsEnabled = false;
            // In plain mode no confirmation is needed, so any non-empty text enables Ok.
            if ( uiClearTextCheckSetup.IsChecked.GetValueOrDefault())
            {
                if (uiPasswordPlainSetup.Text != string.Empty)
                {
                    uiOkButton.IsEnabled = true;  // enable Ok button
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
            }
            else
            {//For maksed box
                // In masked mode the checks run in sequence and later ones override earlier ones.
                // For "abc"/"abc" the borders go grey, the match tooltip is set and Ok is enabled.
                // For "abc"/"abd" the borders go red and Ok is disabled. For "abc"/empty neither
                // the match nor the mismatch block applies, so Ok stays disabled.
                if (uiPasswordConfirmSetup.Password == string.Empty)
                {
                    uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                }
                if (uiPasswordMaskedSetup.Password == uiPasswordConfirmSetup.Password)
                {

                    uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;

                    ToolTip tooltip_Pwdmatch = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tooltip_Pwdmatch.Content = App.rm.GetString("L_PwdMatch");
                    uiPasswordConfirmSetup.ToolTip = tooltip_Pwdmatch;

                    uiOkButton.IsEnabled = true;  // enable Ok button
                }
                if (uiPasswordMaskedSetup.Password != uiPasswordConfirmSetup.Password && uiPasswordConfirmSetup.Password != string.Empty)
                {

                    uiPasswordMaskedSetup.BorderBrush = c2Redbrush;
                    uiPasswordConfirmSetup.BorderBrush = c2Redbrush;
                    ToolTip tooltip_PwdNomatch = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tooltip_PwdNomatch.Content = App.rm.GetString("L_PwdNoMatch");
                    uiPasswordConfirmSetup.ToolTip = tooltip_PwdNomatch;

                    uiOkButton.IsEnabled = false;   // disable Ok button
                }
                // When all three boxes are empty Ok is enabled, so an empty passphrase can be
                // submitted.
                if (uiPasswordMaskedSetup.Password == string.Empty && uiPasswordConfirmSetup.Password == string.Empty && uiPasswordPlainSetup.Text == string.Empty)
                {
                    uiOkButton.IsEnabled = true;
                }
            }


        }


        //Handle null password request and others
        private void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty password skips the length check. A length outside 4 to 32 only beeps and
            // does not stop submission: "abc" beeps, then the dialog still closes with CONTINUE.
            if (!string.IsNullOrEmpty(this.uiPasswordMaskedSetup.Password))
            {
                if(this.uiPasswordMaskedSetup.Password.Length < 4 || this.uiPasswordMaskedSetup.Password.Length > 32)
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            // Built from the masked box, which also holds plain-mode input through the mirroring
            // handler.
            _strPasswordSetup = ToSecureString(uiPasswordMaskedSetup.Password);

            setuppwd = uiPasswordMaskedSetup.Password;
            DialogResultString = ButtonContinue;
            // DialogResult is true for both Ok and cancel; only DialogResultString tells them
            // apart.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Starts as an empty SecureString, so GetPassword returns an empty value before Ok is
        /// clicked.
        /// </summary>
        private SecureString _strPasswordSetup = new SecureString();
        public SecureString GetPassword(string type)
        {
            // Lower-casing makes the match case-insensitive, so "Setup" and "SETUP" both return
            // the stored value. Any other type gets a new empty SecureString.
            if (type.ToLower().CompareTo("setup") == 0)
            {
                return _strPasswordSetup;
            }

            return ToSecureString("");
        }

        /// <summary>
        /// Appends one character at a time; an empty string yields an empty SecureString.
        /// </summary>
        public SecureString ToSecureString(string str)
        {

            SecureString psw = new SecureString();

            foreach (char c in str)
            {
                psw.AppendChar(c);

            }

            return psw;
        }

        /// <summary> 
        /// PropertyChanged Event handler 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // Unchecking raises Unchecked, which reruns validation before the dialog closes.
            uiClearTextCheckSetup.IsChecked = false;
            DialogResultString = ButtonCancel;
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }
        /// <summary>
        /// Switches which boxes are visible to match the checkbox: plain mode shows only the plain
        /// box, and masked mode shows the masked and confirm boxes.
        /// </summary>
        private void ShowPassphrase(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiClearTextCheckSetup.Visibility = Visibility.Visible;
            if (uiClearTextCheckSetup.IsChecked.GetValueOrDefault())
            {
                uiPasswordMaskedSetup.Visibility = Visibility.Collapsed;
                uiPasswordConfirmSetup.Visibility = Visibility.Collapsed;
                uiPasswordPlainSetup.Visibility = Visibility.Visible;
                // Setting this text raises TextChanged, which writes the same value back into the
                // masked box.
                uiPasswordPlainSetup.Text = uiPasswordMaskedSetup.Password;
                ShowPwdValidationresultSetup();
                // Repeats the plain-mode rule after validation, enabling Ok whenever the copied
                // text is non-empty.
                if(uiPasswordPlainSetup.Text.Length != 0)
                {
                    uiOkButton.IsEnabled = true;
                }
            }
            else
            {
                uiPasswordMaskedSetup.Visibility = Visibility.Visible;
                uiPasswordConfirmSetup.Visibility = Visibility.Visible;
                uiPasswordPlainSetup.Visibility = Visibility.Collapsed;
                // Re-validates the masked pair so the borders, tooltip and Ok state match the
                // boxes now shown.
                ShowPwdValidationresultSetup();
            }
        }
    }
}
