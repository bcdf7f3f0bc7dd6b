using System;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Last page of the report subscriber wizard: each TS and TI of the device takes its value,
    /// quality and time from the chosen report's data; finishing writes the server's address, a
    /// client report for the chosen report and the parameters' paths.
    /// </summary>
    public class Iec61850MmsReportSubscriberDataAssignPage : WizardPageControl
    {
        private Iec61850Device _device;
        private Iec61850MmsReportSubscriberParameter _subscriberParameter;

        public Iec61850MmsReportSubscriberDataAssignPage()
        {
            subscriberParameterList = new ObservableCollection<Iec61850MmsReportSubscriberParameter>();
            Control = new Iec61850MmsReportSubscriberDataAssignPageView { parameterAssignPage = this };
        }

        public string PageDescription
        {
            get { return Localization.SettingUpMatching; }
        }

        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

        /// <summary>
        /// The device the report feeds; setting it rebuilds the rows, so the importer is set
        /// first.
        /// </summary>
        public Iec61850Device SourceDevice
        {
            get { return _device; }
            set
            {
                _device = value;
                UpdateDevice();
            }
        }

        public ObservableCollection<Iec61850MmsReportSubscriberParameter> subscriberParameterList { get; set; }

        public Iec61850MmsReportSubscriberParameter subscriberParameter
        {
            get { return _subscriberParameter ?? subscriberParameterList.FirstOrDefault(); }
            set
            {
                _subscriberParameter = value;
                OnPropertyChanged(nameof(subscriberParameter));
            }
        }

        private void UpdateDevice()
        {
            OnPropertyChanged(nameof(SourceDevice));
            subscriberParameterList.Clear();
            if (_device == null) return;
            // One row per TS or TI, in device order, so row i belongs to the i-th address
            // parameter.
            foreach (var parameter in _device.Parameters)
            {
                if (parameter.ParameterType == ParameterTypeEnum.Ts)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterDi { Name = parameter.AddressName, ListDataMapping = Importer?.SelectedReport?.DataMapping });
                if (parameter.ParameterType == ParameterTypeEnum.Ti)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterAi { Name = parameter.AddressName, ListDataMapping = Importer?.SelectedReport?.DataMapping });
            }
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Rows take the report chosen on the page before.
            UpdateDevice();
            subscriberParameter = null;
            OnPropertyChanged(nameof(Importer));
        }

        public override void Finish()
        {
            var report = Importer.SelectedReport;
            _device.IP = new IpAddress2(report.Address.Ip.GetAddressBytes());
            var mms = _device.Client.Mms;
            mms.AP_Title = report.Address.AppTitle;
            mms.AE_Qualifer = report.Address.AEQualifier;
            mms.P_Selector = report.Address.PSelector;
            mms.S_Selector = report.Address.SSelector;
            mms.T_Selector = report.Address.TSelector;

            var clientReport = new ClientReportClass(_device.ViewModel)
            {
                Ld = report.IedName + report.LogicDeviceName,
                Name = report.NamePath + "01",
                RptID = report.Identifier,
                DataSet = report.IedName + report.LogicDeviceName + "/" + report.DatasetPath,
                ConfRev = report.ConfRev,
                BufTm = report.BufTm,
                IntgPd = report.IntgPd
            };
            clientReport.OptFlds.sequence_number = report.OptFlds.SequenceNumber;
            clientReport.OptFlds.report_time_stamp = report.OptFlds.TimeStamp;
            clientReport.OptFlds.reason_for_inclusion = report.OptFlds.InclusionReason;
            clientReport.OptFlds.data_set_name = report.OptFlds.DataSetName;
            clientReport.OptFlds.data_reference = report.OptFlds.DataReference;
            clientReport.OptFlds.buffer_overflow = report.OptFlds.BufferOverflow;
            clientReport.OptFlds.entryID = report.OptFlds.EntryID;
            clientReport.OptFlds.conf_revision = report.OptFlds.ConfigurationRevision;
            clientReport.OptFlds.segmentation = report.OptFlds.Segmentation;
            clientReport.TrgOps.data_change = report.TrgOps.DataChange;
            clientReport.TrgOps.quality_change = report.TrgOps.QualityChange;
            clientReport.TrgOps.data_update = report.TrgOps.DataUpdate;
            clientReport.TrgOps.integrity = report.TrgOps.Integrity;
            clientReport.TrgOps.general_interrogation = report.TrgOps.GeneralInterrogation;
            _device.Client.Reports.Add(clientReport);

            ApplyParameters(_device.Client.Reports.Count - 1);
        }

        /// <summary>
        /// Writes each row's paths into the matching address parameter: value type (BOOLEAN 3,
        /// INT32 5, FLOAT32 7), and the array indexes of value, quality and time.
        /// </summary>
        private void ApplyParameters(int reportIndex)
        {
            var parameters = _device.Parameters.OfType<Iec61850ParameterAddress>().ToList();
            for (int i = 0; i < parameters.Count && i < subscriberParameterList.Count; i++)
            {
                var row = subscriberParameterList[i];
                var parameter = parameters[i];
                if (row.Value == null)
                {
                    parameter.ValueNestingLevel = 0;
                    continue;
                }
                parameter.ReportIndex = reportIndex;
                if (row.Value.Type == "BOOLEAN") parameter.ValueType = 3;
                if (row.Value.Type == "INT32") parameter.ValueType = 5;
                if (row.Value.Type == "FLOAT32") parameter.ValueType = 7;
                parameter.ValuePath = row.Value.Path;
                SetIndexes(parameter.ValueNestingIndexes, row.Value, l => parameter.ValueNestingLevel = l);
                parameter.QualityPath = row.Quality?.Path;
                SetIndexes(parameter.QualityNestingIndexes, row.Quality, l => parameter.QualityNestingLevel = l);
                parameter.TimePath = row.TimeStamp?.Path;
                SetIndexes(parameter.TimeNestingIndexes, row.TimeStamp, l => parameter.TimeNestingLevel = l);
            }
        }

        private static void SetIndexes(ObservableCollection<Iec61850ParameterAddressIndex> indexes, global::Bradalia.Common.Iec61850.Cid.Enip2MIec61850DataMapping mapping, Action<byte> setLevel)
        {
            if (mapping == null)
            {
                setLevel(0);
                return;
            }
            setLevel((byte)mapping.Indexes.Count);
            for (int j = 0; j < mapping.Indexes.Count && j < indexes.Count; j++)
            {
                indexes[j].Value = mapping.Indexes[j];
            }
        }
    }
}
