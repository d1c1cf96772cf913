using System.ComponentModel;

namespace CCTK.DataClasses
{
    /// <summary>
    /// One day of the advanced battery charge schedule: when the working day begins and how long
    /// it lasts, both "HH:MM". The hour and minute parts are editable on their own.
    /// </summary>
    public class AdvBatChrgCfg : INotifyPropertyChanged
    {
        private string _dayName = string.Empty;
        private string _beginingOfDay = "08:00";
        private string _workPeriod = "10:00";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Day name, "Sunday" to "Saturday".
        /// </summary>
        public string DayName
        {
            get { return _dayName; }
            set
            {
                if (_dayName != value)
                {
                    _dayName = value;
                    OnPropertyChanged("DayName");
                }
            }
        }

        /// <summary>
        /// Beginning of the working day, "HH:MM".
        /// </summary>
        public string BeginingOfDay
        {
            get { return _beginingOfDay; }
            set
            {
                if (_beginingOfDay != value)
                {
                    _beginingOfDay = value;
                    OnPropertyChanged("BeginingOfDay");
                    OnPropertyChanged("BODHr");
                    OnPropertyChanged("BODmn");
                }
            }
        }

        /// <summary>
        /// Length of the working period, "HH:MM".
        /// </summary>
        public string WorkPeriod
        {
            get { return _workPeriod; }
            set
            {
                if (_workPeriod != value)
                {
                    _workPeriod = value;
                    OnPropertyChanged("WorkPeriod");
                    OnPropertyChanged("WPhr");
                    OnPropertyChanged("WPmn");
                }
            }
        }

        /// <summary>
        /// Hour part of BeginingOfDay.
        /// </summary>
        public string BODHr
        {
            get { return TimePart(_beginingOfDay, 0); }
            set { BeginingOfDay = value + ":" + BODmn; }
        }

        /// <summary>
        /// Minute part of BeginingOfDay.
        /// </summary>
        public string BODmn
        {
            get { return TimePart(_beginingOfDay, 1); }
            set { BeginingOfDay = BODHr + ":" + value; }
        }

        /// <summary>
        /// Hour part of WorkPeriod.
        /// </summary>
        public string WPhr
        {
            get { return TimePart(_workPeriod, 0); }
            set { WorkPeriod = value + ":" + WPmn; }
        }

        /// <summary>
        /// Minute part of WorkPeriod.
        /// </summary>
        public string WPmn
        {
            get { return TimePart(_workPeriod, 1); }
            set { WorkPeriod = WPhr + ":" + value; }
        }

        /// <summary>
        /// Part 0 (hours) or 1 (minutes) of an "HH:MM" time; empty when the time lacks it.
        /// </summary>
        internal static string TimePart(string time, int part)
        {
            string[] parts = (time ?? string.Empty).Split(':');
            return parts.Length > part ? parts[part] : string.Empty;
        }

        public AdvBatChrgCfg Clone()
        {
            return new AdvBatChrgCfg { DayName = _dayName, BeginingOfDay = _beginingOfDay, WorkPeriod = _workPeriod };
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
