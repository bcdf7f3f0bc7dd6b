/*
 * Converts device settings in both directions between the device model (`_model` and the
 * per-device `Theading_device` records) and the view model (`_viewModel`), overriding the earlier
 * parser's NAT, device-polling, Modbus, IEC 101 and summation-TS steps. VModelToModel and
 * ModelToVModelNetWork run fixed sequences of section steps. Each device goes through a Main
 * method for the shared header fields and then a Specific method that dispatches on
 * `TypePollingDeviceEnum`. The two directions must stay symmetric in their encodings: NAT uses
 * four TCP and four UDP slots, two password bytes mark the new IEC 101 layout, bit 15 of a
 * summation input address holds its inversion flag, and `Adr_element` has a fixed order of inputs
 * and delay. `_model`, `_viewModel` and `reCreate` are shared with the base parser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using T101_address_pool = PeldeZa.Devices.Encs.Encs3mV2.Model.T101_address_pool;
using TNAT_Table = PeldeZa.Devices.Encs.Encs3mV2.Model.TNAT_Table;
using Tmodbus_composit = PeldeZa.Devices.Encs.Encs3mV2.Model.Tmodbus_composit;
using TModbComp_zapros = PeldeZa.Devices.Encs.Encs3mV2.Model.TModbComp_zapros;
using TIec101NewDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TIec101NewDevice;
using T101_adressing = PeldeZa.Devices.Encs.Encs3mV2.Model.T101_adressing;

namespace PeldeZa.Devices.Encs.Encs3mEX;

/// <summary>
/// Converts between the device model and the "View Model"
/// </summary>
public class Encs3mEXV08Parser : Encs3mEXV07Parser
{
    #region VModelToModel
    /// <summary>
    /// Fills `_model` from `_viewModel` one section at a time, in this fixed order. Each step reads
    /// the shared `_viewModel` field rather than the argument.
    /// </summary>
    public override void VModelToModel(Encs3mEXViewModel viewModel)
    //протокол
    {
        VModelToModelVersion();
        VModelToModelMyIP();
        VModelToModelGlobalEnableDisable();
        VModelToModelPassword();
        VModelToModelInfoString();
        VModelToModelEthernetDefine();
        VModelToModelRouting();
        VModelToModelNat();

        VModelToModelRstp();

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

        VModelToModelCoeff();

        VModelToModelIec61850();
    }
    #endregion //VModelToModel

    #region ModelToVModel
    //Сеть
    public override void ModelToVModelNetWork()
    {
        ModelToVModelMyIP();
        ModelToVModelRouting();
        ModelToVModelNat();

        ModelToVModelRstp();
    }

    //NAT
    public virtual void ModelToVModelNatItem(TNAT_Table nat, NatItemSettings natVm)
    {
        // `client_eth` is an index into `EthPortList`. An index past the end of the list falls
        // back to the first port, or to null if the list is empty.
        natVm.EthClient = nat.client_eth < natVm.EthPortList.Count ? natVm.EthPortList[nat.client_eth] : natVm.EthPortList.FirstOrDefault();
        // A fresh `IpAddress2` is filled through `IPstring` so the view model gets its own object
        // rather than the model's.
        natVm.ClientIp = new IpAddress2();
        natVm.ClientIp.IPstring = nat.client_IP.IPstring;
        natVm.LocalPort = nat.LocalPort_for_client;

        natVm.EthServer = nat.server_eth < natVm.EthPortList.Count ? natVm.EthPortList[nat.server_eth] : natVm.EthPortList.FirstOrDefault();
        natVm.ServerIp = new IpAddress2();
        natVm.ServerIp.IPstring = nat.server_IP.IPstring;
        natVm.RemotePort = nat.RemotePort_to_server;

        natVm.LiveTime = nat.Live_Time;
    }

    /// <summary>
    /// Rebuilds the view-model NAT list from both model tables. TCP records come first, then UDP
    /// records, each kept in table order. Only records whose `enable_record` is above zero are
    /// shown, so the empty padding slots written by VModelToModelNat do not appear.
    /// </summary>
    public virtual void ModelToVModelNat()
    {
        // With `reCreate` set, the NAT settings and list are replaced outright. Otherwise they are
        // created only if missing, and the existing list is cleared and refilled.
        if (reCreate)
        {
            _viewModel.Nat = new NatSettings(_viewModel);
            _viewModel.Nat.NatList = new ObservableCollection<NatItemSettings>();
        }

        if (_viewModel.Nat == null)
        {
            _viewModel.Nat = new NatSettings(_viewModel);
        }

        if (_viewModel.Nat.NatList == null)
        {
            _viewModel.Nat.NatList = new ObservableCollection<NatItemSettings>();
        }

        _viewModel.Nat.NatList.Clear();

        for (int i = 0; i < _model.NAT_Table.Count; i++)
        {
            if (_model.NAT_Table[i].enable_record > 0)
            {
                NatItemSettings natVm = new NatItemSettings(_viewModel);
                ModelToVModelNatItem(_model.NAT_Table[i], natVm);
                _viewModel.Nat.NatList.Add(natVm);
            }
        }
        for (int i = 0; i < _model.NAT_UDP_Table.Count; i++)
        {
            if (_model.NAT_UDP_Table[i].enable_record > 0)
            {
                // Items from the UDP table are flagged `IsUdp`. VModelToModelNat later splits the
                // list back by `IsTcp` and `IsUdp`.
                NatItemSettings natVm = new NatItemSettings(_viewModel)
                {
                    IsUdp = true,
                };
                ModelToVModelNatItem(_model.NAT_UDP_Table[i], natVm);
                _viewModel.Nat.NatList.Add(natVm);
            }
        }
    }

    //Опрос устройств
    public virtual void ModelToVModelDeviceMainTimeBeforePoll(Device device, Theading_device heading_device)
    {
        device.TimeBeforePoll = heading_device.port.time_before_opros;
    }

    /// <summary>
    /// Copies the shared header fields into the view-model device, then the type-specific ones.
    /// UpdateParameters runs last, after every field it may depend on has been set.
    /// </summary>
    public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
    {
        ModelToVModelDeviceDescription(device, heading_device);
        ModelToVModelDevicePort(device, heading_device);
        ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
        ModelToVModelDeviceDisablePoll(device, heading_device);
        ModelToVModelDeviceEnable101(device, heading_device);
        ModelToVModelDeviceSynch(device, heading_device);
        ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
        ModelToVModelDeviceDisableTsOprosa(device, heading_device);
        ModelToVModelDeviceIec101(device, heading_device);
        ModelToVModelDeviceReserve(device, heading_device);
        ModelToVModelDeviceNumParameters(device, heading_device);
        ModelToVModelDeviceStartAdrParameters(device, heading_device);
        ModelToVModelDeviceIP(device, heading_device);
        ModelToVModelDevicePassword(device, heading_device);
        ModelToVModelDeviceMainTimeBeforePoll(device, heading_device);
        ModelToVModelDeviceSpecific(device, heading_device);

        device.UpdateParameters();
    }

    public override void ModelToVModelDeviceModbusIed(ModbusDevice device, Theading_device heading_device)
    {
        // The protocol type is stored in the port's `enableTestMode` field.
        // VModelToModelDeviceModbusIed writes it back to the same field.
        device.ProtocolType = heading_device.port.enableTestMode;
    }

    /// <summary>
    /// Builds one view-model request from one model query entry. For TI requests, `RegisterOrderTi`
    /// receives `sequence_of_register` as bit 1 and `sequence_of_byte_in_reg` as bit 0. For
    /// example, register 1 and byte 0 add 2. This is the reverse of the split in
    /// VModelToModelDeviceModbusNew_Request.
    /// </summary>
    public virtual ModbusNewRequest ModelToVModelDevice_ModbusNewHeap_Request(int index, ModbusNewDevice device, Tmodbus_composit zapros, ModbusNewRequestTypeEnum type)
    {
        ModbusNewRequest req = new ModbusNewRequest(index, type, device, _viewModel);
        req.ParametersCount = zapros.num_TCTI_in_zapros;
        req.StartAddress = zapros.starting_address;

        if (type == ModbusNewRequestTypeEnum.Ts)
        {
            req.SendCommandTs = zapros.funcTC_1234;
        }
        else
        {
            req.SendCommandTi = zapros.funcTI_3_4;
            req.DoubleRegisterTi = zapros.two_register_on_TI;
            req.RegisterOrderTi += (byte)(zapros.sequence_of_register << 1);
            req.RegisterOrderTi += zapros.sequence_of_byte_in_reg;
        }

        return req;
    }

    /// <summary>
    /// Turns the model's query list into view-model requests. `select_TC0_or_TI1_zapros` of 0 makes
    /// a TS request and 1 makes a TI request, each only while the device accepts more of that kind.
    /// `index` advances for every model entry, whether or not a request was added.
    /// </summary>
    public virtual void ModelToVModelDeviceModbusNew(ModbusNewDevice device, Theading_device heading_device)
    {
        device.ProtocolType = heading_device.port.enableTestMode;
        if (heading_device.ModbusNewDevice == null) return;

        int index = 0;
        for (int i = 0; i < heading_device.ModbusNewDevice.modbComp_zapros.Count; i++)
        {
            if ((heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 0) && device.CanAddRequestTs())
            {
                device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(index, device, heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ts));
            }

            if ((heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 1) && device.CanAddRequestTi())
            {
                device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(index, device, heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ti));
            }
            index += 1;
        }
    }

    /// <summary>
    /// Copies one IEC 101 address pool (signal count and start address) into a request of the given
    /// type.
    /// </summary>
    public virtual Iec101Request ModelToVModelDevice_Iec101Heap_Request(int index, Iec101Device device, T101_address_pool poll, Iec101RequestTypeEnum type)
    {
        Iec101Request req = new Iec101Request(index, type, device, _viewModel);
        req.ParametersCount = poll.num_TCTI;
        req.StartAddress = poll.starting_address;
        return req;
    }

    /// <summary>
    /// Used only when the header carries the new-layout marker. It sets mode 1 without triggering
    /// an update and appends the requests in the order DI pools (TS), AI pools (TI), then DI-state
    /// pools (TsState). One `index` runs across all three groups, so indices are unique within the
    /// device.
    /// </summary>
    public virtual void ModelToVModelDevice_Iec101New(Iec101Device device, Theading_device heading_device)
    {
        if (heading_device.Iec101NewDevice == null)
            return;

        device.SetModeWithoutUpdate(1);
        int index = 0;

        for (int i = 0; i < heading_device.Iec101NewDevice.DI.address_pools.Count; i++)
        {
            // The return values of the CanAdd calls are not checked here, so every pool in the
            // model becomes a request.
            device.CanAddRequestTs();
            device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.DI.address_pools[i], Iec101RequestTypeEnum.Ts));
            index += 1;
        }

        for (int i = 0; i < heading_device.Iec101NewDevice.AI.address_pools.Count; i++)
        {
            device.CanAddRequestTi();
            device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.AI.address_pools[i], Iec101RequestTypeEnum.Ti));
            index += 1;
        }

        for (int i = 0; i < heading_device.Iec101NewDevice.DIstate.address_pools.Count; i++)
        {
            device.CanAddRequestTsState();
            device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.DIstate.address_pools[i], Iec101RequestTypeEnum.TsState));
            index += 1;
        }
    }

    /// <summary>
    /// The model stores the group number zero-based and the view model one-based: a stored 0 shows
    /// as group 1. The user process-reset flag is read from the GOOSE subscriber record's
    /// `checkTest`.
    /// </summary>
    public override void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
    {
        device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
        device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
        device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0;
    }

    //Суммация
    public virtual void ModelToVModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        // `time_deistvie` selects the mode: 0 means logic and 1 means delay. `deistvie` is copied
        // into both `LogicalType` and `DelayType`, and the mode-specific readers then use
        // whichever applies.
        parameterVM.Type = parameterM.time_deistvie;

        parameterVM.LogicalType = parameterM.deistvie;
        parameterVM.DelayType = parameterM.deistvie;

        parameterVM.InversionParameters = Convert.ToBoolean(parameterM.invert_input_TC);
        parameterVM.InversionResult = Convert.ToBoolean(parameterM.invert_output_TC);

        parameterVM.SourceParameters = parameterM.get_TC_from_TC_oprosa;
    }

    /// <summary>
    /// Decodes one packed input address and links the matching view-model parameter. The low 15
    /// bits are the parameter's RTU address and bit 15 is the inversion flag. For example, 32773
    /// gives address 5, inverted.
    /// </summary>
    public virtual void ModelToVModelDevice_SumInternalTs_InputParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, ushort adr)
    {
        bool isOk = false;

        //65535 = Not Used
        if (adr == 65535)
            return;

        int index = adr & 0b0111_1111_1111_1111;
        bool isInvertInput = Convert.ToBoolean(adr >> 15);

        // Main devices are searched before reserve devices. Only used parameters of the configured
        // source type are considered, and the first one whose first RTU address matches is taken.
        // If nothing matches, no input is added.
        var allDevice = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
        foreach (var device in allDevice)
        {
            foreach (var parameter in device.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
            {
                if (parameter.AddressesRtu[0] == index)
                {
                    parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameter, IsInverse = isInvertInput });
                    isOk = true;
                    break;
                }
            }

            if (isOk)
                break;
        }
    }

    /// <summary>
    /// Reads logic inputs according to `deistvie`. For type 4, element 0 holds the parameter's
    /// position among the type-4 parameters (written by the VModelToModel logic step), so the
    /// inputs are elements 1 and 2. For type 5, element 0 is the off input and element 1 the on
    /// input. Any other type treats every element as an input.
    /// </summary>
    public virtual void ModelToVModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        if (parameterM.deistvie == 4)
        {
            ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);
            ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[2]);
        }
        else if (parameterM.deistvie == 5)
        {
            ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
            ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);

            if (parameterVM.ListInputParameters.Count > 0)
            {
                // `DoubleTsOff` and `DoubleTsOn` are taken by position in the input list. An
                // address that found no parameter adds no entry, so the positions depend on which
                // lookups succeeded.
                parameterVM.DoubleTsOff = parameterVM.ListInputParameters[0]?.InputParameter;
            }
            if(parameterVM.ListInputParameters.Count > 1)
            {
                parameterVM.DoubleTsOn = parameterVM.ListInputParameters[1]?.InputParameter;
            }
        }
        else
        {
            foreach (var element in parameterM.Adr_element)
            {
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, element);
            }
        }
    }

    /// <summary>
    /// Reads a delay setting. `Adr_element` holds either input, input and delay for type 5, or
    /// input and delay otherwise. The count checks skip records too short for that layout.
    /// </summary>
    public virtual void ModelToVModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        // `deistvie` 0 together with `init_TC` 1 is how delay type 4 is stored. The delay writer
        // produces this pair when `DelayType` is 4.
        if(parameterM.deistvie == 0 && parameterM.init_TC == 1)
        {
            parameterVM.DelayType = 4;
        }

        if (parameterM.deistvie == 5)
        {
            if (parameterM.Adr_element.Count >= 3)
            {
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);

                if (parameterVM.ListInputParameters.Count > 0)
                {
                    parameterVM.DoubleTsOff = parameterVM.ListInputParameters[0]?.InputParameter;
                }
                if (parameterVM.ListInputParameters.Count > 1)
                {
                    parameterVM.DoubleTsOn = parameterVM.ListInputParameters[1]?.InputParameter;
                }
                parameterVM.DelayTime = parameterM.Adr_element[2];
            }
        }
        else
        {
            if (parameterM.Adr_element.Count >= 2)
            {
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                parameterVM.DelayTime = parameterM.Adr_element[1];
            }
        }
    }

    /// <summary>
    /// Maps each model summation TS record onto the DI parameter at the same position. It stops at
    /// the smaller of `num_summ_TC` and the header's `num_TC`. When `SumDevice` is null, the lifted
    /// comparison `i &lt; null` is false and the loop does not run.
    /// </summary>
    public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
    {
        for(int i = 0; i < heading_device.SumDevice?.summ_TC.num_summ_TC; i++)
        {
            if (i >= heading_device.num_TC)
                break;

            var parameterM = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[i];
            var diParameter = device.ParametersDI[i];
            // The `as` cast yields null if the DI parameter is not a summation TS parameter.
            var parameterVM = diParameter as SumInternalDeviceParameterAddressTs;

            ModelToVModelDevice_SumInternalTs_Base(parameterVM, parameterM);

            if (parameterM.time_deistvie == 0)
            {
                ModelToVModelDevice_SumInternalTs_Logic(parameterVM, parameterM);
            }
            else if (parameterM.time_deistvie == 1)
            {
                ModelToVModelDevice_SumInternalTs_Delay(parameterVM, parameterM);
            }
        }
    }

    /// <summary>
    /// Ethernet settings are read for any device on an Ethernet port, independently of the
    /// type-specific branch that follows.
    /// </summary>
    public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
    {
        if (device.IsEthernetPort)
        {
            ModelToVModelDeviceEthernet(device, heading_device);
        }

        //goose
        if (device.Type == TypePollingDeviceEnum.Goose)
        {
            ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
            ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
        }

        //autonom
        else if (device.Type == TypePollingDeviceEnum.ModbusIed)
        {
            ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.ModbusNew)
        {
            ModelToVModelDeviceModbusNew((ModbusNewDevice)device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.A1800)
        {
            ModelToVModelDeviceA1800((A1800Device)device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.Sirius)
        {
            ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
        }

        else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
        {
            ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            // The two password bytes are the marker written by VModelToModelDevice_Iec101New.
            // Without them, the new-layout request lists are not read.
            if ((device.Type == TypePollingDeviceEnum.Iec101Ied) && (heading_device.password[0] == 116) && (heading_device.password[1] == 178))
            {
                ModelToVModelDevice_Iec101New((Iec101Device)device, heading_device);
            }
        }
        else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
        {
            ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
        }
        else if (device.Type == TypePollingDeviceEnum.Iec61850)
        {
            ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
        }
    }
    #endregion //ModelToVModel

    #region VModelToModel
    //Сеть
    //NAT
    public virtual void VModelToModelNatItem(TNAT_Table nat, NatItemSettings natVm)
    {
        // Writing an item always enables its record; unused slots are written by
        // VModelToModelNatItemEmpty instead.
        nat.enable_record = 1;

        // A port not found in `EthPortList` (`IndexOf` returns -1) is stored as index 0.
        var clientEthIndex = (short)natVm.EthPortList.IndexOf(natVm.EthClient);
        nat.client_eth = (ushort)(clientEthIndex >= 0 ? clientEthIndex : 0);
        nat.client_IP = new IpAddress2();
        nat.client_IP.IPstring = natVm.ClientIp.IPstring;
        nat.LocalPort_for_client = natVm.LocalPort;

        var serverEthIndex = (short)natVm.EthPortList.IndexOf(natVm.EthServer);
        nat.server_eth = (ushort)(serverEthIndex >= 0 ? serverEthIndex : 0);
        nat.server_IP = new IpAddress2();
        nat.server_IP.IPstring = natVm.ServerIp.IPstring;
        nat.RemotePort_to_server = natVm.RemotePort;

        nat.Live_Time = natVm.LiveTime;
    }

    /// <summary>
    /// Produces a disabled padding record with fresh, unset IP addresses, so every slot in the
    /// fixed-size tables has non-null addresses.
    /// </summary>
    public virtual void VModelToModelNatItemEmpty(TNAT_Table nat)
    {
        nat.enable_record = 0;

        nat.client_IP = new IpAddress2();

        nat.server_IP = new IpAddress2();
    }

    /// <summary>
    /// Both NAT tables are always rebuilt from scratch. When a NAT list exists, each table gets
    /// exactly four records: items beyond the fourth are not written, and missing ones are padded.
    /// For example, one TCP item gives one enabled record followed by three empty ones. If the view
    /// model has no NAT list, both tables stay empty.
    /// </summary>
    public virtual void VModelToModelNat()
    {
        _model.NAT_Table = new List<TNAT_Table>();
        _model.NAT_UDP_Table = new List<TNAT_Table>();

        if (_viewModel.Nat?.NatList != null)
        {
            var natListTcp = _viewModel.Nat.NatList.Where(x => x.IsTcp).ToList();

            List<NatItemSettings> natListUdp;

            for (int i = 0; i < 4; i++)
            {
                TNAT_Table nat = new TNAT_Table();

                if (i < natListTcp.Count)
                {
                    VModelToModelNatItem(nat, natListTcp[i]);
                }
                else
                {
                    VModelToModelNatItemEmpty(nat);
                }

                _model.NAT_Table.Add(nat);
            }

            natListUdp = _viewModel.Nat.NatList.Where(x => x.IsUdp).ToList();
            for (int i = 0; i < 4; i++)
            {
                TNAT_Table nat = new TNAT_Table();

                if (i < natListUdp.Count)
                {
                    VModelToModelNatItem(nat, natListUdp[i]);
                }
                else
                {
                    VModelToModelNatItemEmpty(nat);
                }

                _model.NAT_UDP_Table.Add(nat);
            }
        }
    }


    //Опрос устройств
    public virtual void VModelToModelDeviceTimeBeforePoll(Theading_device heading_device, Device device)
    {
        // Stored in the port record, so this must run after VModelToModelDeviceMain has created
        // `heading_device.port`.
        heading_device.port.time_before_opros = device.TimeBeforePoll;
    }

    public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
    {
        // A new port record is created first because most of the following steps write into it.
        heading_device.port = new TDevice();
        VModelToModelDeviceDescription(heading_device, device);
        VModelToModelDevicePort(heading_device, device);
        VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
        VModelToModelDeviceDisablePoll(heading_device, device);
        VModelToModelDeviceEnable101(heading_device, device);
        VModelToModelDeviceSynch(heading_device, device);
        VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
        VModelToModelDeviceDisableTsOprosa(heading_device, device);
        VModelToModelDeviceType(heading_device, device);
        VModelToModelDeviceIec101(heading_device, device);
        Device mainDevice = device;
        // The reserve step may replace `mainDevice` through `ref`. The start-address and
        // parameter-count steps that follow use that device, so they must run after it.
        VModelToModelDeviceReserve(heading_device, device, ref mainDevice);
        VModelToModelDeviceStartAdrParameters(heading_device, device, mainDevice);
        VModelToModelDeviceNumParameters(heading_device, device, mainDevice);
        VModelToModelDevicePassword(heading_device, device);
        VModelToModelDeviceTimeBeforePoll(heading_device, device);
        VModelToModelDeviceEthernet(heading_device, device);
        VModelToModelDeviceSpecific(heading_device, device);
    }

    public override void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice device)
    {
        heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);
    }

    /// <summary>
    /// Builds one model query from one view-model request. DI requests are stored with selector 0
    /// and a TS function code. Other requests use selector 1 and split `RegisterOrderTi`: bit 1
    /// goes to register order and bit 0 to byte order. For example, 3 sets both to 1.
    /// </summary>
    public virtual Tmodbus_composit VModelToModelDeviceModbusNew_Request(ModbusNewRequest request)
    {
        Tmodbus_composit zapros = new Tmodbus_composit();

        zapros.num_TCTI_in_zapros = request.ParametersCount;
        zapros.starting_address = request.StartAddress;
        if (request.IsDI)
        {
            zapros.select_TC0_or_TI1_zapros = 0;
            zapros.funcTC_1234 = request.SendCommandTs;
        }
        else
        {
            zapros.select_TC0_or_TI1_zapros = 1;
            zapros.funcTI_3_4 = request.SendCommandTi;
            zapros.two_register_on_TI = request.DoubleRegisterTi;
            zapros.sequence_of_register = (byte)((request.RegisterOrderTi >> 1) & 0b1);
            zapros.sequence_of_byte_in_reg = (byte)((request.RegisterOrderTi) & 0b1);
        }

        return zapros;
    }

    /// <summary>
    /// Replaces the header's query list on every call. The request count is stored in `password[5]`
    /// as a byte. At most 12 * 1024 queries are written, and later requests are skipped.
    /// </summary>
    public virtual void VModelToModelDeviceModbusNew(Theading_device heading_device, ModbusNewDevice device)
    {
        heading_device.ModbusNewDevice = new TModbComp_zapros();
        heading_device.ModbusNewDevice.modbComp_zapros = new List<Tmodbus_composit>();
        heading_device.password[5] = (byte)device.RequestList.Count;

        heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);

        ushort index = 0;
        foreach (var request in device.RequestList)
        {
            if (index < 12 * 1024)
            {
                heading_device.ModbusNewDevice.modbComp_zapros.Add(VModelToModelDeviceModbusNew_Request(request));
            }
            index += 1;
        }
    }

    public virtual T101_address_pool VModelToModelDevice_Iec101New_Request(Iec101Request request)
    {
        T101_address_pool poll = new T101_address_pool();
        poll.num_TCTI = request.ParametersCount;
        poll.starting_address = request.StartAddress;
        return poll;
    }

    /// <summary>
    /// Clears the two marker bytes so ModelToVModelDeviceSpecific will not read the new IEC 101
    /// layout for this device.
    /// </summary>
    public virtual void VModelToModelDevice_Iec101Old(Theading_device heading_device, Iec101Device Device)
    {
        heading_device.password[0] = 0;
        heading_device.password[1] = 0;
    }

    /// <summary>
    /// Writes the new IEC 101 layout. It creates empty DI, AI and DI-state pool lists, sets the
    /// marker bytes, and splits the requests by kind. The pool counts are capped at 4096 DI, 8192
    /// AI and 1024 DI-state.
    /// </summary>
    public virtual void VModelToModelDevice_Iec101New(Theading_device heading_device, Iec101Device device)
    {
        heading_device.Iec101NewDevice = new TIec101NewDevice();
        heading_device.Iec101NewDevice.DI = new T101_adressing();
        heading_device.Iec101NewDevice.DI.address_pools = new List<T101_address_pool>();
        heading_device.Iec101NewDevice.AI = new T101_adressing();
        heading_device.Iec101NewDevice.AI.address_pools = new List<T101_address_pool>();
        heading_device.Iec101NewDevice.DIstate = new T101_adressing();
        heading_device.Iec101NewDevice.DIstate.address_pools = new List<T101_address_pool>();

        heading_device.password[0] = 116;
        heading_device.password[1] = 178;

        var listDI = device.RequestList.Where(x => x.IsDI).ToList();
        var listAI = device.RequestList.Where(x => x.IsAI).ToList();
        var listDIstate = device.RequestList.Where(x => x.IsDIstate).ToList();

        ushort index = 0;
        ushort countSignals = 0;
        //DI
        foreach (var request in listDI)
        {
            if (index >= 4 * 1024)
                break;
            heading_device.Iec101NewDevice.DI.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
            countSignals += request.ParametersCount;
            index += 1;
        }
        // The header's signal counts are the sums of `ParametersCount` over the pools written. For
        // example, DI pools of 16 and 8 signals give `num_TC` 24. These counts are set here
        // because VModelToModelDeviceSpecific skips the common parameter step for IEC 101 devices.
        heading_device.num_TC = countSignals;

        //AI
        index = 0;
        countSignals = 0;
        foreach (var request in listAI)
        {
            if (index >= 8 * 1024)
                break;
            heading_device.Iec101NewDevice.AI.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
            countSignals += request.ParametersCount;
            index += 1;
        }
        heading_device.num_TI = countSignals;


        //DI STATE
        index = 0;
        countSignals = 0;
        foreach (var request in listDIstate)
        {
            if (index >= 1 * 1024)
                break;
            heading_device.Iec101NewDevice.DIstate.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
            countSignals += request.ParametersCount;
            index += 1;
        }
        heading_device.num_TCoprosa = countSignals;
    }

    /// <summary>
    /// Reverses ModelToVModelDeviceIec101: group 1 is stored as 0. A group number of 0 would make
    /// `Convert.ToByte` throw `OverflowException`.
    /// </summary>
    public override void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
    {
        heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
        heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
        // The process-reset flag is kept in the GOOSE subscriber record, so that record is created
        // first if the device has none.
        if (heading_device.GooseSubscriber == null)
            heading_device.GooseSubscriber = new TGooseSubscriber();
        heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.UserProcessReset);
    }

    //Суммация
    public virtual void VModelToModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        // `init_TC` is reset here and set again only by the delay step for delay type 4.
        // `Adr_element` is replaced so each write starts from an empty address list.
        parameterM.init_TC = 0;

        parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
        parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
        parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);

        parameterM.Adr_element = new List<ushort>();
    }

    public virtual void VModelToModelDevice_SumInternalTs_InputParameterValue(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, int index)
    {
        // Packs one input into an address word. A missing parameter is written as 65535. Otherwise
        // the address is the parameter's first RTU address, with 32768 added for an inverted
        // input, so address 5 inverted becomes 32773.
        ushort adr = parameterVM.ListInputParameters[index].InputParameter == null ? (ushort)65535 : parameterVM.ListInputParameters[index].InputParameter.AddressesRtu[0];
        if (parameterVM.ListInputParameters[index].IsInverse)
            adr += 32768;

        parameterM.Adr_element.Add(adr);
    }

    public virtual void VModelToModelDevice_SumInternalTs_InputParameterValueDefault(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        parameterM.Adr_element.Add(65535);
    }

    /// <summary>
    /// Writes exactly `count` address words. Missing inputs are padded with 65535, and inputs
    /// beyond `count` are not written.
    /// </summary>
    public virtual void VModelToModelDevice_SumInternalTs_InputParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (i < parameterVM.ListInputParameters.Count)
            {
                VModelToModelDevice_SumInternalTs_InputParameterValue(parameterVM, parameterM, i);
            }
            else
            {
                VModelToModelDevice_SumInternalTs_InputParameterValueDefault(parameterVM, parameterM);
            }
        }
    }

    /// <summary>
    /// Writes a logic setting. For type 4, the first element is the parameter's position among all
    /// type-4 summation parameters of the main devices, followed by two inputs. For example, the
    /// third such parameter stores 2. For type 5, the input list is rebuilt from `DoubleTsOff` and
    /// `DoubleTsOn`, so it replaces whatever the view model held.
    /// </summary>
    public virtual void VModelToModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);

        if (parameterM.deistvie == 4)
        {
            var guids = new List<ParameterAddress>();
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                guids.AddRange(device.Parameters.Where(p => (p is SumInternalDeviceParameterAddressTs) && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
            }

            parameterM.num_internal_TC = 3;
            parameterM.Adr_element.Add((byte)guids.IndexOf(parameterVM));
            VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC - 1);
        }
        else if (parameterM.deistvie == 5)
        {
            parameterM.get_TC_from_TC_oprosa = 0;
            parameterM.num_internal_TC = 2;

            parameterVM.ListInputParameters.Clear();
            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOff });
            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOn });

            VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC);
        }

        else
        {
            // The source flag is 1 only when the first input is a polled-TS parameter.
            // `num_internal_TC` is the input count masked to one byte.
            parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
            parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xff);

            //Адреса
            for (int i = 0; i < Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i >= parameterVM.ListInputParameters.Count)
                    break;

                VModelToModelDevice_SumInternalTs_InputParameterValue(parameterVM, parameterM, i);
            }
        }
    }

    /// <summary>
    /// Chooses `deistvie`: logic parameters store delay type 4 as `init_TC` 1 with `deistvie` 0,
    /// double-DI parameters use `LogicalType`, and the rest use `DelayType`. Type 5 then gets two
    /// inputs rebuilt from the double-TS pair, and other types get one. The delay time is always
    /// appended as the last element, which matches the layout the delay reader expects.
    /// </summary>
    public virtual void VModelToModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        if (parameterVM.IsLogic)
        {
            if (parameterVM.DelayType == 4)
            {
                parameterM.init_TC = 1;
                parameterM.deistvie = 0;
            }
            else
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
            }
        }
        else if (parameterVM.IsDoubleDi)
        {
            parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
        }
        else
        {
            parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
        }

        parameterM.get_TC_from_TC_oprosa = 0;

        if(parameterM.deistvie == 5)
        {
            parameterM.num_internal_TC = 3;

            parameterVM.ListInputParameters.Clear();
            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOff });
            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOn });
        }
        else
        {
            parameterM.num_internal_TC = 2;
        }
        VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC - 1);

        //Время задержки
        parameterM.Adr_element.Add(parameterVM.DelayTime);
    }

    /// <summary>
    /// Base fields are written first, because they set `time_deistvie`, which picks the logic or
    /// delay writer, and create the empty `Adr_element` list both writers append to.
    /// </summary>
    public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
    {
        VModelToModelDevice_SumInternalTs_Base(parameterVM, parameterM);

        if (parameterM.time_deistvie == 0)
        {
            VModelToModelDevice_SumInternalTs_Logic(parameterVM, parameterM);
        }
        else if (parameterM.time_deistvie == 1)
        {
            VModelToModelDevice_SumInternalTs_Delay(parameterVM, parameterM);
        }
    }

    public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
    {
        //goose
        if (device.Type == TypePollingDeviceEnum.Goose)
        {
            VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
            VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
        }

        //autonom
        else if (device.Type == TypePollingDeviceEnum.ModbusIed)
        {
            VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
        }
        else if (device.Type == TypePollingDeviceEnum.ModbusNew)
        {
            VModelToModelDeviceModbusNew(heading_device, (ModbusNewDevice)device);
        }
        else if (device.Type == TypePollingDeviceEnum.A1800)
        {
            VModelToModelDeviceA1800(heading_device, (A1800Device)device);
        }
        else if (device.Type == TypePollingDeviceEnum.Sirius)
        {
            VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
        }
        else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
        {
            VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);

            // Mode 1 writes the new pool layout and marker bytes. Any other mode clears the
            // markers, so reading the model back uses the older path.
            if (((Iec101Device)device).Mode == 1)
            {
                VModelToModelDevice_Iec101New(heading_device, (Iec101Device)device);
            }
            else
            {
                VModelToModelDevice_Iec101Old(heading_device, (Iec101Device)device);
            }
        }
        else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
        {
            VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
        }
        else if (device.Type == TypePollingDeviceEnum.SumInternal)
        {
            VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
        }
        else if (device.Type == TypePollingDeviceEnum.LogicDO)
        {
            VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
        }
        else if (device.Type == TypePollingDeviceEnum.Iec61850)
        {
            VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
        }

        //общие параметры
        if (device.Type != TypePollingDeviceEnum.Iec101Ied)
        {
            VModelToModelDeviceParameters(heading_device, device);
        }
    }
    #endregion //VModelToModel
}
