/*
 * Builds WPF FlowDocument tables for device reports and saves the report as RTF. The row helpers
 * call the cell helpers, and those wrap text from CreateParagraph in a TableCell, so every cell's
 * font size is set on its paragraph. Default sizes are 10 for data cells and 15 for headers.
 * Create, CreateExcel and CreateCsv are empty hooks for subclasses to fill the report. SaveRtf
 * then writes out whatever ReportRichTextBox holds.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PeldeZa.Devices.Common
{
    public class DeviceReport
    {
        /// <summary>
        /// SaveRtf reads this box's Document, so report content must end up here to be saved.
        /// </summary>
        public RichTextBox ReportRichTextBox = new RichTextBox();
        public FlowDocument flowDocument = new FlowDocument();

        #region Create TableRow
        /// <summary>
        /// A header is one cell stretched over columnSpan columns, so it sits above rows that have
        /// that many cells.
        /// </summary>
        public TableRow CreateHeaderRow(string description, double size, int columnSpan)
        {
            var headerRow = new TableRow();
            var headerCell = CreateCell(description, size);
            headerCell.ColumnSpan = columnSpan;
            headerRow.Cells.Add(headerCell);

            return headerRow;
        }
        public TableRow CreateHeaderRow(string description)
        {
            // Spans two columns to line up with the two-cell rows that CreateRow builds.
            return CreateHeaderRow(description, 15, 2);
        }

        /// <summary>
        /// Description and property cells share one font size, giving a two-column label/value row.
        /// </summary>
        public TableRow CreateRow(string description, string property, double size)
        {
            var row = new TableRow();
            var cell = CreateCell(description, size);
            row.Cells.Add(cell);

            cell = CreateCell(property, size);
            row.Cells.Add(cell);

            return row;
        }
        public TableRow CreateRow(string description, string property)
        {
            return CreateRow(description, property, 10);
        }
        #endregion
        #region Create TableCell

        public TableCell CreateCell(Paragraph paragraph, int columnSpan)
        {
            var cell = new TableCell(paragraph);
            cell.ColumnSpan = columnSpan;
            return cell;
        }
        public TableCell CreateCell(Paragraph paragraph)
        {
            return CreateCell(paragraph, 1);
        }
        /// <summary>
        /// Goes through CreateParagraph and then CreateCell(Paragraph, int), so every string
        /// overload ends up in the same place.
        /// </summary>
        public TableCell CreateCell(string property, double size, int columnSpan)
        {
            var paragraph = CreateParagraph(property, size);
            return CreateCell(paragraph, columnSpan);
        }
        public TableCell CreateCell(string property, double size)
        {
            return CreateCell(property, size, 1);
        }
        public TableCell CreateCell(string property)
        {
            return CreateCell(property, 10);
        }
        public void CreateCellInRow(TableRow row, TableCell cell)
        {
            row.Cells.Add(cell);
        }
        public void CreateCellInRow(TableRow row, Paragraph paragraph)
        {
            CreateCellInRow(row, CreateCell(paragraph));
        }
        public void CreateCellInRow(TableRow row, string property, double size, int columnSpan)
        {
            CreateCellInRow(row, CreateCell(property, size, columnSpan));
        }
        public void CreateCellInRow(TableRow row, string property, double size)
        {
            CreateCellInRow(row, property, size, 1);
        }
        public void CreateCellInRow(TableRow row, string property)
        {
            CreateCellInRow(row, property, 10, 1);
        }

        #endregion
        /// <summary>
        /// The font size is set on the paragraph, not the Run, and so applies to the whole cell
        /// text.
        /// </summary>
        public Paragraph CreateParagraph(string property, double size)
        {
            var paragraph = new Paragraph(new Run(property));
            paragraph.FontSize = size;
            return paragraph;
        }

        /// <summary>
        /// Empty here; subclasses override it to fill the document.
        /// </summary>
        public virtual void Create()
        {

        }
        public virtual void CreateExcel(string path)
        {

        }
        public virtual void CreateCsv(string path)
        {

        }
        /// <summary>
        /// Holds the last requested name so that a retry after a failure writes to the same file.
        /// </summary>
        private string _fileName = "default";

        public void SaveRtf(string FileName)
        {
            try
            {
                _fileName = FileName;
                // Covers the whole document from start to end, so all tables and paragraphs are
                // saved.
                var textRange = new TextRange(ReportRichTextBox.Document.ContentStart, ReportRichTextBox.Document.ContentEnd);

                // File.Create truncates any existing file, so a failed retry never leaves old
                // content mixed in.
                using (var fileStream = File.Create(FileName))
                {
                    textRange.Save(fileStream, DataFormats.Rtf);
                }

                // Second pass over the saved text changes the RTF row keyword trleft0 to
                // trleft-1300, which moves each table row's left edge 1300 twips left of the
                // margin instead of at it.
                var rtfLines = File.ReadAllLines(FileName);
                for (var i = 0; i < rtfLines.Length; i++)
                {
                    rtfLines[i] = rtfLines[i].Replace("trleft0", "trleft-1300");
                }
                File.WriteAllLines(FileName, rtfLines);
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);

                // Shows the error text followed by the localized repeat question, with Yes/No
                // buttons.
                var result = MessageBox.Show(e.Message + "  " + Properties.Localization.Repeat + "?",
                    Properties.Localization.SaveReportFileFailed, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (result == MessageBoxResult.Yes)
                {
                    // Recursive retry: each new failure asks again, so this ends only when a save
                    // succeeds or the user answers No.
                    SaveRtf(_fileName);
                }
            }
        }

        /// <summary>
        /// Gives "+" for true and "-" for false; subclasses may override it to show flags
        /// differently.
        /// </summary>
        public virtual string GetBooleanSymbol(bool value)
        {
            if (!value)
            {
                return "-";
            }
            else
            {
                return "+";
            }
        }
    }
}
