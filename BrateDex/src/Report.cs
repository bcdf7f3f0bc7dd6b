/*
 * Collects report tables into one WPF flow document and writes the whole document to a file as
 * RTF. Tables become blocks of the document in the order they are added. Saving selects the range
 * from the document's start to its end, so every table added so far goes into the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Documents;

namespace BrateDex
{
    public class Report
    {
        #region Variables
        private FlowDocument _flowDocument;
        #endregion

        #region ctor
        public Report()
        {
            _flowDocument = new FlowDocument();
        }
        #endregion

        #region Methods

        public void Add(ReportTable table)
        {
            _flowDocument.Blocks.Add(table);
        }
        public void AddRange(IEnumerable<ReportTable> tables)
        {
            _flowDocument.Blocks.AddRange(tables);
        }
        public void SaveRtf(string FileName)
        {
            // FileMode.Create replaces any existing file of that name, so each save writes the
            // document anew.
            using (FileStream fileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            {
                var range = new TextRange(_flowDocument.ContentStart, _flowDocument.ContentEnd);
                range.Save(fileStream, DataFormats.Rtf);
            }
        }
        [Obsolete("Use Add(BrateDexTable)")]
        public void AddReportTable(ReportTable table)
        {
            Add(table);
        }
        #endregion
    }
}
