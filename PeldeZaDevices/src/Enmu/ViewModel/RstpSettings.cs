/*
 * Holds the bridge-wide RSTP settings and the collection of per-port rows. Each timer or count
 * value is a byte property whose setter clamps it to a fixed range. Each also has a string twin
 * that converts text through InputValueValidator and assigns through that clamped setter. The
 * ranges are HelloTime 1 to 2, ForwardingDelay 4 to 30, MaxAge 6 to 40 and TxHoldCount 1 to 10.
 * Each value is clamped on its own, with no check made between them. RstpPort reads RstpPorts to
 * find its own position when it builds its name.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class RstpSettings : NotifyPropertyChanged
    {
        public string BridgePriorityDescription { get { return "Bridge Priority"; } }
        public string BridgePriorityToolTip { get { return BridgePriorityDescription; } }
        /// <summary>
        /// The constructor fills this with 16 multiples of 4096, from 0 up to 61440. BridgePriority
        /// is a byte (maximum 255), so it cannot hold most of these numbers directly.
        /// </summary>
        public List<string> BridgePriorityList { get; set; }
        byte _bridgePriority;
        public byte BridgePriority
        {
            get { return _bridgePriority; }
            set
            {
                _bridgePriority = value;
                OnPropertyChanged("BridgePriority");
            }
        }

        public string HelloTimeDescription { get { return "Hello Time"; } }
        public string HelloTimeToolTip { get { return HelloTimeDescription; } }
        /// <summary>
        /// As with the other byte fields here, this starts at 0, outside its clamped range, until a
        /// value is set through the property.
        /// </summary>
        byte _helloTime;
        public byte HelloTime
        {
            get { return _helloTime; }
            set
            {
                // Clamps to the range 1 to 2, so 0 becomes 1 and 5 becomes 2.
                _helloTime = (value < 1) ? (byte)1 : ((value > 2) ? (byte)2 : value);
                OnPropertyChanged("HelloTime");
                OnPropertyChanged("HelloTimeString");
            }
        }
        public string HelloTimeString
        {
            get { return HelloTime.ToString(); }
            set
            {
                // The converted byte is clamped by the HelloTime setter, so if the validator
                // yields 9, the stored value is 2.
                HelloTime = InputValueValidator.ConvertToByteValid(value, HelloTime);
                OnPropertyChanged("HelloTimeString");
            }
        }

        public string ForwardingDelayDescription { get { return "Forwarding Delay"; } }
        public string ForwardingDelayToolTip { get { return ForwardingDelayDescription; } }
        byte _forwardingDelay;
        public byte ForwardingDelay
        {
            get { return _forwardingDelay; }
            set
            {
                // Clamps to the range 4 to 30, so 2 becomes 4 and 35 becomes 30.
                _forwardingDelay = (value < 4) ? (byte)4 : ((value > 30) ? (byte)30 : value);
                OnPropertyChanged("ForwardingDelay");
                OnPropertyChanged("ForwardingDelayString");
            }
        }
        public string ForwardingDelayString
        {
            get { return ForwardingDelay.ToString(); }
            set
            {
                ForwardingDelay = InputValueValidator.ConvertToByteValid(value, ForwardingDelay);
                OnPropertyChanged("ForwardingDelayString");
            }
        }

        public string MaxAgeDescription { get { return "Max. Age"; } }
        public string MaxAgeToolTip { get { return MaxAgeDescription; } }
        byte _maxAge;
        public byte MaxAge
        {
            get { return _maxAge; }
            set
            {
                // Clamps to the range 6 to 40, so 3 becomes 6 and 50 becomes 40.
                _maxAge = (value < 6) ? (byte)6 : ((value > 40) ? (byte)40 : value);
                OnPropertyChanged("MaxAge");
                OnPropertyChanged("MaxAgeString");
            }
        }
        public string MaxAgeString
        {
            get { return MaxAge.ToString(); }
            set
            {
                MaxAge = InputValueValidator.ConvertToByteValid(value, MaxAge);
                OnPropertyChanged("MaxAgeString");
            }
        }

        public string TxHoldCountDescription { get { return "Tx Hold Count"; } }
        public string TxHoldCountToolTip { get { return TxHoldCountDescription; } }
        byte _txHoldCount;
        public byte TxHoldCount
        {
            get { return _txHoldCount; }
            set
            {
                // Clamps to the range 1 to 10, so 0 becomes 1 and 12 becomes 10.
                _txHoldCount = (value < 1) ? (byte)1 : ((value > 10) ? (byte)10 : value);
                OnPropertyChanged("TxHoldCount");
                OnPropertyChanged("TxHoldCountString");
            }
        }
        public string TxHoldCountString
        {
            get { return TxHoldCount.ToString(); }
            set
            {
                TxHoldCount = InputValueValidator.ConvertToByteValid(value, TxHoldCount);
                OnPropertyChanged("TxHoldCountString");
            }
        }

        /// <summary>
        /// RstpPort.Name takes its number from a port's index in this collection, so after changing
        /// the collection, call UpdateName on the affected ports.
        /// </summary>
        public ObservableCollection<RstpPort> RstpPorts { get; set; }

        public RstpSettings()
        {
            BridgePriorityList = new List<string>() {};
            // Builds the choices 0, 4096, 8192 and so on, up to 15 × 4096 = 61440.
            for (int i = 0; i < 16; i++)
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
