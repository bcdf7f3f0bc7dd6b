/*
 * Implements IContext on a WPF Dispatcher: Invoke runs the action and waits for it, while
 * BeginInvoke queues it and returns at once.
 */
using System;
using System.Windows.Threading;

namespace SNMPDiagWPF
{
    public sealed class WpfDispatcherContext : IContext
    {
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Binds to the dispatcher of the thread that calls this constructor.
        /// </summary>
        public WpfDispatcherContext() : this(Dispatcher.CurrentDispatcher) { }

        public WpfDispatcherContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Invoke(Action action)
        {
            _dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }
    }
}
