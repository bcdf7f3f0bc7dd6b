/*
 * Copies the IEC 61850 part of the device settings model (_model) into the view model
 * (_viewModel). ModelToVModelIec61850 is the entry point; it creates the view-model objects when
 * reCreate is set and then fills them. Data sets are built first, then reports and GOOSE
 * publishers, which point at data sets by index into the list just built. The client methods fill
 * an Iec61850Device by pairing its existing parameter objects with model entries in order. The
 * shared reCreate flag decides whether containers are created anew or reused, and every list is
 * cleared before it is refilled. One override writes the reserving flags back from the view model
 * into the model as bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        #region Iec61850 v 17

        /// <summary>
        /// Rebuilds the node list of one view-model data set. Clear runs whether or not a new
        /// collection was made, so calling this again does not add duplicates. A parameter for
        /// which the lookup returns null is dropped, so Nodes can be shorter than Parameters: five
        /// model parameters with one unmatched give four nodes.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            if (reCreate)
            {
                dataSetVM.Nodes = new System.Collections.ObjectModel.ObservableCollection<DataSetParameter>();
            }

            dataSetVM.Nodes.Clear();

            foreach (TIec61850SettingsDataSetParameter parameterM in dataSetM.Parameters)
            {
                // Only non-null results are kept, so an unknown parameter is skipped rather than
                // added as an empty node.
                DataSetParameter nodeVM = ModelToVModelIec61850DataSetParameterFind(parameterM);

                if (nodeVM != null)
                {
                    dataSetVM.Nodes.Add(nodeVM);
                }
            }
        }

        public virtual void ModelToVModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            // dataSetM.Ld is used directly as a position in ListLd, and its range is not checked
            // here.
            dataSetVM.Ld = dataSetVM.ListLd[dataSetM.Ld];
            // A logical node must match on both type and instance. For Ln = 3 and Ln_i = 2, this
            // picks the first node whose LnType casts to 3 and whose InstanceID is 2. If nothing
            // matches, FirstOrDefault leaves Ln null.
            dataSetVM.Ln = dataSetVM.ListLn
                .Select(l => l)
                .Where(l => ((byte)l.LnType == dataSetM.Ln) && (l.InstanceID == dataSetM.Ln_i))
                .FirstOrDefault<LogicalNode>();
            dataSetVM.Name = dataSetM.Name;

            // Parameters are filled last, after Ld, Ln and Name are set.
            ModelToVModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Builds the data set list that reports and GOOSE publishers later index into. With
        /// reCreate both the container and the collection are replaced; otherwise the existing
        /// collection is emptied and refilled.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSets()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.DataSets = new DataSetsClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.DataSets.ListDataSets = new System.Collections.ObjectModel.ObservableCollection<DataSet>();
            }

            _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();

            // Worked case for the filter below: model data sets A(2 parameters), B(0), C(3), D(0),
            // E(0) give A, B, C. Index 2 means C both in the model and in the list. The look-ahead
            // rescans the rest of the list for each data set and finds the current one by
            // reference.
            foreach (TIec61850SettingsDataSet dataSetM in _model.Iec61850.DataSets)
            {
                // Trailing data sets with no parameters are never shown. An empty data set before a
                // filled one keeps its place, so the report and GOOSE data set indexes hold.
                if (dataSetM.Parameters.Count != 0 || _model.Iec61850.DataSets.SkipWhile(d => d != dataSetM).Skip(1).Any(d => d.Parameters.Count != 0))
                {
                    // The name is given to the constructor, and ModelToVModelIec61850DataSet sets
                    // it again from the same model value.
                    DataSet dataSetVM = new DataSet(dataSetM.Name, _viewModel.Iec61850Model);
                    ModelToVModelIec61850DataSet(dataSetM, dataSetVM);

                    _viewModel.Iec61850Model.DataSets.ListDataSets.Add(dataSetVM);
                }
            }
        }

        /// <summary>
        /// Copies the nine optional-field flags of a server report one by one, with no conversion.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportOptFlds(TIec61850SettingsOptFlds optFldsM, OptFlds optFldsVM)
        {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        /// <summary>
        /// Copies the five trigger-option flags of a server report, with no conversion.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// Fills one server report. Ld and Ln are resolved the same way as for data sets: Ld by
        /// position in ListLd, Ln by type and instance, which leaves it null when nothing matches.
        /// </summary>
        public virtual void ModelToVModelIec61850Report(TIec61850SettingsReport reportM, Report reportVM)
        {
            reportVM.Ld = reportVM.ListLd[reportM.Ld];
            reportVM.Ln = reportVM.ListLn
                .Select(l => l)
                .Where(l => ((byte)l.LnType == reportM.Ln) && (l.InstanceID == reportM.Ln_i))
                .FirstOrDefault<LogicalNode>();
            reportVM.IsBuffered = reportM.IsBuffered;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.RptID;

            // Reports refer to data sets by position in the list built just before. The data sets
            // must therefore be converted first, and the index must follow the same filtering that
            // skips only trailing empty data sets. An index past the end leaves the report's data set unassigned
            // instead of throwing.
            if (reportM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                reportVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[reportM.DataSet];
            }

            // Without reCreate, the option and trigger flags are written into whatever OptFlds and
            // TrgOps objects the report already holds, so those objects must not be null.
            if (reCreate)
            {
                reportVM.OptFlds = new OptFlds();
            }
            ModelToVModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            if (reCreate)
            {
                reportVM.TrgOps = new TrgOps();
            }
            ModelToVModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            // ConfRev and IntgPd are plain copies, made after the sub-objects.
            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
        }

        /// <summary>
        /// Unlike data sets, reports are not filtered: each model report gives one view-model
        /// Report, in the same order. This must run after ModelToVModelIec61850DataSets, because
        /// each report looks up its data set in that list.
        /// </summary>
        public virtual void ModelToVModelIec61850Reports()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Reports = new ReportClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.Reports.ListReports = new System.Collections.ObjectModel.ObservableCollection<Report>();
            }

            _viewModel.Iec61850Model.Reports.ListReports.Clear();

            foreach (TIec61850SettingsReport reportM in _model.Iec61850.Reports)
            {
                Report reportVM = new Report(_viewModel.Iec61850Model);
                ModelToVModelIec61850Report(reportM, reportVM);
                _viewModel.Iec61850Model.Reports.ListReports.Add(reportVM);
            }
        }

        /// <summary>
        /// Copies the three VLAN tag fields of a GOOSE destination unchanged.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanVM.VID = vlanM.VID;
            vlanVM.CFI = vlanM.CFI;
            vlanVM.User_priority = vlanM.User_priority;
        }

        public virtual void ModelToVModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, DstAddress dstAddressVM)
        {
            // Only the first two bytes of Addr are read, into Octet5 and Octet6, so Addr needs at
            // least two elements. Any further bytes are ignored.
            dstAddressVM.Octet5 = dstAddressM.Addr[0];
            dstAddressVM.Octet6 = dstAddressM.Addr[1];

            if (reCreate)
            {
                dstAddressVM.VLAN = new VLAN_TCI();
            }
            ModelToVModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);

            dstAddressVM.APPID = dstAddressM.APPID;
        }

        /// <summary>
        /// The Ethernet port is picked by its Index value, not by position, so a missing index
        /// leaves EthPort null. Ld, however, is taken by position in ListLd.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, GoosePublisher gooseVM)
        {
            gooseVM.EthPort = gooseVM.ListEthPorts.Where(p => (p.Index == gooseM.EthIndex)).FirstOrDefault<EnumDescriptor>();
            gooseVM.Ld = gooseVM.ListLd[gooseM.Ld];
            gooseVM.Enable = gooseM.Enable;
            gooseVM.Name = gooseM.Name;
            gooseVM.GoID = gooseM.GoID;

            // Same index guard as for reports. A GOOSE data set index past the built list leaves
            // DataSet as the constructor set it.
            if (gooseM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                gooseVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[gooseM.DataSet];
            }

            gooseVM.ConfRev = gooseM.ConfRev;

            // Without reCreate, the existing DstAddress and its VLAN object are written in place.
            if (reCreate)
            {
                gooseVM.DstAddress = new DstAddress();
            }
            ModelToVModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// The four timers are copied before the control block list is rebuilt. Each GoCB entry
        /// becomes one GoosePublisher, in model order, with no filtering.
        /// </summary>
        public virtual void ModelToVModelIec61850GoosePublishers()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.GoosePublishers = new GoosePublisherClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers = new System.Collections.ObjectModel.ObservableCollection<GoosePublisher>();
            }

            _viewModel.Iec61850Model.GoosePublishers.T0 = _model.Iec61850.GoosePublishers.TimerT0;
            _viewModel.Iec61850Model.GoosePublishers.T1 = _model.Iec61850.GoosePublishers.TimerT1;
            _viewModel.Iec61850Model.GoosePublishers.T2 = _model.Iec61850.GoosePublishers.TimerT2;
            _viewModel.Iec61850Model.GoosePublishers.T3 = _model.Iec61850.GoosePublishers.TimerT3;
            _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();

            foreach (TIec61850SettingsGooosePublisher gooseM in _model.Iec61850.GoosePublishers.GoCBs)
            {
                GoosePublisher gooseVM = new GoosePublisher(_viewModel.Iec61850Model);
                ModelToVModelIec61850GooosePublisher(gooseM, gooseVM);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Add(gooseVM);
            }
        }

        /// <summary>
        /// Copies the five MMS addressing values for the client. A new MmsClass is made only with
        /// reCreate; otherwise clientVM.Mms must already exist.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Mms(TIec61850Settings_Client clientM, ClientClass clientVM)
        {
            if (reCreate)
            {
                clientVM.Mms = new MmsClass();
            }

            clientVM.Mms.P_Selector = clientM.Mms.P_Selector;
            clientVM.Mms.S_Selector = clientM.Mms.S_Selector;
            clientVM.Mms.T_Selector = clientM.Mms.T_Selector;
            clientVM.Mms.AP_Title = clientM.Mms.AP_Title;
            clientVM.Mms.AE_Qualifer = clientM.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Same nine flags as the server-side version, but read from the client report model type
        /// into the shared OptFlds view-model type.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, OptFlds optFldsVM)
        {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        /// <summary>
        /// Client-side counterpart of the trigger-option copy, filling the shared TrgOps type.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// Copies the six write parameters of the client report straight across, field for field.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, ClientWriteParametersClass parametersVM)
        {
            parametersVM.RptID = parametersM.RptID;
            parametersVM.DatSet = parametersM.DatSet;
            parametersVM.OptFlds = parametersM.OptFlds;
            parametersVM.BufTm = parametersM.BufTm;
            parametersVM.TrgOps = parametersM.TrgOps;
            parametersVM.IntgPd = parametersM.IntgPd;
        }

        /// <summary>
        /// Each of the three paths (value, quality, time) has a nesting level, and only that many
        /// index entries are copied. For ValueNestingLevel 2, entries [0] and [1] are copied and
        /// later entries keep their old values. The index collections on both sides must hold at
        /// least that many entries.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddress parameterVM)
        {
            parameterVM.ValueType = parameterM.ValueType;
            parameterVM.ValuePath = parameterM.ValuePath;
            parameterVM.ValueNestingLevel = parameterM.ValueNestingLevel;

            for (int i = 0; i < parameterVM.ValueNestingLevel; i++)
            {
                parameterVM.ValueNestingIndexes[i].Value = parameterM.ValueNestingIndexes[i];
            }

            parameterVM.QualityPath = parameterM.QualityPath;
            parameterVM.QualityNestingLevel = parameterM.QualityNestingLevel;

            for (int i = 0; i < parameterVM.QualityNestingLevel; i++)
            {
                parameterVM.QualityNestingIndexes[i].Value = parameterM.QualityNestingIndexes[i];
            }

            parameterVM.TimePath = parameterM.TimePath;
            parameterVM.TimeNestingLevel = parameterM.TimeNestingLevel;

            for (int i = 0; i < parameterVM.TimeNestingLevel; i++)
            {
                parameterVM.TimeNestingIndexes[i].Value = parameterM.TimeNestingIndexes[i];
            }
        }

        /// <summary>
        /// Pairs entries by position. Ts-typed IEC 61850 parameters of the device take ParametersDI
        /// in order, and Ti-typed ones take ParametersAI. A loop stops at the shorter side: with
        /// four Ts parameters and three DI entries, the fourth parameter is left untouched, and
        /// extra model entries are ignored.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            List<ParameterAddress> listDi = device.Parameters
                .Where(p => p is Iec61850ParameterAddress)
                .Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();

            for (int i = 0; i < listDi.Count; i++)
            {
                if (i >= clientM.Report.Mapping.ParametersDI.Count)
                {
                    break;
                }

                TIec61850SettingsClient_ReportMappingParameter parameterM = clientM.Report.Mapping.ParametersDI[i];
                Iec61850ParameterAddress parameterVM = (Iec61850ParameterAddress)listDi[i];

                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
            }

            // Same pairing as above, for Ti parameters against ParametersAI.
            List<ParameterAddress> listAi = device.Parameters
                .Where(p => p is Iec61850ParameterAddress)
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();

            for (int i = 0; i < listAi.Count; i++)
            {
                if (i >= clientM.Report.Mapping.ParametersAI.Count)
                {
                    break;
                }

                TIec61850SettingsClient_ReportMappingParameter parameterM = clientM.Report.Mapping.ParametersAI[i];
                Iec61850ParameterAddress parameterVM = (Iec61850ParameterAddress)listAi[i];

                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
            }
        }

        /// <summary>
        /// Unlike the server report, Ld and DataSet are assigned directly from the model, not
        /// looked up in a list. Note that the view-model argument comes first here.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Report(ClientReportClass reportVM, TIec61850SettingsClient_Report reportM)
        {
            reportVM.Ld = reportM.Ld;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.RptID;
            reportVM.DataSet = reportM.DataSet;

            if (reCreate)
            {
                reportVM.OptFlds = new OptFlds();
            }
            ModelToVModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            if (reCreate)
            {
                reportVM.TrgOps = new TrgOps();
            }
            ModelToVModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            if (reCreate)
            {
                reportVM.WriteParameters = new ClientWriteParametersClass();
            }
            ModelToVModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
            reportVM.BufTm = reportM.BufTm;
        }

        /// <summary>
        /// The Reports collection is replaced on every call, whatever reCreate says. It ends up
        /// holding exactly one report built from clientM.Report. The report mapping is applied to
        /// the device parameters before that report is added.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            device.Client.Reports = new System.Collections.ObjectModel.ObservableCollection<ClientReportClass>();

            ClientReportClass reportVM = new ClientReportClass(_viewModel);
            ModelToVModelIec61850Client_Report(reportVM, clientM.Report);

            ModelToVModelIec61850Client_ReportMapping(clientM, device);

            device.Client.Reports.Add(reportVM);
        }

        /// <summary>
        /// Copies the synchrocheck and interlock-check flags onto the control parameter.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ControlCheck(TIec61850Settings_ControlCheck checkM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.Synchrocheck = checkM.synchrocheck;
            controlVM.Interlockcheck = checkM.interlock_check;
        }

        /// <summary>
        /// The model's Name goes into Object. The check flags are set between CtlNum and Test.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;

            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);

            controlVM.Test = controlM.Test;
        }

        /// <summary>
        /// Pairs every double-command parameter of the device with clientM.Controls by position.
        /// Extra parameters keep their values, and extra model controls are unused.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            List<Iec61850ParameterAddressTuDouble> listTuDouble = device.Parameters
                .Where(p => p is Iec61850ParameterAddressTuDouble)
                .Select(p => (Iec61850ParameterAddressTuDouble)p).ToList();

            for (int i = 0; i < listTuDouble.Count; i++)
            {
                if (i < clientM.Controls.Count)
                {
                    ModelToVModelIec61850Client_Control(clientM.Controls[i], listTuDouble[i]);
                }
            }
        }

        /// <summary>
        /// Runs in a fixed order: MMS, then reports with their mapping, then controls.
        /// device.Client must exist, because the MMS step writes into it.
        /// </summary>
        public virtual void ModelToVModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            ModelToVModelIec61850Client_Mms(clientM, device.Client);
            ModelToVModelIec61850Client_Reports(clientM, device);
            ModelToVModelIec61850Client_Controls(clientM, device);
        }

        /// <summary>
        /// Entry point for the server-side IEC 61850 conversion. The passed viewModel is used only
        /// as the constructor argument of a new Iec61850Model; all writes go through the _viewModel
        /// field.
        /// </summary>
        public virtual void ModelToVModelIec61850(Encs3mV2ViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model = new Iec61850Model(viewModel);
            }

            // With no IEC 61850 section, the method returns after any reCreate. Without reCreate,
            // the earlier view-model content is left as it was.
            if (_model.Iec61850 == null)
            {
                return;
            }

            ModelToVModelIec61850Common();
            ModelToVModelIec61850Mms();
            ModelToVModelIec61850Model();


            // Data sets, reports and GOOSE publishers are built only when logical device settings
            // exist. Data sets must come first, because the other two index into their list.
            if (_model.Iec61850.Model.Ld_Settings != null && _model.Iec61850.Model.Ld_Settings.Count > 0)
            {
                ModelToVModelIec61850DataSets();
                ModelToVModelIec61850Reports();
                ModelToVModelIec61850GoosePublishers();
            }
            else
            {
                // With no logical device settings, the three lists are emptied in place. The
                // containers holding them are created only by the methods in the other branch.
                _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
                _viewModel.Iec61850Model.Reports.ListReports.Clear();
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            }
        }

        #endregion Iec61850 v 17

        /// <summary>
        /// Writes the reserving flags back into the model as bytes, using Convert.ToByte on a bool
        /// (true gives 1, false gives 0). The three slave flags are negated first because the model
        /// stores disables: EnableSlaveReservingGPRS true gives Disable_gprs_in_Slave 0.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.MAIN = Convert.ToByte(_viewModel.Common.MainReserving);
            _model.EnableDisable.Disable_eth1_in_Slave = Convert.ToByte(!(_viewModel.Common.EnableSlaveReservingEthernet1));
            _model.EnableDisable.Disable_eth2_in_Slave = Convert.ToByte(!(_viewModel.Common.EnableSlaveReservingEthernet2));
            _model.EnableDisable.Disable_gprs_in_Slave = Convert.ToByte(!(_viewModel.Common.EnableSlaveReservingGPRS));
        }

    }
}
