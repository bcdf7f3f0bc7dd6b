/*
 * Builds and shows a modal wizard for subscribing a goose device. One importer instance is shared
 * by every page, so the file loaded on the first page feeds the selection and assignment pages.
 * The two assignment pages are added only when the device reports a positive NumTs or NumTi.
 * ShowDialog blocks until the dialog closes and turns its nullable DialogResult into a bool.
 */
using EnsCommon;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberWizard : NotifyPropertyChanged
    {
        private WizardDialog _dialog;
        private GooseSubscriberFileImporter _importer;
        private GooseDevice _gooseDevice;
        public GooseDevice gooseDevice
        {
            get { return _gooseDevice; }
            set { _gooseDevice = value; OnPropertyChanged("gooseDevice"); }
        }
        public GooseSubscriberWizard(GooseDevice _gooseDevice)
        {

            _importer = new GooseSubscriberFileImporter();
            var pages = new List<WizardPageControl>()
            {
                new GooseSubscriberFileImportPage() {Importer = _importer},
                new GooseSubscriberSelectedGoosePage() {Importer = _importer}
            };
            // Example: NumTs 4 and NumTi 0 give three pages: import, selection and the DIO
            // assignment page.
            if (_gooseDevice.NumTs > 0)
                pages.Add(new GooseDeviceDioAssignPage() { Importer = _importer, gooseDevice = _gooseDevice });
            if (_gooseDevice.NumTi > 0)
                pages.Add(new GooseDeviceAiAssignPage() { Importer = _importer, gooseDevice = _gooseDevice });
            _dialog = new WizardDialog(new WizardPageNavigator(pages));
            _dialog.Title = Localization.GooseSubscribeWizard;
            _dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        public bool ShowDialog()
        {
            _dialog.ShowDialog();

            // A dialog closed with no result (null) counts as false, the same as a cancel.
            if (_dialog.DialogResult.HasValue && _dialog.DialogResult.Value)
                return true;
            else
                return false;
        }

        public void Dispose()
        {

        }
    }
}
