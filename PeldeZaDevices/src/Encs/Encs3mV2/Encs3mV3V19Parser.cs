/*
 * Converts IEC 61850 settings in both directions between the stored model records (the T-prefixed
 * types) and the view model, overriding and extending the base parser. On the server side, the
 * NodeDOSpecific dispatchers pick a converter from the parent logical node type and the data
 * object name. The GGIO SPCSO and DPCSO converters bind a control to a TU parameter by the RTU
 * address of that parameter's first TU entry. Reading looks the address up among the channel
 * addressing parameters of the shared _viewModel, and writing stores it. On the client side,
 * report and control settings are copied field by field, with at most one report held in the view
 * model. Another converter writes the polling-disable byte into the device port header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Изменения:
    /// - Добавлено отключение опроса
    /// </summary>
    public class Encs3mV3V19Parser : Encs3mV3V18Parser
    {
        #region mode->vmodel iec61850 server

        /// <summary>
        /// Binds the view node to the TU parameter whose first TU entry has an RTU address equal to
        /// ValueIndex, setting both DeviceRef and ValueRef. For example, ValueIndex 5 binds to the
        /// parameter with ListTu[0].AddressRtu == 5, while any index of 2048 or more skips the
        /// search.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // The search is linear and takes the first match, so when two parameters share an
            // address the earlier one in ParametersTu wins.
            List<ParameterAddressTuDouble> vmParameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            //в v21 сделано поиск так по индексу, но по моему это костыль для того що бы "битые" данные прочитанные при рассинхроне не крашили прогу
            ParameterAddressTuDouble paramAddress = nodeM.ValueIndex < 2048 ? vmParameters.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault() : null;
            // When nothing matches, DeviceRef and ValueRef keep whatever values they already had.
            if (paramAddress != null)
            {
                nodeVM.DeviceRef = paramAddress.ParentDevice;
                nodeVM.ValueRef = paramAddress;
            }
        }

        /// <summary>
        /// Same binding rule as the single-point GGIO converter, applied to a double-point control.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            List<ParameterAddressTuDouble> vmParameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            //в v21 сделано поиск так по индексу, но по моему это костыль для того що бы "битые" данные прочитанные при рассинхроне не крашили прогу
            ParameterAddressTuDouble paramAddress = nodeM.ValueIndex < 2048 ? vmParameters.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault() : null;
            if (paramAddress != null)
            {
                nodeVM.DeviceRef = paramAddress.ParentDevice;
                nodeVM.ValueRef = paramAddress;
            }
        }

        /// <summary>
        /// The three tests are independent checks on a name substring. Each cast assumes the model
        /// node has the settings type that matches the view node, and a mismatch throws
        /// InvalidCastException.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            if (nodeVM.ParentNode is CSWI && nodeVM.Name.Contains("Pos"))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
            if (nodeVM.ParentNode is GGIO && nodeVM.Name.Contains("SPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (SPC)nodeVM);
            }
            if (nodeVM.ParentNode is GGIO && nodeVM.Name.Contains("DPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
        }
        #endregion

        #region mode->vmodel iec61850 client

        /// <summary>
        /// Replaces the report collection, so any reports already on the device are discarded. A
        /// disabled report leaves the collection empty, and in that case the report mapping is not
        /// read.
        /// </summary>
        public override void ModelToVModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            device.Client.Reports = new System.Collections.ObjectModel.ObservableCollection<ClientReportClass>();
            if (clientM.Report.IsEnabled)
            {
                ClientReportClass report = new ClientReportClass(_viewModel);
                ModelToVModelIec61850Client_Report(report, clientM.Report);

                ModelToVModelIec61850Client_ReportMapping(clientM, device);
                device.Client.Reports.Add(report);
            }
        }

        /// <summary>
        /// CtlModel is found by matching its Index against ListCtlModels, and a stored value not in
        /// that list leaves CtlModel null.
        /// </summary>
        public override void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.CtlModel = controlVM.ListCtlModels.Where(c => c.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;
            //Check
            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);
            controlVM.Test = controlM.Test;
        }
        #endregion


        #region vmodel->model iec61850 server

        /// <summary>
        /// An unbound view node is stored as index 0xFFFF, which reading back (below 2048 only)
        /// leaves unbound; index 0 is the parameter whose first TU address is 0.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0xFFFF;
                return;
            }
            List<ParameterAddressTuDouble> hackDoNotTouch = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // Writes the same key the read direction searches on, so the node rebinds to the same
            // parameter after a round trip as long as addresses are unique and below 2048.
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;

        }
        /// <summary>
        /// Double-point counterpart of the single-point writer, using the same index encoding.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0xFFFF;
                return;
            }
            List<ParameterAddressTuDouble> hackDoNotTouch = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;

        }

        /// <summary>
        /// Uses the same matching rules as the read-side dispatcher, so each node kind written here
        /// is read back by its ModelToVModel counterpart.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            if (nodeVM.ParentNode is CSWI && nodeVM.Name.Contains("Pos"))
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
            if (nodeVM.ParentNode is GGIO && nodeVM.Name.Contains("SPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (SPC)nodeVM);
            }
            if (nodeVM.ParentNode is GGIO && nodeVM.Name.Contains("DPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
        }
        #endregion

        #region vmodel->model iec61850 client
        //TIec61850Settings_Client
        public override void VModelToModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            // A fresh report record replaces the stored one, and IsEnabled is true only when the
            // view model holds at least one report.
            clientM.Report = new TIec61850SettingsClient_Report();
            clientM.Report.IsEnabled = device.Client.Reports.Count > 0;
            if (clientM.Report.IsEnabled)
            {
                // Only the first report is written; any further reports in the collection are not
                // stored.
                VModelToModelIec61850Client_Report(clientM.Report, device.Client.Reports.First());
            }
            else
            {
                // With no report, the record is filled from a newly constructed ClientReportClass,
                // so the stored fields still hold that object's defaults.
                VModelToModelIec61850Client_Report(clientM.Report, new ClientReportClass(_viewModel));
            }
            // Unlike the read direction, the mapping is written whether or not the report is
            // enabled.
            VModelToModelIec61850Client_ReportMapping(clientM, device);

        }

        public override void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            // A null control model is stored as 0, and the byte cast keeps only the low 8 bits of
            // the index.
            controlM.CtlModel = (byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            //Check
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }

        /// <summary>
        /// Writes 1 to TC_opr_disable for the three listed device types. Every other type gets the
        /// user's setting converted to a byte.
        /// </summary>
        public override void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            // For MVE100_1, MVE100_2 and Syredor devices, status polling is always disabled whatever
            // the user setting.
            if (device.Type == TypePollingDeviceEnum.MVE100_1 || device.Type == TypePollingDeviceEnum.MVE100_2 || device.Type == TypePollingDeviceEnum.SyredorDevice)
            {
                heading_device.port.TC_opr_disable = 1;
            }
            else
            {
                heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
            }
        }
        #endregion
    }
}
