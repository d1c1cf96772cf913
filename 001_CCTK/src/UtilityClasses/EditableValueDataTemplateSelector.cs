/*
 * Chooses the editing template for an Option row. Four option names get dedicated templates first,
 * matched exactly regardless of case. Otherwise the Option's type string is searched for keywords
 * in a fixed order, and the first hit decides. Each template is looked up by key through the
 * container's resources, and anything unmatched falls back to the base selector.
 */
using CCTK.DataClasses;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class EditableValueDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            // Without a FrameworkElement there is nothing to call FindResource on, so a null item
            // or a non-element container goes straight to the base selector.
            if (element != null && item != null)
            {
                // The direct cast assumes every row is an Option, and any other item type throws
                // InvalidCastException. OptionName and Type must be non-null, since ToUpper is
                // called on both.
                Option option = (Option)item;
                string optionType = option.Type;
                string optionName = option.OptionName;

                // Name checks come before type checks, so an option named WLANRegionCode gets its
                // own template even when its type contains CHOOSABLE.
                if (optionName.ToUpper().CompareTo("AUTOON") == 0)
                {
                    return element.FindResource("AutoonDataTemplate") as DataTemplate;
                }
                if (optionName.ToUpper().CompareTo("WLANREGIONCODE") == 0)
                {
                    return element.FindResource("WLANRegionCodeTemplate") as DataTemplate;
                }
                if (optionName.ToUpper().CompareTo("PRIMARYBATTERYCFG") == 0 || optionName.ToUpper().CompareTo("PRIMARYBATTCHARGECFG") == 0)
                {
                    return element.FindResource("PrimaryBatteryCfgDataTemplate") as DataTemplate;
                }
                if (optionName.ToUpper().CompareTo("SLICEBATTCHARGECFG") == 0 || optionName.ToUpper().CompareTo("BATTERYSLICECFG") == 0)
                {
                    return element.FindResource("SliceBattChargeCfgDataTemplate") as DataTemplate;
                }
                // From here the order settles overlaps between keywords: a type containing both
                // NULLABLE and EDITABLE gets NullableTextDataTemplate, and one containing
                // CHOOSABLE or READONLY gets the combo box whatever else it contains.
                if (optionType.ToUpper().Contains("CHOOSABLE") || optionType.ToUpper().Contains("READONLY"))
                {
                    return element.FindResource("ComboBoxDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("NULLABLE"))
                {
                    return element.FindResource("NullableTextDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("EDITABLE"))
                {
                    return element.FindResource("TextDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("BOOTORDER"))
                {
                    return element.FindResource("BootOrderDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("ADVSM"))
                {
                    return element.FindResource("ASMDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("ADVBATTERY"))
                {
                    return element.FindResource("AdvancedBatteryChrgModeDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("PEAK"))
                {
                    return element.FindResource("PeakShiftChrgModeDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("KEYBOARDBACKLIGHTCOLOR"))
                {
                    return element.FindResource("keyboardbacklightcolorDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("PWDCFG"))
                {
                    return element.FindResource("passwordconfigurationDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("CONNPRO"))
                {
                    return element.FindResource("connectionprofileDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("CLOUDPRO"))
                {
                    return element.FindResource("cloudappprofileDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("FOTAPRO"))
                {
                    return element.FindResource("fotaprofileDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("HTTPSPRO"))
                {
                    return element.FindResource("httpsbootprofileDataTemplate") as DataTemplate;
                }
                if (optionType.ToUpper().Contains("CSOSPRO"))
                {
                    return element.FindResource("csosprofileDataTemplate") as DataTemplate;
                }
                // ABI is the shortest keyword and is tested last, so a type that also contains any
                // earlier keyword never reaches this template.
                if (optionType.ToUpper().Contains("ABI"))
                {
                    return element.FindResource("abiDataTemplate") as DataTemplate;
                }
            }
            // Reached when no name or keyword matches. If a key above does match but is missing
            // from the resources, FindResource throws instead of falling through to here.
            return base.SelectTemplate(item, container);
        }
    }
}
