using System;
using System.Collections.Generic;

namespace ControlLibrary.MVVM
{
    /// <summary>
    /// One registry for the whole program: a handler is kept under a property name and runs each
    /// time any view model raises that name, with the raising view model as its argument.
    /// </summary>
    public static class ViewModelPropertyChangeHandler
    {
        private static readonly Dictionary<string, List<Action<ViewModelBase>>> _handlers =
            new Dictionary<string, List<Action<ViewModelBase>>>();

        private static readonly object _lock = new object();

        /// <summary>
        /// Handlers stay registered for the life of the program, in the order they were added.
        /// </summary>
        public static void RegisterHandler(string propertyName, Action<ViewModelBase> handler)
        {
            lock (_lock)
            {
                List<Action<ViewModelBase>> list;
                if (!_handlers.TryGetValue(propertyName, out list))
                {
                    list = new List<Action<ViewModelBase>>();
                    _handlers.Add(propertyName, list);
                }

                list.Add(handler);
            }
        }

        /// <summary>
        /// Runs a copy of the list, so a handler that registers another one (for instance by
        /// creating a view model) does not disturb the run.
        /// </summary>
        internal static void RunHandlers(string propertyName, ViewModelBase sender)
        {
            // A null name (all properties changed) has no handlers of its own.
            if (propertyName == null)
            {
                return;
            }

            Action<ViewModelBase>[] toRun;
            lock (_lock)
            {
                List<Action<ViewModelBase>> list;
                if (!_handlers.TryGetValue(propertyName, out list))
                {
                    return;
                }

                toRun = list.ToArray();
            }

            foreach (Action<ViewModelBase> handler in toRun)
            {
                handler(sender);
            }
        }
    }
}
