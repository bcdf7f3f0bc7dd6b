/*
 * Root of the IEC 61850 configuration. It creates the common settings, MMS settings, data model,
 * data sets, reports and GOOSE publishers, handing the last four a reference to itself so they can
 * reach each other and the device view model. It also exports the whole configuration as a CID
 * file chosen through a save dialog.
 */
using System;
using System.IO;
using PeldeZa.Devices.Enmu.Model;
using EnsCommon;
using Microsoft.Win32;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class Iec61850Model
    {
        /// <summary>
        /// Представление модели
        /// </summary>
        public EnmuViewModel ViewModel { get; set; }

        /// <summary>
        /// Общие параметры
        /// </summary>
        public CommonClass Common { get; set; }

        /// <summary>
        /// Соединение
        /// </summary>
        public MmsClass Mms { get; set; }

        /// <summary>
        /// Модель данных
        /// </summary>
        public ModelClass Model { get; set; }

        /// <summary>
        /// Наборы данных
        /// </summary>
        public DataSetsClass DataSets { get; set; }

        /// <summary>
        /// Отчёты
        /// </summary>
        public ReportClass Reports { get; set; }

        /// <summary>
        /// Публикаторы GOOSE
        /// </summary>
        public GoosePublisherClass GoosePublishers { get; set; }

        SaveFileDialog _saveFileDialog;
        public DelegateCommand ExportCID { get; set; }

        #region Methods
        public Iec61850Model(EnmuViewModel viewModel)
        {
            ViewModel = viewModel;

            Common = new CommonClass();
            Mms = new MmsClass();
            Model = new ModelClass(this);
            DataSets = new DataSetsClass(this);
            Reports = new ReportClass(this);
            GoosePublishers = new GoosePublisherClass(this);

            ExportCID = new DelegateCommand(
                a => ExportCIDFunction()
                );

            // The dialog is created once per model and reused, so the next export starts from the
            // file chosen before.
            if (_saveFileDialog == null)
            {
                _saveFileDialog = new SaveFileDialog
                {
                    DefaultExt = ".cid",
                    Filter = "Configured IED Description (*.cid)|*.cid"
                };
            }
        }

        void ExportCIDFunction()
        {
            // Nothing is written when the dialog is cancelled or closed.
            if (_saveFileDialog.ShowDialog().Value)
            {
                CreateCID();
            }
        }

        /// <summary>
        /// File.CreateText overwrites an existing file. Errors are logged and shown to the user,
        /// and a file this export created is removed.
        /// </summary>
        void CreateCID()
        {
            var viewModel = ViewModel;
            // Set only after File.CreateText succeeds. A failure to open the path therefore never
            // deletes a file that was already there, while a failure during Export does.
            bool created = false;
            try
            {
                using (StreamWriter writer = File.CreateText(_saveFileDialog.FileName))
                {
                    created = true;
                    // The main window title is passed to the export, or an empty string when the
                    // window has none.
                    DeviceScl.Export(writer, viewModel, System.Windows.Application.Current.MainWindow.Title ?? "");
                }
            }
            catch (Exception e)
            {                
                AppServices.Log.Write(e);
                // The using block has already closed the writer by the time the catch runs, so the
                // file is not held open during deletion. A failed delete is ignored, and the error
                // is still shown.
                if (created)
                {
                    try { File.Delete(_saveFileDialog.FileName); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
                System.Windows.MessageBox.Show(e.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        #endregion
    }
}
