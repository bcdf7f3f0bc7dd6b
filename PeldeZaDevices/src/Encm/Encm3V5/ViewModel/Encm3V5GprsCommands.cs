/*
 * Owns the GPRS script of one device view model: the command, answer and message lists, a
 * reference to the state table, and add/remove DelegateCommands offered through three context
 * menus. Removing a command or answer first moves every reference to it elsewhere: states drop the
 * command, socket conditions and the modem no-carrier answer switch to a replacement answer, the
 * modem reset command switches to a replacement command, and only then is the item taken out of
 * the list. The item to remove is read from the remove command's sender property. States is null
 * until assigned from outside, and command removal reads it.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsCommands : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model, used to reach GprsSettings.modem when a removed command or answer is
        /// the selected reset command or no-carrier answer.
        /// </summary>
        public Encm3V5ViewModel viewModel { get; set; }
        public ObservableCollection<Encm3V5GprsCommand> Commands { get; set; }
        public ObservableCollection<Encm3V5GprsAnswer> Answers { get; set; }
        public ObservableCollection<Encm3V5GprsMessage> Messages { get; set; }
        /// <summary>
        /// Null until set from outside; RemoveCurrentCommand reads States.states, so it must be
        /// assigned before a command is removed.
        /// </summary>
        private Encm3V5GprsStates _states = null;
        public Encm3V5GprsStates States 
        {
            get { return _states; }
            set 
            {
                _states = value;
                OnPropertyChanged("States");
            }
        }

        public ObservableCollection<ContextMenuItem> CommandsContextMenuItems { get; set; }
        public DelegateCommand AddCommand { get; set; }
        private void AddNewCommand()
        {
            // Each new command gets this object as parent so it can reach Answers and viewModel.
            Commands.Add(new Encm3V5GprsCommand(this));
        }

        public DelegateCommand RemoveCommand { get; set; }
        private bool CanRemoveCurrentCommand()
        {
            // At least two commands are required, so one remains after removal and a replacement
            // exists at index 0 or 1.
            if (Commands.Count <= 1)
                return false;
            return true;
        }
        private void RemoveCurrentCommand()
        {
            // The target is the object stored in the command's sender property, cast to a command.
            Encm3V5GprsCommand rc = (Encm3V5GprsCommand)RemoveCommand.sender;
            int index = Commands.IndexOf(rc);
            // An object not in the list leaves everything unchanged.
            if (index < 0) return;
            // The replacement is the first command, or the second when the first is being removed:
            // removing index 0 of [A,B,C] picks B, removing index 2 picks A.
            Encm3V5GprsCommand newCmd = Commands[0];
            if( index == 0 )
                newCmd = Commands[1];

            //Для всех состояний которые ссылаються на данную команду обнуляем ее
            States.states.Where(x => x.Command == rc).ForEach(x => x.RemoveCommand());

            //Если команда сброса выбраная в настройках модема является удаляемой то сброс назначаем на первую команду
            if (viewModel.GprsSettings.modem.ResetCommand == rc)
            {
                // References are redirected before RemoveAt, so no setting is left pointing at a
                // command that is no longer listed.
                viewModel.GprsSettings.modem.ResetCommand = newCmd;
            }
            Commands.RemoveAt(index);
        }

        public ObservableCollection<ContextMenuItem> AnswersContextMenuItems { get; set; }
        public DelegateCommand AddAnswer { get; set; }
        private void AddNewAnswer()
        {
            // New answers take a fixed placeholder name.
            Answers.Add(new Encm3V5GprsAnswer("New answer"));
        }

        public DelegateCommand RemoveAnswer { get; set; }
        private bool CanRemoveCurrentAnswer()
        {
            // Same rule as for commands: two answers are needed so a replacement exists.
            if (Answers.Count <= 1)
                return false;
            return true;
        }
        private void RemoveCurrentAnswer()
        {
            Encm3V5GprsAnswer ra = (Encm3V5GprsAnswer)RemoveAnswer.sender;
            int index = Answers.IndexOf(ra);
            if (index < 0) return;
            // The replacement is chosen as for commands: the first answer, or the second when the
            // first is removed.
            Encm3V5GprsAnswer newAnswer = Answers[0];
            if (index == 0)
                newAnswer = Answers[1];

            //Для всех последующих состояний сокета которые имеют команду с данным ответом изменить ответ на другой
            Commands.ToList().ForEach(x =>
            {
                // Unlike states, conditions are not cleared but switched to the replacement
                // answer, which also closes any open answer editor.
                x.SocketNextStates.Where(s => s.Answer == ra).ForEach(s =>
                {
                    s.RemoveAnswer(newAnswer);
                });
            });

            //Если ответ на обрыв линии связи выбранный в настройках модема является удаляемым то обрыв линии назначаем на первый ответ
            if (viewModel.GprsSettings.modem.NoCarrierAnswer == ra)
            {
                viewModel.GprsSettings.modem.NoCarrierAnswer = newAnswer;
            }

            // Removal comes last, after every reference was moved to newAnswer.
            Answers.RemoveAt(index);
        }

        public ObservableCollection<ContextMenuItem> MessagesContextMenuItems { get; set; }
        public DelegateCommand AddMessage { get; set; }
        private void AddNewMessage()
        {
            Messages.Add(new Encm3V5GprsMessage(this));
            // Adding may take the list from empty to one item, so the remove command is told to
            // re-query CanRemoveCurrentMessage.
            RemoveMessage.RaiseCanExecuteChanged();
        }

        public DelegateCommand RemoveMessage { get; set; }
        private bool CanRemoveCurrentMessage()
        {
            // Messages have no minimum; the last one can be removed.
            if (Messages.Count <= 0)
                return false;
            return true;
        }
        private void RemoveCurrentMessage()
        {
            Encm3V5GprsMessage rm = (Encm3V5GprsMessage)RemoveMessage.sender;
            int index = Messages.IndexOf(rm);
            if (index < 0) return;
            Messages.RemoveAt(index);
        }

        public Encm3V5GprsCommands(Encm3V5ViewModel parentEncm3V5ViewModel)
        {
            // All three lists start empty, so command and answer removal stay disabled until a
            // list holds two items; States is not created here.
            viewModel = parentEncm3V5ViewModel;

            //Инициализация свойств команд 
            Commands = new ObservableCollection<Encm3V5GprsCommand>();

            Answers = new ObservableCollection<Encm3V5GprsAnswer>();

            //Инициализация свойств сообщений
            Messages = new ObservableCollection<Encm3V5GprsMessage>();

            // Each DelegateCommand ignores its parameter; the remove commands pair their action
            // with the matching CanRemove check, and each menu lists Add before Remove.
            AddCommand = new DelegateCommand(a => { AddNewCommand(); });
            RemoveCommand = new DelegateCommand(a => { RemoveCurrentCommand(); }, p => { return CanRemoveCurrentCommand(); });
            CommandsContextMenuItems = new ObservableCollection<ContextMenuItem>();
            CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddCommand)); //Добавить
            CommandsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveCommand)); //Удалить

            AddAnswer = new DelegateCommand(a => { AddNewAnswer(); });
            RemoveAnswer = new DelegateCommand(a => { RemoveCurrentAnswer(); }, p => { return CanRemoveCurrentAnswer(); });
            AnswersContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAnswer)); //Добавить
            AnswersContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAnswer)); //Удалить

            AddMessage = new DelegateCommand(a => { AddNewMessage(); });
            RemoveMessage = new DelegateCommand(a => { RemoveCurrentMessage(); }, p => { return CanRemoveCurrentMessage(); });
            MessagesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddMessage)); //Добавить
            MessagesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveMessage)); //Удалить
        }
    }
}
