// Stand-in for Microsoft.Office.Interop.Excel.Worksheet: a sheet of an EPPlus package; SaveAs writes
// the whole workbook to an .xlsx file.
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly Workbook _workbook;

        internal ExcelWorksheet Sheet { get; }

        internal Worksheet(Workbook workbook, ExcelWorksheet sheet)
        {
            _workbook = workbook;
            Sheet = sheet;
        }

        public string Name => Sheet.Name;

        public void SaveAs(string Filename)
        {
            _workbook.Package.SaveAs(new FileInfo(Filename));
        }
    }
}
