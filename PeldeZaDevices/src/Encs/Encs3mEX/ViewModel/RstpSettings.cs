/*
 * Binds RSTP settings for the device: bridge-wide timers and priority in RstpSettings, and
 * per-port cost, priority, point-to-point and edge options in RstpPort. Numeric setters clamp
 * values into fixed ranges. Each string companion parses text through InputValueValidator and
 * sends it through the numeric setter, so typed values are clamped the same way. A port's display
 * name depends on its index in the view model's RstpPorts collection.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class RstpPort : NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel;
        /// <summary>
        /// Looks up this port's position in _viewModel.RstpSettings.RstpPorts and asks the features
        /// for that index's name; a port not yet added passes -1. UpdateName raises it again after
        /// LAN names change.
        /// </summary>
        public string Name => Encs3mEXFeatures.NetWork_Lan_RstpName(_viewModel, _viewModel.RstpSettings.RstpPorts.IndexOf(this));

        public void UpdateName()
        {
            OnPropertyChanged("Name");
        }

        public string PathCostDescription => "Path Cost";
        public string PathCostToolTip => PathCostDescription;
        /// <summary>
        /// Editing the cost is enabled only while AutoCost is off; the AutoCost setter raises this
        /// property.
        /// </summary>
        public bool PathCostEnable => !AutoCost;

        private uint _pathCost;

        /// <summary>
        /// Clamped to 1..200000000: 0 is stored as 1 and 300000000 as 200000000.
        /// </summary>
        public uint PathCost
        {
            get { return _pathCost; }
            set
            {
                _pathCost = value < 1 ? 1 : value > 200000000 ? 200000000 : value;
                OnPropertyChanged("PathCost");
                OnPropertyChanged("PathCostString");
            }
        }

        /// <summary>
        /// Parses the text and routes it through the clamping setter, so "0" shows back as "1" once
        /// the text property is raised again.
        /// </summary>
        public string PathCostString
        {
            get { return PathCost.ToString(); }
            set
            {
                PathCost = InputValueValidator.ConvertToUint32Valid(value, PathCost);
                OnPropertyChanged("PathCostString");
            }
        }


        public string AutoCostDescription => "Auto";
        public string AutoCostToolTip => AutoCostDescription;

        private bool _autoCost;

        public bool AutoCost
        {
            get { return _autoCost; }
            set
            {
                _autoCost = value;
                OnPropertyChanged("AutoCost");
                OnPropertyChanged("PathCostEnable");
            }
        }

        public string PriorityDescription => "Priority";
        public string PriorityToolTip => PriorityDescription;
        /// <summary>
        /// Sixteen entries, from 0 to 240 in steps of 16, filled in the constructor.
        /// </summary>
        public List<string> PriorityList { get; set; }

        private byte _priority;

        public byte Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                OnPropertyChanged("Priority");
            }
        }

        public string PointToPointDescription => "Point To Point";
        public string PointToPointToolTip => PointToPointDescription;
        /// <summary>
        /// Three choices: Off, On, Auto.
        /// </summary>
        public List<string> PointToPointList { get; set; }

        private byte _pointToPoint;

        public byte PointToPoint
        {
            get { return _pointToPoint; }
            set
            {
                _pointToPoint = value;
                OnPropertyChanged("PointToPoint");
            }
        }

        public string EdgeDescription => "Edge";
        public string EdgeToolTip => EdgeDescription;
        /// <summary>
        /// Three choices: False, True, Auto.
        /// </summary>
        public List<string> EdgeList { get; set; }

        private byte _edge;

        public byte Edge
        {
            get { return _edge; }
            set
            {
                _edge = value;
                OnPropertyChanged("Edge");
            }
        }

        /// <summary>
        /// Builds the fixed option lists. The priority loop gives i*16 for i from 0 to 15, so the
        /// last entry is 240.
        /// </summary>
        public RstpPort(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            PriorityList = new List<string>();
            for (var i = 0; i < 16; i++)
            {
                PriorityList.Add((i * 16).ToString());
            }

            PointToPointList = new List<string>()
            {
                "Off",
                "On",
                "Auto"
            };

            EdgeList = new List<string>()
            {
                "False",
                "True",
                "Auto"
            };
        }

        public void UpdateVersion()
        {
        }
    }

    /// <summary>
    /// Bridge-wide RSTP settings and the collection of ports. Each timer has a byte setter that
    /// clamps its value and a string companion for text input.
    /// </summary>
    public class RstpSettings : NotifyPropertyChanged
    {
        public string BridgePriorityDescription => "Bridge Priority";
        public string BridgePriorityToolTip => BridgePriorityDescription;
        /// <summary>
        /// Sixteen entries, from 0 to 61440 in steps of 4096.
        /// </summary>
        public List<string> BridgePriorityList { get; set; }

        private byte _bridgePriority;

        public byte BridgePriority
        {
            get { return _bridgePriority; }
            set
            {
                _bridgePriority = value;
                OnPropertyChanged("BridgePriority");
            }
        }

        public string HelloTimeDescription => "Hello Time";
        public string HelloTimeToolTip => HelloTimeDescription;
        private byte _helloTime;

        /// <summary>
        /// Clamped to 1..2: 0 becomes 1 and 5 becomes 2.
        /// </summary>
        public byte HelloTime
        {
            get { return _helloTime; }
            set
            {
                _helloTime = value < 1 ? (byte)1 : (value > 2 ? (byte)2 : value);
                OnPropertyChanged("HelloTime");
                OnPropertyChanged("HelloTimeString");
            }
        }

        /// <summary>
        /// Routes parsed text through the clamping setter, then raises the text again so the box
        /// shows the clamped value.
        /// </summary>
        public string HelloTimeString
        {
            get { return HelloTime.ToString(); }
            set
            {
                HelloTime = InputValueValidator.ConvertToByteValid(value, HelloTime);
                OnPropertyChanged(nameof(HelloTimeString));
            }
        }


        public string ForwardingDelayDescription => "Forwarding Delay";
        public string ForwardingDelayToolTip => ForwardingDelayDescription;
        private byte _forwardingDelay;

        /// <summary>
        /// Clamped to 4..30: 2 becomes 4 and 45 becomes 30.
        /// </summary>
        public byte ForwardingDelay
        {
            get { return _forwardingDelay; }
            set
            {
                _forwardingDelay = value < 4 ? (byte)4 : (value > 30 ? (byte)30 : value);
                OnPropertyChanged("ForwardingDelay");
                OnPropertyChanged("ForwardingDelayString");
            }
        }

        /// <summary>
        /// Routes parsed text through the clamping setter, then raises the text again so the box
        /// shows the clamped value.
        /// </summary>
        public string ForwardingDelayString
        {
            get { return ForwardingDelay.ToString(); }
            set
            {
                ForwardingDelay = InputValueValidator.ConvertToByteValid(value, ForwardingDelay);
                OnPropertyChanged(nameof(ForwardingDelayString));
            }
        }


        public string MaxAgeDescription => "Max. Age";
        public string MaxAgeToolTip => MaxAgeDescription;
        private byte _maxAge;

        /// <summary>
        /// Clamped to 6..40: 3 becomes 6 and 50 becomes 40.
        /// </summary>
        public byte MaxAge
        {
            get { return _maxAge; }
            set
            {
                _maxAge = value < 6 ? (byte)6 : (value > 40 ? (byte)40 : value);
                OnPropertyChanged(nameof(MaxAge));
                OnPropertyChanged(nameof(MaxAgeString));
            }
        }

        /// <summary>
        /// Routes parsed text through the clamping setter, then raises the text again so the box
        /// shows the clamped value.
        /// </summary>
        public string MaxAgeString
        {
            get { return MaxAge.ToString(); }
            set
            {
                MaxAge = InputValueValidator.ConvertToByteValid(value, MaxAge);
                OnPropertyChanged(nameof(MaxAgeString));
            }
        }

        public string TxHoldCountDescription => "Tx Hold Count";
        public string TxHoldCountToolTip => TxHoldCountDescription;
        private byte _txHoldCount;

        /// <summary>
        /// Clamped to 1..10: 0 becomes 1 and 12 becomes 10.
        /// </summary>
        public byte TxHoldCount
        {
            get { return _txHoldCount; }
            set
            {
                _txHoldCount = value < 1 ? (byte)1 : (value > 10 ? (byte)10 : value);
                OnPropertyChanged(nameof(TxHoldCount));
                OnPropertyChanged(nameof(TxHoldCountString));
            }
        }

        /// <summary>
        /// Routes parsed text through the clamping setter, then raises the text again so the box
        /// shows the clamped value.
        /// </summary>
        public string TxHoldCountString
        {
            get { return TxHoldCount.ToString(); }
            set
            {
                TxHoldCount = InputValueValidator.ConvertToByteValid(value, TxHoldCount);
                OnPropertyChanged(nameof(TxHoldCountString));
            }
        }

        /// <summary>
        /// RstpPort.Name uses each port's index in this collection, so reordering the collection
        /// renames its ports.
        /// </summary>
        public ObservableCollection<RstpPort> RstpPorts { get; set; }

        /// <summary>
        /// Fills the bridge priority choices with i*4096 for i from 0 to 15 and starts with no
        /// ports.
        /// </summary>
        public RstpSettings()
        {
            BridgePriorityList = new List<string>();
            for (var i = 0; i < 16; i++)
            {
                BridgePriorityList.Add((i * 4096).ToString());
            }

            RstpPorts = new ObservableCollection<RstpPort>();
        }

        public void UpdateVersion()
        {
        }
    }
}
