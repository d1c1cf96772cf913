namespace ControlLibrary.Clarity.Controls.PieControl
{
    using System.ComponentModel;

    /// <summary>
    /// Defines the asset class.
    /// </summary>
    public class AssetClass : INotifyPropertyChanged
    {
        /// <summary>
        ///  The benchmark value.
        /// </summary>
        private double benchmark;

        /// <summary>
        /// Gets or sets the benchmark.
        /// </summary>
        /// <value>benchmark</value>
        public double Benchmark
        {
            get
            {
                return this.benchmark; 
            }

            set
            { 
                // This raises the event on every assignment, even when the value is unchanged, so
                // bound chart slices refresh each time.
                this.benchmark = value;
                // The string must match the property name exactly, or bindings on Benchmark will
                // not update.
                this.RaisePropertyChangeEvent("Benchmark");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies registered clients that the specified property changed.
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        private void RaisePropertyChangeEvent(string propertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
