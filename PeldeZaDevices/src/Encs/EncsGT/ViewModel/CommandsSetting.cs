/*
 * Defines the view-model items for modem command settings: named answers, a list of answers, and a
 * command whose name is also parsed. Setting a command's Name checks it against known command
 * prefixes. It copies the APN, login, password, auth type or auto mode that the command carries
 * into the view model's commonSettings, so editing a command updates those shared settings. Each
 * command keeps its own list of socket next states, which are added through a context menu entry
 * that takes the first answer from the view model's commandsSettings.Answers. Derived text
 * properties build a one-line summary from the name, timeout, repeat count and the answers of
 * those states.
 */
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel{
    /// <summary>
    /// A single named answer that notifies bindings whenever its Name is assigned.
    /// </summary>
    public class AnswerSettings : NotifyPropertyChanged
    {
        #region Properties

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
        #endregion
        public AnswerSettings(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Keeps the answers in an observable collection so that adds and removes reach bound controls;
    /// the list starts empty.
    /// </summary>
    public class AnswersSettings : NotifyPropertyChanged
    {
        public ObservableCollection<AnswerSettings> Answers { get; set; }
        #region Methods
        public AnswersSettings()
        {
            Answers = new ObservableCollection<AnswerSettings>();
        }
        #endregion
    }

    /// <summary>
    /// One modem command with its timeout, repeat count and socket next states; it needs the owning
    /// view model, because its Name setter writes into that model's commonSettings.
    /// </summary>
    public class CommandSettings : NotifyPropertyChanged
    {
        private EncsGTViewModel _viewModel { get; set; }

        #region Properties
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;

                // Only names longer than 10 characters are parsed, and the first prefix that
                // matches wins; shorter names are stored and announced unchanged.
                if (_name.Length > 10)
                {
                    if (_name.StartsWith("AT+CGDCONT"))
                    {
                        string[] split = _name.Split(',');
                        // A name without a comma has a single field and leaves the APN untouched.
                        if (split.Length > 1)
                        {
                            string newValue = split[split.Length - 1];

                            // The last comma field is taken as the APN when it is quoted, and
                            // its quotes are dropped. For example, "\"internet\"" becomes
                            // internet. Any other last field is left alone.
                            if (newValue.Length >= 2 && newValue[0] == '"' && newValue[newValue.Length - 1] == '"'
                                && newValue.Substring(1, newValue.Length - 2) != _viewModel.commonSettings.GsmAPNString)
                            {
                                _viewModel.commonSettings.GsmAPNString = newValue.Substring(1, newValue.Length - 2);
                            }
                        }
                    }

                    else if (_name.StartsWith("ATE0&S1&D1"))
                    {
                        // The stored name is replaced with this fixed string before the
                        // notifications below, so bound controls show the replacement rather than
                        // the typed text.
                        _name = "ATE0V1&S1&D1&C1";
                    }

                    else if (_name.StartsWith("AT^SXRAT"))
                    {
                        string[] split = _name.Split(',');
                        // Only a name without commas is read; index 9 is the character right after
                        // "AT^SXRAT=", where "1" sets auto and any other character clears it.
                        if (split.Length == 1)
                        {
                            string mode = split[0].Substring(9, 1);
                            bool isAuto = mode.Equals("1") ? true : false;

                            _viewModel.commonSettings.isAuto = isAuto;
                        }
                    }
                    else if (_name.StartsWith("AT+CNMP"))
                    {
                        string[] split = _name.Split(',');

                        if (split.Length == 1)
                        {
                            // Index 8 is the character just after "AT+CNMP=", and here "2" means
                            // auto. This encoding differs from the AT^SXRAT branch.
                            string mode = split[0].Substring(8, 1);
                            bool isAuto = mode.Equals("2") ? true : false;

                            _viewModel.commonSettings.isAuto = isAuto;
                        }
                    }
                    else if (_name.StartsWith("SGAUTH"))
                    {
                        string[] split = _name.Split(',');
                        // SGAUTH needs exactly four comma fields: field 1 is the auth type, field
                        // 2 the login and field 3 the password, each stripped of quotes and then
                        // of spaces. A non-numeric auth field gives 0, because int.TryParse sets
                        // its output to 0 when parsing fails.
                        if (split.Length == 4)
                        {
                            int authType = 0;
                            int.TryParse(split[1], out authType);
                            if (authType != _viewModel.commonSettings.AuthType)
                            {
                                _viewModel.commonSettings.AuthType = authType;
                            }
                            string iLogin = split[2].Trim('"').Trim();
                            if (iLogin != _viewModel.commonSettings.UserNameString)
                            {
                                _viewModel.commonSettings.UserNameString = iLogin;
                            }
                            string iPasswd = split[3].Trim('"').Trim();
                            if (iPasswd != _viewModel.commonSettings.PasswordString)
                            {
                                _viewModel.commonSettings.PasswordString = iPasswd;
                            }
                        }
                    }
                    else if (_name.StartsWith("AT+CGAUTH"))
                    {
                        string[] split = _name.Split(',');
                        // This has the same four-field shape as SGAUTH, but the order is swapped:
                        // field 2 is the password and field 3 the login.
                        if (split.Length == 4)
                        {
                            int authType = 0;
                            int.TryParse(split[1], out authType);
                            if (authType != _viewModel.commonSettings.AuthType)
                            {
                                _viewModel.commonSettings.AuthType = authType;
                            }
                            string iPasswd = split[2].Trim('"').Trim();
                            if (iPasswd != _viewModel.commonSettings.PasswordString)
                            {
                                _viewModel.commonSettings.PasswordString = iPasswd;
                            }
                            string iLogin = split[3].Trim('"').Trim();
                            if (iLogin != _viewModel.commonSettings.UserNameString)
                            {
                                _viewModel.commonSettings.UserNameString = iLogin;
                            }
                        }
                    }
                    else if (_name.StartsWith("AT+QICSGP"))
                    {
                        string[] split = _name.Split(',');
                        // It needs exactly six fields: field 2 is the APN, 3 the login, 4 the
                        // password and 5 the auth type, while fields 0 and 1 are not read. For
                        // example, AT+QICSGP=1,1,"a","u","p",1 sets APN a, login u, password p and
                        // auth type 1.
                        if (split.Length == 6)
                        {
                            string iApn = split[2].Trim('"').Trim();
                            if (iApn != _viewModel.commonSettings.GsmAPNString)
                            {
                                _viewModel.commonSettings.GsmAPNString = iApn;
                            }
                            string iLogin = split[3].Trim('"').Trim();
                            if (iLogin != _viewModel.commonSettings.UserNameString)
                            {
                                _viewModel.commonSettings.UserNameString = iLogin;
                            }
                            string iPasswd = split[4].Trim('"').Trim();
                            if (iPasswd != _viewModel.commonSettings.PasswordString)
                            {
                                _viewModel.commonSettings.PasswordString = iPasswd;
                            }
                            int authType = 0;
                            int.TryParse(split[5], out authType);
                            if (authType != _viewModel.commonSettings.AuthType)
                            {
                                _viewModel.commonSettings.AuthType = authType;
                            }
                        }
                    }
                    else if (_name.StartsWith("AT+QCFG"))
                    {
                        string[] split = _name.Split(',');

                        // It needs exactly two fields; a second field equal to "0" sets auto, and
                        // any other text, such as "2" or "0 " with a trailing space, clears it.
                        if (split.Length == 2)
                        {
                            bool isAuto = split[1].Equals("0") ? true : false;

                            _viewModel.commonSettings.isAuto = isAuto;
                        }
                    }
                }

                // DisplayName is raised as well because it reads the same field.
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }
        public string DisplayName
        {
            get
            {
                // An empty name is shown as the localized default command text; the setter goes
                // through Name, so text entered here is parsed in the same way.
                if (this._name == "")
                {
                    return Localization.ModemDefaultCommand;
                }
                return this._name;
            }
            set
            {
                this.Name = value;
            }
        }
        private byte _countToReset;
        public byte CountToReset
        {
            get { return _countToReset; }
            set
            {
                _countToReset = value;
                OnPropertyChanged("CountToReset");
                // The summary text embeds this count, so PropertyDescription is raised as well.
                OnPropertyChanged("CountToResetString");
                OnPropertyChanged("PropertyDescription");
            }
        }
        public string CountToResetString
        {
            get { return CountToReset.ToString(); }
            set
            {
                // Text goes through the validator and then through the CountToReset setter, so the
                // numeric property and the summary refresh as well.
                CountToReset = InputValueValidator.ConvertToByteValid(value, CountToReset);
                OnPropertyChanged("CountToResetString");
            }
        }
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
                // Like CountToResetString, typed text reaches Timeout only through its setter,
                // which also refreshes the summary.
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
                // Replacing the whole collection is announced here; adds and removes inside it are
                // reported by the ObservableCollection itself.
                _socketNextStates = value;
                OnPropertyChanged("SocketNextStates");
            }
        }
        /// <summary>
        /// Menu entries shown for this command; the constructor adds a single entry that runs
        /// AddStateSocket.
        /// </summary>
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
        #endregion
        public string PropertyDescription
        {
            // Both numbers are padded to at least two digits: Timeout 5 and CountToReset 3 give "…
            // - 05, … - 03". A value of 120 stays 120, because PadLeft never shortens.
            get { return string.Format("{0} - {1}, {2} - {3}",
                    Localization.TimeForExecutionWithUnitSec, this.Timeout.ToString().PadLeft(2, '0'),
                    Localization.NumberOfRepetitions, this.CountToReset.ToString().PadLeft(2, '0')); }
        }
        public string SocketNextStatesDescription
        {
            get
            {
                // Joins the answer names of the states in list order and closes with ] after the
                // last one. States with answers A and B give [A,B], and a second state without an
                // answer adds an empty name, giving [A,].
                string SocketNextStatesString = "[";
                foreach (SocketNextState socketNextState in SocketNextStates)
                {
                    SocketNextStatesString += socketNextState.Answer?.Name;
                    if (SocketNextStates.IndexOf(socketNextState) != SocketNextStates.Count - 1)
                    {
                        SocketNextStatesString += ",";
                    }
                    else
                    {
                        SocketNextStatesString += "]";
                    }
                }
                return string.Format("{0}", SocketNextStatesString);
            }
        }
        public string TotalDescription
        {
            // For example: "(New Command), … - 05, … - 03, [A,B]".
            get { return string.Format("({0}), {1}, {2}",
                    this.Name, this.PropertyDescription, this.SocketNextStatesDescription); }
        }
        public DelegateCommand AddStateSocket { get; set; }

        #region Methods 
        private void AddNewStateSocket()
        {
            // New states default to the first shared answer, so nothing is added while the Answers
            // list is empty.
            if (_viewModel.commandsSettings.Answers.Count == 0)
                return;
            // The new state receives this command as its owner along with the default answer.
            SocketNextStates.Add(new SocketNextState( _viewModel.commandsSettings.Answers[0] , this));
        }        
        public CommandSettings(EncsGTViewModel viewModel)
        {
            _viewModel = viewModel;
            // _viewModel must be assigned before Name, because the Name setter may read
            // commonSettings. The default "New Command" has 11 characters and passes the length
            // check, but it matches no prefix, so nothing is written.
            Name = "New Command";            
            SocketNextStates = new ObservableCollection<SocketNextState>();                       
            // The command ignores its parameter and calls AddNewStateSocket.
            AddStateSocket = new DelegateCommand((a) => { AddNewStateSocket(); });
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            // This wires the single context menu entry to the same command, so choosing it adds a
            // socket next state.
            ContextMenuItems.Add(new ContextMenuItem(Localization.AddNewStateOfTheSocketCondition, AddStateSocket));
        }
        #endregion
    }
}
