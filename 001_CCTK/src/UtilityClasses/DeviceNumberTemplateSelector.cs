/*
 * Chooses the WPF data template for a BootOrder item's device-number cell. Entries flagged
 * IsDeviceReadOnly get the read-only template, and the rest get the editable one.
 */
using System.Windows;
using System.Windows.Controls;

using CCTK.DataClasses;

namespace CCTK.UtilityClasses
{
    public class DeviceNumberTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                BootOrder t = (BootOrder)item;
                
                // Read-only boot entries must not expose an editable number.
                if (t.IsDeviceReadOnly == true)
                {
                    return element.FindResource("DeviceNumberReadOnlyDataTemplate") as DataTemplate;
                }
                else
                {
                    return element.FindResource("DeviceNumberDataTemplate") as DataTemplate;
                }
            }
            // If the container is not a FrameworkElement or the item is null, the base selector's
            // result is returned.
            return base.SelectTemplate(item, container);
        }
    }
}
