// Stand-in for Microsoft.Office.Interop.Excel.Application (the spreadsheet program driven through
// its interop): it holds the workbooks in memory and writes them with EPPlus; no program is started.
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Application : _Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; }

        /// <summary>
        /// The sheet of the workbook added last; null while there is none.
        /// </summary>
        public object ActiveSheet => Workbooks.Items.LastOrDefault()?.ActiveSheet;

        /// <summary>
        /// The columns of the active sheet.
        /// </summary>
        public Range Columns => new Range(Workbooks.Items.LastOrDefault()?.ActiveSheet);

        /// <summary>
        /// Kept only: there is no program window to show.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Closes every workbook without saving.
        /// </summary>
        public void Quit()
        {
            foreach (var workbook in Workbooks.Items.ToList())
                workbook.Close();
            Workbooks.Items.Clear();
        }
    }
}
