/*
 * Holds four byte-sized GPRS state values and a 16-bit timeout for data binding, each paired with
 * a string property that a text field can edit. Writing a string passes it to InputValueValidator
 * along with the current numeric value, then stores the result through the numeric setter, so both
 * names are announced to listeners. A collection of GprsState items sits alongside and is created
 * empty on construction.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GprsStates : NotifyPropertyChanged
    {
        /// <summary>
        /// These backing fields should be written only through their numeric setters, which raise
        /// the change events; assigning a field directly skips notification.
        /// </summary>
        private byte _PPPState;
        private byte _RINGState;
        private byte _CloseSocketState;
        private byte _WaitRingState;
        private ushort _Timeout;

        public byte PPPState
        {
            set
            {
                _PPPState = value;
                // The names are plain strings and must match the property names exactly, or a
                // rename leaves bindings without updates.
                OnPropertyChanged("PPPState");
                // The string twin is also raised here because PPPStateString has no field of its
                // own and is computed from this value.
                OnPropertyChanged("PPPStateString");

            }
            get
            {
                return _PPPState;
            }
        }

        public string PPPStateString
        {
            get
            {
                return PPPState.ToString();
            }
            set
            {
                // Goes through the PPPState setter rather than _PPPState, so the byte and string
                // notifications both fire; the current value is the converter's second argument.
                PPPState = InputValueValidator.ConvertToByteValid(value, PPPState);
                // The setter above already raised PPPStateString, so listeners see it twice.
                OnPropertyChanged("PPPStateString");

            }
        }

        public byte RINGState
        {
            set
            {
                _RINGState = value;
                OnPropertyChanged("RINGState");
                OnPropertyChanged("RINGStateString");

            }
            get
            {
                return _RINGState;
            }
        }


        public string RINGStateString
        {
            get
            {
                return RINGState.ToString();
            }
            set
            {
                RINGState = InputValueValidator.ConvertToByteValid(value, RINGState);
                OnPropertyChanged("RINGStateString");

            }
        }
        public byte CloseSocketState
        {
            set
            {
                _CloseSocketState = value;
                OnPropertyChanged("CloseSocketState");
                OnPropertyChanged("CloseSocketStateString");

            }
            get
            {
                return _CloseSocketState;
            }
        }


        public string CloseSocketStateString
        {
            get
            {
                return CloseSocketState.ToString();
            }
            set
            {
                CloseSocketState = InputValueValidator.ConvertToByteValid(value, CloseSocketState);
                OnPropertyChanged("CloseSocketStateString");

            }
        }

        public byte WaitRingState
        {
            set
            {
                _WaitRingState = value;
                OnPropertyChanged("WaitRingState");
                OnPropertyChanged("WaitRingStateString");

            }
            get
            {
                return _WaitRingState;
            }
        }


        public string WaitRingStateString
        {
            get
            {
                return WaitRingState.ToString();
            }
            set
            {
                WaitRingState = InputValueValidator.ConvertToByteValid(value, WaitRingState);
                OnPropertyChanged("WaitRingStateString");

            }
        }

        /// <summary>
        /// Unlike the four state bytes, Timeout is a ushort (0 to 65535), so its string twin uses
        /// the 16-bit converter.
        /// </summary>
        public ushort Timeout
        {
            set
            {
                _Timeout = value;
                OnPropertyChanged("Timeout");
                OnPropertyChanged("TimeoutString");

            }
            get
            {
                return _Timeout;
            }
        }


        public string TimeoutString
        {
            get
            {
                return Timeout.ToString();
            }
            set
            {
                Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout);
                OnPropertyChanged("TimeoutString");

            }
        }


        /// <summary>
        /// This is an auto property, so assigning a new collection raises no change event and a
        /// binding is not told of the replacement.
        /// </summary>
        public ObservableCollection<GprsState> states
        {
            set;
            get;
        }


        public GprsStates()
        {
            // Creating it here means states is not null on a freshly built object; it starts
            // empty.
            states = new ObservableCollection<GprsState>();
        }
    }
}
