/*
 * Holds the list of state slots plus five numeric settings, each with a string twin for text
 * input. Setting a number raises change for both forms. Setting the text parses it through
 * InputValueValidator, with the current value passed along, then raises the text property again.
 * CommandsSettings reads states when a command or answer is removed, to clear or redirect
 * references.
 */
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class StatesSettings : NotifyPropertyChanged
    {
        byte _PPPState;
        byte _RINGState;
        byte _CloseSocketState;
        byte _WaitRingState;
        ushort _Timeout;

        /// <summary>
        /// Starts empty; entries are added from outside this class.
        /// </summary>
        public ObservableCollection<StateSettings> states { get; set; }

        public byte PPPState
        {
            get { return _PPPState; }
            set { _PPPState = value; OnPropertyChanged("PPPState"); OnPropertyChanged("PPPStateString"); }
        }
        
        public string PPPStateString
        {
            get { return PPPState.ToString(); }
            // The target is byte, so accepted values lie in 0 to 255; the same holds for the other
            // three state strings.
            set { PPPState = InputValueValidator.ConvertToByteValid(value, PPPState); OnPropertyChanged("PPPStateString"); }
        }

        public byte RINGState
        {
            get { return _RINGState; }
            set { _RINGState = value; OnPropertyChanged("RINGState"); OnPropertyChanged("RINGStateString"); }
        }
        
        public string RINGStateString
        {
            get { return RINGState.ToString(); }
            set { RINGState = InputValueValidator.ConvertToByteValid(value, RINGState); OnPropertyChanged("RINGStateString"); }
        }

        public byte CloseSocketState
        {
            get { return _CloseSocketState; }
            set { _CloseSocketState = value; OnPropertyChanged("CloseSocketState"); OnPropertyChanged("CloseSocketStateString"); }
        }
        
        public string CloseSocketStateString
        {
            get { return CloseSocketState.ToString(); }
            set { CloseSocketState = InputValueValidator.ConvertToByteValid(value, CloseSocketState); OnPropertyChanged("CloseSocketStateString"); }
        }

        public byte WaitRingState
        {
            get { return _WaitRingState; }
            set { _WaitRingState = value; OnPropertyChanged("WaitRingState"); OnPropertyChanged("WaitRingStateString"); }
        }
        
        public string WaitRingStateString
        {
            get { return WaitRingState.ToString(); }
            set { WaitRingState = InputValueValidator.ConvertToByteValid(value, WaitRingState); OnPropertyChanged("WaitRingStateString"); }
        }

        public ushort Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; OnPropertyChanged("Timeout"); OnPropertyChanged("TimeoutString"); }
        }
        
        public string TimeoutString
        {
            get { return Timeout.ToString(); }
            // Timeout is a ushort, so text is converted into the range 0 to 65535.
            set { Timeout = InputValueValidator.ConvertToUint16Valid(value, Timeout); OnPropertyChanged("TimeoutString"); }
        }

        /// <summary>
        /// All numbers default to 0 until assigned.
        /// </summary>
        public StatesSettings()
        {
            states = new ObservableCollection<StateSettings>();
        }

    }
}
