using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// The search box above a grid; it looks and behaves as a WPF TextBox.
    /// </summary>
    public class Torritix_SearchTextBox : TextBox
    {
    }
}
