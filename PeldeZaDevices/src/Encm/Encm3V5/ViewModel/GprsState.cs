/*
 * Holds one numbered slot of the state table, which may point at a GprsCommand.
 * GprsCommands.RemoveCurrentCommand calls RemoveCommand to empty the slot, and EditCommand toggles
 * IsEditing.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsState : NotifyPropertyChanged
{
    private GprsCommands _commandsSettingsRef;

    private GprsCommand _command;

    private bool _isEditing;

    public GprsCommands CommandsSettingsRef => _commandsSettingsRef;

    public int Index { get; set; }

    /// <summary>
    /// Index 3 gives "03: ", and 123 gives "123: ".
    /// </summary>
    public string IndexString => $"{Index.ToString().PadLeft(2, '0')}: ";

    public GprsCommand Command
    {
        get => _command;
        set
        {
            _command = value;
            OnPropertyChanged("Command");
        }
    }

    public bool IsEditing
    {
        get => _isEditing;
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

    public GprsState(GprsCommands commandsSettings)
    {
        _commandsSettingsRef = commandsSettings;
        EditCommand = new DelegateCommand(delegate
        {
            EditCurrentCommand();
        });
    }

    public void RemoveCommand()
    {
        // The slot is left with no command rather than a replacement, and editing ends.
        Command = null;
        IsEditing = false;
    }
}
