/*
 * Converts device settings in both directions between the stored model types (TROM_gprs_settings,
 * Theading_device, Thead_chanel, TIec61850… and related types) and the editable view model. It
 * extends Encm3V5v15Parser by overriding selected mapping steps. ModelToVModel* methods read model
 * fields into view-model objects, and VModelToModel* methods write them back. Each pair is built
 * to round-trip: 1-based list positions, packed address and VLAN bits, per-child enable bitmasks
 * and cross-list request counters are encoded on one side and decoded on the other. Dispatch
 * methods such as ModelToVModelDeviceSpecific, VModelToModelDeviceSpecific, the two channel Main
 * methods and VModelToModelIec61850 call the finer steps in a fixed order, and later steps rely on
 * fields set by earlier ones. State shared across calls lives in the inherited _viewModel, _model
 * and reCreate members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Each override replaces the base parser's step of the same name and is reached through the
    /// base dispatch. The public virtual methods declared here give derived parsers finer points to
    /// override, such as the Base, Logic and Delay steps of the sum-internal mapping.
    /// </summary>
    public class Encm3V5v16Parser : Encm3V5v15Parser
    {
        /// <summary>
        /// Fills the GPRS modem view model. The modem and its CsdGprs object are created only when
        /// reCreate is set or they are missing; otherwise the existing objects are updated in
        /// place. gprs.commands must already hold its Commands and Answers lists, because the reset
        /// command and the NO CARRIER answer are picked from them by position.
        /// </summary>
        public override void ModelToVModelGprsModemSettings(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || gprs.modem == null)
            {
                gprs.modem = new GprsModem(this._viewModel);
            }
            if (reCreate || gprs.modem.CsdGprs == null)
            {
                gprs.modem.CsdGprs = new GprsCsdGprs();
            }
            gprs.modem.CsdGprs.DirectGSMDefault = mgprs.csd_gprs.default_USB_gsmU1;
            gprs.modem.CsdGprs.EnableDirectGSMto485 = mgprs.csd_gprs.enable_directGSM_485;
            gprs.modem.CsdGprs.EnableLogPppPackets = mgprs.csd_gprs.enable_log_ppp_packets;
            gprs.modem.CsdGprs.EnableLogIPpppPackets = mgprs.csd_gprs.enable_log_IPppp_packets;
            gprs.modem.RepeatAnswer = mgprs.repeat_answer;
            // reset_command is a 1-based position in gprs.commands.Commands, and 0 means none. A
            // stored 3 selects Commands[2]; 0, or any value larger than the list count, gives
            // null. VModelToModelGprsCommon writes the selection back as IndexOf + 1, so the two
            // sides agree.
            gprs.modem.ResetCommand = mgprs.reset_command == 0||mgprs.reset_command>gprs.commands.Commands.Count ? null:gprs.commands.Commands[mgprs.reset_command - 1];
            gprs.modem.TcpRetransmissionTimeout = mgprs.TCP_Retransmission_time;
            // The list of selectable GSM baud rates is assigned anew on every call, before
            // BaudRateGsm is copied from the model, so the selection is made against a filled
            // list.
            gprs.modem.BaudRateGsmArray = new uint[]
            {
                300,
                600,
                1200,
                2400,
                4800,
                9600,
                14400,
                19200,
                28800,
                38400,
                57600,
                115200
            };
            gprs.modem.BaudRateGsm = mgprs.BaudRateGSM;
            gprs.modem.TimeoutTcpModbus = mgprs.TIMEOUT_TCP_MODBUS;
            gprs.modem.RingTimeout = mgprs.RING_timeout;
            // Same 1-based rule as the reset command, applied to gprs.commands.Answers: 0, or a
            // value past the answer count, yields null.
            gprs.modem.NoCarrierAnswer = mgprs.NO_CARRIER_answer==0|| mgprs.NO_CARRIER_answer > gprs.commands.Answers.Count ? null : gprs.commands.Answers[mgprs.NO_CARRIER_answer - 1];
        }
        /// <summary>
        /// Devices of the four listed classes always get a TS start address of 0, whatever the
        /// heading holds. Every other device takes TC_start_adr from the heading.
        /// </summary>
        public override void ModelToVModelDeviceStartAdrTs(Device device, Theading_device heading_device)
        {
            if ((device is Iec103Device)
                || (device is SumInternalDevice)
                || (device is SpaBusDevice)
                || (device is OsdpDevice)
                )
            {
                device.StartAdrTs = 0;
            }
            else
            {
                device.StartAdrTs = heading_device.TC_start_adr;
            }
        }
        /// <summary>
        /// Copies the fields shared by every sum-internal TS parameter. LogicalType and DelayType
        /// both receive deistvie, because the same stored byte serves as logic code or delay code
        /// depending on time_deistvie. ModelToVModelDevice_SumInternalTs_Delay may later replace
        /// DelayType with 4. The two inversion bytes go through Convert.ToBoolean, so any nonzero
        /// byte reads as true.
        /// </summary>
        public virtual void ModelToVModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterVM.Type = parameterM.time_deistvie;
            parameterVM.LogicalType = parameterM.deistvie;
            parameterVM.DelayType = parameterM.deistvie;
            parameterVM.InversionParameters = Convert.ToBoolean(parameterM.invert_input_TC);
            parameterVM.InversionResult = Convert.ToBoolean(parameterM.invert_output_TC);
            parameterVM.SourceParameters = parameterM.get_TC_from_TC_oprosa;
        }
        /// <summary>
        /// Decodes one stored input slot and, when a matching parameter exists, appends it to
        /// ListInputParameters. 0xFFFF marks an empty slot and adds nothing. Otherwise the low 15
        /// bits are the RTU address and bit 15 is the inversion flag, so 0x8005 gives address 5,
        /// inverted. If no parameter matches, nothing is appended, which shifts the positions of
        /// later inputs down by one.
        /// </summary>
        public virtual void ModelToVModelDevice_SumInternalTs_InputParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, ushort adr)
        {
            bool isLogicEnd = false;
            if (adr != ushort.MaxValue)
            {
                int addressParam = adr & 0x7fff;
                bool IsInversel = Convert.ToBoolean(adr >> 15);

                // The active and reserve device lists are joined once, with ListDevices first, so
                // one search covers both and an active device wins over a reserve one with the
                // same address.
                List<Device> allDevice = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                foreach (var device in allDevice)
                {
                    // Only used parameters of the kind named by SourceParametersType take part, so
                    // the same RTU address on another parameter kind is not matched.
                    foreach (var param in device.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
                    {
                        if (param.AddressesRtu[0] == addressParam)
                        {
                            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = param, IsInverse = IsInversel });
                            // The flag carries the match out of the inner loop so that the outer
                            // loop stops as well; only the first matching parameter is added.
                            isLogicEnd = true;
                            break;
                        }
                    }
                    if (isLogicEnd) break;
                }
            }
        }
        /// <summary>
        /// Reads the inputs of an undelayed parameter, choosing slots by logic type. For type 4,
        /// slot 0 holds this parameter's own position among type-4 parameters (written by
        /// VModelToModelDevice_SumInternalTs_Logic), so the inputs are slots 1 and 2. For type 5,
        /// slot 0 is the off input and slot 1 the on input. Any other type treats every slot as an
        /// input, in stored order.
        /// </summary>
        public virtual void ModelToVModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            if (parameterM.deistvie == 4)
            {
                this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);
                this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[2]);
            }
            else if (parameterM.deistvie == 5)
            {
                this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);
                // DoubleTsOff and DoubleTsOn are taken by position in ListInputParameters, not by
                // slot number. If the slot 0 lookup found nothing, the parameter from slot 1 ends
                // up as DoubleTsOff and DoubleTsOn stays unchanged.
                if (parameterVM.ListInputParameters.Count > 0)
                {
                    parameterVM.DoubleTsOff = parameterVM.ListInputParameters[0]?.InputParameter;
                }
                if (parameterVM.ListInputParameters.Count > 1)
                {
                    parameterVM.DoubleTsOn = parameterVM.ListInputParameters[1]?.InputParameter;
                }
            }
            else
            {
                foreach (var element in parameterM.Adr_element)
                {
                    this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, element);
                }
            }
        }
        /// <summary>
        /// Reads a delayed parameter, whose last used slot holds a delay time rather than an
        /// address. On devices that support the time-release input, the stored pair deistvie 0 with
        /// init_TC 1 is shown as DelayType 4. VModelToModelDevice_SumInternalTs_Delay writes
        /// DelayType 4 back as that pair. If there are fewer slots than the layout needs, the
        /// inputs and delay are left unset.
        /// </summary>
        public virtual void ModelToVModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            if (Encm3V5Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(_viewModel)&& parameterM.deistvie==0&&parameterM.init_TC==1)
            {
                parameterVM.DelayType = 4;
            }
            if (parameterM.deistvie == 5)
            {
                // Type 5 layout: slot 0 off input, slot 1 on input, slot 2 delay time. All three
                // slots must exist, or nothing is read.
                if (parameterM.Adr_element.Count >= 3)
                {
                    this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                    this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);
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
                // Layout for every other type: slot 0 is the single input and slot 1 the delay
                // time. For example, [0x0007, 500] gives input address 7 with no inversion and
                // DelayTime 500.
                if (parameterM.Adr_element.Count >= 2)
                {
                    this.ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                    parameterVM.DelayTime = parameterM.Adr_element[1];
                }
            }
        }
        /// <summary>
        /// Maps each stored sum-internal TS entry onto the view-model parameter at the same index
        /// in ParametersDI, which must already hold SumInternalDeviceParameterAddressTs objects or
        /// the cast throws. time_deistvie 0 reads the inputs through Logic and 1 through Delay;
        /// other values keep only the base fields.
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // The loop stops at the smaller of num_summ_TC and num_TC. When SumDevice is null, the
            // lifted comparison with a null int is false, so the loop does not run at all.
            for (int index = 0; index < heading_device.SumDevice?.summ_TC.num_summ_TC && index < heading_device.num_TC; index++)
            {
                TSequence_internal_TC parameterM = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[index];
                SumInternalDeviceParameterAddressTs parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[index];
                this.ModelToVModelDevice_SumInternalTs_Base(parameterVM, parameterM);
                if (parameterM.time_deistvie == 0)//NO delay
                {
                    this.ModelToVModelDevice_SumInternalTs_Logic(parameterVM, parameterM);
                }
                else if (parameterM.time_deistvie == 1)//SI delay
                {
                    this.ModelToVModelDevice_SumInternalTs_Delay(parameterVM, parameterM);
                }
            }
        }

        #region SpaBus
        /// <summary>
        /// Builds one SPA-bus request view model from a stored request. The running index passed in
        /// counts across all three request kinds, not within one kind.
        /// </summary>
        public virtual SpaBusRequest ModelToVModelDeviceSpaBusHeap_Request(int index, SpaBusDevice device, TASDU_SPAbus_zapros zapros, SpaBusRequestTypeEnum type)
        {
            SpaBusRequest request = new SpaBusRequest(index,type, device, _viewModel);
            
            request.AnswerParametersCount = zapros.Num_param_in_answer;
            request.Request = zapros.str;

            return request;
        }
        /// <summary>
        /// Rebuilds the request list in the order TS, double TS, TI, and returns without change
        /// when the heading has no SPA-bus block. index runs across all three loops and advances
        /// even when CanAddRequestTs or CanAddRequestTi refuses a request, so each request keeps
        /// its position in the stored sequence. For example, with 2 TS and 1 TI requests, the TI
        /// request gets index 2.
        /// </summary>
        public virtual void ModelToVModelDeviceSpaBus(SpaBusDevice device, Theading_device heading_device)
        {
            if (heading_device.SpaBusDevice == null) return;

            int index = 0;
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TC; i++)
            {
                if(device.CanAddRequestTs())device.RequestList.Add(this.ModelToVModelDeviceSpaBusHeap_Request(index, device, heading_device.SpaBusDevice.TsRequests[i], SpaBusRequestTypeEnum.Ts));
                index++;
            }
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_2TC; i++)
            {
                // Double TS requests are admitted by the same CanAddRequestTs check as single TS
                // requests.
                if (device.CanAddRequestTs()) device.RequestList.Add(this.ModelToVModelDeviceSpaBusHeap_Request(index, device, heading_device.SpaBusDevice.DoubleTsRequests[i], SpaBusRequestTypeEnum.DoubleTs));
                index++;
            }
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TI; i++)
            {
                if (device.CanAddRequestTi()) device.RequestList.Add(this.ModelToVModelDeviceSpaBusHeap_Request(index, device, heading_device.SpaBusDevice.TiRequests[i], SpaBusRequestTypeEnum.Ti));
                index++;
            }
        }
        #endregion
        /// <summary>
        /// Only the checkTime flag of the heading's GOOSE subscriber block is used for this device
        /// class, so that block must be present; any nonzero byte becomes true.
        /// </summary>
        public virtual void ModelToVModelDeviceBmrz(BmrzDevice device, Theading_device heading_device)
        {
            device.RequestTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
        }
        /// <summary>
        /// Applies Ethernet settings to any device with an Ethernet port, then at most one
        /// type-specific mapping chosen by device.Type. Each branch casts to the matching class, so
        /// Type and the runtime class must agree or an InvalidCastException follows. Types not
        /// listed get no specific mapping here.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                // GOOSE devices take the subscriber block first and then its external parameters,
                // as two separate steps.
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }

            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                ModelToVModelDeviceSnmp((SnmpDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                ModelToVModelDeviceSpaBus((SpaBusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
            {
                ModelToVModelDeviceBmrz((BmrzDevice)device, heading_device);
            }
        }
        /// <summary>
        /// Any nonzero stored byte turns on sending element archives in separate frames.
        /// </summary>
        public virtual void ModelToVModelChannelArchiveSettings(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.TransmitElementArchivesInSeparateFrames = Convert.ToBoolean(head_chanel.enable.only_one_archive_TI_in_adaptive_kadr);
        }
        /// <summary>
        /// Runs every channel mapping step in a fixed order. The archive-setting step sits between
        /// the allow and interface steps, and the group algorithm and group frame-type steps come
        /// last.
        /// </summary>
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelArchiveSettings(Channel, head_chanel);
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
        /// <summary>
        /// Copies the subscribed GOOSE control block identity and its addressing. Returns without
        /// change when the heading has no subscriber block. DstAddress itself must be present; a
        /// null MAC inside it gives a null MAC string.
        /// </summary>
        public override void ModelToVModelDeviceGooseSubscriber(GooseDevice device, Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null) return;

            device.Ied = heading_device.GooseSubscriber.Ied;
            device.Ld = heading_device.GooseSubscriber.Ld;
            device.GoCBName = heading_device.GooseSubscriber.Name;
            device.DataSet = heading_device.GooseSubscriber.DataSet;
            device.GoID = heading_device.GooseSubscriber.GoID;
            device.ConfRev = heading_device.GooseSubscriber.ConfRev;

            device.DstAddressAddr.MACstring = heading_device.GooseSubscriber.DstAddress.MAC?.MACstring;
            // Worked example of the packed word: 0x6064 gives VLAN ID 100 from its low 12 bits and
            // priority 3 from bits 13 to 15. Bit 12 is not read.
            device.DstAddressVLAN = (ushort)(heading_device.GooseSubscriber.DstAddress.VLAN & 4095);//получить значение первых 12 бит
            device.DstAddressPriority = (byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 7);//получить значение последний 3 бит приоритета
            device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;

            // Each stored flag byte becomes true when nonzero.
            device.IgnoreVlan = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring = heading_device.GooseSubscriber.SrcAddr.MACstring;

            device.EnableTestMode = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
            device.CheckTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
            device.CheckTest = Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);
        }
        /// <summary>
        /// Selects CtlModel and ControlValueType from the view model's own lists by index. A stored
        /// index with no match leaves the property null. The check flags are mapped by
        /// ModelToVModelIec61850Client_ControlCheck before Test is copied.
        /// </summary>
        public override void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.CtlModel = controlVM.ListCtlModels.Where(x => x.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.ControlValueType = controlVM.ControlValueTypesList.Where(x => x.EnumIndex == controlM.valueType).FirstOrDefault();
            controlVM.ControlValuePadding = controlM.valuePadding;
            controlVM.ControlValueOn = controlM.valueOn;
            controlVM.ControlValueOff = controlM.valueOff;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;
            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);
            controlVM.Test = controlM.Test;
        }
        /// <summary>
        /// Picks the view-model edition whose EnumIndex equals the stored edition converted to a
        /// byte. If none matches, SetEdition receives null.
        /// </summary>
        public virtual void ModelToVModelIec61850CommonStandart()
        {
            this._viewModel.Iec61850Model.Common.SetEdition(_viewModel.Iec61850Model.Common.EditionsList.Where(x => x.EnumIndex == (byte)(int)_model.Iec61850.Standart.Edition).FirstOrDefault());
        }
        /// <summary>
        /// Recreates Common only when reCreate is set, and sets the edition before the names and
        /// mode. GGIO mapping later reads Edition.EnumIndex, so this step has to run first.
        /// </summary>
        public override void ModelToVModelIec61850Common()
        {
            if (reCreate) _viewModel.Iec61850Model.Common = new ViewModel.Iec61850.CommonClass(_viewModel);

            ModelToVModelIec61850CommonStandart();

            _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
            _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;
            // A stored mode not present in ListModes falls back to the first listed mode, or to
            // null when the list is empty.
            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
            if (_viewModel.Iec61850Model.Common.Mode == null)
                _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault();
        }
        /// <summary>
        /// Decodes the stored byte list according to the node's value kind. The checks are separate
        /// ifs, so a node that reports several kinds is written once for each kind.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                // Numbers are read from the first four bytes in the machine's byte order; fewer
                // than four bytes makes BitConverter throw ArgumentException. A null list gives 0.
                nodeVM.IntValue = nodeM.Value == null ? 0 : BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueUInt())
            {
                nodeVM.UIntValue = nodeM.Value == null ? 0 : BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueFloat())
            {
                nodeVM.FloatValue = nodeM.Value == null ? 0 : BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
            }
            // VISIBLE_STRING bytes are decoded as ASCII and UNICODE_STRING bytes as UTF-8. A null
            // list gives an empty string, and other string types leave StringValue unchanged.
            if (nodeVM.IsValueString())
            {
                if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                {
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.ASCII.GetString(nodeM.Value.ToArray());
                }
                if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                {
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.UTF8.GetString(nodeM.Value.ToArray());
                }
            }
        }
        /// <summary>
        /// Attributes named orCat, orIdent or ctlNum are skipped here;
        /// ModelToVModelIec61850Client_Control copies those three values from the control settings
        /// instead. All other attributes get their base fields and then their mapping.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum") return;
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }
        /// <summary>
        /// ValueIndex is resolved through ModelToVModelIec61850ModelCDC_Node_GetControl with
        /// selector 0 for the on reference, and Value2Index with selector 1 for the off reference.
        /// Each device reference is the found parameter's ParentDevice, or null when nothing is
        /// found.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SinglePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);

            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }
        /// <summary>
        /// Same on/off resolution as the single-point control, applied to a double-point control.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);

            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }
        /// <summary>
        /// Copies the interlocking and switching node names before resolving the on/off references,
        /// the same way as for the GGIO double-point control.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;

            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);

            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }
        /// <summary>
        /// Walks the model children of a data object and applies each enabled one to its view-model
        /// counterpart. Children are paired by occurrence among equal names: with model children
        /// [A, B, A], the second A is applied to the second view-model child named A.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);
            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                // Bit i sits in word i / 32. C# uses only the low five bits of a shift count, so
                // child 35 is read as bit 3 of word 1.
                if (Convert.ToBoolean((nodeM.ParametersList[i / 32] >> i) & 1))
                {
                    int index = nodeM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList().IndexOf(nodeM.Nodes[i]);
                    List<ModelNode> listNodesVM = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList();

                    // With no view-model child at that occurrence, nodeIndexVM stays null and the
                    // construct-object fallback below is tried.
                    ModelNode nodeIndexVM = index < listNodesVM.Count ? listNodesVM[index] : null;
                    if (nodeIndexVM != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeIndexVM);
                    }
                    else
                    {
                        //подключаемся к существующему по имени
                        if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.ConstructObject)
                        {
                            // For a construct object, the view-model child is looked up by name
                            // followed by index. A model child with Name "Ind" and Index 3 is
                            // matched to the view-model child named "Ind3".
                            nodeIndexVM = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                            if (nodeIndexVM != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeIndexVM);
                            }
                            else
                            {
                                //создаем сам и подключаем
                                if (nodeVM.Type == TypeNode.LogicalNode)
                                {
                                    // If the child is still missing and the parent is a logical
                                    // node, AddDO creates the data object and the same
                                    // name-plus-index lookup runs again. If that still finds
                                    // nothing, the child is skipped and nothing is enabled.
                                    LogicalNode ln = (LogicalNode)nodeVM;
                                    ln.AddDO(nodeM.Nodes[i].Name);
                                    nodeIndexVM = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                                    if (nodeIndexVM != null)
                                    {
                                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeIndexVM);
                                    }
                                }
                            }
                        }
                    }
                    // Only a child that was actually matched or created is marked enabled.
                    if(nodeIndexVM!=null) nodeIndexVM.Enable = true;
                }
                else
                {
                    // A cleared bit disables the view-model child at the same position i, provided
                    // the view model has that many children.
                    if (i < nodeVM.Nodes.Count)
                    {
                        nodeVM.Nodes[i].Enable = false;
                    }
                }
            }
        }
        //Смапировать параметры подэлементов для конкретного узла LN GGIO
        public override void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            if (_viewModel.Iec61850Model.Common.Edition.EnumIndex == 0)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
            }
            else
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Wrn", lnM.WrnParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnOut", lnM.AnOutParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("CntRs", lnM.CntRsParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
            }
        }
        //Смапировать параметры дочерних узлов
        public virtual void ModelToVModelIec61850Model_LogicalNodeParameters(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM, bool isCommon)
        {
            List<TIec61850ModelCDC_Node> nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x => x.Index == 0).ToList();
            List<Iec61850DataObject> nodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == isCommon && n.Index == 0).ToList();
            List<uint> parametersList = isCommon ? lnM.Common.ParametersList : lnM.ParametersList;

            for (int i = 0; i < nodesVM.Count; i++)
            {
                // Same bit layout as in the data-object mapping: word i / 32, with the shift count
                // reduced to i modulo 32.
                if (Convert.ToBoolean((parametersList[i / 32] >> i) & 1))
                {
                    nodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(nodesM[i], nodesVM[i]);
                }
            }
        }
        /// <summary>
        /// Returns at once for a null view-model node. LPHD nodes skip the common children. GGIO
        /// nodes also map their extra parameter groups, so for them lnM must be a
        /// TIec61850ModelLN_GGIO_Settings.
        /// </summary>
        public override void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            if (lnVM == null) return;
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != LogicalNodeType.LPHD) ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true);
            ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);
            //если GGIO, то подключить дополнительные параметры
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
        }
        /// <summary>
        /// Writes the modem and command settings. The selected reset command and NO CARRIER answer
        /// are stored as IndexOf + 1: a null or unlisted selection becomes 0, and Commands[2]
        /// becomes 3. Convert.ToByte throws OverflowException when the position is above 254. List
        /// counts are stored as ushort.
        /// </summary>
        public override void VModelToModelGprsCommon(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.repeat_answer = gprs.modem.RepeatAnswer;
            mgprs.reset_command = Convert.ToByte(gprs.commands.Commands.IndexOf(gprs.modem.ResetCommand) + 1);
            mgprs.TCP_Retransmission_time = gprs.modem.TcpRetransmissionTimeout;
            mgprs.BaudRateGSM = gprs.modem.BaudRateGsm;
            mgprs.TIMEOUT_TCP_MODBUS = gprs.modem.TimeoutTcpModbus;
            mgprs.numb_of_answer = (ushort)gprs.commands.Answers.Count;
            mgprs.numb_of_command = (ushort)gprs.commands.Commands.Count;
            mgprs.numb_of_message = (ushort)gprs.commands.Messages.Count;
            mgprs.shift_from_UTC = gprs.common.ShiftFromUTC;
            mgprs.RING_timeout = gprs.modem.RingTimeout;
            mgprs.NO_CARRIER_answer = Convert.ToByte(gprs.commands.Answers.IndexOf(gprs.modem.NoCarrierAnswer) + 1);
        }
        /// <summary>
        /// Stores the separate-frames flag as 1 or 0 through Convert.ToByte, matching the nonzero
        /// test on reading.
        /// </summary>
        public virtual void VModelToModelChannelArchiveSettings(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.only_one_archive_TI_in_adaptive_kadr = Convert.ToByte(Channel.TransmitElementArchivesInSeparateFrames);
        }
        /// <summary>
        /// Writes the channel steps in the same order as ModelToVModelChannelMain, with the archive
        /// step in the same place.
        /// </summary>
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelArchiveSettings(head_chanel, Channel);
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
        /// <summary>
        /// Replaces the subscriber block unconditionally, so nothing from an earlier block
        /// survives. DstAddress, both MAC objects and all flags are then rebuilt from the view
        /// model.
        /// </summary>
        public override void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice device)
        {
            heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.Ied = device.Ied;
            heading_device.GooseSubscriber.Ld = device.Ld;
            heading_device.GooseSubscriber.Name = device.GoCBName;
            heading_device.GooseSubscriber.DataSet = device.DataSet;
            heading_device.GooseSubscriber.GoID = device.GoID;
            heading_device.GooseSubscriber.ConfRev = device.ConfRev;

            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            heading_device.GooseSubscriber.DstAddress.MAC = new MAC_adr();
            heading_device.GooseSubscriber.DstAddress.MAC.MACstring = device.DstAddressAddr.MACstring;
            // The priority is shifted into bits 13 to 15 and added to the VLAN ID. VLAN 100 with
            // priority 3 gives 100 + 24576 = 24676 (0x6064), which
            // ModelToVModelDeviceGooseSubscriber splits back.
            heading_device.GooseSubscriber.DstAddress.VLAN = device.DstAddressVLAN;
            heading_device.GooseSubscriber.DstAddress.VLAN += (ushort)(device.DstAddressPriority << 13);
            heading_device.GooseSubscriber.DstAddress.APPID = device.DstAddressAPPID;

            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(device.UseSrcAddr);
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = device.SrcAddr.MACstring;

            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.CheckTest);
        }

        #region Sum_in
        /// <summary>
        /// Starts every stored entry from a clean state: init_TC goes back to 0 and Adr_element
        /// becomes a new empty list, which the Logic or Delay step then fills in slot order.
        /// time_deistvie is set here from Type, and that value later picks the step.
        /// </summary>
        public virtual void VModelToModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new List<ushort>();
        }
        /// <summary>
        /// Encodes one input as the parameter's AddressesRtu[0], or 0xFFFF when the entry has no
        /// parameter. 0x8000 is added when the input is inverted, so address 5 inverted is stored
        /// as 0x8005, the form ModelToVModelDevice_SumInternalTs_InputParameter decodes.
        /// </summary>
        public virtual void VModelToModelDevice_SumInternalTs_InputParameterValue(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, int index)
        {
            ushort address_element = parameterVM.ListInputParameters[index].InputParameter == null ? ushort.MaxValue : parameterVM.ListInputParameters[index].InputParameter.AddressesRtu[0];
            if (parameterVM.ListInputParameters[index].IsInverse)
            { 
                address_element += 0x8000;
            }
            parameterM.Adr_element.Add(address_element);
        }
        /// <summary>
        /// An empty slot is stored as 0xFFFF, which the reading side skips without adding an input.
        /// </summary>
        public virtual void VModelToModelDevice_SumInternalTs_InputParameterValueDefault(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.Adr_element.Add(ushort.MaxValue);
        }
        /// <summary>
        /// Writes exactly count slots and pads missing inputs with empty ones. With count 2 and one
        /// input, the result is [address, 0xFFFF].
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
        /// Stores the logic code and writes the input slots in the layout that
        /// ModelToVModelDevice_SumInternalTs_Logic expects for that code.
        /// </summary>
        public virtual void VModelToModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
            if (parameterM.deistvie == 4)
            {
                // For type 4, slot 0 receives this parameter's position, as a byte, among all
                // type-4 sum-internal parameters of ListDevices. Two input slots follow, and
                // num_internal_TC counts all three slots.
                List<ParameterAddress> lreserve = new List<ParameterAddress>();
                foreach (var device in _viewModel.Devices.ListDevices)
                {
                    lreserve.AddRange(device.Parameters.Where(p => p is SumInternalDeviceParameterAddressTs && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
                }
                parameterM.num_internal_TC = 3;
                parameterM.Adr_element.Add((byte)lreserve.IndexOf(parameterVM));
                VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC -1);
            }
            else if (parameterM.deistvie == 5)
            {
                // Type 5 reads no polled TS. It rebuilds ListInputParameters from DoubleTsOff and
                // DoubleTsOn, replacing whatever the list held in the view model. It then writes
                // those two slots in off, on order.
                parameterM.get_TC_from_TC_oprosa = 0;
                parameterM.num_internal_TC = 2;
                parameterVM.ListInputParameters.Clear();
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOff });
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter() { InputParameter = parameterVM.DoubleTsOn });
                VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC);
            }
            else
            {
                // For other types, get_TC_from_TC_oprosa is 1 only when the first input is a
                // TsOprosa parameter, and 0 for an empty list or any other type.
                parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
                parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xff);
                // One slot is written per input, up to max_support_device for the current settings
                // version.
                for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
                {
                    if (i >= parameterVM.ListInputParameters.Count) break;
                    VModelToModelDevice_SumInternalTs_InputParameterValue(parameterVM, parameterM, i);
                }
            }
        }
        /// <summary>
        /// Chooses the stored action code for a delayed parameter, then writes the inputs followed
        /// by the delay time. A logic parameter with DelayType 4 is stored as deistvie 0 with
        /// init_TC 1, the pair that ModelToVModelDevice_SumInternalTs_Delay reads back. A double DI
        /// stores its LogicalType, and everything else stores DelayType.
        /// </summary>
        public virtual void VModelToModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            if(parameterVM.IsLogic)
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
            else if(parameterVM.IsDoubleDi)
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
            }
            else
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
            }

            parameterM.get_TC_from_TC_oprosa = 0;
            // Type 5 uses three slots: off input, on input, and then the delay. As in the logic
            // step, the input list is rebuilt from DoubleTsOff and DoubleTsOn. Every other type
            // uses two slots, one input and the delay, for example [0x0007, 500].
            if (parameterM.deistvie == 5)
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
            // num_internal_TC - 1 input slots are written first, so the delay time is always the
            // last slot.
            VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC-1);
            parameterM.Adr_element.Add(parameterVM.DelayTime);
        }
        /// <summary>
        /// The base step must run first: it resets Adr_element and sets time_deistvie.
        /// time_deistvie 0 then selects the Logic step and 1 the Delay step; other values keep only
        /// the base fields.
        /// </summary>
        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            VModelToModelDevice_SumInternalTs_Base(parameterVM, parameterM);
            if (parameterM.time_deistvie == 0)//NO
            {
                VModelToModelDevice_SumInternalTs_Logic(parameterVM, parameterM);
            }
            else if (parameterM.time_deistvie == 1)//SI
            {
                VModelToModelDevice_SumInternalTs_Delay(parameterVM, parameterM);
            }
        }
        #endregion

        #region SpaBus
        /// <summary>
        /// Copies one request's answer-parameter count and request text into a new stored request.
        /// </summary>
        public virtual TASDU_SPAbus_zapros VModelToModelDeviceSpaBusHeap_Request(SpaBusRequest request)
        {
            TASDU_SPAbus_zapros zapros = new TASDU_SPAbus_zapros();
            zapros.Num_param_in_answer = request.AnswerParametersCount;
            zapros.str = request.Request;
            return zapros;
        }
        /// <summary>
        /// Replaces the stored SPA-bus block and writes TS, double TS and TI requests, in that
        /// order. index is shared by the three loops, so the limit of 64 applies to the total. With
        /// 50 TS and 20 double TS requests, all 50 TS requests and the first 14 double TS requests
        /// are kept, and no TI request is.
        /// </summary>
        public virtual void VModelToModelDeviceSpaBus(Theading_device heading_device, SpaBusDevice device)
        {
            heading_device.SpaBusDevice = new TASDU_SPAbus();

            ushort index = 0;
            var Tsrequests = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).ToList();
            // Each stored count is set again after its loop to the number actually written.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)Tsrequests.Count();
            heading_device.SpaBusDevice.TsRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in Tsrequests)
            {
                if (index < 64)//поддержать только 64 первых
                {
                    heading_device.SpaBusDevice.TsRequests.Add(VModelToModelDeviceSpaBusHeap_Request( request));
                }
                index++;
            }
            // The stored count is cast to byte, which is enough because the written list never
            // holds more than 64 entries.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)heading_device.SpaBusDevice.TsRequests.Count;

            var TsDoublerequests = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).ToList();
            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)TsDoublerequests.Count();
            heading_device.SpaBusDevice.DoubleTsRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in TsDoublerequests)
            {
                if (index < 64)//поддержать только 64 первых
                {
                    heading_device.SpaBusDevice.DoubleTsRequests.Add(VModelToModelDeviceSpaBusHeap_Request( request));
                }
                index++;
            }
            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)heading_device.SpaBusDevice.DoubleTsRequests.Count;

            var Tirequests = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).ToList();
            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)Tirequests.Count();
            heading_device.SpaBusDevice.TiRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in Tirequests)
            {
                if (index < 64)//поддержать только 64 первых
                {
                    heading_device.SpaBusDevice.TiRequests.Add(VModelToModelDeviceSpaBusHeap_Request(request));
                }
                index++;
            }
            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)heading_device.SpaBusDevice.TiRequests.Count;
        }
        #endregion
        /// <summary>
        /// Replaces the subscriber block with a new one that carries only the checkTime flag,
        /// matching ModelToVModelDeviceBmrz.
        /// </summary>
        public virtual void VModelToModelDeviceBmrz(Theading_device heading_device, BmrzDevice device)
        {
            heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.RequestTime);
        }
        /// <summary>
        /// Chooses the type-specific writer by device.Type, with the same rule as on reading that
        /// the runtime class must match the cast. Sum-internal and LogicDO devices have writers
        /// here too.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }

            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                VModelToModelDeviceSpaBus(heading_device, (SpaBusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
            {
                VModelToModelDeviceBmrz(heading_device, (BmrzDevice)device);
            }


            // The parameter list is written after the type-specific step for every device type
            // except IEC 101.
            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
        /// <summary>
        /// A null CtlModel is stored as 0. ControlValueType must be set, because its EnumIndex is
        /// read directly. Check is rebuilt from the synchrocheck and interlock flags.
        /// </summary>
        public override void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlM.CtlModel = (byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.valueType = controlVM.ControlValueType.EnumIndex;
            controlM.valuePadding = controlVM.ControlValuePadding;
            controlM.valueOn = controlVM.ControlValueOn;
            controlM.valueOff = controlVM.ControlValueOff;
            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }
        /// <summary>
        /// Replaces the standard block and stores the selected edition's EnumIndex as the edition
        /// value. Edition must be set.
        /// </summary>
        public virtual void VModelToModelIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_viewModel.Iec61850Model.Common.Edition.EnumIndex;
        }
        /// <summary>
        /// Rebuilds the whole IEC 61850 block from the view model. The standard block is written
        /// first, then common, MMS, model, data sets, reports and GOOSE publishers.
        /// </summary>
        public override void VModelToModelIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            VModelToModelIec61850Standart();
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }
        /// <summary>
        /// Encodes the value by kind: numbers as four bytes in the machine's byte order, and array
        /// kinds as four zero bytes. The checks are separate ifs, so the last matching kind decides
        /// the stored bytes.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.IntValue).ToList();
            }
            if (nodeVM.IsValueUInt())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.UIntValue).ToList();
            }
            if (nodeVM.IsValueFloat())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList();
            }
            if (nodeVM.IsValueArray())
            {
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 };
            }
            if (nodeVM.IsValueString())
            {
                if (!String.IsNullOrEmpty(nodeVM.StringValue))
                {
                    if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                    {
                        nodeM.Value = Encoding.ASCII.GetBytes(nodeVM.StringValue).ToList();
                    }
                    if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                    {
                        nodeM.Value = Encoding.UTF8.GetBytes(nodeVM.StringValue).ToList();
                    }
                    // The encoded string is cut at its first zero byte, so text with an embedded
                    // NUL character keeps only the part before it.
                    nodeM.Value = nodeM.Value.TakeWhile(x => x != 0).ToList();
                }
                // An empty or null string keeps any earlier Value and only turns a null Value into
                // an empty list.
                if (nodeM.Value == null) nodeM.Value = new List<byte>();
            }
        }
        /// <summary>
        /// The same three control attributes are skipped as when reading, so their stored nodes are
        /// left as they were.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum") return;
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }
        /// <summary>
        /// Rebuilds the enable mask as a new list through AddRangeMask. For each enabled view-model
        /// child it adds 1 &lt;&lt; i to word i / 32 and writes the child into the model child
        /// matched by occurrence among equal names, the same pairing the reading side uses.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            nodeM.ParametersList = new List<uint>();
            nodeM.ParametersList.AddRangeMask(nodeM.ParametersCount, 0);
            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {
                    nodeM.ParametersList[i / 32] += (uint)(1 << i);
                    // The data-object-specific step runs once for each enabled child, not once per
                    // object.
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

                    int index = nodeVM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList().IndexOf(nodeVM.Nodes[i]);
                    List<TIec61850ModelCDC_Node> listNodesTM = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList();
                    TIec61850ModelCDC_Node nodeIndexTM = index < listNodesTM.Count ? listNodesTM[index] : null;
                    if (nodeIndexTM != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(nodeIndexTM, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        // The fallback matches a model child whose Name followed by its Index
                        // equals the view-model name. It applies only when the parent model node
                        // is a construct object.
                        if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.ConstructObject)
                        {
                            nodeIndexTM = nodeM.Nodes.Where(n => $"{n.Name}{n.Index}" == nodeVM.Nodes[i].Name).FirstOrDefault();
                            if (nodeIndexTM != null)
                            {
                                VModelToModelIec61850ModelCDC_Node(nodeIndexTM, nodeVM.Nodes[i]);
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Writes the common or main enable mask of a logical node and the enabled children paired
        /// by position, mirroring ModelToVModelIec61850Model_LogicalNodeParameters. Each enabled
        /// position needs a model node at the same index in nodesM.
        /// </summary>
        public virtual void VModelToModelIec61850Model_LogicalNodeParameters(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM, bool isCommon)
        {
            List<TIec61850ModelCDC_Node> nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x => x.Index == 0).ToList();
            List<Iec61850DataObject> nodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == isCommon && n.Index == 0).ToList();

            if (isCommon)
            {
                lnM.Common.ParametersList = new List<uint>();
                lnM.Common.ParametersList.AddRangeMask(lnM.Common.ParametersCount, 0);
            }
            else
            {
                lnM.ParametersList = new List<uint>();
                lnM.ParametersList.AddRangeMask(lnM.ParametersCount, 0);
            }

            for (int i = 0; i < nodesVM.Count; i++)
            {
                if (nodesVM[i].Enable)
                {
                    if (isCommon)
                    {
                        // Each enabled position adds its bit once to the freshly created mask
                        // list.
                        lnM.Common.ParametersList[i / 32] += (uint)(1 << i);
                    }
                    else
                    {
                        lnM.ParametersList[i / 32] += (uint)(1 << i);
                    }

                    VModelToModelIec61850ModelCDC_Node(nodesM[i], nodesVM[i]);
                }
            }
        }
        /// <summary>
        /// Stores each reference as its AddressesRtu[0], or 0 when there is no reference.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SinglePointControl nodeVM)
        {
            nodeM.ValueIndex = (ushort)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (ushort)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.ValueIndex = (ushort)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (ushort)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }
        /// <summary>
        /// Stores the paths of the interlocking and switching nodes (null when unset), then the
        /// on/off references the same way as for GGIO controls.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = (ushort)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (ushort)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }
        /// <summary>
        /// Rebuilds each GGIO group from its currently stored parameters, the model children with
        /// that Name and the view-model data objects with that BaseName. The order depends on the
        /// edition, the same way as when reading.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            if (_viewModel.Iec61850Model.Common.Edition.EnumIndex == 0)
            {
                lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnInParameters, lnM.Nodes.Where(n => n.Name == "AnIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList());
                lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.SPCSOParameters, lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList());
                lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.DPCSOParameters, lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList());
                lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.ISCSOParameters, lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList());
                lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IntInParameters, lnM.Nodes.Where(n => n.Name == "IntIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList());
                lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AlmParameters, lnM.Nodes.Where(n => n.Name == "Alm").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList());
                lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IndParameters, lnM.Nodes.Where(n => n.Name == "Ind").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList());
            }
            else
            {
                lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IntInParameters, lnM.Nodes.Where(n => n.Name == "IntIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList());
                lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AlmParameters, lnM.Nodes.Where(n => n.Name == "Alm").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList());
                lnM.WrnParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.WrnParameters, lnM.Nodes.Where(n => n.Name == "Wrn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Wrn").ToList());
                lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IndParameters, lnM.Nodes.Where(n => n.Name == "Ind").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList());
                lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnInParameters, lnM.Nodes.Where(n => n.Name == "AnIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList());
                lnM.AnOutParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnOutParameters, lnM.Nodes.Where(n => n.Name == "AnOut").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnOut").ToList());
                lnM.CntRsParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.CntRsParameters, lnM.Nodes.Where(n => n.Name == "CntRs").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "CntRs").ToList());
                lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.SPCSOParameters, lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList());
                lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.DPCSOParameters, lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList());
                lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.ISCSOParameters, lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList());
            }
        }
        /// <summary>
        /// Mirrors ModelToVModelIec61850ModelLogicalNode in the same order, but has no null check
        /// on lnVM.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != LogicalNodeType.LPHD) VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true);
            VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);
            //если GGIO, то подключить дополнительные параметры
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
        }
    }
}
