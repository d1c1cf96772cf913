namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's combo box; it looks and behaves as a WPF ComboBox.
    /// </summary>
    public class Torritix_ComboBox : ComboBox
    {
    }
}
