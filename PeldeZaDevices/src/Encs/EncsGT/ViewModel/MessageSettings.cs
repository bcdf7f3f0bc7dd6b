/*
 * Describes one message item and a plain container of them. A MessageSettings starts named "New
 * message" with NewStatus 1 and Timeout 0. Its byte and ushort values have string twins that parse
 * through InputValueValidator and raise change for both forms. CommandsSettings creates the
 * instances and passes itself as parent.
 */
using System.Collections.ObjectModel;

using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class MessageSettings : NotifyPropertyChanged
    {
        string _name;
        byte _newStatus;
        ushort _timeout;
        CommandsSettings _parentCommandsSettings { get; set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        public byte NewStatus
        {
            get { return _newStatus; }
            set { _newStatus = value; OnPropertyChanged("NewStatus"); OnPropertyChanged("NewStatusString"); }
        }

        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set { NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus); OnPropertyChanged("NewStatusString"); }
        }

        public ushort Timeout
        {
            get { return _timeout; }
            set { _timeout = value; OnPropertyChanged("Timeout"); OnPropertyChanged("TimeoutString"); }
        }

        public string TimeoutString
        {
            get { return Timeout.ToString(); }
            set { Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout); OnPropertyChanged("TimeoutString"); }
        }

        public MessageSettings(CommandsSettings parentCommandsSettings)
        {
            _parentCommandsSettings = parentCommandsSettings;
            Name = "New message";

            NewStatus = 1;
        }

    }

    /// <summary>
    /// A separate holder with its own empty Messages collection; nothing shown links it to
    /// CommandsSettings.Messages.
    /// </summary>
    public class MessagesSettings : NotifyPropertyChanged
    {
        public ObservableCollection<MessageSettings> Messages { get; set; }

        public MessagesSettings()
        {
            Messages = new ObservableCollection<MessageSettings>();
        }
    }
}
