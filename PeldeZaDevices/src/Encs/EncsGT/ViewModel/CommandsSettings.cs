/*
 * Edits the command, answer and message lists and keeps dependent settings consistent when items
 * are removed. Each list has an Add command and a Remove command, built in the constructor and
 * exposed as context-menu items. Removing a command or answer first redirects every reference to
 * it (state slots, socket next-states, the reset command, the no-carrier answer), then takes the
 * item out of its collection. The Update methods are called from CommonSettings setters. They
 * overwrite whole command strings using the current APN, credentials, auth type and auto/manual
 * flag. statesSettings must be assigned before a command or answer is removed, because both
 * removal methods read it without a null check.
 */
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System.Linq;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class CommandsSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for statesSettings; it starts null, is assigned from outside, and is read
        /// by both removal methods.
        /// </summary>
        StatesSettings _statesSettings;
        EncsGTViewModel _viewModel { get; set; }

        /// <summary>
        /// Commands, Answers and Messages start empty; command and answer removal needs at least
        /// two entries, while messages can be emptied.
        /// </summary>
        public ObservableCollection<CommandSettings> Commands { get; set; }
        /// <summary>
        /// One-item list holding an answer with an empty name; it is not part of Answers, so the
        /// add and remove commands never change it.
        /// </summary>
        public ObservableCollection<AnswerSettings> EmptyAnswers { get; set; }
        public ObservableCollection<AnswerSettings> Answers { get; set; }
        public ObservableCollection<MessageSettings> Messages { get; set; }
        public StatesSettings statesSettings 
        { 
            get { return _statesSettings; }
            set { _statesSettings = value; OnPropertyChanged("statesSettings"); }
        }

        public ObservableCollection<ContextMenuItem> CommandsContextMenuItems { get; set; }
        public DelegateCommand AddCommand { get; set; }
        /// <summary>
        /// New commands get the shared view model and are appended at the end, so existing indices
        /// don't shift.
        /// </summary>
        void AddNewCommand()
        {
            Commands.Add(new CommandSettings(_viewModel));
        }
        public DelegateCommand RemoveCommand { get; set; }
        /// <summary>
        /// Can-execute predicate: the last remaining command can't be removed, which guarantees
        /// RemoveCurrentCommand a replacement at index 0 or 1.
        /// </summary>
        bool CanRemoveCurrentCommand()
        {
            return Commands.Count > 1;
        }
        void RemoveCurrentCommand()
        {
            // The target comes from the command's sender and is cast; a null sender casts without
            // error and IndexOf then returns -1, while an object of another type throws.
            CommandSettings commandToRemove = (CommandSettings)RemoveCommand.sender;
            int index = Commands.IndexOf(commandToRemove);

            // An item not in the list, or already removed, changes nothing.
            if (index < 0)
                return;

            // The replacement is the first item, or the second when the first is being removed.
            // For [A, B, C], removing A picks B and removing C picks A.
            CommandSettings newCommand = Commands[0];
            if (index == 0)
                newCommand = Commands[1];

            // Every state slot pointing at the removed command is cleared (Command set to null,
            // editing closed) rather than given the replacement.
            statesSettings.states.Where(x => x.Command == commandToRemove)
                                 .ForEach( x => { x.RemoveCommand(); });

            // The reset command, unlike state slots, is redirected to the replacement so it never
            // points at a removed item.
            if (_viewModel.modemSettings.ResetCommand == commandToRemove)
                _viewModel.modemSettings.ResetCommand = newCommand;

            // The item is removed only after references are redirected, so the replacement chosen
            // above is still a member of the list while they are reassigned.
            Commands.RemoveAt(index);

            // Recomputes SxratVisibilityBoolean from the remaining commands: it is true when any
            // upper-cased name contains one of the three network-mode markers. Removing the only
            // "at+cnmp=2" command, when no other name has a marker, sets it to false.
            _viewModel.commonSettings.SxratVisibilityBoolean = Commands.Count(x => x.Name.ToUpper().Contains("AT^SXRAT")
                                                                || x.Name.ToUpper().Contains("AT+CNMP")
                                                                || x.Name.ToUpper().Contains("AT+QCFG")) > 0;
        }

        public ObservableCollection<ContextMenuItem> AnswersContextMenuItems { get; set; }
        public DelegateCommand AddAnswer { get; set; }
        void AddNewAnswer()
        {
            // Each new answer is appended with the fixed name "New answer"; duplicate names are
            // allowed.
            Answers.Add(new AnswerSettings("New answer"));
        }
        public DelegateCommand RemoveAnswer { get; set; }
        bool CanRemoveCurrentAnswer()
        {
            // Same rule as for commands: at least one answer always remains.
            return Answers.Count > 1;
        }
        void RemoveCurrentAnswer()
        {
            AnswerSettings answerToRemove = (AnswerSettings)RemoveAnswer.sender;
            int index = Answers.IndexOf(answerToRemove);

            if (index < 0)
                return;

            // The replacement is chosen as for commands: the first answer, or the second when
            // index is 0.
            AnswerSettings newAnswer = Answers[0];
            if (index == 0)
                newAnswer = Answers[1];

            // Only states holding a command are visited. In each, every socket next-state keyed on
            // the removed answer switches to the replacement answer and leaves edit mode, so the
            // transition itself survives.
            statesSettings.states.Where(x => x.Command != null)
                                 .ForEach(x => { x.Command.SocketNextStates.Where(s => s.Answer == answerToRemove)
                                                                           .ForEach(s => { s.RemoveAnswer(newAnswer); });
                });

            //если это какая то настройка то заменить на другой ответ
            if (_viewModel.modemSettings.NoCarrierAnswer == answerToRemove)
                _viewModel.modemSettings.NoCarrierAnswer = newAnswer;

            Answers.RemoveAt(index);
        }

        public ObservableCollection<ContextMenuItem> MessagesContextMenuItems { get; set; }
        public DelegateCommand AddMessage { get; set; }
        void AddNewMessage()
        {
            // Passes itself as parent; the new message starts named "New message" with NewStatus
            // 1.
            Messages.Add(new MessageSettings(this));
            // Count may have gone from 0 to 1, so the Remove command's availability is queried
            // again.
            RemoveMessage.RaiseCanExecuteChanged();
        }
        public DelegateCommand RemoveMessage { get; set; }
        bool CanRemoveCurrentMessage()
        {
            // Unlike commands and answers, messages may be removed down to an empty list.
            return Messages.Count > 0;
        }
        void RemoveCurrentMessage()
        {
            // Same lookup as the other removals; nothing else here refers to messages, so the item
            // is simply removed.
            MessageSettings messageToRemove = (MessageSettings)RemoveMessage.sender;
            int index = Messages.IndexOf(messageToRemove);

            if (index < 0)
                return;

            Messages.RemoveAt(index);
        }

        /// <summary>
        /// Creates the three collections, then gives each one an Add command that is always
        /// executable and a Remove command gated by its Can predicate. Each pair is exposed as
        /// localized Add and Remove context-menu items.
        /// </summary>
        public CommandsSettings(EncsGTViewModel viewModel)
        {
            _viewModel = viewModel;
            Commands = new ObservableCollection<CommandSettings>();
            Answers = new ObservableCollection<AnswerSettings>();
            Messages = new ObservableCollection<MessageSettings>();

            EmptyAnswers = new ObservableCollection<AnswerSettings>();
            // The single empty-named answer is created once, here.
            EmptyAnswers.Add(new AnswerSettings(""));

            AddCommand = new DelegateCommand(a =>
            {
                AddNewCommand();
            });
            RemoveCommand = new DelegateCommand
            (
                a =>
                {
                    RemoveCurrentCommand();
                },
                p => CanRemoveCurrentCommand()
            );

            CommandsContextMenuItems = new ObservableCollection<ContextMenuItem>();
            CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddCommand));
            CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveCommand));

            AddAnswer = new DelegateCommand(a =>
            {
                AddNewAnswer();
            });
            RemoveAnswer = new DelegateCommand
            (
                a =>
                {
                    RemoveCurrentAnswer();
                },
                p => CanRemoveCurrentAnswer()
            );

            AnswersContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAnswer));
            AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAnswer));

            AddMessage = new DelegateCommand(a =>
            {
                AddNewMessage();
            });
            RemoveMessage = new DelegateCommand
            (
                a =>
                {
                    RemoveCurrentMessage();
                },
                p => CanRemoveCurrentMessage()
            );

            MessagesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddMessage));
            MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveMessage));
        }

        /// <summary>
        /// Overwrites every command whose name mentions one of three authorization markers with a
        /// full command built from commonSettings. The whole name is replaced, so any other
        /// arguments typed into it are lost; a name is written only when it differs.
        /// </summary>
        public void UpdateCommandAuthorization()
        {
            foreach (CommandSettings commandsetting in Commands)
            {
                if (commandsetting.Name.Contains("SGAUTH"))
                {
                    // AuthType 1, user "u" and password "p" give AT^SGAUTH=1,1,"u","p".
                    string SGAUTHcommand = string.Format("AT^SGAUTH=1,{0},\"{1}\",\"{2}\"", _viewModel.commonSettings.AuthType, _viewModel.commonSettings.UserNameString, _viewModel.commonSettings.PasswordString);

                    if (commandsetting.Name.Contains("SGAUTH") && commandsetting.Name != SGAUTHcommand)
                        commandsetting.Name = SGAUTHcommand;
                }

                if (commandsetting.Name.Contains("QICSGP"))
                {
                    // Built the same way in UpdateGSMAPNString: APN "apn", user "u", password "p"
                    // and AuthType 2 yield AT+QICSGP=1,1,"apn","u","p",2.
                    string QICSGPcommand = string.Format("AT+QICSGP=1,1,\"{0}\",\"{1}\",\"{2}\",{3}", _viewModel.commonSettings.GsmAPNString, _viewModel.commonSettings.UserNameString, _viewModel.commonSettings.PasswordString, _viewModel.commonSettings.AuthType);

                    if (commandsetting.Name != QICSGPcommand)
                        commandsetting.Name = QICSGPcommand;
                }

                if (commandsetting.Name.Contains("CGAUTH"))
                {
                    string CGAUTHcommand = string.Empty;

                    // AuthType 0 drops the credentials entirely; any other value puts the password
                    // before the user name, so AuthType 1 gives AT+CGAUTH=1,1,"p","u".
                    if (_viewModel.commonSettings.AuthType == 0)
                        CGAUTHcommand = "AT+CGAUTH=1,0";
                    else
                        CGAUTHcommand = string.Format("AT+CGAUTH=1,{0},\"{1}\",\"{2}\"", _viewModel.commonSettings.AuthType, _viewModel.commonSettings.PasswordString, _viewModel.commonSettings.UserNameString);

                    if (commandsetting.Name.Contains("CGAUTH") && commandsetting.Name != CGAUTHcommand)
                        commandsetting.Name = CGAUTHcommand;
                }


            }
        }

        /// <summary>
        /// Sets the network-mode commands from commonSettings.isAuto, replacing each matching name
        /// with its auto or manual variant. It walks the Commands of _viewModel.commandsSettings
        /// and is called from the isAuto setter.
        /// </summary>
        public void UpdateCommandTypeGSM()
        {
                foreach (CommandSettings cmd in _viewModel.commandsSettings.Commands)
                {
                    if (cmd.Name.Contains("AT^SXRAT"))
                    {
                        string sxrat = "AT^SXRAT";
                        // Manual mode gives AT^SXRAT=0,0 and automatic mode AT^SXRAT=1,0. The
                        // prefix test leaves alone a name that contains the marker anywhere other
                        // than at the start.
                        if (!_viewModel.commonSettings.isAuto)
                        {
                            sxrat += "=0,0";
                            if (cmd.Name.Substring(0, 8) == "AT^SXRAT" && cmd.Name != sxrat)
                                cmd.Name = sxrat;
                        }
                        else if (_viewModel.commonSettings.isAuto)
                        {
                            sxrat += "=1,0";
                            if (cmd.Name.Substring(0, 8) == "AT^SXRAT" && cmd.Name != sxrat)
                                cmd.Name = sxrat;
                        }
                    }
                    if (cmd.Name.Contains("AT+QCFG"))
                    {
                        // Manual mode ends in 1 and automatic in 0, e.g. AT+QCFG="nwscanmode",0
                        // when isAuto is true. Any name containing AT+QCFG is overwritten,
                        // whatever setting it addressed.
                        string qcfg = "AT+QCFG=\"nwscanmode\",";
                        if (!_viewModel.commonSettings.isAuto)
                        {
                            qcfg += "1";
                            if (cmd.Name.Contains("AT+QCFG") && cmd.Name != qcfg)
                                cmd.Name = qcfg;
                        }
                        else if (_viewModel.commonSettings.isAuto)
                        {
                            qcfg += "0";
                            if (cmd.Name.Contains("AT+QCFG") && cmd.Name != qcfg)
                                cmd.Name = qcfg;
                        }
                    }
                    if (cmd.Name.Contains("AT+CNMP"))
                    {
                        // Manual mode yields AT+CNMP=13, automatic AT+CNMP=2; any name containing
                        // the marker is replaced whole.
                        string cnmp = "AT+CNMP=";
                        if (!_viewModel.commonSettings.isAuto)
                        {
                            cnmp += "13";
                            if (cmd.Name.Contains("AT+CNMP") && cmd.Name != cnmp)
                                cmd.Name = cnmp;
                        }
                        else if (_viewModel.commonSettings.isAuto)
                        {
                            cnmp += "2";
                            if (cmd.Name.Contains("AT+CNMP") && cmd.Name != cnmp)
                                cmd.Name = cnmp;
                        }
                    }
                }

        }





        /// <summary>
        /// Called when the APN changes; it rebuilds the CGDCONT command and the QICSGP command,
        /// which also carries the credentials and auth type.
        /// </summary>
        public void UpdateGSMAPNString()
        {
            foreach (CommandSettings cmd in _viewModel.commandsSettings.Commands)
            {
                if (cmd.Name.Contains("AT+CGDCONT"))
                {
                    // APN "internet" gives AT+CGDCONT=1,"IP","internet"; only names starting with
                    // AT+CGDCONT are rewritten.
                    string cgcdont = "AT+CGDCONT=1,\"IP\",\"" + _viewModel.commonSettings.GsmAPNString + "\"";
                    if (cmd.Name.Substring(0, 10) == "AT+CGDCONT" && cmd.Name != cgcdont)
                            cmd.Name = cgcdont;
                }
                if (cmd.Name.Contains("QICSGP"))
                {
                    string QICSGPcommand = string.Format("AT+QICSGP=1,1,\"{0}\",\"{1}\",\"{2}\",{3}", _viewModel.commonSettings.GsmAPNString, _viewModel.commonSettings.UserNameString, _viewModel.commonSettings.PasswordString, _viewModel.commonSettings.AuthType);

                    if (cmd.Name != QICSGPcommand)
                        cmd.Name = QICSGPcommand;
                }
            }
        }

    }
}
