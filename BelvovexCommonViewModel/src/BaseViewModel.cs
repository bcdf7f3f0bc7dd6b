/*
 * Supports view models that raise property-change notifications, and provides a nested command
 * type that wraps a parameterless action for data-bound controls. Subclasses call
 * OnPropertyChanged from their setters. Command reports whether it can run from its Enabled flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows.Input;

namespace Belvovex.Common.ViewModel
{
    [DataContract]
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Because of CallerMemberName, a bare call inside a setter passes that property's name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string value = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(value));
        }

        protected class Command : ICommand
        {
            private Action _action;
            public event EventHandler CanExecuteChanged;
            public bool Enabled
            {
                get
                {
                    return _enabled;
                }
                set
                {
                    // The equality check skips redundant events, so setting Enabled to false twice
                    // notifies listeners only once.
                    if (_enabled != value)
                    {
                        _enabled = value;
                        OnCanExecuteChanged();
                    }
                }
            }
            /// <summary>
            /// New commands start enabled.
            /// </summary>
            private bool _enabled = true;
            public Command(Action action)
            {
                _action = action;
            }

            public bool CanExecute(object parameter) => _enabled;
            /// <summary>
            /// The command parameter is ignored, and the wrapped action runs with no arguments.
            /// </summary>
            public void Execute(object parameter) => _action();
            protected virtual void OnCanExecuteChanged()
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
