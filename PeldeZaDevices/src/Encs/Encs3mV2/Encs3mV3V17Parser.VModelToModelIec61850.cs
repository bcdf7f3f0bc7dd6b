/*
 * Copies the IEC 61850 part of the view model into the settings model and rebuilds the
 * configuration node tree. VModelToModelIec61850 is the entry point. It first makes sure both
 * roots exist, then fills the common, MMS, logical device, data set, report and GOOSE publisher
 * sections in that order, and each section replaces its target list with new objects. Links
 * between objects, such as the owning logical device or the data set used, are stored as byte
 * positions in view-model lists, and a missing item becomes position 0. The client methods map one
 * Iec61850Device's MMS addressing, its report, its mapped parameters and its controls into a
 * client settings object.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Rebuilds Ld_Settings in the same order as ListLogicalDevices, so a logical device's
        /// position here matches the ListLd indexes stored by data sets, reports and publishers.
        /// Each logical device keeps its name and one model node per view-model node.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            // A new list replaces any earlier content, so running the conversion again does not
            // duplicate logical devices.
            modelM.Ld_Settings = new List<TIec61850Model_LogicalDevice>();

            foreach (LogicalDevice ldVM in modelVM.ListLogicalDevices)
            {
                TIec61850Model_LogicalDevice ldM = new TIec61850Model_LogicalDevice();
                ldM.Name = ldVM.Name;
                ldM.ListLn = new List<TIec61850ModelCDC_NodeLN>();

                foreach (LogicalNode lnVM in ldVM.Nodes)
                {
                    // The node object comes from the create hook and is then filled by the second
                    // hook; overriding the create hook changes which object gets filled.
                    TIec61850ModelCDC_NodeLN lnM = VModelToModelIec61850ModelLogicalNodeCreate(lnVM);
                    VModelToModelIec61850ModelLogicalNode(lnM, lnVM);
                    ldM.ListLn.Add(lnM);
                }

                modelM.Ld_Settings.Add(ldM);
            }
        }

        /// <summary>
        /// Writes into _model.Iec61850, so that object must already exist; VModelToModelIec61850
        /// creates it before calling here.
        /// </summary>
        public virtual void VModelToModelIec61850Model()
        {
            _model.Iec61850.Model = new TIec61850SettingsModel();
            VModelToModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }

        /// <summary>
        /// Writes only enabled parameters, so the model list can be shorter than dataSetVM.Nodes.
        /// Each written entry holds its logical device position and its name as the path.
        /// </summary>
        public virtual void VModelToModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            dataSetM.Parameters = new List<TIec61850SettingsDataSetParameter>();

            foreach (DataSetParameter parameterVM in dataSetVM.Nodes)
            {
                if (parameterVM.Enable)
                {
                    TIec61850SettingsDataSetParameter parameterM = new TIec61850SettingsDataSetParameter();

                    ModelNode parentNode = parameterVM.Node.ParentNode;
                    // Walks up the parents until it reaches a LogicalDevice node. This needs every
                    // parameter node to have such an ancestor, because the loop has no other stop.
                    while (parentNode.Type != Iec61850ModelNodes.LogicalDevice)
                    {
                        parentNode = parentNode.ParentNode;
                    }

                    // IndexOf returns -1 when the ancestor is not in ListLd, and that is stored as
                    // 0. For example, an ancestor third in ListLd gives Ld = 2.
                    int ldIndex = dataSetVM.ListLd.IndexOf((LogicalDevice)parentNode);
                    parameterM.Ld = (byte)(ldIndex < 0 ? 0 : ldIndex);
                    parameterM.Path = parameterVM.Name;

                    dataSetM.Parameters.Add(parameterM);
                }
            }
        }

        /// <summary>
        /// Stores the owning logical device as a position in ListLd. It copies the LN type and
        /// instance only when an LN is chosen, then the name, and then the enabled parameters.
        /// </summary>
        public virtual void VModelToModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            int ldIndex = dataSetVM.ListLd.IndexOf(dataSetVM.Ld);
            dataSetM.Ld = (byte)(ldIndex < 0 ? 0 : ldIndex);
            // With no LN chosen, Ln and Ln_i are not assigned and keep the values the new object
            // starts with.
            if (dataSetVM.Ln != null)
            {
                dataSetM.Ln = (byte)dataSetVM.Ln?.LnType;
                dataSetM.Ln_i = (byte)dataSetVM.Ln.InstanceID;
            }

            dataSetM.Name = dataSetVM.Name;

            VModelToModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Data sets are written in ListDataSets order, so a position in ListDataSets is also a
        /// position in _model.Iec61850.DataSets. Reports and GOOSE publishers rely on this when
        /// they store a data set as a position.
        /// </summary>
        public virtual void VModelToModelIec61850DataSets()
        {
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();

            foreach (DataSet dataSetVM in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                TIec61850SettingsDataSet dataSetM = new TIec61850SettingsDataSet();
                VModelToModelIec61850DataSet(dataSetM, dataSetVM);
                _model.Iec61850.DataSets.Add(dataSetM);
            }
        }

        /// <summary>
        /// Copies each optional-field flag one to one; VModelToModelIec61850Report may clear some
        /// of them afterwards.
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

        public virtual void VModelToModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        /// <summary>
        /// Fills one report. It resolves the logical device and data set to positions, copies the
        /// LN when present, and builds new OptFlds and TrgOps objects before copying ConfRev and
        /// IntgPd.
        /// </summary>
        public virtual void VModelToModelIec61850Report(TIec61850SettingsReport reportM, Report reportVM)
        {
            int ldIndex = reportVM.ListLd.IndexOf(reportVM.Ld);
            reportM.Ld = (byte)(ldIndex < 0 ? 0 : ldIndex);
            if (reportVM.Ln != null)
            {
                reportM.Ln = (byte)reportVM.Ln?.LnType;
                reportM.Ln_i = (byte)reportVM.Ln.InstanceID;
            }

            reportM.IsBuffered = reportVM.IsBuffered;
            reportM.Name = reportVM.Name;
            reportM.RptID = reportVM.RptID;
            // The data set is stored as its position in ListDataSets. A data set that is null or
            // not in the list gives 0, the same value as the first data set; for example, the
            // second data set gives 1.
            reportM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet));
            
            reportM.OptFlds = new TIec61850SettingsOptFlds();
            VModelToModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            // For unbuffered reports, entryID and buffer_overflow are cleared whatever the view
            // model holds. This must come after the OptFlds copy, or the copy would overwrite it.
            if (!reportVM.IsBuffered)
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
        /// Rebuilds the report list in ListReports order, one model report per view-model report.
        /// </summary>
        public virtual void VModelToModelIec61850Reports()
        {
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();

            foreach (Report reportVM in _viewModel.Iec61850Model.Reports.ListReports)
            {
                TIec61850SettingsReport reportM = new TIec61850SettingsReport();
                VModelToModelIec61850Report(reportM, reportVM);
                _model.Iec61850.Reports.Add(reportM);
            }
        }

        /// <summary>
        /// Copies the three VLAN tag fields as they are.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanM.VID = vlanVM.VID;
            vlanM.CFI = vlanVM.CFI;
            vlanM.User_priority = vlanVM.User_priority;
        }

        /// <summary>
        /// Addr gets exactly two bytes, Octet5 then Octet6, in that order. The VLAN tag and APPID
        /// follow.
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
        /// Fills one GOOSE control block. The Ethernet port index is 0 when no port is set, and the
        /// logical device and data set are stored as list positions, with 0 for a missing item.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, GoosePublisher gooseVM)
        {
            gooseM.EthIndex = (byte)(gooseVM.EthPort != null ? Convert.ToByte(gooseVM.EthPort.Index) : 0);
            int ldIndex = gooseVM.ListLd.IndexOf(gooseVM.Ld);
            gooseM.Ld = (byte)(ldIndex < 0 ? 0 : ldIndex);
            // Ln and Ln_i are fixed values for every publisher and are not read from the view
            // model.
            gooseM.Ln = 2;
            gooseM.Ln_i = 0;

            gooseM.Enable = gooseVM.Enable;
            gooseM.Name = gooseVM.Name;
            gooseM.GoID = gooseVM.GoID;
            // Uses the same data set lookup as reports: the position in ListDataSets, or 0 when
            // the data set is not found.
            gooseM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet));
            gooseM.ConfRev = gooseVM.ConfRev;

            gooseM.DstAddress = new TIec61850SettingsDstAddress();
            VModelToModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// Copies the four timers T0 to T3, then rebuilds GoCBs in ListGoosePublishers order.
        /// </summary>
        public virtual void VModelToModelIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.TimerT0 = _viewModel.Iec61850Model.GoosePublishers.T0;
            _model.Iec61850.GoosePublishers.TimerT1 = _viewModel.Iec61850Model.GoosePublishers.T1;
            _model.Iec61850.GoosePublishers.TimerT2 = _viewModel.Iec61850Model.GoosePublishers.T2;
            _model.Iec61850.GoosePublishers.TimerT3 = _viewModel.Iec61850Model.GoosePublishers.T3;
            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            foreach (GoosePublisher goVM in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                TIec61850SettingsGooosePublisher goM = new TIec61850SettingsGooosePublisher();
                VModelToModelIec61850GooosePublisher(goM, goVM);
                _model.Iec61850.GoosePublishers.GoCBs.Add(goM);
            }
        }

        /// <summary>
        /// Replaces clientM.Mms with a new object holding the five addressing fields. clientVM.Mms
        /// must be non-null.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Mms(TIec61850Settings_Client clientM, ClientClass clientVM)
        {
            clientM.Mms = new TIec61850SettingsMms();
            clientM.Mms.P_Selector = clientVM.Mms.P_Selector;
            clientM.Mms.S_Selector = clientVM.Mms.S_Selector;
            clientM.Mms.T_Selector = clientVM.Mms.T_Selector;
            clientM.Mms.AP_Title = clientVM.Mms.AP_Title;
            clientM.Mms.AE_Qualifer = clientVM.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Does the same flag copy as VModelToModelIec61850ReportOptFlds, but into the client
        /// report's option type, and it clears nothing for unbuffered reports.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, OptFlds optFldsVM)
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

        public virtual void VModelToModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        /// <summary>
        /// Copies the six write-parameter values as they are.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, ClientWriteParametersClass parametersVM)
        {
            parametersM.RptID = parametersVM.RptID;
            parametersM.DatSet = parametersVM.DatSet;
            parametersM.OptFlds = parametersVM.OptFlds;
            parametersM.BufTm = parametersVM.BufTm;
            parametersM.TrgOps = parametersVM.TrgOps;
            parametersM.IntgPd = parametersVM.IntgPd;
        }

        /// <summary>
        /// Copies the scalar addressing fields, then rebuilds each of the three nesting index lists
        /// from the Value of each entry in the same order. For example, entries with values 3 and 1
        /// give [3, 1].
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddress parameterVM)
        {
            parameterM.ValueType = parameterVM.ValueType;
            parameterM.ValuePath = parameterVM.ValuePath;
            parameterM.ValueNestingLevel = parameterVM.ValueNestingLevel;
            parameterM.QualityPath = parameterVM.QualityPath;
            parameterM.QualityNestingLevel = parameterVM.QualityNestingLevel;
            parameterM.TimePath = parameterVM.TimePath;
            parameterM.TimeNestingLevel = parameterVM.TimeNestingLevel;
            parameterM.Index = parameterVM.Index;

            parameterM.ValueNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.ValueNestingIndexes.Count; i++)
            {
                parameterM.ValueNestingIndexes.Add(parameterVM.ValueNestingIndexes[i].Value);
            }
            parameterM.QualityNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.QualityNestingIndexes.Count; i++)
            {
                parameterM.QualityNestingIndexes.Add(parameterVM.QualityNestingIndexes[i].Value);
            }
            parameterM.TimeNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.TimeNestingIndexes.Count; i++)
            {
                parameterM.TimeNestingIndexes.Add(parameterVM.TimeNestingIndexes[i].Value);
            }
        }

        /// <summary>
        /// Splits the device's address parameters into ParametersDI for type Ts and ParametersAI
        /// for type Ti, each in parameter order; other types are left out. It writes into
        /// clientM.Report, so that report must already be set.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Report.Mapping = new TIec61850SettingsClient_ReportMapping();

            clientM.Report.Mapping.ParametersDI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            // The first Where keeps only Iec61850ParameterAddress items, so the cast the foreach
            // makes to that type cannot fail for the items that remain.
            foreach (Iec61850ParameterAddress parameterVM in device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ts))
            {
                TIec61850SettingsClient_ReportMappingParameter parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
                clientM.Report.Mapping.ParametersDI.Add(parameterM);
            }

            clientM.Report.Mapping.ParametersAI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            foreach (Iec61850ParameterAddress parameterVM in device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti))
            {
                TIec61850SettingsClient_ReportMappingParameter parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
                clientM.Report.Mapping.ParametersAI.Add(parameterM);
            }
        }

        /// <summary>
        /// Copies the report's identity fields and timing, and builds new OptFlds, TrgOps and
        /// write-parameter objects from the matching view-model parts.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Report(TIec61850SettingsClient_Report reportM, ClientReportClass reportVM)
        {
            reportM.Ld = reportVM.Ld;
            reportM.Name = reportVM.Name;
            reportM.RptID = reportVM.RptID;
            reportM.DataSet = reportVM.DataSet;

            reportM.OptFlds = new TIec61850SettingsReport_OptFlds();
            VModelToModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            reportM.TrgOps = new TIec61850SettingsReport_TrgOps();
            VModelToModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            reportM.Parameters = new TIec61850SettingsReport_WriteParameters();
            VModelToModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportM.ConfRev = reportVM.ConfRev;
            reportM.BufTm = reportVM.BufTm;
            reportM.IntgPd = reportVM.IntgPd;
        }

        /// <summary>
        /// Only the first client report is written. With no reports, a new ClientReportClass built
        /// on _viewModel supplies the values, so clientM.Report is set in both cases.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Report = new TIec61850SettingsClient_Report();
            if (device.Client.Reports.Count > 0)
            {
                VModelToModelIec61850Client_Report(clientM.Report, device.Client.Reports.First());
            }
            else
            {
                VModelToModelIec61850Client_Report(clientM.Report, new ClientReportClass(_viewModel));
            }

            // Runs after the report is built, because the mapping is stored inside clientM.Report.
            VModelToModelIec61850Client_ReportMapping(clientM, device);
        }

        /// <summary>
        /// Control settings take their name from the parameter's Object. The two check flags go
        /// into a new Check object.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;

            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }

        /// <summary>
        /// Each parameter that is an Iec61850ParameterAddressTuDouble, including derived types,
        /// becomes one control, kept in parameter order.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Controls = new List<TIec61850Settings_ClientControl>();
            foreach (Iec61850ParameterAddressTuDouble parameter in 
                device.Parameters.Where(p => p is Iec61850ParameterAddressTuDouble).Select(p => (Iec61850ParameterAddressTuDouble)p))
            {
                TIec61850Settings_ClientControl controlM = new TIec61850Settings_ClientControl();
                VModelToModelIec61850Client_Control(controlM, parameter);
                clientM.Controls.Add(controlM);
            }
        }

        /// <summary>
        /// Calls the steps in this order: MMS addressing, then reports and mapping, then controls.
        /// The reports step has to finish before its mapping writes into clientM.Report.
        /// </summary>
        public virtual void VModelToModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            VModelToModelIec61850Client_Mms(clientM, device.Client);
            VModelToModelIec61850Client_Reports(clientM, device);
            VModelToModelIec61850Client_Controls(clientM, device);
        }

        /// <summary>
        /// Creates missing roots first, because every later step reads or writes them. Data set
        /// positions in reports and publishers come from the view-model list, not the model list,
        /// so their results do not depend on the data set step running first.
        /// </summary>
        public virtual void VModelToModelIec61850()
        {
            if (_model.Iec61850 == null)
            {
                _model.Iec61850 = new TIec61850Settings();
            }
            if (_viewModel.Iec61850Model == null)
            {
                // A new Iec61850Model built on _viewModel gives the later steps a root to read
                // from when the view model has none.
                _viewModel.Iec61850Model = new Iec61850Model(_viewModel);
            }

            VModelToModelIec61850Common();

            VModelToModelIec61850Mms();

            VModelToModelIec61850Model();

            VModelToModelIec61850DataSets();

            VModelToModelIec61850Reports();

            VModelToModelIec61850GoosePublishers();
        }

        /// <summary>
        /// Clears the node list before rebuilding it, so calling this again does not duplicate
        /// nodes. The sections are added in a fixed order, and the IEC 61850 nodes are added only
        /// when the device id supports them.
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
            _viewModel.CreateNodes_GTModule();
            if (Encs3mV2Features.Iec61850_IsSupport(_viewModel.deviceInformation.deviceId))
            {
                _viewModel.CreateNodes_Iec61850();
            }
        }
    }
}
