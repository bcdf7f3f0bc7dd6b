/*
 * Code-behind for an editor of a list of answers: it binds the view to the given AnswersSettings
 * and lets Add and Remove buttons grow the list up to ten entries or shrink it from the end.
 */
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using PeldeZa.Properties;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для AnswersView.xaml
    /// </summary>
    public partial class AnswersView : UserControl
    {
        private AnswersSettings _answers;
        #region [Public methods]
        public AnswersView(AnswersSettings answers)
        {
            _answers = answers;
            InitializeComponent();
            DataContext = _answers;            
        }
        #endregion

        #region [Events]
        private void AddAnswer(object sender, RoutedEventArgs e)
        {
            // At ten answers, further adds are ignored, so the list never holds more than ten
            // entries.
            if (_answers.ListAnswers.Count >= 10)
                return;
            Answer answer = new Answer(Localization.Answer);
            _answers.ListAnswers.Add(answer);            
        }

        private void RemoveAnswer(object sender, RoutedEventArgs e)
        {
            // Removal always takes the last answer, and an empty list is left unchanged.
            if(_answers.ListAnswers.Count == 0)
                return;
            _answers.ListAnswers.RemoveAt(_answers.ListAnswers.Count - 1);
        }
        #endregion
    }
}
