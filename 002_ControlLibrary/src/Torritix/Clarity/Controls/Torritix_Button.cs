/*
 * A WPF button that flips its own IsChecked flag on each click and swaps its Style to an
 * application resource chosen by ButtonType. Clicks go through OnClick, which toggles the flag
 * before the base class raises Click. Changes to ButtonType go through the registered change
 * callback, which looks the style up by key in the application's resources.
 */
namespace Torritix.Clarity.Controls
{
    using System.Windows;
    
    public class Torritix_Button : System.Windows.Controls.Button
    {
        /// <summary>
        /// Toggling before base.OnClick means Click handlers and any bound command already see the
        /// new IsChecked value, so a false flag reads true during the first click.
        /// </summary>
        protected override void OnClick()
        {
            if (IsChecked)
            {
                IsChecked = false;
            }
            else
            {
                IsChecked = true;
            }

            base.OnClick();
        }

        /// <summary>
        /// Runs only when ButtonType actually changes value, so a button left at the PrimaryAction
        /// default keeps the style found through its default style key. When a key is not found,
        /// TryFindResource returns null and the explicit Style is cleared.
        /// </summary>
        private static void ButtonTypeChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            Torritix_Button button = instance as Torritix_Button;

            if (button != null)
            {
                switch (button.ButtonType)
                {
                    case TorritixButtonType.PrimaryAction:
                        button.Style = Application.Current.TryFindResource("PrimaryActionButton") as Style;
                        break;

                    case TorritixButtonType.UberAction:
                        button.Style = Application.Current.TryFindResource("UberActionButton") as Style;
                        break;

                    case TorritixButtonType.SecondaryActionDark:
                        button.Style = Application.Current.TryFindResource("SecondaryActionDarkButton") as Style;
                        break;

                    case TorritixButtonType.SecondaryActionLight:
                        button.Style = Application.Current.TryFindResource("SecondaryActionLightButton") as Style;
                        break;

                    case TorritixButtonType.HyperLinkBlue:
                        button.Style = Application.Current.TryFindResource("BlueHyperLinkButton") as Style;
                        break;

                    // Any enum value without its own case falls back to the primary action style.
                    default:
                        button.Style = Application.Current.TryFindResource("PrimaryActionButton") as Style;
                        break;
                }
            }
        }

        public TorritixButtonType ButtonType
        {
            get { return (TorritixButtonType)GetValue(ButtonTypeProperty); }
            set { SetValue(ButtonTypeProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public string ImagePath
        {
            get { return (string)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        /// <summary>
        /// AffectsRender requests a redraw on change, while the callback performs the style swap.
        /// </summary>
        public static readonly DependencyProperty ButtonTypeProperty =
            DependencyProperty.Register("ButtonType", typeof(TorritixButtonType), typeof(Torritix_Button),
            new FrameworkPropertyMetadata(TorritixButtonType.PrimaryAction, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(ButtonTypeChanged)));

        /// <summary>
        /// Registered without metadata, so it starts false and has no change callback.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(Torritix_Button));

        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(string), typeof(Torritix_Button));
        /// <summary>
        /// Overriding the default style key makes WPF look up a theme style keyed by this class
        /// instead of the plain Button one.
        /// </summary>
        static Torritix_Button()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_Button), new FrameworkPropertyMetadata(typeof(Torritix_Button)));
        }
    }
}
