/*
 * A window that hosts a wizard. Its constructor links the given navigator both ways: it sets the
 * navigator's Dialog to this window and makes the navigator the DataContext for the XAML bindings.
 */
using System;
using System.Windows;

namespace PeldeZa.Encs.Common
{
    public partial class WizardDialog : Window
    {
        private WizardPageNavigator _pageNavigator;

        public WizardPageNavigator PageNavigator
        {
            get
            {
                return _pageNavigator;
            }
            // Setting this replaces only the field. The DataContext and the navigator's Dialog
            // stay as the constructor set them.
            set
            {
                _pageNavigator = value;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardDialog"/> class.
        /// </summary>
        /// <param name="pageNavigator">Wizard navigator.</param>
        public WizardDialog(WizardPageNavigator pageNavigator)
        {
            InitializeComponent();

            _pageNavigator = pageNavigator;
            _pageNavigator.Dialog = this;
            DataContext = _pageNavigator;
        }
    }
}
