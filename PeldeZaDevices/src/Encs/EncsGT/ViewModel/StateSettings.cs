/*
 * One numbered state slot holding an optional command, with an edit flag the EditCommand toggles
 * and a back-reference to CommandsSettings. Index raises no change notification, and neither does
 * IndexString.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class StateSettings : NotifyPropertyChanged
    {
        CommandsSettings _commandsSettingsRef;
        public CommandsSettings CommandsSettingsRef { get { return _commandsSettingsRef; } }
        public int Index { get; set; }

        CommandSettings _command;
        bool _isEditing;

        /// <summary>
        /// Index 3 gives "03: ", and 123 gives "123: ".
        /// </summary>
        public string IndexString { get { return string.Format("{0}: ", Index.ToString().PadLeft(2, '0'));} }

        public CommandSettings Command
        {
            get { return _command; }
            set { _command = value; OnPropertyChanged("Command"); }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; OnPropertyChanged("IsEditing");  }
        }

        public DelegateCommand EditCommand { get; set; }
        void EditCurrentCommand()
        {
            IsEditing = !IsEditing;
        }

        public StateSettings(CommandsSettings commandsSettings)
        {
            _commandsSettingsRef = commandsSettings;

            EditCommand = new DelegateCommand
            ( 
                p => 
                {
                    EditCurrentCommand();
                }
            );
        }

        /// <summary>
        /// Called by CommandsSettings when the command in this slot is deleted; it leaves the slot
        /// empty and out of edit mode.
        /// </summary>
        public void RemoveCommand()
        {
            Command = null;
            IsEditing = false;
        }
    }
}
