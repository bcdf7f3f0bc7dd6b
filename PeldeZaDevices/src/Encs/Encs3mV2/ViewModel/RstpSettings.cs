/*
 * Holds bridge-wide RSTP timers and the bridge priority. Each timer is a byte that its setter
 * clamps to a fixed range. Each timer also has a string twin that converts text through
 * InputValueValidator and then passes it through the clamping setter. The bridge priority is
 * offered as 16 strings. The constructor sets no timers, so they read 0 until first assigned.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class RstpSettings : NotifyPropertyChanged
    {

        #region BridgePriority
        public string BridgePriorityDescription { get { return "Bridge Priority"; } }
        public string BridgePriorityToolTip { get { return BridgePriorityDescription; } }
        public List<string> BridgePriorityList { get; set; }

        private byte _bridgePriority;
        public byte BridgePriority
        {
            get { return _bridgePriority; }
            set
            {
                _bridgePriority = value;
                OnPropertyChanged(nameof(BridgePriority));
            }
        }
        #endregion
        #region HelloTime
        public string HelloTimeDescription { get { return "Hello Time"; } }
        public string HelloTimeToolTip { get { return HelloTimeDescription; } }

        private byte _helloTime;
        public byte HelloTime
        {
            get { return _helloTime; }
            set
            {
                // Clamps to 1–2: 0 becomes 1, and 5 becomes 2.
                _helloTime = (byte)(value < 1 ? 1 : (value > 2 ? 2 : value));
                OnPropertyChanged(nameof(HelloTime));
                OnPropertyChanged(nameof(HelloTimeString));
            }
        }
        public string HelloTimeString
        {
            get { return HelloTime.ToString(); }
            set
            {
                // The converted text still passes through the clamp, so entering "9" stores 2 and
                // the box then reads "2".
                HelloTime = InputValueValidator.ConvertToByteValid(value, HelloTime);
                OnPropertyChanged(nameof(HelloTimeString));
            }
        }
        #endregion
        #region Forwarding Delay
        public string ForwardingDelayDescription { get { return "Forwarding Delay"; } }
        public string ForwardingDelayToolTip { get { return ForwardingDelayDescription; } }

        private byte _forwardingDelay;
        public byte ForwardingDelay
        {
            get { return _forwardingDelay; }
            set
            {
                // Clamps to 4–30: 2 becomes 4, and 45 becomes 30.
                _forwardingDelay = (byte)(value < 4 ? 4 : (value > 30 ? 30 : value));
                OnPropertyChanged(nameof(ForwardingDelay));
                OnPropertyChanged(nameof(ForwardingDelayString));
            }
        }
        public string ForwardingDelayString
        {
            get { return ForwardingDelay.ToString(); }
            set
            {
                ForwardingDelay = InputValueValidator.ConvertToByteValid(value, ForwardingDelay);
                OnPropertyChanged(nameof(ForwardingDelayString));
            }
        }
        #endregion
        #region MaxAge
        public string MaxAgeDescription { get { return "Max. Age"; } }
        public string MaxAgeToolTip { get { return MaxAgeDescription; } }

        private byte _maxAge;
        public byte MaxAge
        {
            get { return _maxAge; }
            set
            {
                // Clamps to 6–40 on its own, with no check against ForwardingDelay or HelloTime.
                _maxAge = (byte)(value < 6 ? 6 : (value > 40 ? 40 : value));
                OnPropertyChanged(nameof(MaxAge));
                OnPropertyChanged(nameof(MaxAgeString));
            }
        }
        public string MaxAgeString
        {
            get { return MaxAge.ToString(); }
            set
            {
                MaxAge = InputValueValidator.ConvertToByteValid(value, MaxAge);
                OnPropertyChanged(nameof(MaxAgeString));
            }
        }
        #endregion
        #region TxHoldCount
        public string TxHoldCountDescription { get { return "Tx Hold Count"; } }
        public string TxHoldCountToolTip { get { return TxHoldCountDescription; } }

        private byte _txHoldCount;
        public byte TxHoldCount
        {
            get { return _txHoldCount; }
            set
            {
                // Clamps to 1–10: 0 becomes 1, and 12 becomes 10.
                _txHoldCount = (byte)(value < 1 ? 1 : (value > 10 ? 10 : value));
                OnPropertyChanged(nameof(TxHoldCount));
                OnPropertyChanged(nameof(TxHoldCountString));
            }
        }
        public string TxHoldCountString
        {
            get { return TxHoldCount.ToString(); }
            set
            {
                TxHoldCount = InputValueValidator.ConvertToByteValid(value, TxHoldCount);
                OnPropertyChanged(nameof(TxHoldCountString));
            }
        }
        #endregion
        public RstpSettings()
        {
            BridgePriorityList = new List<string>();
            // Produces 16 strings in steps of 4096, from "0" to "61440" (15 × 4096).
            for (int i = 0; i < 16; i++)
            {
                BridgePriorityList.Add((i * 4096).ToString());
            }
        }
        public void UpdateVersion()
        {

        }
    }
}
