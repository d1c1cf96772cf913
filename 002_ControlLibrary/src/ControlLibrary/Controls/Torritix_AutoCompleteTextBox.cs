using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// The search box of the older screens; it looks and behaves as a WPF TextBox.
    /// </summary>
    public class Torritix_AutoCompleteTextBox : TextBox
    {
    }
}
