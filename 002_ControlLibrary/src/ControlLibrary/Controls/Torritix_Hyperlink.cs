using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// A button drawn as a link: its content shows as underlined text (Themes/Generic.xaml) and
    /// a click raises Click.
    /// </summary>
    public class Torritix_Hyperlink : Button
    {
        static Torritix_Hyperlink()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_Hyperlink), new FrameworkPropertyMetadata(typeof(Torritix_Hyperlink)));
        }
    }
}
