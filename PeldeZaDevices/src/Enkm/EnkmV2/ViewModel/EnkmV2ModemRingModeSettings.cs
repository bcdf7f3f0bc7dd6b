/*
 * Holds the modem's ring-mode settings: the answer that switches the modem to ring waiting, the
 * ring timeout and the wait time. Each numeric value has a text twin converted through
 * InputValueValidator and assigned through the numeric property, so both forms are notified.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2ModemRingModeSettings : NotifyPropertyChanged
    {
        private EnkmV2Answer _noCarrierAnswer;

        public EnkmV2Answer NoCarrierAnswer
        {
            get { return _noCarrierAnswer; }
            set
            {
                _noCarrierAnswer = value;
                OnPropertyChanged("NoCarrierAnswer");
            }
        }

        public string NoCarrierAnswerDescription { get { return Localization.AnswerForGoToTheRingWaitingMode; } }
        public string NoCarrierAnswerToolTip { get { return NoCarrierAnswerDescription; } }

        private byte _ringTimeout;

        public byte RingTimeout
        {
            get { return _ringTimeout; }
            set
            {
                _ringTimeout = value;
                OnPropertyChanged("RingTimeout");
                OnPropertyChanged("RingTimeoutString");
            }
        }

        /// <summary>
        /// Text form of the ring timeout. It is converted with ConvertToByteValid, so the result
        /// fits a byte, and it is assigned through RingTimeout.
        /// </summary>
        public string RingTimeoutString
        {
            get { return RingTimeout.ToString(); }
            set
            {
                RingTimeout = InputValueValidator.ConvertToByteValid(value, RingTimeout);
                OnPropertyChanged("RingTimeoutString");
            }
        }

        public string RingTimeoutDescription { get { return Localization.MaximumTimeInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin; } }
        /// <summary>
        /// The tooltip uses a different localized string from the description, unlike the other
        /// tooltips in this class.
        /// </summary>
        public string RingTimeoutToolTip { get { return Localization.MaximumTimeWhileInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin; } }

        private uint _tuWaitRingModem;
        public uint TuWaitRingModem
        {
            get { return _tuWaitRingModem; }
            set
            {
                _tuWaitRingModem = value;
                OnPropertyChanged("TuWaitRingModem");
                OnPropertyChanged("TuWaitRingModemString");
            }
        }

        /// <summary>
        /// Text form of the wait time. It is converted with ConvertToUint32Valid and assigned
        /// through TuWaitRingModem.
        /// </summary>
        public string TuWaitRingModemString
        {
            get { return TuWaitRingModem.ToString(); }
            set
            {
                TuWaitRingModem = InputValueValidator.ConvertToUint32Valid(value, TuWaitRingModem);
                OnPropertyChanged("TuWaitRingModemString");
            }
        }

        public string TuWaitRingModemDescription { get { return Localization.TuWaitRingModemPropertyDescription; } }
        public string TuWaitRingModemToolTip { get { return TuWaitRingModemDescription; } }
    }
}
