/*
 * Returns the "BODMnDataTemplate" resource for any non-null AdvBatChrgCfg item inside a
 * FrameworkElement container.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class BODMnTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                // The cast throws if the item is not an AdvBatChrgCfg.
                AdvBatChrgCfg t = (AdvBatChrgCfg)item;
                return element.FindResource("BODMnDataTemplate") as DataTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
