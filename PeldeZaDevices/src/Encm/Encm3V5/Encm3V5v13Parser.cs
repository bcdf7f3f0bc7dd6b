/*
 * Converts an Encm3V5 configuration between the Model structures and the ViewModel used for
 * editing, in both directions, extending the v12 parser with a TS address table whose entries also
 * carry per-channel enable masks and SMS descriptions. When reading, the methods take table
 * entries at a running index that the caller passes by reference and that is shared across
 * devices. When writing, the methods append one entry per used TS parameter, so both directions
 * depend on the same device and parameter order. Channel header conversion first writes every
 * field from the view; on GSM channels it then resets most field groups to zeros or defaults and
 * copies the SMS settings. VModelToModelParametersInitBaseAddressingTs must run before
 * VModelToModelParametersMain, because the latter appends to the lists the former creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5;

/// <summary>
/// Most steps here are virtual, so a derived parser can replace one field group while the Main
/// methods keep calling the steps in the same order.
/// </summary>
public class Encm3V5v13Parser : Encm3V5v12Parser
{
    #region MODEL->VMODEL

    /// <summary>
    /// Takes the first RTU address from table entry index_sum; if index_sum is past the end of the
    /// table, the address keeps whatever value it had. The second address always comes from the
    /// reserve address table, whatever index_sum is.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterAddressTs(ViewModel.ParameterAddressTs parameter, Model.Tconvert_table_TC convertTable, int index_sum)
    {
        if (index_sum < convertTable.convert_adress_mask.Count)
        {
            parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;
        }

        ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC);
    }

    /// <summary>
    /// For each view-model channel j, sets the enable flag from byte j of the entry's mask;
    /// Convert.ToBoolean turns any nonzero byte into true. The mask and parameter.ChannelAddresses
    /// must both hold at least as many items as there are channels (the writer stores 16 mask
    /// bytes). An out-of-range index_sum leaves every flag unchanged.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterChannelsEnableTs(ViewModel.ParameterAddressTs parameter,
        Model.Tconvert_table_TC convertTable, int index_sum)
    {
        for (var j = 0; j < _viewModel.ChannelsSetting.Channels.Count; j++)
            if (index_sum < convertTable.convert_adress_mask.Count)
                parameter.ChannelAddresses[j].Enable = Convert.ToBoolean(convertTable.convert_adress_mask[index_sum]
                    .mask[j]);
    }

    /// <summary>
    /// Unpacks the SMS description of entry index_sum into the parameter: the text, the SMS group
    /// and a two-bit send condition. Nothing changes when index_sum is past the end of the table.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterAddressSms(ViewModel.ParameterAddressTs parameter,
        Model.Tconvert_table_TC convertTable, int index_sum)
    {
        if (index_sum < convertTable.convert_adress_mask.Count)
        {
            // A null or empty description becomes string.Empty, so the view never holds null here.
            parameter.Description = string.IsNullOrEmpty(convertTable.convert_adress_mask[index_sum].description.str)
                ? string.Empty
                : convertTable.convert_adress_mask[index_sum].description.str;
            parameter.SmsGroupIndex = convertTable.convert_adress_mask[index_sum].description.group;
            // Packs tx_on_setTC as bit 0 and tx_on_resetTC as bit 1; for example set=1 and reset=1
            // give 1 + (1 << 1) = 3, and set=0 with reset=1 give 2.
            parameter.SmsConditionIndex =
                (byte)(convertTable.convert_adress_mask[index_sum].description.tx_on_setTC +
                       (convertTable.convert_adress_mask[index_sum].description.tx_on_resetTC << 1));
        }
    }

    /// <summary>
    /// Fills one TS parameter in a fixed sequence: addresses, group, channel enables, then SMS
    /// fields. Every step except the group step reads the same table entry index_sum; the group
    /// step gets the groups list instead.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterTs(ViewModel.ParameterAddressTs parameter,
        Model.Tconvert_table_TC convertTable, List<byte> groups, int index_sum)
    {
        ModelToVModelDeviceParameterAddressTs(parameter, convertTable, index_sum);
        ModelToVModelDeviceParameterGroup(parameter, groups);
        ModelToVModelDeviceParameterChannelsEnableTs(parameter, convertTable, index_sum);
        ModelToVModelDeviceParameterAddressSms(parameter, convertTable, index_sum);
    }

    // Модель в вью модель TC
    public override void ModelToVModelDeviceParametersAnyTs(ViewModel.Device device, Model.Theading_device heading_device,
        ref int indexTC, ref int indexTI,
        ref int indexTU, ref int indexSP)
    {
        // Takes the device's TS parameters in list order; the i-th of them is paired with the i-th
        // flag in heading_device.select_TC.
        var paramsTs = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
            .Select(x => (ViewModel.ParameterAddressTs)x).ToList();

        for (var i = 0; i < paramsTs.Count; ++i)
        {
            // Stops once the shared counter has passed 4096 or select_TC has no flag for this
            // position, so TS parameters beyond the flag list are left untouched. The TI, TU and
            // SP counters are passed through unchanged.
            if (indexTC > 4096 || i >= heading_device.select_TC.Count)
                break;
            // Only parameters whose flag equals 1 read a table entry and advance indexTC. For
            // example, flags 1,0,1 fill parameters 0 and 2 from entries indexTC and indexTC+1, and
            // parameter 1 keeps its values.
            if (i >= heading_device.select_TC.Count || heading_device.select_TC[i] == 1)
            {
                ModelToVModelDeviceParameterTs(paramsTs[i], _model.convert_table_TC_V13, _model.groupTC_parameters,
                    indexTC);
                // indexTC is a ref argument, so the next device continues from the entry after the
                // last one consumed here.
                ++indexTC;
            }
        }
    }

    // Модель в вью модель IEC101 стандарта
    public override void ModelToVModelDeviceParametersIec101IedTs(ViewModel.Device device,
        ref int indexTC, ref int indexTI,
        ref int indexTU, ref int indexSP)
    {
        // Unlike the select_TC variant, each of the first device.NumTs TS parameters takes the
        // next table entry. The device must hold at least NumTs TS parameters, or paramsTs[i]
        // throws ArgumentOutOfRangeException.
        var paramsTs = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
            .Select(x => (ViewModel.ParameterAddressTs)x).ToList();

        for (var i = 0; i < device.NumTs; ++i)
        {
            // indexTC is shared by reference with the caller, so the 4096 limit counts entries
            // across all devices handled so far, not only this one.
            if (indexTC > 4096)
                break;
            ModelToVModelDeviceParameterTs(paramsTs[i], _model.convert_table_TC_V13, _model.groupTC_parameters,
                indexTC);
            ++indexTC;
        }
    }

    //парсинг коэффициентов внутренних параметров из модели
    public override void ModelToVModelDeviceSumInternalTiSettingCoefficients(
        ViewModel.SumInternalDeviceParameterAddressTi parameterVM, Model.TSequence_internal_parameters parameterM)
    {
        // Copies the plain and B coefficients in both their integer and float forms;
        // VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients writes the same
        // four fields back.
        parameterVM.CoefficientInt = parameterM.long_koeff;
        parameterVM.CoefficientFloat = parameterM.float_koeff;
        parameterVM.CoefficientBInt = parameterM.long_koeffB;
        parameterVM.CoefficientBFloat = parameterM.float_koeffB;
    }

    /// <summary>
    /// The Model To structure VMODEL channel specific
    /// </summary>
    /// <param name="Channel"></param>
    /// <param name="head_chanel"></param>
    public virtual void ModelToVModelChannelSpecific(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
    {
        // Channel.Protocol is dereferenced without a null check, so it must be set before this
        // runs. For protocols other than GSM, the SMS legend and number fields keep their previous
        // values.
        if (Channel.Protocol.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
        {
            Channel.SmsLegendFirstGroupTs = head_chanel.SmsLegendFirstGroupTs;
            Channel.SmsLegendSecondGroupTs = head_chanel.SmsLegendSecondGroupTs;
            Channel.SmsNumber = head_chanel.sms_number;
        }
    }

    /// <summary>
    /// The Model To structure VMODEL channel main
    /// </summary>
    /// <param name="Channel"></param>
    /// <param name="head_chanel"></param>
    public override void ModelToVModelChannelMain(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
    {
        // Calls each conversion step once, in a fixed sequence. Because the steps are virtual, a
        // derived parser changes one field group by overriding its step, not by editing this list.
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
        ModelToVModelChannelSpecific(Channel, head_chanel);
        ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
        ModelToVModelChannelGroupKadrType(Channel, head_chanel); 
    }

    #endregion

    #region VMODEL->MODEL

    //инициализация сущностей для конвертации ТС
    public override void VModelToModelParametersInitBaseAddressingTs()
    {
        // Starts the TS conversion with an empty table, so that VModelToModelDeviceParametersTs
        // appends entries from position 0. Calling this again discards every entry from an earlier
        // pass.
        _model.convert_table_TC_V13 = new Model.Tconvert_table_TC();
        _model.convert_table_TC_V13.convert_adress_mask = new List<Model.Tconvert_adress_mask_descr>();
        _model.groupTC_parameters = new List<byte>();
        // The group list starts with max_TC_parameters entries, each set to 0xFF, before any
        // device groups are written into it.
        for (var i = 0; i < Model.Encm3V5Constants.max_TC_parameters; ++i) _model.groupTC_parameters.Add(0xFF);
    }

    public virtual void VModelToModelDeviceParameterTsMain(ViewModel.ParameterAddressTs parameter, Model.Tconvert_table_TC convert_table)
    {
       
        // Builds one table entry from a view parameter and appends it at the end, so entry
        // positions follow the order of the calls.
        var mask = new Model.Tconvert_adress_mask_descr();
        mask.adress = parameter.AddressesRtu[0];
        mask.mask.Clear();
        // The mask always has exactly 16 bytes. Byte j is 1 if channel j is enabled and 0 if it is
        // not; positions past the view's channel count are padded with 0, and channels beyond the
        // sixteenth are not stored.
        for (var j = 0; j < 16; j++)
            if (j < parameter.ChannelAddresses.Count)
                mask.mask.Add(Convert.ToByte(parameter.ChannelAddresses[j].Enable));
            else
                mask.mask.Add(0);
        // An entry enabled on no channel stores address 0xFFFF instead of its RTU address. For
        // example, an all-zero mask stores 0xFFFF even when AddressesRtu[0] is 25.
        if (mask.mask.Where(a => a == 1).ToList().Count == 0) mask.adress = 0xFFFF;
        mask.description = new Model.Ttc_description();
        mask.description.group = parameter.SmsGroupIndex;
        // Splits SmsConditionIndex into the two send flags, reversing the packing done when
        // reading: 3 gives set=1 and reset=1, 2 gives set=0 and reset=1. Bits above bit 1 are
        // dropped, because the shift binds tighter than the mask.
        mask.description.tx_on_setTC = (byte)(parameter.SmsConditionIndex & 1);
        mask.description.tx_on_resetTC = (byte)(parameter.SmsConditionIndex >> 1 & 1);
        mask.description.str = parameter.Description;

        // Appending requires convert_adress_mask to exist already; for convert_table_TC_V13,
        // VModelToModelParametersInitBaseAddressingTs creates it.
        convert_table.convert_adress_mask.Add(mask);
    }

    public virtual void VModelToModelDeviceParametTs(ViewModel.ParameterAddressTs parameter, Model.Tconvert_table_TC convert_table)
    {
        // The table entry comes from VModelToModelDeviceParameterTsMain;
        // VModelToModelDeviceParameterAddressSecond receives only the parameter, not the table.
        VModelToModelDeviceParameterTsMain(parameter, convert_table);
        VModelToModelDeviceParameterAddressSecond(parameter);

    }

    /// <summary>
    /// Устройство VM в модель TC
    /// </summary>
    /// <param name="device"></param>
    public virtual void VModelToModelDeviceParametersTs(ViewModel.Device device, Model.Tconvert_table_TC convert_table)
    {
        // Only TS parameters marked IsUse are written, in list order. The reading side does not
        // check IsUse; it pairs entries with parameters by select_TC flags or by NumTs.
        var paramsTs = device.Parameters
            .Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts && p.IsUse)
            .Select(x => (ViewModel.ParameterAddressTs)x).ToList();
        foreach (var param in paramsTs) VModelToModelDeviceParametTs(param, convert_table); 
    }

    //парсинг SP уставок внутренних параметров в модель
    public override void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(
        ViewModel.SumInternalDeviceParameterAddressTi parameterVM, Model.TSequence_internal_parameters parameterM)
    {
        // Copies the same four coefficient fields that
        // ModelToVModelDeviceSumInternalTiSettingCoefficients reads, in the opposite direction.
        parameterM.long_koeff = parameterVM.CoefficientInt;
        parameterM.float_koeff = parameterVM.CoefficientFloat;
        parameterM.long_koeffB = parameterVM.CoefficientBInt;
        parameterM.float_koeffB = parameterVM.CoefficientBFloat;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel ethernet empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelEthernetEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // A fresh IpAddress2 replaces any address object set by an earlier step, so a GSM header
        // keeps none of the Ethernet values written before.
        head_chanel.IP = new IpAddress2();
        head_chanel.IP.IPstring = "0.0.0.0";
        head_chanel.port = 0;
        head_chanel.timeout_chanel = 0;
        head_chanel.enable.overwrite_default_port = 0x00;
        head_chanel.enable.active_socket = 0x00;
        head_chanel.enable.enable_keep_alive = 0x00;
    }


    /// <summary>Vmodels to structures the model channel ethernet<br /><br />Частные методы для Encm3V5.V01.1 </summary>
    /// <param name="head_chanel">The head chanel</param>
    /// <param name="Channel">The channel</param>
    public override void VModelToModelChannelEthernet(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // The header gets its own IpAddress2 holding the text form of the view's address, so it
        // does not share the view's address object.
        head_chanel.IP = new IpAddress2();
        head_chanel.IP.IPstring = Channel.IP.IPstring;
        head_chanel.port = Channel.Port;
        head_chanel.timeout_chanel = Channel.TimeoutChannel;
        // Set to 1 for every non-GSM channel, whatever the view holds; SocketState is cast
        // directly to a byte, so its numeric value is stored.
        head_chanel.enable.overwrite_default_port = 1;
        head_chanel.enable.active_socket = (byte)Channel.SocketState;
        head_chanel.enable.enable_keep_alive = Convert.ToByte(Channel.KeepAlive);
        // The null-conditional test treats a channel without a protocol as non-GSM. On GSM
        // channels, the values just written are overwritten by the empty variant, and the other
        // steps in this class follow the same pattern.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelEthernetEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel iec101 len empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelIec101LenEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // Replaces the tuning object but keeps the channel address length from the view, zeroing
        // only the ASDU, COT and element address lengths.
        head_chanel.chanel_tuning.tuning = new Model.Ttuning();
        head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(Channel.LenChannelAddress);
        head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 0;
        head_chanel.chanel_tuning.tuning.Len_of_COT = 0;
        head_chanel.chanel_tuning.tuning.Len_of_element_adress = 0;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel iec101 empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelIec101Empty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // Creates a new link-tuning object, discarding the one VModelToModelChannelIec101 filled,
        // then zeroes the device and ASDU addresses and the NT and IV flags.
        head_chanel.chanel_tuning = new Model.Tlink_tuning();
        head_chanel.chanel_tuning.address_device = 0;
        head_chanel.chanel_tuning.ASDU_address = 0;
        VModelToModelChannelIec101LenEmpty(head_chanel, Channel);
        head_chanel.enable.NT = 0;
        head_chanel.enable.IV = 0;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel iec101
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelIec101(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // The tuning object is recreated before anything is written into it, so the addresses set
        // here go into a fresh object.
        head_chanel.chanel_tuning = new Model.Tlink_tuning();
        head_chanel.chanel_tuning.address_device = Channel.ChannelAddress;
        head_chanel.chanel_tuning.ASDU_address = Channel.AsduAddress;
        VModelToModelChannelIec101Len(head_chanel, Channel);
        head_chanel.enable.NT = Convert.ToByte(Channel.NT);
        head_chanel.enable.IV = Convert.ToByte(Channel.IV);
        // On GSM channels, everything written above is replaced, including the tuning object.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelIec101Empty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel allow direct tu empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelAllowDirectTuEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.enable_direct_TU = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel allow direct tu
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelAllowDirectTu(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.enable_direct_TU = Convert.ToByte(Channel.EnableDirectTu);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel allow empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelAllowEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // Clears the TU, direct TU, programming, time-sync and super-adaptive permissions. The
        // direct TU flag is cleared through its own virtual step, so an override of that step
        // applies here too.
        head_chanel.enable.enable_TU = 0x00;
        VModelToModelChannelAllowDirectTuEmpty(head_chanel, Channel);
        head_chanel.enable.enable_programming = 0x00;
        head_chanel.enable.enable_synh_time = 0x00;
        head_chanel.enable.enable_sverhadaptive = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel allow
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelAllow(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.enable_TU = Convert.ToByte(Channel.EnableTU);
        // Direct TU has its own virtual step, called between TU and programming, so it can be
        // replaced on its own.
        VModelToModelChannelAllowDirectTu(head_chanel, Channel);
        head_chanel.enable.enable_programming = Convert.ToByte(Channel.EnableProgramming);
        head_chanel.enable.enable_synh_time = Convert.ToByte(Channel.EnableSynhTime);
        head_chanel.enable.enable_sverhadaptive = Convert.ToByte(Channel.EnableSverhadaptive);

        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelAllowEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel algoritms empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelAlgoritmsEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.Disable_background_TI = 0x00;
        head_chanel.enable.Disable_background_TC = 0x00;
        head_chanel.enable.Enable_compress_tx_algoritm = 0x00;
        head_chanel.enable.enable_adaptive_tc_oprosa = 0x00;
        head_chanel.enable.Disable_background_quality = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel algoritms
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelAlgoritms(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // The three Disable_background_* model fields receive the negation of the matching view
        // flags: DisableBackgroundTi = true stores 0, and false stores 1. The compress and
        // adaptive flags are stored without negation.
        head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi);
        head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs);
        head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm);
        head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa);
        head_chanel.enable.Disable_background_quality = Convert.ToByte(!Channel.DisableBackgroundQuality);

        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelAlgoritmsEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel addressing empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelAddressingEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.start_adress_TC = 0;
        head_chanel.start_adress_TI = 0;
        head_chanel.start_adress_TC_oprosa = 0;
        head_chanel.start_adress_TU = 0;
        head_chanel.start_adress_SP = 0;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel addressing
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelAddressing(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.start_adress_TC = Channel.StartAdressTs;
        head_chanel.start_adress_TI = Channel.StartAdressTi;
        head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
        head_chanel.start_adress_TU = Channel.StartAdressTu;
        head_chanel.start_adress_SP = Channel.StartAdressSp;

        // GSM channels store start address 0 for all five address spaces.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelAddressingEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel far empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelFarEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.far_chanel_mask_AND = 0x00;
        head_chanel.enable.far_chanel_mask_OR = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel far
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelFar(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.far_chanel_mask_AND = Convert.ToByte(Channel.FarChanelMaskAnd);
        head_chanel.enable.far_chanel_mask_OR = Convert.ToByte(Channel.FarChanelMaskOr);

        // On GSM channels, both far-channel masks are stored as 0.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelFarEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel modbus empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelModbusEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.modbus_long_send = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel modbus
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelModbus(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // ModbusLongSend is assigned without Convert.ToByte, so its type already fits the header
        // field directly.
        head_chanel.enable.modbus_long_send = Channel.ModbusLongSend;

        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelModbusEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel cut time empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelCutTimeEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.cut_time_from_TC_ti = 0x00;
        head_chanel.enable.cut_time_from_TII_ti = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel cut time
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelCutTime(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.cut_time_from_TC_ti = Convert.ToByte(Channel.CutTimeFromTsTi);
        head_chanel.enable.cut_time_from_TII_ti = Convert.ToByte(Channel.CutTimeFromTiiTi);

        // On GSM channels, both cut-time flags are stored as 0, regardless of the view.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelCutTimeEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel select adr out table empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelSelectAdrOutTableEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.select_adr_out_table = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel select adr out table
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelSelectAdrOutTable(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // Assigned directly, like ModbusLongSend, and cleared to 0 on GSM channels.
        head_chanel.enable.select_adr_out_table = Channel.SelectAdrOutTable;

        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelSelectAdrOutTableEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel archive ti empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelArchiveTiEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.archive_TI_chanel = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel archive ti
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelArchiveTi(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.archive_TI_chanel = Convert.ToByte(Channel.ArchiveTi);

        // On GSM channels, the TI archive flag is stored as 0.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelArchiveTiEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel disable fast j p empty
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelDisableFastIPEmpty(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.disableFastIP = 0x00;
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel disable fast j p
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public override void VModelToModelChannelDisableFastIP(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        head_chanel.enable.disableFastIP = Convert.ToByte(Channel.DisableFastIP);

        // On GSM channels, disableFastIP is stored as 0 even when the view enables it.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
            VModelToModelChannelDisableFastIPEmpty(head_chanel, Channel);
    }

    /// <summary>
    /// The Vmodel To structure MODEL channel specific
    /// </summary>
    /// <param name="head_chanel"></param>
    /// <param name="Channel"></param>
    public virtual void VModelToModelChannelSpecific(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // This is the one step that writes more for GSM than for other protocols: both SMS legend
        // groups and the SMS number. On other protocols these header fields keep what they held.
        if (Channel.Protocol?.SeqIndex == (int)ViewModel.ProtocolTypeEnum.GSM)
        {
            head_chanel.SmsLegendFirstGroupTs = Channel.SmsLegendFirstGroupTs;
            head_chanel.SmsLegendSecondGroupTs = Channel.SmsLegendSecondGroupTs;
            head_chanel.sms_number = Channel.SmsNumber;
        }
    }

    public override void VModelToModelChannelMain(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
    {
        // Each step in this class writes the view values and then, on GSM channels, its own empty
        // variant. A GSM header therefore ends with the SMS fields from
        // VModelToModelChannelSpecific and zeros or defaults in the groups those steps reset.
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
        VModelToModelChannelSpecific(head_chanel, Channel);
    }

    
    /// <summary>The Vmodels to models parameters main<br />Парсинг параметров СПО ЕНКС из VModel в Model</summary>
    public override void VModelToModelParametersMain()
    {
        // Devices are processed in list order, and each appends its TS entries to
        // convert_table_TC_V13 after those of all earlier devices. The reading side walks entries
        // in the same order with its shared indexTC.
        foreach (var device in _viewModel.Devices.ListDevices)
        {    
            VModelToModelDeviceParametersTs(device, _model.convert_table_TC_V13);
            VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
            VModelToModelDeviceParameters(device, ViewModel.ParameterTypeEnum.Ti, _model.convert_table_TI);
            VModelToModelDeviceParametersTu(device);
            VModelToModelDeviceParametersSp(device, _model.convert_table_SP);
            // The TS and TI group lists are written after the parameter tables; groupTC_parameters
            // is the 0xFF-filled list created by VModelToModelParametersInitBaseAddressingTs.
            VModelToModelDeviceParameterGroup(device, ViewModel.ParameterTypeEnum.Ts, _model.groupTC_parameters);
            VModelToModelDeviceParameterGroup(device, ViewModel.ParameterTypeEnum.Ti, _model.groupTI_parameters); 
        }     
    }

    #endregion
}
