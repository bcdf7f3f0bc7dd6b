/*
 * Extends the V14 parser, which copies settings both ways between the stored configuration in
 * _model and its heading structures and the editable _viewModel. The ModelToVModel methods read
 * model structures into view-model objects, and the VModelToModel methods rebuild those structures
 * from the view model, often by replacing sub-objects with new instances. This version adds
 * slave-mode reserving flags for Ethernet ports and channels, DNP3 requests stored as DI and AI
 * address pools, and a list-based form of the element addresses for summed TI parameters. The
 * channel and device entry points call per-section helpers in a fixed order and pick further
 * helpers by device type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using TDnp3_address_pool = PeldeZa.Devices.Encs.Encs3mV2.Model.TDnp3_address_pool;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV15Parser : Encs3mEXV14Parser
{
    /// <summary>
    /// The model keeps reserving flags as bytes, so Convert.ToBoolean reads any nonzero byte as
    /// true.
    /// </summary>
    public override void ModelToVModelCommonReserving()
    {
        _viewModel.Common.EnableReserving = Convert.ToBoolean(_model.EnableDisable.Enable_backup_enks);
        _viewModel.Common.ReservingLan = _model.EnableDisable.BackUP_LAN;
        _viewModel.Common.ReservingIp.IPstring = _model.BackUP.Remote_enks.IPstring;
        _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
        // The model stores a disable flag per port, so it is negated here: Disable_eth1_in_Slave =
        // 0 gives EnableSlaveReservingEthernet1 = true.
        _viewModel.Common.EnableSlaveReservingEthernet1 =
            !Convert.ToBoolean(_model.EnableDisable.Disable_eth1_in_Slave);
        _viewModel.Common.EnableSlaveReservingEthernet2 =
            !Convert.ToBoolean(_model.EnableDisable.Disable_eth2_in_Slave);
        _viewModel.Common.EnableSlaveReservingEthernet3 =
            !Convert.ToBoolean(_model.EnableDisable.Disable_eth3_in_Slave);
        _viewModel.Common.HoldOverTimeout = _model.EnableDisable.Hold_Chanel_On;
    }

    /// <summary>
    /// A nonzero disable_chanel_on_slave byte marks the channel as disabled while the unit runs in
    /// slave mode.
    /// </summary>
    public virtual void ModelToVModelChannelSlaveMode(
        Channel Channel,
        Thead_chanel head_chanel)
    {
        Channel.DisableOnSlaveMode = Convert.ToBoolean(head_chanel.enable.disable_chanel_on_slave);
    }

    /// <summary>
    /// Fills a view-model channel by calling each section reader in turn, with the slave-mode flag
    /// and the two group readers last.
    /// </summary>
    public override void ModelToVModelChannelMain(
        Channel Channel,
        Thead_chanel head_chanel)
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
        ModelToVModelChannelSlaveMode(Channel, head_chanel);
        ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
        ModelToVModelChannelGroupKadrType(Channel, head_chanel);
    }


    /// <summary>
    /// Picks which parameter counts to read by device type. Devices with simple dynamic parameters
    /// get TS, polled TS, TI and TU counts; otherwise LogicDO gets its combined TU/TS counts;
    /// otherwise ModbusNew and Dnp3 get only TU. Any remaining type reads no counts here.
    /// </summary>
    public override void ModelToVModelDeviceNumParameters(
        Device device,
        Theading_device heading_device)
    {
        if (ModelToVModelDevice_IsHasSimpleDynamicParameters(device))
        {
            ModelToVModelDeviceNumParametersTs(device, heading_device);
            ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
            ModelToVModelDeviceNumParametersTi(device, heading_device);
            ModelToVModelDeviceNumParametersTu(device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.LogicDO){
            // The cast throws InvalidCastException if a device reports LogicDO but is not a
            // LogicDODevice.
            ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice) device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.ModbusNew || device.Type ==  TypePollingDeviceEnum.Dnp3){
            ModelToVModelDeviceNumParametersTu(device, heading_device);
        }
    }

    public override void ModelToVModelDeviceSpecific(
        Device device,
        Theading_device heading_device)
    {
        // The inherited type-specific reading runs first, and DNP3 devices then rebuild their
        // requests from the address pools.
        base.ModelToVModelDeviceSpecific(device, heading_device);
        if (device.Type == TypePollingDeviceEnum.Dnp3)
            ModelToVModelDevice_Dnp3((Dnp3Device)device, heading_device);
    }

    /// <summary>
    /// Reads a DNP3 device: each DI pool becomes a TS request and each AI pool becomes a TI
    /// request, and the new requests are appended to RequestList.
    /// </summary>
    public virtual void ModelToVModelDevice_Dnp3(
        Dnp3Device device,
        Theading_device heading_device)
    {
        // The control type is stored in the first byte of the heading's password field, and it is
        // read before the null check so it is set even when the heading has no DNP3 section.
        device.Dnp3ControlType = heading_device.password[0];
        
        if (heading_device.Dnp3Device is null)return;

        // i continues across both loops, so request indexes are unique: with 2 DI pools and 3 AI
        // pools, the TS requests get 0 and 1 and the TI requests get 2, 3 and 4.
        int i = 0;
        for (int item = 0; item < heading_device.Dnp3Device.DI.address_pools.Count; item++)
        {
            device.CanAddRequestTs();
            device.RequestList.Add(ModelToVModelDevice_Dnp3_Request(i, device, heading_device.Dnp3Device.DI.address_pools[item], Dnp3RequestTypeEnum.Ts));
            i++;
        }

        for (int item = 0; item < heading_device.Dnp3Device.AI.address_pools.Count; item++)
        {
            device.CanAddRequestTi();
            device.RequestList.Add(ModelToVModelDevice_Dnp3_Request(i, device, heading_device.Dnp3Device.AI.address_pools[item], Dnp3RequestTypeEnum.Ti));
            i++;
        }
    }

    /// <summary>
    /// Builds one request from a pool. Group is found in request.GroupList by matching Index to
    /// pool.group, and it stays null when no entry matches. VModelToModelDevice_Dnp3_Request writes
    /// the same fields back.
    /// </summary>
    public virtual Dnp3Request ModelToVModelDevice_Dnp3_Request(int index, Dnp3Device device, TDnp3_address_pool poll, Dnp3RequestTypeEnum type)
    {
        Dnp3Request request = new(index, type, device, _viewModel);
        request.ParametersCount = poll.num;
        request.StartAddress = poll.starting_address;
        request.Group = request.GroupList.FirstOrDefault(x => x.Index == poll.group);
        request.Variation = poll.variation;
        return request;
    }

    /// <summary>
    /// For each stored element, searches the devices in list order for the first used TI parameter
    /// whose first RTU address equals Adr_element. The match is wrapped with the element's
    /// descriptor as its operation type. Elements with no match are dropped without notice, and if
    /// two parameters share an address, only the first one found is used.
    /// </summary>
    public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement2(
        SumInternalDeviceParameterAddressTi parameterVM,
        TSequence_internal_parameters parameterM)
    {
        bool found = false;
        foreach (var t in parameterM.Adr_element2)
        {
            // Reset for each element so the outer break only fires for the element just matched.
            found = false;
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                var parameters = device.Parameters
                    .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                    .Where(p => p.IsUse);
                foreach (var parameter in parameters)
                    if (parameter.AddressesRtu[0] == t.Adr_element)
                    {
                        SumInternalDeviceParameterAddressTiElement addressTiElement =
                            new(_viewModel, parameter);
                        addressTiElement.SetOperationType(t.descriptor);
                        parameterVM.ListSumParameters.Add(addressTiElement);
                        found = true;
                        // Stops scanning this device's parameters; the check below then stops
                        // scanning further devices.
                        break;
                    }

                if (found) break;
            }
        }
    }

    /// <summary>
    /// Reads each summed TI parameter of the heading into the matching entry of
    /// device.ParametersAI.
    /// </summary>
    public override void ModelToVModelDeviceSumInternalTiSetting(
        SumInternalDevice device,
        Theading_device heading_device)
    {
        // When SumDevice is null the lifted comparison is false, so the loop does not run and
        // nothing is read.
        for (int i = 0;
             i < heading_device.SumDevice?.summ_parameters.num_summ_parameters;
             ++i)
        {
            var index_Sequence_internal_parameter =
                heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters[i];
            // ParametersAI must hold at least num_summ_parameters entries of type
            // SumInternalDeviceParameterAddressTi, or the index or the cast throws.
            var sumInternalDeviceParameterAddressTi =
                (SumInternalDeviceParameterAddressTi)device.ParametersAI[i];
            sumInternalDeviceParameterAddressTi.ValueType = index_Sequence_internal_parameter.float_group;
            sumInternalDeviceParameterAddressTi.FactorType = index_Sequence_internal_parameter.delitel;
            ModelToVModelDeviceSumInternalTiSettingCoefficients(
                sumInternalDeviceParameterAddressTi,
                index_Sequence_internal_parameter);
            // A non-null Adr_element2 selects the list-based element format written by this
            // version; otherwise the inherited Adr_element reader is used.
            if(index_Sequence_internal_parameter.Adr_element2 != null)
                ModelToVModelDeviceSumInternalTiSetting_AdrElement2(
                    sumInternalDeviceParameterAddressTi,
                    index_Sequence_internal_parameter);
            else
                ModelToVModelDeviceSumInternalTiSetting_AdrElement(
                    sumInternalDeviceParameterAddressTi,
                    index_Sequence_internal_parameter);
        }
    }

    /// <summary>
    /// Reverses ModelToVModelCommonReserving: booleans are written as bytes 0 or 1, and the enable
    /// flags are negated back into disable flags.
    /// </summary>
    public override void VModelToModelGlobalEnableDisableReserving()
    {
        _model.EnableDisable.Enable_backup_enks = Convert.ToByte(_viewModel.Common.EnableReserving);
        _model.EnableDisable.BackUP_LAN = _viewModel.Common.ReservingLan;
        // BackUP and Remote_enks are replaced with new instances, so no other values from the
        // previous BackUP object are carried over.
        _model.BackUP = new TBackUP_IP();
        _model.BackUP.Remote_enks = new IpAddress2();
        _model.BackUP.Remote_enks.IPstring = _viewModel.Common.ReservingIp.IPstring;
        _model.EnableDisable.MAIN = Convert.ToByte(_viewModel.Common.MainReserving);
        _model.EnableDisable.Disable_eth1_in_Slave =
            Convert.ToByte(!_viewModel.Common.EnableSlaveReservingEthernet1);
        _model.EnableDisable.Disable_eth2_in_Slave =
            Convert.ToByte(!_viewModel.Common.EnableSlaveReservingEthernet2);
        _model.EnableDisable.Disable_eth3_in_Slave =
            Convert.ToByte(!_viewModel.Common.EnableSlaveReservingEthernet3);
        _model.EnableDisable.Hold_Chanel_On = _viewModel.Common.HoldOverTimeout;
    }

    /// <summary>
    /// Writes 1 when the channel is disabled in slave mode and 0 otherwise.
    /// </summary>
    public virtual void VModelToModelChannelChannelSlaveMode(
        Thead_chanel head_chanel,
        Channel Channel)
    {
        head_chanel.enable.disable_chanel_on_slave = Convert.ToByte(Channel.DisableOnSlaveMode);
    }

    /// <summary>
    /// Rebuilds the channel heading by calling each section writer in turn, with the slave-mode
    /// flag last.
    /// </summary>
    public override void VModelToModelChannelMain(
        Thead_chanel head_chanel,
        Channel Channel)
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
        VModelToModelChannelChannelSlaveMode(head_chanel, Channel);
    }
    
        /// <summary>
        /// Only IEC 101, IEC 103 and DNP3 devices keep their ASDU address; every other type gets 0.
        /// </summary>
        public override void VModelToModelDeviceIec101AsduAddress(
        Theading_device heading_device,
        Device device)
    {
        if (device.Type == TypePollingDeviceEnum.Iec101Ied || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.Dnp3)
        {
            heading_device.link_tuning.ASDU_address = device.AsduAddress;
        }
        else
        {
            heading_device.link_tuning.ASDU_address = 0;
        }
        
    }


    /// <summary>
    /// Calls the writer for the device's type after casting to the matching class; a type with no
    /// branch here writes nothing specific.
    /// </summary>
    public virtual void VModelToModelDeviceSpecificBase(
        Theading_device heading_device,
        Device device)
    {
        if (device.Type == TypePollingDeviceEnum.Goose)
        {
            VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice) device);
            VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.ModbusIed)
        {
            VModelToModelDeviceModbusIed(heading_device, (ModbusDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.ModbusNew)
        {
            VModelToModelDeviceModbusNew(heading_device, (ModbusNewDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.A1800)
        {
            VModelToModelDeviceA1800(heading_device, (A1800Device) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Sirius)
        {
            VModelToModelDeviceSirius(heading_device, (SiriusDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
        {
            VModelToModelDevice_Iec101(heading_device, (Iec101Device) device);
            // Both IEC 101 layouts first share the common writer; Mode 1 then selects the new
            // layout, and any other mode selects the old one.
            if (((Iec101Device) device).Mode == 1)
            {
                VModelToModelDevice_Iec101New(heading_device, (Iec101Device) device);
            }
            else
            {
                VModelToModelDevice_Iec101Old(heading_device, (Iec101Device) device);
            }
        }
        else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
        {
            VModelToModelDeviceIec103(heading_device, (Iec103Device) device);
        }
        else if (device.Type == TypePollingDeviceEnum.SumInternal)
        {
            VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.LogicDO)
        {
            VModelToModelDeviceLogicDO(heading_device, (LogicDODevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Iec61850)
        {
            VModelToModelDeviceIec61850(heading_device, (Iec61850Device) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Snmp)
        {
            VModelToModelDeviceSnmp(heading_device, (SnmpDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Spodes)
        {
            VModelToModelDeviceSpodes(heading_device, (SpodesDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.SpaBus)
        {
            VModelToModelDeviceSpaBus(heading_device, (SpaBusDevice) device);
        }
        else if (device.Type == TypePollingDeviceEnum.Dnp3)
        {
            VModelToModelDeviceDnp3(heading_device, (Dnp3Device) device);
        }
    }

    public override void VModelToModelDeviceSpecific(
        Theading_device heading_device,
        Device device)
    {
        // IEC 101 devices skip the generic parameter writer, and every other type runs it after
        // its type-specific part.
        VModelToModelDeviceSpecificBase(heading_device, device);
        if (device.Type != TypePollingDeviceEnum.Iec101Ied) VModelToModelDeviceParameters(heading_device, device);
    }

    /// <summary>
    /// Writes a DNP3 device. The heading gets new DI and AI pool lists, and the requests are split
    /// by IsDI and IsAI, keeping their order in RequestList.
    /// </summary>
    public virtual void VModelToModelDeviceDnp3(
        Theading_device heading_device,
        Dnp3Device device)
    {
        // Mirrors the reader: the control type shares the first password byte.
        heading_device.password[0] = device.Dnp3ControlType;
        
        heading_device.Dnp3Device = new();
        heading_device.Dnp3Device.DI = new();
        heading_device.Dnp3Device.DI.address_pools = new List<TDnp3_address_pool>();
        heading_device.Dnp3Device.AI = new();
        heading_device.Dnp3Device.AI.address_pools = new List<TDnp3_address_pool>();
        
        List<Dnp3Request> dis = device.RequestList.Where(x => x.IsDI).ToList();
        List<Dnp3Request> ais = device.RequestList.Where(x => x.IsAI).ToList();

        // count limits the number of pools, and param sums ParametersCount into the heading's TS
        // and TI totals. Because param is UInt16, a total above 65535 wraps unless checked
        // arithmetic is on.
        UInt16 count = 0;
        UInt16 param = 0;

        // Просто добавляем все запросы как есть
        foreach (var request in dis)
        {
            // Once 4096 DI pools are written, the remaining DI requests are skipped and add
            // nothing to num_TC; with 4100 DI requests, 4 are left out.
            if (count >= 4096) break;
            heading_device.Dnp3Device.DI.address_pools.Add(VModelToModelDevice_Dnp3_Request(request));
            param += request.ParametersCount;
            count++;
        }
        // The DI total becomes num_TC, and the AI total below becomes num_TI.
        heading_device.num_TC = param;
        
        count = 0;
        param = 0;
        foreach (var request in ais)
        {
            // AI pools have a separate limit of 8192.
            if (count >= 8192) break;
            heading_device.Dnp3Device.AI.address_pools.Add(VModelToModelDevice_Dnp3_Request(request));
            param += request.ParametersCount;
            count++;
        }
        heading_device.num_TI = param;
    }

    /// <summary>
    /// Converts one request back into a pool, reversing ModelToVModelDevice_Dnp3_Request.
    /// </summary>
    public virtual TDnp3_address_pool VModelToModelDevice_Dnp3_Request(Dnp3Request request)
    {
        TDnp3_address_pool pool = new TDnp3_address_pool();
        pool.num = request.ParametersCount;
        // If Group is null, the group keeps the default value of a new pool.
        if (request.Group != null) pool.group = (byte) request.Group.Index;
        pool.variation = request.Variation;
        pool.starting_address = request.StartAddress;
        return pool;
    }

    /// <summary>
    /// Writes a summed TI parameter, including its element addresses in the list-based Adr_element2
    /// form that the AdrElement2 reader loads.
    /// </summary>
    public override void VModelToModelDeviceSumInternalTiSettingInternalParameter(
        SumInternalDeviceParameterAddressTi parameterVM,
        TSequence_internal_parameters parameterM)
    {
        // Only the low 8 bits of the count are kept: 300 elements give 44.
        parameterM.num_internal_parameters = (byte) (parameterVM.ListSumParameters.Count & 255);
        parameterM.float_group = (byte) parameterVM.ValueType;
        parameterM.delitel = (byte) parameterVM.FactorType;
        VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);

        // A new list is made on each call, so elements from an earlier write are not kept.
        parameterM.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>();
        // The number of elements written is the smaller of the version's max_support_device and
        // the list count.
        for (int i = 0;
             i < Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion);
             i++){
            if (i >= parameterVM.ListSumParameters.Count) break;
            TSequence_internal_parameters_Adr_element adrElement2 = new TSequence_internal_parameters_Adr_element();
            // If OperationType is null, converting the null result to byte throws
            // InvalidOperationException.
            adrElement2.descriptor = (byte) parameterVM.ListSumParameters[i].OperationType?.Index;
            // The first RTU address is the key that the AdrElement2 reader matches against when
            // loading.
            adrElement2.Adr_element = parameterVM.ListSumParameters[i].Parameter.AddressesRtu[0];
            parameterM.Adr_element2.Add(adrElement2);
        }
    }
}
