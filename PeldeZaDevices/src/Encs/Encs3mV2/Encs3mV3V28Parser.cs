/*
 * Converts the settings of polled devices in both directions, between stored Theading_device
 * records and the view-model device objects built on the _viewModel inherited from the base
 * parser. The two Specific methods dispatch on device.Type to one converter per protocol, and each
 * protocol has a small helper that turns one request or address pool into one record or back.
 * Loading appends requests with a running index, while saving replaces the model sub-objects with
 * new ones and caps how many entries are written. For summed discrete signals, both directions
 * share one encoding of Adr_element: bit 15 marks inversion, 0xffff marks an empty slot, and which
 * slots hold what depends on deistvie. For IEC 101, loading picks the newer pool layout from two
 * marker bytes in password, and saving picks it from the device's Mode.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Extends Encs3mV3V27Parser by overriding the two Specific dispatchers and the IEC 101 and
    /// summed-signal converters, and by adding virtual converters for SpaBus, Bmrz, ModbusNew and
    /// the IEC 101 pool layout that subclasses can override one by one.
    /// </summary>
    public class Encs3mV3V28Parser : Encs3mV3V27Parser
    {
        /// <summary>
        /// Iec103, summed-internal and SpaBus devices always start their discrete-signal addresses
        /// at 0, and every other device takes TC_start_adr from the header. For example, a Modbus
        /// header with TC_start_adr 40 gives StartAdrTs 40, while an Iec103 header with the same
        /// value gives 0.
        /// </summary>
        public override void ModelToVModelDeviceStartAdrTs(Device device, Theading_device heading_device)
        {
            if (device is Iec103Device || device is SumInternalDevice || device is SpaBusDevice)
            {
                device.StartAdrTs = 0;
            }
            else
            {
                device.StartAdrTs = heading_device.TC_start_adr;
            }
        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства SpaBus в ВидМодели SpaBus
        /// в куче
        /// </summary>
        public virtual SpaBusRequest ModelToVModelDeviceSpaBusHeap_Request(int index, SpaBusDevice device, TASDU_SPAbus_zapros zapros,
            SpaBusRequestTypeEnum type)
        {

            // The new request takes its position in the device's list from index, and
            // AnswerParametersCount and Request are copied unchanged from the stored query.
            var request = new SpaBusRequest(index, type, device, _viewModel);
            request.AnswerParametersCount = zapros.Num_param_in_answer;
            request.Request = zapros.str;
            return request;

        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства SpaBus в ВидМодели SpaBus
        /// </summary>
        public virtual void ModelToVModelDeviceSpaBus(SpaBusDevice device, Theading_device heading_device)
        {

            // A header without a SpaBus block leaves RequestList untouched.
            if (heading_device.SpaBusDevice == null) { return; }
            //Суммарное количество запросов
            int n = 0;

            //TC-запросов
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TC; i++)
            {
                if (device.CanAddRequestTs())
                {
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(n, device,
                            heading_device.SpaBusDevice.TsRequests[i], SpaBusRequestTypeEnum.Ts));
                }
                n++;
            }

            //2TC-запросов
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_2TC; i++)
            {
                // Double-TS requests are gated by the same Ts capacity check as plain TS requests.
                if (device.CanAddRequestTs())
                {
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(n, device,
                            heading_device.SpaBusDevice.DoubleTsRequests[i], SpaBusRequestTypeEnum.DoubleTs));
                }
                n++;
            }

            //TI-запросов
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TI; i++)
            {
                if (device.CanAddRequestTi())
                {
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(n, device,
                            heading_device.SpaBusDevice.TiRequests[i], SpaBusRequestTypeEnum.Ti));
                }
                n++;
            }
        }

        /// <summary>
        /// Конвертор для перевода модели Bmrz (merge 3m-v3-8 & v3-11)
        /// </summary>
        public virtual void ModelToVModelDeviceBmrz(BmrzDevice device, Theading_device heading_device)
        {
            // Any nonzero checkTime byte loads as true.
            device.RequestTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства ModbusNew в ВидМодели ModbusNew
        /// в куче
        /// </summary>
        public virtual ModbusNewRequest ModelToVModelDevice_ModbusNewHeap_Request(int index, ModbusNewDevice device, Tmodbus_composit zapros, ModbusNewRequestTypeEnum type)
        {

            // The type passed in decides which group of fields is copied, so Ts and Ti requests
            // read different fields of the same Tmodbus_composit.
            var request = new ModbusNewRequest(index, type, device, _viewModel);
            request.ParametersCount = zapros.num_TCTI_in_zapros;
            request.StartAddress = zapros.starting_address;

            if (type == ModbusNewRequestTypeEnum.Ts)
            {
                request.SendCommandTs = zapros.funcTC_1234;
            }
            else
            {
                request.SendCommandTi = zapros.funcTI_3_4;
                request.DoubleRegisterTi = zapros.two_register_on_TI;
                // Packs the two order flags into RegisterOrderTi, with the register order in bit 1
                // and the byte order in bit 0, the same layout
                // VModelToModelDeviceModbusNew_Request unpacks. Starting from 0, register order 1
                // and byte order 0 give 2.
                request.RegisterOrderTi += (byte)(zapros.sequence_of_register << 1);
                request.RegisterOrderTi += zapros.sequence_of_byte_in_reg;
            }

            return request;

        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства ModbusNew в ВидМодели ModbusNew
        /// </summary>
        public virtual void ModelToVModelDeviceModbusNew(ModbusNewDevice device, Theading_device heading_device)
        {
            // ProtocolType is set before the null check, so it loads even when the header has no
            // request block.
            device.ProtocolType = heading_device.port.enableTestMode;
            if (heading_device.ModbusNewDevice == null) { return; }
            //Суммарное количество запросов
            int n = 0;
            //запросов
            for (int i = 0; i < heading_device.ModbusNewDevice.modbComp_zapros.Count; i++)
            {
                // select_TC0_or_TI1_zapros chooses the request kind: 0 gives a Ts request and 1
                // gives a Ti request. Any other value adds nothing, but n still advances, so the
                // indexes of later requests stay tied to their stored positions.
                if (heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 0
                    && device.CanAddRequestTs())
                {
                    device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(n, device,
                            heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ts));
                }

                if (heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 1
                    && device.CanAddRequestTi())
                {
                    device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(n, device,
                            heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ti));
                }

                n++;
            }
        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства Iec101New в ВидМодели Iec101New
        /// в куче
        /// </summary>
        public virtual Iec101Request ModelToVModelDevice_Iec101Heap_Request(int index, Iec101Device device, T101_address_pool poll, Iec101RequestTypeEnum type)
        {
            // Only the count and the first address of the pool are copied into the new request.
            var Pool = new Iec101Request(index, type, device, _viewModel);
            Pool.ParametersCount = poll.num_TCTI;
            Pool.StartAddress = poll.starting_address;
            return Pool;
        }
        /// <summary>
        /// Конвертор для перевода из Модели устройства Iec101New в ВидМодели Iec101New
        /// </summary>
        public virtual void ModelToVModelDevice_Iec101New(Iec101Device device, Theading_device heading_device)
        {
            // Called only when the header carries the new-layout marker bytes. A missing pool
            // block leaves the device as it was.
            if (heading_device.Iec101NewDevice == null) { return; }

            // Passes mode 1, the same value VModelToModelDeviceSpecific checks on Mode when
            // choosing the new layout at save time.
            device.SetModeWithoutUpdate(1);

            //Суммарное количество запросов
            int n = 0;

            for (int i = 0; i < heading_device.Iec101NewDevice.DI.address_pools.Count; i++)
            {
                device.CanAddRequestTs();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(n, device,
                        heading_device.Iec101NewDevice.DI.address_pools[i], Iec101RequestTypeEnum.Ts));
                n++;
            }

            for (int i = 0; i < heading_device.Iec101NewDevice.AI.address_pools.Count; i++)
            {
                device.CanAddRequestTi();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(n, device,
                        heading_device.Iec101NewDevice.AI.address_pools[i], Iec101RequestTypeEnum.Ti));
                n++;
            }

            for (int i = 0; i < heading_device.Iec101NewDevice.DIstate.address_pools.Count; i++)
            {
                device.CanAddRequestTsState();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(n, device,
                        heading_device.Iec101NewDevice.DIstate.address_pools[i], Iec101RequestTypeEnum.TsState));
                n++;
            }
        }

        /// <summary>
        /// Конвертор для перевода из Модели устройства Iec101 в ВидМодели Iec101
        /// </summary>
        public override void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            // Any nonzero enable100_gr1 byte enables the group.
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The group number is stored counting from zero and shown counting from one, so a
            // stored 0 loads as 1. VModelToModelDevice_Iec101 subtracts the 1 again.
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
            device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0; // checkTest / параметр_0 / ПОИ общ Сброс
        }

        public virtual void ModelToVModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // The same deistvie byte goes into both LogicalType and DelayType. The Type taken from
            // time_deistvie then decides which of the two the rest of the conversion uses.
            parameterVM.Type = parameterM.time_deistvie;
            parameterVM.LogicalType = parameterM.deistvie;
            parameterVM.DelayType = parameterM.deistvie;
            parameterVM.InversionParameters = Convert.ToBoolean(parameterM.invert_input_TC);
            parameterVM.InversionResult = Convert.ToBoolean(parameterM.invert_output_TC);
            parameterVM.SourceParameters = parameterM.get_TC_from_TC_oprosa;
        }
        /// <summary>
        /// Turns one stored input address into a reference to a live parameter and appends it to
        /// ListInputParameters. An address that matches nothing adds no entry, which shifts the
        /// positions of any inputs resolved after it.
        /// </summary>
        public virtual void ModelToVModelDevice_SumInternalTs_InputParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, ushort adr)
        {
            bool isFind = false;
            // 0xffff marks an empty slot, written by the default padding on the save side.
            if (adr == 0xffff)
            {
                return;
            }
            else
            {
                // The low 15 bits are the RTU address, and bit 15 is the inversion flag set when
                // saving. For example, 0x8005 gives address 5, inverted.
                int adrRemote = adr & 0x7FFF;
                bool isInverse = Convert.ToBoolean(adr >> 15);
                // Searches main and reserve devices together and considers only parameters in use
                // whose type matches SourceParametersType. The first match on AddressesRtu[0] ends
                // the whole search.
                List<Device> listDevices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                foreach (Device device in listDevices)
                {
                    foreach (var inputParameter in device.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
                    {
                        if (inputParameter.AddressesRtu[0] == adrRemote)
                        {
                            parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                            {
                                InputParameter = inputParameter,
                                IsInverse = isInverse
                            });
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        return;
                    }
                }
            }
        }
        public virtual void ModelToVModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // Logical type 4 keeps its own ordinal in Adr_element[0], as written by
            // VModelToModelDevice_SumInternalTs_Logic, so only slots 1 and 2 hold input addresses.
            if (parameterM.deistvie == 4)
            {
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[1]);
                ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[2]);
            }
            else if (parameterM.deistvie == 5)
            {
                // For a double signal, slot 0 holds the off input and slot 1 the on input. Because
                // unresolved addresses add no entry, a missing off input makes the on input land
                // in DoubleTsOff.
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
            }
            else
            {
                // Every other logical type treats each element of Adr_element as an input address.
                foreach (ushort adr in parameterM.Adr_element)
                {
                    ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, adr);
                }
            }
        }
        public virtual void ModelToVModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // When the settings version supports a release-delay input, the stored pair deistvie 0
            // with init_TC 1 loads as DelayType 4, the reverse of the mapping in
            // VModelToModelDevice_SumInternalTs_Delay.
            if (Encs3mV2Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(_viewModel))
            {
                if (parameterM.deistvie == 0 && parameterM.init_TC == 1)
                {
                    parameterVM.DelayType = 4;
                }
            }

            if (parameterM.deistvie == 5)
            {
                // A double-signal delay takes three slots: off input, on input, delay time. When
                // fewer than three are stored, neither the inputs nor the delay are loaded.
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
                // Any other delay takes two slots, one input address followed by the delay time.
                if (parameterM.Adr_element.Count >= 2)
                {
                    ModelToVModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.Adr_element[0]);
                    parameterVM.DelayTime = parameterM.Adr_element[1];
                }
            }
        }
        /// <summary>
        /// Конвертор для перевода из Модели устройства SumInternal в ВидМодели SumInternal
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // If SumDevice is null, the lifted comparison against a null int? is false, so the
            // loop does not run. The loop also stops at num_TC, so it never indexes past the
            // discrete parameters the device holds.
            for (int i = 0; i < heading_device.SumDevice?.summ_TC.num_summ_TC; i++)
            {
                if (i >= heading_device.num_TC)
                {
                    break;
                }

                TSequence_internal_TC parameterM = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[i];
                // The i-th stored setting is written onto the i-th discrete parameter, so the
                // order of the two lists must match.
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[i];

                ModelToVModelDevice_SumInternalTs_Base(parameterVM, parameterM);

                // time_deistvie 0 means a logic combination and 1 means a delay. Any other value
                // loads only the base fields.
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
        /// Конвертор для перевода из Модели устройства в ВидМодели
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // Ethernet settings are loaded for any device that uses an Ethernet port, before and
            // independent of the dispatch on device type.
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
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
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                // The newer pool layout loads only when password[0] and password[1] hold the
                // marker pair written by VModelToModelDevice_Iec101New.
                // VModelToModelDevice_Iec101Old writes zeros there, and those headers skip the
                // pool load.
                if (device.Type == TypePollingDeviceEnum.Iec101 && heading_device.password[0] == 0x74 && heading_device.password[1] == 0xB2)
                {
                    //Если новый протокол
                    ModelToVModelDevice_Iec101New((Iec101Device)device, heading_device);
                }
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
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                ModelToVModelDeviceMercury20X((Mercury20XDevice)device, heading_device);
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
        /// Конвертор для перевода из ВидМодели устройства SpaBus в Модели SpaBus
        /// в куче
        /// </summary>
        public virtual TASDU_SPAbus_zapros VModelToModelDeviceSpaBusHeap_Request(SpaBusRequest request)
        {
            var zapros = new TASDU_SPAbus_zapros();
            zapros.Num_param_in_answer = request.AnswerParametersCount;
            zapros.str = request.Request;
            return zapros;

        }
        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства SpaBus в Модели SpaBus
        /// </summary>
        public virtual void VModelToModelDeviceSpaBus(Theading_device heading_device, SpaBusDevice device)
        {
            // Replaces any earlier SpaBus block, so requests deleted from the view model do not
            // survive in the header.
            heading_device.SpaBusDevice = new TASDU_SPAbus();

            // n is never reset between the three sections, so the limit of 64 applies to TS,
            // double-TS and TI requests together. For example, 60 TS requests leave room for only
            // 4 more requests of the other two kinds.
            ushort n = 0;


            #region Сериализуем запросы TC

            var SpaBusTsQueryList = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).ToList();

            // The stored count is set again after the loop to the number actually written.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)SpaBusTsQueryList.Count();

            heading_device.SpaBusDevice.TsRequests = new List<TASDU_SPAbus_zapros>();

            foreach (var it in SpaBusTsQueryList)
            {
                if (n < 64)
                {
                    heading_device.SpaBusDevice.TsRequests.Add(VModelToModelDeviceSpaBusHeap_Request(it));
                }

                n++;
            }

            // Counting the list rather than the filtered query keeps the stored count equal to the
            // number of records actually written.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)heading_device.SpaBusDevice.TsRequests.Count;

            #endregion

            #region Сериализуем запросы 2TC

            var SpaBusTsDoubleQueryList = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).ToList();

            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)SpaBusTsDoubleQueryList.Count();

            heading_device.SpaBusDevice.DoubleTsRequests = new List<TASDU_SPAbus_zapros>();

            foreach (var it in SpaBusTsDoubleQueryList)
            {
                if (n < 64)
                {
                    heading_device.SpaBusDevice.DoubleTsRequests.Add(VModelToModelDeviceSpaBusHeap_Request(it));
                }

                n++;
            }

            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)heading_device.SpaBusDevice.DoubleTsRequests.Count;

            #endregion

            #region Сериализуем запросы TI

            var SpaBusTiQueryList = device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).ToList();

            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)SpaBusTiQueryList.Count();

            heading_device.SpaBusDevice.TiRequests = new List<TASDU_SPAbus_zapros>();

            foreach (var it in SpaBusTiQueryList)
            {
                if (n < 64)
                {
                    heading_device.SpaBusDevice.TiRequests.Add(VModelToModelDeviceSpaBusHeap_Request(it));
                }

                n++;
            }

            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)heading_device.SpaBusDevice.TiRequests.Count;

            #endregion


        }

        /// <summary>
        /// Конвертор для перевода модели Bmrz (merge 3m-v3-8 & v3-11)
        /// </summary>
        public virtual void VModelToModelDeviceBmrz(Theading_device heading_device, BmrzDevice device)
        {
            // Replaces the whole subscriber block, so checkTime is the only field it carries
            // afterwards.
            heading_device.GooseSubscriber = new TGooseSubscriber
            {
                checkTime = Convert.ToByte(device.RequestTime)
            };
        }

        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства ModbusNew в Модели ModbusNew
        /// в куче
        /// </summary>
        public virtual Tmodbus_composit VModelToModelDeviceModbusNew_Request(ModbusNewRequest request)
        {
            var zapros = new Tmodbus_composit();
            zapros.num_TCTI_in_zapros = request.ParametersCount;
            zapros.starting_address = request.StartAddress;

            // IsDI chooses between the two field groups. Non-DI requests are stored with kind 1
            // and only the TI fields filled in.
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
                // Unpacks RegisterOrderTi: bit 1 becomes the register order and bit 0 the byte
                // order, so a value of 3 gives 1 and 1. Higher bits are dropped.
                zapros.sequence_of_register = (byte)(((request.RegisterOrderTi) >> 1) & 0x1);
                zapros.sequence_of_byte_in_reg = (byte)((request.RegisterOrderTi) & 0x1);
            }

            return zapros;

        }
        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства ModbusNew в Модели ModbusNew
        /// </summary>
        public virtual void VModelToModelDeviceModbusNew(Theading_device heading_device, ModbusNewDevice device)
        {
            heading_device.ModbusNewDevice = new TModbComp_zapros();

            heading_device.ModbusNewDevice.modbComp_zapros = new List<Tmodbus_composit>();

            // The request count goes into password[5] as a byte, which keeps only the low 8 bits.
            // For example, 300 requests store 44.
            heading_device.password[5] = (byte)device.RequestList.Count;

            heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);

            ushort n = 0;


            #region Сериализуем запросы

            foreach (var it in device.RequestList)
            {
                // At most 12288 requests are written; later ones are dropped without notice.
                if (n < 12288)
                {
                    heading_device.ModbusNewDevice.modbComp_zapros.Add(VModelToModelDeviceModbusNew_Request(it));
                }

                n++;
            }

            #endregion


        }

        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства Iec101 в Модели Iec101
        /// </summary>
        public virtual T101_address_pool VModelToModelDevice_Iec101New_Request(Iec101Request request)
        {
            // Only the count and the first address are carried into the stored pool.
            var address_pool = new T101_address_pool();
            address_pool.num_TCTI = request.ParametersCount;
            address_pool.starting_address = request.StartAddress;
            return address_pool;
        }
        public virtual void VModelToModelDevice_Iec101Old(Theading_device heading_device, Iec101Device Device)
        {
            heading_device.password[0] = 0; //Для синхронизации Lite-версии c Full-версией.
            heading_device.password[1] = 0; //Для синхронизации Lite-версии c Full-версией.
        }
        public virtual void VModelToModelDevice_Iec101New(Theading_device heading_device, Iec101Device device)
        {
            // The new layout always starts from three empty pool lists, so pools from an earlier
            // save are not kept.
            heading_device.Iec101NewDevice = new TIec101NewDevice();
            heading_device.Iec101NewDevice.DI = new T101_adressing
            {
                address_pools = new List<T101_address_pool>()
            };
            heading_device.Iec101NewDevice.AI = new T101_adressing
            {
                address_pools = new List<T101_address_pool>()
            };
            heading_device.Iec101NewDevice.DIstate = new T101_adressing
            {
                address_pools = new List<T101_address_pool>()
            };
            heading_device.password[0] = 0x74;//!!!! Устанавливается для 101IEС сравнения с константами: 0x74 == 116, 0xB2 == 178
            heading_device.password[1] = 0xB2;//!!!! Устанавливается для 101IEС сравнения с константами: 0x74 == 116, 0xB2 == 178

            var listDI = device.RequestList.Where(x => x.IsDI).ToList();
            var listAI = device.RequestList.Where(x => x.IsAI).ToList();
            var listDIstate = device.RequestList.Where(x => x.IsDIstate).ToList();


            // Unlike the SpaBus path, n is reset for each list. That gives separate limits of 4096
            // DI, 8192 AI and 1024 DIstate pools.
            ushort n = 0;
            ushort TCcount = 0;

            foreach (var it in listDI)
            {
                if (n >= 4096) { break; }
                heading_device.Iec101NewDevice.DI.address_pools.Add(VModelToModelDevice_Iec101New_Request(it));
                TCcount += it.ParametersCount;
                n++;
            }
            // num_TC is the sum of ParametersCount over the DI pools written. For example, pools
            // of 8 and 16 signals give 24. num_TI and num_TCoprosa are built the same way from the
            // AI and DIstate pools.
            heading_device.num_TC = TCcount;

            n = 0;
            TCcount = 0;
            foreach (var it in listAI)
            {
                if (n >= 8192) { break; }
                heading_device.Iec101NewDevice.AI.address_pools.Add(VModelToModelDevice_Iec101New_Request(it));
                TCcount += it.ParametersCount;
                n++;
            }
            heading_device.num_TI = TCcount;

            n = 0;
            TCcount = 0;
            foreach (var it in listDIstate)
            {
                if (n >= 1024) { break; }
                heading_device.Iec101NewDevice.DIstate.address_pools.Add(VModelToModelDevice_Iec101New_Request(it));
                TCcount += it.ParametersCount;
                n++;
            }
            heading_device.num_TCoprosa = TCcount;
        }
        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства Iec101 в Модели Iec101
        /// </summary>
        public override void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            // Number100Group must be at least 1, because Convert.ToByte throws OverflowException
            // on -1. A shown group 1 is stored as 0.
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
            // The reset flag lives in the subscriber block, so the block is created here if this
            // header has none yet.
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.UserProcessReset);
        }

        public virtual void VModelToModelDevice_SumInternalTs_Base(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // Resets init_TC and starts a new Adr_element list, so each save rebuilds the setting
            // from scratch. The logic and delay steps then append their slots to this list.
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new List<ushort>();
        }
        public virtual void VModelToModelDevice_SumInternalTs_InputParameterValue(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, int index)
        {
            // A missing parameter is stored as 0xffff, and inversion sets bit 15 by adding 0x8000.
            // For example, address 5 inverted becomes 0x8005, which
            // ModelToVModelDevice_SumInternalTs_InputParameter splits back into 5 and true.
            ushort adr = parameterVM.ListInputParameters[index].InputParameter == null ? (ushort)0xffff : parameterVM.ListInputParameters[index].InputParameter.AddressesRtu[0];
            if (parameterVM.ListInputParameters[index].IsInverse)
            {
                adr += 0x8000;
            }
            parameterM.Adr_element.Add(adr);
        }
        public virtual void VModelToModelDevice_SumInternalTs_InputParameterValueDefault(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.Adr_element.Add(0xffff);
        }
        public virtual void VModelToModelDevice_SumInternalTs_InputParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM, int count)
        {
            // Writes exactly count input slots and pads the missing ones with 0xffff. With count 2
            // and one input, Adr_element gains [address, 0xffff].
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
        public virtual void VModelToModelDevice_SumInternalTs_Logic(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
            if (parameterM.deistvie == 4)
            {
                // Slot 0 holds this parameter's ordinal among all type-4 parameters on the main
                // devices, cast to byte. The two input slots follow, making three elements in all.
                List<ParameterAddress> parameters = new List<ParameterAddress>();
                foreach (Device device in _viewModel.Devices.ListDevices)
                {
                    parameters.AddRange(device.Parameters.Where(p => p is SumInternalDeviceParameterAddressTs && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
                }

                parameterM.num_internal_TC = 3;
                parameterM.Adr_element.Add((byte)parameters.IndexOf(parameterVM));
                VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC - 1);
            }
            else if (parameterM.deistvie == 5)
            {
                parameterM.get_TC_from_TC_oprosa = 0;
                parameterM.num_internal_TC = 2;
                // Rebuilds ListInputParameters from DoubleTsOff and DoubleTsOn so the off input is
                // written to slot 0 and the on input to slot 1. The loader expects that order, and
                // the view-model list is left in that form afterwards.
                parameterVM.ListInputParameters.Clear();
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                {
                    InputParameter = parameterVM.DoubleTsOff
                });
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                {
                    InputParameter = parameterVM.DoubleTsOn
                });
                VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC);
            }
            else
            {
                // The source flag is 1 only when the first input is a polled-signal parameter. An
                // empty list or a null parameter gives 0.
                parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
                parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xff);
                // Writes the inputs in list order but stops at the smaller of the list size and
                // max_support_device for the settings version, while num_internal_TC still records
                // the list size.
                for (int i = 0; i < Encs3mV3Constants.max_support_device(_viewModel.SettingsVersion); i++)
                {
                    if (i >= parameterVM.ListInputParameters.Count)
                    {
                        break;
                    }
                    VModelToModelDevice_SumInternalTs_InputParameterValue(parameterVM, parameterM, i);
                }
            }
        }
        public virtual void VModelToModelDevice_SumInternalTs_Delay(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // A logic-based delay with DelayType 4 is stored as deistvie 0 with init_TC 1, the
            // pair the loader maps back to 4. Double-signal delays store LogicalType, and all
            // others store DelayType.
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
            // deistvie 5 needs two input slots plus the delay, so num_internal_TC is 3. Every
            // other delay needs one input plus the delay, so it is 2. In both cases the input
            // count passed on is num_internal_TC minus 1, and the delay time is appended last.
            if (parameterM.deistvie == 5)
            {
                parameterM.num_internal_TC = 3;
                parameterVM.ListInputParameters.Clear();
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                {
                    InputParameter = parameterVM.DoubleTsOff
                });
                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
                {
                    InputParameter = parameterVM.DoubleTsOn
                });
            }
            else
            {
                parameterM.num_internal_TC = 2;
            }
            VModelToModelDevice_SumInternalTs_InputParameter(parameterVM, parameterM, parameterM.num_internal_TC - 1);
            parameterM.Adr_element.Add(parameterVM.DelayTime);
        }
        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства SumInternal в Модели SumInternal
        /// </summary>
        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // Base must run first, because it creates the Adr_element list that the logic and
            // delay steps append to.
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

        /// <summary>
        /// Конвертор для перевода из ВидМодели устройства в Модели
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
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
                // Mode 1 writes the new pool layout with its marker bytes. Any other mode clears
                // the marker bytes so the header loads without pools.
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
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.T54)
            {
                VModelToModelDeviceT54(heading_device, (T54Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                VModelToModelDeviceMercury20X(heading_device, (Mercury20XDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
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

            // Every device type except Iec101 also gets its parameter list written. Iec101 devices
            // in the new layout get their signal counts from VModelToModelDevice_Iec101New
            // instead.
            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
    }
}
