using System.Windows.Input;

namespace PeldeZa.Devices.Encs.Diagnostic
{
    /// <summary>
    /// The GT module's modem terminal: the controller that carries AT commands over the module's
    /// USB link, and what EncsGtTerminalPanel binds to (the keys it assigns, whether the link is up).
    /// </summary>
    public class EncsGtTerminal : NotifyPropertyChanged
    {
        private bool _isTerminalPolling;

        public EnkmTerminalController Controller { get; set; }

        /// <summary>
        /// Enter in the send box: sends the caret's line.
        /// </summary>
        public ICommand EnterKeyCommand { get; set; }

        /// <summary>
        /// Context menu of the receive box: clears the selection.
        /// </summary>
        public ICommand CleanRichTextBox { get; set; }

        /// <summary>
        /// True while the terminal link is connected; the panel enables its send controls by it.
        /// </summary>
        public bool IsTerminalPolling
        {
            get => _isTerminalPolling;
            set
            {
                _isTerminalPolling = value;
                OnPropertyChanged();
            }
        }
    }
}
