/*
 * Hosts a chain of WizardPage objects and shows the current page's control above a row of Back,
 * Next, Finish and Cancel buttons. Setting Page swaps the hosted control, moves the
 * CanProceedChanged subscription to it and recomputes which buttons are visible. Previous and Next
 * only move Page along the page links. Finish and Cancel are re-raised as events, with this
 * control as the sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Bradalia.Common.Forms
{
  public partial class WizardControl : UserControl
  {
    /// <summary>
    /// This placeholder has no control, so UpdatePage hosts nothing for it. Both IsFirst and IsLast
    /// are true for it, so only Finish and Cancel are shown.
    /// </summary>
    private static readonly WizardPage EmptyPage = new DummyPage();
    private WizardPage _page = EmptyPage;
    private WizardPageControl _pageControl;

    public WizardControl()
    {
      InitializeComponent();
      // Runs before the click handlers are attached, so the buttons start out matching the
      // placeholder page.
      UpdatePage();
      previousButton.Click += (s, e) => Previous();
      nextButton.Click += (s, e) => Next();
      finishButton.Click += (s, e) => Finish(this, e);
      cancelButton.Click += (s, e) => Cancel(this, e);
    }

    #region Custom PROPERTIES
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WizardPage Page
    {
      get { return _page; }
      set
      {
        // A null assignment becomes the placeholder, so Page is never null.
        _page = value ?? EmptyPage;
        UpdatePage();
      }
    }
    #endregion

    #region Custom EVENTS
    public event EventHandler Finish = (s, e) => { };
    public event EventHandler Cancel = (s, e) => { };
    #endregion

    protected override void Dispose(Boolean disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      // Disposing from FirstPage reaches every page linked forward from it, on every branch,
      // together with their controls.
      if (disposing && Page != null) Page.FirstPage.Dispose();
      base.Dispose(disposing);
    }

    private void Previous() { Page = Page.PreviousPage; }
    /// <summary>
    /// NextPage follows the branch chosen by the current page's SelectedNextPageIndex.
    /// </summary>
    private void Next() { Page = Page.NextPage; }

    private void UpdatePage()
    {
      SuspendLayout();
      previousButton.Visible = !Page.IsFirst;
      nextButton.Visible = !Page.IsLast;
      finishButton.Visible = Page.IsLast;
      // Unsubscribes the outgoing control so that it can no longer change this control's buttons
      // once it has been replaced.
      if (_pageControl != null) _pageControl.CanProceedChanged -= UpdateButtons;
      pagePanel.Controls.Clear();
      _pageControl = Page.Control;
      if (_pageControl != null)
        {
        // AfterNavigate runs before the control is docked and added to the panel.
        _pageControl.AfterNavigate();
        _pageControl.Dock = DockStyle.Fill;
        pagePanel.Controls.Add(_pageControl);
        // Brings the buttons in line with the new control's current CanProceed before listening
        // for its later changes.
        UpdateButtons();
        _pageControl.CanProceedChanged += UpdateButtons;
      }
      ResumeLayout(true);
    }

    private void UpdateButtons(object sender, EventArgs e) { UpdateButtons(); }
    private void UpdateButtons()
    {
      nextButton.Enabled = _pageControl.CanProceed;
      finishButton.Enabled = _pageControl.CanProceed;
    }

    internal void Reset()
    {
      Page = Page.FirstPage;
      // The reset cascades to every page reachable forward from the first page.
      if (Page != EmptyPage) Page.Reset();
    }

    private class DummyPage : WizardPage { }
  }
}
