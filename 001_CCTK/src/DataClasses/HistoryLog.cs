/*
 * XML-serializable history log: the CCTKHISTORYLOG root holds one Record element per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CCTK.UtilityClasses;

namespace CCTK.DataClasses;

[XmlRoot("CCTKHISTORYLOG")]
public class HistoryLog : XmlSerialized
{
    [XmlElement("Record")]
    public List<HistoryEntry> Entries = new List<HistoryEntry>();
}
