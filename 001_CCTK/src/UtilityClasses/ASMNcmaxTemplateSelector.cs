/*
 * Returns the "ASMNcmaxDataTemplate" resource for a non-null ASM item shown in a FrameworkElement
 * container.
 */
using CCTK.DataClasses;

using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class ASMNcmaxTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                ASM t = (ASM)item;
                return element.FindResource("ASMNcmaxDataTemplate") as DataTemplate;
            }
            // If there is no FrameworkElement container or the item is null, the base
            // DataTemplateSelector decides.
            return base.SelectTemplate(item, container);
        }
    }
}
