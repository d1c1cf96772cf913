using System.ComponentModel;

namespace ControlLibrary.MVVM
{
    /// <summary>
    /// Base of the program's view models. OnPropertyChanged tells the bindings first and then runs
    /// the handlers registered for that name through ViewModelPropertyChangeHandler.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers set the backing field before they call this, so the bindings and the
        /// registered handlers both read the new value.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            ViewModelPropertyChangeHandler.RunHandlers(propertyName, this);
        }
    }
}
