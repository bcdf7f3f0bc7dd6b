/*
 * Root of the IEC 61850 configuration for one device view model. It creates the sections, passing
 * itself to those that need the parent, and exposes a command that exports the configuration as a
 * .cid file through a reused save dialog.
 */
using EnsCommon;
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class Iec61850Model
    {
        public Encm3V5ViewModel ViewModel { get; set; }

        public CommonClass         Common          { get; set; }
        public MmsClass            Mms             { get; set; }
        public ModelClass          Model           { get; set; }
        public DataSetsClass       DataSets        { get; set; }
        public ReportClass         Reports         { get; set; }
        public GoosePublisherClass GoosePublishers { get; set; }
        public ClientsClass        Clietns         { get; set; }

        public DelegateCommand     ExportCID       { get; set; }
        /// <summary>
        /// Sections receive this instance, so any of them that read back through it can only rely
        /// on sections constructed before them.
        /// </summary>
        public Iec61850Model(Encm3V5ViewModel viewModel)
        {
            ViewModel       = viewModel;
            Common          = new CommonClass( viewModel);
            Mms             = new MmsClass();
            Model           = new ModelClass(this);
            DataSets        = new DataSetsClass(this);
            Reports         = new ReportClass(this);
            GoosePublishers = new GoosePublisherClass(this);

            ExportCID = new DelegateCommand(a =>
            {
                ExportCIDFunction();
            });

            if (_saveFileDialog == null)
                _saveFileDialog = new SaveFileDialog() { DefaultExt = ".cid", Filter = "Configured IED Description (*.cid)|*.cid" };
        }

        /// <summary>
        /// A single dialog instance is kept, so the file name and folder chosen last time carry
        /// over to the next export.
        /// </summary>
        private SaveFileDialog _saveFileDialog = null;
        /// <summary>
        /// Writes the file only when the user confirms the dialog.
        /// </summary>
        private void ExportCIDFunction()
        {
            if (_saveFileDialog.ShowDialog() == true)
                CreateCID();
        }
        private void CreateCID()
        {
            var device = ViewModel;
            bool created = false;
            try
            {
                using (var writer = File.CreateText(_saveFileDialog.FileName))
                {
                    // Set only after CreateText succeeds, so a failure to open the file never
                    // deletes a file this export did not create.
                    created = true;
                    // Passes the main window title into the export, or an empty string when the
                    // title is null.
                    DeviceScl.Export(writer, device, Application.Current.MainWindow.Title ?? "");
                }
            }
            catch (Exception e)
            {
                // Failures are logged and shown to the user, and a file this export created is removed.
                AppServices.Log.Write(e);
                if (created)
                {
                    // Errors while deleting are swallowed, so the original export error is still
                    // logged and shown.
                    try { File.Delete(_saveFileDialog.FileName); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
                MessageBox.Show(e.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
