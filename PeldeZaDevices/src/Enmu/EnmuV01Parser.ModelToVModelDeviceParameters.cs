/*
 * Rebuilds the view-model's device parameters and related settings from the loaded configuration
 * model. ModelToVModelDeviceParameters drives the main pass: it resets channel addressing, pairs
 * each main device with its heading record (skipping reserving headings), and fills Ts, Ti, Tu and
 * Sp parameters through ref counters that carry across stages and devices. It then writes TsOprosa
 * entries for main, reserve and ESB devices through one shared counter, re-validates addressing,
 * and finally fills summing and internal DI devices. The reCreate flag decides whether view-model
 * objects are built anew or reused, and the remaining methods convert AVR Ts/Tu entries and IEC
 * 61850 common, MMS and logical-node settings.
 */
namespace PeldeZa.Devices.Enmu;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Extensions;
using ViewModel;
using ViewModel.Iec61850;

public partial class EnmuV01Parser : EnmuParser
{
    #region METHODS

    #region METHODS - ModelToVModel

    /// <summary>
    /// Only table entries whose lokal_adr equals the device's DeviceIndex are offered to the
    /// finder, but the index passed on is the entry's position in the whole convert_adress
    /// collection, not in the filtered list. All channel addresses of the parameter are then
    /// enabled.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterSpSpecific(Device device, List<ParameterAddress> Parameters, int j, ObservableCollection<Model.Tconvert_adress_SP> convert_adress, byte table_index)
    {
        var parameterVM = Parameters[j];
        var availableSp = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
        // sp from model
        var parameterMD = ModelToVModelDeviceParameterSpSpecificFindSP(device, Parameters, j, availableSp, table_index);
        var indexSp = (ushort)convert_adress.IndexOf(parameterMD);
        ModelToVModelDeviceParameterSpAddress(parameterVM, indexSp, parameterMD, table_index);
        parameterVM.ChannelAddresses.ForEach(c => c.Enable = true);
    }

    /// <summary>
    /// Each Sp parameter is resolved twice: first against the main SP table with table_index 0,
    /// then against the reserve SP table with table_index 1.
    /// </summary>
    public virtual void ModelToVModelDeviceParameterSp(Device device, List<ParameterAddress> Parameters, int j)
    {
        ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_table_SP.convert_adress_SP, 0);
        ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP, 1);
    }

    /// <summary>
    /// indexSP is shared by ref across all devices, and the check runs before the increment, so
    /// conversion continues while indexSP is at most 256. For example, entering with indexSP 250
    /// and 10 Sp parameters converts 7 of them (250..256) and then stops at 257.
    /// </summary>
    public virtual void ModelToVModelDeviceParametersAnySp(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
    {
        ModelToVModelDeviceNumParametersSp(device);
        var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
        for (var j = 0; j < Parameters.Count; j++)
        {
            if (indexSP > 256)
            {
                break;
            }
            ModelToVModelDeviceParameterSp(device, Parameters, j);
            indexSP++;
        }
    }

    /// <summary>
    /// The four stages run in the order Ts, Ti, Tu, Sp. Because the counters are passed by ref, any
    /// advance made by one stage carries into the next stage and into the next device.
    /// </summary>
    public virtual void ModelToVModelDeviceParametersAny(Device device, Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
    {
        #region Ts -> UNION

        ModelToVModelDeviceParametersAnyTs(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

        #endregion

        #region ЦТ

        ModelToVModelDeviceParametersAnyTi(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

        #endregion

        #region Ту

        ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

        #endregion

        #region Sp

        ModelToVModelDeviceParametersAnySp(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

        #endregion
    }

    /// <summary>
    /// Devices flagged IsUnLimitedParameters take the Iec101Ied path, which does not use the
    /// heading record; all others take the per-type path.
    /// </summary>
    public virtual void ModelToVModelDeviceParametersMainAny(Device device, Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
    {
        if (device.IsUnLimitedParameters)
        {
            ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }
        else
        {
            ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }
    }

    public virtual void ModelToVModelDeviceParametersMain(ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP, ref int indexTC_opr)
    {
        // indexActive counts the reserving heading records skipped so far and is never reset, so
        // every later device is shifted by all earlier skips. If heading 1 is reserving, device 0
        // gets heading 0, device 1 gets heading 2 and device 2 gets heading 3.
        byte indexActive = 0;
        var countDevices = _viewModel.Devices.ListDevices.Count;

        for (var i = 0; i < countDevices; i++)
        {
            var device = _viewModel.Devices.ListDevices[i];
            // j is kept equal to i + indexActive on every pass, so the loop bound keeps the
            // checked heading index below heading_devices.Count.
            for (var j = i + indexActive; j < _model.heading_devices.Count; j++)
            {
                if (_model.heading_devices[i + indexActive].IsReserving(i + indexActive))
                {
                    indexActive++;
                }
                else
                {
                    break;
                }
            }
            var heading_device = _model.heading_devices[i + indexActive];

            ModelToVModelDeviceParametersMainAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

            #region

            // Only the first used TsOprosa parameter of each device is written here.
            // ModelToVModelDeviceParametersTsOprosa relies on this when it skips that parameter
            // for ESB devices.
            if (!device.DisableTsOprosa)
            {
                var opr = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                if (opr.Count > 0)
                {
                    ModelToVModelDeviceParameterTsOprosa(opr[0], _model.convert_table_TC_opr, indexTC_opr);
                    indexTC_opr++;
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Reserve devices get only their first used TsOprosa parameter, numbered with the same
    /// counter, so their entries follow those of the main devices.
    /// </summary>
    public virtual void ModelToVModelDeviceParametersReserve(ref int indexTC_opr)
    {
        var countReserveDevices = _viewModel.Devices.ListReserveDevices.Count;
        for (var i = 0; i < countReserveDevices; i++)
        {
            var device = _viewModel.Devices.ListReserveDevices[i];

            #region ParameterTsOprosa

            if (!device.DisableTsOprosa)
            {
                var opr = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                if (opr.Count > 0)
                {
                    ModelToVModelDeviceParameterTsOprosa(opr[0], _model.convert_table_TC_opr, indexTC_opr);
                    indexTC_opr++;
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Adds NumTsOprosa further TsOprosa entries for ESB devices. When DisableTsOprosa is false,
    /// the first used entry was already written by the main pass, so minus shifts the start by one.
    /// With NumTsOprosa 3 this reads opr[1], opr[2] and opr[3]. Otherwise reading starts at opr[0].
    /// The used list must hold at least NumTsOprosa + minus items.
    /// </summary>
    public virtual void ModelToVModelDeviceParametersTsOprosa(ref int indexTC_opr)
    {
        var countDevices = _viewModel.Devices.ListDevices.Count;

        for (var i = 0; i < countDevices; i++)
        {
            var col = _viewModel.Devices.ListDevices[i];
            if (col.Type == TypePollingDeviceEnum.ESB)
            {
                var device = _viewModel.Devices.ListDevices[i];

                #region ParameterTsOprosa

                var opr = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                if (opr.Count > 0)
                {
                    var minus = (byte)(!device.DisableTsOprosa ? 1 : 0);
                    for (var j = 0; j < device.NumTsOprosa; j++)
                    {
                        ModelToVModelDeviceParameterTsOprosa(opr[j + minus], _model.convert_table_TC_opr, indexTC_opr);
                        indexTC_opr++;
                    }
                }

                #endregion
            }
        }
    }

    public virtual void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Model.Theading_device heading_device)
    {
        // Entries are read up to num_summ_TC but stop early at num_TC, so the smaller of the two
        // limits the loop. ParametersDI must hold that many items of type
        // SumInternalDeviceParameterAddressTs, or the cast fails.
        var countTC = heading_device.summ_TC.num_summ_TC;
        for (var j = 0; j < countTC; j++)
        {
            if (j >= heading_device.num_TC)
            {
                break;
            }
            var model = heading_device.summ_TC.index_Sequence_internal_TC[j];
            var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[j];
            parameterVM.Type = model.time_deistvie;
            parameterVM.LogicalType = model.deistvie;
            // The same deistvie value feeds both LogicalType and DelayType.
            parameterVM.DelayType = model.deistvie;
            parameterVM.InversionParameters = Convert.ToBoolean(model.invert_input_TC);
            parameterVM.InversionResult = Convert.ToBoolean(model.invert_output_TC);
            parameterVM.SourceParameters = model.get_TC_from_TC_oprosa;
            var find_with_inv = false;

            #region SourceParameters

            var q = -1;
            foreach (var list in model.Adr_element)
            {
                q++;
                // With a timed action (time_deistvie == 1), the second word holds the delay
                // instead of an input, and nothing after it is read. The position is taken from
                // the loop counter q.
                if (model.time_deistvie == 1 && q == 1)
                {
                    parameterVM.DelayTime = list;
                    break;
                }
                // The flag is cleared for each address word, and a word that matches no parameter
                // is dropped without adding an input.
                find_with_inv = false;
                // The word 0xFFFF marks an empty input slot and is skipped.
                if (list != 0xFFFF)
                {
                    // The low 15 bits hold the RTU address and bit 15 holds the inversion flag.
                    // For example, 0x8005 gives address 5, inverted.
                    var index = list & 0x7FFF;
                    var inv = Convert.ToBoolean(list >> 15);
                    // Main devices come before reserve devices, so when an address exists in both,
                    // the main device's parameter is taken. The list is rebuilt for each address
                    // word.
                    var devices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                    foreach (var device1 in devices)
                    {
                        foreach (var parameter in device1.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
                        {
                            // Only used parameters of the source type are searched, and matching
                            // is on the first RTU address only. The first match ends both loops.
                            if (parameter.AddressesRtu[0] == index)
                            {
                                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter { InputParameter = parameter, IsInverse = inv });
                                find_with_inv = true;
                                break;
                            }
                        }
                        if (find_with_inv)
                        {
                            break;
                        }
                    }
                }
            }

            #endregion
        }
    }

    public virtual void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Model.Theading_device heading_device)
    {
        // ParametersAI must hold at least num_summ_parameters items of type
        // SumInternalDeviceParameterAddressTi, or the index or the cast fails.
        var countSummParameters = heading_device.summ_parameters.num_summ_parameters;
        for (var j = 0; j < countSummParameters; j++)
        {
            var model = heading_device.summ_parameters.index_Sequence_internal_parameters[j];
            var parameterVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[j];
            parameterVM.ValueType = model.float_group;
            parameterVM.FactorType = model.delitel;
            parameterVM.CoefficientInt = model.long_koeff;
            parameterVM.CoefficientFloat = model.float_koeff;
            var find_with_inv = false;

            #region Parameters

            // Unlike the Ts inputs, these words have no empty marker and no inversion bit. The
            // whole word is compared with the address, only main devices' used Ti parameters are
            // searched, and unmatched words are dropped.
            foreach (var list in model.Adr_element)
            {
                find_with_inv = false;
                foreach (var device1 in _viewModel.Devices.ListDevices)
                {
                    foreach (var parameter in device1.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse))
                    {
                        if (parameter.AddressesRtu[0] == list)
                        {
                            parameterVM.ListSumParameters.Add(parameter);
                            find_with_inv = true;
                            break;
                        }
                    }
                    if (find_with_inv)
                    {
                        break;
                    }
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Ts settings are filled before Ti settings. The two are independent: each reads its own part
    /// of the heading record.
    /// </summary>
    public virtual void ModelToVModelDeviceSumInternal(SumInternalDevice device, Model.Theading_device heading_device)
    {
        ModelToVModelDeviceSumInternalTsSetting(device, heading_device);

        ModelToVModelDeviceSumInternalTiSetting(device, heading_device);
    }

    public virtual void ModelToVModelDevicesSumInternal()
    {
        // Heading records selected by these type_device and name_device values are paired by
        // position with the summing devices. Records beyond the number of summing devices are
        // ignored.
        var devices = _model.heading_devices.Where(d => d.type_device == 24).Where(d => d.name_device == 0).ToList();
        var sumDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.SumInternal).ToList();
        for (var j = 0; j < devices.Count; j++)
        {
            if (j < sumDevices.Count)
            {
                ModelToVModelDeviceSumInternal((SumInternalDevice)sumDevices[j], devices[j]);
            }
        }
    }

    public virtual void ModelToVModelDevicesInternalDI()
    {
        // Heading records are paired by position with internal DI devices, and any surplus records
        // are ignored.
        var devices = _model.heading_devices.Where(d => d.type_device == 27).Where(d => d.name_device == 0).ToList();
        var internalDISDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.InternalDIDevice).ToList();
        for (var j = 0; j < devices.Count; j++)
        {
            if (j < internalDISDevices.Count)
            {
                ModelToVModelDeviceInternalDI((InternalDIDevice)internalDISDevices[j], devices[j]);
            }
        }
    }

    public virtual void ModelToVModelDeviceParameters()
    {
        var indexTi = 0;
        var indexTc = 0;
        var indexTU = 0;
        var indexSP = 0;
        var indexTC_opr = 0;

        // With reCreate a fresh ChannelsAdressing is created; otherwise the existing one is kept
        // and only its parameter list is emptied.
        if (reCreate)
        {
            _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
        }
        else
        {
            _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
        }

        #region CreateModelChannels

        _viewModel.ChannelsAdressing.ListChannelName.Clear();
        // The channel-name list is refilled from the current channel settings in their order.
        _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));

        // ВЫКЛЮЧИЛИ ПРОВЕРКУ АДРЕСОВ!!!!!
        _viewModel.ChannelsAdressing.NotCheckAddresses = true;

        #endregion

        #region DevicesTs-Ti-Tu-Sp-

        // The three passes share indexTC_opr, so the TsOprosa table holds main devices' first
        // entries, then reserve devices' entries, then the extra ESB entries.
        ModelToVModelDeviceParametersMain(ref indexTc, ref indexTi, ref indexTU, ref indexSP, ref indexTC_opr);

        #endregion

        #region DevicesTsOprosaReserve

        ModelToVModelDeviceParametersReserve(ref indexTC_opr);

        #endregion

        #region DevicesTsOprosa

        ModelToVModelDeviceParametersTsOprosa(ref indexTC_opr);

        #endregion

        // Addressing is updated and then checked once, after all parameters are in place, with
        // checking switched back on before that check.
        _viewModel.ChannelsAdressing.UpdateParameters();
        _viewModel.ChannelsAdressing.NotCheckAddresses = false;
        _viewModel.ChannelsAdressing.CheckAllAddressing();

        // Summing and internal DI devices are filled after the addressing check. The summing step
        // searches existing device parameters by their first RTU address.
        ModelToVModelDevicesSumInternal();

        ModelToVModelDevicesInternalDI();
    }

    public virtual TsAvr ModelToVModelAvrTs(EnmuViewModel viewModel, Model.AvrTelecommandConfig TC_avr, string str, string desc)
    {
        var avrTs = new TsAvr(viewModel);
        avrTs.Name = str;
        avrTs.Description = desc;

        // An out-of-range device index leaves DeviceRef at default, and Ts then stays default as
        // well.
        avrTs.DeviceRef = TC_avr.lokal_adr_device >= _viewModel.Devices.ListDevices.Count ? default : _viewModel.Devices.ListDevices[TC_avr.lokal_adr_device];
        if (avrTs.DeviceRef == default)
        {
            avrTs.Ts = default;
        }
        else
        {
            var tss = avrTs.DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            // lokal_TC_of_device indexes all Ts parameters of the device in list order, used or
            // not. An out-of-range value leaves Ts at default.
            avrTs.Ts = TC_avr.lokal_TC_of_device >= tss.Count ? default : tss[TC_avr.lokal_TC_of_device];
        }

        // Each mask becomes true when it is nonzero.
        avrTs.LogicXor = Convert.ToBoolean(TC_avr.XorMask);
        avrTs.LogicAnd = Convert.ToBoolean(TC_avr.AndMask);
        avrTs.LogicOr = Convert.ToBoolean(TC_avr.OrMask);
        avrTs.LogicUse = Convert.ToBoolean(TC_avr.UseMask);

        return avrTs;
    }

    public virtual TuAvr ModelToVModelAvrTu(EnmuViewModel viewModel, Model.AvrTelecontrolOutput TU_avr, string str, string desc)
    {
        var avrTu = new TuAvr(viewModel);
        avrTu.Name = str;
        avrTu.Description = desc;

        // The loop does not stop at a match, so if several devices have a Tu at TU_out_adr, the
        // last one in list order sets DeviceRef and Tu. With no match, both keep the values the
        // constructor gave them.
        foreach (var device in _viewModel.Devices.ListDevices)
        {
            var tus = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            if (tus.Count >= 1)
            {
                var tu = tus.Where(p => p.AddressesRtu[0] == TU_avr.TU_out_adr).ToList();
                if (tu.Count > 0)
                {
                    avrTu.DeviceRef = tu[0].ParentDevice;
                    avrTu.Tu = tu[0];
                }
            }
        }

        avrTu.Type = avrTu.TypeList[TU_avr.command];
        // For command 0 the state index is DscFlag itself. For any other command it is inverted:
        // DscFlag 1 gives StateList[0] and any other DscFlag gives StateList[1].
        avrTu.State = avrTu.StateList[TU_avr.command == 0 ? TU_avr.DscFlag : TU_avr.DscFlag == 1 ? 0 : 1];
        // command and QuFlag are used directly as list indexes, so values outside TypeList or
        // TimeList throw.
        avrTu.Time = avrTu.TimeList[TU_avr.QuFlag];
        avrTu.Timeout = TU_avr.timeout;
        return avrTu;
    }

    public virtual void ModelToVModelIec61850Common()
    {
        if (reCreate)
        {
            _viewModel.Iec61850Model.Common = new CommonClass();
        }
        _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
        _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;
        // The mode is matched by its Index. When there is no match it falls back to the first
        // listed mode, which is null only if ListModes is empty.
        _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
        if (_viewModel.Iec61850Model.Common.Mode == null)
        {
            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault();
        }
    }

    public virtual void ModelToVModelIec61850Mms()
    {
        if (reCreate)
        {
            // Without reCreate, the existing MMS object is overwritten field by field.
            _viewModel.Iec61850Model.Mms = new MmsClass();
        }
        _viewModel.Iec61850Model.Mms.P_Selector = _model.Iec61850.Mms.P_Selector;
        _viewModel.Iec61850Model.Mms.S_Selector = _model.Iec61850.Mms.S_Selector;
        _viewModel.Iec61850Model.Mms.T_Selector = _model.Iec61850.Mms.T_Selector;
        _viewModel.Iec61850Model.Mms.AP_Title = _model.Iec61850.Mms.AP_Title;
        _viewModel.Iec61850Model.Mms.AE_Qualifer = _model.Iec61850.Mms.AE_Qualifer;
    }

    /// <summary>
    /// Only the prefix is copied from the model node to the view-model node.
    /// </summary>
    public virtual void ModelToVModelIec61850ModelLogicalNodeBase(Model.TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
    {
        lnVM.Prefix = lnM.Prefix;
    }

    #endregion

    #endregion
}
