namespace Torritix.Clarity.MVVM
{
    using System;
    using System.Globalization;
    using System.Windows.Input;

    /// <summary>
    /// A command that hands its parameter, as a T, to a delegate. It is always enabled.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Never raised: with no canExecute delegate the state cannot change.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// A parameter of type T is passed as it is, a null one as default(T), and any other one
        /// (such as the text "True" from XAML for a bool) is converted.
        /// </summary>
        public void Execute(object parameter)
        {
            T value;
            if (parameter is T)
            {
                value = (T)parameter;
            }
            else if (parameter == null)
            {
                value = default(T);
            }
            else
            {
                value = (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
            }

            _execute(value);
        }
    }
}
