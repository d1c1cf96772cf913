/*
 * Shows a WPF popup where the user picks one of five primary battery charge modes and, for the
 * custom mode, a start and a stop threshold. The constructor clears the static backing fields and
 * puts this control into the dialog. It then reads the incoming option's current value string to
 * preselect a mode and to prefill the thresholds. The Checked handlers keep exactly one mode flag
 * set, and the preview handlers let only digits into the threshold boxes. Save checks the custom
 * thresholds and closes the dialog with a true result, while Cancel closes it with false.
 */
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using ControlLibrary.Controls.Dialog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for PrimaryBatteryconfig.xaml
    /// </summary>
    public partial class PrimaryBatteryconfig : UserControl
    {
        #region Property
        /// <summary>
        /// The backing fields are static, so every instance shares them and they keep their values
        /// after the dialog closes, until the next constructor call clears them.
        /// </summary>
        private static bool __PrimaryBatteryconfig_standard = false;
        /// <summary>
        /// Gets or sets whether prmbatterystandard is checked
        /// </summary>
        public bool prmbatterystandard
        {
            get => __PrimaryBatteryconfig_standard;
            set
            {
                // The mode setters only store the value and raise no change notification, so the
                // view sees a change only through its own radio buttons or through a fresh
                // binding.
                if (__PrimaryBatteryconfig_standard != value)
                {
                    __PrimaryBatteryconfig_standard = value;
                }
            }
        }
        private static bool __PrimaryBatteryconfig_express = false;
        /// <summary>
        /// Gets or sets whether prmbatteryexpress is checked
        /// </summary>
        public bool prmbatteryexpress
        {
            get => __PrimaryBatteryconfig_express;
            set
            {
                if (__PrimaryBatteryconfig_express != value)
                {
                    __PrimaryBatteryconfig_express = value;
                }
            }
        }
        private static bool __PrimaryBatteryconfig_ac = false;
        /// <summary>
        /// Gets or sets whether prmbatteryac is checked
        /// </summary>
        public bool prmbatteryac
        {
            get => __PrimaryBatteryconfig_ac;
            set
            {
                if (__PrimaryBatteryconfig_ac != value)
                {
                    __PrimaryBatteryconfig_ac = value;
                }
            }
        }
        private static bool __PrimaryBatteryconfig_auto = false;
        /// <summary>
        /// Gets or sets whether prmbatteryauto is checked
        /// </summary>
        public bool prmbatteryauto
        {
            get => __PrimaryBatteryconfig_auto;
            set
            {
                if (__PrimaryBatteryconfig_auto != value)
                {
                    __PrimaryBatteryconfig_auto = value;
                }
            }
        }
        private static bool __PrimaryBatteryconfig_custom = false;
        /// <summary>
        /// Gets or sets whether prmbatterycustom is checked
        /// </summary>
        public bool prmbatterycustom
        {
            get => __PrimaryBatteryconfig_custom;
            set
            {
                if (__PrimaryBatteryconfig_custom != value)
                {
                    __PrimaryBatteryconfig_custom = value;
                }
            }
        }

        private static string __CustomStartValue = string.Empty;
        /// <summary>
        /// Gets or sets the Custom Start Value
        /// </summary>
        public string prmbatterycustomstart
        {
            get => __CustomStartValue;
            set
            {
                if (__CustomStartValue != value)
                {
                    __CustomStartValue = value;
                    // OnPropertyChanged has an empty body in this class, so the call does nothing
                    // unless a subclass overrides it.
                    OnPropertyChanged("prmbatterycustomstart");
                }
            }
        }

        private static string __CustomStopValue = string.Empty;
        /// <summary>
        /// Gets or sets the Custom Stop Value
        /// </summary>
        public string prmbatterycustomstop
        {
            get => __CustomStopValue;
            set
            {
                if (__CustomStopValue != value)
                {
                    __CustomStopValue = value;
                    OnPropertyChanged("prmbatterycustomstop");
                }
            }
        }
        #endregion

        #region Event Section
        /// <summary>
        /// Virtual hook called by the custom start and stop setters; by itself it does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the PrimaryBatteryconfig class.
        /// </summary>
        public PrimaryBatteryconfig(DialogBox dialogBox, Option primarybatterycfg)
            : this(dialogBox, primarybatterycfg, string.Empty)
        {

        }

        private DialogBox _dialogBox;
        /// <summary>
        /// Initializes a new instance of the PrimaryBatteryconfig class.
        /// </summary>
        public PrimaryBatteryconfig(DialogBox dialogBox, Option primarybatterycfg, string Data)
        {
            this.InitializeComponent();

            // The static fields may still hold choices from an earlier dialog, so they are cleared
            // before the option's value is applied.
            __PrimaryBatteryconfig_standard = false;
            __PrimaryBatteryconfig_express = false;
            __PrimaryBatteryconfig_ac = false;
            __PrimaryBatteryconfig_auto = false;
            __PrimaryBatteryconfig_custom = false;
            __CustomStartValue = string.Empty;
            __CustomStopValue = string.Empty;

            // The two-argument constructor passes an empty string, which leaves the header blank.
            headertext.Text = Data;

            _dialogBox = dialogBox;
            // The dialog shows this control as its content, and the button handlers below close
            // that same dialog.
            _dialogBox.MainContent = this;
            uiSaveButton.Click += uiSaveButton_Click;
            uiCancelButton.Click += uiCancelButton_Click;

            // If the current value equals this localized "not specified" text, no mode is
            // preselected and no thresholds are prefilled.
            string notspecified = App.controllib_rm.GetString("L_NotSpecified");
            string customval = string.Empty;

            if (primarybatterycfg.ValuetoSet.CompareTo(notspecified) != 0)
            {
                // Matching ignores case through ToLower. Any value containing "custom" selects
                // custom mode, and anything else must equal one of the four fixed names exactly.
                // An unrecognized value leaves every flag false.
                if (!primarybatterycfg.ValuetoSet.ToLower().Contains("custom"))
                {
                    if (primarybatterycfg.ValuetoSet.ToLower().CompareTo("standard") == 0)
                    {
                        prmbatterystandard = true;
                    }
                    else if (primarybatterycfg.ValuetoSet.ToLower().CompareTo("express") == 0)
                    {
                        prmbatteryexpress = true;
                    }
                    else if (primarybatterycfg.ValuetoSet.ToLower().CompareTo("primacuse") == 0)
                    {
                        prmbatteryac = true;
                    }
                    else if (primarybatterycfg.ValuetoSet.ToLower().CompareTo("adaptive") == 0)
                    {
                        prmbatteryauto = true;
                    }
                }
                else
                {
                    customval = primarybatterycfg.ValuetoSet;
                    prmbatterycustom = true;
                }

                // When the current value is not custom, the first possible value containing
                // "custom" is still used to prefill the threshold boxes. This way, switching to
                // custom later shows those numbers.
                if (string.IsNullOrEmpty(customval) && primarybatterycfg.PossibleValues.Count > 0)
                {
                    for (int index = 0; index < primarybatterycfg.PossibleValues.Count; index++)
                    {
                        if (primarybatterycfg.PossibleValues[index].Value.ToLower().Contains("custom"))
                        {
                            customval = primarybatterycfg.PossibleValues[index].Value;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(customval))
                {
                    // For example, "Custom:50-90" splits into ["Custom", "50", "90"], which gives
                    // start "50" and stop "90". A value with fewer than three pieces leaves both
                    // thresholds empty.
                    char[] chr = { ':', ',', '-'};

                    string[] valarr = customval.Split(chr, StringSplitOptions.RemoveEmptyEntries);
                    if (valarr.Length > 2)
                    {
                        /**
                         * Split value should return [0] Custom [1] Start [2] Stop
                         * 
                         */
                        if (!string.IsNullOrEmpty(valarr[1]))
                        {
                            prmbatterycustomstart = valarr[1];
                        }
                        if (!string.IsNullOrEmpty(valarr[2]))
                        {
                            prmbatterycustomstop = valarr[2];
                        }
                    }
                }
            }

            // DataContext is set only after all values are loaded. Because the properties raise no
            // working notification, the bindings read the loaded values when they first resolve
            // here.
            this.DataContext = this;
        }

        private void uiCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result tells the dialog's owner that the selection was discarded.
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        private void uiSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Only custom mode is checked. Any other mode, or no mode at all, goes straight to
            // closing with a true result.
            if (prmbatterycustom)
            {
                if (string.IsNullOrEmpty(prmbatterycustomstart) || string.IsNullOrEmpty(prmbatterycustomstop))
                {
                    App.Instance.ShowWindowAlert("L_CustomValues");
                    return;
                }

                // Start may have at most 2 characters and stop at most 3, so stop can reach 100
                // but start cannot. For example, "100" as start is rejected here.
                if (prmbatterycustomstart.Length > 2 || prmbatterycustomstop.Length >3)
                {
                    App.Instance.ShowWindowAlert("L_WarningCustomValueLimits");
                    return;
                }

                uint startvalue;
                uint stopvalue;
                // uint.TryParse rejects text that is not a non-negative whole number, which
                // catches pasted input that the digit filter did not see.
                if (!uint.TryParse(prmbatterycustomstart, out startvalue) || !uint.TryParse(prmbatterycustomstop, out stopvalue))
                {
                    App.Instance.ShowWindowAlert("L_WarningCustomValueLimits");
                    return;
                }

                // Start must lie between 50 and 95 inclusive.
                if ( startvalue < 50 || startvalue > 95)
                {
                    App.Instance.ShowWindowAlert("L_WarningCustomValueLimits");
                    return;
                }

                // Stop must lie between 55 and 100 inclusive.
                if (stopvalue < 55 || stopvalue > 100)
                {
                    App.Instance.ShowWindowAlert("L_WarningCustomValueLimits");
                    return;
                }

                // This check must come before the subtraction below. On uint values, 60 minus 90
                // would wrap to a huge number and pass the gap check.
                if (startvalue > stopvalue)
                {
                    App.Instance.ShowWindowAlert("L_CustomStartStopDifference");
                    return;
                }

                // Stop must be at least 5 above start. For example, 60 and 64 are rejected, while
                // 60 and 65 pass.
                if (stopvalue - startvalue < 5)
                {
                    App.Instance.ShowWindowAlert("L_CustomStartStopDifference");
                    return;
                }


            }
            // A true result means the selection passed the checks and the static properties hold
            // the chosen mode and thresholds.
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Each Checked handler sets its own flag and clears the other four, so the static state
        /// holds one mode at a time.
        /// </summary>
        private void uistandard_Checked(object sender, RoutedEventArgs e)
        {
            prmbatterystandard = true;
            prmbatteryexpress = false;
            prmbatteryac = false;
            prmbatteryauto = false;
            prmbatterycustom = false;
        }

        private void uiexpress_Checked(object sender, RoutedEventArgs e)
        {
            prmbatterystandard = false;
            prmbatteryexpress = true;
            prmbatteryac = false;
            prmbatteryauto = false;
            prmbatterycustom = false;
        }

        private void uiac_Checked(object sender, RoutedEventArgs e)
        {
            prmbatterystandard = false;
            prmbatteryexpress = false;
            prmbatteryac = true;
            prmbatteryauto = false;
            prmbatterycustom = false;
        }

        private void uiauto_Checked(object sender, RoutedEventArgs e)
        {
            prmbatterystandard = false;
            prmbatteryexpress = false;
            prmbatteryac = false;
            prmbatteryauto = true;
            prmbatterycustom = false;
        }

        private void uicustom_Checked(object sender, RoutedEventArgs e)
        {
            prmbatterystandard = false;
            prmbatteryexpress = false;
            prmbatteryac = false;
            prmbatteryauto = false;
            prmbatterycustom = true;
            // 50 and 55 are the lowest start and stop that pass the Save checks. They are filled
            // in only when both boxes are empty, so values the user typed earlier are kept.
            if (prmbatterycustomstop == "" && prmbatterycustomstart == "")
            {
                /**
                 * Default Custom values
                 */
                prmbatterycustomstart = "50";
                prmbatterycustomstop = "55";
            }
        }



        private void PreviewCustomStartTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed text, so only digits reach the start box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void PreviewCustomStopTextInput(object sender, TextCompositionEventArgs e)
        {
            // Uses the same digit-only rule for the stop box, and Save still checks length and
            // range.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private static bool IsTextAllowed(string text)
        {
            // The pattern matches any run of non-digit characters. So "7" is allowed, while "a",
            // "-" or "." is rejected.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^0-9]+");
            return !regex.IsMatch(text);
        }

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }
        #endregion
    }
}
