/*
 * Backs a dialog that edits three passwords (setup, system and HDD), a clear-provisioning flag and
 * a list of Provisioning and Command certificate keys, and hands the result to static members of
 * CCCTKOperations. The constructor splits a semicolon-separated value, chosen by view mode, into
 * the flag and password fields, and copies the shared key cache into the view model's collection
 * that the data grid shows. Password events run per-field validators that color borders and enable
 * OK. The open, import, add, remove and key-type handlers edit the rows and keep CacheOfABIOptions
 * keyed 0 to n-1 in row order, so the grid's SelectedIndex can be used as a cache key. On OK the
 * lengths and key counts are checked, each cached certificate is written to the LocalMachine store
 * ABI_CertStore with its type and operation in the registry, val is composed, and the dialog
 * closes.
 */
using ControlLibrary.Controls;
using ControlLibrary.Controls.TorritixDataGrid;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using ControlLibrary.Controls.Dialog;
using CCTK.DataClasses;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Asn1.Pkcs;
using Torritix.Clarity.Controls;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for ABI.xaml
    /// </summary>
    public partial class ABI : UserControl, INotifyPropertyChanged
    {
        #region Global Variables
        /// <summary>
        /// The ownwer of this dialog box
        /// </summary>
        private readonly DialogBox _dialogBox;
        /// <summary>
        /// Upper bound on password length. The setup and system KeyDown handlers block further
        /// input once a box holds this many characters, and uiOkButton_Click rejects setup and
        /// system passwords outside 4 to 32 characters.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 32;
        /// <summary>
        /// The combined value of the clear provisioning flag and the passwords.
        /// </summary>
        public string val { get { return _val; } set { _val = value; } }

        /// <summary>
        /// The local copy of the SetupPassword.
        /// </summary>
        /// <value>
        /// The setupPassword.
        /// </value>
        public string setuppwd { get { return _setuppwd; } set { _setuppwd = value; } }

        /// <summary>
        /// The local copy of the Password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string syspwd { get { return _syspwd; } set { _syspwd = value; } }
        /// <summary>
        /// HDD password kept as plain text. It comes from the fourth part (index 3) of the split
        /// value, and uiOkButton_Click refreshes it from uiPasswordMaskedHDD.
        /// </summary>
        public string hddpwd { get { return _hddpwd; } set { _hddpwd = value; } }
        /// <summary>
        /// Gets or sets a value indicating whether the provisioning is cleared.
        /// </summary>
        /// <value>
        /// <c>true</c> if the provisioning is cleared; otherwise, <c>false</c>.
        /// </value>
        public bool clearprov { get { return _clearprov; } set { _clearprov = value; } }
        /// <summary>
        /// Localized text. When the constructor finds that the stored value equals this text, or is
        /// empty, it resets the flag and the three passwords instead of splitting the value.
        /// </summary>
        private string __notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        private bool _clearprov = false;

        /// <summary>
        /// Static, so every instance of this dialog shares it. It maps a row position to the key
        /// shown in that row. Handlers that change rows refill it from abiCollectionInView with
        /// keys 0, 1, 2 and so on, because OnabirowRemove and KeyTypeSelectionChanged_Event look
        /// rows up with uiDataGrid2.SelectedIndex as the dictionary key.
        /// </summary>
        public static Dictionary<int, ABI_Keys> CacheOfABIOptions;

        /// <summary>
        /// The view model
        /// </summary>
        private ABIViewModel _viewmodel;

        /// <summary>
        /// The _window
        /// </summary>
        private Window _window;

        /// <summary>
        /// The _is loaded
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// ShadeDown saves OK's enabled state here and ShadeUp restores it, so a ShadeDown/ShadeUp
        /// pair leaves OK as it was. With no prior ShadeDown, ShadeUp restores true.
        /// </summary>
        private bool _okEnabledBeforeShade = true;
        /// <summary>
        /// Backing field for ViewMode. Inside the constructor the parameter of the same name hides
        /// the property, so the constructor never stores its argument here.
        /// </summary>
        private string _viewmode;

        /// <summary>
        /// provnum and commnum count Provisioning and Command rows and are checked against the
        /// limits 1 and 7 before rows are added. keyindex is the index the next added row receives.
        /// </summary>
        private int provnum;
        private int commnum;
        private int keyindex;

        #region Password Variables
        /// <summary>
        /// Because these flags are static, one instance's plain-text state is visible to every
        /// other instance. Only the dependency-property callbacks write them.
        /// </summary>
        private static bool _showPlainTextSetup = false;
        private static bool _showPlainTextSystem = false;
        private static bool _showPlainTextHDD = false;
        /// <summary>
        /// Parsed once from hex text. It feeds c2Redbrush, which marks mismatched password boxes.
        /// </summary>
        private static System.Windows.Media.Color color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#c20000");
        /// <summary>
        /// Grey used for neutral password borders, and reused by ShadeDown as the shaded
        /// background.
        /// </summary>
        private static System.Windows.Media.Color border_color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#cccccc");
        private static Brush c2Redbrush = new SolidColorBrush(color);
        private static Brush GreyborderBrush = new SolidColorBrush(border_color);
        private string _setuppwd = string.Empty;
        private string _syspwd = string.Empty;
        private string _hddpwd = string.Empty;
        private string _val = string.Empty;
        /// <summary>
        /// Filled on OK from the masked boxes and returned by GetPassword. Until OK runs they stay
        /// the empty SecureStrings created here.
        /// </summary>
        private SecureString _strPasswordSetup = new SecureString();
        private SecureString _strPasswordSystem = new SecureString();
        private SecureString _strPasswordHDD = new SecureString();
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Its callback, OnClearProvChecked, works on the setup password fields and writes
        /// _showPlainTextSetup, in the same way as the ShowPlainTextSetup callback.
        /// </summary>
        public static readonly DependencyProperty ClearProvCheckedProperty =
            DependencyProperty.Register("ClearProvChecked", typeof(bool), typeof(ABI),
                new UIPropertyMetadata(false, OnClearProvChecked));

        /// <summary>
        /// Registered with default false. WPF calls OnShowPlainTextOptionChanged1 only when the
        /// value actually changes.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextSetupProperty =
            DependencyProperty.Register("ShowPlainTextSetup", typeof(bool), typeof(ABI),
                new UIPropertyMetadata(false, OnShowPlainTextOptionChanged1));

        /// <summary>
        /// Plain-text switch for the system password. Its callback copies or clears the system
        /// boxes.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextSystemProperty =
            DependencyProperty.Register("ShowPlainTextSystem", typeof(bool), typeof(ABI),
                new UIPropertyMetadata(false, OnShowPlainTextOptionChanged2));

        /// <summary>
        /// Plain-text switch for the HDD password. Its callback copies or clears the HDD boxes.
        /// </summary>
        public static readonly DependencyProperty ShowPlainTextHDDProperty =
            DependencyProperty.Register("ShowPlainTextHDD", typeof(bool), typeof(ABI),
                new UIPropertyMetadata(false, OnShowPlainTextOptionChanged3));

        /// <summary>
        /// CLR wrapper over ClearProvCheckedProperty. Setting it through SetValue runs
        /// OnClearProvChecked when the value changes.
        /// </summary>
        public bool ClearProvChecked
        {
            get { return (bool)GetValue(ClearProvCheckedProperty); }
            set { SetValue(ClearProvCheckedProperty, value); }
        }

        /// <summary>
        /// CLR wrapper, so that XAML bindings and code read and write the same dependency-property
        /// value.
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
        #endregion

        /// <summary>
        /// Plain get/set wrapper around _viewmode. No code in this class reads it.
        /// </summary>
        public string ViewMode { get { return _viewmode; } set { _viewmode = value; } }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ABI"/> class.
        /// </summary>
        /// <param name="dialogBox">The dialog box.</param>
        /// <param name="abi">The ABI option.</param>
        /// <param name="ViewMode">The current view mode.</param>
        public ABI(DialogBox dialogBox, Option abi, SelectFileViewModes ViewMode)
        {
            // Only a non-null option builds the visual tree, attaches the dialog and reads the
            // stored value. The rest of the constructor runs either way.
            var options = abi;
            if (options != null)
            {
                // Must run before any of the named ui* elements below are touched, because it is
                // what creates them.
                InitializeComponent();
                _dialogBox = dialogBox;
                // Places this control as the dialog's content. _dialogBox is used later for
                // DialogResult, Close and background changes.
                _dialogBox.MainContent = this;
                string AbIVal = string.Empty;
                string[] utilVal = new string[3];
                // Picks one of four stored values by view mode. Any other mode leaves AbIVal
                // empty, which leads to the reset branch below.
                if (ViewMode == SelectFileViewModes.HOST)
                {
                    AbIVal = CCCTKOperations.HostAbiVal;
                }
                else if (ViewMode == SelectFileViewModes.GENERIC)
                {
                    AbIVal = CCCTKOperations.GenericAbiVal;
                }
                else if (ViewMode == SelectFileViewModes.SAVED)
                {
                    AbIVal = CCCTKOperations.SavedAbiVal;
                }
                else if (ViewMode == SelectFileViewModes.RECOMMENDED)
                {
                    AbIVal = CCCTKOperations.RecommendedAbiVal;
                }
                // Both an empty value and the localized "not specified" text mean nothing is
                // stored, so all four fields fall back to false and empty strings.
                if (AbIVal == __notSpecified || AbIVal == "")
                {
                    clearprov = false;
                    setuppwd = string.Empty;
                    syspwd = string.Empty;
                    hddpwd = string.Empty;
                }
                else
                {
                    // The flag is true only for the exact, case-sensitive text "True". For
                    // example, "False;ab12;;" splits into "False", "ab12", "" and "", giving three
                    // empty-capable passwords. Index 3 needs at least three semicolons in the
                    // value.
                    utilVal = AbIVal.Split(';');
                    clearprov = utilVal[0] == "True" ? true : false;
                    setuppwd = utilVal[1];
                    syspwd = utilVal[2];
                    hddpwd = utilVal[3];
                }
            }
            // Cleared on every open. Only uiOkButton_Click sets it true again, after the user
            // confirms.
            CCCTKOperations.IsAbiProvisioned = false;
            // Reset and populate the cache
            CacheOfABIOptions = new Dictionary<int, ABI_Keys>();
            // From here on, CacheOfABIOptions refers to whatever object
            // CCCTKOperations.CacheABIOptions returns.
            CacheOfABIOptions = CCCTKOperations.CacheABIOptions;
            // Counts the cached keys by type to seed provnum and commnum. A key whose keyType is
            // neither "Provisioning" nor "Command" is counted in neither.
            foreach (KeyValuePair<int, ABI_Keys> l in CCCTKOperations.CacheABIOptions)
            {
                ABI_Keys r = new ABI_Keys();
                r = l.Value;
                // The keyType text must match exactly, so a different case or spelling leaves both
                // counters unchanged.
                if (r.keyType == "Provisioning")
                {
                    provnum++;
                }
                else if (r.keyType == "Command")
                {
                    commnum++;
                }
            }

            // The masked box and the confirm box of each password share one handler, so an edit in
            // either box revalidates that pair.
            uiOkButton.Click += uiOkButton_Click;
            uiPasswordMaskedSetup.PasswordChanged += uiPassword_TextChangedSetup;
            uiPasswordMaskedSystem.PasswordChanged += uiPassword_TextChangedSystem;
            uiPasswordMaskedHDD.PasswordChanged += uiPassword_TextChangedHDD;
            // setting up password
            uiPasswordConfirmSetup.PasswordChanged += uiPassword_TextChangedSetup;

            //system password
            uiPasswordConfirmSystem.PasswordChanged += uiPassword_TextChangedSystem;

            //HDD password
            uiPasswordConfirmHDD.PasswordChanged += uiPassword_TextChangedHDD;

            //show plain text
            uiPasswordPlainSetup.TextChanged += uiPasswordPlainSetup_TextChanged;
            // Typing in a plain-text box is mirrored into its masked box, so the masked Password
            // stays the value that validation and OK read.
            uiPasswordPlainSystem.TextChanged += uiPasswordPlainSystem_TextChanged;
            uiPasswordPlainHDD.TextChanged += uiPasswordPlainHDD_TextChanged;

            // Checked and Unchecked go to the same handler, so toggling plain-text mode in either
            // direction revalidates that field.
            uiClearTextCheckSetup.Checked += uiClearTextCheckSetup_Checked;
            uiClearTextCheckSetup.Unchecked += uiClearTextCheckSetup_Checked;
            uiClearTextCheckSystem.Checked += uiClearTextCheckSystem_Checked;
            uiClearTextCheckSystem.Unchecked += uiClearTextCheckSystem_Checked;
            uiClearTextCheckHDD.Checked += uiClearTextCheckHDD_Checked;
            uiClearTextCheckHDD.Unchecked += uiClearTextCheckHDD_Checked;

            uiPasswordMaskedSetup.Password = setuppwd;
            uiPasswordPlainSetup.Text = setuppwd;
            uiPasswordMaskedSystem.Password = syspwd;
            uiPasswordPlainSystem.Text = syspwd;
            uiPasswordMaskedHDD.Password = hddpwd;
            uiPasswordPlainHDD.Text = hddpwd;

            // Turns all three plain-text modes off. On a fresh instance they already hold their
            // default of false.
            ShowPlainTextSetup = false;
            ShowPlainTextSystem = false;
            ShowPlainTextHDD = false;

            uiPasswordMaskedSetup.Clear();
            uiPasswordPlainSetup.Clear();
            uiPasswordMaskedSystem.Clear();
            uiPasswordPlainSystem.Clear();
            uiPasswordMaskedHDD.Clear();
            uiPasswordPlainHDD.Clear();

            // Look up the resource object and assign it to the view model
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(
                typeof(DependencyObject)).DefaultValue) && App.Instance.MainViewModel != null)
            {
                // The view model belongs to the application's main view model, so it outlives this
                // dialog. That is why rows are cleared on OK and cancel, and why the collection
                // handler is unhooked when the window closes.
                _viewmodel = App.Instance.MainViewModel.ABIViewModel;

                _viewmodel.IsInEditMode = true;
                DataContext = _viewmodel;

                // The handler is attached before the rows are added, so each Add re-applies the
                // column DataContext. Rows are appended to whatever the collection already holds.
                _viewmodel.abiCollectionInView.CollectionChanged += abiInView_CollectionChanged;
                foreach (KeyValuePair<int, ABI_Keys> j in CCCTKOperations.CacheABIOptions)
                {
                    _viewmodel.abiCollectionInView.Add(j.Value);
                }
            }

            // Event handlers
            Loaded += AbiView_Loaded;
        }


        /// <summary>
        /// Runs its body once per instance. It gives the grid columns the view model as DataContext
        /// (DataGrid columns are not in the visual tree, so they do not inherit it), marks the data
        /// as unmodified, and hooks the owning window's Closing and Closed events.
        /// </summary>
        private void AbiView_Loaded(object sender, RoutedEventArgs e)
        {
            // Just a flag to ensure that this event handler body gets called only once!
            if (_isLoaded)
            {
                return;
            }
            // Same column DataContext step as abiInView_CollectionChanged. It is repeated here
            // because the columns exist once loading has finished.
            foreach (DataGridColumn column in uiDataGrid2.Columns)
            {
                column.SetValue(FrameworkElement.DataContextProperty, _viewmodel);
            }
            if (_viewmodel != null)
            {
                // Sets the starting state to unmodified. AbiView_Closing asks before discarding
                // only when the view model reports a later change.
                _viewmodel.IsDataModified = false;
            }
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(
                typeof(DependencyObject)).DefaultValue))
            {
                // Get the owner
                _window = Window.GetWindow(this);
                // Closing may veto the close. Closed unhooks the collection handler, so the
                // long-lived view model no longer calls into this control.
                _window.Closing += AbiView_Closing;
                _window.Closed += (s, args) =>
                {
                    if (_viewmodel != null)
                        _viewmodel.abiCollectionInView.CollectionChanged -= abiInView_CollectionChanged;
                };
            }
            // Set before the button sizing runs, so a second Loaded event returns early at the
            // top.
            _isLoaded = true;
            new UtilityClasses.DynamicButtonSizeChange(ref uiOkButton, ref uiCancelButton);
        }

        /// <summary>
        /// Asks before discarding changes only when the view model is modified and the window is
        /// not closing with DialogResult true. uiOkButton_Click sets true before it closes, so OK
        /// never prompts. A null DialogResult counts as false.
        /// </summary>
        private void AbiView_Closing(object sender, CancelEventArgs e)
        {
            bool dialogResult = false;

            if (_window != null)
            {
                if (_window.DialogResult != null)
                {
                    dialogResult = (bool)_window.DialogResult;
                }
            }

            if (_viewmodel.IsDataModified && !dialogResult)
            {
                // The alert's result means "discard allowed", so its negation becomes Cancel. When
                // the user agrees to discard, the view model reverts its changes and the close
                // goes ahead.
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_ASM_Ask_DiscardCurrentChanges", _window);

                if (!e.Cancel)
                {
                    _viewmodel.Revert();
                }
            }
        }

        /// <summary>
        /// Sets the view model as data context of the grid columns
        /// whenever the bound collection changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void abiInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DataGridColumn column in uiDataGrid2.Columns)
            {
                column.SetValue(FrameworkElement.DataContextProperty, _viewmodel);
            }
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// In plain-text mode the validator looks only at the plain box, so toggling the mode
        /// changes which rule decides whether OK is enabled.
        /// </summary>
        private void uiClearTextCheckSetup_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSetup();
        }

        private void uiClearTextCheckSystem_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultSystem();
        }

        private void uiClearTextCheckHDD_Checked(object sender, RoutedEventArgs e)
        {
            ShowPwdValidationresultHDD();
        }

        /// <summary>
        /// Disables OK first. The validator then re-enables it only when the current setup entries
        /// pass.
        /// </summary>
        private void uiAddPwdSetup_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiPassword_TextChangedSetup(sender, e);
        }

        /// <summary>
        /// Same as the setup variant, but for the system password pair.
        /// </summary>
        private void uiAddPwdSystem_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiPassword_TextChangedSystem(sender, e);
        }

        /// <summary>
        /// Same as the setup variant, but for the HDD password pair.
        /// </summary>
        private void uiAddPwdHDD_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = false;
            uiPassword_TextChangedHDD(sender, e);
        }

        /// <summary>
        /// Enables OK without any validation, whatever the password boxes hold.
        /// </summary>
        private void uiNoPwdSetup_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = true;
        }

        private void uiNoPwdSystem_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = true;
        }

        private void uiNoPwdHDD_Checked(object sender, RoutedEventArgs e)
        {
            uiOkButton.IsEnabled = true;
        }

        #region Password Field event handlers

        /// <summary>
        /// Handles a change of the ClearProvChecked property.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnClearProvChecked(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            // Acts on the setup fields. When it turns on, the masked setup password is copied into
            // the plain box. When it turns off, the confirm box is emptied, which raises
            // PasswordChanged and revalidates.
            _showPlainTextSetup = (bool)args.NewValue;
            CCTK.Views.PopupContent.ABI userControl = instance as CCTK.Views.PopupContent.ABI;
            if (userControl != null)
            {
                if (_showPlainTextSetup)
                    userControl.uiPasswordPlainSetup.Text = userControl.uiPasswordMaskedSetup.Password;
                else
                    userControl.uiPasswordConfirmSetup.Password = string.Empty;
            }
        }
        /// <summary>
        /// Handles a change of the ShowPlainTextSetup property.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnShowPlainTextOptionChanged1(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            // Switching to plain text copies the masked password into the visible box; that box's
            // TextChanged then writes the same value back. Switching back empties the confirm box,
            // so the user has to confirm again before the pair matches.
            _showPlainTextSetup = (bool)args.NewValue;
            CCTK.Views.PopupContent.ABI userControl = instance as CCTK.Views.PopupContent.ABI;
            if (userControl != null)
            {
                if (_showPlainTextSetup)
                    userControl.uiPasswordPlainSetup.Text = userControl.uiPasswordMaskedSetup.Password;
                else
                    userControl.uiPasswordConfirmSetup.Password = string.Empty;
            }
        }
        /// <summary>
        /// System counterpart of OnShowPlainTextOptionChanged1, with the same copy-or-clear
        /// behavior on the system boxes.
        /// </summary>
        private static void OnShowPlainTextOptionChanged2(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextSystem = (bool)args.NewValue;
            CCTK.Views.PopupContent.ABI userControl = instance as CCTK.Views.PopupContent.ABI;
            if (userControl != null)
            {
                if (_showPlainTextSystem)
                    userControl.uiPasswordPlainSystem.Text = userControl.uiPasswordMaskedSystem.Password;
                else
                    userControl.uiPasswordConfirmSystem.Password = string.Empty;
            }
        }
        /// <summary>
        /// HDD counterpart of OnShowPlainTextOptionChanged1, working on the HDD boxes.
        /// </summary>
        private static void OnShowPlainTextOptionChanged3(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            _showPlainTextHDD = (bool)args.NewValue;
            CCTK.Views.PopupContent.ABI userControl = instance as CCTK.Views.PopupContent.ABI;
            if (userControl != null)
            {
                if (_showPlainTextHDD)
                    userControl.uiPasswordPlainHDD.Text = userControl.uiPasswordMaskedHDD.Password;
                else
                    userControl.uiPasswordConfirmHDD.Password = string.Empty;
            }
        }
        /// <summary>
        /// Once the box already holds PASSWORD_MAX_LENGTH (32) characters, any key for which
        /// Warning.IsEditOrNavigationKey returns false is swallowed and an alert is shown. A box
        /// holding 31 characters still accepts one more character.
        /// </summary>
        private void setupPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordMaskedSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same 32-character limit, applied to the setup confirm box.
        /// </summary>
        private void setupConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordConfirmSetup.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same 32-character limit, applied to the masked system box.
        /// </summary>
        private void sysPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordMaskedSystem.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same 32-character limit, applied to the system confirm box.
        /// </summary>
        private void sysConfirmPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (uiPasswordConfirmSystem.Password.Length >= PASSWORD_MAX_LENGTH && !Warning.IsEditOrNavigationKey(e.Key))
            {
                App.Instance.ShowWindowAlert("L_PasswordLength");
                e.Handled = true;
            }
        }
        /// <summary>
        /// Handles the TextChanged event of the uiPasswordPlain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void uiPasswordPlainSetup_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting Password raises PasswordChanged, so typing in plain mode also runs the setup
            // validator.
            uiPasswordMaskedSetup.Password = uiPasswordPlainSetup.Text;
        }
        private void uiPasswordPlainSystem_TextChanged(object sender, TextChangedEventArgs e)
        {
            uiPasswordMaskedSystem.Password = uiPasswordPlainSystem.Text;
        }
        private void uiPasswordPlainHDD_TextChanged(object sender, TextChangedEventArgs e)
        {
            uiPasswordMaskedHDD.Password = uiPasswordPlainHDD.Text;
        }
        /// <summary>
        /// Registers the change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void uiPassword_TextChangedSetup(object sender, EventArgs e)
        {
            // Shared by the masked and confirm setup boxes and by uiAddPwdSetup_Checked.
            ShowPwdValidationresultSetup();
        }
        private void uiPassword_TextChangedSystem(object sender, EventArgs e)
        {
            ShowPwdValidationresultSystem();
        }
        private void uiPassword_TextChangedHDD(object sender, EventArgs e)
        {
            ShowPwdValidationresultHDD();
        }

        /// <summary>
        /// OK starts disabled, and any edit marks ApplySetup as checked. In plain mode the result
        /// is simple: OK is enabled exactly when the plain box is non-empty. In masked mode the
        /// checks below run in order and later ones override earlier ones. OK is a single button
        /// shared by all three password tabs, so the field validated last decides its state.
        /// </summary>
        private void ShowPwdValidationresultSetup()
        {
            uiOkButton.IsEnabled = false;
            ApplySetup.IsChecked = true;
            if (uiClearTextCheckSetup.IsChecked ?? false)
            {
                if (uiPasswordPlainSetup.Text != string.Empty)
                {
                    uiOkButton.IsEnabled = true;
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
                return;
            }
            // An empty confirm box never shows red. This step only resets the borders to grey.
            if (uiPasswordConfirmSetup.Password == string.Empty)
            {
                uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
            }

            // Equal boxes, including both empty, give grey borders, a match tooltip and an enabled
            // OK. For example, masked "abcd" with confirm "abcd" enables OK.
            if (uiPasswordMaskedSetup.Password == uiPasswordConfirmSetup.Password)
            {
                uiPasswordMaskedSetup.BorderBrush = GreyborderBrush;
                uiPasswordConfirmSetup.BorderBrush = GreyborderBrush;
                System.Windows.Controls.ToolTip matchtooltip = new Torritix_ToolTip();
                matchtooltip.Content = App.rm.GetString("L_PwdMatch");
                uiPasswordConfirmSetup.ToolTip = matchtooltip;
                uiOkButton.IsEnabled = true; //Passwords match
            }

            // A mismatch turns red only after the user has typed into the confirm box. Masked
            // "abcd" with confirm "abce" disables OK. Masked "abcd" with confirm "" matches no
            // branch, so OK stays disabled with grey borders.
            if (uiPasswordMaskedSetup.Password != uiPasswordConfirmSetup.Password
                    && uiPasswordConfirmSetup.Password != string.Empty)
            {
                uiPasswordMaskedSetup.BorderBrush = c2Redbrush;
                uiPasswordConfirmSetup.BorderBrush = c2Redbrush;
                System.Windows.Controls.ToolTip notmatchtooltip = new Torritix_ToolTip();
                notmatchtooltip.Content = App.rm.GetString("L_PwdNoMatch");
                uiPasswordConfirmSetup.ToolTip = notmatchtooltip;
                uiOkButton.IsEnabled = false;
            }

            // All three boxes empty means no setup password is being set, so OK is enabled again.
            if (uiPasswordMaskedSetup.Password == string.Empty && uiPasswordConfirmSetup.Password == string.Empty
                && uiPasswordPlainSetup.Text == string.Empty)
            {
                uiOkButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same rules as ShowPwdValidationresultSetup, applied to the system boxes. It marks
        /// ApplySystem as checked.
        /// </summary>
        private void ShowPwdValidationresultSystem()
        {
            uiOkButton.IsEnabled = false;
            ApplySystem.IsChecked = true;
            if (uiClearTextCheckSystem.IsChecked ?? false)
            {
                if (uiPasswordPlainSystem.Text != string.Empty)
                {
                    uiOkButton.IsEnabled = true;
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
                return;
            }
            if (uiPasswordConfirmSystem.Password == string.Empty)
            {
                uiPasswordMaskedSystem.BorderBrush = GreyborderBrush;
                uiPasswordConfirmSystem.BorderBrush = GreyborderBrush;
            }

            if (uiPasswordMaskedSystem.Password == uiPasswordConfirmSystem.Password)
            {
                uiPasswordMaskedSystem.BorderBrush = GreyborderBrush;
                uiPasswordConfirmSystem.BorderBrush = GreyborderBrush;
                System.Windows.Controls.ToolTip matchtooltip = new Torritix_ToolTip();
                matchtooltip.Content = App.rm.GetString("L_PwdMatch");
                uiPasswordConfirmSystem.ToolTip = matchtooltip;
                uiOkButton.IsEnabled = true; //Passwords match
            }

            if (uiPasswordMaskedSystem.Password != uiPasswordConfirmSystem.Password
                    && uiPasswordConfirmSystem.Password != string.Empty)
            {
                uiPasswordMaskedSystem.BorderBrush = c2Redbrush;
                uiPasswordConfirmSystem.BorderBrush = c2Redbrush;
                System.Windows.Controls.ToolTip notmatchtooltip = new Torritix_ToolTip();
                notmatchtooltip.Content = App.rm.GetString("L_PwdNoMatch");
                uiPasswordConfirmSystem.ToolTip = notmatchtooltip;
                uiOkButton.IsEnabled = false;
            }

            if (uiPasswordMaskedSystem.Password == string.Empty && uiPasswordConfirmSystem.Password == string.Empty
                && uiPasswordPlainSystem.Text == string.Empty)
            {
                uiOkButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same rules as ShowPwdValidationresultSetup, applied to the HDD boxes. It marks ApplyHdd
        /// as checked.
        /// </summary>
        private void ShowPwdValidationresultHDD()
        {
            uiOkButton.IsEnabled = false;
            ApplyHdd.IsChecked = true;
            if (uiClearTextCheckHDD.IsChecked ?? false)
            {
                if (uiPasswordPlainHDD.Text != string.Empty)
                {
                    uiOkButton.IsEnabled = true;
                }
                else
                {
                    uiOkButton.IsEnabled = false;
                }
                return;
            }

            if (uiPasswordConfirmHDD.Password == string.Empty)
            {
                uiPasswordMaskedHDD.BorderBrush = GreyborderBrush;
                uiPasswordConfirmHDD.BorderBrush = GreyborderBrush;
            }
            if (uiPasswordMaskedHDD.Password == uiPasswordConfirmHDD.Password)
            {
                uiPasswordMaskedHDD.BorderBrush = GreyborderBrush;
                uiPasswordConfirmHDD.BorderBrush = GreyborderBrush;
                System.Windows.Controls.ToolTip matchtooltip = new Torritix_ToolTip();
                matchtooltip.Content = App.rm.GetString("L_PwdMatch");
                uiPasswordConfirmHDD.ToolTip = matchtooltip;
                uiOkButton.IsEnabled = true; //Passwords match
            }
            if (uiPasswordMaskedHDD.Password != uiPasswordConfirmHDD.Password
                    && uiPasswordConfirmHDD.Password != string.Empty)
            {
                uiPasswordMaskedHDD.BorderBrush = c2Redbrush;
                uiPasswordConfirmHDD.BorderBrush = c2Redbrush;
                System.Windows.Controls.ToolTip notmatchtooltip = new Torritix_ToolTip();
                notmatchtooltip.Content = App.rm.GetString("L_PwdNoMatch");
                uiPasswordConfirmHDD.ToolTip = notmatchtooltip;
                uiOkButton.IsEnabled = false;
            }

            if (uiPasswordMaskedHDD.Password == string.Empty && uiPasswordConfirmHDD.Password == string.Empty
                && uiPasswordPlainHDD.Text == string.Empty)
            {
                uiOkButton.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the uiOkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void uiOkButton_Click(object sender, RoutedEventArgs e)
        {
            // Both operation flags are cleared first. The loop over cached keys further down sets
            // them again from the keys' operations.
            CCCTKOperations.addprovi = false;
            CCCTKOperations.deletekey = false;
            // A non-empty setup password must be 4 to 32 characters long, except that a single
            // space is accepted. For example, "abc" (length 3) or 33 characters makes a beep,
            // shows the first tab and aborts. "abcd" or " " passes.
            if (!string.IsNullOrEmpty(uiPasswordMaskedSetup.Password))
            {
                if (uiPasswordMaskedSetup.Password.Length < 4 ||
                    uiPasswordMaskedSetup.Password.Length > PASSWORD_MAX_LENGTH)
                {
                    if (uiPasswordMaskedSetup.Password != " ")
                    {
                        System.Media.SystemSounds.Beep.Play();
                        if (MainTab.SelectedIndex != 0)
                        {
                            MainTab.SelectedIndex = 0;
                        }
                        return;
                    }
                }
            }
            // Copies the password into a new SecureString for GetPassword and keeps the plain
            // string in setuppwd for val.
            _strPasswordSetup = ToSecureString(uiPasswordMaskedSetup.Password);

            setuppwd = uiPasswordMaskedSetup.Password;

            // Same 4-to-32 rule and single-space exception as for setup. On failure it beeps and
            // returns without changing tabs.
            if (!string.IsNullOrEmpty(uiPasswordMaskedSystem.Password))
            {
                if (uiPasswordMaskedSystem.Password.Length < 4 ||
                    uiPasswordMaskedSystem.Password.Length > PASSWORD_MAX_LENGTH)
                {
                    if (uiPasswordMaskedSystem.Password != " ")
                    {
                        System.Media.SystemSounds.Beep.Play();
                        return;
                    }
                }
            }
            _strPasswordSystem = ToSecureString(uiPasswordMaskedSystem.Password);

            syspwd = uiPasswordMaskedSystem.Password;

            if (!string.IsNullOrEmpty(uiPasswordMaskedHDD.Password))
            {
                if (uiPasswordMaskedHDD.Password.Length < 1)
                {
                    System.Media.SystemSounds.Beep.Play();
                    return;
                }
            }
            // The HDD password has no length bounds here. It is stored as it stands, empty
            // included.
            _strPasswordHDD = ToSecureString(uiPasswordMaskedHDD.Password);

            hddpwd = uiPasswordMaskedHDD.Password;

            // Clearing provisioning empties both the cache and the rows. After that no
            // certificates are written to the store, and the count checks below find zero keys.
            if (ClearProv.IsChecked == true)
            {
                clearprov = true;
                CCCTKOperations.addprovi = false;
                CCCTKOperations.deletekey = false;
                CacheOfABIOptions.Clear();
                _viewmodel.abiCollectionInView.Clear();
            }
            else
            {
                clearprov = false;
            }
            // The cache is handed back before the count checks, so CCCTKOperations holds it even
            // when those checks return early.
            CCCTKOperations.CacheABIOptions = CacheOfABIOptions;

            // Any keyType other than "Provisioning" is counted as a command key here. The
            // constructor, by contrast, counts only an exact "Command".
            uint _provnum = 0, _commkeynum = 0;

            foreach (KeyValuePair<int, ABI_Keys> j in CacheOfABIOptions)
            {
                if (j.Value.keyType == "Provisioning")
                {
                    _provnum++;
                }
                else
                {
                    _commkeynum++;
                }
            }
            // At most one Provisioning key and seven Command keys are allowed. For example, 2 and
            // 8 give L_ProvCommAddKeyError, 2 and 3 give L_ProvKeyAddError, and 1 and 8 give
            // L_CommKeyAddError. Each error shades the dialog, shows the alert, restores the
            // shading and returns with the dialog still open.
            if ((_provnum > 1) && (_commkeynum > 7))
            {
                ShadeDown();
                string _msgstr = "L_ProvCommAddKeyError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                ShadeUp();
                return;
            }
            else if ((_provnum > 1))
            {
                ShadeDown();
                string _msgstr = "L_ProvKeyAddError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                ShadeUp();
                return;
            }
            else if ((_commkeynum > 7))
            {
                ShadeDown();
                string _msgstr = "L_CommKeyAddError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                ShadeUp();
                return;
            }

            // One key with operation Add sets addprovi, and one with Delete sets deletekey. Every
            // cached certificate, of either type, is then added to the ABI_CertStore store under
            // LocalMachine.
            foreach (KeyValuePair<int, ABI_Keys> j in CacheOfABIOptions)
            {
                ABI_Keys l = j.Value;

                if (l.provOperation == "Add")
                    CCCTKOperations.addprovi = true;

                if (l.provOperation == "Delete")
                    CCCTKOperations.deletekey = true;

                using (X509Store certStore = new X509Store("ABI_CertStore", StoreLocation.LocalMachine))
                {
                    certStore.Open(OpenFlags.ReadWrite);
                    // Removes the PEM header and footer lines and the CR and LF characters, then
                    // base64-decodes what is left into the DER bytes from which the certificate is
                    // built.
                    X509Certificate2 Cert = new X509Certificate2(Convert.FromBase64String(l.certificate.Replace(@"-----BEGIN CERTIFICATE-----", "").Replace(@"-----END CERTIFICATE-----", "").Replace("\r", "").Replace("\n", "")));
                    certStore.Add(Cert);

                    // Once the certificate is found by thumbprint, its key type and operation are
                    // written to a registry subkey named after that thumbprint. OnImportCert reads
                    // these two values back and skips any certificate that lacks them.
                    if (certStore.Certificates.Find(X509FindType.FindByThumbprint, Cert.Thumbprint, false).Count > 0)
                    {
                        RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\SystemCertificates\ABI_CertStore\Certificates\" + Cert.Thumbprint);
                        if (key != null)
                        {
                            key.SetValue("CertificateType", l.keyType);
                            key.SetValue("Command", l.provOperation);
                        }
                    }
                    certStore.Close();
                }
            }


            // Composes the four-part value the constructor splits on the next open. With clearprov
            // false and passwords "abcd", "" and "" it gives "False;abcd;;".
            val = (clearprov == true) ? "True;" : "False;";
            val = val + setuppwd + ";";
            val = val + syspwd + ";";
            val = val + hddpwd;

            // True when any key remains or provisioning is to be cleared. With no keys and no
            // clear it is false.
            if((CacheOfABIOptions.Count != 0) || (clearprov == true))
            {
                CCCTKOperations.IsAbiProvisioned = true;
            }
            else
            {
                CCCTKOperations.IsAbiProvisioned = false;
            }

            // The Apply check boxes are set by the validators on any edit, so touching any
            // password field makes this true.
            if (ApplySetup.IsChecked == true || ApplySystem.IsChecked == true || ApplyHdd.IsChecked == true)
            {
                CCCTKOperations.IsPasswordAdded = true;
            }
            else
            {
                CCCTKOperations.IsPasswordAdded = false;
            }

            // The rows are cleared because the view model is shared. The next constructor appends
            // rows from the cache, and leftover rows would appear twice.
            CCCTKOperations.CacheABIOptions = CacheOfABIOptions;
            _viewmodel.abiCollectionInView.Clear();

            // Indicate that the Owner dialog should close with DialogResult.OK

            _dialogBox.DialogResult = true;
            // Closes with DialogResult true, so AbiView_Closing does not prompt about losing
            // changes.
            _dialogBox.Close();
        }

        /// <summary>
        /// Converts a string into a SecureString.
        /// </summary>
        /// <param name="str">The string to convert</param>
        /// <returns>The SecureString</returns>
        public SecureString ToSecureString(string str)
        {
            // Appends the characters one at a time. An empty string gives an empty SecureString,
            // and a null string throws when foreach reads it.
            SecureString secureStr = new SecureString();
            foreach (char c in str)
            {
                secureStr.AppendChar(c);
            }
            return secureStr;
        }

        /// <summary>
        /// This function returns the corresponding Password string based on type of  password
        /// </summary>
        /// <param name="type">'Setup'/'System'/ 'HDD'</param>
        /// <returns>Password string</returns>
        public SecureString GetPassword(string type)
        {
            // The type is compared case-insensitively, so "HDD", "hdd" and "Hdd" return the same
            // value. Any other text returns a new empty SecureString, and a null type throws on
            // ToLower. The stored instance itself is returned, not a copy.
            if (type.ToLower().CompareTo("setup") == 0)
                return _strPasswordSetup;
            else if (type.ToLower().CompareTo("system") == 0)
                return _strPasswordSystem;
            else if (type.ToLower().CompareTo("hdd") == 0)
                return _strPasswordHDD;

            return ToSecureString("");
        }

        /// <summary>
        /// Handles the Click event of the uiCancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // Unchecking the plain-text boxes raises their Unchecked handlers, which revalidate
            // before the dialog closes.
            uiClearTextCheckSetup.IsChecked = false;
            uiClearTextCheckSystem.IsChecked = false;
            uiClearTextCheckHDD.IsChecked = false;

            // Indicate that the Owner dialog should close with DialogResult.Cancel
            _dialogBox.Close();
            // Close can be cancelled by AbiView_Closing when the user keeps the changes. The rows
            // are cleared only when the window is gone or hidden, that is, once the close has gone
            // through.
            if (_window == null || !_window.IsVisible)
            {
                _viewmodel.abiCollectionInView.Clear();
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The AddCert button is hidden on the BIOSPassword tab and shown on the
            // ModernAuthentication tab. Any other tab name leaves its visibility unchanged.
            TabItem item = (TabItem)((TabControl)sender).SelectedItem;
            if (item != null)
            {
                if (item.Name == "BIOSPassword")
                {
                    AddCert.Visibility = Visibility.Hidden;
                }

                if (item.Name == "ModernAuthentication")
                {
                    AddCert.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Runs the given program with a hidden window and redirected streams, then waits up to
        /// 15000 ms. If it exits with code 0, the whole standard output is returned; any other exit
        /// code gives "". If it is still running, the lines already buffered are returned. Any
        /// exception gives "". DecryptData treats the result as the path of the file the program
        /// wrote.
        /// </summary>
        private static string DecryptOldMethod(String filename, String arguments)
        {
            string standardOutput = string.Empty;
            try
            {
                using (Process process = new Process())
                {
                    // Stop the process from raising new events.
                    process.EnableRaisingEvents = false;
                    // Redirect the output stream of the child process.
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.FileName = filename;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.Verb = "runas";
                    process.Start();
                    process.WaitForExit(15000);
                    string line = string.Empty;

                    if (process.HasExited)
                    {
                        if (process.ExitCode == 0)
                        {
                            standardOutput = process.StandardOutput.ReadToEnd();
                        }
                        else
                        {
                            standardOutput = "";
                        }
                    }
                    else
                    {
                        // Reads what is available while the process is still running. Empty lines
                        // are skipped and the rest are joined with CRLF.
                        StreamReader stdOutput = process.StandardOutput;
                        string returnLine = "";
                        while (stdOutput.Peek() >= 0)
                        {
                            line = stdOutput.ReadLine();
                            if (line != "")
                            {
                                line = line + "\r\n";
                                returnLine = returnLine + line;
                            }
                        }
                        // Removes the final CRLF. For example, lines "a", "" and "b" build
                        // "a\r\nb\r\n", which becomes "a\r\nb". If no line was read, the length is
                        // 0, Substring throws, and the catch returns "".
                        int i = returnLine.Length;
                        returnLine = returnLine.Substring(0, i - 2);
                        standardOutput = returnLine;
                    }

                    process.Close();
                }
                return standardOutput;
            }
            catch (Exception)
            {
                standardOutput = "";
                return standardOutput;
            }
        }

        /// <summary>
        /// Quotes a value so that it is passed as a single command line argument.
        /// </summary>
        /// <param name="value">The value to quote</param>
        /// <returns>The quoted value</returns>
        private static string QuoteArgument(string value)
        {
            // Quotes a value as one command-line argument using the backslash rules of Windows
            // argument parsing. A run of backslashes before a quote is doubled and one more is
            // added to escape the quote. A run at the end is doubled so the closing quote stays a
            // delimiter. Other backslashes are copied as they are. For example, a\"b becomes
            // "a\\\"b" and C:\dir\ becomes "C:\dir\\". Null is treated as "".
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // With n backslashes before a quote, 2n+1 are written. The parser reads them
                    // back as n backslashes followed by a literal quote.
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    quoted.Append('\\', backslashes);
                }
                backslashes = 0;
                quoted.Append(c);
            }
            // Trailing backslashes are doubled so the parser reads them as literal characters, not
            // as an escape of the closing quote.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        #region SecureString Functions

        /// <summary>
        /// To decrypt securestring
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string SecureStringToString(SecureString value)
        {
            // Copies the secret into an unmanaged Unicode buffer, reads it back as a managed
            // string, and in the finally block zeroes and frees the buffer. The returned string is
            // an ordinary managed copy.
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        /// <summary>
        ///  convert encrpyted file into Xmlreader
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>Status</returns>        
        private static STATUS DecryptData(String filename)
        {
            // Writes the decrypted key XML to ABIKeysDecrypted under CCCTKOperations.ABIPath,
            // which OnOpenFile then loads and deletes. Text that already starts with "<?xml" is
            // copied unchanged. Other text goes through the external tool, first without a
            // passphrase and, if that output is not XML, with one asked from the user. FAIL is
            // returned only when the user cancels the passphrase prompt.
            STATUS fnstatus = STATUS.SUCCESS;
            string xmlDecContent = string.Empty;
            // Throws when the file cannot be read. OnOpenFile's catch turns that into the
            // L_KeysXmlError alert.
            string resultDataEnc = File.ReadAllText(filename);


            if (!string.IsNullOrEmpty(resultDataEnc))
            {
                //for CM5
                if (resultDataEnc.StartsWith("<?xml"))
                {
                    fnstatus = STATUS.SUCCESS;
                    // Plain XML needs no tool. It is written where OnOpenFile expects it.
                    File.WriteAllText(Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted"), resultDataEnc);
                }
                else
                {
                    //agruments for converting encrypted xml to decrypted xml
                    String arguments = "-M " + "\"" + filename + "\"";
                    string xmlDecName = string.Empty;

                    // Without the loaded cap XML the tool is not run, and the current status is
                    // returned.
                    if (!CCCTKOperations.IsCapXmlLoaded) { return fnstatus; }
                    {
                        // The tool's output is used as the path of the decrypted file. An empty
                        // output makes ReadAllText throw, which reaches OnOpenFile's catch.
                        xmlDecName = DecryptOldMethod(CCCTKOperations.CctkExePath, arguments);
                        xmlDecContent = File.ReadAllText(xmlDecName);
                        // The tool's file is deleted as soon as its content has been read. Only
                        // the copy written to ABIPath is kept, and OnOpenFile deletes that one
                        // too.
                        if (File.Exists(xmlDecName)) { File.Delete(xmlDecName); }
                        if (!string.IsNullOrEmpty(xmlDecContent))
                        {
                            if (xmlDecContent.StartsWith("<?xml"))
                            {
                                fnstatus = STATUS.SUCCESS;
                                File.WriteAllText(Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted"), xmlDecContent);
                            }
                            else
                            {


                                // Non-XML output after the first run means a passphrase is needed.
                                // A modal prompt is built to ask for it.
                                DialogBox PassphrasePromptDialog = new DialogBox();
                                PassphrasePromptDialog.Title = App.rm.GetString("L_TorritixRecommendation");
                                PassphrasePromptDialog.Type = DialogTypes.One_Button_No_Icon;
                                PassphrasePromptDialog.EnableDoNotShowThisAgain = false;
                                PassphrasePromptDialog.IconType = IconType.Blank;
                                PassphrasePromptDialog.BackgroundColor = "#ffffff";
                                PassphrasePromptDialog.ForegroundColor = "#888888";
                                PassphrasePromptDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                string passwordinprompt = string.Empty;
                                const string cancel = "CANCEL";
                                //Get passphrase from user to decrypt the file
                                PassphrasePrompt PassView = new PassphrasePrompt(PassphrasePromptDialog);
                                // The prompt counts as cancelled either when its
                                // DialogResultString is "CANCEL" or when the dialog does not
                                // return true.
                                if (PassphrasePromptDialog.ShowDialog() == true)
                                {
                                    if (PassView.DialogResultString == cancel) { passwordinprompt = cancel; }
                                    else
                                    {
                                        // The passphrase comes back as a SecureString. It is
                                        // unpacked through an unmanaged buffer that is zeroed and
                                        // freed in the finally block.
                                        SecureString securePassword = PassView.GetPassword("Setup");

                                        IntPtr valuePtr = IntPtr.Zero;
                                        try
                                        {
                                            valuePtr = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                                            passwordinprompt = Marshal.PtrToStringUni(valuePtr);
                                        }
                                        finally
                                        {
                                            Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
                                        }
                                    }
                                }
                                else
                                {
                                    passwordinprompt = cancel;
                                }

                                // Cancelling returns FAIL, so OnOpenFile skips parsing entirely.
                                if (passwordinprompt == cancel) { return STATUS.FAIL; }

                                // The second run passes the passphrase through QuoteArgument, so
                                // spaces or quotes in it stay part of one argument.
                                arguments = "-X " + "\"" + filename + "\"" + " --passphrase=" + QuoteArgument(passwordinprompt);
                                xmlDecName = DecryptOldMethod(CCCTKOperations.CctkExePath, arguments);
                                xmlDecContent = File.ReadAllText(xmlDecName);
                                if (File.Exists(xmlDecName)) { File.Delete(xmlDecName); }

                                if (!string.IsNullOrEmpty(xmlDecContent))
                                {
                                    if (xmlDecContent.StartsWith("<?xml"))
                                    {
                                        fnstatus = STATUS.SUCCESS;
                                        File.WriteAllText(Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted"), xmlDecContent);
                                    }
                                    else
                                    {
                                        // Output that is still not XML after the passphrase run
                                        // means the passphrase did not work. The alert is shown
                                        // and no file is written.
                                        string _msgstr = "L_PassphraseError";
                                        App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                    
                                }
                            }
                            
                        }
                    }
                }
            }
            else
            {
                // An empty key file only shows this alert. Nothing is written for OnOpenFile to
                // load.
                string _msgstr = "L_KeysXmlError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                return fnstatus;
            }
            return fnstatus;
        }


        /// <summary>
        /// Handles the Click event of the OpenFile control using which Host ABI values are parsed into ui
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenFile(object sender, RoutedEventArgs e)
        {
            // Lets the user pick a key XML file, decrypts it through DecryptData, and replaces all
            // rows with its keys. It accepts at most one Provisioning_Key and seven Command_Key
            // nodes. Any exception along the way ends in the L_KeysXmlError alert.
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                System.Windows.Controls.ToolTip tool = new Torritix_ToolTip();
                dlg.DefaultExt = ".xml";
                dlg.Filter = "Certificate Files (*.xml)|*.xml";
                Nullable<bool> result = dlg.ShowDialog();
                X509Store certStore = new X509Store("ABI_CertStore", StoreLocation.LocalMachine);
                certStore.Open(OpenFlags.ReadWrite);

                if (result == true)
                {
                    // The rows are cleared only after the user picks a file, so cancelling the
                    // file dialog keeps the current rows.
                    CacheOfABIOptions.Clear();
                    _viewmodel.abiCollectionInView.Clear();
                    string fileName = dlg.FileName;

                    // The try/finally makes sure ShadeUp runs even if decryption throws. The outer
                    // catch then reports the error with the dialog unshaded.
                    ShadeDown();
                    STATUS PassphraseStatus;
                    try
                    {
                        PassphraseStatus = DecryptData(fileName);
                    }
                    finally
                    {
                        ShadeUp();
                    }

                    string dstfilename = Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted");

                    try
                    {
                        if (PassphraseStatus == STATUS.SUCCESS)
                        {
                            XmlDocument ABIxml = new XmlDocument(); //xml
                            ABIxml.Load(dstfilename);
                            // Provisioning keys are read first. Their positions 0, 1, ... become
                            // the cache keys, and command keys continue the numbering.
                            XmlNodeList ABINodes = ABIxml.SelectNodes("/ABI_Keys/Provisioning_Key");

                            // This local variable hides the keyindex field. Its final value is
                            // copied to the field after both loops finish.
                            int keyindex = 0;
                            provnum = 0;
                            commnum = 0;

                            foreach (XmlNode Provision in ABINodes)
                            {
                                // A second Provisioning_Key discards every key loaded so far and
                                // shows L_ProvKeyError. The finally block still deletes the
                                // decrypted file.
                                if (provnum < 1)
                                {
                                    ABI_Keys key = new ABI_Keys();
                                    // Each row holds both type choices. A provisioning row offers
                                    // only the Add operation, while a command row also offers
                                    // Delete.
                                    key.keytypes.Add("Provisioning");
                                    key.keytypes.Add("Command");
                                    key.provOperations.Add("Add");
                                    key.keyType = "Provisioning";
                                    key.index = keyindex;
                                    // The XmlNode indexer returns the first child element with
                                    // that name. A missing Provision_Operation or Certificate
                                    // element gives null, and reading InnerText then throws into
                                    // the outer catch.
                                    key.provOperation = Provision["Provision_Operation"].InnerText;
                                    key.certificate = Provision["Certificate"].InnerText;
                                    // The Private and PrivatePass elements are optional. A present
                                    // private key also marks the row as having one selected.
                                    if (Provision["Private"] != null)
                                    {
                                        key.privatekey = Provision["Private"].InnerText;
                                        key.isPrivateKeySelected = true;
                                    }
                                    if (Provision["PrivatePass"] != null) { key.privatekeypass = Provision["PrivatePass"].InnerText; }

                                    //lets convert decrypted cert to pem format
                                    string certificatedec = key.certificate;
                                    int certificateLength = certificatedec.Length;
                                    // The certificate details shown in the grid (issuer, validity
                                    // dates, subject, version, signature algorithm) are read from
                                    // the parsed certificate.
                                    X509Certificate2 PemCert = ConvertPemtoDer(certificatedec, certificateLength);

                                    string issueName = PemCert.Issuer;
                                    string validfromdate = PemCert.NotBefore.ToString();
                                    string validtilldate = PemCert.NotAfter.ToString();
                                    string subject = PemCert.Subject;
                                    string version = PemCert.Version.ToString();
                                    string signalgo = PemCert.SignatureAlgorithm.ToString();

                                    key.issuerName = issueName;
                                    key.validFrom = validfromdate;
                                    key.validTill = validtilldate;
                                    key.version = version;
                                    key.subject = subject;
                                    key.signalgo = signalgo;
                                    tool.Content = certificatedec;

                                    // The cache is keyed by key.index, which counts up from 0 in
                                    // file order, so the cache keys match the row positions.
                                    CacheOfABIOptions.Add(key.index, key);
                                    _viewmodel.abiCollectionInView.Add(key);
                                    keyindex++;
                                    provnum++;
                                    key.certtooltip = certificatedec;
                                }
                                else
                                {
                                    CacheOfABIOptions.Clear();
                                    _viewmodel.abiCollectionInView.Clear();
                                    string _msgstr = "L_ProvKeyError";
                                    App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }

                            foreach (XmlNode Command in ABIxml.SelectNodes("/ABI_Keys/Command_Key"))
                            {
                                // Up to seven command keys are accepted. An eighth discards all
                                // loaded keys and shows L_CommKeyError.
                                if ((commnum < 7))
                                {
                                    ABI_Keys key = new ABI_Keys();
                                    key.keytypes.Add("Provisioning");
                                    key.keytypes.Add("Command");
                                    key.provOperations.Add("Add");
                                    key.provOperations.Add("Delete");
                                    key.index = keyindex;
                                    key.keyType = "Command";
                                    key.provOperation = Command["Provision_Operation"].InnerText;
                                    key.certificate = Command["Certificate"].InnerText;
                                    if (Command["Private"] != null)
                                    {
                                        key.privatekey = Command["Private"].InnerText;
                                        key.isPrivateKeySelected = true;
                                    }
                                    if (Command["PrivatePass"] != null) { key.privatekeypass = Command["PrivatePass"].InnerText; }

                                    //lets convert decrypted cert to pem format
                                    string certificatedec = key.certificate;
                                    int certificateLength = certificatedec.Length;
                                    X509Certificate2 PemCert2 = ConvertPemtoDer(certificatedec, certificateLength);
                                    // Command certificates are added to ABI_CertStore while the
                                    // file is parsed. Provisioning certificates reach the store
                                    // only when OK is pressed.
                                    certStore.Add(PemCert2);
                                    string issueName = PemCert2.Issuer;
                                    string validfromdate = PemCert2.NotBefore.ToString();
                                    string validtilldate = PemCert2.NotAfter.ToString();
                                    string subject = PemCert2.Subject;
                                    string version = PemCert2.Version.ToString();
                                    string signalgo = PemCert2.SignatureAlgorithm.ToString();

                                    key.issuerName = issueName;
                                    key.validFrom = validfromdate;
                                    key.validTill = validtilldate;
                                    key.version = version;
                                    key.subject = subject;
                                    key.signalgo = signalgo;
                                    tool.Content = certificatedec;

                                    CacheOfABIOptions.Add(key.index, key);
                                    _viewmodel.abiCollectionInView.Add(key);
                                    keyindex++;
                                    commnum++;
                                    key.certtooltip = certificatedec;
                                }
                                else
                                {
                                    CacheOfABIOptions.Clear();
                                    _viewmodel.abiCollectionInView.Clear();
                                    string _msgstr = "L_CommKeyError";
                                    App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }
                            //bring it back to the current keycount
                            this.keyindex = keyindex;
                        }
                    }
                    finally
                    {
                        // The plain-text key file is removed, also when parsing stops early.
                        if (File.Exists(Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted")))
                        {
                            // Removes the decrypted XML whether parsing finished, returned early
                            // or threw.
                            File.Delete(Path.Combine(CCCTKOperations.ABIPath, "ABIKeysDecrypted"));
                        }
                    }

                    // Columns are sized to their content once rows exist. OnabirowRemove sets them
                    // back to header size when the last row goes.
                    KeyType.Width = DataGridLength.Auto;
                    ColumnProvOp.Width = DataGridLength.Auto;
                    CertKey.Width = DataGridLength.Auto;
                    IssuerName.Width = DataGridLength.Auto;
                    ValidFrom.Width = DataGridLength.Auto;
                    ValidTill.Width = DataGridLength.Auto;
                }
                // Closes the store opened before the file dialog. The early returns and the catch
                // do not reach this line.
                certStore.Close();
            }
            catch (Exception)
            {
                // Any failure, from reading the file to parsing the XML or a certificate, ends
                // here with one generic alert.
                string _msgstr = "L_KeysXmlError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Handles the Click event of the ImportCert control using which certificate will be loaded from persistant storage (Place certificate in ABI folder )
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImportCert(object sender, RoutedEventArgs e)
        {
            // Rebuilds all rows from the certificates in ABI_CertStore that have registry
            // metadata. Rows already present are replaced only after the user confirms. Afterwards
            // the cache is refilled 0 to n-1 from the rows.
            try
            {
                if (_viewmodel.abiCollectionInView.Count != 0)
                {
                    // Importing replaces the current rows, so the user is warned first, and
                    // OK/Cancel decides whether the import goes ahead.
                    var messageBoxResult = "L_ImportCertWarning";
                    if (App.Instance.ShowWindowAlert(messageBoxResult, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                if (_viewmodel.abiCollectionInView.Count != 0)
                {
                    _viewmodel.abiCollectionInView.Clear();
                }

                // The counters and the next index start from zero, because every row is rebuilt
                // from the store.
                provnum = 0;
                commnum = 0;
                keyindex = 0;
                X509Store certStore = new X509Store("ABI_CertStore", StoreLocation.LocalMachine);
                certStore.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificates = certStore.Certificates;
                foreach (X509Certificate2 PemCert in certificates)
                {
                    string certkeytype = string.Empty;
                    string provcommand = string.Empty;

                    // The metadata subkey is named after the thumbprint, as uiOkButton_Click
                    // writes it. A certificate without both CertificateType and Command values is
                    // left out.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\SystemCertificates\ABI_CertStore\Certificates\" + PemCert.Thumbprint);
                    if (key != null)
                    {
                        object keytype = key.GetValue("CertificateType");
                        object commandtype = key.GetValue("Command");
                        if ((keytype != null) && (commandtype != null))
                        {
                            certkeytype = keytype.ToString();
                            provcommand = commandtype.ToString();

                            System.Windows.Controls.ToolTip tool = new Torritix_ToolTip();
                            var keyvalue = new ABI_Keys();

                            keyvalue.keyType = certkeytype;
                            keyvalue.provOperation = provcommand;
                            keyvalue.issuerName = PemCert.Issuer;
                            keyvalue.validFrom = PemCert.NotBefore.ToString();
                            keyvalue.validTill = PemCert.NotAfter.ToString();
                            keyvalue.version = PemCert.Version.ToString();
                            keyvalue.subject = PemCert.Subject;
                            keyvalue.signalgo = PemCert.SignatureAlgorithm.ToString();
                            keyvalue.thumbprint = PemCert.Thumbprint.ToString();

                            // Only an RSA private key is exported, as PEM text. Other key types
                            // leave the row without a private key.
                            if (PemCert.HasPrivateKey)
                            {
                                var privateKey = PemCert.GetRSAPrivateKey();
                                if (privateKey != null)
                                {
                                    string perkey = ConvertToPem(privateKey);
                                    keyvalue.privatekey = perkey;
                                    keyvalue.isPrivateKeySelected = true;
                                    object privatekeypass = key.GetValue("PrivateKeyPass");
                                    if (privatekeypass != null)
                                    {
                                        // The stored pass is base64 text protected with DPAPI
                                        // under LocalMachine scope and no extra entropy, and it is
                                        // decoded back to UTF-8 text. A failure to unprotect
                                        // throws into the catch below.
                                        byte[] PrivateKeyPassInBytes = ProtectedData.Unprotect(Convert.FromBase64String(privatekeypass.ToString()), null, DataProtectionScope.LocalMachine);
                                        keyvalue.privatekeypass = Encoding.UTF8.GetString(PrivateKeyPassInBytes);
                                    }
                                }
                            }

                            // The certificate is shown and stored as PEM text, which is the form
                            // uiOkButton_Click strips and decodes when it writes the store again.
                            tool.Content = ConvertToPem(PemCert);
                            keyvalue.certtooltip = ConvertToPem(PemCert);
                            keyvalue.certificate = ConvertToPem(PemCert);

                            //check if certificate is already added before adding newly
                            List<ABI_Keys> all_certs = new List<ABI_Keys>(_viewmodel.abiCollectionInView);
                            // Looks for a row with the same thumbprint. If several match, the last
                            // one found wins.
                            int cert_index = -1;
                            foreach (ABI_Keys certs in all_certs)
                            {
                                if (keyvalue.thumbprint.Equals(certs.thumbprint))
                                {
                                    cert_index = _viewmodel.abiCollectionInView.IndexOf(certs);
                                }
                            }

                            // A matching row is replaced in place, and the counters and keyindex
                            // stay as they are. A new row takes the next index and raises the
                            // counter for its type.
                            if (cert_index != -1)
                            {
                                _viewmodel.abiCollectionInView[cert_index] = keyvalue;
                            }
                            else
                            {
                                keyvalue.index = keyindex;
                                _viewmodel.abiCollectionInView.Add(keyvalue);
                                keyindex++;
                                if (keyvalue.keyType == "Provisioning") { provnum++; }
                                if (keyvalue.keyType == "Command") { commnum++; }
                            }
                        }
                    }
                }

                // Refills the cache so its keys 0 to n-1 follow the row order, which row removal
                // and key-type changes depend on.
                CacheOfABIOptions.Clear();
                int cindex = 0;
                foreach (ABI_Keys keyvalue in _viewmodel.abiCollectionInView)
                {
                    CacheOfABIOptions.Add(cindex, keyvalue);
                    cindex++;
                }
            }
            catch (Exception)
            {
                string _msgstr = "L_KeysXmlError";
                App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Converts the .NET RSA key to a BouncyCastle key pair, which requires the private
        /// parameters to be exportable, and writes the private half as a PEM block. ToString still
        /// returns the text after the writer is closed.
        /// </summary>
        private string ConvertToPem(System.Security.Cryptography.RSA privateKey)
        {
            AsymmetricCipherKeyPair keyPair = DotNetUtilities.GetRsaKeyPair(privateKey);
            StringWriter streamWriter = new StringWriter();

            var pemWriter = new Org.BouncyCastle.OpenSsl.PemWriter(streamWriter);
            pemWriter.WriteObject(keyPair.Private);
            pemWriter.Writer.Close();

            return streamWriter.ToString();
        }
        /// <summary>
        /// Parses the raw DER bytes with BouncyCastle and writes them out as a PEM certificate
        /// block. The writer is flushed before the text is read.
        /// </summary>
        private string ConvertToPem(X509Certificate2 certificate)
        {
            X509CertificateParser certParser = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate cert = certParser.ReadCertificate(certificate.GetRawCertData());
            string pemCert = string.Empty;

            using (var sw = new StringWriter())
            {
                var pemWriter = new Org.BouncyCastle.OpenSsl.PemWriter(sw);
                pemWriter.WriteObject(cert);
                pemWriter.Writer.Flush();
                pemCert = sw.ToString();
            }

            return pemCert;
        }

        /// <summary>
        /// Handles the Click event of the AddCert control using which certificate can be added manually from Add certificate window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddCert(object sender, RoutedEventArgs e)
        { 
            // Opens the add-certificate dialog with the current counts and the next index. On a
            // true result it takes the new key and the counts that dialog reports, then applies
            // the limits of 1 Provisioning and 7 Command keys again before adding a row. Any
            // exception is caught and ignored, with no alert.
            try
            {
                DialogBox AddCertDialog = new DialogBox();
                // The open dialog is recorded on the view model while it is shown and cleared on
                // both exit paths.
                _viewmodel.CurrentOpenedDialog = AddCertDialog;
                AddCertDialog.Title = App.rm.GetString("L_AddCertTitle");
                AddCertDialog.Type = DialogTypes.One_Button_No_Icon;
                AddCertDialog.EnableDoNotShowThisAgain = false;
                AddCertDialog.IconType = IconType.Blank;
                AddCertDialog.BackgroundColor = "#ffffff";
                AddCertDialog.ForegroundColor = "#888888";
                AddCertDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                var keyvalue = new ABI_Keys();
                ShadeDown();
                AddCertificate Addcertview = new AddCertificate(AddCertDialog, provnum, commnum, keyindex);
                if (AddCertDialog.ShowDialog() == true)
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    ShadeUp();
                    keyvalue = Addcertview.val;
                    // The counts come from the dialog, so the limit check uses them. For example,
                    // if it reports commnum 7, a new Command key is refused with
                    // L_CommKeyAddError.
                    provnum = Addcertview.provkeynum;
                    commnum = Addcertview.commkeynum;
                    if (Addcertview.keyType == "Provisioning")
                    {
                        if (provnum < 1)
                        {
                            keyvalue.index = keyindex;
                            _viewmodel.abiCollectionInView.Add(keyvalue);
                            provnum++;
                            keyindex++;
                        }
                        else
                        {
                            string _msgstr = "L_ProvKeyAddError";
                            App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    if (Addcertview.keyType == "Command")
                    {

                        if (commnum < 7)
                        {
                            keyvalue.index = keyindex;
                            _viewmodel.abiCollectionInView.Add(keyvalue);
                            commnum++;
                            keyindex++;
                        }
                        else
                        {
                            string _msgstr = "L_CommKeyAddError";
                            App.Instance.ShowWindowAlert(_msgstr, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    ShadeUp();
                }

                // Runs after both OK and cancel, so the cache always ends keyed 0 to n-1 in row
                // order.
                CacheOfABIOptions.Clear();
                int index_1 = 0;
                foreach (ABI_Keys keyvalue_1 in _viewmodel.abiCollectionInView)
                {
                    CacheOfABIOptions.Add(index_1, keyvalue_1);
                    index_1++;
                }
                KeyType.Width = DataGridLength.Auto;
                ColumnProvOp.Width = DataGridLength.Auto;
                CertKey.Width = DataGridLength.Auto;
                IssuerName.Width = DataGridLength.Auto;
                ValidFrom.Width = DataGridLength.Auto;
                ValidTill.Width = DataGridLength.Auto;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Handles the Click event of the Removerow control(for each key) using which certificate can be manually removed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnabirowRemove(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is used as the cache key, which works because the cache keys follow
            // row order. With no selection the index is -1, the lookup fails and nothing happens.
            int Index = uiDataGrid2.SelectedIndex;
            int _tempindex = 0;

            ABI_Keys key = new ABI_Keys();
            if (CacheOfABIOptions.TryGetValue(Index, out key))
            {
                if (key.keyType == "Provisioning")
                {
                    provnum--;
                }
                if (key.keyType == "Command")
                {
                    commnum--;
                }
                // The counter for the removed row's type is decreased before the row is removed,
                // so later add checks see the right totals.
                _viewmodel.abiCollectionInView.RemoveAt(Index);
            }
            else
            {
                return;
            }

            // Renumbers the remaining rows. For example, with rows 0, 1 and 2, removing row 1
            // makes the old row 2 key 1.
            CacheOfABIOptions.Clear();
            foreach (ABI_Keys keyvalue in _viewmodel.abiCollectionInView)
            {
                CacheOfABIOptions.Add(_tempindex, keyvalue);
                _tempindex++;
            }
            
            // Once the table is empty, the columns go back to header width.
            if (CacheOfABIOptions.Count == 0)
            {
                KeyType.Width = DataGridLength.SizeToHeader;
                ColumnProvOp.Width = DataGridLength.SizeToHeader;
                CertKey.Width = DataGridLength.SizeToHeader;
                IssuerName.Width = DataGridLength.SizeToHeader;
                ValidFrom.Width = DataGridLength.SizeToHeader;
                ValidTill.Width = DataGridLength.SizeToHeader;
            }
        }

        /// <summary>
        /// Builds the certificate from the ASCII bytes of the given text. Any exception gives an
        /// empty X509Certificate2. The length argument is not read.
        /// </summary>
        private X509Certificate2 ConvertPemtoDer(string pemcert, int certlen)
        {
            try
            {
                var byteCertificate = System.Text.Encoding.ASCII.GetBytes(pemcert);
                X509Certificate2 der_cert = new X509Certificate2(byteCertificate);
                return der_cert;
            }
            catch (Exception)
            {
                var byteCertificate = new X509Certificate2();
                return byteCertificate;
            }
        }

        private void Keytype_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Clearing provisioning locks the grid, import and add controls. ShadeUp reads the same
        /// check box, so shading does not unlock the grid or AddCert.
        /// </summary>
        private void ClearProvClicked(object sender, RoutedEventArgs e)
        {
            if (ClearProv.IsChecked == true)
            {
                uiDataGrid2.IsEnabled = false;
                importCert.IsEnabled = false;
                AddCert.IsEnabled = false;
            }
            else
            {
                uiDataGrid2.IsEnabled = true;
                importCert.IsEnabled = true;
                AddCert.IsEnabled = true;
            }

        }

        /// <summary>
        /// Greys the dialog and disables the grid, AddCert, OK and Cancel during a modal step. Must
        /// be paired with ShadeUp, which brings back OK's saved state.
        /// </summary>
        public void ShadeDown()
        {
            SolidColorBrush Black_brush = new SolidColorBrush(border_color);
            ParentGrid.Background = Black_brush;
            MainTab.Background = Black_brush;
            Footer.Background = Black_brush;
            _dialogBox.BackgroundColor = "#cccccc";
            uiDataGrid2.IsEnabled = false;
            AddCert.IsEnabled = false;
            _okEnabledBeforeShade = uiOkButton.IsEnabled;
            uiOkButton.IsEnabled = false;
            uiCancelButton.IsEnabled = false;
        }

        /// <summary>
        /// Restores white backgrounds and a light footer. The grid and AddCert stay disabled while
        /// ClearProv is checked, OK returns to its state before ShadeDown, and Cancel is enabled
        /// again.
        /// </summary>
        public void ShadeUp()
        {
            Color White = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#ffffff");
            Color Uprightcolor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#f3f3f3");
            SolidColorBrush White_brush = new SolidColorBrush(White);
            ParentGrid.Background = White_brush;
            MainTab.Background = White_brush;
            Footer.Background = new SolidColorBrush(Uprightcolor);
            _dialogBox.BackgroundColor = "#ffffff";
            uiDataGrid2.IsEnabled = ClearProv.IsChecked != true;
            AddCert.IsEnabled = ClearProv.IsChecked != true;
            // Restores OK to the state it had before ShadeDown.
            uiOkButton.IsEnabled = _okEnabledBeforeShade;
            uiCancelButton.IsEnabled = true;
        }

        /// <summary>
        /// Updates the key counts and the available operations when the key type of the selected row changes.
        /// </summary>
        private void KeyTypeSelectionChanged_Event(object sender, SelectionChangedEventArgs e)
        {
            // Finds the selected row's key through its grid index. The branch treats the key's
            // current keyType as the type just chosen. Choosing Provisioning moves one count from
            // commnum to provnum and limits the operations to Add. Choosing Command moves the
            // count the other way and offers Add and Delete.
            int Index = uiDataGrid2.SelectedIndex;
            ABI_Keys key = new ABI_Keys();

            bool success = CacheOfABIOptions.TryGetValue(Index, out key);
            // The entry is removed whatever the lookup result. When the lookup succeeds, it is
            // added back under the same index further down.
            CacheOfABIOptions.Remove(Index);

            if (success)
            {
                if (key.keyType == "Provisioning")
                {
                    provnum++;
                    commnum--;

                    key.provOperations.Clear();
                    key.provOperations.Add("Add");
                }
                else if (key.keyType == "Command")
                {
                    commnum++;
                    provnum--;

                    key.provOperations.Clear();
                    key.provOperations.Add("Add");
                    key.provOperations.Add("Delete");
                }
                CacheOfABIOptions.Add(Index, key);
                // The rows are rebuilt from the cache, so the grid shows the changed operation
                // choices for that row.
                _viewmodel.abiCollectionInView.Clear();
                foreach (KeyValuePair<int, ABI_Keys> j in CacheOfABIOptions)
                {
                    _viewmodel.abiCollectionInView.Add(j.Value);
                }
            }
        }
        #endregion
        #endregion
    }
}
