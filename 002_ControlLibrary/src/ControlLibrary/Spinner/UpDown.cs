using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ControlLibrary.Spinner
{
    /// <summary>
    /// A whole-number box with an up and a down button (Themes/Generic.xaml). The value can also
    /// be typed.
    /// </summary>
    [TemplatePart(Name = "PART_Up", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Down", Type = typeof(ButtonBase))]
    public class UpDown : Control
    {
        private ButtonBase _up;
        private ButtonBase _down;

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(UpDown),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static UpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UpDown), new FrameworkPropertyMetadata(typeof(UpDown)));
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Hooks the two buttons of the template, and unhooks those of a template applied before.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (_up != null)
            {
                _up.Click -= Up_Click;
            }

            if (_down != null)
            {
                _down.Click -= Down_Click;
            }

            base.OnApplyTemplate();

            _up = GetTemplateChild("PART_Up") as ButtonBase;
            _down = GetTemplateChild("PART_Down") as ButtonBase;

            if (_up != null)
            {
                _up.Click += Up_Click;
            }

            if (_down != null)
            {
                _down.Click += Down_Click;
            }
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            Value = Value + 1;
        }

        /// <summary>
        /// The down button stops at 0: the value counts characters.
        /// </summary>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (Value > 0)
            {
                Value = Value - 1;
            }
        }
    }
}
