/*
 * Picks the template for an Option's previous value. Types containing KEYBOARDBACKLIGHTCOLOR, in
 * any case, get the keyboard color read-only template, and every other Option gets the
 * previous-value text template.
 */
using CCTK.DataClasses;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class PreviousValueDataTemplateSelector : DataTemplateSelector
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
                return element.FindResource("PreviousTextDataTemplate") as DataTemplate;
                }
            }
            return base.SelectTemplate(item, container);
        }
    }
}
