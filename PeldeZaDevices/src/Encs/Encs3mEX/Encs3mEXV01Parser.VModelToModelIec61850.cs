/*
 * Copies the IEC 61850 part of the view-model into the device settings model and rebuilds the menu
 * tree of device nodes. VModelToModelIec61850 replaces _model.Iec61850 with a fresh object and
 * then fills it one section at a time. Each section method rebuilds its list from the matching
 * view-model collection. Cross-references such as the logical device or data set of an item are
 * stored as byte positions in view-model lists, and an item that cannot be found becomes position
 * 0. The section methods write into _model.Iec61850, so they must run after it has been created.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        #region -- IEC 61850 --



        /// <summary>
        /// Rebuilds Ld_Settings from scratch, one entry per view-model logical device in list
        /// order, keeping the device name and its logical nodes in order. Every entry in a device's
        /// Nodes is cast to LogicalNode, so an entry of any other type throws InvalidCastException.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            modelM.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            foreach(var nodeVM in modelVM.ListLogicalDevices)
            {
                var ldM = new TIec61850Model_LogicalDevice();
                ldM.Name = nodeVM.Name;
                ldM.ListLn = new List<TIec61850ModelCDC_NodeLN>();
                foreach(var lnVM in nodeVM.Nodes)
                {
                    // Each node is made by the create method and then filled by a second call, so
                    // an override can change either step on its own.
                    var lnM = VModelToModelIec61850ModelLogicalNodeCreate((LogicalNode)lnVM);
                    VModelToModelIec61850ModelLogicalNode(lnM, (LogicalNode)lnVM);
                    ldM.ListLn.Add(lnM);
                }
                modelM.Ld_Settings.Add(ldM);
            }
        }

        /// <summary>
        /// Replaces the whole logical-device model; _model.Iec61850 must already exist because its
        /// Model property is assigned here.
        /// </summary>
        public virtual void VModelToModelIec61850Model()
        {
            _model.Iec61850.Model = new TIec61850SettingsModel();
            VModelToModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }

        /// <summary>
        /// Only enabled entries become parameters, so disabled entries leave no gap: with three
        /// entries where the second is disabled, the list holds two parameters.
        /// </summary>
        public virtual void VModelToModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            dataSetM.Parameters = new List<TIec61850SettingsDataSetParameter>();
            foreach (var cVM in dataSetVM.Nodes)
            {
                if (cVM.Enable)
                {
                    var parameterM = new TIec61850SettingsDataSetParameter();
                    var parentNode = cVM.Node.ParentNode;
                    // Walks up the parent chain to the nearest logical device. The loop has no
                    // other stop, so every enabled entry must sit somewhere below a LogicalDevice
                    // node.
                    while (parentNode.Type != TypeNode.LogicalDevice)
                        parentNode = parentNode.ParentNode;
                    // The device is looked up in the data set's own ListLd. A device not in that
                    // list gives -1, which the next line stores as 0, the same value as the first
                    // device.
                    var ldIndex = dataSetVM.ListLd.IndexOf((LogicalDevice)parentNode);
                    parameterM.Ld = (byte)(ldIndex < 0 ? 0 : ldIndex);
                    // The parameter path is the entry's Name as shown in the view-model.
                    parameterM.Path = cVM.Name;

                    dataSetM.Parameters.Add(parameterM);
                }
            }
        }

        /// <summary>
        /// Fills the data-set header and then its parameters. The logical device is a position in
        /// ListLd, with "not found" mapped to 0.
        /// </summary>
        public virtual void VModelToModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            var ldIndex = dataSetVM.ListLd.IndexOf(dataSetVM.Ld);
            dataSetM.LogicalDevice = (byte)(ldIndex < 0 ? 0 : ldIndex);
            // With no logical node selected, LogicalNode and LogicalNodeInstance are not assigned
            // and keep the values a new object has.
            if (dataSetVM.Ln != null)
            {
                dataSetM.LogicalNode = (byte)dataSetVM.Ln?.LnType;
                dataSetM.LogicalNodeInstance = (byte)dataSetVM.Ln.InstanceID;
            }
            dataSetM.Name = dataSetVM.Name;
            VModelToModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Data sets are added in ListDataSets order. Reports and GOOSE publishers store positions
        /// in that same view-model list, so those positions match this model list.
        /// </summary>
        public virtual void VModelToModelIec61850DataSets()
        {
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
            foreach (var dataSetVM in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                var dataSetM = new TIec61850SettingsDataSet();
                VModelToModelIec61850DataSet(dataSetM, dataSetVM);
                _model.Iec61850.DataSets.Add(dataSetM);
            }
        }

        /// <summary>
        /// Copies all nine optional-field flags one to one. The report method may later clear two
        /// of them.
        /// </summary>
        public virtual void VModelToModelIec61850ReportOptFlds(TIec61850SettingsOptFlds optFldsM, OptFlds optFldsVM)
        {
            optFldsM.segmentation = optFldsVM.segmentation;
            optFldsM.conf_revision = optFldsVM.conf_revision;
            optFldsM.entryID = optFldsVM.entryID;
            optFldsM.buffer_overflow = optFldsVM.buffer_overflow;		
            optFldsM.data_reference = optFldsVM.data_reference;
            optFldsM.data_set_name = optFldsVM.data_set_name;
            optFldsM.reason_for_inclusion = optFldsVM.reason_for_inclusion;
            optFldsM.report_time_stamp = optFldsVM.report_time_stamp;
            optFldsM.sequence_number = optFldsVM.sequence_number;
        }

        /// <summary>
        /// Copies the five trigger-option flags one to one.
        /// </summary>
        public virtual void VModelToModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        /// <summary>
        /// Converts one report control block. The logical device and data set become list
        /// positions, with "not found" stored as 0.
        /// </summary>
        public virtual void VModelToModelIec61850Report(TIec61850SettingsReport reportM, Report reportVM)
        {
            var ldIndex = reportVM.ListLd.IndexOf(reportVM.Ld);            
            reportM.LogicalDevice = (byte)(ldIndex < 0 ? 0 : ldIndex);
            if (reportVM.Ln != null)
            {
                reportM.LogicalNode = (byte)reportVM.Ln?.LnType;
                reportM.LogicalNodeInstance = (byte)reportVM.Ln.InstanceID;
            }
            reportM.IsBuffered = reportVM.IsBuffered;
            reportM.Name = reportVM.Name;
            reportM.ReportId = reportVM.RptID;
            // The data set is located in the global data-set list, not in a per-report list. For
            // example, a report pointing at the third data set stores 2, and one whose data set is
            // missing or null stores 0.
            reportM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet));
            reportM.OptFlds = new TIec61850SettingsOptFlds();
            VModelToModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            // For an unbuffered report, entryID and buffer_overflow are forced to false whatever
            // the view-model says. This has to come after the OptFlds copy above, which would
            // otherwise overwrite it.
            if(!reportVM.IsBuffered)
            {
                reportM.OptFlds.entryID = false;
                reportM.OptFlds.buffer_overflow = false;
            }
            reportM.TrgOps = new TIec61850SettingsTrgOps();
            VModelToModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            reportM.ConfRev = reportVM.ConfRev;
            reportM.IntgPd = reportVM.IntgPd;
        }

        /// <summary>
        /// Rebuilds the report list in ListReports order, one converted report per view-model
        /// report.
        /// </summary>
        public virtual void VModelToModelIec61850Reports()
        {
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();
            foreach (var reportVM in _viewModel.Iec61850Model.Reports.ListReports)
            {
                var reportM = new TIec61850SettingsReport();
                VModelToModelIec61850Report(reportM, reportVM);
                _model.Iec61850.Reports.Add(reportM);
            }
        }

        /// <summary>
        /// Copies the three VLAN tag fields (VID, CFI, user priority) unchanged.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanM.VID = vlanVM.VID;
            vlanM.CFI = vlanVM.CFI;
            vlanM.User_priority = vlanVM.User_priority;
        }

        /// <summary>
        /// Addr holds exactly two bytes, Octet5 first and then Octet6; no other octets of the
        /// destination address are stored.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, DstAddress dstAddressVM)
        {
            dstAddressM.Addr = new List<byte>();
            dstAddressM.Addr.Add(dstAddressVM.Octet5);
            dstAddressM.Addr.Add(dstAddressVM.Octet6);
            dstAddressM.VLAN = new TIec61850SettingsVlanTci();
            VModelToModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
            dstAddressM.APPID = dstAddressVM.APPID;
        }

        /// <summary>
        /// EthIndex, the logical node type (LGOS) and the logical node instance (0) are fixed
        /// values. Only the logical device, the data set and the fields below come from the
        /// view-model.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, GoosePublisher gooseVM)
        {
            gooseM.EthIndex = 0;
            var ldIndex = gooseVM.ListLd.IndexOf(gooseVM.Ld);
            gooseM.LogicalDevice = (byte)(ldIndex < 0 ? 0 : ldIndex);
            gooseM.LogicalNode = (byte)LogicalNodeType.LGOS;
            gooseM.LogicalNodeInstance = 0;
            gooseM.Enable = gooseVM.Enable;
            gooseM.Name = gooseVM.Name;
            gooseM.GoID = gooseVM.GoID;
            // As for reports, the data set is a position in the global data-set list, with "not
            // found" stored as 0.
            gooseM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet));
            gooseM.ConfRev = gooseVM.ConfRev;
            gooseM.DstAddress = new TIec61850SettingsDstAddress();
            VModelToModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// Builds the GOOSE publisher section. Timers T0 to T3 come from the heartbeat, minimum,
        /// second and maximum retransmit times in that order, and the control blocks follow in
        /// ListGoosePublishers order.
        /// </summary>
        public virtual void VModelToModelIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.TimerT0 = _viewModel.Iec61850Model.GoosePublishers.HeartbeatTime;
            _model.Iec61850.GoosePublishers.TimerT1 = _viewModel.Iec61850Model.GoosePublishers.MinRetransmitTime;
            _model.Iec61850.GoosePublishers.TimerT2 = _viewModel.Iec61850Model.GoosePublishers.SecondRetransmitTime;
            _model.Iec61850.GoosePublishers.TimerT3 = _viewModel.Iec61850Model.GoosePublishers.MaxRetransmitTime;
            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            foreach (var gooseVM in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                var gooseM = new TIec61850SettingsGooosePublisher();
                VModelToModelIec61850GooosePublisher(gooseM, gooseVM);
                _model.Iec61850.GoosePublishers.GoCBs.Add(gooseM);
            }
        }

        /// <summary>
        /// Entry point of the IEC 61850 conversion. It starts with a new TIec61850Settings because
        /// every section method below writes into _model.Iec61850, so a conversion never mixes in
        /// results from an earlier run.
        /// </summary>
        public virtual void VModelToModelIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }

    #endregion
        #region -- Create manu device tree --


        /// <summary>
        /// Clears the view-model tree and adds each section again. The call order sets the order of
        /// the top-level nodes, so calling this again gives a fresh tree rather than duplicates.
        /// </summary>
        public override void CreateNodes()
        {
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_RS485();
            _viewModel.CreateNodes_Groups();
            _viewModel.CreateNodes_Devices();
            _viewModel.CreateNodes_Channels();
            _viewModel.CreateNodes_Iec61850();
        }


        #endregion
    }
}
