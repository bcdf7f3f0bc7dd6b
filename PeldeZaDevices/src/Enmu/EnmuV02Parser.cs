/*
 * Converts a device's settings model to its editable view model and back, building on
 * EnmuV01Parser and overriding both the order of steps and several individual steps. ModelToVModel
 * fills the view model in stages: general and group settings, then network, serial, UDP and IEC
 * 104 settings, then channels, clients, devices and their parameters, and last the items that look
 * up parameters already built. VModelToModel writes fields back into the model in its own fixed
 * order. All steps work on the inherited _model and _viewModel fields, and the reCreate flag
 * decides whether view-model sections are replaced or updated in place.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV02Parser : EnmuV01Parser
    {
        /// <summary>
        /// Order matters: ModelToVModelParameterDependent searches
        /// ChannelsAdressing.ParametersAdressing, so it must run after devices and their parameters
        /// are loaded. The viewModel argument is passed only to the IEC 61850 step; every other
        /// step reads the _viewModel field.
        /// </summary>
        public override void ModelToVModel(EnmuViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();

            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelIec104();

            ModelToVModelChannels();
            ModelToVModelClients();

            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelParameterDependent();
            ModelToVModelIec61850(viewModel);
        }

        /// <summary>
        /// Each step copies one section of _viewModel into _model; VModelToModelCommonTsStartArch
        /// writes the first RTU address of a parameter the user picked.
        /// </summary>
        public override void VModelToModel(EnmuViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelIec104();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelShiftTimeFromUtc();
            VModelToModelCommonTsStartArch();
            VModelToModelGroupTsOprosa();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelCoeff();
            VModelToModelIec61850();
        }

        public override void ModelToVModelCommon()
        {
            // When reCreate is set, Common is replaced by a fresh instance before the sub-steps
            // fill it; otherwise the existing object is updated in place.
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            ModelToVModelCommonInfo();
            ModelToVModelCommonPassword();
            ModelToVModelCommonTimeSource();
            ModelToVModelCommonAskTime();
            ModelToVModelCommonShiftFromUtc();
        }

        /// <summary>
        /// Maps the two enable flags to LanMode: Lan2 on without PRP gives 1; Lan2 on with PRP, or
        /// Lan2 off, gives 0. VModelToModelGlobalEnableDisableReserving does the reverse mapping.
        /// </summary>
        public virtual void ModelToVModelNetworkMode()
        {
            if(_model.EnableDisable.Enable_Lan2 == 1)
            {
                if (_model.EnableDisable.Enable_PRP == 1)
                {
                    _viewModel.NetWorkLans.LanMode = 0;
                }
                else
                {
                    _viewModel.NetWorkLans.LanMode = 1;
                }
            }
            else
            {
                _viewModel.NetWorkLans.LanMode = 0;
            }
        }

        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelNetworkMode();
        }

        /// <summary>
        /// The value ushort.MaxValue (65535) marks "no signal" and clears TsStartArch. Any other
        /// value selects the first TS parameter whose first RTU address equals the stored one. If
        /// no parameter matches, the ?. operator leaves both properties null.
        /// </summary>
        public virtual void ModelToVModelCommonTsStartArch()
        {
            if (_model.TC_start_arch_out_adr == ushort.MaxValue)
            {
                _viewModel.Common.TsStartArch = null;
            }
            else
            {
                _viewModel.Common.TsStartArchDevice = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == _model.TC_start_arch_out_adr).FirstOrDefault()?.ParentDevice;
                _viewModel.Common.TsStartArch = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == _model.TC_start_arch_out_adr).FirstOrDefault();
            }
        }

        public virtual void ModelToVModelParameterDependent()
        {
            ModelToVModelCommonTsStartArch();
        }

        /// <summary>
        /// Handles each summation TS entry, up to both num_summ_TC and num_TC. It copies the flags
        /// and then turns every stored address into a link to a view-model parameter. When
        /// time_deistvie is 0 the entry is a logical element, and every address is an input. When
        /// it is 1 the entry is a delay element, and the list is [input, delay time]. Each address
        /// keeps the inversion flag in bit 15 and the RTU address in the low 15 bits. For example,
        /// 0x8005 means address 5, inverted. An entry of 65535 is skipped.
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            for (int i = 0; i < heading_device.summ_TC.num_summ_TC; i++)
            {
                if (i >= heading_device.num_TC)
                    break;
                TSequence_internal_TC parameterM = heading_device.summ_TC.index_Sequence_internal_TC[i];
                SumInternalDeviceParameterAddressTs parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[i];

                parameterVM.Type = parameterM.time_deistvie;
                parameterVM.LogicalType = parameterM.deistvie;
                parameterVM.DelayType = parameterM.deistvie;
                parameterVM.InversionParameters = Convert.ToBoolean(parameterM.invert_input_TC);
                parameterVM.InversionResult = Convert.ToBoolean(parameterM.invert_output_TC);
                parameterVM.SourceParameters = parameterM.get_TC_from_TC_oprosa;

                bool isAddedFirstParameter = false;
                int k = -1;
                int q = -1;
                foreach (ushort adr in parameterM.Adr_element)
                {
                    q++;
                    if ((parameterM.time_deistvie == 0) && (parameterM.deistvie == 4) && (k == 0))
                    {
                        break;
                    }
                    if (parameterM.time_deistvie == 1)
                    {
                        // DelayType 4 exists only in the view model; it stands for deistvie 0 with
                        // init_TC 1. VModelToModelDeviceSumInternalTsSettingInternalParameter
                        // turns it back into that pair.
                        if (EnmuFeatures.DeviceSumInternal_DI_IsSupportTimeReleaseInput(_viewModel) && (parameterM.deistvie == 0) && (parameterM.init_TC == 1))
                        {
                            parameterVM.DelayType = 4;
                        }
                        // In a delay element the list is [input, delay]; the second entry is the
                        // delay time, not an address. The position is taken from the loop counter
                        // q.
                        if (q == 1)
                        {
                            parameterVM.DelayTime = adr;
                            break;
                        }
                    }
                    // Reset for each address, so the device loop below stops only after this
                    // address has been matched.
                    isAddedFirstParameter = false;
                    if (adr != ushort.MaxValue)
                    {
                        ushort adrRTU = (ushort)(adr & ((1 << 15) - 1));
                        bool invert = Convert.ToBoolean(adr >> 15);
                        // Main devices are searched before reserve devices, so if the same RTU
                        // address appears in both, the main device's parameter is linked.
                        var Devices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                        foreach (var vmDevice in Devices)
                        {
                            // Only used parameters of the element's source type are candidates.
                            List<ViewModel.ParameterAddress> vmParameters = vmDevice.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse).ToList();
                            foreach (ViewModel.ParameterAddress vmParameter in vmParameters)
                            {
                                if (vmParameter.AddressesRtu[0] == adrRTU)
                                {
                                    // One input is added per matched address, in stored order;
                                    // unmatched addresses add nothing.
                                    parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = vmParameter, IsInverse = invert });
                                    isAddedFirstParameter = true;
                                    break;
                                }
                            }
                            if (isAddedFirstParameter)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PRP is taken from NetWork_IsPrpEnable for index 0. Lan2 is enabled when LanMode is not
        /// 0, or when LanMode is 0 and PRP is on. Feeding the result back through
        /// ModelToVModelNetworkMode gives back the same LanMode.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.Enable_PRP = Convert.ToByte(EnmuFeatures.NetWork_IsPrpEnable(_viewModel, 0));
            if (_viewModel.NetWorkLans.LanMode == 0)
            {
                if (_model.EnableDisable.Enable_PRP == 1)
                {
                    _model.EnableDisable.Enable_Lan2 = 1;
                }
                else
                {
                    _model.EnableDisable.Enable_Lan2 = 0;
                }
            }
            else
            {
                _model.EnableDisable.Enable_Lan2 = 1;
            }
        }

        /// <summary>
        /// A null selection is stored as ushort.MaxValue, the marker that
        /// ModelToVModelCommonTsStartArch reads back as "none".
        /// </summary>
        public virtual void VModelToModelCommonTsStartArch()
        {
            if (_viewModel.Common.TsStartArch == null)
            {
                _model.TC_start_arch_out_adr = ushort.MaxValue;
            }
            else
            {
                _model.TC_start_arch_out_adr = _viewModel.Common.TsStartArch.AddressesRtu[0];
            }
        }

        /// <summary>
        /// Rebuilds Adr_element from scratch and sets init_TC to 0 unless the delay branch sets it.
        /// For a logical element, the input count is masked to a byte, so 300 inputs are stored as
        /// 44. Addresses are limited to max_support_device entries. For a delay element, exactly
        /// two entries are written: the input address, or 65535 when there is no input, followed by
        /// the delay time.
        /// </summary>
        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);

            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new List<ushort>();
            if (parameterM.time_deistvie == 0)
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
                parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xff);
                // The flag is 1 only when the first input is a TsOprosa parameter. An empty list,
                // or any other type, gives 0.
                parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
                for (int i = 0; i < EnmuConstants.max_support_device(_viewModel.SettingsVersion); i++)
                {
                    if (i >= parameterVM.ListInputParameters.Count)
                        break;
                    ushort adr = parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[i].IsInverse)
                    {
                        // Adding 32768 sets bit 15, the inversion flag that
                        // ModelToVModelDeviceSumInternalTsSetting strips off; address 5 inverted
                        // becomes 32773.
                        adr += 32768;
                    }
                    parameterM.Adr_element.Add(adr);
                }
            }
            else if (parameterM.time_deistvie == 1)
            {
                parameterM.num_internal_TC = 2;
                if (parameterVM.DelayType == 4)
                {
                    parameterM.init_TC = 1;
                    parameterM.deistvie = 0;
                }
                else
                {
                    parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
                }
                parameterM.get_TC_from_TC_oprosa = 0;
                if (parameterVM.ListInputParameters.Count > 0)
                {
                    ushort adr = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[0].IsInverse)
                    {
                        adr += 32768;
                    }
                    parameterM.Adr_element.Add(adr);
                }
                else
                {
                    parameterM.Adr_element.Add(ushort.MaxValue);
                }
                parameterM.Adr_element.Add(parameterVM.DelayTime);
            }
        }

        /// <summary>
        /// Creates any missing container first, so the sub-steps that follow can write into both
        /// without null checks.
        /// </summary>
        public override void VModelToModelIec61850()
        {
            if (_model.Iec61850 == null)
            {
                _model.Iec61850 = new TIec61850Settings();
            }
            if (_viewModel.Iec61850Model == null)
            {
                _viewModel.Iec61850Model = new ViewModel.Iec61850.Iec61850Model(_viewModel);
            }
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }
    }
}
