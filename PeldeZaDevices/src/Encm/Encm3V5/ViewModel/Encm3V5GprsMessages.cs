/*
 * Encm3V5GprsMessage describes one message entry with a name, a new status byte and a UInt16
 * timeout, each number paired with a string property that converts text through
 * InputValueValidator; Encm3V5GprsMessages is a plain container of such entries. New messages
 * start as New message with status 1 and timeout 0.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsMessage : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning collection, passed in by AddNewMessage as the object that creates the message.
        /// </summary>
        private Encm3V5GprsCommands _commands { get; set; }
        private string _name;
        private byte _newStatus;
        private UInt16 _timeout;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }
        public byte NewStatus
        {
            get { return _newStatus; }
            // Raises the string twin as well, so a text box bound to it refreshes.
            set { _newStatus = value; OnPropertyChanged("NewStatus"); OnPropertyChanged("NewStatusString"); }
        }
        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set
            {
                // Text converts through InputValueValidator with the current status as second
                // argument, and the numeric setter notifies both properties.
                NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
                OnPropertyChanged("NewStatusString");
            }
        }
        public UInt16 Timeout
        {
            get { return _timeout; }
            set { _timeout = value; OnPropertyChanged("Timeout"); OnPropertyChanged("TimeoutString"); }
        }
        public string TimeoutString
        {
            get { return Timeout.ToString(); }
            set
            {
                Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
                OnPropertyChanged("TimeoutString");
            }
        }

        /// <summary>
        /// Timeout is not set, so it keeps the UInt16 default of 0.
        /// </summary>
        public Encm3V5GprsMessage(Encm3V5GprsCommands commands)
        {
            _commands = commands;
            Name = "New message";
            NewStatus = 1;
        }
    }

    /// <summary>
    /// Container whose list is created empty in the constructor.
    /// </summary>
    public class Encm3V5GprsMessages : NotifyPropertyChanged
    {
        #region Свойства и поля
        public ObservableCollection<Encm3V5GprsMessage> Messages { get; set; }
        #endregion

        #region Конструктор класса
        public Encm3V5GprsMessages()
        {
            //Инициализация свойств сообщений
            Messages = new ObservableCollection<Encm3V5GprsMessage>();
        }
        #endregion
    }
}
