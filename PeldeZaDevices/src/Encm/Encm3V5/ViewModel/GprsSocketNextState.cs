/*
 * Pairs an answer with a wait time and a new status as one rule in its parent command's
 * SocketNextStates list. The rule removes itself from that list through its context-menu command.
 * GprsCommands.RemoveCurrentAnswer calls RemoveAnswer to move the rule to another answer.
 * IsEditing is toggled by EditAnswer and cleared whenever the rule is removed or its answer is
 * replaced.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsSocketNextState : NotifyPropertyChanged
{
    private GprsCommand _parentCommand { get; set; }

    private GprsAnswer _answer;

    private ushort _timeToNextCommand;

    private byte _newStatus;

    private bool _isEditing;

    public GprsAnswer Answer
    {
        get => _answer;
        set
        {
            _answer = value;
            OnPropertyChanged("Answer");
        }
    }

    public ushort TimeToNextCommand
    {
        get => _timeToNextCommand;
        set
        {
            _timeToNextCommand = value;
            OnPropertyChanged("TimeToNextCommand");
            OnPropertyChanged("TimeToNextCommandString");
            OnPropertyChanged("Description");
        }
    }

    public string TimeToNextCommandString
    {
        get => TimeToNextCommand.ToString();
        set
        {
            TimeToNextCommand = InputValueValidator.ConvertToUint16Valid(value, TimeToNextCommand);
            OnPropertyChanged("TimeToNextCommandString");
        }
    }

    public byte NewStatus
    {
        get => _newStatus;
        set
        {
            // The status is kept at 1 or more: 0 becomes 1, and 5 stays 5.
            _newStatus = ((value >= 1) ? value : ((byte)1));
            OnPropertyChanged("NewStatus");
            OnPropertyChanged("NewStatusString");
            OnPropertyChanged("Description");
        }
    }

    public string NewStatusString
    {
        get => NewStatus.ToString();
        set
        {
            NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
            OnPropertyChanged("NewStatusString");
        }
    }

    public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

    public bool IsEditing
    {
        get => _isEditing;
        set
        {
            _isEditing = value;
            OnPropertyChanged("IsEditing");
        }
    }

    /// <summary>
    /// Both values are padded to two digits before formatting; for example, 7 and 1 become 07 and
    /// 01.
    /// </summary>
    public string Description => string.Format(Localization.SocketNextStatePropertyFullDescription, TimeToNextCommand.ToString().PadLeft(2, '0'), NewStatus.ToString().PadLeft(2, '0'));

    public DelegateCommand RemoveStateSocket { get; set; }

    private void RemoveCurrentStateSocket()
    {
        IsEditing = false;
        // Editing is ended first, so the item leaves its parent's list in a non-editing state.
        _parentCommand.SocketNextStates.Remove(this);
    }

    public DelegateCommand EditAnswer { get; set; }

    private void EditCurrentAnswer()
    {
        IsEditing = !IsEditing;
    }

    public GprsSocketNextState(GprsAnswer answer, GprsCommand parentCommand)
    {
        _parentCommand = parentCommand;
        // The answer is stored without raising Answer, while NewStatus goes through its setter and
        // so is held to its minimum of 1.
        _answer = answer;
        NewStatus = 1;
        RemoveStateSocket = new DelegateCommand(delegate
        {
            RemoveCurrentStateSocket();
        });
        EditAnswer = new DelegateCommand(delegate
        {
            EditCurrentAnswer();
        });
        ContextMenuItems = new ObservableCollection<ContextMenuItem>();
        ContextMenuItems.Add(new ContextMenuItem(Localization.DeleteTheConditionOfANewStateOfTheSocket, RemoveStateSocket));
    }

    public void RemoveAnswer(GprsAnswer newAnswer)
    {
        Answer = newAnswer;
        IsEditing = false;
    }
}
