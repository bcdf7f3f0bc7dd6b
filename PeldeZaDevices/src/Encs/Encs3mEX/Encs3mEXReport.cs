using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Settings report of a configuration: one document whose sections (Create) each add tables
    /// built from the view model. Versions override the sections that changed.
    /// </summary>
    public class Encs3mEXReport : DeviceReport
    {
        protected Encs3mEXViewModel _viewModel;

        /// <summary>
        /// The table the current section writes into.
        /// </summary>
        public Table ReportTable { get; set; }

        /// <summary>
        /// Starts a fresh document for the view model and builds its sections.
        /// </summary>
        public virtual void Init(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            flowDocument = new FlowDocument();
            ReportRichTextBox.Document = flowDocument;
            Create();
        }

        /// <summary>
        /// Starts a new table of count columns of the given width and puts the row group in it.
        /// </summary>
        public virtual void CreateTableColumns(int count, int width, TableRowGroup currentRowGroup)
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            for (var i = 0; i < count; i++)
            {
                ReportTable.Columns.Add(new TableColumn { Width = new GridLength(width) });
            }
            ReportTable.RowGroups.Add(currentRowGroup);
        }
    }
}
