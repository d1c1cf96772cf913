using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// A content control with a header, which also tells whether its content is being edited.
    /// </summary>
    public class Torritix_HeaderedContentControl : HeaderedContentControl
    {
        /// <summary>
        /// False by default; pages set it back to false when they reset.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(Torritix_HeaderedContentControl),
            new FrameworkPropertyMetadata(false));

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }
    }
}
