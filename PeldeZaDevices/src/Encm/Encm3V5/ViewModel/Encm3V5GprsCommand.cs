/*
 * Models one modem command in the GPRS script: its AT text, a repeat count, a timeout and a list
 * of conditions that each pair an answer from the parent Encm3V5GprsCommands with a follow-up
 * state. Assigning Name can rewrite the text and, for network setup commands, copy the APN or the
 * UMTS/GSM preference into the parent view model's GPRS settings. Each numeric property has a
 * string twin for text input that converts through InputValueValidator, and every numeric setter
 * raises notifications for the descriptions built from it. The parent reference must be set before
 * Name is assigned, since the Name setter reaches through it.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsCommand : NotifyPropertyChanged
    {
        #region Приватные свойства
        /// <summary>
        /// Owning collection object; it supplies the answer list for new conditions and the view
        /// model whose GPRS settings the Name setter updates.
        /// </summary>
        private Encm3V5GprsCommands _parentEncm3V5GprsCommands { get; set; }
        private string _name;
        private byte _countToReset;
        private UInt16 _timeout;
        private ObservableCollection<Encm3V5GprsSocketNextState> _socketNextStates;
        #endregion

        #region Открытые свойства
        public string Name
        {
            get 
            {
                // An empty name displays the localized default command text instead.
                if (_name == "")
                    return Localization.ModemDefaultCommand;
                else
                    return _name; 
            }
            set 
            {
                // The raw value is stored first; the checks below may then replace it or only read
                // it.
                _name = value;
                if (_name.Length > 10)
                {
                    //Если команда установки домашней сети
                    if (_name.Substring(0, 10) == "AT+CGDCONT")
                    {
                        String[] builds = _name.Split(',');
                        String apn = builds[builds.Length - 1];
                        if (apn.Substring(1, apn.Length - 2) != _parentEncm3V5GprsCommands.viewModel.GprsSettings.common.GsmAPNString)
                            _parentEncm3V5GprsCommands.viewModel.GprsSettings.common.GsmAPNString = apn.Substring(1, apn.Length - 2);
                    }
                    else if (_name.Substring(0, 10) == "ATE0&S1&D1")
                    {
                        _name = "ATE0V1&S1&D1&C1";
                    }
                    //Если команда установки приоритетной сети
                    else if (_name.Substring(0, 8) == "AT^SXRAT")
                    {

                        String[] builds = _name.Split(',');
                        // The character after AT^SXRAT= is the mode digit: AT^SXRAT=1,2 gives
                        // builds[0] AT^SXRAT=1 and digit 1, so UMTS is chosen; any other digit
                        // selects GSM.
                        String typeNet = builds[0].Substring(9, 1);
                        bool isUmts = typeNet == "1";

                        // The two flags are kept as opposites and written only when the UMTS flag
                        // actually changes.
                        if (isUmts != _parentEncm3V5GprsCommands.viewModel.GprsSettings.common.SXRAT_UMTS)
                        {
                            _parentEncm3V5GprsCommands.viewModel.GprsSettings.common.SXRAT_UMTS = isUmts;
                            _parentEncm3V5GprsCommands.viewModel.GprsSettings.common.SXRAT_GSM = !isUmts;
                        }
                    }
                }
                // A name of exactly six characters equal to ATE0V1 is swapped for AT^SXRAT=1,0;
                // because it goes straight into the field, the SXRAT branch above does not run for
                // it and the settings flags stay as they were.
                if (_name.Length == 6)
                {
                    if (_name.Substring(0, 6) == "ATE0V1")
                        _name = "AT^SXRAT=1,0";
                }
                // Raised once after all rewrites, so bindings read the final text.
                OnPropertyChanged("Name");
            }
        }

        public byte CountToReset
        {
            get { return _countToReset; }
            set 
            { 
                _countToReset = value;
                // PropertyDescription embeds this value, so its text is refreshed too.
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
                // Text from the view is converted by InputValueValidator, which is given the
                // current count as its second argument; the numeric setter then raises the related
                // notifications.
                CountToReset = InputValueValidator.ConvertToByteValid(value, CountToReset);
                OnPropertyChanged("CountToResetString");
            }
        }

        public UInt16 Timeout
        {
            get { return _timeout; }
            set 
            { 
                _timeout = value;
                // Same notification set as CountToReset: the string twin and PropertyDescription
                // depend on this value.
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

        /// <summary>
        /// Conditions for this command; each is created with this command as parent so it can
        /// remove itself from this list.
        /// </summary>
        public ObservableCollection<Encm3V5GprsSocketNextState> SocketNextStates 
        {
            get { return _socketNextStates; }
            set 
            { 
                _socketNextStates = value;
                OnPropertyChanged("SocketNextStates");
            }
        }

        /// <summary>
        /// Context menu entries; the constructor adds one that runs AddStateSocket.
        /// </summary>
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
        #endregion

        public DelegateCommand AddStateSocket { get; set; }
        private void AddNewStateSocket()
        {
            // A new condition starts on the first answer, so nothing is added while the answer list is empty.
            if (!_parentEncm3V5GprsCommands.Answers.Any())
                return;
            // A new condition defaults to the parent's first answer, and its own constructor sets
            // its status to 1.
            SocketNextStates.Add(new Encm3V5GprsSocketNextState(_parentEncm3V5GprsCommands.Answers[0], this));
        }

        public string PropertyDescription
        {
            get
            {
                // For example Timeout 5 and CountToReset 3 give the labels with 05 and 03; PadLeft
                // only pads short values, so 120 stays 120.
                return string.Format("{0} - {1}, {2} - {3}",
                        Localization.TimeForExecutionWithUnitSec, // Время на выполнение в сек
                        Timeout.ToString().PadLeft(2, '0'),
                        Localization.NumberOfRepetitions, //Кол-во повторений
                        CountToReset.ToString().PadLeft(2, '0'));
            }
        }

        public string SocketNextStatesDescription
        {
            get
            {
                // Builds a bracketed list of answer names, e.g. conditions on OK and ERROR give
                // [OK,ERROR]; the closing bracket follows the element whose IndexOf is the last
                // index, so an empty list yields just [.
                string r = "[";
                foreach (Encm3V5GprsSocketNextState s in SocketNextStates)
                {
                    r += s.Answer.Name;
                    if (SocketNextStates.IndexOf(s) == (SocketNextStates.Count - 1))
                        r += "]";
                    else
                        r += ",";
                }

                return string.Format("{0}", r);
            }
        }

        public string TotalDescription
        {
            get
            {               
                // Name goes through its getter, so an empty name appears as the localized default.
                return string.Format("({0}), {1}, {2}", Name, PropertyDescription, SocketNextStatesDescription);
            }
        }


        public Encm3V5GprsCommand(Encm3V5GprsCommands parentEncm3V5GprsCommands)
        {
            // The parent is stored before Name is set, because the Name setter may read the
            // parent's view model.
            _parentEncm3V5GprsCommands = parentEncm3V5GprsCommands;

            // New Command is eleven characters, so it passes the length check without matching any
            // known prefix and is kept as is.
            Name = "New Command";
            SocketNextStates = new ObservableCollection<Encm3V5GprsSocketNextState>();

            // The command ignores its parameter and calls AddNewStateSocket.
            AddStateSocket = new DelegateCommand(a => { AddNewStateSocket(); });

            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.AddNewStateOfTheSocketCondition, AddStateSocket));  // "Добавить новое состояние сокета по условию"
        }
    }
}
