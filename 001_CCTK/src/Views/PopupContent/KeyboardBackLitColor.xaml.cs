/*
 * Lets the user edit a keyboard backlight color setting, stored as a four-field comma-separated
 * string, inside a DialogBox that this control fills as its main content. The configuration
 * constructor splits Option.ValuetoSet and turns the first two fields into two groups of color
 * flags and the last two into RGB triples with matching brushes. The plain constructor instead
 * resets everything to defaults. Checkbox handlers keep None exclusive with the other colors, and
 * the custom buttons open a ColorCanvas picker. Save rebuilds the string into val and closes the
 * dialog with true, while Cancel closes it with false. All backing state is static, so every
 * instance shares it.
 */
using ControlLibrary.Controls.Dialog;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using Torritix.Clarity.Controls;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for KeyboardBackLitColor.xaml
    /// </summary>
    public partial class KeyboardBackLitColor : UserControl, INotifyPropertyChanged
    {

        #region "Private Variable"

        /// <summary>
        /// Host dialog: both constructors make this control its MainContent, and Save, Cancel and
        /// the custom color buttons shade or close it.
        /// </summary>
        private DialogBox _dialogBox;
        /// <summary>
        /// Holds the incoming setting string, and after Save the rebuilt one; starts empty.
        /// </summary>
        private string _val = "";
        /// <summary>
        /// Static flags for the first color group, filled from the first field of the setting and
        /// read back by Save. Because they are static, a second instance sees and overwrites the
        /// values of the first.
        /// </summary>
        private static bool _eCustom1, _eCustom2, _eBlue, _eGreen, _eRed, _eWhite, _eNone;
        /// <summary>
        /// Static flags for the second group, filled from the second field; this group has no None
        /// flag of its own.
        /// </summary>
        private static bool _aCustom1, _aCustom2, _aBlue, _aGreen, _aRed, _aWhite;
        /// <summary>
        /// Static RGB components of the two custom colors, meant to stay within 0 to 255 since they
        /// are cast to byte whenever a color is built from them.
        /// </summary>
        private static int _r1, _g1, _b1, _r2, _g2, _b2;
        /// <summary>
        /// Swatch brushes that show custom colors 1 and 2.
        /// </summary>
        private static System.Windows.Media.Brush _selcolor1, _selcolor2;
        /// <summary>
        /// Text brushes drawn on the swatches, kept as the per-channel inverse of the matching
        /// swatch color so the label contrasts with it.
        /// </summary>
        private static System.Windows.Media.Brush _textColor1, _textColor2;

        /// <summary>
        /// Scratch color shared by all instances; each custom-color path overwrites it before
        /// reading it, so it carries nothing between calls.
        /// </summary>
        public static Color tempcolor;
        public static int toggle;

        #endregion

        #region "Public Variable Definition"

        /// <summary>
        /// Plain property with no change notification; the setter ignores an equal value.
        /// </summary>
        public string val
        {
            get { return _val; }
            set
            {
                if (_val != value)
                {
                    _val = value;
                }
            }
        }
        /// <summary>
        /// The e and a flag properties only wrap the static fields and raise no PropertyChanged, so
        /// a value set from code is not announced to bindings.
        /// </summary>
        public bool eCustom1
        {
            get { return _eCustom1; }
            set
            {
                if (_eCustom1 != value)
                {
                    _eCustom1 = value;
                }
            }
        }
        public bool eCustom2
        {
            get { return _eCustom2; }
            set
            {
                if (_eCustom2 != value)
                {
                    _eCustom2 = value;
                }
            }
        }
        public bool eBlue
        {
            get { return _eBlue; }
            set
            {
                if (_eBlue != value)
                {
                    _eBlue = value;
                }
            }
        }
        public bool eGreen
        {
            get { return _eGreen; }
            set
            {
                if (_eGreen != value)
                {
                    _eGreen = value;
                }
            }
        }
        public bool eRed
        {
            get { return _eRed; }
            set
            {
                if (_eRed != value)
                {
                    _eRed = value;
                }
            }
        }
        public bool eWhite
        {
            get { return _eWhite; }
            set
            {
                if (_eWhite != value)
                {
                    _eWhite = value;
                }
            }
        }
        public bool eNone
        {
            get { return _eNone; }
            set
            {
                if (_eNone != value)
                {
                    _eNone = value;
                }
            }
        }
        public bool aCustom1
        {
            get { return _aCustom1; }
            set
            {
                if (_aCustom1 != value)
                {
                    _aCustom1 = value;
                }
            }
        }
        public bool aCustom2
        {
            get { return _aCustom2; }
            set
            {
                if (_aCustom2 != value)
                {
                    _aCustom2 = value;
                }
            }
        }
        public bool aBlue
        {
            get { return _aBlue; }
            set
            {
                if (_aBlue != value)
                {
                    _aBlue = value;
                }
            }
        }
        public bool aGreen
        {
            get { return _aGreen; }
            set
            {
                if (_aGreen != value)
                {
                    _aGreen = value;
                }
            }
        }
        public bool aRed
        {
            get { return _aRed; }
            set
            {
                if (_aRed != value)
                {
                    _aRed = value;
                }
            }
        }
        public bool aWhite
        {
            get { return _aWhite; }
            set
            {
                if (_aWhite != value)
                {
                    _aWhite = value;
                }
            }
        }

        /// <summary>
        /// The RGB properties raise PropertyChanged only when the value actually changes, so
        /// writing the same component twice is silent.
        /// </summary>
        public int r1
        {
            get { return _r1; }
            set
            {
                if (_r1 != value)
                {
                    _r1 = value;
                    OnPropertyChanged("r1");
                }
            }
        }
        public int g1
        {
            get { return _g1; }
            set
            {
                if (_g1 != value)
                {
                    _g1 = value;
                    OnPropertyChanged("g1");
                }
            }
        }
        public int b1
        {
            get { return _b1; }
            set
            {
                if (_b1 != value)
                {
                    _b1 = value;
                    OnPropertyChanged("b1");
                }
            }
        }
        public int r2
        {
            get { return _r2; }
            set
            {
                if (_r2 != value)
                {
                    _r2 = value;
                    OnPropertyChanged("r2");
                }
            }
        }
        public int g2
        {
            get { return _g2; }
            set
            {
                if (_g2 != value)
                {
                    _g2 = value;
                    OnPropertyChanged("g2");
                }
            }
        }
        public int b2
        {
            get { return _b2; }
            set
            {
                if (_b2 != value)
                {
                    _b2 = value;
                    OnPropertyChanged("b2");
                }
            }
        }
        /// <summary>
        /// The brush properties notify on every set, even when the same brush is assigned again.
        /// </summary>
        public System.Windows.Media.Brush selcolor1
        {
            get { return _selcolor1; }
            set
            {
                _selcolor1 = value;
                OnPropertyChanged("selcolor1");
            }
        }
        public System.Windows.Media.Brush selcolor2
        {
            get { return _selcolor2; }
            set
            {
                _selcolor2 = value;
                OnPropertyChanged("selcolor2");
            }
        }
        public System.Windows.Media.Brush TextColor1
        {
            get { return _textColor1; }
            set
            {
                _textColor1 = value;
                OnPropertyChanged("TextColor1");
            }
        }
        public System.Windows.Media.Brush TextColor2
        {
            get { return _textColor2; }
            set
            {
                _textColor2 = value;
                OnPropertyChanged("TextColor2");
            }
        }
        #endregion

        /// <summary>
        /// To bind the values to elements and its a constructor
        /// </summary>
        /// <param name="dialogBox"></param>
        public KeyboardBackLitColor(DialogBox dialogBox)
        {
            // InitializeComponent runs first so the named checkboxes and buttons exist before
            // anything touches them.
            this.InitializeComponent();
            this._dialogBox = dialogBox;
            // Resets the shared static state, clearing whatever a previous instance left behind.
            this.aCustom1 = this.aCustom2 = this.aBlue = this.aGreen = this.aRed = this.aWhite = false;
            this.eCustom1 = this.eCustom2 = this.eBlue = this.eGreen = this.eRed = this.eWhite = this.eNone = false;
            this.r1 = this.g1 = this.b1 = this.r2 = this.g2 = this.b2 = 0;
            // Black swatches with white text: the inverse of 0,0,0 is 255,255,255, the same rule
            // the other paths use.
            this.selcolor1 = this.selcolor2 = Brushes.Black;
            this.TextColor1 = this.TextColor2 = Brushes.White;
            _dialogBox.MainContent = this;
            // DataContext is set last, so bindings read the already reset values when they attach.
            this.DataContext = this;
            Console.WriteLine("This is beign created");
        }

        /// <summary>
        /// To get configuration to bind the values to elements and its a constructor
        /// </summary>
        /// <param name="dialogBox"></param>
        public KeyboardBackLitColor(DialogBox dialogBox, Option keyboardbacklightcolorcfg)
        {
            this.InitializeComponent();
            this._dialogBox = dialogBox;
            this._dialogBox.MainContent = this;

            /* Spliting the incoming value and parsing it into its own objects */
            this.val = keyboardbacklightcolorcfg.ValuetoSet;
            // A null or empty setting falls back to a fixed default with the same four-field
            // layout, so parsing always has four parts in that case.
            if (string.IsNullOrEmpty(this.val))
            {
                this.val = "15,1,16777215,16777215";
            }
            // Fields 0 and 1 are the two flag groups, and fields 2 and 3 are the two custom
            // colors. Fewer than four fields throws IndexOutOfRangeException, and a non-numeric or
            // out-of-range field makes Convert throw before any flag below is changed.
            string[] temp = this.val.Split(',');
            // The same value type is built with false for field 0 and true for field 1, matching
            // the false and true that Save passes for the two groups.
            KeyboardBackLitColorVal arg1 = new KeyboardBackLitColorVal(
                       Convert.ToByte(temp[0]),
                       false
                       );
            KeyboardBackLitColorVal arg2 = new KeyboardBackLitColorVal(
                       Convert.ToByte(temp[1]),
                       true
                       );
            // Each custom color field is a single integer; its ToString text is split on commas
            // further down into three components.
            KeyboardBackLitCustomColor arg3 = new KeyboardBackLitCustomColor(
                Convert.ToInt32(temp[2])
                );
            KeyboardBackLitCustomColor arg4 = new KeyboardBackLitCustomColor(
                Convert.ToInt32(temp[3])
                );
            // Writes the four decoded values to console output.
            Console.WriteLine(arg1.ToString());
            Console.WriteLine(arg2.ToString());
            Console.WriteLine(arg3.ToString());
            Console.WriteLine(arg4.ToString());

            // These strings drive every check below; the flags are read from the text form, not
            // from members of the objects.
            string result1 = arg1.ToString();     // temp[0]
            string result2 = arg2.ToString();     // temp[1]
            string result3 = arg3.ToString();     // temp[2]
            string result4 = arg4.ToString();     // temp[3]


            /*Assigning boolean values to the set variables*/
            if (result1.Contains("CustomColor1"))
            {
                // Each flag is set by a separate substring test on result1, so one text can set
                // several flags at once; Contains is case-sensitive, so only the exact spelling
                // matches.
                this.eCustom1 = true;
            }
            else
            {
                this.eCustom1 = false;
            }

            if (result1.Contains("CustomColor2"))
            {
                this.eCustom2 = true;
            }
            else
            {
                this.eCustom2 = false;
            }

            if (result1.Contains("Blue"))
            {
                this.eBlue = true;
            }
            else
            {
                this.eBlue = false;
            }

            if (result1.Contains("Green"))
            {
                this.eGreen = true;
            }
            else
            {
                this.eGreen = false;
            }

            if (result1.Contains("Red"))
            {
                this.eRed = true;
            }
            else
            {
                this.eRed = false;
            }

            if (result1.Contains("White"))
            {
                this.eWhite = true;
            }
            else
            {
                this.eWhite = false;
            }

            if (result1.Contains("None"))
            {
                // The second group has no None test; Save reuses eNone for it.
                this.eNone = true;
            }
            else
            {
                this.eNone = false;
            }

            /*Assigning boolean values to ARM check box*/
            if (result2.Contains("CustomColor1"))
            {
                // The same substring tests on result2 fill the second group.
                this.aCustom1 = true;
            }
            else
            {
                this.aCustom1 = false;
            }

            if (result2.Contains("CustomColor2"))
            {
                this.aCustom2 = true;
            }
            else
            {
                this.aCustom2 = false;
            }

            if (result2.Contains("Blue"))
            {
                this.aBlue = true;
            }
            else
            {
                this.aBlue = false;
            }

            if (result2.Contains("Green"))
            {
                this.aGreen = true;
            }
            else
            {
                this.aGreen = false;
            }

            if (result2.Contains("Red"))
            {
                this.aRed = true;
            }
            else
            {
                this.aRed = false;
            }

            if (result2.Contains("White"))
            {
                this.aWhite = true;
            }
            else
            {
                this.aWhite = false;
            }

            /*Setting the RGB values for custom buttons 1 and 2*/
            string[] rgb1 = result3.Split(',');
            // Expects result3 to read as at least three comma-separated integers; a shorter string
            // throws IndexOutOfRangeException after the flags above are already set.
            r1 = Convert.ToInt32(rgb1[0]);
            g1 = Convert.ToInt32(rgb1[1]);
            b1 = Convert.ToInt32(rgb1[2]);
            // The casts to byte keep only the low eight bits, which changes nothing for components
            // already in 0 to 255.
            tempcolor = System.Windows.Media.Color.FromRgb((byte)r1, (byte)g1, (byte)b1);
            selcolor1 = new SolidColorBrush(tempcolor);
            // Inverse text color: a swatch of 200,50,0 gets a label color of 55,205,255.
            TextColor1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)(255 - r1), (byte)(255 - g1), (byte)(255 - b1)));

            // Same steps for custom color 2, taken from the fourth field.
            string[] rgb2 = result4.Split(',');
            r2 = Convert.ToInt32(rgb2[0]);
            g2 = Convert.ToInt32(rgb2[1]);
            b2 = Convert.ToInt32(rgb2[2]);
            tempcolor = System.Windows.Media.Color.FromRgb((byte)r2, (byte)g2, (byte)b2);
            selcolor2 = new SolidColorBrush(tempcolor);
            TextColor2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)(255 - r2), (byte)(255 - g2), (byte)(255 - b2)));

            // Set after every value is filled, so bindings start from the parsed state.
            this.DataContext = this;
        }

        /// <summary>
        /// To call the dialog box when the custom1 button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCustom1Click(object sender, RoutedEventArgs e)
        {
            // Opens the picker, titled with a localized resource string.
            ColorCanvas colorCanvasDialog = new ColorCanvas(App.rm.GetString("L_CustomColor1"));
            // Shades the host dialog while the modal picker is open and restores it once
            // ShowDialog returns, whatever the outcome.
            this._dialogBox.ShadeDown();
            colorCanvasDialog.ShowDialog();
            this._dialogBox.ShadeUp();
            // A null or false DialogResult means the pick was abandoned, and the stored color,
            // components and text brush stay as they were.
            if (colorCanvasDialog.DialogResult.HasValue)
            {
                if (colorCanvasDialog.DialogResult.Value)
                {
                    this.selcolor1 = new SolidColorBrush(colorCanvasDialog.Selected_color);
                    // Components are taken from the picked color so the next Save writes exactly
                    // what the swatch shows.
                    tempcolor = new SolidColorBrush(colorCanvasDialog.Selected_color).Color;
                    r1 = tempcolor.R;
                    g1 = tempcolor.G;
                    b1 = tempcolor.B;
                    // The text brush is recomputed with the same inverse rule.
                    TextColor1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)(255 - r1), (byte)(255 - g1), (byte)(255 - b1)));
                }
            }


        }
        /// <summary>
        /// To call the dialog box when the custom2 button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCustom2Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the first custom button, but writes the swatch, components and text brush of
            // the second color.
            ColorCanvas colorCanvasDialog = new ColorCanvas(App.rm.GetString("L_CustomColor2"));
            this._dialogBox.ShadeDown();
            colorCanvasDialog.ShowDialog();
            this._dialogBox.ShadeUp();
            if (colorCanvasDialog.DialogResult.HasValue)
            {
                if (colorCanvasDialog.DialogResult.Value)
                {
                    this.selcolor2 = new SolidColorBrush(colorCanvasDialog.Selected_color);
                    tempcolor = new SolidColorBrush(colorCanvasDialog.Selected_color).Color;
                    r2 = tempcolor.R;
                    g2 = tempcolor.G;
                    b2 = tempcolor.B;
                    TextColor2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)(255 - r2), (byte)(255 - g2), (byte)(255 - b2)));
                }
            }

        }

        /// <summary>
        /// To save the values that are entered on the elements
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveCLick(object sender, RoutedEventArgs e)
        {

            /* 
             * val is the variable that will get hold of the values that are entered which is the final info
             * arg1,2,3,4 are the variables which will hold info temporarily which will be later combined as a single string in val variable
             */
            KeyboardBackLitColorVal arg1 = new KeyboardBackLitColorVal(
                        eCustom2,
                        eCustom1,
                        eBlue,
                        eGreen,
                        eRed,
                        eWhite,
                        eNone,
                        false
                        );
            // The second group is built with true, and it receives eNone because that group has no
            // None flag of its own.
            KeyboardBackLitColorVal arg2 = new KeyboardBackLitColorVal(
                        aCustom2,
                        aCustom1,
                        aBlue,
                        aGreen,
                        aRed,
                        aWhite,
                        eNone,
                        true
                        );
            // Custom colors are rebuilt from the current components, which the constructors and
            // the picker keep in step with the swatch brushes.
            KeyboardBackLitCustomColor arg3 = new KeyboardBackLitCustomColor(r1, g1, b1);
            KeyboardBackLitCustomColor arg4 = new KeyboardBackLitCustomColor(r2, g2, b2);
            val = "";
            /*Combining the info of elements to single string*/
            val = arg1.innerRepresentation + "," + arg2.innerRepresentation + "," + arg3.innerRepresentation + "," + arg4.innerRepresentation;
            // The result is set before Close so the dialog ends with true, and val already holds
            // the new string by then.
            this._dialogBox.DialogResult = true;
            this._dialogBox.Close();
        }

        /// <summary>
        /// To handle the situations if cancel is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes with false and leaves val untouched, though colors picked with the custom
            // buttons remain in the static fields.
            this._dialogBox.DialogResult = false;
            this._dialogBox.Close();
        }

        /// <summary>
        /// To handle the None(indepedent) checkbox and update the other checkboxes accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void none_checked(object sender, RoutedEventArgs e)
        {
            // Checking None clears every other color box in the group.
            chkWhite.IsChecked = false;
            chkRed.IsChecked = false;
            chkBlue.IsChecked = false;
            chkGreen.IsChecked = false;
            chkCustom1.IsChecked = false;
            chkCustom2.IsChecked = false;
            // Set again at the end so None is still checked once the others are cleared.
            chkNone.IsChecked = true;
        }


        /// <summary>
        /// To handle situations where None(independent) checkbox is unchecked and update the other checkboxes accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void none_unchecked(object sender, RoutedEventArgs e)
        {
            // None cannot be left off while no other color is chosen, so it is checked again and
            // the group never ends with nothing selected. A box whose IsChecked is null does not
            // count as unchecked in this test.
            if (chkWhite.IsChecked == false && chkRed.IsChecked == false && chkBlue.IsChecked == false && chkGreen.IsChecked == false && chkCustom1.IsChecked == false && chkCustom2.IsChecked == false)
            {
                chkNone.IsChecked = true;
            }
        }


        /// <summary>
        /// Handles checking each combination other than None(independent) and unchecks None(independent) checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void other_checked(object sender, RoutedEventArgs e)
        {
            // Choosing any color rules out None.
            chkNone.IsChecked = false;
        }


        /// <summary>
        /// Handles unchecking each combination. If all combinations except None(independent ) is unchecked then check None(independent)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void other_unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking the last chosen color falls back to None, using the same test as
            // none_unchecked.
            if (chkWhite.IsChecked == false && chkRed.IsChecked == false && chkBlue.IsChecked == false && chkGreen.IsChecked == false && chkCustom1.IsChecked == false && chkCustom2.IsChecked == false)
            {
                chkNone.IsChecked = true;
            }
        }


        /// <summary>
        /// To propogate the values selected in UI to class to be handled by backend
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Skips raising the event when no handler is attached, for example while the
            // constructor runs before any binding exists.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// To call the ui changes for dynamic size change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes both buttons by reference to DynamicButtonSizeChange; the created object is
            // not kept.
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }
    }
}
