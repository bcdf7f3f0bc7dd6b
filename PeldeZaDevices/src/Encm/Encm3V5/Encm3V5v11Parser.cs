/*
 * Converts summing-device logic-input settings between the stored model and the view model in both
 * directions. Reading walks each stored sequence entry, copies its mode bytes onto the matching
 * view-model parameter, and resolves each packed address word back to a used parameter of the
 * source type among regular and reserve devices. Writing packs the inputs back, in a layout chosen
 * by the action mode. A delay value of 4 is stored as deistvie 0 with init_TC 1, and reading turns
 * that back into 4 only when the feature check allows it.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Device = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v11Parser : Encm3V5v10Parser
    {
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Model.Theading_device heading_device)
        {
            // The loop runs while i is below num_summ_TC and below num_TC. If SumDevice is null,
            // the lifted comparison is false and nothing is read.
            for (int i = 0; i < heading_device.SumDevice?.summ_TC.num_summ_TC; i++)
            {
                if (i >= heading_device.num_TC) break;

                var tsSequenceInternalModel = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[i];
                // The cast assumes the view-model list holds address-based parameters at these
                // same positions.
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
                parameterVM.Type = tsSequenceInternalModel.time_deistvie;
                parameterVM.LogicalType = tsSequenceInternalModel.deistvie;
                parameterVM.DelayType = tsSequenceInternalModel.deistvie;
                parameterVM.InversionParameters = Convert.ToBoolean(tsSequenceInternalModel.invert_input_TC);
                parameterVM.InversionResult = Convert.ToBoolean(tsSequenceInternalModel.invert_output_TC);
                parameterVM.SourceParameters = tsSequenceInternalModel.get_TC_from_TC_oprosa;

                var flagExist = false;

                var indexElement = -1;
                foreach (var adrElem in tsSequenceInternalModel.Adr_element)
                {
                    indexElement++;

                    // In logical mode 4, element 0 holds the entry's position among all mode-4
                    // parameters, as written by the reverse method, so it is not an address.
                    if (tsSequenceInternalModel.time_deistvie == 0 && tsSequenceInternalModel.deistvie == 4 && indexElement == 0) continue;

                    // In delay mode, element 0 falls through to address lookup as the single
                    // input. Element 1 is the delay time, and nothing after it is read.
                    if (tsSequenceInternalModel.time_deistvie == 1)
                    {
                        if (Encm3V5Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(_viewModel) && tsSequenceInternalModel.deistvie == 0 && tsSequenceInternalModel.init_TC == 1)
                        {
                            parameterVM.DelayType = 4;
                        }

                        if (indexElement == 1)
                        {
                            parameterVM.DelayTime = adrElem;
                            break;
                        }
                    }

                    flagExist = false;
                    // 65535 marks an empty input slot. The low 15 bits hold the address and the
                    // top bit holds inversion. For example, 32773 decodes to address 5, inverted.
                    if (adrElem != 65535)
                    {
                        var adr = adrElem & 32767;
                        var status = Convert.ToBoolean(adrElem >> 15);
                        // Reserve devices are searched after the regular ones, and only the first
                        // matching parameter is linked.
                        List<Device> listDevice = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();

                        foreach (var device1 in listDevice)
                        {
                            foreach (var parameter in device1.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
                            {
                                if (parameter.AddressesRtu[0] != adr) continue;

                                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                                {
                                    InputParameter = parameter,
                                    IsInverse = status
                                });

                                flagExist = true;
                                break;
                            }

                            if (flagExist) break;
                        }
                    }
                }
            }
        }


        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM,
            TSequence_internal_TC parameterM)
        {
            // init_TC is cleared first so that only the delay branch below can set it.
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new List<ushort>();

            if (parameterM.time_deistvie == 0)
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);

                if (parameterM.deistvie == 4)
                {
                    List<ParameterAddress> listParameters = new List<ParameterAddress>();
                    foreach (var device1 in _viewModel.Devices.ListDevices)
                    {
                        // Only regular devices are scanned here, and list order defines the index
                        // written into element 0.
                        listParameters.AddRange(device1.Parameters.Where(p => p is SumInternalDeviceParameterAddressTs && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
                    }

                    parameterM.num_internal_TC = 3;

                    // If this parameter is not in the collected list, IndexOf returns -1, and the
                    // byte cast stores that instead of a position.
                    parameterM.Adr_element.Add((byte)listParameters.IndexOf(parameterVM));

                    // Exactly two input slots follow the index, padded with 65535. The early
                    // return leaves get_TC_from_TC_oprosa untouched in this branch.
                    for (int i = 0; i < 2; i++)
                    {
                        if (i < parameterVM.ListInputParameters.Count)
                        {
                            var adrResult = parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0];
                            if (parameterVM.ListInputParameters[i].IsInverse)
                            {
                                // Setting the top bit marks inversion. Address 5 inverted becomes
                                // 32773, which the read side splits back.
                                adrResult += 32768;
                            }

                            parameterM.Adr_element.Add(adrResult);
                        }
                        else
                        {
                            parameterM.Adr_element.Add(65535);
                        }
                    }

                    return;
                }

                // The count reflects every input, even though the loop below writes at most
                // max_support_device of them.
                parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xFF);
                // Only the first input decides the source flag, which the read side uses to choose
                // the parameter type to match.
                parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters
                    .FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);

                for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
                {
                    if (i >= parameterVM.ListInputParameters.Count) break;
                    var adrResult = parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[i].IsInverse)
                    {
                        adrResult += 32768;
                    }
                    parameterM.Adr_element.Add(adrResult);
                }
            }
            else if (parameterM.time_deistvie == 1)
            {
                parameterM.num_internal_TC = 2;
                // Delay type 4 has no byte of its own. It is encoded as deistvie 0 with init_TC 1.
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
                    var adrResult = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[0].IsInverse)
                    {
                        adrResult += 32768;
                    }
                    parameterM.Adr_element.Add(adrResult);
                }
                else
                {
                    parameterM.Adr_element.Add(65535);
                }
                // The layout is always two elements, the input address (or 65535) then the delay
                // time, which matches what the read side expects at indexes 0 and 1.
                parameterM.Adr_element.Add(parameterVM.DelayTime);
            }
        }
    }
}
