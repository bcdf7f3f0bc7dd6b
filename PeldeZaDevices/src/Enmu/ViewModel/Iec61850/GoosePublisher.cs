/*
 * View model for one GOOSE control block, holding the Ethernet port, logical device and node,
 * name, GoID, data set, configuration revision and destination address that the editor binds to.
 * The lists of choices are read from the shared Iec61850Model each time they are requested, so
 * they follow changes to the model. The copy and remove commands act on the list owned by
 * GoosePublisherClass, then refresh the can-execute state of both that collection and this item.
 */
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class GoosePublisher : NotifyPropertyChanged
    {
        Iec61850Model _model;
        LogicalDevice _ld;
        LogicalNode _ln;
        /// <summary>
        /// Limits applied by truncation in the Name and GoID setters, after validation.
        /// </summary>
        const int MaxGoosePublisherName = 32;
        string _name;
        const int MaxGoID = 129;
        string _goID = string.Empty;

        #region EthPort

        public List<EnumDescriptor> ListEthPorts
        {
            get
            {
                // Rebuilt from the view model's settings on every read, so it can change under an
                // EthPort that is already selected.
                return EnmuFeatures.GetListEthernetPort(_model.ViewModel);
            }
        }

        public EnumDescriptor EthPort { get; set; }

        public void UpdateEthernetPorts()
        {
            // Keeps EthPort if it still appears in the list and otherwise falls back to the first
            // port. First throws if the list is empty.
            if (ListEthPorts.IndexOf(EthPort) < 0)
            {
                EthPort = ListEthPorts.First();
            }
            
            OnPropertyChanged("EthPort");
            OnPropertyChanged("ListEthPorts");
        }
        #endregion

        public bool Enable { get; set; }

        public LogicalDevice Ld
        {
            get
            {
                return _ld;
            }
            set
            {
                // ListLn and Ln are raised as well because the node list depends on Ld. Ln itself
                // is kept and is not checked against the new device.
                _ld = value;
                OnPropertyChanged("Ld");
                OnPropertyChanged("ListLn");
                OnPropertyChanged("Ln");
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
                OnPropertyChanged("Ln");
            }
        }

        public ObservableCollection<ModelNode> ListLn
        {
            get
            {
                // Null when no logical device is chosen.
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
                // The value is validated first and then cut to 32 characters, so a valid
                // 40-character name keeps its first 32.
                _name = EnmuFeatures.Iec61850_Validation_CBName(value);
                if (_name.Length > MaxGoosePublisherName)
                {
                    _name = _name.Substring(0, MaxGoosePublisherName);
                }
                OnPropertyChanged("Name");
            }
        }

        public string GoID
        {
            get { return _goID; }
            set
            {
                // Same pattern as Name, with a limit of 129 characters. An empty GoID stays empty
                // and makes GoIDCurrent build a default.
                _goID = EnmuFeatures.Iec61850_Validation_VisibleString(value);
                if (_goID.Length > MaxGoID)
                {
                    _goID = _goID.Substring(0, MaxGoID);
                }
                OnPropertyChanged("GoID");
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

                // Default GoID built from the IED name, device name and control block name.
                // IedName "IED1", Ld "LD0" and Name "goose" give "IED1LD0/LLN0$GO$goose". With no
                // Ld, the null name concatenates as empty, giving "IED1/LLN0$GO$goose".
                return _model.Common.IedName + Ld?.Name + "/LLN0$GO$" + Name;
            }
        }

        DataSet _dataSet;
        public DataSet DataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = value;
                OnPropertyChanged("DataSet");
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
                // ConfRev never goes below 1: assigning 0 stores 1.
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged("ConfRev");
                OnPropertyChanged("ConfRevString");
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
                // Goes through ConfRev, so a parsed 0 is still raised to 1.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevDescription
        {
            get { return "ConfRev"; }
        }

        public string ConfRevToolTip
        {
            get { return ConfRevDescription; }
        }

        public DstAddress DstAddress { get; set; }

        #region ContextMenu Items(copy, remove)

        /// <summary>
        /// Gets or sets the context menu items.
        /// </summary>
        /// <value>the context menu items</value>
        public virtual List<ContextMenuItem> ContextMenuItems { get; set; }
        public DelegateCommand copyGoosePublisherCommand { get; set; }
        public DelegateCommand removeGoosePublisherCommand { get; set; }
        #endregion

        #region Methods
        public GoosePublisher(Iec61850Model model)
        {
            _model = model;
            // Assigning through the properties runs the defaults through validation as well.
            Name = "goose";
            GoID = string.Empty;
            DstAddress = new DstAddress();

            copyGoosePublisherCommand = new DelegateCommand(a => CopyGoosePublisherCommandFunction(), p => CanCopyGoosePublisher());
            removeGoosePublisherCommand = new DelegateCommand(a => RemoveGoosePublisherCommandFunction(), p => CanRemoveGoosePublisher());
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
            // Copying adds a publisher, so it is allowed only while the count is below the limit
            // for the current settings version.
            return _model.GoosePublishers.ListGoosePublishers.Count < EnmuConstants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
        }
        private void CopyGoosePublisherCommandFunction()
        {
            // The new publisher is appended, so Last() is the one just created. It then takes this
            // publisher's settings.
            _model.GoosePublishers.AddNewGoosePublisher();
            _model.GoosePublishers.ListGoosePublishers.Last().Copy(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }
        private bool CanRemoveGoosePublisher()
        {
            // True whenever the list holds at least one publisher.
            return _model.GoosePublishers.ListGoosePublishers.Count >= 1;
        }
        private void RemoveGoosePublisherCommandFunction()
        {
            // Removing changes the count, so the collection's Add command and this item's commands
            // both re-evaluate.
            _model.GoosePublishers.ListGoosePublishers.Remove(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }
        public void Copy(GoosePublisher goose)
        {
            // Shares the EthPort, Ld, Ln and DataSet references with the source. The destination
            // address is copied into this item's own DstAddress.
            EthPort = goose.EthPort;
            Enable = goose.Enable;
            Ld = goose.Ld;
            Ln = goose.Ln;
            Name = goose.Name;
            GoID = goose.GoID;
            DataSet = goose.DataSet;
            ConfRev = goose.ConfRev;
            DstAddress.Copy(goose.DstAddress);
        }
        #endregion
    }
}
