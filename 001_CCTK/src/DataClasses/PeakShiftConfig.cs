/*
 * Holds one day of the peak shift schedule as three "HH:MM" strings: peak start, peak end and
 * charge start. Each time also has hour and minute properties; they read their part through
 * AdvBatChrgCfg.TimePart and write by rebuilding the whole string through that time's main setter.
 * The main setter raises change notices for the time and both of its parts, so bound hour and
 * minute fields stay in step.
 */
using System.ComponentModel;

namespace CCTK.DataClasses
{
    /// <summary>
    /// One day of the peak shift schedule: start and end of the peak (run on battery) and the
    /// time charging starts again, each "HH:MM". The hour and minute parts are editable on their
    /// own.
    /// </summary>
    public class PeakShiftConfig : INotifyPropertyChanged
    {
        private string _dayName = string.Empty;
        /// <summary>
        /// A new day starts with all three times equal.
        /// </summary>
        private string _start = "09:30";
        private string _end = "09:30";
        private string _chargeStart = "09:30";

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
        /// Start of the peak, "HH:MM".
        /// </summary>
        public string Start
        {
            get { return _start; }
            set
            {
                if (_start != value)
                {
                    _start = value;
                    // StartHr and StartMn are computed from _start, so they are announced here
                    // too; without this, their bound fields would keep showing old values.
                    OnPropertyChanged("Start");
                    OnPropertyChanged("StartHr");
                    OnPropertyChanged("StartMn");
                }
            }
        }

        /// <summary>
        /// End of the peak, "HH:MM".
        /// </summary>
        public string End
        {
            get { return _end; }
            set
            {
                if (_end != value)
                {
                    _end = value;
                    OnPropertyChanged("End");
                    OnPropertyChanged("EndHr");
                    OnPropertyChanged("EndMn");
                }
            }
        }

        /// <summary>
        /// Time charging starts again, "HH:MM".
        /// </summary>
        public string ChargeStart
        {
            get { return _chargeStart; }
            set
            {
                if (_chargeStart != value)
                {
                    _chargeStart = value;
                    OnPropertyChanged("ChargeStart");
                    OnPropertyChanged("ChargeStartHr");
                    OnPropertyChanged("ChargeStartMn");
                }
            }
        }

        public string StartHr
        {
            get { return AdvBatChrgCfg.TimePart(_start, 0); }
            // Keeps the current minutes: with Start "09:30", setting StartHr to "11" gives
            // "11:30". If Start has no colon, such as "9", StartMn is empty and the result is
            // "11:".
            set { Start = value + ":" + StartMn; }
        }

        public string StartMn
        {
            get { return AdvBatChrgCfg.TimePart(_start, 1); }
            // Keeps the current hours: with Start "09:30", setting StartMn to "45" gives "09:45".
            set { Start = StartHr + ":" + value; }
        }

        public string EndHr
        {
            get { return AdvBatChrgCfg.TimePart(_end, 0); }
            set { End = value + ":" + EndMn; }
        }

        public string EndMn
        {
            get { return AdvBatChrgCfg.TimePart(_end, 1); }
            set { End = EndHr + ":" + value; }
        }

        public string ChargeStartHr
        {
            get { return AdvBatChrgCfg.TimePart(_chargeStart, 0); }
            set { ChargeStart = value + ":" + ChargeStartMn; }
        }

        public string ChargeStartMn
        {
            get { return AdvBatChrgCfg.TimePart(_chargeStart, 1); }
            set { ChargeStart = ChargeStartHr + ":" + value; }
        }

        public PeakShiftConfig Clone()
        {
            // The copy goes through the public setters on a fresh object, so it starts with no
            // PropertyChanged subscribers.
            return new PeakShiftConfig { DayName = _dayName, Start = _start, End = _end, ChargeStart = _chargeStart };
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
