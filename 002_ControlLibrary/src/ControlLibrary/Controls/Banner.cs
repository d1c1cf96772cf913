using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// A content control that can be marked as selected, for the elements inside it to react to.
    /// </summary>
    public class Banner : ContentControl
    {
        public static readonly DependencyProperty SelectedProperty =
            DependencyProperty.Register("Selected", typeof(bool), typeof(Banner),
            new FrameworkPropertyMetadata(false));

        public bool Selected
        {
            get { return (bool)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }
    }
}
