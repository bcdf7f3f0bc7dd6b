// Stand-in for EnsCommon.DelegateCommand of the maker's shared library (not shipped): an ICommand
// that runs an Action<object>, asks an optional Predicate<object> whether it can run, and keeps
// the parameter of the last run in the public field `sender` (callers read the selected items
// or the clicked cell from it).
using System;
using System.Windows.Input;

namespace EnsCommon
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>The parameter of the last Execute.</summary>
        public object sender;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            sender = parameter;
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
