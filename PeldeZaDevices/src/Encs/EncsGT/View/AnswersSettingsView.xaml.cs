/*
 * Code-behind for the answer editor: it binds the control to the given CommandsSettings and
 * handles the add and remove events that change its Answers collection.
 */
using System.Windows;
using System.Windows.Controls;
using AnswerSettings = PeldeZa.Devices.Encs.EncsGT.ViewModel.AnswerSettings;
using CommandsSettings = PeldeZa.Devices.Encs.EncsGT.ViewModel.CommandsSettings;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    public partial class AnswersSettingsView : UserControl
	{
        #region private

        private CommandsSettings _commands;

        #endregion

        #region public

        public AnswersSettingsView(CommandsSettings commands)
		{
            _commands = commands;
            InitializeComponent();
            DataContext = _commands;
        }

        #endregion

        #region private

        private void AddAnswer(object sender, RoutedEventArgs e)
        {
            // At most 10 answers are allowed and further adds do nothing; each new answer takes
            // the localized Answer text as its name.
            if(_commands.Answers.Count < 10)
            {
                var answer = new AnswerSettings(Localization.Answer);
                _commands.Answers.Add(answer);
            }
        }

        private void RemoveAnswer(object sender, RoutedEventArgs e)
        {
            // Only the last answer is removed, and nothing happens when the list is empty.
            if(_commands.Answers.Count > 0)
                _commands.Answers.RemoveAt(_commands.Answers.Count - 1);
        }

        #endregion
    }
}
