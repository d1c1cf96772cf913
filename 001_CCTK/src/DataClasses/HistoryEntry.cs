/*
 * Holds one export history record (a timestamp, an export type and a storage location) for XML
 * serialization and data binding. Timestamp is kept as text in a fixed month-first format and
 * defaults to the creation time. DateTimeSortable parses that text back so entries can be sorted.
 * ExportType is stored as English resource text and read back as the matching label in the current
 * UI culture.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Resources;


namespace CCTK.DataClasses
{
    public class HistoryEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// The default timestamp is written with the invariant culture, which also reads dates
        /// month-first, so DateTimeSortable can parse it back.
        /// </summary>
        public static string dateformat = @"MM/dd/yyyy HH:mm";

        public event PropertyChangedEventHandler PropertyChanged;

        private String _datetime = DateTime.Now.ToString(dateformat, CultureInfo.InvariantCulture);
        [XmlElement("DateTime")]
        public String Timestamp
        {
            get { return _datetime;}
            set
            {
                if (_datetime != value)
                {
                    _datetime = value;
                    // Notifies under the serialized element name DateTime, and also for
                    // DateTimeSortable, whose value is derived from this text.
                    OnPropertyChanged("DateTime");
                    OnPropertyChanged("DateTimeSortable");
                }
            }
        }
        
        [XmlIgnore]
        public DateTime DateTimeSortable 
        { 
            get
            {
                // Parses on each read; text that does not parse, such as a hand-edited XML value,
                // makes DateTime.Parse throw FormatException.
                return DateTime.Parse(_datetime, CultureInfo.InvariantCulture);
            }
        }

        private String _exporttype = string.Empty;
        [XmlElement("Type")]
        public String ExportType
        {

            get
            {
                string exporttype = string.Empty;

                // The stored value is compared with each label's English resource text. On a match
                // the getter returns that label in the current UI culture; any other stored text
                // reads back as an empty string.
                if (_exporttype == App.rm.GetString("L_LogExportReport", (CultureInfo.GetCultureInfo("en"))))
                {
                    exporttype = App.rm.GetString("L_LogExportReport");
                }
                else if(_exporttype == App.rm.GetString("L_LogExportConfig", (CultureInfo.GetCultureInfo("en"))))
                {
                    exporttype = App.rm.GetString("L_LogExportConfig");
                }
                else if(_exporttype == App.rm.GetString("L_LogExportSCE", (CultureInfo.GetCultureInfo("en"))))
                {
                    exporttype = App.rm.GetString("L_LogExportSCE");
                }
                return exporttype;
            }
            set
            {
                if (_exporttype != value)
                {
                    _exporttype = value;
                    OnPropertyChanged("ExportType");
                }
            }
        }

        private String _storedlocation = string.Empty;
        [XmlElement("Location")]
        public String StoredLocation
        {
            get { return _storedlocation; }
            set
            {
                if (_storedlocation != value)
                {
                    _storedlocation = value;
                    OnPropertyChanged("StoredLocation");

                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }
       
    }
}
