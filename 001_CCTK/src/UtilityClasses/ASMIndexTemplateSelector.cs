/*
 * Chooses the WPF data template for an ASM item's index cell. Items whose IsHostValue is true get
 * the read-only template, and all others get the editable one.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class ASMIndexTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                ASM t = (ASM)item;
                
                // Host-supplied values are shown but cannot be edited.
                if (t.IsHostValue == true)
                {
                    return element.FindResource("ASMIndexReadOnlyDataTemplate") as DataTemplate;
                }
                else 
                {
                    return element.FindResource("ASMIndexDataTemplate") as DataTemplate;
                }
            }
            // This is reached when the container is not a FrameworkElement or the item is null,
            // and the base selector then gives the result.
            return base.SelectTemplate(item, container);
        }
    }
}
