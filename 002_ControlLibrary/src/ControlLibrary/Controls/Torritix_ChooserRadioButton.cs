using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// A radio button offering one of the sources to choose from; it behaves as a WPF
    /// RadioButton.
    /// </summary>
    public class Torritix_ChooserRadioButton : RadioButton
    {
    }
}
