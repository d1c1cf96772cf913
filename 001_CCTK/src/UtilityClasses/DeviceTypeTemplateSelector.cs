/*
 * Chooses the WPF data template for a BootOrder item's device-type cell. Entries flagged
 * IsDeviceReadOnly get the read-only template, and the rest get the editable one.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class DeviceTypeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                // The cast throws if the item is not a BootOrder.
                BootOrder t = (BootOrder)item;

                if (t.IsDeviceReadOnly == true)
                {
                    return element.FindResource("DeviceTypeReadOnlyDataTemplate") as DataTemplate;
                }
                else
                {
                    return element.FindResource("DeviceTypeDataTemplate") as DataTemplate;
                }
            }
            // If the container is not a FrameworkElement or the item is null, the base selector's
            // result is returned.
            return base.SelectTemplate(item, container);
        }
    }
}
