/*
 * Extends the V12 conversion with a per-channel enable mask for each telecontrol (TU) address and
 * a TU priority for each channel. The device model keeps separate ON and OFF conversion tables and
 * separate ON and OFF masks, and both are lists indexed by the first RTU address of a TU
 * parameter. Reading from the model fills the ON and OFF halves of double TU parameters from the
 * primary and reserve tables and then applies the masks. Writing back first needs
 * VModelToModelParametersInitBaseAddressingTu to build placeholder tables and masks with every
 * channel enabled, because the write path indexes into those mask lists. Channel conversion adds
 * the priority step to the inherited ordered sequence.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Имеет маску доступных каналов для ТУ
    /// </summary>
    public class Encs3mEXV13Parser : Encs3mEXV12Parser
    {
        /// <summary>
        /// Walks the view model's channel list and sets each channel's Enable from the mask byte at
        /// the same index, where any nonzero byte means enabled. Channels past the end of the mask
        /// keep their current value. For example, mask [1, 0] with three channels enables channel
        /// 0, disables channel 1 and leaves channel 2 unchanged.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuChannelsEnable(ParameterAddress parameter, List<byte> mask)
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (i < mask.Count)
                    parameter.ChannelAddresses[i].Enable = Convert.ToBoolean(mask[i]);
            }
        }
        /// <summary>
        /// Index 0 carries the ON half and index 1 the OFF half. Each half is filled from its
        /// primary table and its reserve table, and parameters are sorted at the end.
        /// </summary>
        public override void ModelToVModelDeviceParameterTu(ViewModel.Device device, List<ParameterAddress> Parameters, int j)
        {
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 0, _model.convert_table_TU_ON.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 1, _model.convert_table_TU_OFF.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);
            // Only double TU parameters, including derived types, get channel masks applied here.
            if (Parameters[j] is ParameterAddressTuDouble || Parameters[j].GetType().IsSubclassOf(typeof(ParameterAddressTuDouble)))
            {
                var param = (ParameterAddressTuDouble)Parameters[j];
                // The mask row is picked by the half's first RTU address, and an address beyond
                // the mask list's length is skipped, so that half keeps its channel flags.
                if (param.ListTu[0].AddressesRtu[0] < _model.TU_ON_chanels_mask.Count)
                    ModelToVModelDeviceParameterTuChannelsEnable(param.ListTu[0], _model.TU_ON_chanels_mask[param.ListTu[0].AddressesRtu[0]]);
                if (param.ListTu[1].AddressesRtu[0] < _model.TU_OFF_chanels_mask.Count)
                    ModelToVModelDeviceParameterTuChannelsEnable(param.ListTu[1], _model.TU_OFF_chanels_mask[param.ListTu[1].AddressesRtu[0]]);
            }
            ModelToVModelDeviceParameterSort(device, Parameters);
        }
        /// <summary>
        /// Convert.ToByte throws OverflowException when the stored priority doesn't fit in a byte.
        /// </summary>
        public virtual void ModelToVModelChannelDoPriority(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
        {
            Channel.DoPriority = Convert.ToByte(head_chanel.chanel_tuning.tuning.TU_chanel_Priority);
        }
        /// <summary>
        /// Runs the inherited channel steps in order, with the TU priority placed after the fast-IP
        /// flag and before the group algorithm and kadr type steps.
        /// </summary>
        public override void ModelToVModelChannelMain(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);

            ModelToVModelChannelArchiveTi(Channel, head_chanel);
            ModelToVModelChannelDisableFastIp(Channel, head_chanel);

            ModelToVModelChannelDoPriority(Channel, head_chanel);

            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        /// <summary>
        /// Rebuilds both TU tables with max_TU_parameters entries each. Every entry has local
        /// address 0xFF, time 0xFF and TU address 0xFFFF. Each TU address also gets an ON mask and
        /// an OFF mask that enable every channel.
        /// </summary>
        public override void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU_ON = new Model.Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Model.Tconvert_adress_TU_V2>();
            _model.convert_table_TU_OFF = new Model.Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Model.Tconvert_adress_TU_V2>();

            for (int i = 0; i < Model.Encs3mEXConstants.max_TU_parameters; i++)
            {
                var convert_adress_TU = new Model.Tconvert_adress_TU_V2();
                // ON and OFF entries are separate objects, so writing one table never changes the
                // other.
                convert_adress_TU.lokal_adr = 0xFF;
                convert_adress_TU.Time = 0xff;
                convert_adress_TU.adress_TU = 0xFFFF;
                _model.convert_table_TU_ON.convert_adress_TU.Add(convert_adress_TU);
            }
            for (int i = 0; i < Model.Encs3mEXConstants.max_TU_parameters; i++)
            {
                var convert_adress_TU = new Model.Tconvert_adress_TU_V2();
                convert_adress_TU.lokal_adr = 0xFF;
                convert_adress_TU.Time = 0xff;
                convert_adress_TU.adress_TU = 0xFFFF;
                _model.convert_table_TU_OFF.convert_adress_TU.Add(convert_adress_TU);
            }

            // Each mask row holds channel_number bytes set to 1, so an address that is never
            // written back keeps all channels enabled.
            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();
            for (int i = 0; i < Model.Encs3mEXConstants.max_TU_parameters; i++)
            {
                _model.TU_ON_chanels_mask.Add(new List<byte>());
                _model.TU_OFF_chanels_mask.Add(new List<byte>());
                for (int j = 0; j < Model.Encs3mEXConstants.channel_number; j++)
                {
                    _model.TU_ON_chanels_mask[i].Add(1);
                    _model.TU_OFF_chanels_mask[i].Add(1);
                }
            }
        }

        /// <summary>
        /// Rewrites the given mask list in place, so the row stored in the model is the one
        /// updated. The result always holds channel_number bytes. Channels the parameter lacks get
        /// 0, so with two channel addresses [true, false] and four channels the mask becomes [1, 0,
        /// 0, 0].
        /// </summary>
        public virtual void VModelToModelDeviceParameterTuChannelsEnable(ParameterAddress parameter, List<byte> mask)
        {
            mask.Clear();
            for (int i = 0; i < Model.Encs3mEXConstants.channel_number; i++)
            {
                if (i < parameter.ChannelAddresses.Count)
                    mask.Add(Convert.ToByte(parameter.ChannelAddresses[i].Enable));
                else
                    mask.Add(0);
            }
        }
        /// <summary>
        /// Only parameters whose type is Tu are written. A double parameter writes its ON half into
        /// the ON tables and its OFF half into the OFF tables. A single parameter writes the same
        /// object into both tables and leaves the masks as they are.
        /// </summary>
        public override void VModelToModelDeviceParametersTu(ViewModel.Device device)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            foreach (var item in parameters)
            {
                if (item is ParameterAddressTuDouble || item.GetType().IsSubclassOf(typeof(ParameterAddressTuDouble)))
                {
                    var _par = (ParameterAddressTuDouble)item;
                    // The reserve table is reached through null-conditional access, so a missing
                    // reserve table passes null to the parameter writer.
                    VModelToModelDeviceParametersTuParameter(device, _par.ListTu[0], _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, _par.ListTu[1], _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                    // The mask row is indexed by the first RTU address; addresses of 2048 and
                    // above skip the mask update.
                    if (_par.ListTu[0].AddressesRtu[0] < 2048)
                        VModelToModelDeviceParameterTuChannelsEnable(_par.ListTu[0], _model.TU_ON_chanels_mask[_par.ListTu[0].AddressesRtu[0]]);
                    if (_par.ListTu[1].AddressesRtu[0] < 2048)
                        VModelToModelDeviceParameterTuChannelsEnable(_par.ListTu[1], _model.TU_OFF_chanels_mask[_par.ListTu[1].AddressesRtu[0]]);
                }
                else
                {
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)item, _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)item, _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
            }
        }
        /// <summary>
        /// Convert.ToByte throws OverflowException if DoPriority falls outside 0 to 255.
        /// </summary>
        public virtual void VModelToModelChannelDoPriority(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.chanel_tuning.tuning.TU_chanel_Priority = Convert.ToByte(Channel.DoPriority);
        }
        /// <summary>
        /// Writes the channel fields back in order, and the TU priority step comes last.
        /// </summary>
        public override void VModelToModelChannelMain(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
            VModelToModelChannelDisableFastIP(head_chanel, Channel);
            VModelToModelChannelDoPriority(head_chanel, Channel);
        }
    }
}
