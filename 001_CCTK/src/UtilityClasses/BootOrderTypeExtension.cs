/*
 * Supplies a BootOrderType value to XAML markup: the value comes from a property or a constructor
 * argument, and ProvideValue returns it unchanged.
 */
using System;
using System.Windows.Markup;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.UtilityClasses
{
    public class BootOrderTypeExtension : MarkupExtension
    {
        public BootOrderType Value { get; set; }

        public BootOrderTypeExtension()  {}
        public BootOrderTypeExtension(string value)
        {
            // A string that names no defined member, compared case-sensitively, leaves Value at
            // the enum's default instead of throwing.
            if (Enum.IsDefined(typeof(BootOrderType), value))
            {
                Value = (BootOrderType)Enum.Parse(typeof(BootOrderType), value);
            }
        }
        public BootOrderTypeExtension(BootOrderType value)
        {
            Value = value;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Value;
        }
    }

}
