using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CCTK.DataClasses
{
    /// <summary>
    /// Represents a possible value and its invalid status for an option
    /// </summary>

    public class PossibleValue : INotifyPropertyChanged
    {
        /// <summary>
        /// Property Changed event handler to interact with the UI
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string _value;
        private bool _isValid;
        private bool _showStatus;
        private string _automationValueId;
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");                    
                }
            }
        }

        /// <summary>
        /// Changes to the automation id raise no notification.
        /// </summary>
        public string AutomationValueId
        {
            get { return _automationValueId; }
            set
            {
                if (_automationValueId != value)
                {
                    _automationValueId = value;
                }
            }
        }

        /// <summary>
        /// IsValid is set by Option.ValidateOption and is meaningful only once ShowStatus is true.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    OnPropertyChanged("IsValid");
                }
            }
        }

        public bool ShowStatus
        {
            get { return _showStatus; }
            set
            {
                if (_showStatus != value)
                {
                    _showStatus = value;
                    OnPropertyChanged("ShowStatus");
                }
            }
        }

        /// <summary>
        /// Returns the raw value for display, or null when it is unset.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Notify that a property has been changed
        /// </summary>
        /// <param name="propertyName"> property name - value</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Creating Deep Copy for PossibleValue object
        /// </summary>
        /// <returns> cloned PossibleValue object </returns>
        public PossibleValue Clone()
        {
            // Copies all four members. The copy starts with no PropertyChanged subscribers.
            return new PossibleValue { 
                Value = this.Value,
                IsValid = this.IsValid,
                ShowStatus = this.ShowStatus,
                AutomationValueId = this.AutomationValueId
            };
        }
    }
}
