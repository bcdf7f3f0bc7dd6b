// Stand-in for Microsoft.Office.Interop.Excel.Range, only as the Columns of a sheet: ColumnWidth
// is the sheet's column width.
namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet _sheet;

        internal Range(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public object ColumnWidth
        {
            get { return _sheet?.Sheet.DefaultColWidth; }
            set
            {
                if (_sheet != null)
                    _sheet.Sheet.DefaultColWidth = System.Convert.ToDouble(value);
            }
        }
    }
}
