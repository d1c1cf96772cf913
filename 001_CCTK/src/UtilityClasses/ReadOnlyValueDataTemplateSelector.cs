/*
 * Picks the read-only template for an Option. Types containing KEYBOARDBACKLIGHTCOLOR, in any
 * case, get the keyboard color template, and every other Option gets the plain read-only text
 * template.
 */
using CCTK.DataClasses;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class ReadOnlyValueDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null)
            {
                // Items must be Options with a non-null Type; anything else throws here or at
                // ToUpper.
                Option option = (Option)item;
                string optionType = option.Type;

                if (optionType.ToUpper().Contains("KEYBOARDBACKLIGHTCOLOR"))
                {
                    return element.FindResource("ReadOnlyTextDataTemplateKeyBoardColor") as DataTemplate;
                }
                else
                {
                return element.FindResource("ReadOnlyTextDataTemplate") as DataTemplate;
                }
            }
            return base.SelectTemplate(item, container);
        }
    }
}
