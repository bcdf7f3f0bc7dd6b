/*
 * Owns the editable lists of modem commands, answers and messages plus the state table, and
 * exposes add and remove operations as DelegateCommands wrapped in context-menu items. Before a
 * command or answer is removed, everything that refers to it is redirected. States lose the
 * command; next-state rules, the modem's reset command and its NoCarrierAnswer switch to a
 * replacement. The replacement is taken from index 0, or from index 1 when the first item is the
 * one removed. The update methods run opposite to GprsCommand.Name parsing and rebuild the text of
 * matching commands from _gprs.common after those settings change.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsCommands : NotifyPropertyChanged
{
    private Gprs _gprs { get; set; }

    public ObservableCollection<GprsCommand> Commands { get; set; }
    
    public ObservableCollection<GprsAnswer> EmptyAnswers { get; set; }

    public ObservableCollection<GprsAnswer> Answers { get; set; }

    public ObservableCollection<GprsMessage> Messages { get; set; }

    private GprsStates _states;

    public GprsStates States
    {
        get => _states;
        set
        {
            _states = value;
            OnPropertyChanged("States");
        }
    }

    public ObservableCollection<ContextMenuItem> CommandsContextMenuItems { get; set; }

    public DelegateCommand AddCommand { get; set; }

    private void AddNewCommand()
    {
        Commands.Add(new GprsCommand(_gprs));
    }

    public DelegateCommand RemoveCommand { get; set; }

    /// <summary>
    /// Removal is enabled only while more than one command exists, which lets RemoveCurrentCommand
    /// take a replacement at index 0 or 1.
    /// </summary>
    private bool CanRemoveCurrentCommand()
    {
        return Commands.Count > 1;
    }

    private void RemoveCurrentCommand()
    {
        // The item to remove is read from RemoveCommand.sender and must be a GprsCommand or the
        // cast throws. An item that is not in the list is ignored by the index check.
        GprsCommand command = (GprsCommand)RemoveCommand.sender;
        int num = Commands.IndexOf(command);
        if (num >= 0)
        {
            // The replacement is the first command, or the second when the first is removed:
            // removing index 0 of [A, B, C] gives B, and removing index 2 gives A.
            GprsCommand gprsCommand = Commands[0];
            if (num == 0)
            {
                gprsCommand = Commands[1];
            }
            // States that point at the removed command are cleared rather than redirected, while
            // the modem's reset command below is redirected. Both happen before RemoveAt.
            States.states.Where((GprsState x) => x.Command == command).ForEach(delegate (GprsState x)
            {
                x.RemoveCommand();
            });
            if (_gprs.modem.ResetCommand == command)
            {
                _gprs.modem.ResetCommand = gprsCommand;
            }
            Commands.RemoveAt(num);
        }
    }

    public ObservableCollection<ContextMenuItem> AnswersContextMenuItems { get; set; }

    public DelegateCommand AddAnswer { get; set; }

    private void AddNewAnswer()
    {
        Answers.Add(new GprsAnswer("New answer"));
    }

    public DelegateCommand RemoveAnswer { get; set; }

    private bool CanRemoveCurrentAnswer()
    {
        // The same rule as for commands applies: a second answer must exist so that a replacement
        // is available.
        return Answers.Count > 1;
    }

    private void RemoveCurrentAnswer()
    {
        GprsAnswer answer = (GprsAnswer)RemoveAnswer.sender;
        int num = Answers.IndexOf(answer);
        if (num >= 0)
        {
            GprsAnswer newAnswer = Answers[0];
            if (num == 0)
            {
                newAnswer = Answers[1];
            }
            // Next-state rules that used the removed answer are switched to the replacement
            // instead of being deleted, in every command, whether or not a state uses it.
            Commands.ForEach(delegate (GprsCommand x)
            {
                x.SocketNextStates.Where((GprsSocketNextState s) => s.Answer == answer).ForEach(delegate (GprsSocketNextState s)
                {
                    s.RemoveAnswer(newAnswer);
                });
            });
            // The modem's NoCarrierAnswer is repointed the same way before the answer leaves the
            // list.
            if (_gprs.modem.NoCarrierAnswer == answer)
            {
                _gprs.modem.NoCarrierAnswer = newAnswer;
            }
            Answers.RemoveAt(num);
        }
    }

    public ObservableCollection<ContextMenuItem> MessagesContextMenuItems { get; set; }

    public DelegateCommand AddMessage { get; set; }

    private void AddNewMessage()
    {
        Messages.Add(new GprsMessage(this));
        // Whether removal is possible depends on Messages.Count, so it is re-evaluated after each
        // add.
        RemoveMessage.RaiseCanExecuteChanged();
    }

    public DelegateCommand RemoveMessage { get; set; }

    private bool CanRemoveCurrentMessage()
    {
        // Unlike commands and answers, messages can be removed down to an empty list.
        return Messages.Count > 0;
    }

    private void RemoveCurrentMessage()
    {
        GprsMessage message = (GprsMessage)RemoveMessage.sender;
        int num = Messages.IndexOf(message);
        if (num >= 0)
        {
            // Unlike commands and answers, removing a message redirects nothing.
            Messages.RemoveAt(num);
        }
    }

    public GprsCommands(Gprs gprs)
    {
        _gprs = gprs;
        Commands = new ObservableCollection<GprsCommand>();
        Answers = new ObservableCollection<GprsAnswer>();
        Messages = new ObservableCollection<GprsMessage>();

        EmptyAnswers = new ObservableCollection<GprsAnswer>();
        EmptyAnswers.Add(new GprsAnswer(""));

        AddCommand = new DelegateCommand(delegate
        {
            AddNewCommand();
        });
        // The second delegate is the can-execute test; its parameter is ignored and only the list
        // count matters.
        RemoveCommand = new DelegateCommand(delegate
        {
            RemoveCurrentCommand();
        }, (object p) => CanRemoveCurrentCommand());
        CommandsContextMenuItems = new ObservableCollection<ContextMenuItem>();
        CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddCommand));
        CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveCommand));

        AddAnswer = new DelegateCommand(delegate
        {
            AddNewAnswer();
        });
        RemoveAnswer = new DelegateCommand(delegate
        {
            RemoveCurrentAnswer();
        }, (object p) => CanRemoveCurrentAnswer());
        AnswersContextMenuItems = new ObservableCollection<ContextMenuItem>();
        AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAnswer));
        AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAnswer));

        AddMessage = new DelegateCommand(delegate
        {
            AddNewMessage();
        });
        RemoveMessage = new DelegateCommand(delegate
        {
            RemoveCurrentMessage();
        }, (object p) => CanRemoveCurrentMessage());
        MessagesContextMenuItems = new ObservableCollection<ContextMenuItem>();
        MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddMessage));
        MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveMessage));
    }

    public void UpdateCommandAuthorization()
    {
        // The three checks are independent ifs on the current Name, so a command rewritten by one
        // check is tested again by the next.
        foreach (GprsCommand command in Commands)
        {
            if (command.Name.Contains("SGAUTH"))
            {
                // Matching commands are rewritten from the current common settings; for example,
                // AuthType 1, user u and password p give AT^SGAUTH=1,1,"u","p".
                string cmdSgauth = string.Format("AT^SGAUTH=1,{0},\"{1}\",\"{2}\"", _gprs.common.AuthType, _gprs.common.UserNameString, _gprs.common.PasswordString);
                // The name is assigned only on a difference, because the Name setter raises
                // notifications and reparses on every assignment.
                if (command.Name.Contains("SGAUTH") && command.Name != cmdSgauth)
                {
                    command.Name = cmdSgauth;
                }
            }

            if (command.Name.Contains("QICSGP"))
            {
                string cmdQicsgpName = string.Format("AT+QICSGP=1,1,\"{0}\",\"{1}\",\"{2}\",{3}",
                    _gprs.common.GsmAPNString,
                    _gprs.common.UserNameString,
                    _gprs.common.PasswordString,
                    _gprs.common.AuthType);

                if (command.Name != cmdQicsgpName)
                {
                    command.Name = cmdQicsgpName;
                }
            }

            if (command.Name.Contains("CGAUTH"))
            {
                string formatTag = string.Empty;
                // AuthType 0 drops the credentials and gives AT+CGAUTH=1,0. Otherwise the password
                // comes before the user name, the order the CGAUTH parser in GprsCommand reads
                // back.
                formatTag = (_gprs.common.AuthType == 0) ? "AT+CGAUTH=1,0" : string.Format("AT+CGAUTH=1,{0},\"{1}\",\"{2}\"", _gprs.common.AuthType, _gprs.common.PasswordString, _gprs.common.UserNameString);

                if (command.Name.Contains("CGAUTH") && command.Name != formatTag)
                {
                    command.Name = formatTag;
                }
            }
        }
    }

    public void UpdateCommandTypeGSM()
    {
        // The list is reached through _gprs.commands rather than through the Commands property.
        ObservableCollection<GprsCommand> commands = _gprs.commands.Commands;
        foreach (GprsCommand command in commands)
        {
            if (command.Name.Contains("AT^SXRAT"))
            {
                var tagCMD = "AT^SXRAT";
                if (!_gprs.common.isAuto)
                {
                    tagCMD += "=0,0";
                    // Only names that start with AT^SXRAT are rewritten; a tag later in the text
                    // passes Contains but fails here. isAuto true gives AT^SXRAT=1,0, and false
                    // gives AT^SXRAT=0,0.
                    if (command.Name.Substring(0, 8) == "AT^SXRAT" && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
                else if (_gprs.common.isAuto == true)
                {
                    tagCMD += "=1,0";
                    if (command.Name.Substring(0, 8) == "AT^SXRAT" && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
            }
            if (command.Name.Contains("AT+QCFG"))
            {
                var tagCMD = "AT+QCFG=\"nwscanmode\",";
                if (!_gprs.common.isAuto)
                {
                    // For AT+QCFG, auto gives nwscanmode 0 and manual gives 1. Unlike AT^SXRAT,
                    // this tag may appear anywhere in the name.
                    tagCMD += "1";
                    if (command.Name.Contains("AT+QCFG") && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
                else if (_gprs.common.isAuto == true)
                {
                    tagCMD += "0";
                    if (command.Name.Contains("AT+QCFG") && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
            }
            if (command.Name.Contains("AT+CNMP"))
            {
                // AT+CNMP becomes =2 when auto and =13 otherwise, and the tag is matched anywhere
                // in the name.
                var tagCMD = "AT+CNMP=";
                if (!_gprs.common.isAuto)
                {
                    tagCMD += "13";
                    if (command.Name.Contains("AT+CNMP") && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
                else if (_gprs.common.isAuto == true)
                {
                    tagCMD += "2";
                    if (command.Name.Contains("AT+CNMP") && command.Name != tagCMD)
                    {
                        command.Name = tagCMD;
                    }
                }
            }
        }
    }

    public void UpdateGSMAPNString()
    {
        ObservableCollection<GprsCommand> commands = _gprs.commands.Commands;
        foreach (GprsCommand command in commands)
        {
            if (command.Name.Contains("AT+CGDCONT"))
            {
                // An APN of apn gives AT+CGDCONT=1,"IP","apn". Only names starting with the tag
                // are rewritten, and the Contains test ensures Substring has ten characters to
                // read.
                var tagCMD = "AT+CGDCONT=1,\"IP\",\"" + _gprs.common.GsmAPNString + "\"";
                if (command.Name.Substring(0, 10) == "AT+CGDCONT" && command.Name != tagCMD)
                {
                    command.Name = tagCMD;
                }
            }

            // QICSGP also carries the APN, so it is rebuilt here in the same format as in
            // UpdateCommandAuthorization.
            if (command.Name.Contains("QICSGP"))
            {
                string cmdQicsgpName = string.Format("AT+QICSGP=1,1,\"{0}\",\"{1}\",\"{2}\",{3}",
                    _gprs.common.GsmAPNString,
                    _gprs.common.UserNameString,
                    _gprs.common.PasswordString,
                    _gprs.common.AuthType);

                if (command.Name != cmdQicsgpName)
                {
                    command.Name = cmdQicsgpName;
                }
            }
        }
    }
}
