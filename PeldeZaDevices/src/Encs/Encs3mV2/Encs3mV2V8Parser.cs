/*
 * Extends the V7 parser with a fixed top-level order for loading and saving the whole
 * configuration, and with a coefficient for each TI parameter. On load, a TI parameter takes the K
 * of its group, or, when that group's float_for_everyone_param is 1, an entry of the shared Koeff
 * list picked through the byte table indexKoeff_TI_parameters at the parameter's RTU address. On
 * save, VModelToModelCoeff rebuilds that list and table from the view model's devices and groups.
 * It writes flags into _model.Group_descriptor by view-model group position, so it runs after
 * VModelToModelGroups.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V8Parser : Encs3mV2V7Parser
    {
        //----------------------------------------------------------------------------------------
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            // The load steps run in this fixed order, and only the AVR step receives the view
            // model passed in.
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelAvr(viewModel);
        }
        //----------------------------------------------------------------------------------------
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {

            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelIec104();
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelGroupTsOprosa();
            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelAvr();
            // The coefficient step runs last, after the groups and devices have been written.
            VModelToModelCoeff();
        }
        //----------------------------------------------------------------------------------------
        public virtual void ModelToVModelDeviceParameterCoeff(List<ParameterAddress> Parameters, int parameterIndex, List<float> Coeff, List<byte> indexKoeff_TI_parameters)
        {
            ParameterAddress parameter = Parameters[parameterIndex];
            // An RTU address of UInt16.MaxValue, or one past the groupTI_parameters table, counts
            // as unaddressed and gets coefficient 0. On save, a coefficient of 0 resolves to the
            // group's CoefTransformation.
            if (parameter.AddressesRtu[0] == UInt16.MaxValue || parameter.AddressesRtu[0] >= _model.groupTI_parameters.Count)
            {
                parameter.Coeff = 0;
                return;
            }
            // groupTI_parameters holds 1-based group numbers, so 3 selects Group_descriptor[2]. A
            // value of 0 means no group, and then the parameter's Coeff is left unchanged.
            int group_number = _model.groupTI_parameters[parameter.AddressesRtu[0]];
            if (group_number == 0)
                return;
            if (group_number - 1 >= _model.Group_descriptor.Count)
            {
                return;
            }
            TGroup_descriptor group_descriptor = _model.Group_descriptor[group_number - 1];
            // When the flag is 1, each parameter looks up its own coefficient in Koeff through the
            // index table. Otherwise every parameter in the group takes the group's K.
            if (group_descriptor.float_for_everyone_param == 1)
            {
                int index = parameter.AddressesRtu[0];
                if (index >= indexKoeff_TI_parameters.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }
                // The 255 fill written by VModelToModelCoeffInit lands here whenever Koeff has 255
                // entries or fewer, and the coefficient becomes 0.
                if (indexKoeff_TI_parameters[index] >= Coeff.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }
                parameter.Coeff = Coeff[indexKoeff_TI_parameters[index]];
            }
            else
                parameter.Coeff = group_descriptor.K;
        }
        //----------------------------------------------------------------------------------------
        public override void ModelToVModelDeviceParameterTi(List<ParameterAddress> Parameters, int parameterIndex, int indexTI)
        {
            // The address and group mapping runs first, and the coefficient lookup then uses the
            // same RTU address.
            ModelToVModelDeviceParameter(Parameters[parameterIndex],
                _model.convert_table_TI, _model.groupTI_parameters, indexTI);
            ModelToVModelDeviceParameterCoeff(Parameters, parameterIndex, _model.Koeff, _model.indexKoeff_TI_parameters);
        }
        //----------------------------------------------------------------------------------------
        public virtual void VModelToModelCoeffInit()
        {
            // Koeff is emptied and the index table is refilled with 8192 entries of 255, which
            // marks a parameter that has no Koeff position.
            _model.Koeff = new List<float>();
            _model.indexKoeff_TI_parameters = new List<byte>();
            for (int i = 0; i < 8192; i++)
                _model.indexKoeff_TI_parameters.Add(byte.MaxValue);
        }
        //----------------------------------------------------------------------------------------
        public virtual List<Device> VModelToModelCoeffGetListDevices()
        {
            // Devices whose Type is 0 are left out, so their parameters add no coefficients.
            return _viewModel.Devices.ListDevices.Where(d => d.Type != 0).ToList();
        }
        //----------------------------------------------------------------------------------------
        public virtual void VModelToModelCoeffMain(List<Device> ListDevices)
        {
            List<ParameterAddress> listParameters = new List<ParameterAddress>();
            foreach (Device device in ListDevices)
            {

                // Only TI parameters with IsUse set take part.
                listParameters.AddRange(device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList());
            }

            List<Group> listGroups = _viewModel.GroupsSettings.Groups.Where(g => g.IsTi).ToList();
            foreach (Group group in listGroups)
            {
                if (group.IsTi)
                {
                    List<ParameterAddress> curParameters = listParameters.Where(p => p.Group == group).ToList();
                    // Parameters are grouped by coefficient value. If every parameter of the group
                    // shares one value equal to the group's CoefTransformation, K alone is enough
                    // and the flag stays 0. Otherwise the flag is 1 and each distinct value is
                    // added to Koeff once. Example: CoefTransformation 1.5 with parameter
                    // coefficients 0 and 2 adds 1.5 and 2 to Koeff.
                    List<IGrouping<float, ParameterAddress>> iks = curParameters.GroupBy(p => p.Coeff).ToList();

                    int groupIndex = _viewModel.GroupsSettings.Groups.IndexOf(group);
                    // A TI group with no used parameters gets flag 0.
                    if (iks.Count > 0)
                    {
                        if (iks.Count == 1 && iks[0].Key == group.CoefTransformation)
                        {
                            _model.Group_descriptor[groupIndex].float_for_everyone_param = 0;
                        }
                        else
                        {
                            _model.Group_descriptor[groupIndex].float_for_everyone_param = 1;
                            foreach (var ik in iks)
                            {
                                if (ik.Key == 0)
                                {
                                    if (_model.Koeff.IndexOf(group.CoefTransformation) < 0)
                                        _model.Koeff.Add(group.CoefTransformation);
                                }
                                else
                                {
                                    if (_model.Koeff.IndexOf(ik.Key) < 0)
                                        _model.Koeff.Add(ik.Key);
                                }
                            }
                        }
                    }
                    else
                        _model.Group_descriptor[groupIndex].float_for_everyone_param = 0;
                }
            }
            // The second pass writes each parameter's Koeff position, cast to a byte, into the
            // table at its RTU address. This applies only to groups flagged 1 in the first pass.
            foreach (ParameterAddress parameter in listParameters)
            {
                // Unaddressed parameters, and addresses outside the 8192-entry table, are skipped.
                if (parameter.AddressesRtu[0] == UInt16.MaxValue)
                    continue;
                if (parameter.AddressesRtu[0] >= _model.indexKoeff_TI_parameters.Count)
                    continue;
                if (parameter.Group == null)
                    continue;
                // The descriptor is found at the same position as the group in the view-model
                // list.
                int groupIndex = _viewModel.GroupsSettings.Groups.IndexOf(parameter.Group);
                if (_model.Group_descriptor[groupIndex].float_for_everyone_param != 0)
                {
                    if (parameter.Coeff == 0)
                    {
                        // A coefficient of 0 stands for the group's own coefficient, which the
                        // first pass has already added to Koeff.
                        int index = _model.Koeff.IndexOf(parameter.Group.CoefTransformation);
                        _model.indexKoeff_TI_parameters[parameter.AddressesRtu[0]] = (byte)index;
                    }
                    else
                    {
                        int index = _model.Koeff.IndexOf(parameter.Coeff);
                        _model.indexKoeff_TI_parameters[parameter.AddressesRtu[0]] = (byte)index;
                    }
                }
            }
        }
        //----------------------------------------------------------------------------------------
        public virtual void VModelToModelCoeff()
        {
            // Init must run first, because the main pass only appends to Koeff and overwrites
            // entries of the table it creates.
            VModelToModelCoeffInit();
            List<Device> ListDevices = VModelToModelCoeffGetListDevices();
            VModelToModelCoeffMain(ListDevices);
        }
        //--------------------------------------------------------
    }
}
