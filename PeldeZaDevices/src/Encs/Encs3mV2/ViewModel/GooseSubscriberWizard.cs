/*
 * Builds and shows the GOOSE subscription wizard for one device. All pages share one importer: the
 * first page loads GOOSEs from a file and the second picks one. The DI and AI assignment pages
 * then read that pick and write to the device.
 */
using System.Collections.Generic;

using PeldeZa.Encs.Common;
using PeldeZa.Properties;

using EnsCommon;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberWizard : NotifyPropertyChanged
    {
        private WizardDialog _dialog;
        private GooseSubscriberFileImporter _importer;
        private GooseDevice _gooseDevice; 
        public GooseDevice gooseDevice { get => _gooseDevice; set { _gooseDevice = value; OnPropertyChanged(nameof(gooseDevice)); } }
        public GooseSubscriberWizard(GooseDevice _gooseDevice)
        {
            _importer = new GooseSubscriberFileImporter();
            List<WizardPageControl> pages = new List<WizardPageControl>();
            pages.Add(new GooseSubscriberFileImportPage { Importer = _importer });
            pages.Add(new GooseSubscriberSelectedGoosePage { Importer = _importer });
            // The constructor argument, which shadows the field, decides which pages exist: the DI
            // page only when NumTs is above zero and the AI page only when NumTi is above zero.
            if (_gooseDevice.NumTs>0)
                pages.Add(new GooseDeviceDioAssignPage { Importer = _importer, gooseDevice=_gooseDevice });
            if (_gooseDevice.NumTi > 0)
                pages.Add(new GooseDeviceAiAssignPage { Importer = _importer, gooseDevice = _gooseDevice });
            _dialog = new WizardDialog(new WizardPageNavigator(pages)) { Title = Localization.GooseSubscribeWizard, WindowStartupLocation = WindowStartupLocation.CenterScreen };
        }

        public bool ShowDialog()
        {
            _dialog.ShowDialog();
            // Returns true only when the dialog ended with a true result; a null or false result
            // gives false.
            if (_dialog.DialogResult != null && _dialog.DialogResult.Value)
                return true;
            else
                return false;
        }

        public void Dispose()
        {}
    }
}
