namespace CCTK.NewViews
{
    using System;
    using System.ComponentModel;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using CCTK.Views;
    using Torritix.Clarity.MVVM;

    /// <summary>
    /// Interaction logic for ProxyView.xaml
    /// </summary>
    public partial class ProxyView : UserControl
    {
        private bool _serverEnabled = false;
        private bool _portEnabled = false;
        private bool _useAuthenticationEnabled = false;
        private bool _useAuthenticationIsEnabled = false;

        private bool _showPasswordIsEnabled;   // Is show password state enabled?
        private bool _showPasswordIsChecked;   // Show the password as plain text (instead of masked)?

        private bool _mandatoryServerTextIsEnabled = false;
        private bool _mandatoryUnameTextIsEnabled = false;
        private bool _validatePortIsEnabled = false;
        private bool _validateServerIsEnabled = false;

        private const int _proxyPortMaxValue = 65535; // max value for port number as per spec
        private const int _validServerNameLength = 253;     // DNS requires that server names be limited to 253 characters
        private const int _serverNameLabelMaxLength = 63;   // Invidual server name labels are limited to 63 characters

        private bool _serverValidationResult = false;
        private bool _portValidationResult = false;

        private bool _inPropertyChangedHandler = false;

        private DelegateCommand<bool> _delegateDefaultProxy;


        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyView"/> class.
        /// </summary>
        public ProxyView()
        {
            this.InitializeComponent();
            this.DataContext = this;

            // CustomProxySettings model binding
            this.PropertyChanged += ProxySettingsViewModelBase_PropertyChanged;

            // initial run
            this.OnNewSession();

            // Setting IsChecked raises the Checked handlers. These write UseDefaultProxy back and
            // call OnNewSession again.
            if (Settings.General.CustomProxySettings.UseDefaultProxy)
            {
                this.defaultProxy.IsChecked = true;
                this.customProxy.IsChecked = false;
            }
            else
            {
                this.defaultProxy.IsChecked = false;
                this.customProxy.IsChecked = true;

                // Each setter writes both the settings and the matching control, so the fields
                // show the stored values.
                this.Server = Settings.General.CustomProxySettings.Server;
                this.Port = Settings.General.CustomProxySettings.Port;
                this.UserName = Settings.General.CustomProxySettings.ProxyAuthentication.UserName;
                // This setter also enables or disables the authentication fields to match.
                this.UseAuthentication = Settings.General.CustomProxySettings.UseAuthentication;
                // A password is loaded only when one is stored. Otherwise both password boxes keep
                // their empty initial state.
                if (!string.IsNullOrEmpty(Settings.General.CustomProxySettings.ProxyAuthentication.Password))
                {
                    this.Password = CCTK.Converters.PasswordManager.ConvertStringToSecureString(Settings.General.CustomProxySettings.ProxyAuthentication.Password);
                }
            }
        }

        private void DefaultProxyChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting this flag first matters, because OnNewSession reads UseDefaultProxy to
                // decide whether the fields are enabled.
                Settings.General.CustomProxySettings.UseDefaultProxy = true;
                // Only the text box is cleared here. The stored port changes only when Port is set
                // or when the port box loses focus.
                this.port.Text = string.Empty;
                this.OnNewSession();
            }
            catch (Exception ex)
            {
                // Walks to the innermost exception so that the root cause's message is written.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                Console.WriteLine(ex.Message);
            }
        }

        private void CustomProxyChecked(object sender, RoutedEventArgs e)
        {
            Settings.General.CustomProxySettings.UseDefaultProxy = false;
            this.OnNewSession();
        }

        /// <summary>
        /// Rejects any typed chunk that does not parse as an integer, so letters, "-" and "+" never
        /// reach the port box.
        /// </summary>
        private void PortPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The parsed value is discarded; only whether the parse throws matters.
                Int32.Parse(e.Text);
            }
            catch (Exception)
            {
                e.Handled = true;
            }
        }

        private void onServerLostFocus(object sender, RoutedEventArgs e)
        {
            // The settings are updated on focus loss rather than on every keystroke. Validation
            // therefore runs only once the field is left.
            Settings.General.CustomProxySettings.Server = this.server.Text;
            this.ValidateProxySettings();
        }

        private void onPortLostFocus(object sender, RoutedEventArgs e)
        {
            Settings.General.CustomProxySettings.Port = this.port.Text;
            this.ValidateProxySettings();
        }

        private void onUserAuthenticaotionChanged(object sender, RoutedEventArgs e)
        {
            // The checkbox is two-state, so IsChecked is always true or false here.
            this.UseAuthentication = this.useAuth.IsChecked.Value;
            this.ValidateProxySettings();
        }

        private void onUsernameLostFocus(object sender, RoutedEventArgs e)
        {
            Settings.General.CustomProxySettings.ProxyAuthentication.UserName = this.proxyUserName.Text;
            this.ValidateProxySettings();
        }

        private void onProxyPasswordTextLostFocus(object sender, RoutedEventArgs e)
        {
            // The password is saved from whichever box is visible and losing focus. The two boxes
            // are synchronised only when "Show password" is toggled.
            Settings.General.CustomProxySettings.ProxyAuthentication.Password = this.proxyPasswordText.Text;
        }

        private void onPwdProxyLostFocus(object sender, RoutedEventArgs e)
        {
            Settings.General.CustomProxySettings.ProxyAuthentication.Password = this.pwdProxy.Password;
        }

        private void onShowPasswordClick(object sender, RoutedEventArgs e)
        {
            this.ShowPasswordIsChecked = this.showPwd.IsChecked.Value;
        }

        /// <summary>
        ///  This is the string format for proxy server and proxy port combined. This server and port pair must be a valid
        ///  IP address with optional port number. The server setting can either be a literal hostname or an IP address,
        ///  but it must be a literal and not a wildcard. 
        /// </summary>
        public string Server
        {
            get
            {
                return Settings.General.CustomProxySettings.Server;
            }

            set
            {
                Settings.General.CustomProxySettings.Server = value;
                this.server.Text = value;
            }
        }

        /// <summary>
        /// This property sets the state of the server text box.
        /// </summary>
        public bool ServerEnabled
        {
            get
            {
                return this._serverEnabled;
            }

            set
            {
                this._serverEnabled = value;
                this.server.IsEnabled = value;
                if (value)
                {
                    // The server asterisk follows the enabled state, so it marks the field as
                    // required only for a custom proxy.
                    this.serverMandatoryField1.Visibility = Visibility.Visible;
                }
                else
                {
                    this.serverMandatoryField1.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Show the password as plain text (instead of masked)?
        /// </summary>
        public bool ShowPasswordIsChecked
        {
            get
            {
                return this._showPasswordIsChecked;
            }

            set
            {
                this._showPasswordIsChecked = value;
                this.showPwd.IsChecked = value;

                // The box being shown is filled from the one being hidden before it becomes
                // visible. This way the user always sees the latest value, whichever box it was
                // typed into.
                if (value == false)
                {
                    this.pwdProxy.Visibility = Visibility.Visible;
                    this.proxyPasswordText.Visibility = Visibility.Hidden;
                    this.pwdProxy.Password = this.proxyPasswordText.Text;
                }
                else
                {
                    this.pwdProxy.Visibility = Visibility.Hidden;
                    // The masked value is copied before the plain box is made visible, so the old
                    // text is never shown.
                    this.proxyPasswordText.Text = this.pwdProxy.Password;
                    this.proxyPasswordText.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Is ShowPassword state enabled?
        /// </summary>
        public bool ShowPasswordIsEnabled
        {
            get
            {
                return this._showPasswordIsEnabled;
            }

            set
            {
                this._showPasswordIsEnabled = value;
                this.showPwd.IsEnabled = value;
            }
        }

        /// <summary>
        /// This property sets whether the user authentication is used to access proxy.
        /// </summary>
        public bool UseAuthentication
        {
            get
            {
                return Settings.General.CustomProxySettings.UseAuthentication;
            }

            set
            {
                // Writes the settings and then updates every dependent control. The username
                // asterisk follows this value directly.
                Settings.General.CustomProxySettings.UseAuthentication = value;
                this.useAuth.IsChecked = value;
                this.proxyUserName.IsEnabled = value;
                this.proxyPasswordText.IsEnabled = value;
                this.pwdProxy.IsEnabled = value;
                // The "Show password" checkbox follows authentication here. OnNewSession disables
                // it again through ShowPasswordIsEnabled.
                this.showPwd.IsEnabled = value;

                if (value)
                {
                    this.usernameMandatoryField1.Visibility = Visibility.Visible;
                }
                else
                {
                    this.usernameMandatoryField1.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        ///  Tells whether the default proxy information from the OS can be used by the DTK
        ///  If this parameter is provided and if the value is true, the default proxy inform
        ///  ation in the OS is tried for validity against communication server and if the va
        ///  lidation is successful, the default proxy information encountered during the val
        ///  idation is used for connection attempt between the client and server. This parameter
        ///  can be used with this option to validate the default proxy information on the sys
        ///  tem with communication servers. 
        ///  Note: If any custom proxy settings specified by the user (in order to validate aga
        ///  inst the communication servers) as the argument to validation, this parameter is
        ///  ignored and the user specified custom proxy information used yet to attempt access
        ///  to communication servers.
        /// </summary>
        public bool UseDefaultProxyEnabled
        {
            get
            {
                // Always true.
                return true;
            }
        }
        
        
        /// <summary>
        /// This property sets whether the default proxy information from the OS can be used by the DTK.
        /// </summary>
        public bool UseDefaultProxy
        {
            get
            {
                return Settings.General.CustomProxySettings.UseDefaultProxy;
            }

            set
            {
                Settings.General.CustomProxySettings.UseDefaultProxy = value;
            }
        }

        /// <summary>
        /// This property sets the state of the port text Box.
        /// </summary>
        public bool PortEnabled
        {
            get
            {
                return this._portEnabled;
            }

            set
            {
                this._portEnabled = value;
                this.port.IsEnabled = value;
            }
        }

        /// <summary>
        /// This property sets the state of the authentication checkbox.
        /// </summary>
        public bool UseAuthenticationEnabled
        {
            get
            {
                return this._useAuthenticationEnabled;
            }

            set
            {
                this._useAuthenticationEnabled = value;
                this.useAuth.IsEnabled = value;
            }
        }

        /// <summary>
        /// This property sets whether the proxy is used for authentication.
        /// </summary>
        public bool UseAuthenticationIsEnabled
        {
            get
            {
                return this._useAuthenticationIsEnabled;
            }

            set
            {
                this._useAuthenticationIsEnabled = value;
                this.proxyUserName.IsEnabled = value;
                this.proxyPasswordText.IsEnabled = value;
                this.pwdProxy.IsEnabled = value;
                // The asterisk shows only when the fields are enabled and authentication is
                // chosen. Either one alone is not enough.
                if (value && UseAuthentication)
                {
                    this.usernameMandatoryField1.Visibility = Visibility.Visible;
                }
                else
                {
                    this.usernameMandatoryField1.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// This property sets the password string which needs to be used while accessing proxy.
        /// </summary>
        public SecureString Password
        {
            get
            {
                // Builds a new SecureString from the stored string on every read.
                return CCTK.Converters.PasswordManager.ConvertStringToSecureString(Settings.General.CustomProxySettings.ProxyAuthentication.Password);
            }

            set
            {
                // The settings hold the password as a plain string. Both password boxes are set to
                // the same value, so toggling visibility shows a consistent value.
                Settings.General.CustomProxySettings.ProxyAuthentication.Password = CCTK.Converters.PasswordManager.ConvertSecureStringToString(value);
                proxyPasswordText.Text = CCTK.Converters.PasswordManager.ConvertSecureStringToString(value);
                pwdProxy.Password = CCTK.Converters.PasswordManager.ConvertSecureStringToString(value);
            }
        }

        /// <summary>
        ///  This property sets the port string in the combined proxy port specifier when the custom proxy port value is provided.
        /// </summary>
        public string Port
        {
            get
            {
                return Settings.General.CustomProxySettings.Port;
            }

            set
            {
                Settings.General.CustomProxySettings.Port = value;
                this.port.Text = value;
            }
        }

        /// <summary>
        ///  This property sets the Username string which needs to be used for accessing proxy.
        /// </summary>
        public string UserName
        {
            get
            {
                return Settings.General.CustomProxySettings.ProxyAuthentication.UserName;
            }

            set
            {
                Settings.General.CustomProxySettings.ProxyAuthentication.UserName = value;
                this.proxyUserName.Text = value;
            }
        }

        /// <summary>
        /// This property sets the visibility of the mandatory * sign.
        /// </summary>
        public bool MandatoryServerTextIsEnabled
        {
            get
            {
                return this._mandatoryServerTextIsEnabled;
            }

            set
            {
                this._mandatoryServerTextIsEnabled = value;
                if (value)
                {
                    this.serverValidate1.Visibility = Visibility.Visible;
                }
                else
                {
                    this.serverValidate1.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// This property sets the visibility of the mandatory * sign.
        /// </summary>
        public bool MandatoryUnameTextIsEnabled
        {
            get
            {
                return this._mandatoryUnameTextIsEnabled;
            }

            set
            {
                this._mandatoryUnameTextIsEnabled = value;
                if (value)
                {
                    this.usernameValidate.Visibility = Visibility.Visible;
                }
                else
                {
                    this.usernameValidate.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// This property sets the visibility of the port validation sign.
        /// </summary>
        public bool ValidatePortIsEnabled
        {
            get
            {
                return this._validatePortIsEnabled;
            }

            set
            {
                this._validatePortIsEnabled = value;
                if (value)
                {
                    // The port asterisk appears only alongside the "invalid port" message. The
                    // port is otherwise optional.
                    this.portMendatoryField1.Visibility = Visibility.Visible;
                    this.portValidate.Visibility = Visibility.Visible;
                }
                else
                {
                    this.portMendatoryField1.Visibility = Visibility.Hidden;
                    this.portValidate.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// This property sets the visibility of the port server sign.
        /// </summary>
        public bool ValidateServerIsEnabled
        {
            get
            {
                return this._validateServerIsEnabled;
            }

            set
            {
                this._validateServerIsEnabled = value;
                if (value)
                {
                    // The second server asterisk pairs with the "invalid server" message. The
                    // first asterisk belongs to the required state set by ServerEnabled.
                    this.serverMandatoryField2.Visibility = Visibility.Visible;
                    this.serverValidate2.Visibility = Visibility.Visible;
                }
                else
                {
                    this.serverMandatoryField2.Visibility = Visibility.Hidden;
                    this.serverValidate2.Visibility = Visibility.Hidden;
                }
            }
        }

        private void ProxySettingsViewModelBase_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Re-entry guard. Validation and the enabled-state updates set other properties, and
            // those may raise PropertyChanged again; while the flag is set, nested notifications
            // are ignored.
            if (this._inPropertyChangedHandler)
            {
                return;
            }
            this._inPropertyChangedHandler = true;
            // True means the custom proxy is selected; the fields are enabled and validated only
            // in that state.
            var currentState = (this.UseDefaultProxy == false);
            var propertyName = e.PropertyName;
            // An empty name means every property may have changed. That case, and a change of
            // proxy type or of authentication, needs the enabled state recomputed before
            // validating.
            if (string.IsNullOrEmpty(propertyName) || propertyName.Equals("UseDefaultProxy") || propertyName.Equals("UseAuthentication"))
            {
                this.UpdateEnabledState(currentState);
                if (currentState)
                {
                    this.ValidateProxySettings();
                }
            }
            else if (currentState)
            {

                // Other property names do not affect validation, so they are ignored.
                if (propertyName.Equals("Server") || propertyName.Equals("Port") || propertyName.Equals("UserName") || propertyName.Equals("Password"))
                {
                    this.ValidateProxySettings();
                }
            }
            // The flag is cleared only here, so the guard holds for the whole body above.
            this._inPropertyChangedHandler = false;
        }

        /// <summary>
        /// This is to reload data when switch from other tab to this tab
        /// </summary>
        public void OnNewSession()
        {
            // Show password starts disabled in each session; EnableShowPassword turns it back on.
            this.ShowPasswordIsEnabled = false;
            var currentState = (this.UseDefaultProxy == false);
            // The enabled state is applied before validating, so that when the default proxy is
            // chosen, the markers are cleared rather than left from an earlier session.
            this.UpdateEnabledState(currentState);
            if (currentState)
            {
                this.ValidateProxySettings();
            }
        }

        /// <summary>
        /// Restore default
        /// </summary>
        public void RestoreDefault()
        {
            // The proxy type is reset first. UseAuthentication = false then disables the username
            // and password fields before they are cleared.
            this.UseDefaultProxy = true;
            this.Server = string.Empty;
            this.Port = string.Empty;
            this.UseAuthentication = false;
            this.UseAuthenticationEnabled = false;
            this.UserName = string.Empty;
            // The empty password goes through the Password setter, so the settings and both
            // password boxes are cleared together.
            Password = CCTK.Converters.PasswordManager.ConvertStringToSecureString(string.Empty);
        }

        /// <summary>
        /// To update the state of the page.
        /// </summary>
        private void UpdateEnabledState(bool state)
        {
            // The server, port and authentication checkbox are enabled only for a custom proxy.
            this.ServerEnabled = state;
            this.PortEnabled = state;
            this.UseAuthenticationEnabled = state;
            // Leaving custom mode hides every server and port marker. Otherwise messages from the
            // last validation would stay on disabled fields.
            if (!state)
            {
                this.ValidateServerIsEnabled = false;
                this.ValidatePortIsEnabled = false;
                this.MandatoryServerTextIsEnabled = false;
            }

            // The username and password fields are enabled only when a custom proxy is chosen and
            // authentication is checked. For example, custom with authentication unchecked leaves
            // them disabled.
            this.UseAuthenticationIsEnabled = (state && this.UseAuthentication);
            // The "username required" message is hidden whenever the fields it concerns are
            // disabled.
            if (!this.UseAuthenticationIsEnabled)
            {
                this.MandatoryUnameTextIsEnabled = false;
            }
        }

        //
        // METHODS
        //
        /// <summary>
        /// This is a delegate command that does not require parameters to validate state.
        /// </summary>
        public ICommand UseDefaultProxyCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                if (this._delegateDefaultProxy == null)
                {
                    this._delegateDefaultProxy = new DelegateCommand<bool>(this.UseDefaultProxyChanged);
                }

                return this._delegateDefaultProxy;
            }
        }

        // EVENTS
        /// <summary>
        /// This event is raised every time a property has changed.
        /// </summary>
        public System.Action<object, PropertyChangedEventArgs> PropertyChanged { get; }

        /// <summary>
        /// Methods to enable Show Password state for ResetAdminPassword and ResetUserPassword.
        /// </summary>
        /// <param name="isUserTyping">Whether user is typing (when on input). true for typing. false for others.</param>
        public void EnableShowPassword(bool isUserTyping)
        {
            SecureString password = this.Password;
            // The non-short-circuit | evaluates both sides. Show password is enabled when no
            // password is stored, or while the user is typing. A stored "abc" with isUserTyping
            // false disables it.
            this.ShowPasswordIsEnabled = (password == null || !(password.Length > 0)) | isUserTyping;
        }

        /// <summary>
        /// This function determines if the UseDefaultProxy is changed.
        /// </summary>
        /// <param name="inValue"> new value to apply.</param>
        private void UseDefaultProxyChanged(bool inValue)
        {
            // Writes only on an actual change, so setting the same value twice does not touch the
            // settings.
            if (this.UseDefaultProxy != inValue)
            {
                this.UseDefaultProxy = inValue;
            }
        }

        /// <summary>
        /// This method validates the Proxy Settings.
        /// </summary>
        public bool ValidateProxySettings()
        {
            try
            {
                // Both results start as true on every run, so an earlier failure does not persist
                // once the input is corrected.
                this._serverValidationResult = true;
                this._portValidationResult = true;

                if (this.UseDefaultProxy)
                {
                    this.MandatoryServerTextIsEnabled = false;
                    this.MandatoryUnameTextIsEnabled = false;
                    return true;
                }

                // The username check runs before the early returns, so its marker is updated even
                // when the server is missing.
                this.MandatoryUnameTextIsEnabled = (this.UseAuthentication && string.IsNullOrWhiteSpace(this.UserName));

                // With no server, this returns before any other check. Both results are still
                // true, so only the "required" message shows, not the "invalid" one.
                this.MandatoryServerTextIsEnabled = string.IsNullOrWhiteSpace(this.Server);
                if (this.MandatoryServerTextIsEnabled)
                {
                    return false;
                }

                // A null or empty port means no port was given. Only the server is checked, and
                // the "invalid port" marker stays hidden.
                if (string.IsNullOrEmpty(this.Port))
                {
                    this.ValidateServerName();
                    if (!this._serverValidationResult)
                    {
                        return false;
                    }
                }
                else
                {
                    this.ValidateServerName();
                    this.ValidatePort();
                    if (!this._serverValidationResult || !this._portValidationResult)
                    {
                        return false;
                    }

                    // The combined check runs only after the server and port each pass on their
                    // own, so a failure here comes from the pair and not from either value alone.
                    this.ValidateCombinedServerNameAndPort();
                    if (!this._serverValidationResult || !this._portValidationResult)
                    {
                        return false;
                    }
                }

                // Server and port are valid here. The result now depends only on whether a
                // required username is missing.
                return !this.MandatoryUnameTextIsEnabled;
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Every exit path, including the early returns and the catch, goes through here.
                // The markers therefore always match the results of this run.
                this.ValidateServerIsEnabled = !this._serverValidationResult;
                this.ValidatePortIsEnabled = !this._portValidationResult;
            }
        }

        private void ValidateServerName()
        {
            try
            {
                Uri sysUri;
                // Checks the server on its own, with no port, so that a server-only failure is
                // reported against the server field.
                ProxyUriUtility.ReturnCodes result = ProxyUriUtility.MakeProxyUri(
                    this.Server,
                    null,
                    null,
                    out sysUri);

                if (result != ProxyUriUtility.ReturnCodes.SUCCESS)
                {
                    this.LogProxyUriValidationResult(result);
                    this._serverValidationResult = false;
                }
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                Console.WriteLine(ex.Message);
                this._serverValidationResult = false;
            }
        }

        private void ValidatePort()
        {
            try
            {
                // Only null returns early here. An empty port never reaches this method through
                // ValidateProxySettings.
                if (this.Port == null)
                {
                    return;
                }
                else
                {
                    // Non-numeric text throws and marks the port invalid. So does a value beyond
                    // the int range, such as "99999999999". "70000" parses but fails the range
                    // check. "0" passes.
                    int port = int.Parse(this.Port);
                    if (port < 0 || port > _proxyPortMaxValue)
                    {
                        this._portValidationResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                Console.WriteLine(ex.Message);
                this._portValidationResult = false;
            }
        }

        private void ValidateCombinedServerNameAndPort()
        {
            try
            {
                Uri sysUri;
                // The port has already passed ValidatePort, so this parse is expected to succeed.
                ProxyUriUtility.ReturnCodes result = ProxyUriUtility.MakeProxyUri(
                    this.Server,
                    int.Parse(this.Port),
                    null,
                    out sysUri);

                if (result != ProxyUriUtility.ReturnCodes.SUCCESS)
                {
                    this.LogProxyUriValidationResult(result);

                    // Sends each failure code to the field it concerns. Scheme and format problems
                    // mark the server; port conflict and range problems mark the port; any other
                    // code marks both.
                    switch (result)
                    {
                        case ProxyUriUtility.ReturnCodes.INVALID_SCHEME:
                        case ProxyUriUtility.ReturnCodes.BAD_URI:
                            this._serverValidationResult = false;
                            break;

                        case ProxyUriUtility.ReturnCodes.PORT_CONFLICT:
                        case ProxyUriUtility.ReturnCodes.PORT_NOT_IN_RANGE:
                            this._portValidationResult = false;
                            break;

                        // Not reached, because SUCCESS is filtered out above. It is listed so the
                        // switch names every handled code.
                        case ProxyUriUtility.ReturnCodes.SUCCESS:
                            break;

                        default:
                            this._serverValidationResult = false;
                            this._portValidationResult = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                Console.WriteLine(ex.Message);
                this._serverValidationResult = false;
                this._portValidationResult = false;
            }
        }

        /// <summary>
        /// Maps each return code to a message. SUCCESS returns without one.
        /// </summary>
        private void LogProxyUriValidationResult(ProxyUriUtility.ReturnCodes result)
        {
            string message = null;
            switch (result)
            {
                case ProxyUriUtility.ReturnCodes.BAD_URI:
                    message = "The value specified for the Proxy Server setting is badly formatted.";
                    break;
                case ProxyUriUtility.ReturnCodes.INVALID_SCHEME:
                    message = "The value specified for the Proxy Server setting has an invalid scheme.";
                    break;
                case ProxyUriUtility.ReturnCodes.PORT_CONFLICT:
                    message = "The value specified for the Proxy Port setting conflicts with the value specified for the (Proxy Server) setting.";
                    break;
                case ProxyUriUtility.ReturnCodes.PORT_NOT_IN_RANGE:
                    message = "The value specified for the Proxy Port setting is out of range.";
                    break;
                case ProxyUriUtility.ReturnCodes.SUCCESS:
                    return;
                default:
                    message = "The configured custom proxy settings are invalid.";
                    break;
            }
        }
    }
}
