/*
 * Lets a user type a password into a caller-supplied dialog, checks it against rules picked by the
 * main view model's mode, and returns the accepted value as a SecureString. The constructor loads
 * the rules, puts the control in the dialog and wires the handlers; each masked-box edit reruns
 * rule validation and then the confirm-box match check, both reporting through icons, tooltips,
 * Save's enabled state and a red border brush that later checks read back. A plain-text option,
 * remembered in a static field across instances, copies the password into a readable box, and
 * while uiClearTextCheck is checked no confirmation is required. After Save passes its own checks
 * and closes the dialog, GetPassword returns the value.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Security;
using ControlLibrary.Controls.Dialog;
using ControlLibrary.Properties;
using Torritix.CCTK.BusinessLogic;
using CCTK.UtilityClasses;
using Torritix.Clarity.Controls;
using CCTK.ViewModels;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for SetupPassword.xaml
    /// </summary>
    public partial class SetupPassword : System.Windows.Controls.UserControl
    {
        #region Member Variables

        /// <summary>
        /// Upper bound on password length, used both by validation and by the key handlers that
        /// block further typing.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;
        private static System.Windows.Media.Color DarkGrey =
            (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#888888");
        /// <summary>
        /// Static, so the plain-text choice made in one dialog is carried into the next one the
        /// constructor builds.
        /// </summary>
        private static bool __showPlainText = false;
        private static System.Windows.Media.Color color1 =
            (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#c20000");
        /// <summary>
        /// One shared brush instance marks a failed check; other handlers compare BorderBrush to it
        /// by reference to tell whether validation failed, which works because passing states
        /// always assign a new grey brush.
        /// </summary>
        private static System.Windows.Media.Brush c2Redbrush = new System.Windows.Media.SolidColorBrush(color1);
        private MainViewModel _viewmodel = null;
        /// <summary>
        /// Rule defaults used when no rule string applies: no minimum length and no character class
        /// required.
        /// </summary>
        private int minLen = 0;
        private bool lowerCaseRqd = false;
        private bool lupperCaseRqd = false;
        private bool digitRqd = false;
        private bool splCharRqd = false;
        /// <summary>
        /// Static and public, so it holds the type passed to the most recently constructed dialog.
        /// </summary>
        public static string PwdType = string.Empty;
        private ControlLibrary.Controls.Dialog.DialogBox _dialogBox;

        public static readonly DependencyProperty PasswordInfoProperty = DependencyProperty.Register("PasswordInfo",
            typeof(string),
            typeof(SetupPassword),
            new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Changing this property runs OnShowPlainTextOptionChanged; setting it to its current
        /// value, false by default, does not.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextProperty = DependencyProperty.Register("ShowPlainText",
            typeof(bool),
            typeof(SetupPassword),
            new UIPropertyMetadata(false,
                                   new PropertyChangedCallback(OnShowPlainTextOptionChanged)));

        public string PasswordInfo
        {
            get
            {
                return (string)GetValue(PasswordInfoProperty);
            }
            set
            {
                SetValue(PasswordInfoProperty, value);
            }
        }
        public bool ShowPlainText
        {
            get
            {
                return (bool)GetValue(ShowPlainTextProperty);
            }
            set
            {
                SetValue(ShowPlainTextProperty, value);
            }
        }

        #endregion
        #region Constructor

        bool _setActiveFocus = true;
        /// <summary>
        /// Starts empty, so GetPassword returns an empty SecureString until Save succeeds.
        /// </summary>
        SecureString _strPassword = new SecureString();

        /// <summary>
        /// Overloaded constructor allowing calls with fewer parameters.
        /// </summary>
        public SetupPassword(DialogBox dialogBox, string pwdInfoResource)
            : this(dialogBox, pwdInfoResource, string.Empty, string.Empty)
        {
        }

        public SetupPassword(DialogBox dialogBox, string pwdInfoResource, string pwdValue, string pwdtype)
        {
            // Components must exist before anything below touches the named controls.
            InitializeComponent();
            if (App.Instance.MainViewModel != null)
                this._viewmodel = App.Instance.MainViewModel;
            // Needs _viewmodel already set because it reads ViewMode; it also has to run before
            // the initial value is assigned below, since those assignments fire the validation
            // handlers that use the rules.
            this.getPasswordRules();
            _dialogBox = dialogBox;
            this._dialogBox.MainContent = this;
            Console.WriteLine("Visibility Settings of the dialog box: " + _dialogBox.showHeader.ToString());
            uiSaveButton.Click += new RoutedEventHandler(uiSaveButton_Click);
            uiCancelButton.Click += new RoutedEventHandler(uiCancelButton_Click);
            uiPasswordMasked.PasswordChanged += new RoutedEventHandler(uiPasswordMask_TextChanged);
            uiPasswordMasked.GotFocus += new RoutedEventHandler(uiPasswordMasked_GotFocus);
            uiPasswordMasked.LostFocus += new RoutedEventHandler(uiPasswordMasked_LostFocus);
            uiPasswordPlain.GotFocus += new RoutedEventHandler(uiPasswordPlain_GotFocus);
            uiPasswordPlain.LostFocus += new RoutedEventHandler(uiPasswordPlain_LostFocus);
            labelEnterPassword.GotFocus += new RoutedEventHandler(labelEnterPassword_GotFocus);
            uiPasswordConfirm.PasswordChanged += new RoutedEventHandler(uiPassword_TextChanged);
            uiPasswordConfirm.GotFocus += new RoutedEventHandler(uiPasswordConfirm_GotFocus);
            uiPasswordConfirm.LostFocus += new RoutedEventHandler(uiPasswordConfirm_LostFocus);
            labelConfirmPassword.GotFocus += new RoutedEventHandler(labelConfirmPassword_GotFocus);
            uiPasswordPlain.TextChanged += new TextChangedEventHandler(uiPasswordPlain_TextChanged);
            this._dialogBox.Activated += new EventHandler(_dialogBox_Activated);
            // A missing resource yields null, which is shown as an empty info text instead.
            string label = App.rm.GetString(pwdInfoResource);
            this.PasswordInfo = (label == null) ? string.Empty : label;
            // Handlers are attached by now, so a prefilled value is validated at once and the
            // status icon reflects it when the dialog opens.
            this.uiPasswordMasked.Password = pwdValue;
            this.uiPasswordPlain.Text = pwdValue;
            // Restores the plain-text choice from the previous dialog; the change callback runs
            // only when that choice is true, the one value differing from the default.
            this.ShowPlainText = __showPlainText;
            PwdType = pwdtype;
        }

        /// <summary>
        /// Loads minLen and the four character-class flags from a rule string of five
        /// comma-separated fields: minimum length, then 1 or 0 for lower case, upper case, digit
        /// and special character. For example "8,1,0,1,0" gives a minimum of 8 with a lower-case
        /// letter and a digit required. If the view mode matches none of the listed modes the
        /// string stays empty and the defaults remain.
        /// </summary>
        public void getPasswordRules()
        {
            string passwordRulesValue = string.Empty;
            string[] tmpStr = new string[5];
            //Choose caller depending on intended viewmode. 
            if (this._viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                passwordRulesValue = CCCTKOperations.GenericPwdRulesVal;

            else if (this._viewmodel.ViewMode == SelectFileViewModes.HOST)
                passwordRulesValue = CCCTKOperations.HostPwdRulesVal;

            else if (this._viewmodel.ViewMode == SelectFileViewModes.SAVED ||
                     this._viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                passwordRulesValue = CCCTKOperations.SavedPwdRulesVal;

            // This exact string defers to the StrongPassword option: Enabled means at least 8
            // characters with lower and upper case, any other value means at least 4 with no class
            // required. If no such option is in the collection the fields keep their current
            // values.
            if (passwordRulesValue == "4,0,0,0,0")
            {
                // get the minimum length of Strong password

                foreach(CCTK.DataClasses.Option option in App.Instance.MainViewModel.OptionsCollectionInView)
                {
                    if (option.OptionName == "StrongPassword")
                    {
                        string notSpecifiedValue = ControlLibrary.Properties.Resources.ResourceManager.GetString("L_NotSpecified") ?? "Not Specified";
                        if (option.ValuetoSet != notSpecifiedValue && option.ValuetoSet == "Enabled")
                        {
                            lowerCaseRqd = true;
                            lupperCaseRqd = true;
                            minLen = 8;                            
                            digitRqd = false;
                            splCharRqd = false;
                           
                        } else
                        {
                            lowerCaseRqd = false;
                            lupperCaseRqd = false;
                            minLen = 4;            
                            digitRqd = false;
                            splCharRqd = false;
                        }
                        // Stops at the first StrongPassword option, so later options with that
                        // name are ignored.
                        return;
                    }
                }
                
            }
            else if (!String.IsNullOrEmpty(passwordRulesValue))
            {
                // Expects at least five fields with a numeric first one; a shorter string would
                // index past the array, and a non-numeric length makes Convert.ToInt16 throw.
                tmpStr = passwordRulesValue.Split(',');
                this.minLen = Convert.ToInt16(tmpStr[0]);
                // Only the exact text "1" turns a rule on; any other value, including "true",
                // leaves it off.
                lowerCaseRqd = tmpStr[1] == "1" ? true : false;
                lupperCaseRqd = tmpStr[2] == "1" ? true : false;
                digitRqd = tmpStr[3] == "1" ? true : false;
                splCharRqd = tmpStr[4] == "1" ? true : false;
            }

        }

        /// <summary>
        /// Validate the entered password and update icon and tooltip accordingly
        /// </summary>
        private void passwordValidation()
        {
            bool allGood = true;
            string uipwdTooltip = string.Empty;
            ToolTip myToolTip = new Torritix_ToolTip();
            // Any character from 0x00 to 0x1F or 0x7F to 0xFF fails here, which includes Latin-1
            // letters such as é; characters above 0xFF are not matched. When this fires no other
            // rule is checked, so the tooltip carries only this message.
            if (Regex.Match(uiPasswordMasked.Password, "[\\x00-\\x1F\\x7F-\\xFF]", RegexOptions.ECMAScript).Success)
            {
                allGood = false;
                uipwdTooltip = App.rm.GetString("L_NonPrintableCharacter") + System.Environment.NewLine;
                uipwdTooltip = string.Format(uipwdTooltip, minLen);
            }
            else
            {
                // Example with minLen 8 and lower and upper case required: "abc" fails here and
                // then also gets the upper-case line appended, giving a two-line tooltip.
                if (uiPasswordMasked.Password.Length < minLen || uiPasswordMasked.Password.Length > PASSWORD_MAX_LENGTH)
                {
                    allGood = false;
                    uipwdTooltip = App.rm.GetString("L_PwdMinLen") + System.Environment.NewLine;
                    uipwdTooltip = string.Format(uipwdTooltip, minLen);
                }
                if ((lowerCaseRqd == true) && (!Regex.Match(uiPasswordMasked.Password, "[a-z]", RegexOptions.ECMAScript).Success))
                {
                    allGood = false;
                    uipwdTooltip = uipwdTooltip + App.rm.GetString("L_LowerCase") + System.Environment.NewLine;
                }
                if ((lupperCaseRqd == true) && (!Regex.Match(uiPasswordMasked.Password, "[A-Z]", RegexOptions.ECMAScript).Success))
                {
                    allGood = false;
                    uipwdTooltip = uipwdTooltip + App.rm.GetString("L_UpperCase") + System.Environment.NewLine;
                }
                if ((digitRqd == true) && (!Regex.Match(uiPasswordMasked.Password, "[0-9]", RegexOptions.ECMAScript).Success))
                {
                    allGood = false;
                    uipwdTooltip = uipwdTooltip + App.rm.GetString("L_Digit") + System.Environment.NewLine;
                }
                // The class covers the ASCII punctuation ranges, that is every printable non-space
                // character that is neither a letter nor a digit.
                if ((splCharRqd == true) && (!Regex.Match(uiPasswordMasked.Password, "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]", RegexOptions.ECMAScript).Success))
                {
                    allGood = false;
                    uipwdTooltip = uipwdTooltip + App.rm.GetString("L_SpecialChar") + System.Environment.NewLine;
                }
            }
            if (allGood)
            {
                uiPasswordImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                myToolTip.Content = App.rm.GetString("L_PwdSuccess");
                uiPasswordImage1.ToolTip = myToolTip;
                uiPasswordMasked.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                uiPasswordPlain.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                // Save is enabled here only when the plain box also holds text; otherwise its
                // current state is kept and uiPassword_TextChanged, which runs next, decides it.
                if (uiPasswordPlain.Text.Length > 0)
                {
                    uiSaveButton.IsEnabled = true;
                }
            }
            else
            {
                uiPasswordImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                myToolTip.Content = uipwdTooltip;
                uiPasswordImage1.ToolTip = myToolTip;
                // The shared red brush itself is assigned, so the reference checks elsewhere
                // recognise this failure.
                uiPasswordMasked.BorderBrush = c2Redbrush;
                uiPasswordPlain.BorderBrush = c2Redbrush;
                uiSaveButton.IsEnabled = false;
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// A password of exactly one space is accepted without any rule check, matching the
        /// exemption in Save, and enables Save only when uiClearTextCheck is checked. Every other
        /// value is validated first and then matched against the confirm box, an order that matters
        /// because the match check reads the border brush the validation just set.
        /// </summary>
        private void uiPasswordMask_TextChanged(object sender, RoutedEventArgs e)
        {
            if (uiPasswordMasked.Password.Length == 1 && uiPasswordMasked.Password == " ")
            {
                ToolTip myToolTip = new Torritix_ToolTip();
                uiPasswordImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                myToolTip.Content = App.rm.GetString("L_PwdSuccess");
                uiPasswordImage1.ToolTip = myToolTip;
                uiPasswordMasked.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                uiPasswordPlain.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                if (uiClearTextCheck.IsChecked == true)
                {
                    uiSaveButton.IsEnabled = true;
                }
            }
            else
            {
                passwordValidation();
                uiPassword_TextChanged(sender, e);
            }
        }
        /// <summary>
        /// Keeps keyboard focus on the password box that already holds text when the dialog is first activated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _dialogBox_Activated(object sender, EventArgs e)
        {
            // The flag makes this run on the first activation only, so later reactivations do not
            // pull focus back.
            if (_setActiveFocus)
            {
                if (__showPlainText && this.uiPasswordPlain.Text.Length > 0)
                    Keyboard.Focus(this.uiPasswordPlain);
                else if (!__showPlainText && this.uiPasswordMasked.Password.Length > 0)
                    Keyboard.Focus(this.uiPasswordMasked);
                _setActiveFocus = false;
            }
        }

        /// <summary>
        /// The labels sit over the boxes as placeholder text; clicking one passes focus to its box.
        /// </summary>
        private void labelEnterPassword_GotFocus(object sender, EventArgs e)
        {
            uiPasswordMasked.Focus();
        }
        private void uiPasswordMasked_GotFocus(object sender, EventArgs e)
        {
            labelEnterPassword.Text = "";
        }
        private void uiPasswordMasked_LostFocus(object sender, EventArgs e)
        {
            // Restores the placeholder only when the box was left empty.
            if (uiPasswordMasked.Password == string.Empty)
                labelEnterPassword.Text = App.rm.GetString("L_EnterPwd");
            else
                labelEnterPassword.Text = "";
        }
        private void uiPasswordPlain_GotFocus(object sender, EventArgs e)
        {
            labelEnterPassword.Text = "";
        }
        private void uiPasswordPlain_LostFocus(object sender, EventArgs e)
        {
            // Checks the masked box, which every plain-box edit is copied into.
            if (uiPasswordMasked.Password == string.Empty)
                labelEnterPassword.Text = App.rm.GetString("L_EnterPwd");
            else
                labelEnterPassword.Text = "";
        }

        private void labelConfirmPassword_GotFocus(object sender, EventArgs e)
        {
            uiPasswordConfirm.Focus();
        }
        private void uiPasswordConfirm_GotFocus(object sender, EventArgs e)
        {
            labelConfirmPassword.Text = "";
        }
        private void uiPasswordConfirm_LostFocus(object sender, EventArgs e)
        {
            if (uiPasswordConfirm.Password == string.Empty)
                labelConfirmPassword.Text = App.rm.GetString("L_ConfirmPassword");
            else
                labelConfirmPassword.Text = "";
        }

        /// <summary>
        /// Static callback, so it first records the new value in the shared field and then updates
        /// the instance whose property changed. Turning plain text on copies the masked password
        /// into the plain box and enables Save unless it is empty or the red brush marks it
        /// invalid; turning it off empties the confirm box and disables Save so the password has to
        /// be confirmed again.
        /// </summary>
        private static void OnShowPlainTextOptionChanged(DependencyObject instance,
                                                         DependencyPropertyChangedEventArgs args)
        {
            __showPlainText = (bool)args.NewValue;
            SetupPassword setupPassword = instance as SetupPassword;

            if (setupPassword != null)
            {
                if (__showPlainText)
                {
                    setupPassword.uiPasswordPlain.Text = setupPassword.uiPasswordMasked.Password;
                    if ((setupPassword.uiPasswordPlain.Text == string.Empty) || (setupPassword.uiPasswordPlain.BorderBrush == SetupPassword.c2Redbrush))
                    {
                        setupPassword.uiSaveButton.IsEnabled = false;
                    }
                    else
                    {
                        setupPassword.uiSaveButton.IsEnabled = true;
                    }
                }
                else
                {
                    setupPassword.uiPasswordConfirm.Password = string.Empty;
                    setupPassword.uiSaveButton.IsEnabled = false;
                }
            }
        }

        private void uiPasswordPlain_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Writing to the masked box raises its PasswordChanged, so plain-text edits go through
            // the same validation as masked ones.
            uiPasswordMasked.Password = uiPasswordPlain.Text;
            if (uiPasswordPlain.Text == string.Empty)
            {
                uiSaveButton.IsEnabled = false;
            }
        }


        private void enterPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Once 32 characters are in, any key other than an edit or navigation key is swallowed
            // and an alert is shown, so the length cannot grow by typing.
            if (this.uiPasswordMasked.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        private void confirmPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.uiPasswordConfirm.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }

        /// <summary>
        /// With uiClearTextCheck checked no confirmation is needed and Save is enabled unless the
        /// masked box carries the red brush. Otherwise the confirm box decides: empty clears its
        /// icon and disables Save, equal text shows a match only if the main password passed
        /// validation, and unequal non-empty text shows a mismatch.
        /// </summary>
        private void uiPassword_TextChanged(object sender, EventArgs e)
        {
            if (uiClearTextCheck.IsChecked == true)
            {
                if ((uiPasswordMasked.BorderBrush != c2Redbrush))
                {
                    uiSaveButton.IsEnabled = true;
                }
            }
            else
            {
                if (uiPasswordConfirm.Password == string.Empty)
                {
                    this.uiConfirmImage1.Source = null;
                    this.uiPasswordConfirm.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                    this.uiSaveButton.IsEnabled = false;
                }
                else if (uiPasswordMasked.Password == uiPasswordConfirm.Password)
                {
                    ToolTip myToolTip = new Torritix_ToolTip();

                    // Equal text still counts as a failure when the first password broke a rule,
                    // so the mismatch icon and disabled Save keep an invalid password from being
                    // saved.
                    if ((uiPasswordMasked.BorderBrush == c2Redbrush))
                    {
                        uiConfirmImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                        myToolTip.Content = App.rm.GetString("L_PwdNoMatch");
                        uiConfirmImage1.ToolTip = myToolTip;
                        uiPasswordMasked.BorderBrush = c2Redbrush;
                        uiPasswordConfirm.BorderBrush = c2Redbrush;
                        uiSaveButton.IsEnabled = false;
                    }
                    else
                    {
                        uiConfirmImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusYes.png", UriKind.Relative));
                        myToolTip.Content = App.rm.GetString("L_PwdMatch");
                        uiConfirmImage1.ToolTip = myToolTip;
                        uiSaveButton.IsEnabled = true;
                        uiPasswordMasked.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                        uiPasswordConfirm.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
                    }
                }
                // Not an else branch, but its condition excludes both cases above, so at most one
                // branch runs. Example: "abc1" against "abc" lands here and marks only the confirm
                // box red.
                if ((uiPasswordMasked.Password != uiPasswordConfirm.Password) && (uiPasswordConfirm.Password != string.Empty))
                {
                    uiConfirmImage1.Source = new BitmapImage(new Uri("/ControlLibrary;Component/Images/iconStatusNo.png", UriKind.Relative));
                    ToolTip myToolTip = new Torritix_ToolTip();
                    myToolTip.Content = App.rm.GetString("L_PwdNoMatch");
                    uiConfirmImage1.ToolTip = myToolTip;
                    uiPasswordConfirm.BorderBrush = c2Redbrush;
                    uiSaveButton.IsEnabled = false;
                }
            }
        }

        private void uiCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaves _strPassword as it was, so after Cancel GetPassword still returns an empty
            // SecureString.
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        private void uiSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order, and the first failure beeps and returns with the dialog still
            // open.
            if (string.IsNullOrEmpty((uiPasswordMasked.Password)))
            {
                uiPasswordMasked.BorderBrush = c2Redbrush;
                uiPasswordConfirm.BorderBrush = c2Redbrush;
                System.Media.SystemSounds.Beep.Play();
                return;
            }
            else if ((string.IsNullOrEmpty(uiPasswordConfirm.Password)) && (this.uiClearTextCheck.IsChecked == false))
            {
                uiPasswordMasked.BorderBrush = c2Redbrush;
                uiPasswordConfirm.BorderBrush = c2Redbrush;
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            if ((uiPasswordMasked.Password != uiPasswordConfirm.Password) && (this.uiClearTextCheck.IsChecked == false))
            {
                uiPasswordMasked.BorderBrush = c2Redbrush;
                uiPasswordConfirm.BorderBrush = c2Redbrush;
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            // A single space bypasses the length check; any other value must be 4 to 32 characters
            // here, independent of the loaded rules.
            if (uiPasswordMasked.Password.CompareTo(" ") != 0)
            {
                if (uiPasswordMasked.Password.Length < 4 || uiPasswordMasked.Password.Length > 32)
                {
                    System.Media.SystemSounds.Beep.Play();
                    App.Instance.ShowWindowAlert("L_EnterPassword");
                    return;
                }
            }

            //Read the required password
            _strPassword = this.ToSecureString(this.uiPasswordMasked.Password);
            // Setting DialogResult before Close lets the code that showed the dialog see the
            // success.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }


        /// <summary>
        /// Returns the value stored by the last successful Save; it is meant to be read after the
        /// dialog closes.
        /// </summary>
        public SecureString GetPassword()
        {
            return _strPassword;
        }

        /// <summary>
        /// Appends each character in order; an empty string gives an empty SecureString.
        /// </summary>
        public SecureString ToSecureString(string str)
        {
            SecureString strSecureString = new SecureString();
            foreach (char item in str)
            {
                strSecureString.AppendChar(item);
            }
            return strSecureString;
        }
        #endregion

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands both buttons to DynamicButtonSizeChange by reference once the control has
            // loaded.
            new CCTK.UtilityClasses.DynamicButtonSizeChange(ref this.uiSaveButton, ref this.uiCancelButton);
        }

        /// <summary>
        /// Back in confirm mode the confirm box needs its placeholder and a neutral icon and border
        /// again; the enter placeholder is restored too when no password has been typed.
        /// </summary>
        private void uiClearTextCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            if (uiPasswordMasked.Password != string.Empty)
            {
                labelConfirmPassword.Text = App.rm.GetString("L_ConfirmPassword");
            }
            else
            {
                labelEnterPassword.Text = App.rm.GetString("L_EnterPwd");
                labelConfirmPassword.Text = App.rm.GetString("L_ConfirmPassword");
            }
            uiConfirmImage1.Source = null;
            uiPasswordConfirm.BorderBrush = new System.Windows.Media.SolidColorBrush(DarkGrey);
        }
    }
}
