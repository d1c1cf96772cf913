/*
 * Returns the "PSEndMnDataTemplate" resource for any non-null PeakShiftConfig item inside a
 * FrameworkElement container.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class PSEndMnTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                // The cast throws if the item is not a PeakShiftConfig.
                PeakShiftConfig t = (PeakShiftConfig)item;
                return element.FindResource("PSEndMnDataTemplate") as DataTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
