/*
 * Collects up to four secrets in a dialog with one tab each (a setup password, a system password,
 * an HDD password and a passphrase) and hands them back as SecureString values. Each tab has a
 * masked box, a confirm box and a plain-text box, and editing any of them reruns that tab's
 * validation. Validation sets the tab's icons, tooltips and borders, and also the single OK button
 * that all tabs share, so whichever handler runs last decides whether OK is enabled. KeyDown
 * handlers stop the setup, system and passphrase boxes at 32 characters. OK rechecks every tab
 * whose add option is selected, in tab order, and stops at the first failure; only when all tabs
 * pass does it close the dialog with a true result, after which callers read each value by name
 * through GetPassword.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Media;

using ControlLibrary.Controls.Dialog;
using Torritix.CCTK.BusinessLogic;
using CCTK.UtilityClasses;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for ScePassword.xaml
    /// </summary>
    public partial class ScePassword : UserControl
    {
        /// <summary>
        /// Upper bound used by the KeyDown limiters, by the passphrase rules (10 to this value) and
        /// by the setup and system length check in OK (4 to this value).
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;
        #region Data Members

        /// <summary>
        /// Host dialog passed in by the caller. The constructor makes this control its MainContent;
        /// OK sets DialogResult to true and closes it, while Cancel only closes it.
        /// </summary>
        private DialogBox _dialogBox;

        #region Brushes
        /// <summary>
        /// Parsed once when the type is first used. Being static, these colors and the brushes
        /// built from them are shared by every instance of the dialog.
        /// </summary>
        private static System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#c20000");
        private static System.Windows.Media.Color border_color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#cccccc");

        /// <summary>
        /// The first brush marks a failed rule or a mismatch on a box border, and the second puts a
        /// border back to neutral. The same Brush objects are assigned to many controls.
        /// </summary>
        private static Brush c2Redbrush = new SolidColorBrush(color);
        private static Brush GreyborderBrush = new SolidColorBrush(border_color);

        #endregion

        /// <summary>
        /// Results of the dialog. They start as empty SecureStrings and are replaced only by the OK
        /// handler. If a later tab fails during OK, tabs checked earlier already hold their new
        /// values.
        /// </summary>
        private SecureString _strPasswordSetup = new SecureString();
        private SecureString _strPasswordSystem = new SecureString();
        private SecureString _strPasswordHDD = new SecureString();
        private SecureString _strPassphrase = new SecureString();

        /// <summary>
        /// Static mirrors of the four ShowPlainText dependency properties. Each change callback
        /// writes its flag and reads it back at once, so the last change on any instance is what
        /// the flag holds.
        /// </summary>
        private static bool _showPlainTextSetup = false;
        private static bool _showPlainTextSystem = false;
        private static bool _showPlainTextHDD = false;
        private static bool _showPlainTextPassphrase = false;
        #endregion

        /// <summary>
        /// Static, so the value outlives a single dialog. Only the constructor (when provisioned)
        /// and the OK handler (when AbiEnable is checked) write it, and both write true. No line in
        /// this class sets it back to false.
        /// </summary>
        private static bool _abienable = false;
        public bool abienable
        {
            get { return _abienable; }
            set
            {
                if (_abienable != value)
                {
                    _abienable = value;
                }
            }
        }
        #region Properties

        /// <summary>
        /// CLR wrapper for ShowPlainTextSetupProperty. Setting a value different from the current
        /// one runs OnShowPlainTextOptionChanged1.
        /// </summary>
        public bool ShowPlainTextSetup
        {
            get { return (bool)GetValue(ShowPlainTextSetupProperty); }
            set { SetValue(ShowPlainTextSetupProperty, value); }
        }

        public bool ShowPlainTextSystem
        {
            get { return (bool)GetValue(ShowPlainTextSystemProperty); }
            set { SetValue(ShowPlainTextSystemProperty, value); }
        }

        public bool ShowPlainTextHDD
        {
            get { return (bool)GetValue(ShowPlainTextHDDProperty); }
            set { SetValue(ShowPlainTextHDDProperty, value); }
        }

        public bool ShowPlainTextPassphrase
        {
            get { return (bool)GetValue(ShowPlainTextPassphraseProperty); }
            set { SetValue(ShowPlainTextPassphraseProperty, value); }
        }

        /// <summary>
        /// Each property defaults to false and has its own change callback. WPF calls a callback
        /// only when the effective value changes, so the constructor's assignments of false, which
        /// equal the default, do not run any of them.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextSetupProperty = DependencyProperty.Register("ShowPlainTextSetup", typeof(bool), typeof(ScePassword), new UIPropertyMetadata(false, OnShowPlainTextOptionChanged1));
        public static readonly DependencyProperty ShowPlainTextSystemProperty = DependencyProperty.Register("ShowPlainTextSystem", typeof(bool), typeof(ScePassword), new UIPropertyMetadata(false, OnShowPlainTextOptionChanged2));
        public static readonly DependencyProperty ShowPlainTextHDDProperty = DependencyProperty.Register("ShowPlainTextHDD", typeof(bool), typeof(ScePassword), new UIPropertyMetadata(false, OnShowPlainTextOptionChanged3));
        public static readonly DependencyProperty ShowPlainTextPassphraseProperty = DependencyProperty.Register("ShowPlainTextPassphrase", typeof(bool), typeof(ScePassword), new UIPropertyMetadata(false, OnShowPlainTextOptionChanged4));
        #endregion

        #region Constructors

        /// <summary>
        /// Convenience constructor that seeds all four tabs with an empty string.
        /// </summary>
        public ScePassword(DialogBox dialogBox) : this(dialogBox, string.Empty)
        {
        }

        /// <summary>
        /// Handlers are registered before the initial values are assigned. A non-empty pwdValue
        /// therefore runs the same mirroring and validation as typing would. The same pwdValue
        /// seeds all four tabs.
        /// </summary>
        public ScePassword(DialogBox dialogBox, string pwdValue)        
        {
            InitializeComponent();
            
            // Set the DialogBox content to this user control
			_dialogBox = dialogBox;
			_dialogBox.MainContent = this;
			
			#region assign new event handlers

			// On each tab, the masked box and the confirm box share one PasswordChanged handler,
			// so an edit in either one revalidates the pair.
			this.uiOkButton.Click += new RoutedEventHandler(uiOkButton_Click);
			this.uiPasswordMaskedSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
			this.uiPasswordMaskedSystem.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSystem);
            this.uiPasswordMaskedHDD.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedHDD);
            this.uiPassphraseMasked.PasswordChanged += new RoutedEventHandler(uiPassphrase_TextChanged);
			this.uiPasswordConfirmSetup.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSetup);
			this.uiPasswordConfirmSystem.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedSystem);
            this.uiPasswordConfirmHDD.PasswordChanged += new RoutedEventHandler(uiPassword_TextChangedHDD);
            this.uiConfirmPassphrase.PasswordChanged += new RoutedEventHandler(uiPassphrase_TextChanged);
			// For setup, system and HDD, each edit in the plain box is copied into the masked box.
			// The masked box's PasswordChanged then revalidates, so plain-view typing is validated
			// through the masked box.
			this.uiPasswordPlainSetup.TextChanged += new TextChangedEventHandler(uiPasswordPlainSetup_TextChanged);
			this.uiPasswordPlainSystem.TextChanged += new TextChangedEventHandler(uiPasswordPlainSystem_TextChanged);
            this.uiPasswordPlainHDD.TextChanged += new TextChangedEventHandler(uiPasswordPlainHDD_TextChanged);
            // Unlike the password tabs, edits in the plain passphrase box go to validation and are
            // not copied into the masked box. That copy happens when show-characters is
            // cleared, and on OK. OK reads the masked box.
            this.uiPassphrasePlain.TextChanged += new TextChangedEventHandler(uiPassphrase_TextChanged);
            // On each tab, the No radio enables OK directly and the Add radio disables it and
            // revalidates. The clear-text check box sends both Checked and Unchecked to one
            // handler, which reads IsChecked to tell which way it went.
            this.uiNoPwdSetup.Checked += new RoutedEventHandler(uiNoPwdSetup_Checked);
            this.uiAddPwdSetup.Checked += new RoutedEventHandler(uiAddPwdSetup_Checked);
            this.uiClearTextCheckSetup.Checked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);
            this.uiClearTextCheckSetup.Unchecked += new RoutedEventHandler(uiClearTextCheckSetup_Checked);
            this.uiNoPwdSystem.Checked += new RoutedEventHandler(uiNoPwdSystem_Checked);
            this.uiAddPwdSystem.Checked += new RoutedEventHandler(uiAddPwdSystem_Checked);
            this.uiClearTextCheckSystem.Checked += new RoutedEventHandler(uiClearTextCheckSystem_Checked);
            this.uiClearTextCheckSystem.Unchecked += new RoutedEventHandler(uiClearTextCheckSystem_Checked);
            this.uiNoPwdHDD.Checked += new RoutedEventHandler(uiNoPwdHDD_Checked);
            this.uiAddPwdHDD.Checked += new RoutedEventHandler(uiAddPwdHDD_Checked);
            this.uiClearTextCheckHDD.Checked += new RoutedEventHandler(uiClearTextCheckHDD_Checked);
            this.uiClearTextCheckHDD.Unchecked += new RoutedEventHandler(uiClearTextCheckHDD_Checked);
            // passphrase tab
            this.uiNoPassphrase.Checked += new RoutedEventHandler(uiNoPassphrase_Checked);
            this.uiAddPassphrase.Checked += new RoutedEventHandler(uiAddPassphrase_Checked);
            this.uiClearTextCheckPassphrase.Checked += new RoutedEventHandler(uiClearTextCheckPassphrase_Checked);
            this.uiClearTextCheckPassphrase.Unchecked += new RoutedEventHandler(uiClearTextCheckPassphrase_Checked);

            #endregion

            #region set values
            // The masked box is set first. Setting the plain box then copies the same text back
            // into the masked box through its TextChanged handler.
            this.uiPasswordMaskedSetup.Password = pwdValue;
            this.uiPasswordPlainSetup.Text = pwdValue;
			
			this.uiPasswordMaskedSystem.Password = pwdValue;
            this.uiPasswordPlainSystem.Text = pwdValue;

            this.uiPasswordMaskedHDD.Password = pwdValue;
            this.uiPasswordPlainHDD.Text = pwdValue;

            // Only ever raises the shared static flag; a non-provisioned state leaves any earlier
            // true value in place.
            if (CCCTKOperations.IsAbiProvisioned)
            {
                abienable = true;
            }

            // The passphrase plain box does not mirror into the masked box, so both are assigned
            // explicitly here.
            this.uiPassphraseMasked.Password = pwdValue;
            this.uiPassphrasePlain.Text = pwdValue;
            #endregion

            // These values equal the property defaults, so no change callback runs and the static
            // mirrors are not touched here.
            ShowPlainTextSetup = false;
            ShowPlainTextSystem = false;
            ShowPlainTextHDD = false;
            ShowPlainTextPassphrase = false;
        }

        /// <summary>
        /// Only revalidates the setup tab under the new mode. The plain and masked boxes stay in
        /// step through the TextChanged handler and the ShowPlainTextSetup callback, not here.
        /// </summary>
        void uiClearTextCheckSetup_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        void uiClearTextCheckSystem_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSystem();
        }

        void uiClearTextCheckHDD_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultHDD();
        }

        /// <summary>
        /// On show, the plain box takes the masked text and the confirm box is cleared, because
        /// plain mode does not use a confirm entry. On hide, the plain text is copied back into the
        /// masked box, which is what OK reads. That copy also fires PasswordChanged, and the
        /// explicit call below validates once more under the new mode.
        /// </summary>
        void uiClearTextCheckPassphrase_Checked(object sender, RoutedEventArgs e)
        {
            if (uiClearTextCheckPassphrase.IsChecked.GetValueOrDefault())
            {
                this.uiPassphrasePlain.Text = this.uiPassphraseMasked.Password;
                this.uiConfirmPassphrase.Password = string.Empty;
            }
            else
            {
                this.uiPassphraseMasked.Password = this.uiPassphrasePlain.Text;
            }

            ShowValidationresultPassphrase();
        }

        /// <summary>
        /// Disables OK first, so that switching away from No with empty fields cannot leave OK
        /// enabled. The validation call may then enable it again. sender and e are passed through
        /// unused.
        /// </summary>
        void uiAddPwdSetup_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = false;
            uiPassword_TextChangedSetup(sender, e);
        }

        void uiAddPwdSystem_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = false;
            uiPassword_TextChangedSystem(sender, e);
        }

        void uiAddPwdHDD_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = false;
            uiPassword_TextChangedHDD(sender, e);
        }

        /// <summary>
        /// Same as the password tabs, but it runs the passphrase rules, which can leave OK disabled
        /// even for a non-empty value.
        /// </summary>
        void uiAddPassphrase_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = false;
            uiPassphrase_TextChanged(sender, e);
        }

        /// <summary>
        /// Enables OK whatever the other tabs show. The OK handler still checks every tab whose Add
        /// radio is selected.
        /// </summary>
        void uiNoPwdSetup_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = true;
        }

        void uiNoPwdSystem_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = true;
        }

        void uiNoPwdHDD_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = true;
        }

        void uiNoPassphrase_Checked(object sender, RoutedEventArgs e)
        {
            this.uiOkButton.IsEnabled = true;
        }

        /// <summary>
        /// The static flag is written before the instance check, so on a sender that is not a
        /// ScePassword only the flag changes. Turning plain view on fills the plain box from the
        /// masked one, and its TextChanged copies the same text back. Turning it off clears the
        /// confirm box, so the user must retype it. That fires PasswordChanged and revalidates the
        /// setup tab.
        /// </summary>
        private static void OnShowPlainTextOptionChanged1(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSetup = (bool)args.NewValue;

            ScePassword window = instance as ScePassword;
            if (window != null)
            {
                if (_showPlainTextSetup)
                {
                   window.uiPasswordPlainSetup.Text = window.uiPasswordMaskedSetup.Password;
                }
                else
                {
                    window.uiPasswordConfirmSetup.Password = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as the setup callback, applied to the system tab's plain, masked and
        /// confirm boxes.
        /// </summary>
        private static void OnShowPlainTextOptionChanged2(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSystem = (bool)args.NewValue;

            ScePassword window = instance as ScePassword;
            if (window != null)
            {
                if (_showPlainTextSystem)
                {
                    window.uiPasswordPlainSystem.Text = window.uiPasswordMaskedSystem.Password;
                }
                else
                {
                    window.uiPasswordConfirmSystem.Password = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as the setup callback, applied to the HDD tab's boxes.
        /// </summary>
        private static void OnShowPlainTextOptionChanged3(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextHDD = (bool)args.NewValue;

            ScePassword window = instance as ScePassword;
            if (window != null)
            {
                if (_showPlainTextHDD)
                {
                    window.uiPasswordPlainHDD.Text = window.uiPasswordMaskedHDD.Password;
                }
                else
                {
                    window.uiPasswordConfirmHDD.Password = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern for the passphrase tab. Turning plain view off here only clears the confirm
        /// box. The copy of plain text back into the masked box is done by
        /// uiClearTextCheckPassphrase_Checked.
        /// </summary>
        private static void OnShowPlainTextOptionChanged4(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextPassphrase = (bool)args.NewValue;

            ScePassword window = instance as ScePassword;
            if (window != null)
            {
                if (_showPlainTextPassphrase)
                {
                    window.uiPassphrasePlain.Text = window.uiPassphraseMasked.Password;
                }
                else
                {
                    window.uiConfirmPassphrase.Password = string.Empty;
                }
            }
        }
        #endregion
        /// <summary>
        /// KeyDown runs before the key is applied, hence &gt;=. At 32 characters the next key,
        /// unless it edits or moves, is refused with an alert. The plain setup box shares this
        /// handler and checks the masked box, which mirrors it.
        /// </summary>
        private void setupPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPasswordMaskedSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// The confirm box is limited by its own length against the same 32-character cap and the
        /// same alert as the setup box.
        /// </summary>
        private void setupConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPasswordConfirmSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// The passphrase boxes share the 32-character cap with the passwords but show the
        /// L_PassphraseLength alert.
        /// </summary>
        private void passphraseConfirm_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiConfirmPassphrase.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PassphraseLength");
                e.Handled = true;
            }
        }
        private void passphrase_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPassphraseMasked.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PassphraseLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// Checks the plain box's own Text, because while typing this box is not copied into the
        /// masked passphrase box.
        /// </summary>
        private void passphrasePlain_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPassphrasePlain.Text.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PassphraseLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// The plain system box mirrors into the masked one, so the masked length also reflects
        /// typing in plain view.
        /// </summary>
        private void sysPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPasswordMaskedSystem.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        private void sysConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiPasswordConfirmSystem.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// The whole plain text is copied on each change, so edits anywhere in the string, not only
        /// at the end, reach the masked box. The masked box's PasswordChanged then runs
        /// ShowPwdValidationresultSetup.
        /// </summary>
        void uiPasswordPlainSetup_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.uiPasswordMaskedSetup.Password = this.uiPasswordPlainSetup.Text;
		}
		
		void uiPasswordPlainSystem_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.uiPasswordMaskedSystem.Password = this.uiPasswordPlainSystem.Text;
        }

        void uiPasswordPlainHDD_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.uiPasswordMaskedHDD.Password = this.uiPasswordPlainHDD.Text;
        }

        /// <summary>
        /// Typed with EventArgs so the same method can serve PasswordChanged and the Add radio's
        /// Checked event.
        /// </summary>
        void uiPassword_TextChangedSetup(object sender, EventArgs e)
        {
           ShowPwdValidationresultSetup();
        }

        void uiPassword_TextChangedSystem(object sender, EventArgs e)
        {
            ShowPwdValidationresultSystem();
        }

        void uiPassword_TextChangedHDD(object sender, EventArgs e)
        {
            ShowPwdValidationresultHDD();
        }

        /// <summary>
        /// Serves the masked, confirm and plain passphrase boxes as well as the Add radio.
        /// </summary>
        void uiPassphrase_TextChanged(object sender, EventArgs e)
        {
            ShowValidationresultPassphrase();
        }

        /// <summary>
        /// Clears the icon and disables OK, then applies the rules for the current mode. In plain
        /// mode OK is enabled exactly when the plain text is non-empty. In masked mode, an empty
        /// confirm box leaves neutral borders with OK disabled. Equal texts show the match icon and
        /// enable OK. With masked "abcd" and confirm "abc", both borders turn to the error brush,
        /// the no-match tooltip is set and OK stays disabled. Length is not checked here; the OK
        /// handler checks it.
        /// </summary>
        private void ShowPwdValidationresultSetup()
        {
            // Reset first so that an old match or no-match icon does not stay after the confirm
            // box is emptied.
            this.uiConfirmImage1.Source = null;
            this.uiOkButton.IsEnabled = false;

            if (this.uiClearTextCheckSetup.IsChecked.GetValueOrDefault())
            {
                if (this.uiPasswordPlainSetup.Text != string.Empty)
                    this.uiOkButton.IsEnabled = true;
                else
                    this.uiOkButton.IsEnabled = false;
            }
            else
            { 
                // Leaves the icon cleared and OK disabled, which was set at the top of the method.
                if (this.uiPasswordConfirmSetup.Password == string.Empty)
                {
                    this.uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                    return;
                }

                // A match also clears any message a failed OK click left in the tab's message box.
                if (this.uiPasswordMaskedSetup.Password.Equals(this.uiPasswordConfirmSetup.Password))
                {
                    this.uiMessageTextBoxSetup.Text = string.Empty;
                    this.uiConfirmImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                    this.uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdMatch");
                    this.uiConfirmImage1.ToolTip = tt;

                    this.uiOkButton.IsEnabled = true;
                }
                if ((this.uiPasswordMaskedSetup.Password != this.uiPasswordConfirmSetup.Password) &&
                    (this.uiPasswordConfirmSetup.Password != string.Empty))
                {
                    this.uiPasswordMaskedSetup.BorderBrush = c2Redbrush;
                    this.uiPasswordConfirmSetup.BorderBrush = c2Redbrush;
                    this.uiConfirmImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdNoMatch");
                    this.uiConfirmImage1.ToolTip = tt;

                    this.uiOkButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Same rules as ShowPwdValidationresultSetup, using the system tab's boxes and
        /// uiConfirmImage2.
        /// </summary>
        private void ShowPwdValidationresultSystem()
        {
            this.uiConfirmImage2.Source = null;
            this.uiOkButton.IsEnabled = false;

            if (this.uiClearTextCheckSystem.IsChecked.GetValueOrDefault())
            {
                if (this.uiPasswordPlainSystem.Text != string.Empty)
                    this.uiOkButton.IsEnabled = true;
                else
                    this.uiOkButton.IsEnabled = false;
            }
            else
            { 
                if (this.uiPasswordConfirmSystem.Password == string.Empty)
                {
                    this.uiPasswordMaskedSystem.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmSystem.BorderBrush = GreyborderBrush;
                    return;
                }

                if (this.uiPasswordMaskedSystem.Password.Equals(this.uiPasswordConfirmSystem.Password))
                {
                    this.uiMessageTextBoxSystem.Text = string.Empty;
                    this.uiConfirmImage2.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                    this.uiPasswordMaskedSystem.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmSystem.BorderBrush = GreyborderBrush;
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdMatch");
                    this.uiConfirmImage2.ToolTip = tt;

                    this.uiOkButton.IsEnabled = true;
                }

                if ((this.uiPasswordMaskedSystem.Password != this.uiPasswordConfirmSystem.Password) && 
                    (this.uiPasswordConfirmSystem.Password != string.Empty))
                {
                    this.uiPasswordMaskedSystem.BorderBrush = c2Redbrush;
                    this.uiPasswordConfirmSystem.BorderBrush = c2Redbrush;
                    this.uiConfirmImage2.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdNoMatch");
                    this.uiConfirmImage2.ToolTip = tt;

                    this.uiOkButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Same rules as ShowPwdValidationresultSetup, using the HDD tab's boxes and
        /// uiConfirmImage3.
        /// </summary>
        private void ShowPwdValidationresultHDD()
        {
            this.uiConfirmImage3.Source = null;
            this.uiOkButton.IsEnabled = false;

            if (this.uiClearTextCheckHDD.IsChecked.GetValueOrDefault())
            {
                if (this.uiPasswordPlainHDD.Text != string.Empty)
                    this.uiOkButton.IsEnabled = true;
                else
                    this.uiOkButton.IsEnabled = false;
            }
            else
            {
                if (this.uiPasswordConfirmHDD.Password == string.Empty)
                {
                    this.uiPasswordMaskedHDD.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmHDD.BorderBrush = GreyborderBrush;
                    return;
                }

                if (this.uiPasswordMaskedHDD.Password.Equals(this.uiPasswordConfirmHDD.Password))
                {
                    this.uiMessageTextBoxHDD.Text = string.Empty;
                    this.uiConfirmImage3.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                    this.uiPasswordMaskedHDD.BorderBrush = GreyborderBrush;
                    this.uiPasswordConfirmHDD.BorderBrush = GreyborderBrush;
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdMatch");
                    this.uiConfirmImage3.ToolTip = tt;

                    this.uiOkButton.IsEnabled = true;
                }

                if ((this.uiPasswordMaskedHDD.Password != this.uiPasswordConfirmHDD.Password) &&
                    (this.uiPasswordConfirmHDD.Password != string.Empty))
                {
                    this.uiPasswordMaskedHDD.BorderBrush = c2Redbrush;
                    this.uiPasswordConfirmHDD.BorderBrush = c2Redbrush;
                    this.uiConfirmImage3.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                    ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
                    tt.Content = App.rm.GetString("L_PwdNoMatch");
                    this.uiConfirmImage3.ToolTip = tt;

                    this.uiOkButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Applies the passphrase rules: a length from 10 to 32, at least one lowercase letter, one
        /// uppercase letter, one digit, and one character from the listed ASCII ranges. Every
        /// failed rule adds one line to a single tooltip. Plain mode validates only the plain text
        /// and decides OK from the rules alone. Masked mode validates the masked text and then also
        /// needs a matching confirm entry.
        /// </summary>
        private void ShowValidationresultPassphrase()
        {
            this.uiOkButton.IsEnabled = false;

            string strMessage = string.Empty;
            ToolTip tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
            ToolTip confirm_tt = new Torritix.Clarity.Controls.Torritix_ToolTip();
            bool isSuccess = true;
            // Used both for the length test and as the value formatted into the length message.
            int minimun_length = 10;
            int maximum_length = PASSWORD_MAX_LENGTH;

            if (this.uiClearTextCheckPassphrase.IsChecked.GetValueOrDefault())
            {
                if (this.uiPassphrasePlain.Text != string.Empty)
                {
                    if (this.uiPassphrasePlain.Text.Length < minimun_length || this.uiPassphrasePlain.Text.Length > maximum_length)
                    {
                        isSuccess = false;
                        // Format runs right after the length line, which is the first line
                        // appended, so only that line is formatted and any {0} in it receives 10.
                        // Lines appended later are never passed through Format.
                        strMessage += App.rm.GetString("L_PwdMinLen") + Environment.NewLine;
                        strMessage = string.Format(strMessage, minimun_length);
                    }

                    // Each check passes if at least one character anywhere matches. For "abcdefgh"
                    // (8 characters), the length, uppercase and digit lines are all appended.
                    if (!Regex.Match(this.uiPassphrasePlain.Text, "[a-z]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_LowerCase") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphrasePlain.Text, "[A-Z]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_UpperCase") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphrasePlain.Text, "[0-9]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_Digit") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphrasePlain.Text, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_SpecialChar") + Environment.NewLine;
                    }

                    // Plain mode has no confirm step, so passing the rules enables OK directly.
                    if (isSuccess)
                    {
                        this.uiPassphraseImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                        this.uiPassphrasePlain.BorderBrush = GreyborderBrush;
                        tt.Content = App.rm.GetString("L_PassphraseSuccess");
                        this.uiPassphraseImage.ToolTip = tt;
                        this.uiOkButton.IsEnabled = true;
                    }
                    else
                    {
                        this.uiPassphraseImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                        tt.Content = strMessage;
                        this.uiPassphraseImage.ToolTip = tt;
                        this.uiPassphrasePlain.BorderBrush = c2Redbrush;
                        this.uiOkButton.IsEnabled = false;
                    }
                }
                else
                    this.uiOkButton.IsEnabled = false;
            }
            else
            {
                // In masked mode the rule result sets only the masked box's icon and border. OK is
                // decided by the confirm step below.
                if (this.uiPassphraseMasked.Password != string.Empty)
                {
                    if (this.uiPassphraseMasked.Password.Length < minimun_length || this.uiPassphraseMasked.Password.Length > maximum_length)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_PwdMinLen") + Environment.NewLine;
                        strMessage = string.Format(strMessage, minimun_length);
                    }

                    if (!Regex.Match(this.uiPassphraseMasked.Password, "[a-z]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_LowerCase") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphraseMasked.Password, "[A-Z]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_UpperCase") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphraseMasked.Password, "[0-9]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_Digit") + Environment.NewLine;
                    }

                    if (!Regex.Match(this.uiPassphraseMasked.Password, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", RegexOptions.ECMAScript).Success)
                    {
                        isSuccess = false;
                        strMessage += App.rm.GetString("L_SpecialChar") + Environment.NewLine;
                    }

                    if (isSuccess)
                    {
                        this.uiPassphraseImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                        this.uiPassphraseMasked.BorderBrush = GreyborderBrush;
                        tt.Content = App.rm.GetString("L_PassphraseSuccess");
                        this.uiPassphraseImage.ToolTip = tt;
                    }
                    else
                    {
                        this.uiPassphraseImage.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                        tt.Content = strMessage;
                        this.uiPassphraseImage.ToolTip = tt;
                        this.uiPassphraseMasked.BorderBrush = c2Redbrush;
                    }

                    // An empty confirm box keeps OK disabled even when every rule passed.
                    if (this.uiConfirmPassphrase.Password == string.Empty)
                    {
                        this.uiConfirmPassphrase.BorderBrush = GreyborderBrush;
                        this.uiConfirmImage4.Source = null;
                        this.uiOkButton.IsEnabled = false;
                    }
                    else
                    {
                        // A match needs both passing rules and equal texts. If the texts agree but
                        // a rule failed, the confirm icon and tooltip still show no-match.
                        if (isSuccess && this.uiPassphraseMasked.Password.Equals(this.uiConfirmPassphrase.Password))
                        {
                            this.uiMessageTextBoxPassphrase.Text = string.Empty;
                            this.uiConfirmImage4.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                            this.uiConfirmPassphrase.BorderBrush = GreyborderBrush;
                            confirm_tt.Content = App.rm.GetString("L_PassphraseMatch");
                            this.uiConfirmImage4.ToolTip = confirm_tt;

                            this.uiOkButton.IsEnabled = true;
                        }
                        else
                        {
                            this.uiConfirmImage4.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                            this.uiConfirmPassphrase.BorderBrush = c2Redbrush;
                            confirm_tt.Content = App.rm.GetString("L_PassphraseNoMatch");
                            this.uiConfirmImage4.ToolTip = confirm_tt;

                            this.uiOkButton.IsEnabled = false;
                        }
                    }
                }
                else
                    this.uiOkButton.IsEnabled = false;
            }
        }
        #region Bindings

        /// <summary>
        /// Checks the tabs in order (setup, system, HDD, passphrase), each only when its Add radio
        /// is selected. The first failure writes a message to that tab's message box, beeps,
        /// switches MainTab to that tab's index (0 to 3) and returns with the dialog still open. A
        /// tab with No selected stores an empty SecureString.
        /// </summary>
        void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uiAddPwdSetup.IsChecked.GetValueOrDefault())
			{
				if (string.IsNullOrEmpty(this.uiPasswordMaskedSetup.Password))
				{
					this.uiMessageTextBoxSetup.Text = App.rm.GetString("L_PasswordRequired");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 0)
						MainTab.SelectedIndex = 0;
					return;
				}
				// The confirm checks are skipped in plain mode, where the confirm box is cleared
				// and not used.
				if (string.IsNullOrEmpty(this.uiPasswordConfirmSetup.Password) && this.uiClearTextCheckSetup.IsChecked == false)
				{
					this.uiMessageTextBoxSetup.Text = App.rm.GetString("L_PasswordConfirmRequired");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 0)
						MainTab.SelectedIndex = 0;
					return;
				}
				if (this.uiPasswordMaskedSetup.Password != this.uiPasswordConfirmSetup.Password && this.uiClearTextCheckSetup.IsChecked == false)
				{
					this.uiMessageTextBoxSetup.Text = App.rm.GetString("L_PasswordMismatch");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 0)
						MainTab.SelectedIndex = 0;
					return;
				}
                // A password of exactly one space skips the length check. Any other value must
                // have 4 to 32 characters, so "abc" (length 3) gets L_PasswordInvalid and the
                // dialog switches to tab 0.
                if (this.uiPasswordMaskedSetup.Password.CompareTo(" ") != 0)
                {
                    if ((this.uiPasswordMaskedSetup.Password.Length < 4) || (this.uiPasswordMaskedSetup.Password.Length > PASSWORD_MAX_LENGTH))
                    {
                        SystemSounds.Beep.Play();
                        this.uiMessageTextBoxSetup.Text = App.rm.GetString("L_PasswordInvalid");
                        if (MainTab.SelectedIndex != 0)
                            MainTab.SelectedIndex = 0;
                        return;
                    }
                }
                _strPasswordSetup = ToSecureString(this.uiPasswordMaskedSetup.Password);
			}
			else
				_strPasswordSetup = ToSecureString(string.Empty);
			
			// Same checks as the setup tab, reporting on tab 1.
			if (this.uiAddPwdSystem.IsChecked.GetValueOrDefault())
			{
				if (string.IsNullOrEmpty(this.uiPasswordMaskedSystem.Password))
				{
					this.uiMessageTextBoxSystem.Text = App.rm.GetString("L_PasswordRequired");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 1)
						MainTab.SelectedIndex = 1;
					return;
				}
				if (string.IsNullOrEmpty(this.uiPasswordConfirmSystem.Password) && this.uiClearTextCheckSystem.IsChecked == false)
				{
					this.uiMessageTextBoxSystem.Text = App.rm.GetString("L_PasswordConfirmRequired");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 1)
						MainTab.SelectedIndex = 1;
					return;
				}
				if (this.uiPasswordMaskedSystem.Password != this.uiPasswordConfirmSystem.Password && this.uiClearTextCheckSystem.IsChecked == false)
				{
					this.uiMessageTextBoxSystem.Text = App.rm.GetString("L_PasswordMismatch");
					SystemSounds.Beep.Play();
					if (MainTab.SelectedIndex != 1)
						MainTab.SelectedIndex = 1;
					return;
				}
                // The same one-space exception and 4-to-32 length window as the setup password.
                if (this.uiPasswordMaskedSystem.Password.CompareTo(" ") != 0)
                {
                    if ((this.uiPasswordMaskedSystem.Password.Length < 4) || (this.uiPasswordMaskedSystem.Password.Length > PASSWORD_MAX_LENGTH))
                    {
                        SystemSounds.Beep.Play();
                        this.uiMessageTextBoxSystem.Text = App.rm.GetString("L_PasswordInvalid");
                        if (MainTab.SelectedIndex != 1)
                            MainTab.SelectedIndex = 1;
                        return;
                    }
                }
                _strPasswordSystem = ToSecureString(this.uiPasswordMaskedSystem.Password);
			}
			else
				_strPasswordSystem = ToSecureString(string.Empty);

            // The HDD tab gets the required, confirm and mismatch checks but no 4-character
            // minimum or 32-character maximum here.
            if (this.uiAddPwdHDD.IsChecked.GetValueOrDefault())
            {
                if (string.IsNullOrEmpty(this.uiPasswordMaskedHDD.Password))
                {
                    this.uiMessageTextBoxHDD.Text = App.rm.GetString("L_PasswordRequired");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 2)
                        MainTab.SelectedIndex = 2;
                    return;
                }
                if (string.IsNullOrEmpty(this.uiPasswordConfirmHDD.Password) && this.uiClearTextCheckHDD.IsChecked == false)
                {
                    this.uiMessageTextBoxHDD.Text = App.rm.GetString("L_PasswordConfirmRequired");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 2)
                        MainTab.SelectedIndex = 2;
                    return;
                }
                if (this.uiPasswordMaskedHDD.Password != this.uiPasswordConfirmHDD.Password && this.uiClearTextCheckHDD.IsChecked == false)
                {
                    this.uiMessageTextBoxHDD.Text = App.rm.GetString("L_PasswordMismatch");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 2)
                        MainTab.SelectedIndex = 2;
                    return;
                }
                if (this.uiPasswordMaskedHDD.Password.CompareTo(" ") != 0)
                    if (this.uiPasswordMaskedHDD.Password.Length < 1)
                    {
                        SystemSounds.Beep.Play();
                        this.uiMessageTextBoxHDD.Text = App.rm.GetString("L_PasswordInvalid");
                        if (MainTab.SelectedIndex != 2)
                            MainTab.SelectedIndex = 2;
                        return;
                    }
                _strPasswordHDD = ToSecureString(this.uiPasswordMaskedHDD.Password);
            }
            else
                _strPasswordHDD = ToSecureString(string.Empty);

            // Runs only after the three password tabs pass and before the passphrase checks, so a
            // passphrase that fails still leaves the flag set. An unchecked box leaves the flag as
            // it was.
            if (this.AbiEnable.IsChecked.GetValueOrDefault())
            {
                abienable = true;
            }

            if (this.uiAddPassphrase.IsChecked.GetValueOrDefault())
            {
                // In plain mode the plain text is copied into the masked box first, so every check
                // below and the stored value read from one box. The assignment also fires
                // PasswordChanged and the live validation.
                if (this.uiClearTextCheckPassphrase.IsChecked.GetValueOrDefault())
                    this.uiPassphraseMasked.Password = this.uiPassphrasePlain.Text;
                if (string.IsNullOrEmpty(this.uiPassphraseMasked.Password))
                {
                    this.uiMessageTextBoxPassphrase.Text = App.rm.GetString("L_PasswordRequired");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 3)
                        MainTab.SelectedIndex = 3;
                    return;
                }
                if (string.IsNullOrEmpty(this.uiConfirmPassphrase.Password) && this.uiClearTextCheckPassphrase.IsChecked == false)
                {
                    this.uiMessageTextBoxPassphrase.Text = App.rm.GetString("L_PasswordConfirmRequired");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 3)
                        MainTab.SelectedIndex = 3;
                    return;
                }
                if (this.uiPassphraseMasked.Password != this.uiConfirmPassphrase.Password && this.uiClearTextCheckPassphrase.IsChecked == false)
                {
                    this.uiMessageTextBoxPassphrase.Text = App.rm.GetString("L_PasswordMismatch");
                    SystemSounds.Beep.Play();
                    if (MainTab.SelectedIndex != 3)
                        MainTab.SelectedIndex = 3;
                    return;
                }
                // The 10 to 32 length rule and the character-class rules are checked again below,
                // as in the live validation that enables the OK button.
                if (this.uiPassphraseMasked.Password.CompareTo(" ") != 0)
                    if (this.uiPassphraseMasked.Password.Length < 1)
                    {
                        SystemSounds.Beep.Play();
                        this.uiMessageTextBoxPassphrase.Text = App.rm.GetString("L_PasswordInvalid");
                        if (MainTab.SelectedIndex != 3)
                            MainTab.SelectedIndex = 3;
                        return;
                    }
                // Final gate with the same length and character-class rules as
                // ShowValidationresultPassphrase. For example, a 9-character value is refused here
                // with L_PasswordInvalid on tab 3.
                string passphrase = this.uiPassphraseMasked.Password;
                if (passphrase.Length < 10 || passphrase.Length > PASSWORD_MAX_LENGTH ||
                    !Regex.Match(passphrase, "[a-z]", RegexOptions.ECMAScript).Success ||
                    !Regex.Match(passphrase, "[A-Z]", RegexOptions.ECMAScript).Success ||
                    !Regex.Match(passphrase, "[0-9]", RegexOptions.ECMAScript).Success ||
                    !Regex.Match(passphrase, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", RegexOptions.ECMAScript).Success)
                {
                    SystemSounds.Beep.Play();
                    this.uiMessageTextBoxPassphrase.Text = App.rm.GetString("L_PasswordInvalid");
                    if (MainTab.SelectedIndex != 3)
                        MainTab.SelectedIndex = 3;
                    return;
                }
                 _strPassphrase = ToSecureString(this.uiPassphraseMasked.Password);
            }
            else
                _strPassphrase = ToSecureString(string.Empty);


            // Reached only when every selected tab has passed and all four SecureString fields
            // have been assigned in this call.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Appends the characters one at a time, so an empty string yields an empty SecureString. A
        /// null argument throws NullReferenceException in the foreach.
        /// </summary>
        public SecureString ToSecureString(string str)
        {
            SecureString strSec = new SecureString();
            foreach (Char c in str)
                strSec.AppendChar(c);
            return strSec;
        }

        /// <summary>
        /// Each comparison lowercases type, so "Setup" and "SETUP" both match. It returns the
        /// stored instance itself, not a copy. An unknown name gets a new empty SecureString, and a
        /// null name throws NullReferenceException. Before OK succeeds, it returns the values from
        /// the field initializers or from the tabs that passed during an earlier OK attempt.
        /// </summary>
        public SecureString GetPassword(string type)
        {
            if (type.ToLower().CompareTo("setup") == 0)
                return _strPasswordSetup;

            if (type.ToLower().CompareTo("system") == 0)
                return _strPasswordSystem;

            if (type.ToLower().CompareTo("hdd") == 0)
                return _strPasswordHDD;

            if (type.ToLower().CompareTo("passphrase") == 0)
                return _strPassphrase;

            return ToSecureString("");
        }

		/// <summary>
		/// Unchecking the clear-text boxes fires their Unchecked handlers for boxes that were
		/// checked. This revalidates those tabs and, for the passphrase, copies the plain text into
		/// the masked box. The dialog then closes without setting DialogResult, and the stored
		/// values are left as they were.
		/// </summary>
		private void OnCancel(object sender, RoutedEventArgs e)
		{
			uiClearTextCheckSetup.IsChecked = false;
			uiClearTextCheckSystem.IsChecked = false;
            uiClearTextCheckHDD.IsChecked = false;
            uiClearTextCheckPassphrase.IsChecked = false;

            _dialogBox.Close();
		}

        private void OnSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (sender is TabItem)
            {
                bool isPopupValuesChanged = !App.Instance.MainViewModel.IsDataModified;
            }
        }

        #endregion

		/// <summary>
		/// On Loaded, passes the OK and Cancel buttons by reference to DynamicButtonSizeChange; the
		/// object it creates is not stored in a field.
		/// </summary>
		private void _this_Loaded(object sender, RoutedEventArgs e)
		{
            new DynamicButtonSizeChange(ref uiOkButton, ref uiCancelButton);
			
		}
    }
}
