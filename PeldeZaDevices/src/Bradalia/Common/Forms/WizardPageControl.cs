/*
 * Base class for a wizard page's UI. CanProceed raises CanProceedChanged only when its value
 * actually changes, and the hosting wizard uses this to enable Next and Finish. AfterNavigate and
 * Reset are empty hooks for subclasses.
 */
using System;
using System.Windows.Forms;
namespace Bradalia.Common.Forms
{
  public class WizardPageControl : UserControl
  {
    /// <summary>
    /// Starts as true, so a page allows moving on unless it clears this flag.
    /// </summary>
    private Boolean _canProceed = true;

    #region Ctor
    public WizardPageControl() { }
    #endregion

    #region PUBLIC
    public virtual WizardPage Page { get; set; }

    public Boolean CanProceed
    {
      get { return _canProceed; }
      set
      {
        if (_canProceed != value)
        {
          _canProceed = value;
          OnCanProceedChanged(EventArgs.Empty);
        }
      }
    }

    public event EventHandler CanProceedChanged;

    public virtual void AfterNavigate() { }
    public virtual void Reset() { }

    protected virtual void OnCanProceedChanged(EventArgs e)
    {
      var h = CanProceedChanged;
      if (h != null) h(this, e);
    }
    #endregion
  }
}
