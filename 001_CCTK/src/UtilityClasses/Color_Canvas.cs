using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CCTK.UtilityClasses
{
    /// <summary>
    /// Colour picker of the custom colour dialog (ColorCanvas): a hue slider over a square where
    /// the saturation grows from left to right and the brightness from bottom to top. Each pick
    /// sets SelectedColor and raises SelectedColorChanged.
    /// </summary>
    public class Color_Canvas : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color),
                                                typeof(Color_Canvas), new FrameworkPropertyMetadata(Colors.White, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged",
                                                RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(Color_Canvas));

        private readonly Rectangle _hueArea = new Rectangle();
        private readonly Grid _area = new Grid { Width = 256, Height = 160, Background = Brushes.Transparent };
        private readonly Slider _hueSlider = new Slider { Minimum = 0, Maximum = 359, Margin = new Thickness(0, 6, 0, 0) };
        private HsvColor _hsv = new HsvColor(0, 0, 1);

        public Color_Canvas()
        {
            Rectangle whiteToHue = new Rectangle { Fill = new LinearGradientBrush(Colors.White, Color.FromArgb(0, 255, 255, 255), 0) };
            Rectangle blackOverlay = new Rectangle { Fill = new LinearGradientBrush(Color.FromArgb(0, 0, 0, 0), Colors.Black, 90) };
            _area.Children.Add(_hueArea);
            _area.Children.Add(whiteToHue);
            _area.Children.Add(blackOverlay);
            _area.MouseLeftButtonDown += OnAreaMouse;
            _area.MouseMove += OnAreaMouse;
            _area.MouseLeftButtonUp += (sender, e) => _area.ReleaseMouseCapture();
            _hueSlider.ValueChanged += OnHueChanged;

            StackPanel panel = new StackPanel();
            panel.Children.Add(_area);
            panel.Children.Add(_hueSlider);
            Content = panel;
            ShowHue();
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Color_Canvas canvas = (Color_Canvas)d;
            canvas.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }

        /// <summary>
        /// A press on the square picks saturation and brightness from the pointer; dragging with
        /// the button held keeps picking, also outside the square (clamped to its edges).
        /// </summary>
        private void OnAreaMouse(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            _area.CaptureMouse();
            Point point = e.GetPosition(_area);
            _hsv.S = Math.Max(0, Math.Min(1, point.X / _area.Width));
            _hsv.V = Math.Max(0, Math.Min(1, 1 - point.Y / _area.Height));
            SelectedColor = ToColor(_hsv);
            // The press is the picker's: the dialog window drags itself on a left press that
            // reaches it.
            e.Handled = true;
        }

        private void OnHueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _hsv.H = e.NewValue;
            ShowHue();
            SelectedColor = ToColor(_hsv);
        }

        private void ShowHue()
        {
            _hueArea.Fill = new SolidColorBrush(ToColor(new HsvColor(_hsv.H, 1, 1)));
        }

        /// <summary>
        /// Hue in degrees, saturation and value from 0 to 1, to an opaque RGB colour.
        /// </summary>
        private static Color ToColor(HsvColor hsv)
        {
            double c = hsv.V * hsv.S;
            double h = (hsv.H % 360) / 60;
            double x = c * (1 - Math.Abs(h % 2 - 1));
            double r = 0, g = 0, b = 0;
            switch ((int)h)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            double m = hsv.V - c;
            return Color.FromRgb((byte)Math.Round((r + m) * 255), (byte)Math.Round((g + m) * 255), (byte)Math.Round((b + m) * 255));
        }
    }
}
