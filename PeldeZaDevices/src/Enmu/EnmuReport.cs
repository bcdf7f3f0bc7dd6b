/*
 * Exports an Enmu device's settings as a report, as an Excel workbook or as a semicolon-separated
 * CSV of channel addressing. Init stores the view model that the export methods read, so it has to
 * run first. CreateExcel starts Excel with one new workbook and lets subclasses fill the active
 * sheet through CreateExcelAddressing. It then saves the sheet and quits Excel.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using BrateDex;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Run = System.Windows.Documents.Run;
using FontFamily = System.Windows.Media.FontFamily;
using System.IO;
using Color = System.Windows.Media.Color;
using Marshal = System.Runtime.InteropServices.Marshal;
using FontWeights = System.Windows.FontWeights;
using PeldeZa.Properties;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuReport : DeviceReport
    {
        protected EnmuViewModel _viewModel;
        protected Table ReportTable;
        protected float MaxWidth = 750;

        /// <summary>
        /// Call this before CreateCsv, because CreateCsv reads the channels and addressing from
        /// _viewModel.
        /// </summary>
        public virtual void Init(EnmuViewModel viewModel)
        {
            var report = new Report();
            _viewModel = viewModel;
            ReportRichTextBox.Document = flowDocument;
        }
        /// <summary>
        /// Hook that does nothing here: overrides write their cells into the active sheet before
        /// CreateExcel saves it.
        /// </summary>
        public virtual void CreateExcelAddressing(Excel.Application ExcelApp)
        {

        }
        public override void CreateExcel(string path)
        {
            Excel.Application ExcelApp = new Excel.Application();
            ExcelApp.Application.Workbooks.Add(Type.Missing);
            Excel.Worksheet ExcelWorkSheet = (Excel.Worksheet)ExcelApp.ActiveSheet;
            ExcelApp.Columns.ColumnWidth = 15;
            CreateExcelAddressing(ExcelApp);


            ExcelApp.Visible = true;
            // A failed save is only logged, so Quit below still runs and Excel is closed either
            // way.
            try
            {
                ExcelWorkSheet.SaveAs(path);
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
            }

            ExcelApp.Quit();
        }

        public override void CreateCsv(string path)
        {
            // The header row is an empty corner cell, then one "Name (ShortDescription);" cell per
            // channel. Each later row is one addressing parameter, with one cell per channel.
            var sw = new StreamWriter(path, false, System.Text.Encoding.Default);
            sw.Write(";");
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var channel = _viewModel.ChannelsSetting.Channels[i];
                sw.Write($"{channel.Name} ({channel.Interface?.ShortDescription});");
            }
            sw.WriteLine();

            for (int paramIndex = 0; paramIndex < _viewModel.ChannelsAdressing.ParametersAdressing.Count; paramIndex++)
            {
                sw.Write($"{_viewModel.ChannelsAdressing.ParametersAdressing[paramIndex].DeviceName} {_viewModel.ChannelsAdressing.ParametersAdressing[paramIndex].AddressName};");
                for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
                {
                    // ChannelAddresses is read by channel position, so it needs at least as many
                    // entries as Channels.
                    var channelAddress = _viewModel.ChannelsAdressing.ParametersAdressing[paramIndex].ChannelAddresses[i];
                    // Disabled addresses print "-": with two channels and only the first enabled
                    // at address 12, the row ends "12;-;".
                    var result = channelAddress.Enable ? channelAddress.AddressString : "-";
                    sw.Write($"{result};");
                }
                sw.WriteLine();
            }
            sw.Close();


        }
    }
}
