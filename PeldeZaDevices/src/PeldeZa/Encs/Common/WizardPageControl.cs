using System.Windows.Controls;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// One step of a WPF wizard: the view it shows (Control) and the hooks the navigator calls when
    /// the step is entered, left or the wizard finishes. A step is ready and lets the user go on
    /// unless it says otherwise.
    /// </summary>
    public class WizardPageControl : NotifyPropertyChanged
    {
        public UserControl Control { get; set; }

        /// <summary>
        /// The page that places this step in the sequence; set by WizardPage.
        /// </summary>
        public WizardPage Page { get; set; }

        public virtual bool IsReady()
        {
            return true;
        }

        public virtual bool ReadyNext()
        {
            return true;
        }

        public virtual void AfterNavigate()
        {
        }

        public virtual void BeforeNext()
        {
        }

        public virtual void Finish()
        {
        }

        public virtual void Reset()
        {
        }
    }
}
