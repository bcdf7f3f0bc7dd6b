// Stand-in for Microsoft.Office.Interop.Excel.Workbooks: the open workbooks of the Application
// stand-in.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        internal List<Workbook> Items { get; } = new List<Workbook>();

        public int Count => Items.Count;

        /// <summary>
        /// Opens a new workbook with one empty sheet; the template argument is not used (callers
        /// pass Type.Missing).
        /// </summary>
        public Workbook Add(object Template)
        {
            var workbook = new Workbook();
            Items.Add(workbook);
            return workbook;
        }
    }
}
