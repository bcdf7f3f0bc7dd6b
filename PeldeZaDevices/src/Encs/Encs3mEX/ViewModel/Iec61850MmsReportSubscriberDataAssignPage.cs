/*
 * Provides the MMS report wizard page that maps each Ts and Ti parameter of an Iec61850Device to
 * entries of the chosen report's data mapping. On Finish it writes the report's address, its
 * control block settings and the chosen mappings into the device. Setting SourceDevice, or
 * navigating to the page, rebuilds subscriberParameterList from the device's parameters. Each
 * entry is given Importer.SelectedReport.DataMapping, so the list follows whichever report the
 * previous page left selected. ApplyParameters pairs the device's Iec61850ParameterAddress
 * parameters with subscriberParameterList by index, so the two sequences must line up.
 */
using System;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;
using EnsCommon;
using System.Collections.ObjectModel;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberDataAssignPage : WizardPageControl
    {
        /// <summary>
        /// Empty here. An override appends its text to PageDescription.
        /// </summary>
        public virtual string ParameterDescription
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// With an empty ParameterDescription, the result is the localized heading followed by a
        /// single trailing space.
        /// </summary>
        public string PageDescription { get { return String.Format("{0} {1}", Localization.SettingUpMatching, ParameterDescription);} }

        protected Iec61850Device _device;

        public Iec61850Device SourceDevice
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
                // The value must not be null, because rebuilding the list iterates its Parameters.
                // Set Importer first, so the entries can pick up the selected report's mapping.
                UpdateDevice();
            }
        }

        protected virtual void UpdateDevice()
        {
            OnPropertyChanged("SourceDevice");
            UpdateSubscriberParameterList();
        }

        /// <summary>
        /// Each Ts parameter becomes a Di row and each Ti parameter becomes an Ai row, both named
        /// after its AddressName; parameters of other types get no row. Each row's ListDataMapping
        /// is null when there is no importer or no selected report.
        /// </summary>
        protected virtual void UpdateSubscriberParameterList()
        {
            // Clearing first keeps repeated navigation from piling up duplicate rows. Any picks
            // made in the old rows are lost.
            subscriberParameterList.Clear();

            foreach(var parameter in _device.Parameters)
            {
                if(parameter.ParameterType == ParameterTypeEnum.Ts)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterDi() { Name = parameter.AddressName,
                                                                                               ListDataMapping = Importer?.SelectedReport?.DataMapping});
                if (parameter.ParameterType == ParameterTypeEnum.Ti)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterAi() { Name = parameter.AddressName,
                                                                                               ListDataMapping = Importer?.SelectedReport?.DataMapping});
            }
        }

        public ObservableCollection<Iec61850MmsReportSubscriberParameter> subscriberParameterList { get; set; }
        
        private Iec61850MmsReportSubscriberParameter _subscriberParameter;
        public Iec61850MmsReportSubscriberParameter subscriberParameter
        {
            get
            {
                // With nothing chosen, the getter falls back to the first row, so the view opens
                // on the first parameter. It returns null when the list is empty.
                return _subscriberParameter ?? (subscriberParameterList?.Count > 0 ? subscriberParameterList.First() : null);
            }
            set
            {
                _subscriberParameter = value;
                OnPropertyChanged("subscriberParameter");
            }
        }

        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

        public Iec61850MmsReportSubscriberDataAssignPage()
        {
            subscriberParameterList = new ObservableCollection<Iec61850MmsReportSubscriberParameter>();  
            Control = new Iec61850MmsReportSubscriberDataAssignPageView() { parameterAssignPage = this };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // The rebuild runs here because the report may have been chosen only after
            // SourceDevice was set.
            UpdateDevice();
            // The stored choice is cleared so that the getter's first-row fallback applies to the
            // fresh list.
            subscriberParameter = null;
            OnPropertyChanged("Importer");
        }

        /// <summary>
        /// Assumes Importer and its SelectedReport are set; the selection page allows Next only
        /// when SelectedReport is non-null.
        /// </summary>
        public override void Finish()
        {
            // The IP is rebuilt from the raw bytes of the report's address.
            _device.IP = new IP_adr(Importer.SelectedReport.Address.Ip.GetAddressBytes());
            _device.Client.Mms.AP_Title = Importer.SelectedReport.Address.AppTitle;
            _device.Client.Mms.AE_Qualifer = Importer.SelectedReport.Address.AEQualifier;
            _device.Client.Mms.P_Selector = Importer.SelectedReport.Address.PSelector;
            _device.Client.Mms.S_Selector = Importer.SelectedReport.Address.SSelector;
            _device.Client.Mms.T_Selector = Importer.SelectedReport.Address.TSelector;
            // The names are simply concatenated: IedName "IED1" and LogicDeviceName "LD0" give
            // "IED1LD0".
            _device.Client.Report.Ld = Importer.SelectedReport.IedName + Importer.SelectedReport.LogicDeviceName;
            // The stored name is the report's NamePath with "01" appended.
            _device.Client.Report.Name = Importer.SelectedReport.NamePath + "01";
            _device.Client.Report.RptID = Importer.SelectedReport.Identifier;
            // This forms "<ied><ld>/<dataset path>", for example "IED1LD0/" followed by
            // DatasetPath.
            _device.Client.Report.DataSet = Importer.SelectedReport.IedName + Importer.SelectedReport.LogicDeviceName + "/" + Importer.SelectedReport.DatasetPath;
            _device.Client.Report.ConfRev = Importer.SelectedReport.ConfRev;
            _device.Client.Report.BufTm = Importer.SelectedReport.BufTm;
            _device.Client.Report.IntgPd = Importer.SelectedReport.IntgPd;
            // The optional report fields are copied one flag at a time onto the device's own flag
            // names.
            _device.Client.Report.OptFlds.sequence_number = Importer.SelectedReport.OptFlds.SequenceNumber;
            _device.Client.Report.OptFlds.report_time_stamp = Importer.SelectedReport.OptFlds.TimeStamp;
            _device.Client.Report.OptFlds.reason_for_inclusion = Importer.SelectedReport.OptFlds.InclusionReason;
            _device.Client.Report.OptFlds.data_set_name = Importer.SelectedReport.OptFlds.DataSetName;
            _device.Client.Report.OptFlds.data_reference = Importer.SelectedReport.OptFlds.DataReference;
            _device.Client.Report.OptFlds.buffer_overflow = Importer.SelectedReport.OptFlds.BufferOverflow;
            _device.Client.Report.OptFlds.entryID = Importer.SelectedReport.OptFlds.EntryID;
            _device.Client.Report.OptFlds.conf_revision = Importer.SelectedReport.OptFlds.ConfigurationRevision;
            _device.Client.Report.OptFlds.segmentation = Importer.SelectedReport.OptFlds.Segmentation;

            // The trigger options are copied the same way.
            _device.Client.Report.TrgOps.data_change = Importer.SelectedReport.TrgOps.DataChange;
            _device.Client.Report.TrgOps.quality_change = Importer.SelectedReport.TrgOps.QualityChange;
            _device.Client.Report.TrgOps.data_update = Importer.SelectedReport.TrgOps.DataUpdate;
            _device.Client.Report.TrgOps.integrity = Importer.SelectedReport.TrgOps.Integrity;
            _device.Client.Report.TrgOps.general_interrogation = Importer.SelectedReport.TrgOps.GeneralInterrogation;


            // Runs after the report settings have been written, so the parameter mappings are
            // applied last.
            ApplyParameters();
        }

        /// <summary>
        /// Walks the device's Iec61850ParameterAddress parameters in order and reads
        /// subscriberParameterList at the same index, which therefore needs at least as many rows.
        /// A row with no Value gets ValueNestingLevel 0, and its quality and time settings are left
        /// untouched. Otherwise the mapping type sets ValueType: BOOLEAN gives 3, INT32 gives 5 and
        /// FLOAT32 gives 7. Any other type leaves ValueType as it was.
        /// </summary>
        protected virtual void ApplyParameters()
        {
            var parameterAddressList = _device.Parameters.Where(p => p is Iec61850ParameterAddress).Select(p => p as Iec61850ParameterAddress).ToList();

            for (int i = 0; i < parameterAddressList.Count; i++)
            {

                if (subscriberParameterList[i].Value == null)
                    parameterAddressList[i].ValueNestingLevel = 0;
                else
                {
                    if (subscriberParameterList[i].Value.Type == "BOOLEAN")
                        parameterAddressList[i].ValueType = 3;
                    if (subscriberParameterList[i].Value.Type == "INT32")
                        parameterAddressList[i].ValueType = 5;
                    if (subscriberParameterList[i].Value.Type == "FLOAT32")
                        parameterAddressList[i].ValueType = 7;

                    // The nesting level is the number of indexes. For example, Indexes [2, 0, 5]
                    // give level 3, and the first three ValueNestingIndexes slots receive 2, 0 and
                    // 5, so at least that many slots must exist.
                    parameterAddressList[i].ValueNestingLevel = (byte)subscriberParameterList[i].Value?.Indexes.Count;
                    for (int j = 0; j < subscriberParameterList[i].Value?.Indexes.Count; j++)
                    {
                        parameterAddressList[i].ValueNestingIndexes[j].Value = subscriberParameterList[i].Value.Indexes[j];
                    }


                    // Quality and timestamp are handled only inside the branch where a Value has
                    // been chosen. A missing one resets its nesting level to 0.
                    if (subscriberParameterList[i].Quality == null)
                        parameterAddressList[i].QualityNestingLevel = 0;
                    else
                    {
                        parameterAddressList[i].QualityNestingLevel = (byte)subscriberParameterList[i].Quality?.Indexes.Count;
                        for (int j = 0; j < subscriberParameterList[i].Quality.Indexes.Count; j++)
                        {
                            parameterAddressList[i].QualityNestingIndexes[j].Value = subscriberParameterList[i].Quality.Indexes[j];
                        }

                    }

                    if (subscriberParameterList[i].TimeStamp == null)
                        parameterAddressList[i].TimeNestingLevel = 0;
                    else
                    {
                        parameterAddressList[i].TimeNestingLevel = (byte)subscriberParameterList[i].TimeStamp?.Indexes.Count;
                        for (int j = 0; j < subscriberParameterList[i].TimeStamp.Indexes.Count; j++)
                        {
                            parameterAddressList[i].TimeNestingIndexes[j].Value = subscriberParameterList[i].TimeStamp.Indexes[j];
                        }
                    }
                }

            }

        }

    }
}
