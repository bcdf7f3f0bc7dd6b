/*
 * Represents one condition of a GPRS command: an answer from the shared answer list together with
 * a delay before the next command and a new status number, shown through a localized description.
 * It lives in the SocketNextStates list of its parent command and removes itself from there.
 * NewStatus is kept at 1 or more, and the IsEditing flag, toggled by EditAnswer, is cleared
 * whenever the condition is removed or its answer replaced.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsSocketNextState : NotifyPropertyChanged
    {
        #region Приватные свойства
        /// <summary>
        /// Command whose SocketNextStates list holds this condition.
        /// </summary>
        private Encm3V5GprsCommand _parentCommand { get; set; }
        private Encm3V5GprsAnswer _answer;
        private UInt16 _timeToNextCommand;
        private byte _newStatus;
        #endregion

        #region Открытые свойства
        public Encm3V5GprsAnswer Answer
        {
            get { return _answer; }
            // Description does not contain the answer, so only Answer is raised here.
            set { _answer = value; OnPropertyChanged("Answer"); }
        }

        public UInt16 TimeToNextCommand
        {
            get { return _timeToNextCommand; }
            set 
            { 
                _timeToNextCommand = value;
                OnPropertyChanged("TimeToNextCommand");
                OnPropertyChanged("TimeToNextCommandString");
                // Description embeds this value, so it is refreshed too.
                OnPropertyChanged("Description");
            }
        }
        public string TimeToNextCommandString
        {
            get { return TimeToNextCommand.ToString(); }
            set
            {
               // Converts text via InputValueValidator with the current delay as second argument;
               // the numeric setter raises the other notifications.
               TimeToNextCommand = InputValueValidator.ConvertToUint16Valid(value, TimeToNextCommand);
               OnPropertyChanged("TimeToNextCommandString");
            }
        }

        public byte NewStatus
        {
            get { return _newStatus; }
            set 
            { 
                // Status 0 is raised to 1 and other values are kept: setting 0 stores 1, setting 5
                // stores 5; text input reaches this clamp through NewStatusString as well.
                _newStatus = value < 1 ? (byte)1 : value;
                OnPropertyChanged("NewStatus");
                OnPropertyChanged("NewStatusString");
                OnPropertyChanged("Description");
            }
        }
        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set
            {
                NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus);
                OnPropertyChanged("NewStatusString");
            }
        }
        #endregion

        public DelegateCommand RemoveStateSocket { get; set; }
        private void RemoveCurrentStateSocket()
        {
            // The editor flag is cleared before the condition leaves the parent's list.
            IsEditing = false;
            _parentCommand.SocketNextStates.Remove(this);
        }

        public DelegateCommand EditAnswer { get; set; }
        private void EditCurrentAnswer()
        {
            // Toggles the answer editor on each invocation.
            IsEditing = !IsEditing; 
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; OnPropertyChanged("IsEditing"); }
        }

        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

        public string Description
        {
            get
            {
                // With TimeToNextCommand 7 and NewStatus 3 the template receives 07 and 03;
                // three-digit values stay unpadded.
                return string.Format(Localization.SocketNextStatePropertyFullDescription, 
                    TimeToNextCommand.ToString().PadLeft(2, '0'),
                    NewStatus.ToString().PadLeft(2, '0'));
            }
        }

        public Encm3V5GprsSocketNextState(Encm3V5GprsAnswer answer, Encm3V5GprsCommand parentCommand)
        {
            _parentCommand = parentCommand;
            // The answer is set on the field, without a change notification; NewStatus goes
            // through the setter and becomes 1, while TimeToNextCommand stays 0.
            _answer = answer;
            NewStatus = 1;
            RemoveStateSocket = new DelegateCommand(p => { RemoveCurrentStateSocket(); });
            EditAnswer = new DelegateCommand(p => { EditCurrentAnswer(); });
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.DeleteTheConditionOfANewStateOfTheSocket, RemoveStateSocket));
        }

        public void RemoveAnswer(Encm3V5GprsAnswer newAnswer)
        {
            // Called by Encm3V5GprsCommands when this condition's answer is deleted: it switches
            // to the replacement answer and closes the editor.
            Answer = newAnswer;
            IsEditing = false;
        }
    }
}
