// Stand-in for Microsoft.Office.Interop.Excel.Workbook: one EPPlus package with its sheets.
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        internal ExcelPackage Package { get; }

        internal Workbook()
        {
            Package = new ExcelPackage();
            ActiveSheet = new Worksheet(this, Package.Workbook.Worksheets.Add("Sheet1"));
        }

        public Worksheet ActiveSheet { get; }

        public void Close()
        {
            Package.Dispose();
        }
    }
}
