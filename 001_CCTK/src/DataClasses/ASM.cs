using System.ComponentModel;

namespace CCTK.DataClasses
{
    /// <summary>
    /// One probe of the advanced system management (thermal, voltage, current and cooling
    /// probes) with the upper threshold to set for it.
    /// </summary>
    public class ASM : INotifyPropertyChanged
    {
        private string _description = string.Empty;
        private string _type = string.Empty;
        private string _index = string.Empty;
        private string _location = string.Empty;
        private string _max = string.Empty;
        private string _min = string.Empty;
        private string _cmax = string.Empty;
        private string _ncut = string.Empty;
        private bool _isHostValue;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// What the probe measures.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Probe type; a cooling device is written as "CD" in the INI.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Number of the probe within its type.
        /// </summary>
        public string Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        /// <summary>
        /// Where the probe sits.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set
            {
                if (_location != value)
                {
                    _location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        /// <summary>
        /// Highest reading the probe reports.
        /// </summary>
        public string Max
        {
            get { return _max; }
            set
            {
                if (_max != value)
                {
                    _max = value;
                    OnPropertyChanged("Max");
                }
            }
        }

        /// <summary>
        /// Lowest reading the probe reports.
        /// </summary>
        public string Min
        {
            get { return _min; }
            set
            {
                if (_min != value)
                {
                    _min = value;
                    OnPropertyChanged("Min");
                }
            }
        }

        /// <summary>
        /// Highest value the NCUT may take; empty when not limited, "NA" when not applicable.
        /// </summary>
        public string CMax
        {
            get { return _cmax; }
            set
            {
                if (_cmax != value)
                {
                    _cmax = value;
                    OnPropertyChanged("CMax");
                }
            }
        }

        /// <summary>
        /// Non-critical upper threshold to set, or "NA".
        /// </summary>
        public string NCUT
        {
            get { return _ncut; }
            set
            {
                if (_ncut != value)
                {
                    _ncut = value;
                    OnPropertyChanged("NCUT");
                }
            }
        }

        /// <summary>
        /// True for a probe read from this PC.
        /// </summary>
        public bool IsHostValue
        {
            get { return _isHostValue; }
            set
            {
                if (_isHostValue != value)
                {
                    _isHostValue = value;
                    OnPropertyChanged("IsHostValue");
                }
            }
        }

        public ASM Clone()
        {
            return new ASM
            {
                Description = _description, Type = _type, Index = _index, Location = _location,
                Max = _max, Min = _min, CMax = _cmax, NCUT = _ncut, IsHostValue = _isHostValue
            };
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
