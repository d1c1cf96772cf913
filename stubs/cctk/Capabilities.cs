// Stand-in for the vendor's command-line BIOS utility (cctk.exe), which cannot be had here. This
// file: -O "<file>", this PC's current values and capabilities, written as the capability XML of
// README.md from the settings of the fake BIOS in cctk.state.xml.

using System;
using System.Linq;
using System.Xml.Linq;

namespace CctkStandIn
{
    public static partial class Program
    {
        private static readonly string[] OnOff = { "Enabled", "Disabled" };

        /// <summary>
        /// Writes the capability XML to the file: the service tag, each setting of the state,
        /// then the boot lists, the ASM probes and the battery and peak shift days, each with the
        /// setting that stands for it in the grid.
        /// </summary>
        private static int WriteCapabilities(XElement bios, string path)
        {
            XElement capabilities = new XElement("capabilities");
            capabilities.Add(Option("SvcTag", (string)bios.Element("system").Attribute("SvcTag"), new string[0], null));
            foreach (XElement setting in bios.Elements("settings").Elements("setting"))
            {
                string values = (string)setting.Attribute("values") ?? string.Empty;
                capabilities.Add(Option((string)setting.Attribute("name"), (string)setting.Attribute("current"),
                    values.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries), (string)setting.Attribute("type")));
            }

            XElement bootorder = bios.Element("bootorder");
            if (bootorder != null)
            {
                // "BootList" is the value the grid shows for a boot order that is set.
                capabilities.Add(Option("BootOrder", "BootList", new string[0], null));
                XElement boot = new XElement("bootorder", new XAttribute("active", (string)bootorder.Attribute("active") ?? "uefi"),
                    new XAttribute("legacysupport", (string)bootorder.Attribute("legacysupport") ?? "false"));
                foreach (string list in new[] { "uefi", "legacy" })
                {
                    // "+token" enabled, "-token" disabled, in boot order.
                    foreach (string entry in ((string)bootorder.Attribute(list) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        boot.Add(new XElement("device", new XAttribute("list", list), new XAttribute("shortform", entry.Trim().TrimStart('+', '-')),
                            new XAttribute("enabled", entry.Trim().StartsWith("-") ? "false" : "true")));
                    }
                }
                capabilities.Add(boot);
            }

            XElement advsm = bios.Element("advsm");
            if (advsm != null)
            {
                // "AsmList" is the value the grid shows for a set of probes.
                capabilities.Add(Option("Advsm", "AsmList", new string[0], null));
                capabilities.Add(new XElement("advsm", advsm.Elements("probe").Select(probe => new XElement("probe", probe.Attributes()))));
            }

            capabilities.Add(DaysSetting(bios, "advbatterycfg", "AdvBatteryChargeCfg", "begin", "work"));
            capabilities.Add(DaysSetting(bios, "peakshiftcfg", "PeakShiftCfg", "start", "end", "chargestart"));

            new XDocument(new XDeclaration("1.0", "utf-8", null), capabilities).Save(path);
            return 0;
        }

        /// <summary>
        /// One option of the capability XML; a type makes it a setting syscfg.xml does not know.
        /// </summary>
        private static XElement Option(string optionId, string current, string[] values, string type)
        {
            XElement option = new XElement("option", new XAttribute("option_id", optionId));
            if (!string.IsNullOrEmpty(type))
            {
                option.Add(new XAttribute("type", type), new XAttribute("dynamic", "true"));
            }
            option.Add(new XElement("current", current ?? string.Empty));
            option.Add(values.Select(value => new XElement("value", value)));
            return option;
        }

        /// <summary>
        /// The setting and the day element of advanced battery charging or peak shift, from the
        /// state's value in the exported configuration's form: "Enabled" or "Disabled", then
        /// "Day-time-time[-time]" per day. Nothing when the state has no such element.
        /// </summary>
        private static XElement[] DaysSetting(XElement bios, string element, string optionId, params string[] times)
        {
            XElement state = bios.Element(element);
            if (state == null)
            {
                return new XElement[0];
            }
            string[] parts = ((string)state.Attribute("value") ?? string.Empty).Split(',');
            XElement days = new XElement(element, new XAttribute("enabled", parts[0] == "Enabled" ? "true" : "false"));
            foreach (string day in parts.Skip(1))
            {
                string[] fields = day.Trim().Split('-');
                XElement dayElement = new XElement("day", new XAttribute("name", fields[0]));
                for (int i = 0; i < times.Length && i + 1 < fields.Length; i++)
                {
                    dayElement.Add(new XAttribute(times[i], fields[i + 1]));
                }
                days.Add(dayElement);
            }
            return new[] { Option(optionId, parts[0], OnOff, null), days };
        }
    }
}
