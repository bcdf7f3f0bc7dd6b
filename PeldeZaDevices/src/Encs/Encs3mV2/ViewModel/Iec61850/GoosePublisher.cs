/*
 * Keeps the settings of one GOOSE publisher for the configuration view: enable flag, Ethernet
 * port, logical device and node, name, GoID, data set, ConfRev and destination address. Choice
 * lists for ports, logical devices and data sets are read live from the shared Iec61850Model
 * passed to the constructor. Copy and remove commands, exposed through ContextMenuItems, change
 * the model's GoosePublishers list. They then refresh command states through the list's
 * UpdateModelContextMenu and this instance's own.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class GoosePublisher : NotifyPropertyChanged
    {
        /// <summary>
        /// Shared model that supplies every choice list and the publisher list that the commands
        /// change; it is set once by the constructor.
        /// </summary>
        Iec61850Model _model;

        private LogicalDevice _ld;
        private LogicalNode _ln;
        private const int MaxGoosePublisherName = 32;
        private string _name;
        private const int MaxGoID = 129;
        private string _goID;
        private DataSet _dataSet;


        public List<EnumDescriptor> ListEthPorts
        {
            get
            {
                // Built anew on every read from the view model's port list. IndexOf in
                // UpdateEthernetPorts therefore finds EthPort only through EnumDescriptor's
                // Equals.
                return Encs3mV2Features.GetListEthernetPort(_model.ViewModel);
            }
        }
        public EnumDescriptor EthPort { get; set; }

        /// <summary>
        /// Keeps EthPort if the current port list still contains it, and otherwise falls back to
        /// the first port, for example when none is chosen yet. First throws if the port list is
        /// empty.
        /// </summary>
        public void UpdateEthernetPorts()
        {
            if (ListEthPorts.IndexOf(EthPort) < 0)
            {
                EthPort = ListEthPorts.First();
            }
            OnPropertyChanged(nameof(EthPort));
            OnPropertyChanged(nameof(ListEthPorts));
        }

        public bool Enable { get; set; }

        public LogicalDevice Ld
        {
            get
            {
                return _ld;
            }
            set
            {
                // Changing the logical device re-notifies ListLn and Ln but leaves _ln untouched.
                // Ln can therefore still hold a node of the previous device until it is set again.
                _ld = value;
                OnPropertyChanged(nameof(Ld));
                OnPropertyChanged(nameof(ListLn));
                OnPropertyChanged(nameof(Ln));
            }
        }

        public ObservableCollection<LogicalDevice> ListLd
        {
            get
            {
                return _model.Model.ListLogicalDevices;
            }
        }

        public LogicalNode Ln
        {
            get
            {
                return _ln;
            }
            set
            {
                _ln = value;
                OnPropertyChanged(nameof(Ln));
            }
        }

        public ObservableCollection<ModelNode> ListLn
        {
            get
            {
                // Null while no logical device is chosen.
                return Ld?.Nodes;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {              
                // Validates the text with Iec61850_Validation_CBName, then cuts it to 32
                // characters; a 40-character result keeps its first 32.
                _name = Encs3mV2Features.Iec61850_Validation_CBName(value);
                if(_name.Length > MaxGoosePublisherName)
                {
                    _name = _name.Substring(0, MaxGoosePublisherName);
                }
                OnPropertyChanged(nameof(Name));
            }
        }

        public string GoID
        {
            get
            {
                return _goID;
            }
            set
            {
                // Same scheme as Name, using the visible-string check and a 129-character cap.
                _goID = Encs3mV2Features.Iec61850_Validation_VisibleString(value);
                if (_goID.Length > MaxGoID)
                {
                    _goID = _goID.Substring(0, MaxGoID);
                }
                OnPropertyChanged(nameof(GoID));
            }
        }

        public string GoIDCurrent
        {
            get
            {
                if (!string.IsNullOrEmpty(GoID))
                {
                    return GoID;
                }
                else
                {
                    // With no GoID set, builds one from the IED name, the logical device name and
                    // the publisher name. IedName IED1, device LD0 and Name goose give
                    // IED1LD0/LLN0$GO$goose. A null Ld adds nothing, giving IED1/LLN0$GO$goose.
                    return _model.Common.IedName + Ld?.Name + "/LLN0$GO$" + Name;
                }
            }
        }

        public DataSet DataSet
        {
            get
            {
                return _dataSet;
            }
            set
            {
                _dataSet = value;
                OnPropertyChanged(nameof(DataSet));
            }
        }

        public ObservableCollection<DataSet> ListDatSet
        {
            get
            {
                return _model.DataSets.ListDataSets;
            }
        }

        uint _confRev = 1;
        public uint ConfRev
        {
            get
            {
                return _confRev;
            }
            set
            {
                // Clamps to at least 1, so 0 becomes 1; the field also starts at 1.
                _confRev = (value < 1) ? (1) : (value);
                OnPropertyChanged(nameof(ConfRev));
                OnPropertyChanged(nameof(ConfRevString));
            }
        }
        public string ConfRevString
        {
            get
            {
                return ConfRev.ToString();
            }
            set
            {
                // Parses through the validator with the current ConfRev passed alongside, and
                // routes the result through ConfRev, so the clamp to 1 applies to typed text too.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged(nameof(ConfRevString));
            }
        }

        public string ConfRevDescription
        {
            get
            {
                return "ConfRev";
            }
        }

        public string ConfRevToolTip
        {
            get
            {
                return ConfRevDescription;
            }
        }

        public DstAddress DstAddress { get; set; }

        public virtual List<ContextMenuItem> ContextMenuItems { get; set; }

        public EnsCommon.DelegateCommand copyGoosePublisherCommand { get; set; }
        public EnsCommon.DelegateCommand removeGoosePublisherCommand { get; set; }

        public GoosePublisher(Iec61850Model model)
        {
            // _model is stored first because every list property and command reads it. Name goes
            // through its setter and is validated. GoID starts empty, so GoIDCurrent falls back to
            // the built identifier.
            _model = model;
            Name = "goose";
            GoID = string.Empty;
            DstAddress = new DstAddress();
            this.copyGoosePublisherCommand = new EnsCommon.DelegateCommand((a) => this.CopyGoosePublisherCommandFunction(), (p) => this.CanCopyGoosePublisher());
            this.removeGoosePublisherCommand = new EnsCommon.DelegateCommand((a) => this.RemoveGoosePublisherCommandFunction(), (p) => (this.CanRemoveGoosePublisher()));
            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Copy, copyGoosePublisherCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, removeGoosePublisherCommand));
        }

        public void UpdateModelContextMenu()
        {
            copyGoosePublisherCommand.RaiseCanExecuteChanged();
            removeGoosePublisherCommand.RaiseCanExecuteChanged();
        }

        private bool CanCopyGoosePublisher()
        {
            // Copying is allowed only while the publisher count is below the maximum returned for
            // the view model's SettingsVersion.
            return _model.GoosePublishers.ListGoosePublishers.Count < Encs3mV3Constants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
        }

        private void CopyGoosePublisherCommandFunction()
        {
            // Adds a new publisher, then fills the list's last entry from this one, name included.
            _model.GoosePublishers.AddNewGoosePublisher();
            _model.GoosePublishers.ListGoosePublishers.Last().Copy(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }

        private bool CanRemoveGoosePublisher()
        {
            // True whenever the list has at least one entry.
            return (_model.GoosePublishers.ListGoosePublishers.Count >= 1);
        }

        private void RemoveGoosePublisherCommandFunction()
        {
            // Removes this instance from the shared list, then refreshes command states, since the
            // lower count can re-enable copying.
            _model.GoosePublishers.ListGoosePublishers.Remove(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }

        public void Copy(GoosePublisher goose)
        {
            // Copies every setting except EthPort. Ld, Ln and DataSet become shared references,
            // while the destination is copied field by field through DstAddress.Copy. Name and
            // GoID pass through their setters and are validated again.
            Enable = goose.Enable;
            Ld = goose.Ld;
            Ln = goose.Ln;
            Name = goose.Name;
            GoID = goose.GoID;
            DataSet = goose.DataSet;
            ConfRev = goose.ConfRev;
            DstAddress.Copy(goose.DstAddress);
        }
    }
}
