/*
 * Overrides the IEC 61850 client mapping so that client reports and their parameter mapping move
 * between the stored settings and the device view model in both directions. Reading fills the MMS
 * settings, then the report list, then the controls. The report step ends by pairing the device's
 * Ts and Ti address parameters with the stored DI and AI mapping entries by position. Writing
 * follows the same order and builds new report and mapping lists from the view.
 * VModelToModelDeviceIec61850 gives each device a new client settings object and first makes sure
 * the model's IEC 61850 containers exist.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.IO;
using File = System.IO.File;
using PeldeZa;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using Path = System.IO.Path;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV17Parser : Encs3mEXV16Parser
    {
        public virtual void ModelToVModelIec61850Client_Report(TIec61850SettingsClient_Report reportM, ViewModel.Iec61850.ClientReportClass reportVM)
        {
            reportVM.Ld = reportM.LogicalDeviceName;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.ReportId;
            reportVM.DataSet = reportM.DataSet;
            // With reCreate set, the nested option, trigger and write-parameter objects are
            // replaced; otherwise the existing ones are refilled in place and must not be null.
            if (reCreate)
            {
                reportVM.OptFlds = new ViewModel.Iec61850.OptFlds();
            }
            ModelToVModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            if (reCreate)
            {
                reportVM.TrgOps = new ViewModel.Iec61850.TrgOps();
            }
            ModelToVModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            if (reCreate)
            {
                reportVM.WriteParameters = new ViewModel.Iec61850.ClientWriteParametersClass();
            }
            ModelToVModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);
            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
            reportVM.BufTm = reportM.BufTm;
        }

        public override void ModelToVModelIec61850Client_Reports(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            // Unlike the nested objects, the report collection is always replaced, so the view
            // gets exactly one entry per stored report, in stored order.
            device.Client.Reports = new ObservableCollection<ViewModel.Iec61850.ClientReportClass>();
            for (int i = 0; i < clientM.Reports.Count; i++)
            {
                var rpVM = new ViewModel.Iec61850.ClientReportClass(_viewModel);
                ModelToVModelIec61850Client_Report(clientM.Reports[i], rpVM);
                device.Client.Reports.Add(rpVM);
            }
            ModelToVModelIec61850Client_ReportMapping(clientM, device);
        }
        public override void ModelToVModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            // Only Iec61850ParameterAddress parameters of type Ts take part, and they pair with
            // ParametersDI by position. The loop stops at the shorter list: 5 Ts parameters and 3
            // DI entries fill the first 3 parameters and leave the last 2 unchanged.
            var parsDI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int i = 0; i < parsDI.Count; i++)
            {
                if (i >= clientM.ReportsMapping.ParametersDI.Count)
                {
                    break;
                }
                var parM = clientM.ReportsMapping.ParametersDI[i];
                var parVM = (Iec61850ParameterAddress)parsDI[i];
                ModelToVModelIec61850Client_ReportMappingParameter(parM, parVM);
            }
            // Ti parameters pair with ParametersAI the same way, and the loop also stops at the
            // shorter list.
            var parsAI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int i = 0; i < parsAI.Count; i++)
            {
                if (i >= clientM.ReportsMapping.ParametersAI.Count)
                {
                    break;
                }
                var parM = clientM.ReportsMapping.ParametersAI[i];
                var parVM = (Iec61850ParameterAddress)parsAI[i];
                ModelToVModelIec61850Client_ReportMappingParameter(parM, parVM);
            }
        }

        public override void ModelToVModelIec61850Client(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            ModelToVModelIec61850Client_Mms(clientM, device.Client);
            ModelToVModelIec61850Client_Reports(clientM, device);
            ModelToVModelIec61850Client_Controls(clientM, device);
        }
        public override void VModelToModelIec61850Client_Reports(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            // The stored report list is rebuilt from the view, with one entry per view report, in
            // order.
            clientM.Reports = new List<TIec61850SettingsClient_Report>();
            foreach (var rp in device.Client.Reports)
            {
                var rpM = new TIec61850SettingsClient_Report();
                VModelToModelIec61850Client_Report(rpM, rp);
                clientM.Reports.Add(rpM);
            }
            VModelToModelIec61850Client_ReportMapping(clientM, device);
        }
        public override void VModelToModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            // Both mapping lists are rebuilt with one entry per Ts or Ti address parameter, in the
            // same filtered order the read path pairs them by. A round trip therefore lines
            // entries up with the same parameters as long as the parameter list is unchanged.
            clientM.ReportsMapping = new TIec61850SettingsClient_ReportMapping();

            clientM.ReportsMapping.ParametersDI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            var parsDI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            foreach (var par in parsDI)
            {
                var parM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parM, (Iec61850ParameterAddress)par);
                clientM.ReportsMapping.ParametersDI.Add(parM);
            }
            clientM.ReportsMapping.ParametersAI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            var parsAI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            foreach (var par in parsAI)
            {
                var parM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parM, (Iec61850ParameterAddress)par);
                clientM.ReportsMapping.ParametersAI.Add(parM);
            }
        }
        public override void VModelToModelIec61850Client(TIec61850Settings_Client clientM, ViewModel.Iec61850Device device)
        {
            VModelToModelIec61850Client_Mms(clientM, device.Client);
            VModelToModelIec61850Client_Reports(clientM, device);
            VModelToModelIec61850Client_Controls(clientM, device);
        }
        public override void VModelToModelDeviceIec61850(Theading_device heading_device, ViewModel.Iec61850Device device)
        {
            // The device always gets a new client object. The model's IEC 61850 settings and
            // client list are created when missing, so both are non-null after this call.
            heading_device.Iec61850Client = new TIec61850Settings_Client();
            if (_model.Iec61850 == null)
            {
                _model.Iec61850 = new TIec61850Settings();
            }
            if (_model.Iec61850.Clients == null)
            {
                _model.Iec61850.Clients = new List<TIec61850Settings_Client>();
            }
            VModelToModelIec61850Client(heading_device.Iec61850Client, device);
        }
    }
}
