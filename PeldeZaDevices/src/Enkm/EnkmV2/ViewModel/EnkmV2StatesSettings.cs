/*
 * View-model graph for a modem's command state machine, in which EnkmV2StatesSettings groups the
 * lists of commands, answers and messages with the common state settings. Each EnkmV2Command
 * carries a timeout, a repeat count and a collection of EnkmV2SocketNextState entries, each
 * pairing an answer with a delay and a next state number. A command adds new entries starting from
 * the first answer of its owning EnkmV2StatesSettings, and each entry removes itself from the
 * collection of the command that created it. EnkmV2State places a command at a numbered slot in
 * ListStates. A command name starting with AT+CGDCONT pushes its quoted APN to the parent view
 * model's Common.GsmAPNString.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.ComponentModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
	#region StatesSettings
	/// <summary>
	/// All four sections are auto-properties without notification and are not created here; each
	/// stays null until assigned, which AddNewStateSocket checks for Answers.
	/// </summary>
	public class EnkmV2StatesSettings : NotifyPropertyChanged
	{
		#region Commands
		public EnkmV2CommandsSettings Commands { get; set; }
		#endregion Commands
		#region Answers
		public EnkmV2AnswersSettings Answers { get; set; }
		#endregion Answers
		#region Messages
		public EnkmV2MessagesSettings Messages { get; set; }
		#endregion Messages
		#region States
		public EnkmV2StatesCommonSettings States { get; set; }
		#endregion States
	}
	#endregion StatesSettings

	#region AnswersSettings
	public class EnkmV2AnswersSettings : NotifyPropertyChanged
	{
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2Answer> ListAnswers { get; set; }

		public EnkmV2AnswersSettings()
		{
			ListAnswers = new System.Collections.ObjectModel.ObservableCollection<EnkmV2Answer>();
		}
	}
	/// <summary>
	/// A named answer, shared by reference with every EnkmV2SocketNextState that selects it, so a
	/// rename shows up in each command's SocketNextStatesDescription the next time it is read.
	/// </summary>
	public class EnkmV2Answer : NotifyPropertyChanged
	{
		#region Name
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
		private string _name;
		#endregion

		public EnkmV2Answer(string name)
		{
			Name = name;
		}
	}
	#endregion AnswersSettings

	#region CommandsSettings
	public class EnkmV2CommandsSettings : NotifyPropertyChanged
	{
		/// <summary>
		/// Parent view model, read by EnkmV2Command.Name's setter to reach Common.GsmAPNString.
		/// </summary>
		public EnkmV2ViewModel viewModel { get; set; }
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2Command> ListCommands { get; set; }

		public EnkmV2CommandsSettings(EnkmV2ViewModel parentEncmV2ViewModel)
		{
			viewModel = parentEncmV2ViewModel;
			ListCommands = new System.Collections.ObjectModel.ObservableCollection<EnkmV2Command>();
		}
	}
	#endregion
	#region Command
	public class EnkmV2Command : NotifyPropertyChanged
	{
		#region Имя команды
		/// <summary>
		/// Shared by RealyName and Name; writing the public field directly raises no notification.
		/// </summary>
		public string _name;
		/// <summary>
		/// Sets the name without the APN sync that Name performs, but still announces Name, since
		/// both read _name.
		/// </summary>
		public string RealyName
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
		public string Name
		{
			// An empty name shows the localized default command text; null is returned as null,
			// since only string.Empty is replaced.
			get { return _name == string.Empty ? Localization.ModemDefaultCommand : _name; }
			set
			{
				_name = value;
				//Необходимо синхронизировать APN со вкладкой GPRS
				if (_name.Length > 10 && _name.Substring(0, 10) == "AT+CGDCONT")
				{
					// Example: AT+CGDCONT=1,"IP","internet" has the last comma part "internet" in
					// quotes, and removing its first and last character gives internet. That last
					// part is used only when it is quoted, and is otherwise left alone. A name of
					// exactly "AT+CGDCONT" is left alone, and setting null throws at _name.Length.
					string[] tmpAPNArray = _name.Split(',');
					// Split cuts at every comma, so for AT+CGDCONT=1,"IP","a,b" the last part is
					// b", which does not start with a quote and is skipped by the check below.
					string tmpAPN = tmpAPNArray[tmpAPNArray.Length - 1];
					if (tmpAPN.Length >= 2 && tmpAPN[0] == '"' && tmpAPN[tmpAPN.Length - 1] == '"'
						&& tmpAPN.Substring(1, tmpAPN.Length - 2) != _parentEncmV2GprsCommands.viewModel.Common.GsmAPNString)
					{
						// Assigned only when it differs, so entering the same command again leaves
						// the GPRS APN untouched.
						_parentEncmV2GprsCommands.viewModel.Common.GsmAPNString = tmpAPN.Substring(1, tmpAPN.Length - 2); ;
					}
				}
				// Raised after the APN push, so Name's change is announced once GsmAPNString
				// already holds the new APN.
				OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Parent list, needed only by the AT+CGDCONT branch of Name's setter; set once in the
		/// constructor.
		/// </summary>
		private EnkmV2CommandsSettings _parentEncmV2GprsCommands { get; set; }
		#endregion Имя команды
		#region CountToReset
		public string CountToResetDescription
		{
			get
			{
				return Localization.CountToResetPropertyDescription;
			}
		}
		public string CountToResetToolTip
		{
			get
			{
				return CountToResetDescription;
			}
		}
		public byte CountToReset
		{
			get
			{

				return _countToReset;
			}
			set
			{
				_countToReset = value;
				OnPropertyChanged("CountToReset");
				OnPropertyChanged("CountToResetString");
				// PropertyDescription embeds this count, so it is announced as well.
				OnPropertyChanged("PropertyDescription");
			}
		}
		public string CountToResetString
		{
			get
			{
				return CountToReset.ToString();
			}
			set
			{
				// The typed text goes to the byte converter with the current count, so the result
				// stays within 0 to 255.
				CountToReset = InputValueValidator.ConvertToByteValid(value, CountToReset);
				OnPropertyChanged("CountToResetString");
			}
		}
		private byte _countToReset;
		#endregion
		#region Timeout
		public string TimeoutDescription
		{
			get
			{
				return Localization.TimeForExecutionWithUnitSec;
			}
		}
		public string TimeoutToolTip
		{
			get
			{
				return TimeoutDescription;
			}
		}
		public ushort Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				_timeout = value;
				OnPropertyChanged("Timeout");
				OnPropertyChanged("TimeoutString");
				// Timeout appears in PropertyDescription, hence the extra notification.
				OnPropertyChanged("PropertyDescription");
			}
		}
		public string TimeoutString
		{
			get
			{
				return Timeout.ToString();
			}
			set
			{
				// Same pattern with a 16-bit converter, so the value stays within 0 to 65535.
				Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
				OnPropertyChanged("TimeoutString");
			}
		}
		private ushort _timeout;
		#endregion
		#region SocketNextStates
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2SocketNextState> SocketNextStates
		{
			get { return _socketNextStates; }
			set
			{
				_socketNextStates = value;
				OnPropertyChanged("SocketNextStates");
			}
		}
		private System.Collections.ObjectModel.ObservableCollection<EnkmV2SocketNextState> _socketNextStates;
		#endregion
		#region Описания
		public string PropertyDescription
		{
			get
			{
				// Both numbers are padded to at least two digits: Timeout 5 and CountToReset 3
				// appear as 05 and 03, and PadLeft never truncates, so 120 stays 120.
				return string.Format("{0} - {1}, {2} - {3}",
				Localization.TimeForExecutionWithUnitSec, Timeout.ToString().PadLeft(2, '0'),
				Localization.NumberOfRepetitions, CountToReset.ToString().PadLeft(2, '0'));
			}
		}

		public string SocketNextStatesDescription
		{
			get
			{
				// Builds [name1,name2] from each entry's answer name, e.g. answers OK and ERROR
				// give [OK,ERROR]. An empty collection returns just [, because the closing bracket
				// is added only after the last item. Each step finds that last item with IndexOf,
				// searching from the start.
				string tmpList = "[";
				foreach (EnkmV2SocketNextState i in SocketNextStates)
				{
					tmpList += i.Answer.Name;
					if (SocketNextStates.IndexOf(i) == SocketNextStates.Count - 1)
					{
						tmpList += "]";
					}
					else
					{
						tmpList += ",";
					}
				}
				return string.Format("{0}", tmpList);
			}
		}

		public string TotalDescription
		{
			get
			{
				// Joins the name in parentheses, the timing text and the answer list, e.g. (ATZ),
				// <timing>, [OK].
				return string.Format("({0}), {1}, {2}", Name, PropertyDescription, SocketNextStatesDescription);
			}
		}
		#endregion
		#region Контекстное меню
		public System.Collections.ObjectModel.ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
		/// <summary>
		/// Bound to the single context-menu item built in the constructor.
		/// </summary>
		public DelegateCommand AddStateSocket { get; set; }
		private void AddNewStateSocket()
		{
			// Does nothing until Answers.ListAnswers has at least one entry. A new
			// condition starts at the first answer with next state 1.
			if (_statesSettings == null || _statesSettings.Answers == null || _statesSettings.Answers.ListAnswers == null || _statesSettings.Answers.ListAnswers.Count == 0)
				return;
			// The new entry keeps a reference to this command, so its own remove action can take
			// it out of SocketNextStates.
			SocketNextStates.Add(new EnkmV2SocketNextState(_statesSettings.Answers.ListAnswers[0], this));
		}
		#endregion
		#region Конструкторы и методы
		/// <summary>
		/// Owner of the answer list; may be null, which AddNewStateSocket tolerates.
		/// </summary>
		EnkmV2StatesSettings _statesSettings;
		public EnkmV2Command(EnkmV2StatesSettings statesSettings, EnkmV2CommandsSettings parentEncmV2GprsCommands)
		{
			_statesSettings = statesSettings;
			_parentEncmV2GprsCommands = parentEncmV2GprsCommands;
			// Goes through the Name setter after the parent is stored; the default text does not
			// start with AT+CGDCONT, so no APN access happens here.
			Name = "New Command";
			// Must exist before AddStateSocket can run, because AddNewStateSocket adds to it
			// without a null check.
			SocketNextStates = new System.Collections.ObjectModel.ObservableCollection<EnkmV2SocketNextState>();
			AddStateSocket = new DelegateCommand((p) => { AddNewStateSocket(); });
			ContextMenuItems = new System.Collections.ObjectModel.ObservableCollection<ContextMenuItem>();
			ContextMenuItems.Add(new ContextMenuItem(Localization.AddNewStateOfTheSocketCondition, AddStateSocket));
		}
		#endregion
	}
	#endregion Command

	#region MessagesList
	public class EnkmV2MessagesSettings : NotifyPropertyChanged
	{
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2Message> ListMessages { get; set; }

		public EnkmV2MessagesSettings()
		{
			ListMessages = new System.Collections.ObjectModel.ObservableCollection<EnkmV2Message>();
		}
	}
	public class EnkmV2Message : NotifyPropertyChanged
	{
		#region Name
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
		private string _name;
		#endregion
		#region NewStatus
		public byte NewStatus
		{
			get { return _newStatus; }
			set
			{
				// Unlike EnkmV2SocketNextState.NewStatus, zero is stored as given here.
				_newStatus = value;
				OnPropertyChanged("NewStatus");
				OnPropertyChanged("NewStatusString");
			}
		}
		private byte _newStatus;

		public string NewStatusString
		{
			get
			{
				return NewStatus.ToString();
			}
			set
			{
				NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
				OnPropertyChanged("NewStatusString");
			}
		}
		#endregion
		#region Timeout
		public ushort Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				_timeout = value;
				OnPropertyChanged("Timeout");
				OnPropertyChanged("TimeoutString");
			}
		}
		public string TimeoutString
		{
			get
			{
				return Timeout.ToString();
			}
			set
			{
				Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
				OnPropertyChanged("TimeoutString");
			}
		}
		private ushort _timeout;
		#endregion
		#region Constructor
		public EnkmV2Message()
		{
			// Defaults are name New message, next status 1 and timeout 0.
			Name = "New message";
			NewStatus = 1;
		}
		#endregion
	}
	#endregion MessagesList

	#region SocketNextState
	/// <summary>
	/// Pairs an answer with a delay and a state number; each instance belongs to the
	/// SocketNextStates of the command passed to its constructor.
	/// </summary>
	public class EnkmV2SocketNextState : NotifyPropertyChanged
	{
		#region Answer
		public string AnswerDescription
		{
			get
			{
				return Localization.Answer;
			}
		}
		public string AnswerToolTip
		{
			get
			{
				return AnswerDescription;
			}
		}
		public EnkmV2Answer Answer
		{
			get { return _answer; }
			set
			{
				_answer = value;
				OnPropertyChanged("Answer");
			}
		}
		private EnkmV2Answer _answer;
		#endregion Answer
		#region TimeToNextCommand
		public string TimeToNextCommandDescription
		{
			get
			{
				return Localization.TimeNextCommandPropertyDescription;
			}
		}
		public string TimeToNextCommandToolTip
		{
			get
			{
				return TimeToNextCommandDescription;
			}
		}
		public ushort TimeToNextCommand
		{
			get { return _timeToNextCommand; }
			set
			{
				_timeToNextCommand = value;
				OnPropertyChanged("TimeToNextCommand");
				OnPropertyChanged("TimeToNextCommandString");
				// Description embeds this value, so it is announced along with the string twin.
				OnPropertyChanged("Description");
			}
		}
		public string TimeToNextCommandString
		{
			get
			{
				return TimeToNextCommand.ToString();
			}
			set
			{
				TimeToNextCommand = InputValueValidator.ConvertToUint16Valid(value, TimeToNextCommand);
				OnPropertyChanged("TimeToNextCommandString");
			}
		}
		private ushort _timeToNextCommand;
		#endregion TimeToNextCommand
		#region NewStatus
		public string NewStatusDescription
		{
			get
			{
				return Localization.NewStateGprs;
			}
		}
		public string NewStatusToolTip
		{
			get
			{
				return NewStatusDescription;
			}
		}
		public byte NewStatus
		{
			get { return _newStatus; }
			set
			{
				// Zero is raised to 1, so the stored state is always 1 to 255; typing 0 into
				// NewStatusString also ends up as 1.
				_newStatus = value < 1 ? (byte) 1 : value;
				OnPropertyChanged("NewStatus");
				OnPropertyChanged("NewStatusString");
				OnPropertyChanged("Description");
			}
		}
		public string NewStatusString
		{
			get
			{
				return NewStatus.ToString();
			}
			set
			{
				NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
				OnPropertyChanged("NewStatusString");
			}
		}
		private byte _newStatus;
		#endregion NewStatus
		#region Контекстное меню
		public System.Collections.ObjectModel.ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
		#endregion
		#region Редатирвоание
		private bool _isEditing;
		public bool IsEditing
		{
			get { return _isEditing; }
			set
			{
				_isEditing = value;
				OnPropertyChanged("IsEditing");
			}
		}
		#endregion
		#region Description
		public string Description
		{
			get
			{
				// Both numbers are padded to two digits and passed to the localized format text as
				// its first and second arguments.
				return string.Format(Localization.SocketNextStatePropertyFullDescription, TimeToNextCommand.ToString().PadLeft(2, '0'), NewStatus.ToString().PadLeft(2, '0'));
			}
		}
		#endregion Description
		#region Констркуторы и методы
		public DelegateCommand RemoveStateSocket { get; set; }
		private void RemoveCurrentStateSocket()
		{
			// Leaves edit mode first, then removes this entry by reference from the command it was
			// created for, so only this instance goes.
			IsEditing = false;
			_command.SocketNextStates.Remove(this);
		}
		public DelegateCommand EditAnswer { get; set; }
		private void EditCurrentAnswer()
		{
			// Each invocation of EditAnswer flips the answer editor on or off.
			IsEditing = !IsEditing;
		}
		private EnkmV2Command _command { get; set; }
		public EnkmV2SocketNextState(EnkmV2Answer answer, EnkmV2Command command)
		{
			_command = command;
			Answer = answer;
			NewStatus = 1;
			RemoveStateSocket = new DelegateCommand((p) => { RemoveCurrentStateSocket(); });
			EditAnswer = new DelegateCommand((p) => { EditCurrentAnswer(); });
			ContextMenuItems = new System.Collections.ObjectModel.ObservableCollection<ContextMenuItem>();
			ContextMenuItems.Add(new ContextMenuItem(Localization.DeleteTheConditionOfANewStateOfTheSocket, RemoveStateSocket));
		}
		/// <summary>
		/// Replaces the selected answer and leaves edit mode, without touching the command's
		/// collection.
		/// </summary>
		public void RemoveAnswer(EnkmV2Answer newAnswer)
		{
			Answer = newAnswer;
			IsEditing = false;
		}
		#endregion
	}
	#endregion SocketNextState

	#region State
	public class EnkmV2State : NotifyPropertyChanged
	{
		#region Опорный список команд
		EnkmV2StatesSettings _states;
		public EnkmV2StatesSettings States
		{
			get { return _states; }
		}
		#endregion
		#region Индекс
		/// <summary>
		/// Plain auto-property: changing Index raises no notification, so a binding to IndexString
		/// is not refreshed by it.
		/// </summary>
		public int Index { get; set; }
		public string IndexString
		{
			get
			{
				// Zero-padded and followed by a colon, e.g. Index 7 gives "07: ".
				return string.Format("{0}: ", Index.ToString().PadLeft(2, '0'));
			}
		}
		#endregion
		#region Команда
		public EnkmV2Command Command
		{
			get { return _command; }
			set
			{
				_command = value;
				OnPropertyChanged("Command");
			}
		}
		private EnkmV2Command _command;
		#endregion
		#region Редактирование команды
		private bool _isEditing;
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
		#endregion
		#region Контструктор и методы
		public EnkmV2State(EnkmV2StatesSettings states)
		{
			_states = states;
			EditCommand = new DelegateCommand((p) => { EditCurrentCommand(); });
		}
		/// <summary>
		/// Clears this slot's command reference and closes the editor; the command itself stays in
		/// Commands.ListCommands.
		/// </summary>
		public void RemoveCommand()
		{
			Command = null;
			IsEditing = false;
		}
		#endregion
	}
	#endregion State

	#region CommonSettings
	/// <summary>
	/// Settings shared by the whole state machine: four state numbers, a timeout and the numbered
	/// slots in ListStates. Each numeric value has a string twin that passes the text to
	/// InputValueValidator with the current value.
	/// </summary>
	public class EnkmV2StatesCommonSettings : NotifyPropertyChanged
	{
		#region PPPState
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
		private byte _PPPState;

		public string PPPStateString
		{
			get
			{
				return PPPState.ToString();
			}
			set
			{
				PPPState = InputValueValidator.ConvertToByteValid(value, PPPState);
				OnPropertyChanged("PPPStateString");
			}
		}
		#endregion
		#region RINGState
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
		private byte _RINGState;
		public string RINGStateString
		{
			get
			{
				return RINGState.ToString();
			}
			set
			{
				RINGState = InputValueValidator.ConvertToByteValid(value, RINGState);
				OnPropertyChanged("RINGStateString");
			}
		}
		#endregion
		#region CloseSocketState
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
		private byte _CloseSocketState;
		public string CloseSocketStateString
		{
			get
			{
				return CloseSocketState.ToString();
			}
			set
			{
				CloseSocketState = InputValueValidator.ConvertToByteValid(value, CloseSocketState);
				OnPropertyChanged("CloseSocketStateString");
			}
		}
		#endregion
		#region WaitRingStates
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
		private byte _WaitRingState;
		public string WaitRingStateString
		{
			get
			{
				return WaitRingState.ToString();
			}
			set
			{
				WaitRingState = InputValueValidator.ConvertToByteValid(value, WaitRingState);
				OnPropertyChanged("WaitRingStateString");
			}
		}
		#endregion
		#region Timeout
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
		private ushort _Timeout;
		public string TimeoutString
		{
			get
			{
				return Timeout.ToString();
			}
			set
			{
				Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
				OnPropertyChanged("TimeoutString");
			}
		}
		#endregion
		#region ListStates
		/// <summary>
		/// Adding slots is announced by the collection, but replacing the collection is not.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2State> ListStates { get; set; }
		#endregion
		#region ОНструктор
		public EnkmV2StatesCommonSettings()
		{
			ListStates = new System.Collections.ObjectModel.ObservableCollection<EnkmV2State>();
		}
		#endregion
	}
	#endregion
}
