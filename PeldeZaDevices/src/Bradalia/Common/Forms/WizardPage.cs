/*
 * Builds wizard navigation as a tree of pages. Each page holds one control, a link back to its
 * previous page and an array of next pages. SelectedNextPageIndex chooses which branch NextPage
 * follows. CreateSequence chains controls into a linear run, and CreateMultipleChoice puts a
 * branching page in front of several such runs. Number and Count walk from FirstPage along the
 * selected branches, and Reset and Dispose recurse into every branch.
 */
using System;
using System.Collections.Generic;
namespace Bradalia.Common.Forms
{
  public class WizardPage : IDisposable
  {
    private WizardPageControl _control;
    private WizardPage _previousPage;
    /// <summary>
    /// An empty array marks the page as last.
    /// </summary>
    private WizardPage[] _nextPages = new WizardPage[0];
    private int _selectedNextPageIndex;

    #region Ctor
    protected WizardPage() { }
    /// <summary>
    /// Sets the control's Page back-reference and makes this page the previous page of each child,
    /// so that links work in both directions.
    /// </summary>
    private WizardPage(WizardPageControl control, params WizardPage[] nextPages)
    {
      if (control == null) throw new ArgumentNullException("control");
      _control = control;
      _control.Page = this;
      _nextPages = nextPages ?? new WizardPage[0];
      foreach (var p in _nextPages) p._previousPage = this;
    }
    #endregion

    #region PROPERTIES
    public WizardPageControl Control { get { return _control; } }
    public WizardPage NextPage { get { return _nextPages.Length == 0 ? null : _nextPages[SelectedNextPageIndex]; } }
    public WizardPage PreviousPage { get { return _previousPage; } }
    public int SelectedNextPageIndex
    { 
      get { return _selectedNextPageIndex; } 
      set  
        {
          _selectedNextPageIndex = value;
        }
    }
    public WizardPage FirstPage
    {
      get { var page = this; while (!page.IsFirst) page = page._previousPage; return page; }
    }
    public bool IsFirst { get { return _previousPage == null; } }
    public bool IsLast { get { return _nextPages.Length == 0; } }
    /// <summary>
    /// Counts steps from the first page along the selected branches. For example, the third page of
    /// a three-control sequence returns 3.
    /// </summary>
    public int Number
    {
      get
      {
        int n = 1;
        var page = FirstPage;
        while (page != this)
        {
          page = page.NextPage;
          n++;
        }
        return n;
      }
    }
    /// <summary>
    /// Gives the length of the currently selected path. For CreateMultipleChoice(c, [a, b], [d])
    /// with index 0, the path is c, a, b, so Count is 3. With index 1 the path is c, d, so Count is
    /// 2.
    /// </summary>
    public int Count
    {
      get
      {
        int n = 1;
        var page = FirstPage;
        while (!page.IsLast)
        {
          page = page.NextPage;
          n++;
        }
        return n;
      }
    }
    #endregion

    #region PUBLIC
    /// <summary>
    /// Resets every branch, not only the selected one.
    /// </summary>
    public void Reset()
    {
      Control.Reset();
      foreach (var p in _nextPages) p.Reset();
    }

    public void Dispose() { Dispose(true); }

    private void Dispose(Boolean disposing)
    {
      if (disposing)
      {
        if (_control != null) _control.Dispose();
        foreach (var p in _nextPages) p.Dispose();
      }
    }
    #endregion

    #region STATIC PUBLIC
    public static WizardPage CreateSequence(params WizardPageControl[] controls)
         {
           if (controls == null) throw new ArgumentNullException("controls");
           return CreatePage(controls, 0);
         }

    public static WizardPage CreateMultipleChoice(WizardPageControl control, params WizardPageControl[][] sequences)
         {
           if (control == null) throw new ArgumentNullException("control");
           // At least one branch is required.
           if (sequences.Length < 1) throw new ArgumentException();
           var pages = new List<WizardPage>();
           foreach (var sequence in sequences) pages.Add(CreateSequence(sequence));
           return new WizardPage(control, pages.ToArray());
         }

    /// <summary>
    /// Recursion builds the chain from the end backwards. For three controls, page 2 is created
    /// with no next pages, then page 1 links to it, then page 0 links to page 1.
    /// </summary>
    private static WizardPage CreatePage(WizardPageControl[] controls, int index)
         {
           return index + 1 < controls.Length ? new WizardPage(controls[index], CreatePage(controls, index + 1))
                                              : new WizardPage(controls[index]);
         }
    #endregion
  }
}
