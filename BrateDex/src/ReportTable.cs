/*
 * Builds a WPF table for a report. The constructor fixes the columns and creates one row group,
 * and every row-making method appends a new row to that group, so rows appear in call order.
 * Values become text, each text becomes a formatted paragraph, and each paragraph becomes a cell.
 * Overloads fill in normal style, normal weight and zero margin. Header and empty rows use one
 * cell that spans all columns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace BrateDex
{
    public class ReportTable : Table
    {
        #region Variables
        /// <summary>
        /// The table's only row group; every row is added here.
        /// </summary>
        private TableRowGroup _rowGroup;
        #endregion

        #region ctor
        /// <summary>
        /// The first column is always added and sized by headerColumnSize; the loop adds
        /// columnCount − 1 more of columnSize. With columnCount 3 and the defaults, this gives
        /// three columns of 150 each. With columnCount 0 or 1, only the first column is made.
        /// </summary>
        public ReportTable(int columnCount, double headerColumnSize = 150, double columnSize = 150)
        {
            _rowGroup = new TableRowGroup();
            this.RowGroups.Add(_rowGroup);

            Columns.Add(new TableColumn { Width = new GridLength(headerColumnSize) });
            for (var ii = 1; ii < columnCount; ii++)
                Columns.Add(new TableColumn { Width = new GridLength(columnSize) });
        }
        #endregion

        #region Methods

        /// <summary>
        /// Widths are set pairwise, stopping at the shorter of the two lists. With three columns
        /// and sizes {200, 80}, the first two become 200 and 80 and the third keeps its width.
        /// Extra sizes are ignored.
        /// </summary>
        public void SetColumnWidth(IList<double> columnSizes)
        {
            for (var ii = 0; ii < Columns.Count && ii < columnSizes.Count; ii++)
                Columns[ii].Width = new GridLength(columnSizes[ii]);
        }

        /// <summary>
        /// Appends an empty row to the end of the table and returns it so the caller can add cells,
        /// for example through CreateCellInRow.
        /// </summary>
        public TableRow CreateRow()
        {
            var row = new TableRow();
            _rowGroup.Rows.Add(row);

            return row;
        }
        [Obsolete ("Use CreateRow(Object[], Double) instead")]
        public void CreateRow(List<string> values, double fontSize = 10)
        {
            var row = CreateRow();
            foreach (var value in values)
                CreateCellInRow(row: row, value: value.ToString(), fontSize: fontSize);
        }
        /// <summary>
        /// Makes one cell per value, left to right, from its ToString text. The row is added before
        /// its cells, so a null value throws NullReferenceException while the row and the cells
        /// made so far stay in the table.
        /// </summary>
        public void CreateRow(object[] values, double fontSize = 10)
        {
            var row = CreateRow();
            foreach (var value in values)
                CreateCellInRow(row: row, value: value.ToString(), fontSize: fontSize);
        }
        /// <summary>
        /// Writes a name cell with the given margin and a value cell with zero margin. Both cells
        /// share the same style, weight and size, and value is converted with ToString.
        /// </summary>
        public void CreatePropertyRow(string name, object value, Thickness margin, FontStyle fontStyle, FontWeight fontWeight, double fontSize = 10, bool isUnderlinedd = false)
        {
            var row = CreateRow();
            CreateCellInRow(row: row, value: name, fontStyle: fontStyle, fontWeight: fontWeight, margin: margin, fontSize: fontSize);
            CreateCellInRow(row: row, value: value.ToString(), fontStyle: fontStyle, fontWeight: fontWeight, margin: new Thickness(0), fontSize: fontSize);
        }
        public void CreatePropertyRow(string name, object value, Thickness margin, double fontSize = 10)
        {
            CreatePropertyRow(name, value, margin: margin, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, fontSize: fontSize);
        }
        public void CreatePropertyRow(string name, object value, double fontSize = 10)
        {
            CreatePropertyRow(name, value, margin: new Thickness(0), fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, fontSize: fontSize);
        }
        /// <summary>
        /// The span is Columns.Count at call time, so the text runs across the full table width.
        /// Columns added afterwards are not covered.
        /// </summary>
        public void CreateHeaderRow(string text, double fontSize, FontStyle fontStyle, FontWeight fontWeight, bool isUnderlined = false)
        {
            var row = CreateRow();
            var cell = CreateCell(value: text, fontStyle: fontStyle, fontWeight: fontWeight, margin: new Thickness(0), fontSize: fontSize, columnSpan: Columns.Count);
            row.Cells.Add(cell);
        }
        public void CreateHeaderRow(string text, double fontSize, FontStyle fontStyle, bool isUnderlined = false)
        {
            CreateHeaderRow(text, fontSize, fontStyle, fontWeight: FontWeights.Normal, isUnderlined: isUnderlined);
        }
        public void CreateHeaderRow(string text, double fontSize, FontWeight fontWeight, bool isUnderlined = false)
        {
            CreateHeaderRow(text, fontSize, fontStyle: FontStyles.Normal, fontWeight, isUnderlined);
        }
        public void CreateHeaderRow(string text, double fontSize, bool isUnderlined = false)
        {
            CreateHeaderRow(text, fontSize, fontStyle: FontStyles.Normal, isUnderlined: false);
        }
        /// <summary>
        /// A full-width cell with empty text, used as a blank separator row at the given font size.
        /// </summary>
        public void CreateEmptyRow(double fontSize)
        {
            CreateHeaderRow("", fontSize: fontSize, isUnderlined: false);
        }
        [Obsolete("Use CreateEmptyRow(Double) instead")]
        public void CreateRowEmpty(double fontSize)
        {
            CreateEmptyRow(fontSize);
        }
        /// <summary>
        /// Builds the formatted paragraph and wraps it in a cell with the given span. The cell is
        /// returned, not added, so the caller must place it in a row.
        /// </summary>
        public TableCell CreateCell(string value, double fontSize, FontStyle fontStyle, FontWeight fontWeight, Thickness margin, int columnSpan = 1, bool isUnderlined = false)
        {
            var paragraph = CreateParagraph(value, fontSize, fontStyle: fontStyle, fontWeight: fontWeight, margin: margin, isUnderlined: isUnderlined);
            return CreateCell(paragraph, columnSpan);
        }
        public TableCell CreateCell(string value, double fontSize, Thickness margin, int columnSpan = 1, bool isUnderlined = false)
        {
            return CreateCell(value, fontSize, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: margin, columnSpan: columnSpan, isUnderlined: isUnderlined);
        }
        public TableCell CreateCell(string value, double fontSize, int columnSpan = 1, bool isUnderlined = false)
        {
            return CreateCell(value, fontSize, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: new Thickness(0), columnSpan: columnSpan, isUnderlined: isUnderlined);
        }
        /// <summary>
        /// Appends the cell after the row's existing cells, so the order of calls sets the column
        /// order.
        /// </summary>
        public void CreateCellInRow(TableRow row, string value, FontStyle fontStyle, FontWeight fontWeight, Thickness margin, double fontSize = 10, int columnSpan = 1, bool isUnderlined = false)
        {
            var cell = CreateCell(value, fontSize, fontStyle: fontStyle, fontWeight: fontWeight, margin: margin, columnSpan: columnSpan, isUnderlined: isUnderlined);
            row.Cells.Add(cell);
        }
        public void CreateCellInRow(TableRow row, string value, Thickness margin, double fontSize = 10, int columnSpan = 1, bool isUnderlined = false)
        {
            CreateCellInRow(row, value, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: margin, fontSize: fontSize, columnSpan: columnSpan, isUnderlined: isUnderlined);
        }
        public void CreateCellInRow(TableRow row, string value, double fontSize = 10, int columnSpan = 1, bool isUnderlined = false)
        {
            CreateCellInRow(row, value, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: new Thickness(0), fontSize: fontSize, columnSpan: columnSpan, isUnderlined: isUnderlined);
        }
        #endregion

        #region private
        /// <summary>
        /// Formatting is set on the paragraph, so the run inside it, underlined or not, takes its
        /// size, style and weight from the paragraph.
        /// </summary>
        private Paragraph CreateParagraph(string text, double fontSize, FontStyle fontStyle, FontWeight fontWeight, Thickness margin, bool isUnderlined = false)
        {
            Inline paragraph = new Run(text);
            if (isUnderlined)
                paragraph = new Underline(paragraph);

            return new Paragraph (paragraph)
            {
                FontSize = fontSize,
                FontStyle = fontStyle,
                FontWeight = fontWeight,
                Margin = margin
            };
        }
        private Paragraph CreateParagraph(string text, double fontSize, Thickness margin, bool isUnderlined = false)
        {
            return CreateParagraph(text, fontSize, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: margin, isUnderlined: isUnderlined);
        }
        private Paragraph CreateParagraph(string text, double fontSize, bool isUnderlined = false)
        {
            return CreateParagraph(text, fontSize, fontStyle: FontStyles.Normal, fontWeight: FontWeights.Normal, margin: new Thickness(0), isUnderlined: isUnderlined);
        }

        /// <summary>
        /// Every public CreateCell overload ends here; the paragraph becomes the cell's only block.
        /// </summary>
        private TableCell CreateCell(Paragraph paragraph, int columnSpan = 1)
        {
            return new TableCell (paragraph)
            {
                ColumnSpan = columnSpan
            };
        }
        #endregion
    }
}
