/*
 * Holds the state table of the GPRS script: the list of numbered states plus four byte state
 * numbers for PPP, RING, socket close and RING wait, and a UInt16 timeout. Each number has a
 * string twin whose setter converts text through InputValueValidator with the current value as
 * second argument, and each numeric setter raises both names so numeric and text bindings stay in
 * step. Encm3V5GprsCommands scans the states list when a command is removed and clears the
 * references to it.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsStates : NotifyPropertyChanged
    {
        #region Свойства и поля
        private byte _PPPState;
        /// <summary>
        /// Raises PPPStateString too; the same pattern repeats for the other numbers below.
        /// </summary>
        public byte PPPState
        {
            get { return _PPPState; }
            set 
            {
                _PPPState = value;
                OnPropertyChanged("PPPState");
                OnPropertyChanged("PPPStateString");
            }
        }
        public string PPPStateString
        {
            get { return PPPState.ToString(); }
            set
            {
                // Conversion goes through the numeric setter, which already raised both names; the
                // extra notification repeats PPPStateString.
                PPPState = InputValueValidator.ConvertToByteValid(value, PPPState);
                OnPropertyChanged("PPPStateString");
            }
        }

        private byte _RINGState;
        public byte RINGState
        {
            get { return _RINGState; }
            set 
            {
                _RINGState = value;
                OnPropertyChanged("RINGState");
                OnPropertyChanged("RINGStateString");
            }
        }
        public string RINGStateString
        {
            get { return RINGState.ToString(); }
            set
            {
                RINGState = InputValueValidator.ConvertToByteValid(value, RINGState);
                OnPropertyChanged("RINGStateString");
            }
        }

        private byte _CloseSocketState;
        public byte CloseSocketState
        {
            get { return _CloseSocketState; }
            set 
            {
                _CloseSocketState = value;
                OnPropertyChanged("CloseSocketState");
                OnPropertyChanged("CloseSocketStateString");
            }
        }
        public string CloseSocketStateString
        {
            get { return CloseSocketState.ToString(); }
            set
            {
                CloseSocketState = InputValueValidator.ConvertToByteValid(value, CloseSocketState);
                OnPropertyChanged("CloseSocketStateString");
            }
        }
        private byte _WaitRingState;
        public byte WaitRingState
        {
            get { return _WaitRingState; }
            set 
            {
                _WaitRingState = value;
                OnPropertyChanged("WaitRingState");
                OnPropertyChanged("WaitRingStateString");
            }
        }
        public string WaitRingStateString
        {
            get { return WaitRingState.ToString(); }
            set
            {
                WaitRingState = InputValueValidator.ConvertToByteValid(value, WaitRingState);
                OnPropertyChanged("WaitRingStateString");
            }
        }

        private UInt16 _Timeout;
        /// <summary>
        /// Unlike the byte values, the timeout can hold up to 65535.
        /// </summary>
        public UInt16 Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; OnPropertyChanged("Timeout"); OnPropertyChanged("TimeoutString"); }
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
        /// The lowercase name is used as States.states by Encm3V5GprsCommands when removing a
        /// command.
        /// </summary>
        public ObservableCollection<Encm3V5GprsState> states { get; set; }
        #endregion

        #region Конструктор класса
        /// <summary>
        /// Only the list is created; all numbers start at 0.
        /// </summary>
        public Encm3V5GprsStates()
        {
            states = new ObservableCollection<Encm3V5GprsState>();
        }
        #endregion
    }
}
