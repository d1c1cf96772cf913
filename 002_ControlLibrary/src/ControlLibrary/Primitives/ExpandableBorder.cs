using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Primitives
{
    /// <summary>
    /// A border that is shown only while it is opened; closed, it takes no space.
    /// </summary>
    public class ExpandableBorder : Border
    {
        /// <summary>
        /// False by default, so the border starts closed.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.Register("IsOpened", typeof(bool), typeof(ExpandableBorder),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsOpenedChanged)));

        public ExpandableBorder()
        {
            Visibility = Visibility.Collapsed;
        }

        public bool IsOpened
        {
            get { return (bool)GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }

        private static void IsOpenedChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            ((ExpandableBorder)instance).Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
