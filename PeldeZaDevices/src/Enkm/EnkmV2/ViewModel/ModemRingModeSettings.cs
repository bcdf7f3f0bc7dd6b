/*
 * Holds the modem ring-mode settings: the answer kept in NoCarrierAnswer, a byte ring timeout and
 * a uint waiting value. Each setter stores its field and raises change notifications. The two
 * numbers have text twins whose setters parse input through InputValueValidator, with the current
 * value as the second argument, and then assign through the numeric setter. Each setting also
 * exposes description and tooltip text from Localization. Unlike the other settings classes, it
 * keeps no parent reference, so its setters affect nothing outside this object.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ModemRingModeSettings : NotifyPropertyChanged
    {
        #region NoCarrierAnswer

        private Answer _noCarrierAnswer;
        public Answer NoCarrierAnswer
        {
            get
            {
                return _noCarrierAnswer;
            }
            set
            {
                _noCarrierAnswer = value;
                OnPropertyChanged("NoCarrierAnswer");
            }
        }
        public string NoCarrierAnswerDescription
        {
            get { return Localization.AnswerForGoToTheRingWaitingMode; }
        }
        public string NoCarrierAnswerToolTip
        {
            get { return NoCarrierAnswerDescription; }
        }

        #endregion

        #region RingTimeout

        /// <summary>
        /// A byte, so the type limits stored values to 0 through 255.
        /// </summary>
        private byte _ringTimeout;
        public byte RingTimeout
        {
            get
            {
                return _ringTimeout;
            }
            set
            {
                _ringTimeout = value;
                OnPropertyChanged("RingTimeout");
                OnPropertyChanged("RingTimeoutString");
            }
        }
        public string RingTimeoutString
        {
            get
            {
                return RingTimeout.ToString();
            }
            set
            {
                // The result goes through the RingTimeout setter, which raises both RingTimeout
                // and RingTimeoutString.
                RingTimeout = InputValueValidator.ConvertToByteValid(value, RingTimeout);
                OnPropertyChanged("RingTimeoutString");
            }
        }
        public string RingTimeoutDescription
        {
            get { return Localization.MaximumTimeInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin; }
        }
        public string RingTimeoutToolTip
        {
            // The tooltip uses its own localized string rather than repeating the description,
            // unlike the other settings here.
            get { return Localization.MaximumTimeWhileInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin; }
        }

        #endregion

        #region TuWaitRingModem

        private uint _tuWaitRingModem;
        public uint TuWaitRingModem
        {
            get
            {
                return _tuWaitRingModem;
            }
            set
            {
                _tuWaitRingModem = value;
                OnPropertyChanged("TuWaitRingModem");
                OnPropertyChanged("TuWaitRingModemString");
            }
        }
        public string TuWaitRingModemString
        {
            get
            {
                return TuWaitRingModem.ToString();
            }
            set
            {
                // Same parse-and-assign pattern as RingTimeoutString, within the uint range.
                TuWaitRingModem = InputValueValidator.ConvertToUint32Valid(value, TuWaitRingModem);
                OnPropertyChanged("TuWaitRingModemString");
            }
        }
        public string TuWaitRingModemDescription
        {
            get { return Localization.TuWaitRingModemPropertyDescription; }
        }
        public string TuWaitRingModemToolTip
        {
            get { return TuWaitRingModemDescription; }
        }
        #endregion
    }
}
