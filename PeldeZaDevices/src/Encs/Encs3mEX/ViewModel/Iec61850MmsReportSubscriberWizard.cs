/*
 * Builds and shows a modal wizard for subscribing an Iec61850Device to an MMS report. All pages
 * share one Iec61850MmsReportSubscriberFileImporter, so the file import page feeds both report
 * selection and data assignment. The assignment page is added only when the device has Ts or Ti
 * points. ShowDialog returns true only when the dialog closes with a true result.
 */
using PeldeZa.Properties;
using PeldeZa.Encs.Common;
using System.Windows;
using EnsCommon;
using Bradalia.Common.Iec61850.Cid;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberWizard : NotifyPropertyChanged
    {
        WizardDialog _dialog;
        Iec61850MmsReportSubscriberFileImporter _importer;

        private Iec61850Device _device;
        public Iec61850Device SourceDevice
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
                OnPropertyChanged("SourceDevice");
            }
        }

        public Iec61850MmsReportSubscriberWizard(Iec61850Device _device)
        {
            _importer = new Iec61850MmsReportSubscriberFileImporter();
            var pages = new List<WizardPageControl>();
            pages.Add(new Iec61850MmsReportSubscriberFileImportPage() { Importer = _importer });
            pages.Add(new Iec61850MmsReportSubscriberSelectedReportPage() { Importer = _importer});
            // A device with NumTs = 0 and NumTi = 0 gets just the two pages for import and
            // selection.
            if(_device.NumTs > 0 || _device.NumTi > 0)
                pages.Add(new Iec61850MmsReportSubscriberDataAssignPage() { Importer = _importer, SourceDevice = _device });
            _dialog = new WizardDialog(new WizardPageNavigator(pages))
            {
                Title = Localization.ReportSubscribeWizard,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
        }

        public bool ShowDialog()
        {
            _dialog.ShowDialog();
            // A null DialogResult, as from closing the window without a result, is reported as
            // false.
            if (_dialog.DialogResult.HasValue && _dialog.DialogResult.Value)
                return true;

            return false;
        }

        public void Dispose()
        {
        }
    }
}
