/*
 * Runs a WPF command's action on a newly created thread and passes it the dispatcher of the thread
 * that called Execute, so the action can send UI work back to that thread. The base CanExecute
 * returns true, and CanExecuteChanged is raised only when a subclass calls OnCanExecuteChanged.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace SNMPDiagWPF
{
    public class AsyncCommand : ICommand
    {
        private Action<System.Windows.Threading.Dispatcher> _action;
        private System.Windows.Threading.Dispatcher _dispatcher;

        public AsyncCommand(Action<System.Windows.Threading.Dispatcher> action)
        {
            _action = action;
        }

        public void Execute(object parameter)
        {

            // The dispatcher is captured here, before the thread starts, because CurrentDispatcher
            // read on the worker thread would give that thread's own dispatcher instead of the
            // caller's.
            _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            BeginExecute();
        }

        public virtual void BeginExecute()
        {
            // Each call starts a separate foreground thread, so several executions can run at
            // once.
            Thread tr = new Thread(new ThreadStart(Execute));
            tr.Start();
        }

        private void Execute()
        {

            _action(_dispatcher);
        }

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        protected virtual void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
