/*
 * Represents one numbered state slot that may point to a command from the shared command
 * collection, with an IsEditing flag toggled by EditCommand. Command starts null and is reset to
 * null, with editing closed, through RemoveCommand when Encm3V5GprsCommands deletes that command.
 */
using PeldeZa.Properties;
using System;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsState : NotifyPropertyChanged
    {
        private Encm3V5GprsCommands _commandsSettingsRef;
        public Encm3V5GprsCommands CommandsSettingsRef { get { return _commandsSettingsRef; } }
        public int Index { get; set; }
        /// <summary>
        /// Index 3 gives 03: with a trailing space; larger values such as 120 are not truncated.
        /// </summary>
        public string IndexString { get { return string.Format("{0}: ", Index.ToString().PadLeft(2, '0')); } }
        private Encm3V5GprsCommand _command = null;
        public Encm3V5GprsCommand Command 
        {
            get { return _command; }
            set
            {
                _command = value;
                OnPropertyChanged("Command");
            }
        }
        private bool _isEditing = false;
        public bool IsEditing 
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        public DelegateCommand EditCommand { get; set; }
        private void EditCurrentCommand()
        {
            IsEditing = !IsEditing;
        }

        public Encm3V5GprsState(Encm3V5GprsCommands commandsSettings)
        {
            _commandsSettingsRef = commandsSettings;
            EditCommand = new DelegateCommand(p => { EditCurrentCommand(); });
        }

        public void RemoveCommand()
        {
            Command = null;
            IsEditing = false;
        }
    }
}
