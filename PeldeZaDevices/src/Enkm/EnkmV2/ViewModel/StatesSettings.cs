/*
 * Models the modem's scripted states: answers the modem can give, commands with their timeouts and
 * repeat counts, messages, and a table of states that each point at a command. A Command owns a
 * list of SocketNextState entries, each linking one Answer to a TimeToNextCommand value and a
 * NewStatus number. New entries start from the first Answer in StatesSettings, and each entry can
 * remove itself from its Command. Commands reach the parent EnkmV2ViewModel through
 * CommandsSettings, so an AT+CGDCONT command text can update the APN in the common settings. Every
 * number has a String twin that converts text through InputValueValidator and stores the result
 * through the numeric setter.
 */
using EnsCommon;
using System;
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Owns the list of answers that next-state entries pick from; Command.AddNewStateSocket takes
    /// its first item as the default.
    /// </summary>
    public class AnswersSettings : NotifyPropertyChanged
    {
        public System.Collections.ObjectModel.ObservableCollection<Answer> ListAnswers { get; set; }
        public AnswersSettings()
        {
            ListAnswers = new System.Collections.ObjectModel.ObservableCollection<Answer>();
        }
    }

    public class Answer : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// The name goes through the Name setter, so a change event is raised during construction
        /// as well.
        /// </summary>
        public Answer(string name)
        {
            Name = name;
        }
    }

    public class CommandsSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Back reference to the owning view model; Command.Name reads Common.GsmAPNString through
        /// it and writes to it.
        /// </summary>
        public EnkmV2ViewModel viewModel { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<ViewModel.Command> ListCommands { get; set; }
        public CommandsSettings(EnkmV2ViewModel parentEncmV2ViewModel)
        {
            viewModel = parentEncmV2ViewModel;
            ListCommands = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Command>();
        }
    }

    /// <summary>
    /// One modem command with its execution time, repeat count and list of next-state entries. It
    /// keeps the StatesSettings it was built with to find the answers list, and its
    /// CommandsSettings to reach the view model.
    /// </summary>
    public class Command : NotifyPropertyChanged
    {
        StatesSettings _statesSettings;
        CommandsSettings _parentEncmV2GprsCommands { get; set; }
        /// <summary>
        /// Shared storage for both RealyName and Name: RealyName exposes it raw, while Name
        /// substitutes a default text for an empty string.
        /// </summary>
        public string _name;

        public string RealyName
        {
            get { return _name; }
            set
            {
                // Writes the raw field with no APN handling and raises the change under Name, so
                // bindings to Name re-read the text.
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Name
        {
            get
            {
                // Only an empty string is replaced by the localized default command text; a null
                // field is returned as null.
                if (_name == String.Empty)
                {
                    return Properties.Localization.ModemDefaultCommand;
                }
                return _name;
            }
            set
            {
                _name = value;
                // The value must not be null, since its Length is read here. Only text longer than
                // the ten prefix characters that starts with the prefix in exactly this case is
                // parsed. Example: AT+CGDCONT=1,"IP","internet" splits on commas into three
                // fields, the last being "internet" with its quotes, and internet is what gets
                // compared with the APN.
                if (_name.Length > 10 && _name.Substring(0, 10) == "AT+CGDCONT")
                {
                    var splitValues = _name.Split(',');
                    var lastValue = splitValues[splitValues.Length - 1];
                    // The field is used only when it is quoted. The APN is written only when it
                    // differs, so an unchanged command does not raise a change on the common
                    // settings.
                    if (lastValue.Length >= 2 && lastValue[0] == '"' && lastValue[lastValue.Length - 1] == '"'
                        && lastValue.Substring(1, lastValue.Length - 2) != _parentEncmV2GprsCommands.viewModel.Common.GsmAPNString)
                    {
                        // The quotes are cut off, so a field of length n gives the n-2 characters
                        // between them; a bare pair of quotes gives an empty APN.
                        _parentEncmV2GprsCommands.viewModel.Common.GsmAPNString = lastValue.Substring(1, lastValue.Length - 2);
                    }
                }
                OnPropertyChanged("Name");
            }
        }
        public string CountToResetDescription => Properties.Localization.CountToResetPropertyDescription;

        public string CountToResetToolTip => CountToResetDescription;

        private byte _countToReset;
        public byte CountToReset
        {
            get { return _countToReset; }
            set
            {
                // Any byte is kept. PropertyDescription is notified as well because it shows this
                // count, and the Timeout setter does the same.
                _countToReset = value;
                OnPropertyChanged("CountToReset");
                OnPropertyChanged("CountToResetString");
                OnPropertyChanged("PropertyDescription");
            }
        }
        public string CountToResetString
        {
            get { return CountToReset.ToString(); }
            set
            {
                CountToReset = InputValueValidator.ConvertToByteValid(value, CountToReset);
                OnPropertyChanged("CountToResetString");
            }
        }
        public string TimeoutDescription => Properties.Localization.TimeForExecutionWithUnitSec;

        public string TimeoutToolTip => TimeoutDescription;

        private ushort _timeout;
        public ushort Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                OnPropertyChanged("Timeout");
                OnPropertyChanged("TimeoutString");
                OnPropertyChanged("PropertyDescription");
            }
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
        private ObservableCollection<SocketNextState> _socketNextStates;
        public ObservableCollection<SocketNextState> SocketNextStates
        {
            get { return _socketNextStates; }
            set
            {
                _socketNextStates = value;
                OnPropertyChanged("SocketNextStates");
            }
        }
        /// <summary>
        /// Pads both numbers to at least two digits. Timeout 5 and CountToReset 3 give "{time
        /// label} - 05, {repetitions label} - 03", while a value of 120 stays 120. The labels come
        /// from Localization.
        /// </summary>
        public string PropertyDescription => $"{Properties.Localization.TimeForExecutionWithUnitSec} - {Timeout.ToString().PadLeft(2, '0')}, {Properties.Localization.NumberOfRepetitions} - {CountToReset.ToString().PadLeft(2, '0')}";

        public string SocketNextStatesDescription
        {
            get
            {
                string description = "[";
                // Lists the answer names in list order between square brackets, separated by
                // commas. Two entries with answers OK and ERROR give [OK,ERROR], and an entry with
                // no answer adds an empty name.
                foreach (var values in SocketNextStates)
                {
                    description += values.Answer?.Name;
                    // The closing bracket is added at the entry whose position, as found by
                    // IndexOf, is the last one in the list; every other entry is followed by a
                    // comma.
                    if (SocketNextStates.IndexOf(values) == SocketNextStates.Count - 1)
                    {
                        description += "]";
                    }
                    else
                    {
                        description += ",";
                    }

                }
                return $"{description}";
            }
        }
        /// <summary>
        /// Example: a command named AT with the values above reads (AT), {time label} - 05,
        /// {repetitions label} - 03, [OK,ERROR]. An empty name shows the default command text
        /// instead.
        /// </summary>
        public string TotalDescription => $"({Name}), {PropertyDescription}, {SocketNextStatesDescription}";

        /// <summary>
        /// Bound directly and also wrapped by the context menu entry, so both run
        /// AddNewStateSocket.
        /// </summary>
        public DelegateCommand AddStateSocket { get; set; }
        private void AddNewStateSocket()
        {
            // A new next state always starts with the first answer in the list, so nothing is
            // added while that list is empty (the default settings have no answers).
            if (_statesSettings.Answers.ListAnswers.Count == 0)
                return;
            SocketNextStates.Add(new SocketNextState(_statesSettings.Answers.ListAnswers[0], this));
        }
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
        /// <summary>
        /// Both references are stored before Name is assigned. The default name "New Command" does
        /// not start with the AT+CGDCONT prefix, so construction leaves the APN untouched. Timeout
        /// and CountToReset start at 0.
        /// </summary>
        public Command(StatesSettings statesSettings, CommandsSettings parentEncmV2GprsCommands)
        {
            _statesSettings = statesSettings;
            _parentEncmV2GprsCommands = parentEncmV2GprsCommands;
            Name = "New Command";
            SocketNextStates = new ObservableCollection<SocketNextState>();
            AddStateSocket = new DelegateCommand(a => AddNewStateSocket());
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.AddNewStateOfTheSocketCondition, this.AddStateSocket));
        }

    }

    /// <summary>
    /// Aggregate of the command, answer, message and common state sections. A Command receives this
    /// object to find the answers list through Answers.
    /// </summary>
    public class StatesSettings : NotifyPropertyChanged
    {
        public CommandsSettings Commands { get; set; }
        public AnswersSettings Answers { get; set; }
        public MessagesSettings Messages { get; set; }
        public StatesCommonSettings States { get; set; }
    }

    public class MessagesSettings : NotifyPropertyChanged
    {
        public System.Collections.ObjectModel.ObservableCollection<Message> ListMessages { get; set; }
        public MessagesSettings()
        {
            ListMessages = new System.Collections.ObjectModel.ObservableCollection<Message>();
        }
    }

    /// <summary>
    /// A message with a name, a new state number and a timeout; it starts named "New message" with
    /// state 1 and timeout 0.
    /// </summary>
    public class Message : NotifyPropertyChanged
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        byte _newStatus;
        public byte NewStatus
        {
            get { return _newStatus; }
            set
            {
                // Any byte is stored here, 0 included; no lower bound is applied.
                _newStatus = value;
                OnPropertyChanged("NewStatus");
                OnPropertyChanged("NewStatusString");
            }
        }
        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set
            {
                NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
                OnPropertyChanged("NewStatusString");
            }
        }
        ushort _timeout;
        public ushort Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                OnPropertyChanged("Timeout");
                OnPropertyChanged("TimeoutString");
            }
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

        public Message()
        {
            Name = "New message";
            NewStatus = 1;
        }
    }

    /// <summary>
    /// Pairs one Answer with a TimeToNextCommand value and a NewStatus number under a Command. It
    /// holds that Command so it can remove itself from the command's SocketNextStates.
    /// </summary>
    public class SocketNextState : NotifyPropertyChanged
    {
        private ViewModel.Command _command { get; set; }

        public string AnswerDescription => Properties.Localization.Answer;

        public string AnswerToolTip => AnswerDescription;

        public string TimeToNextCommandDescription => Properties.Localization.TimeNextCommandPropertyDescription;

        public string TimeToNextCommandToolTip => TimeToNextCommandDescription;

        public string NewStatusDescription => Properties.Localization.NewStateGprs;

        public string NewStatusToolTip => NewStatusDescription;

        public System.Collections.ObjectModel.ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

        private Answer _answer;
        public Answer Answer
        {
            get { return _answer; }
            set
            {
                _answer = value;
                OnPropertyChanged("Answer");
            }
        }


        private ushort _timeToNextCommand;
        public ushort TimeToNextCommand
        {
            get { return _timeToNextCommand; }
            set
            {
                _timeToNextCommand = value;
                OnPropertyChanged("TimeToNextCommand");
                OnPropertyChanged("TimeToNextCommandString");
                // Description embeds this value, so it is notified as well.
                OnPropertyChanged("Description");
            }
        }
        public string TimeToNextCommandString
        {
            get { return TimeToNextCommand.ToString(); }
            set
            {
                TimeToNextCommand = InputValueValidator.ConvertToUint16Valid(value, TimeToNextCommand);
                OnPropertyChanged("TimeToNextCommandString");
            }
        }

        private byte _newStatus;
        public byte NewStatus
        {
            get { return _newStatus; }
            set
            {
                // 0 is raised to 1, so NewStatus is never below 1. If NewStatusString's converter
                // returns 0, the stored value still ends up as 1, because that setter assigns
                // through here.
                _newStatus = value < 1 ? (byte)1 : value;
                OnPropertyChanged("NewStatus");
                OnPropertyChanged("NewStatusString");
                OnPropertyChanged("Description");
            }
        }
        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set
            {
                NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
                OnPropertyChanged("NewStatusString");
            }
        }

        public DelegateCommand RemoveStateSocket { get; set; }
        private void RemoveCurrentStateSocket()
        {
            // Clears the editing flag, then removes this entry from the owning Command's
            // SocketNextStates, so that command's SocketNextStatesDescription no longer lists it.
            IsEditing = false;
            _command.SocketNextStates.Remove(this);
        }


        bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        public DelegateCommand EditAnswer { get; set; }
        /// <summary>
        /// Toggles the flag each time EditAnswer runs: off to on, on to off.
        /// </summary>
        private void EditCurrentAnswer()
        {
            IsEditing = !IsEditing;
        }
        /// <summary>
        /// Fills the localized format with both numbers padded to two digits; TimeToNextCommand 7
        /// and NewStatus 2 give 07 and 02.
        /// </summary>
        public string Description => string.Format(Properties.Localization.SocketNextStatePropertyFullDescription, TimeToNextCommand.ToString().PadLeft(2, '0'), NewStatus.ToString().PadLeft(2, '0'));

        /// <summary>
        /// NewStatus starts at 1 and TimeToNextCommand at 0. The delete command is shared by the
        /// RemoveStateSocket property and the single context menu entry.
        /// </summary>
        public SocketNextState(Answer answer, ViewModel.Command command)
        {
            _command = command;
            Answer = answer;
            NewStatus = 1;
            RemoveStateSocket = new DelegateCommand(p => RemoveCurrentStateSocket());
            EditAnswer = new DelegateCommand(p => EditCurrentAnswer());
            ContextMenuItems = new System.Collections.ObjectModel.ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.DeleteTheConditionOfANewStateOfTheSocket, this.RemoveStateSocket));
        }
        /// <summary>
        /// Replaces the answer with the given one and leaves editing mode.
        /// </summary>
        public void RemoveAnswer(Answer newAnswer)
        {
            Answer = newAnswer;
            IsEditing = false;
        }
    }


    /// <summary>
    /// One row of the state table, holding its Index, a Command reference that may be null, and an
    /// editing flag toggled by EditCommand.
    /// </summary>
    public class State : NotifyPropertyChanged
    {
        private StatesSettings _states;
        public StatesSettings States { get { return _states; } }
        private ViewModel.Command _command;
        public int Index { get; set; }
        /// <summary>
        /// Pads the index to two digits and adds a colon and a space: Index 3 gives "03: " and 12
        /// gives "12: ".
        /// </summary>
        public string IndexString => $"{Index.ToString().PadLeft(2, '0')}: ";

        public ViewModel.Command Command
        {
            get { return _command; }
            set
            {
                _command = value;
                OnPropertyChanged("Command");
            }
        }

        public DelegateCommand EditCommand { get; set; }

        bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        private void EditCurrentCommand()
        {
            IsEditing = !IsEditing;
        }

        public State(StatesSettings states)
        {
            _states = states;
            EditCommand = new DelegateCommand(p => EditCurrentCommand());
        }

        /// <summary>
        /// Clears the command reference and leaves editing mode; the Command object itself is not
        /// removed from CommandsSettings here.
        /// </summary>
        public void RemoveCommand()
        {
            Command = null;
            IsEditing = false;
        }
    }
    /// <summary>
    /// Holds the byte values PPPState, RINGState, CloseSocketState and WaitRingState and the ushort
    /// Timeout, each with a String twin. It also holds the State rows in ListStates, which the
    /// constructor creates empty.
    /// </summary>
    public class StatesCommonSettings : NotifyPropertyChanged
    {
        private byte _PPPState;
        private byte _RINGState;
        private byte _CloseSocketState;
        private byte _WaitRingState;
        private ushort _Timeout;

        public byte PPPState
        {
            get { return _PPPState; }
            set
            {
                _PPPState = value;
                OnPropertyChanged("PPPState");
                OnPropertyChanged("PPPStateString");
            }
        }
        public string PPPStateString
        {
            get { return PPPState.ToString(); }
            set
            {
                // Text is converted with the current value as the second argument and stored
                // through PPPState, so both PPPState and PPPStateString are notified; the other
                // four String setters work the same way.
                PPPState = InputValueValidator.ConvertToByteValid(value, PPPState);
                OnPropertyChanged("PPPStateString");
            }
        }
        public byte RINGState
        {
            get { return _RINGState; }
            set
            {
                _RINGState = value;
                OnPropertyChanged("RINGState");
                OnPropertyChanged("RINGStateString");
            }
        }
        public string RINGStateString
        {
            get { return RINGState.ToString(); }
            set
            {
                RINGState = InputValueValidator.ConvertToByteValid(value, RINGState);
                OnPropertyChanged("RINGStateString");
            }
        }
        public byte CloseSocketState
        {
            get { return _CloseSocketState; }
            set
            {
                _CloseSocketState = value;
                OnPropertyChanged("CloseSocketState");
                OnPropertyChanged("CloseSocketStateString");
            }
        }
        public string CloseSocketStateString
        {
            get { return CloseSocketState.ToString(); }
            set
            {
                CloseSocketState = InputValueValidator.ConvertToByteValid(value, CloseSocketState);
                OnPropertyChanged("CloseSocketStateString");
            }
        }
        public byte WaitRingState
        {
            get { return _WaitRingState; }
            set
            {
                _WaitRingState = value;
                OnPropertyChanged("WaitRingState");
                OnPropertyChanged("WaitRingStateString");
            }
        }
        public string WaitRingStateString
        {
            get { return WaitRingState.ToString(); }
            set
            {
                WaitRingState = InputValueValidator.ConvertToByteValid(value, WaitRingState);
                OnPropertyChanged("WaitRingStateString");
            }
        }
        public ushort Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                OnPropertyChanged("Timeout");
                OnPropertyChanged("TimeoutString");
            }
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
        public System.Collections.ObjectModel.ObservableCollection<State> ListStates { get; set; }
        public StatesCommonSettings()
        {
            ListStates = new System.Collections.ObjectModel.ObservableCollection<State>();
        }
    }
}
