using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using EnsCommon;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Runs a wizard's steps in the WizardDialog: the current step's view, and Back, Next, Finish
    /// and Cancel, each available only when the steps allow it.
    /// </summary>
    public class WizardPageNavigator : NotifyPropertyChanged
    {
        private readonly List<WizardPage> _pages;
        private readonly List<WizardPageControl> _controls;
        private int _index;

        public WizardDialog Dialog { get; set; }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand NextCommand { get; }
        public DelegateCommand FinishCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public WizardPage CurrentPage => _pages.Count > 0 ? _pages[_index] : null;

        public UserControl CurrentControl => CurrentPage?.Control;

        public WizardPageNavigator(IEnumerable<WizardPageControl> controls)
        {
            _controls = controls.ToList();
            _pages = _controls.Select(c => new WizardPage(c)).ToList();
            for (int i = 0; i < _pages.Count; i++)
            {
                _pages[i].IsFirst = i == 0;
                _pages[i].IsLast = i == _pages.Count - 1;
                _pages[i].PreviousPage = i > 0 ? _pages[i - 1] : null;
                _pages[i].NextPage = i < _pages.Count - 1 ? _pages[i + 1] : null;
            }

            BackCommand = new DelegateCommand(p => Navigate(-1), p => CurrentPage != null && !CurrentPage.IsFirst);
            NextCommand = new DelegateCommand(p => Navigate(1), p => CurrentPage != null && !CurrentPage.IsLast && _controls[_index].ReadyNext() && CurrentPage.ReadyNext());
            FinishCommand = new DelegateCommand(p => Finish(), p => CurrentPage != null && CurrentPage.IsLast && CurrentPage.IsReady());
            CancelCommand = new DelegateCommand(p => Close(false));

            CurrentPage?.InitPage();
        }

        /// <summary>
        /// The steps call this when what they hold changed, so the buttons follow.
        /// </summary>
        public void UpdateStepAvailability()
        {
            BackCommand.RaiseCanExecuteChanged();
            NextCommand.RaiseCanExecuteChanged();
            FinishCommand.RaiseCanExecuteChanged();
        }

        private void Navigate(int step)
        {
            CurrentPage.FinishPage();
            _index += step;
            CurrentPage.InitPage();
            OnPropertyChanged(nameof(CurrentPage));
            OnPropertyChanged(nameof(CurrentControl));
            UpdateStepAvailability();
        }

        private void Finish()
        {
            CurrentPage.FinishPage();
            foreach (var page in _pages)
                page.Finish();
            Close(true);
        }

        private void Close(bool result)
        {
            if (Dialog != null)
                Dialog.DialogResult = result;
        }
    }
}
