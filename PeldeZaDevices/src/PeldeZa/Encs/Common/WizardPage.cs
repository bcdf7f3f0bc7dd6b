using System;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// The wizard page.
    /// </summary>
    public class WizardPage : IDisposable
    {
        /// <summary>
        /// Null only when a derived class uses the protected constructor. Any member that forwards
        /// to the control throws if that class does not set it.
        /// </summary>
        private WizardPageControl _control;

        /// <summary>
        /// Gets the control of the page.
        /// </summary>
        /// <value>The control.</value>
        public System.Windows.Controls.UserControl Control
        {
            get
            {
                return _control.Control;
            }
        }

        /// <summary>
        /// Determines if the page is ready.
        /// </summary>
        /// <returns><c>true</c> if the page is ready, <c>false</c> otherwise.</returns>
        public bool IsReady()
        {
            return _control.IsReady();
        }

        /// <summary>
        /// Determines whether the user can advance to the next page.
        /// </summary>
        /// <returns><c>true</c>, if user can advance to the next page, <c>false</c> otherwise.</returns>
        public bool ReadyNext()
        {
            // Checks the next page's readiness, not this page's. Throws NullReferenceException
            // when NextPage is null, as on a last page with no successor.
            return NextPage.IsReady();
        }

        /// <summary>
        /// Gets or sets the next page in the sequence.
        /// </summary>
        /// <value>The next page.</value>
        public WizardPage NextPage { get; set; }

        /// <summary>
        /// Gets or sets the previous page in the sequence.
        /// </summary>
        /// <value>The previous page.</value>
        public WizardPage PreviousPage { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="WizardPage"/> is the first page in the sequence.
        /// </summary>
        /// <value><c>true</c> if first page is true; otherwise, <c>false</c>.</value>
        public bool IsFirst { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="WizardPage"/> is the last page in the sequence.
        /// </summary>
        /// <value><c>true</c> if last page is true; otherwise, <c>false</c>.</value>
        public bool IsLast { get; set; }

        /// <summary>
        /// Inits the page when navigated next or back.
        /// </summary>
        public virtual void InitPage()
        {
            _control.AfterNavigate();
        }

        /// <summary>
        /// Finishes the page when user hit OK, back or next button.
        /// </summary>
        public virtual void FinishPage()
        {
            _control.BeforeNext();
        }

        /// <summary>
        /// Finish the Wizard Session.
        /// </summary>
        public void Finish()
        {
            _control.Finish();
        }

        protected WizardPage()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPage"/> class.
        /// </summary>
        /// <param name="control">Control.</param>
        public WizardPage(WizardPageControl control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            _control = control;
            // Links the control back to its page so the control can reach page state such as
            // NextPage.
            _control.Page = this;
        }

        #region IDispoable implementation

        /// <summary>
        /// Dispose the WizardPage.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) does nothing at present, and there is no finalizer.
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
