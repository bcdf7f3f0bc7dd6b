/*
 * Holds one message entry with a name, a new status and a timeout. Each numeric value has a string
 * twin for text input that converts and assigns back through the numeric setter. The owning
 * GprsCommands is stored in _commands.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsMessage : NotifyPropertyChanged
{
    private GprsCommands _commands { get; set; }

    private string _name;

    private byte _newStatus;

    private ushort _timeout;

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            OnPropertyChanged("Name");
        }
    }

    public byte NewStatus
    {
        get => _newStatus;
        set
        {
            _newStatus = value;
            OnPropertyChanged("NewStatus");
            OnPropertyChanged("NewStatusString");
        }
    }

    public string NewStatusString
    {
        get => NewStatus.ToString();
        set
        {
            // Unlike GprsSocketNextState.NewStatus, there is no lower bound here, so a converted 0
            // is stored as is.
            NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
            OnPropertyChanged("NewStatusString");
        }
    }

    public ushort Timeout
    {
        get => _timeout;
        set
        {
            _timeout = value;
            OnPropertyChanged("Timeout");
            OnPropertyChanged("TimeoutString");
        }
    }

    public string TimeoutString
    {
        get => Timeout.ToString();
        set
        {
            Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
            OnPropertyChanged("TimeoutString");
        }
    }

    public GprsMessage(GprsCommands commands)
    {
        _commands = commands;
        Name = "New message";
        NewStatus = 1;
    }
}
