/*
 * Represents one modem command in the settings editor: its text, timeout, reset count and a list
 * of next-state rules that each pair an answer with a new status. Setting Name stores the text
 * and, for several recognized AT command prefixes, parses its fields into the shared _gprs.common
 * settings (APN, authorization type, user, password, isAuto). The GprsCommands update methods go
 * the other way and rebuild the text from those settings. Display strings such as
 * PropertyDescription and TotalDescription are computed on each read, so the numeric setters also
 * raise notifications for them.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsCommand : NotifyPropertyChanged
{
    /// <summary>
    /// Shared settings object. The Name setter writes parsed values into _gprs.common and
    /// AddNewStateSocket reads answers from _gprs.commands, so this must be assigned before Name is
    /// first set.
    /// </summary>
    private Gprs _gprs { get; set; }

    private string _name;

    private byte _countToReset;

    private ushort _timeout;

    private ObservableCollection<GprsSocketNextState> _socketNextStates;

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            // Only names longer than 10 characters are parsed; shorter text is stored and
            // announced without touching common settings. Name must not be null, because Length is
            // read here.
            if (_name.Length > 10)
            {
                if (_name.StartsWith("AT+CGDCONT"))
                {
                    // The last comma-separated field is taken as the APN when it is quoted.
                    // ,"net" yields net; any other last field is left alone.
                    string[] tempArray = _name.Split(',');
                    if (tempArray.Length > 1)
                    {
                        string tempApn = tempArray[tempArray.Length - 1];
                        var tempApnString = tempApn.Length >= 2 && tempApn[0] == '"' && tempApn[tempApn.Length - 1] == '"'
                            ? tempApn.Substring(1, tempApn.Length - 2) : _gprs.common.GsmAPNString;
                        if (tempApnString != _gprs.common.GsmAPNString)
                        {
                            _gprs.common.GsmAPNString = tempApnString;
                        }
                    }
                }
                else if (_name.StartsWith("ATE0&S1&D1"))
                {
                    // Any name beginning with this prefix is replaced as a whole by the fixed
                    // text. The backing field is assigned directly, so the setter does not run
                    // again, and the replacement no longer starts with this prefix.
                    _name = "ATE0V1&S1&D1&C1";
                }
                else if (_name.StartsWith("AT^SXRAT"))
                {
                    string[] tempArray = _name.Split(',');
                    // Only the comma-free form is read. The length check above guarantees index 9
                    // exists; that character, just after "AT^SXRAT=", sets isAuto when it is 1 and
                    // clears it otherwise.
                    if (tempArray.Length == 1)
                    {
                        var tempString = tempArray[0].Substring(9, 1);
                        _gprs.common.isAuto = tempString.Equals("1") ? true : false;
                    }
                }
                else if (_name.StartsWith("AT+CNMP"))
                {
                    string[] tempArray = _name.Split(',');
                    if (tempArray.Length == 1)
                    {
                        // Index 8 is the character just after "AT+CNMP=". For AT+CNMP=13 that is
                        // '1', which gives not-auto.
                        var tempString = tempArray[0].Substring(8, 1);
                        _gprs.common.isAuto = tempString.Equals("2") ? true : false;
                    }
                }

                else if (_name.StartsWith("SGAUTH"))
                {
                    string[] tempArray = _name.Split(',');
                    // Exactly four comma fields are expected: index 1 is the auth type, index 2
                    // the user name and index 3 the password, each stripped of quotes and then
                    // spaces. A non-numeric type becomes 0, because TryParse sets its out value to
                    // 0 on failure.
                    if (tempArray.Length == 4)
                    {
                        byte.TryParse(tempArray[1], out byte tempByte);
                        // Each common value is written only when it differs from the parsed one.
                        if (tempByte != _gprs.common.AuthType)
                        {
                            _gprs.common.AuthType = tempByte;
                        }

                        var tempUserName = tempArray[2].Trim('"').Trim();
                        if (tempUserName != _gprs.common.UserNameString)
                        {
                            _gprs.common.UserNameString = tempUserName;
                        }
                        var tempPassword = tempArray[3].Trim('"').Trim();
                        if (tempPassword != _gprs.common.PasswordString)
                        {
                            _gprs.common.PasswordString = tempPassword;
                        }
                    }
                }
                else if (_name.StartsWith("AT+CGAUTH"))
                {
                    string[] tempArray = _name.Split(',');
                    // The layout is the same as SGAUTH, except that index 2 is read as the
                    // password and index 3 as the user name, the order UpdateCommandAuthorization
                    // writes. The two-field form AT+CGAUTH=1,0 does not reach this block.
                    if (tempArray.Length == 4)
                    {
                        byte.TryParse(tempArray[1], out byte tempByte);
                        if (tempByte != _gprs.common.AuthType)
                        {
                            _gprs.common.AuthType = tempByte;
                        }
                        if (tempArray.Length != 2 || tempArray[1] != "0")
                        {
                            string tempPassword = tempArray[2].Trim('"').Trim();
                            if (tempPassword != _gprs.common.PasswordString)
                            {
                                _gprs.common.PasswordString = tempPassword;
                            }
                            string tempUserName = tempArray[3].Trim('"').Trim();
                            if (tempUserName != _gprs.common.UserNameString)
                            {
                                _gprs.common.UserNameString = tempUserName;

                            }
                        }
                    }
                }
                else if (_name.StartsWith("AT+QICSGP"))
                {
                    string[] tempArray = _name.Split(',');
                    // Six fields are required, as in AT+QICSGP=1,1,"apn","user","pass",1. Indices
                    // 2 to 4 give APN, user and password, and index 5 gives the auth type. A comma
                    // inside any quoted value changes the count, and then the whole line is
                    // skipped.
                    if (tempArray.Length == 6)
                    {
                        var tempApn = tempArray[2].Trim('"').Trim();
                        var tempUsername = tempArray[3].Trim('"').Trim();
                        var tempPassword = tempArray[4].Trim('"').Trim();
                        if (tempApn != _gprs.common.GsmAPNString)
                        {
                            _gprs.common.GsmAPNString = tempApn;
                        }
                        if (tempUsername != _gprs.common.UserNameString)
                        {
                            _gprs.common.UserNameString = tempUsername;
                        }
                        if (tempPassword != _gprs.common.PasswordString)
                        {
                            _gprs.common.PasswordString = tempPassword;
                        }
                        byte.TryParse(tempArray[5], out byte tempByte);
                        if (tempByte != _gprs.common.AuthType)
                        {
                            _gprs.common.AuthType = tempByte;
                        }
                    }
                }
                else if (_name.StartsWith("AT+QCFG"))
                {
                    string[] tempArray = _name.Split(',');
                    // The value after the single comma in AT+QCFG="nwscanmode",N sets isAuto when
                    // it is 0. UpdateCommandTypeGSM writes 0 for auto and 1 otherwise, so its
                    // output reads back unchanged.
                    if (tempArray.Length == 2)
                    {
                        _gprs.common.isAuto = tempArray[1].Equals("0") ? true : false;
                    }
                }
            }
            // Both notifications fire on every assignment, including short or unrecognized names,
            // because DisplayName is derived from Name.
            OnPropertyChanged("Name");
            OnPropertyChanged("DisplayName");
        }
    }

    public string DisplayName
    {
        // An empty name shows the localized default-command text instead. Setting DisplayName just
        // sets Name, parsing included.
        get => (Name == "") ? Localization.ModemDefaultCommand : Name;
        set
        {
            Name = value;
        }
    }
    public byte CountToReset
    {
        get => _countToReset;
        set
        {
            _countToReset = value;
            // The string form and PropertyDescription are computed from this value, so they are
            // announced too.
            OnPropertyChanged("CountToReset");
            OnPropertyChanged("CountToResetString");
            OnPropertyChanged("PropertyDescription");
        }
    }

    public string CountToResetString
    {
        get => CountToReset.ToString();
        set
        {
            // The assignment goes through CountToReset, so its derived notifications fire as well;
            // the current count is passed to the validator as the second argument.
            CountToReset = InputValueValidator.ConvertToByteValid(value, CountToReset);
            OnPropertyChanged("CountToResetString");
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
            OnPropertyChanged("PropertyDescription");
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

    public ObservableCollection<GprsSocketNextState> SocketNextStates
    {
        get => _socketNextStates;
        set
        {
            _socketNextStates = value;
            OnPropertyChanged("SocketNextStates");
        }
    }

    public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

    /// <summary>
    /// Both numbers are padded to at least two digits: Timeout 5 and CountToReset 3 appear as 05
    /// and 03, while 120 stays 120.
    /// </summary>
    public string PropertyDescription => string.Format("{0} - {1}, {2} - {3}", Localization.TimeForExecutionWithUnitSec, Timeout.ToString().PadLeft(2, '0'), Localization.NumberOfRepetitions, CountToReset.ToString().PadLeft(2, '0'));

    public string SocketNextStatesDescription
    {
        get
        {
            string description = "[";
            // Two rules whose answers are named OK and ERROR give "[OK,ERROR]"; a rule without an
            // answer adds an empty entry. The closing bracket is added when IndexOf finds the item
            // in the last position.
            foreach (GprsSocketNextState item in SocketNextStates)
            {
                description += item.Answer?.Name;
                if (SocketNextStates.IndexOf(item) == SocketNextStates.Count - 1)
                {
                    description += "]";
                    continue;
                }
                else
                    description += ",";
            }
            return string.Format("{0}", description);
        }
    }


    /// <summary>
    /// The result has the form "(name), &lt;timing and repetitions&gt;, [answers]".
    /// </summary>
    public string TotalDescription => string.Format("({0}), {1}, {2}", Name, PropertyDescription, SocketNextStatesDescription);

    public DelegateCommand AddStateSocket { get; set; }

    private void AddNewStateSocket()
    {
        // A new rule starts on the first answer in the shared list, so nothing is added while the
        // list is empty (new settings start with no answers).
        if (_gprs.commands.Answers.Count == 0)
            return;
        SocketNextStates.Add(new GprsSocketNextState(_gprs.commands.Answers[0], this));
    }

    public GprsCommand(Gprs gprs)
    {
        // _gprs is assigned before Name so the Name setter can reach the common settings; "New
        // Command" matches none of the parsed prefixes.
        _gprs = gprs;
        Name = "New Command";
        // The next-state list starts empty and gains items only through AddStateSocket.
        SocketNextStates = new ObservableCollection<GprsSocketNextState>();

        AddStateSocket = new DelegateCommand(delegate
        {
            AddNewStateSocket();
        });
        ContextMenuItems = new ObservableCollection<ContextMenuItem>();
        // The single context-menu entry runs AddStateSocket.
        ContextMenuItems.Add(new ContextMenuItem(Localization.AddNewStateOfTheSocketCondition, AddStateSocket));
    }
}
