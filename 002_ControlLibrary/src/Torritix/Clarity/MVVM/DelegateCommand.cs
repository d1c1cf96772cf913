namespace Torritix.Clarity.MVVM
{
    using System;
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
        /// A parameter of type T is passed as it is; any other one (null included) as default(T).
        /// </summary>
        public void Execute(object parameter)
        {
            _execute(parameter is T value ? value : default(T));
        }
    }
}
