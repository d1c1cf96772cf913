/*
 * Shows a dialog for picking one of eight WLAN region codes, each held as a boolean flag that the
 * XAML reaches through DataContext. The constructor clears every flag and sets the one that
 * matches the option's ValuetoSet, with rtw as the fallback. It then installs the control as the
 * DialogBox's MainContent. Save and Cancel close the box with DialogResult true or false, and the
 * flags hold the selection afterwards.
 */
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;


namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for WLANRegionCode.xaml
    /// </summary>
    public partial class WLANRegionCode : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// These backing flags are static, so all instances share one set. Each constructor run
        /// resets them, and the values read after closing belong to the most recent dialog.
        /// </summary>
        static bool __WLANRegionCodeRTW;
        static bool __WLANRegionCodeNA;
        static bool __WLANRegionCodeEUR;
        static bool __WLANRegionCodeAUS;
        static bool __WLANRegionCodeJPN;
        static bool __WLANRegionCodeCHN;
        static bool __WLANRegionCodeTWN;
        static bool __WLANRegionCodeIDN;


        /// <summary>
        /// All eight properties follow this pattern: the setter writes the shared static flag only
        /// when the value differs, and it raises no PropertyChanged.
        /// </summary>
        public bool wlanregioncodertw
        {
            get
            {
                return __WLANRegionCodeRTW;
            }
            set
            {
                if (__WLANRegionCodeRTW != value)
                {
                    __WLANRegionCodeRTW = value;
                }
            }
        }
        public bool wlanregioncodena
        {
            get
            {
                return __WLANRegionCodeNA;
            }
            set
            {
                if (__WLANRegionCodeNA != value)
                {
                    __WLANRegionCodeNA = value;
                }
            }
        }
        public bool wlanregioncodeeur
        {
            get
            {
                return __WLANRegionCodeEUR;
            }
            set
            {
                if (__WLANRegionCodeEUR != value)
                {
                    __WLANRegionCodeEUR = value;
                }
            }
        }

        public bool wlanregioncodeaus
        {
            get
            {
                return __WLANRegionCodeAUS;
            }
            set
            {
                if (__WLANRegionCodeAUS != value)
                {
                    __WLANRegionCodeAUS = value;
                }
            }
        }
        public bool wlanregioncodejpn
        {
            get
            {
                return __WLANRegionCodeJPN;
            }
            set
            {
                if (__WLANRegionCodeJPN != value)
                {
                    __WLANRegionCodeJPN = value;
                }
            }
        }
        public bool wlanregioncodechn
        {
            get
            {
                return __WLANRegionCodeCHN;
            }
            set
            {
                if (__WLANRegionCodeCHN != value)
                {
                    __WLANRegionCodeCHN = value;
                }
            }
        }
        public bool wlanregioncodetwn
        {
            get
            {
                return __WLANRegionCodeTWN;
            }
            set
            {
                if (__WLANRegionCodeTWN != value)
                {
                    __WLANRegionCodeTWN = value;
                }
            }
        }
        public bool wlanregioncodeidn
        {
            get
            {
                return __WLANRegionCodeIDN;
            }
            set
            {
                if (__WLANRegionCodeIDN != value)
                {
                    __WLANRegionCodeIDN = value;
                }
            }
        }
 
        private ControlLibrary.Controls.Dialog.DialogBox _dialogBox;

        /// <summary>
        /// Chains to the three-argument constructor, passing an empty Data string.
        /// </summary>
        public WLANRegionCode(ControlLibrary.Controls.Dialog.DialogBox dialogBox, Option wlanregioncodeCfg)
            : this(dialogBox, wlanregioncodeCfg, string.Empty)
        {
        }

        public WLANRegionCode(ControlLibrary.Controls.Dialog.DialogBox dialogBox, Option wlanregioncodeCfg, string Data)
        {


            InitializeComponent();

            // Every flag is cleared first because the static fields keep their values from an
            // earlier dialog; without this, two codes could be true at once.
            wlanregioncodertw = false;
            wlanregioncodena = false;
            wlanregioncodeeur = false;
            wlanregioncodeaus = false;
            wlanregioncodejpn = false;
            wlanregioncodechn = false;
            wlanregioncodetwn = false;
            wlanregioncodeidn = false;

            // Matching lowercases ValuetoSet, so "EUR" and "eur" both select wlanregioncodeeur.
            // ValuetoSet must not be null, because ToLower on null throws. Only one branch runs,
            // so at most one flag is set here.
            if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("rtw") == 0)
            {
                this.wlanregioncodertw = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("na") == 0)
            {
                this.wlanregioncodena = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("eur") == 0)
            {
                this.wlanregioncodeeur = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("aus") == 0)
            {
                this.wlanregioncodeaus = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("jpn") == 0)
            {
                this.wlanregioncodejpn = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("chn") == 0)
            {
                this.wlanregioncodechn = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("twn") == 0)
            {
                this.wlanregioncodetwn = true;
            }
            else if(wlanregioncodeCfg.ValuetoSet.ToLower().CompareTo("idn") == 0)
            {
                this.wlanregioncodeidn = true;
            }
            else
            {
                // Any other value, an empty string included, falls back to rtw, so exactly one
                // flag is true after construction.
                this.wlanregioncodertw = true;
            }
            
            // The box is kept for the Save and Cancel handlers, and this control becomes its
            // displayed content.
            _dialogBox = dialogBox;
            _dialogBox.MainContent = this;
            
            // Binding against the control itself makes XAML bindings resolve to the flag
            // properties above.
            this.DataContext = this;

        }

        /// <summary>
        /// Reports true; the chosen code is then read from the flags.
        /// </summary>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Reports false, but the flags keep whatever the user toggled, because nothing here
        /// restores them.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// Once the control has loaded, passes both named buttons by reference to
        /// DynamicButtonSizeChange.
        /// </summary>
        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }
    }
}
