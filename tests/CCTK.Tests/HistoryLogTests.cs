/*
 * Checks that HistoryLog, read by XmlSerialized.FromXml from a string shaped like the history
 * file, keeps records in file order and reads their month/day/year timestamps the same under any
 * culture.
 */
using System;
using System.Globalization;
using System.Threading;
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The export history file (HistoryLog.xml) that the History tab loads.
    /// </summary>
    public class HistoryLogTests
    {
        [Fact]
        public void HistoryLog_ReadsRecordsInFileOrderWithCultureFreeTimestamps()
        {
            const string file =
                "<CCTKHISTORYLOG>" +
                "<Record><DateTime>12/31/2025 23:59</DateTime><Type>Report</Type><Location>C:\\out\\report.txt</Location></Record>" +
                "<Record><DateTime>01/02/2025 08:05</DateTime><Type>Configuration file</Type><Location>C:\\out\\pkg.cctk</Location></Record>" +
                "</CCTKHISTORYLOG>";

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE, 01/02/2025 would read as 1 February, so the asserts prove the parse
            // ignores the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                HistoryLog log = XmlSerialized.FromXml<HistoryLog>(file);

                Assert.Equal(2, log.Entries.Count);
                Assert.Equal("C:\\out\\report.txt", log.Entries[0].StoredLocation);
                Assert.Equal(new DateTime(2025, 12, 31, 23, 59, 0), log.Entries[0].DateTimeSortable);
                // The second record is earlier yet still second, so loading does not sort.
                Assert.Equal(new DateTime(2025, 1, 2, 8, 5, 0), log.Entries[1].DateTimeSortable);
            }
            finally
            {
                // Restores the thread's culture so later tests are unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
