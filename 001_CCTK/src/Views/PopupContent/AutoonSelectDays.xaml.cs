/*
 * Shows the body of an auto-on schedule dialog. It turns an option's current text value into one
 * of four mode flags (disable, everyday, weekdays, select days) plus seven weekday flags, and lets
 * the user change them before saving. The constructor clears every flag, installs the control as
 * the dialog's content, parses the value, and only then makes itself the DataContext so XAML
 * bindings read the properties. The Checked handlers keep one mode flag set at a time, and Save
 * will not close while select-days mode has no day checked. The flags are static, so values read
 * after the dialog closes come from the most recent instance.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using CCTK.UtilityClasses;
using ControlLibrary.Controls.Dialog;
using CCTK.DataClasses;
using System.Linq;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for AutoonSelectDays.xaml
    /// </summary>
    public partial class AutoonSelectDays : UserControl
    {
        /// <summary>
        /// Static backing fields, shared by every instance of this control. Each property below
        /// only stores into one of these. The constructor must clear them all before parsing, or
        /// flags from an earlier dialog would carry over.
        /// </summary>
        private static bool __SundayCheckValue;
        private static bool __MondayCheckValue;
        private static bool __TuesdayCheckValue;
        private static bool __wednesdayCheckValue;
        private static bool __ThursdayCheckValue;
        private static bool __FridayCheckValue;
        private static bool __SatdayCheckValue;
        private static bool __Autoon_Disable;
        private static bool __Autoon_Everyday;
        private static bool __Autoon_Weekdays;
        private static bool __Autoon_Selectdays;
        /// <summary>
        /// The host dialog, set in the constructor. Save and Cancel use it to set DialogResult and
        /// close.
        /// </summary>
        private DialogBox _dialogBox;

        public bool AutoonDisable
        {
            get { return __Autoon_Disable; }
            set { if (__Autoon_Disable != value) { __Autoon_Disable = value; } }
        }

        public bool AutoonEveryday
        {
            get { return __Autoon_Everyday; }
            set { if (__Autoon_Everyday != value) { __Autoon_Everyday = value; } }
        }

        public bool AutoonWeekdays
        {
            get { return __Autoon_Weekdays; }
            set { if (__Autoon_Weekdays != value) { __Autoon_Weekdays = value; } }
        }

        public bool AutoonSelectdayss
        {
            get { return __Autoon_Selectdays; }
            set { if (__Autoon_Selectdays != value) { __Autoon_Selectdays = value; } }
        }

        public bool AutoonSunday
        {
            get { return __SundayCheckValue; }
            set { if (__SundayCheckValue != value) { __SundayCheckValue = value; } }
        }

        public bool AutoonMonday
        {
            get { return __MondayCheckValue; }
            set { if (__MondayCheckValue != value) { __MondayCheckValue = value; } }
        }

        public bool AutoonTuesday
        {
            get { return __TuesdayCheckValue; }
            set { if (__TuesdayCheckValue != value) { __TuesdayCheckValue = value; } }
        }

        public bool Autoonwednessday
        {
            get { return __wednesdayCheckValue; }
            set { if (__wednesdayCheckValue != value) { __wednesdayCheckValue = value; } }
        }

        public bool AutoonThursday
        {
            get { return __ThursdayCheckValue; }
            set { if (__ThursdayCheckValue != value) { __ThursdayCheckValue = value; } }
        }

        public bool AutoonFriday
        {
            get { return __FridayCheckValue; }
            set { if (__FridayCheckValue != value) { __FridayCheckValue = value; } }
        }

        public bool AutoonSaturday
        {
            get { return __SatdayCheckValue; }
            set { if (__SatdayCheckValue != value) { __SatdayCheckValue = value; } }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        { }

        public AutoonSelectDays(DialogBox dialogBox, Option autoonOption) : this(dialogBox, autoonOption, string.Empty)
        { }

        /// <summary>
        /// Parses autoonOption.ValuetoSet before binding. A value equal to the localized "not
        /// specified" text skips all parsing, so every flag stays false.
        /// </summary>
        public AutoonSelectDays(DialogBox dialogBox, Option autoonOption, string Data)
        {
            InitializeComponent();
            __Autoon_Disable = false;
            __Autoon_Everyday = false;
            __Autoon_Weekdays = false;
            __Autoon_Selectdays = false;
            __SundayCheckValue = false;
            __MondayCheckValue = false;
            __TuesdayCheckValue = false;
            __wednesdayCheckValue = false;
            __ThursdayCheckValue = false;
            __FridayCheckValue = false;
            __SatdayCheckValue = false;

            _dialogBox = dialogBox;
            _dialogBox.MainContent = this;

            uiSaveButton.Click += new RoutedEventHandler(uiSaveButton_Click);
            uiCancelButton.Click += new RoutedEventHandler(uiCancelButton_Click);

            // Read from the app's resource manager so the comparison below matches the localized
            // text for an unset option. CompareTo returning 0 means the two strings are equal.
            string Notspecified = App.controllib_rm.GetString("L_NotSpecified");
            string Selectdays_Value = string.Empty;

            if (autoonOption.ValuetoSet.CompareTo(Notspecified) != 0)
            {
                // Mode words are matched case-insensitively by lowering the value first. "disable"
                // and "disabled" both choose the disable mode. Any other text without "selectdays"
                // sets no mode flag at all.
                if (!autoonOption.ValuetoSet.ToLower().Contains("selectdays"))
                {
                    if ((autoonOption.ValuetoSet.ToLower().CompareTo("disable") == 0) ||
                        (autoonOption.ValuetoSet.ToLower().CompareTo("disabled") == 0))
                    {
                        AutoonDisable = true;
                    }
                    else if (autoonOption.ValuetoSet.ToLower().CompareTo("everyday") == 0)
                    {
                        AutoonEveryday = true;
                    }
                    else if (autoonOption.ValuetoSet.ToLower().CompareTo("weekdays") == 0)
                    {
                        AutoonWeekdays = true;
                    }
                }
                else
                {
                    // The whole string is kept so its day list can be parsed below.
                    Selectdays_Value = autoonOption.ValuetoSet;
                    AutoonSelectdayss = true;
                }

                // When the current value is not a select-days value, the first possible value
                // containing "selectdays" supplies the day list. The day boxes can therefore be
                // pre-filled even while another mode is active.
                if (string.IsNullOrEmpty(Selectdays_Value) && (autoonOption.PossibleValues.Count > 0))
                {
                    for (int possibleValue = 0;
                            possibleValue < autoonOption.PossibleValues.Count; possibleValue++)
                    {
                        if (autoonOption.PossibleValues[possibleValue].Value.ToLower().Contains("selectdays"))
                        {
                            Selectdays_Value = autoonOption.PossibleValues[possibleValue].Value;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(Selectdays_Value))
                {
                    char[] splitSpecialChar = { ':', ',' };
                    // Splits on colons and commas and drops empty pieces. For "selectdays:Mon,Wed"
                    // this gives ["selectdays", "Mon", "Wed"].
                    string[] SelectdayValue = Selectdays_Value.Split(splitSpecialChar, StringSplitOptions.RemoveEmptyEntries);
                    // Starts at index 1 to skip the leading token, so in the example Mon and Wed
                    // set the Monday and Wednesday flags. Tokens are lowered before matching, and
                    // anything other than the seven three-letter day names is ignored.
                    for (int Daylist = 1; Daylist < SelectdayValue.Length; Daylist++)
                    {
                        if (SelectdayValue[Daylist].ToLower().CompareTo("sun") == 0)
                        {
                            __SundayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("mon") == 0)
                        {
                            __MondayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("tue") == 0)
                        {
                            __TuesdayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("wed") == 0)
                        {
                            __wednesdayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("thu") == 0)
                        {
                            __ThursdayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("fri") == 0)
                        {
                            __FridayCheckValue = true;
                        }
                        else if (SelectdayValue[Daylist].ToLower().CompareTo("sat") == 0)
                        {
                            __SatdayCheckValue = true;
                        }
                    }
                }
            }
            // Set after parsing so the bindings read the parsed values. The setters raise no
            // change notification, so later writes would not refresh them.
            DataContext = this;
        }

        /// <summary>
        /// Closes with DialogResult false. The static flags keep whatever the user changed before
        /// cancelling.
        /// </summary>
        private void uiCancelButton_Click(object sender, RoutedEventArgs e)
        {
            _dialogBox.DialogResult = false;
            _dialogBox.Close();
        }

        /// <summary>
        /// Closes with DialogResult true, leaving the caller to read the mode and day properties.
        /// </summary>
        private void uiSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Select-days mode needs at least one day. Otherwise an alert is shown by resource key
            // L_Selectdays, and the dialog stays open for the user to pick one.
            if (AutoonSelectdayss && !AutoonSunday && !AutoonMonday && !AutoonTuesday && !Autoonwednessday && !AutoonThursday && !AutoonFriday && !AutoonSaturday)
            {
                App.Instance.ShowWindowAlert("L_Selectdays");
                return;
            }
            _dialogBox.DialogResult = true;
            _dialogBox.Close();
        }

        /// <summary>
        /// Each of the four Checked handlers sets its own mode and clears the other three, so at
        /// most one mode flag is true after any click. Day flags are left untouched when the mode
        /// changes.
        /// </summary>
        private void uiDisable_Checked(object sender, RoutedEventArgs e)
        {
            AutoonDisable = true;
            AutoonEveryday = false;
            AutoonWeekdays = false;
            AutoonSelectdayss = false;
        }

        private void uiEverydays_Checked(object sender, RoutedEventArgs e)
        {
            AutoonEveryday = true;
            AutoonDisable = false;
            AutoonWeekdays = false;
            AutoonSelectdayss = false;


        }

        private void uiWeekdays_Checked(object sender, RoutedEventArgs e)
        {
            AutoonWeekdays = true;
            AutoonDisable = false;
            AutoonEveryday = false;
            AutoonSelectdayss = false;
        }

        private void uiSelectdays_Checked(object sender, RoutedEventArgs e)
        {
            AutoonWeekdays = false;
            AutoonDisable = false;
            AutoonEveryday = false;
            AutoonSelectdayss = true;
        }

        /// <summary>
        /// Runs on Loaded, after InitializeComponent has created both buttons. The object it
        /// creates is not kept.
        /// </summary>
        private void THIS_Loaded(object sender, RoutedEventArgs e)
        {
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }
    }
}
