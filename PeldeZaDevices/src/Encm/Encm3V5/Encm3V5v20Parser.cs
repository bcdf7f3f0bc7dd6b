/*
 * Moves GPRS modem settings and summing-device address lists between the binary model and the view
 * model, in both directions, for settings version 20. Each ModelToVModel step reads one model
 * field into the view model, and each VModelToModel step writes it back. The two directions use
 * the same flag inversions, so a save followed by a load gives back the same view-model values.
 * Device-specific mapping runs the inherited steps first and adds Ethernet settings for Do04.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v20Parser : Encm3V5v19Parser
    {
        #region GSM/GPRS/WiSMO 
        public virtual void ModelToVModelGprsCommonModemMode(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.isAuto = !Convert.ToBoolean(mgprs.csd_gprs.GPRS_Preferred_mode);
        }
        public virtual void ModelToVModelGprsCommonAuthType(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.AuthType = mgprs.csd_gprs.GPRS_authentication_type;
        }
        public virtual void ModelToVModelGprsCommonApn(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.GsmAPNString = mgprs.APN;
        }

        public override void ModelToVModelGprsCommonInternetAttemptCount(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.InternetAttemptCount = mgprs.csd_gprs.num_Init_to_next_sim;
        }
        
        public virtual void ModelToVModelGprsCommonExtendedSettings(TROM_gprs_settings mgprs, Gprs gprs)
        {
            // Extended settings are on only when both default flags are false. For example,
            // use_default false and default false give true.
            gprs.common.ExtendedSettings = !mgprs.csd_gprs.use_default_GPRS_setting && !mgprs.csd_gprs.default_GPRS_setting;
        }

        public override void ModelToVModelGprsCommon(TROM_gprs_settings mgprs, Gprs gprs)
        {
            // The existing GprsCommon is kept unless reCreate is set or none exists yet, so the
            // steps below then overwrite fields on the old object.
            if (reCreate || gprs.common == null) gprs.common = new GprsCommon(_viewModel, gprs);
            ModelToVModelGprsCommonStringOfLocation(mgprs, gprs);
            ModelToVModelGprsCommonModemMode(mgprs, gprs);
            ModelToVModelGprsCommonAuthType(mgprs, gprs);
            ModelToVModelGprsCommonUserName(mgprs, gprs);
            ModelToVModelGprsCommonPassword(mgprs, gprs);
            ModelToVModelGprsCommonApn(mgprs, gprs);
            ModelToVModelGprsCommonShiftFromUTC(mgprs, gprs);
            ModelToVModelGprsCommonTcpWithoutReceiveTimeout(mgprs, gprs);
            ModelToVModelGprsCommonInternetAttemptCount(mgprs, gprs);
            ModelToVModelGprsCommonInternetAttemptTimeout(mgprs, gprs);
            ModelToVModelGprsCommonExtendedSettings(mgprs, gprs);
        }
        #endregion

        #region Sum Devices

        public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement2(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // For each model address element, search the used TI parameters of all devices in list
            // order. The first parameter whose AddressesRtu[0] equals the element address becomes
            // a sum element. Elements with no match are skipped without error.
            bool f_find = false;
            foreach (var param_m in parameterM.Adr_element2)
            {
                f_find = false;
                foreach (Device device_v in _viewModel.Devices.ListDevices)
                {
                    var parameter_address = device_v.Parameters.Where(p => (p.ParameterType == ParameterTypeEnum.Ti)).Where(p => p.IsUse);
                    foreach (var parameter in parameter_address)
                    {
                        if (parameter.AddressesRtu[0] == param_m.Adr_element)
                        {
                            SumInternalDeviceParameterAddressTiElement element_vm = new SumInternalDeviceParameterAddressTiElement(_viewModel, parameter);
                            element_vm.SetOperationType(param_m.descriptor);
                            parameterVM.ListSumParameters.Add(element_vm);
                            f_find = true;
                            break;
                        }
                    }
                    // The flag breaks out of the device loop as well, so each model element adds
                    // at most one sum element.
                    if (f_find) break;
                }
            }
        }

        public override void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // If SumDevice is null, the comparison with a null int? is false and no parameters are
            // read. With num_summ_parameters = 3, indexes 0 to 2 are mapped, each onto the
            // view-model AI parameter at the same index.
            for (int i = 0 ; i< (heading_device.SumDevice?.summ_parameters.num_summ_parameters); i++)
            {
                var paramM = heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters[i];
                SumInternalDeviceParameterAddressTi paramVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[i];
                paramVM.ValueType = paramM.float_group;
                paramVM.FactorType = paramM.delitel;
                ModelToVModelDeviceSumInternalTiSettingCoefficients(paramVM, paramM);
                // A non-null Adr_element2 means the list form written by this class. Otherwise the
                // inherited single-address mapping is used.
                if(paramM.Adr_element2 != null)
                    ModelToVModelDeviceSumInternalTiSetting_AdrElement2(paramVM, paramM);
                else
                    ModelToVModelDeviceSumInternalTiSetting_AdrElement(paramVM, paramM);
            }
        }

        #endregion

        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            base.ModelToVModelDeviceSpecific(device, heading_device);
            if (device.Type == TypePollingDeviceEnum.Do04)
                ModelToVModelDeviceEthernet(device, heading_device);
        }

        #region GSM/GPRS/WiSMO
        public override void VModelToModelGprsCsdGprs(TROM_gprs_settings mgprs, Gprs gprs)
        {
            // A new Tcsd_gprs is built each time, so any field not set here keeps its default
            // value.
            mgprs.csd_gprs = new Tcsd_gprs();
            mgprs.csd_gprs.default_USB_gsmU1 = gprs.modem.CsdGprs.DirectGSMDefault;
            mgprs.csd_gprs.use_default_GPRS_setting = !gprs.common.ExtendedSettings;
            mgprs.csd_gprs.GPRS_Preferred_mode = Convert.ToByte(!gprs.common.isAuto);
            mgprs.csd_gprs.enable_directGSM_485 = gprs.modem.CsdGprs.EnableDirectGSMto485;
            mgprs.csd_gprs.enable_log_ppp_packets = gprs.modem.CsdGprs.EnableLogPppPackets;
            mgprs.csd_gprs.enable_log_IPppp_packets = gprs.modem.CsdGprs.EnableLogIPpppPackets;
            mgprs.csd_gprs.GPRS_authentication_type = gprs.common.AuthType;
            mgprs.csd_gprs.default_GPRS_setting = false;
        }
        /// <summary>
        /// Writes into the csd_gprs object created by VModelToModelGprsCsdGprs, so it must run
        /// after that method, as it does in VModelToModelGprs.
        /// </summary>
        public override void VModelToModelGprsInternetAttemptCount(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.csd_gprs.num_Init_to_next_sim = gprs.common.InternetAttemptCount;
        }
        public virtual void VModelToModelGprsApn(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.APN = gprs.common.GsmAPNString;
        }
        public override void VModelToModelGprs()
        {
            // The list is rebuilt on every call. It gets min(SIM card count, GprsSettings.Count)
            // entries; for example, 2 SIMs and 1 view-model entry give one entry.
            _model.gprs_settings_list = new List<TROM_gprs_settings>();
            for (int i = 0; i < Encm3V5Constants.simCardCount(_viewModel.SettingsVersion); i++)
            {
                if (i < _viewModel.GprsSettings.Count)
                {
                    Gprs gPrsVM = _viewModel.GprsSettings[i];
                    TROM_gprs_settings gPrsM = new TROM_gprs_settings();
                    VModelToModelGprsResetTimeout(gPrsM, gPrsVM);
                    VModelToModelGprsCsdGprs(gPrsM, gPrsVM);
                    VModelToModelGprsInternetAttemptCount(gPrsM, gPrsVM);
                    VModelToModelGprsInfoString(gPrsM, gPrsVM);
                    VModelToModelGprsAuthorization(gPrsM, gPrsVM);
                    VModelToModelGprsApn(gPrsM, gPrsVM);
                    VModelToModelGprsInternetAttemptTimeout(gPrsM, gPrsVM);
                    VModelToModelGprsCommon(gPrsM, gPrsVM);
                    VModelToModelGprsPing(gPrsM, gPrsVM);
                    VModelToModelGprsWismo(gPrsM, gPrsVM);
                    VModelToModelGprsAnswers(gPrsM, gPrsVM);
                    VModelToModelGprsCommands(gPrsM, gPrsVM);
                    VModelToModelGprsMessages(gPrsM, gPrsVM);

                    _model.gprs_settings_list.Add(gPrsM);
                }
            }
        }
        #endregion

        #region Sum Devices
        public override void VModelToModelDeviceSumInternalTiSettingInternalParameter(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // The stored count is the full list size cast to byte. The loop below writes at most
            // max_support_device address elements.
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count);
            parameterM.float_group = (byte)(parameterVM.ValueType);
            parameterM.delitel = (byte)(parameterVM.FactorType);
            VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);

            parameterM.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>();
            // The loop ends at whichever is smaller, the version limit or the list size. So 5 sum
            // elements with a limit of 4 write 4 address elements.
            for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i >= parameterVM.ListSumParameters.Count) break;
                TSequence_internal_parameters_Adr_element addr_element = new TSequence_internal_parameters_Adr_element();
                addr_element.descriptor = (byte)parameterVM.ListSumParameters[i].OperationType?.Index;
                // AddressesRtu[0] is the same key the load path matches against, so each written
                // address finds its parameter again on reading.
                addr_element.Adr_element = parameterVM.ListSumParameters[i].Parameter.AddressesRtu[0];
                parameterM.Adr_element2.Add(addr_element);
            }
        }
        #endregion
    }
}
