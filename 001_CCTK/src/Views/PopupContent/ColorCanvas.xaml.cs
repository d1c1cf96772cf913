/*
 * Modal color picker window: OK copies the picker's SelectedColor into Selected_color and closes
 * with DialogResult true, and Cancel closes with false. Losing focus also closes with false,
 * unless a button has already started closing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Torritix.Clarity.Controls;

using CCTK.UtilityClasses;


namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for ColorCanvas.xaml
    /// </summary>
    public partial class ColorCanvas : Torritix_Window
    {
        /// <summary>
        /// Set by both buttons before Close, so that a Deactivated event raised while closing does
        /// not set DialogResult and close again.
        /// </summary>
        bool flag = false;

        private System.Windows.Media.Color _selected_color;

        public ColorCanvas(string CustomColorName)
        {
           InitializeComponent();
           this.title_Canvas.Text = CustomColorName;
           DataContext = this;
        }

        public System.Windows.Media.Color Selected_color
        {
            get { return this._selected_color; }
            set { _selected_color = value; }
        }

        private void ok_click(object sender, RoutedEventArgs e)
        {
            Selected_color = this._color_canvas.SelectedColor;
            flag = true;
            this.DialogResult = true;
            Close();
        }

        private void close_click(object sender, RoutedEventArgs e)
        {
            flag = true;
            this.DialogResult = false;
            Close();
        }

        private void _colorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
            // OK becomes enabled once the picked color changes.
            this.ok.IsEnabled = true;
        }

        private void window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        void Torritix_Window_Deactivated(object sender, EventArgs e)
        {
            if (!flag)
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        private void Torritix_Window_Loaded(object sender, RoutedEventArgs e)
        {
            new CCTK.UtilityClasses.DynamicButtonSizeChange(ref this.ok, ref this.cancel);

        }
    }
}//end namespace
