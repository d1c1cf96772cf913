/*
 * Picks the WPF data template for an ABI_Keys item: any non-null item in a FrameworkElement
 * container gets "ABIKeyTypeDataTemplate", which FindResource looks up from the container upward.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class ABIKeyTypeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                // The cast throws if the item is not an ABI_Keys.
                ABI_Keys t = (ABI_Keys)item;
                return element.FindResource("ABIKeyTypeDataTemplate") as DataTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
