/*
 * Builds and shows a modal wizard that subscribes an IEC 61850 device to a report. All pages share
 * one importer, so the file loaded on the first page feeds report selection and data assignment.
 * The assignment page is added only when the device has a positive NumTs or NumTi. ShowDialog
 * turns the dialog's nullable result into a bool, with null counting as false.
 */
using System.Collections.Generic;
using EnsCommon;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850MmsReportSubscriberWizard : NotifyPropertyChanged
    {
        private WizardDialog _dialog;
        private Iec61850MmsReportSubscriberFileImporter _importer;
        
        private Iec61850Device _device;
        public Iec61850Device SourceDevice
        {
            get { return _device; }
            set
            {
                _device = value;
                OnPropertyChanged("SourceDevice");
            }
        }
        public Iec61850MmsReportSubscriberWizard(Iec61850Device _device)
        {
            _importer = new Iec61850MmsReportSubscriberFileImporter();
            var pages = new List<WizardPageControl>()
            {
                new Iec61850MmsReportSubscriberFileImportPage() {Importer = _importer},
                new Iec61850MmsReportSubscriberSelectedReportPage() {Importer = _importer}
            };
            if (_device.NumTs > 0 || _device.NumTi > 0)
                pages.Add(new Iec61850MmsReportSubscriberDataAssignPage() { Importer = _importer, SourceDevice = _device });
            _dialog = new WizardDialog(new WizardPageNavigator(pages));
            _dialog.Title = Localization.ReportSubscribeWizard;
            _dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        public bool ShowDialog()
        {
            _dialog.ShowDialog();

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
