/*
 * Builds and shows a modal wizard for subscribing a GOOSE device. All of its pages share one
 * GooseSubscriberFileImporter, so whatever the import page loads feeds the selection page and the
 * assignment pages. The assignment pages for Ts and Ti points are added only when the device has
 * points of that kind. ShowDialog reports success only when the dialog closes with a true result.
 */
using System.Collections.Generic;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberWizard : NotifyPropertyChanged
    {
        WizardDialog _dialog;
        GooseSubscriberFileImporter _importer;

        private GooseDevice _gooseDevice;
        public GooseDevice gooseDevice
        {
            get
            {
                return _gooseDevice;
            }
            set
            {
               _gooseDevice = value;
               OnPropertyChanged("gooseDevice");

            }
        }

        public GooseSubscriberWizard(GooseDevice _gooseDevice)
        {
            _importer = new GooseSubscriberFileImporter();
            var pages = new List<WizardPageControl>();
            pages.Add(new GooseSubscriberFileImportPage() { Importer = _importer });
            pages.Add(new GooseSubscriberSelectedGoosePage() { Importer = _importer });
            // Pages are added in a fixed order: import, select, Ts assignment, then Ti assignment.
            // For example, a device with NumTs = 0 and NumTi = 4 gets three pages, and the Ts
            // assignment page is left out.
            if (_gooseDevice.NumTs > 0)
                pages.Add(new GooseDeviceDioAssignPage() { Importer = _importer,gooseDevice = _gooseDevice });
            if (_gooseDevice.NumTi > 0)
                pages.Add(new GooseDeviceAiAssignPage() { Importer = _importer, gooseDevice = _gooseDevice });
            
            _dialog = new WizardDialog(new WizardPageNavigator(pages))
            {
                Title = Localization.GooseSubscribeWizard,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
        }

        public bool ShowDialog()
        {
            _dialog.ShowDialog();
            // DialogResult is nullable, and a null result is treated the same as false, so closing
            // the window without a result counts as a cancel.
            if (_dialog.DialogResult.HasValue && _dialog.DialogResult.Value)
                return true;

            return false;
        }

        public void Dispose()
        {
        }
    }
}
