/*
 * Pairs an answer with a delay and a new status number for a parent command, and is a member of
 * that command's SocketNextStates. Description combines the delay and the status through a
 * localized format string, and the setters of either one raise Description too. The remove command
 * takes the item out of its parent's list. RemoveAnswer swaps the answer when CommandsSettings
 * deletes the original.
 */
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class SocketNextState : NotifyPropertyChanged
    {
        AnswerSettings _answer;
        ushort _timeToNextCommand;
        byte _newStatus;
        bool _isEditing;

        CommandSettings _parentCommand { get; set; }

        public AnswerSettings Answer
        {
            get { return _answer; }
            set { _answer = value; OnPropertyChanged("Answer"); }
        }

        public ushort TimeToNextCommand
        {
            get { return _timeToNextCommand; }
            set { _timeToNextCommand = value; OnPropertyChanged("TimeToNextCommand"); OnPropertyChanged("TimeToNextCommandString"); OnPropertyChanged("Description"); }
        }

        public string TimeToNextCommandString
        {
            get { return TimeToNextCommand.ToString(); }
            set { TimeToNextCommand = InputValueValidator.ConvertToUint16Valid(value, TimeToNextCommand); OnPropertyChanged("TimeToNextCommandString"); }
        }

        public byte NewStatus
        {
            get { return _newStatus; }
            // Clamps to at least 1: assigning 0 stores 1, and 1 to 255 pass unchanged.
            set { _newStatus = value<1 ? (byte)1 : value; 
                    OnPropertyChanged("NewStatus");
                    OnPropertyChanged("NewStatusString"); 
                    OnPropertyChanged("Description");
            }
        }

        public string NewStatusString
        {
            get { return NewStatus.ToString(); }
            set { NewStatus = InputValueValidator.ConvertToByteValid(value, NewStatus); OnPropertyChanged("NewStatusString"); }
        }

        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; OnPropertyChanged("IsEditing"); }
        }

        public string Description
        {
            // Both numbers are padded to two digits: a delay of 5 and a status of 3 give "05" and
            // "03", while 120 stays "120".
            get { return string.Format(Localization.SocketNextStatePropertyFullDescription, TimeToNextCommand.ToString().PadLeft(2, '0'), NewStatus.ToString().PadLeft(2, '0')); }
        }

        public DelegateCommand RemoveStateSocket { get; set; }
        void RemoveCurrentStateSocket()
        {
            // Edit mode is closed before the item leaves the parent's list.
            IsEditing = false;
            _parentCommand.SocketNextStates.Remove(this);
        }

        public DelegateCommand EditAnswer { get; set; }
        void EditCurrentAnswer()
        {
            IsEditing = !IsEditing;
        }

        public SocketNextState(AnswerSettings answer, CommandSettings parentCommand)
        {
            _parentCommand = parentCommand;
            // The backing field is set directly, so no Answer change is raised during
            // construction.
            _answer = answer;

            // Goes through the setter, so the clamp and notifications apply; the delay stays 0.
            NewStatus = 1;

            RemoveStateSocket = new DelegateCommand
            (
                p =>
                {
                    RemoveCurrentStateSocket();
                }
            );

            EditAnswer = new DelegateCommand
            (
                p => 
                {
                    EditCurrentAnswer();
                }
            );

            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.DeleteTheConditionOfANewStateOfTheSocket, RemoveStateSocket));
        }

        /// <summary>
        /// Replaces rather than deletes: the transition keeps its delay and status and only points
        /// at the new answer.
        /// </summary>
        public void RemoveAnswer(AnswerSettings newAnswer)
        {
            Answer = newAnswer;
            IsEditing = false;
        }

    }
}
