/*
 * Converts polling-device settings in both directions between the stored heading record
 * (Theading_device) and the view-model device objects, building on the v16 parser.
 * ModelToVModelDeviceSpecific and VModelToModelDeviceSpecific branch on the device type and hand
 * off to per-type converters. The ModbusNew request list and the pool-based Iec101 layout are
 * built here from per-request helpers. Both directions share these conventions: enableTestMode
 * carries ProtocolType, password[0] and password[1] mark the pool-based Iec101 layout, password[5]
 * holds the ModbusNew request count, and the 100-group number is stored one lower than it is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Overrides the v16 parser's ModbusIed, Iec101 and dispatch converters, and adds ModbusNew and
    /// pool-based Iec101 handling in both directions.
    /// </summary>
    public class Encm3V5v17Parser : Encm3V5v16Parser
    {
        #region Prot

        /// <summary>
        /// Load side of the ModbusIed mapping: the port's enableTestMode byte becomes ProtocolType,
        /// and VModelToModelDeviceModbusIed writes it back.
        /// </summary>
        public override void ModelToVModelDeviceModbusIed(ModbusDevice device, Theading_device heading_device)
        {
            device.ProtocolType = heading_device.port.enableTestMode;
        }
        #endregion

        #region ModbusNew

        /// <summary>
        /// Builds one view-model request from a stored Modbus record. The count and start address
        /// are common to both types. A Ts request takes only the TC function code, while a Ti
        /// request takes the function code, the double-register flag and the packed register order.
        /// </summary>
        public virtual ModbusNewRequest ModelToVModelDevice_ModbusNewHeap_Request(int index, ModbusNewDevice device, Tmodbus_composit zapros, ModbusNewRequestTypeEnum type)
        {
            var req = new ModbusNewRequest(index, type, device, _viewModel)
            {
                ParametersCount = zapros.num_TCTI_in_zapros,
                StartAddress = zapros.starting_address,
            };
            if (type == ModbusNewRequestTypeEnum.Ts)
            {
                req.SendCommandTs = zapros.funcTC_1234;
            }
            else
            {
                req.SendCommandTi = zapros.funcTI_3_4;
                req.DoubleRegisterTi = zapros.two_register_on_TI;
                // RegisterOrderTi packs two flags, register order in bit 1 and byte order in bit
                // 0, and both are added to the value the request already holds. With
                // sequence_of_register 1 and sequence_of_byte_in_reg 0 it gains 2;
                // VModelToModelDeviceModbusNew_Request splits the bits back out.
                req.RegisterOrderTi += (byte) (zapros.sequence_of_register << 1);
                req.RegisterOrderTi += zapros.sequence_of_byte_in_reg;
            }
            return req;

        }

        /// <summary>
        /// ProtocolType is set before the null check, so a device with no stored request list still
        /// gets it.
        /// </summary>
        public virtual void ModelToVModelDeviceModbusNew(ModbusNewDevice device, Theading_device heading_device)
        {
            device.ProtocolType = heading_device.port.enableTestMode;

            if(heading_device.ModbusNewDevice == null)
                return;

            int count = 0;
            // A record with select_TC0_or_TI1_zapros 0 becomes a Ts request and one with 1 becomes
            // a Ti request, each only while the device's CanAddRequest check allows it. Other
            // values and refused records add nothing. count advances for every record, so a
            // request's index is its position in the stored list: records Ts, 2, Ti give indices 0
            // and 2.
            for (int i = 0; i < heading_device.ModbusNewDevice.modbComp_zapros.Count; i++)
            {
                if (heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 0 && device.CanAddRequestTs())
                {
                    device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(count, device, heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ts));
                }
                if (heading_device.ModbusNewDevice.modbComp_zapros[i].select_TC0_or_TI1_zapros == 1 && device.CanAddRequestTi())
                {
                    device.RequestList.Add(ModelToVModelDevice_ModbusNewHeap_Request(count, device, heading_device.ModbusNewDevice.modbComp_zapros[i], ModbusNewRequestTypeEnum.Ti));
                }
                count++;
            }
        }

        #endregion

        #region IEC101New

        /// <summary>
        /// Builds one Iec101 request carrying only the pool's TCTI count and start address; the
        /// type argument decides which group it belongs to.
        /// </summary>
        public virtual Iec101Request ModelToVModelDevice_Iec101Heap_Request(int index, Iec101Device device, T101_address_pool poll, Iec101RequestTypeEnum type)
        {
            var req = new Iec101Request(index, type, device, _viewModel)
            {
                ParametersCount = poll.num_TCTI,
                StartAddress = poll.starting_address,
            };

            return req;

        }

        /// <summary>
        /// Rebuilds requests from the pool-based layout; ModelToVModelDeviceSpecific calls this
        /// only when the password marker bytes are present. Setting the mode to Smolensk is what
        /// makes VModelToModelDeviceSpecific save through VModelToModelDevice_Iec101New again.
        /// </summary>
        public virtual void ModelToVModelDevice_Iec101New(Iec101Device device, Theading_device heading_device)
        {
            if (heading_device.Iec101NewDevice == null)
                return;

            device.SetModeWithoutUpdate((byte)Iec101ModeEnum.Smolensk);

            // index runs on across all three groups: with 2 DI pools and 3 AI pools, DI gets 0 and
            // 1, AI gets 2 to 4, and the first DIstate pool gets 5.
            int index = 0;
            for (int i = 0; i < heading_device.Iec101NewDevice.DI.address_pools.Count; i++)
            {
                device.CanAddRequestTs();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.DI.address_pools[i], Iec101RequestTypeEnum.Ts));
                index++;
            }

            for (int i = 0; i < heading_device.Iec101NewDevice.AI.address_pools.Count; i++)
            {
                device.CanAddRequestTi();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.AI.address_pools[i], Iec101RequestTypeEnum.Ti));
                index++;
            }

            for (int i = 0; i < heading_device.Iec101NewDevice.DIstate.address_pools.Count; i++)
            {
                device.CanAddRequestTsState();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Iec101NewDevice.DIstate.address_pools[i], Iec101RequestTypeEnum.TsState));
                index++;
            }
        }
        #endregion

        #region IEC101

        /// <summary>
        /// Number100Group is shown one higher than stored, so nomer100_gr 0 appears as 1.
        /// UserProcessReset is kept in the GooseSubscriber section's checkTest byte and is true
        /// when that byte is non-zero.
        /// </summary>
        public override void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
            device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0;
        }
        #endregion


        #region Spezific
        /// <summary>
        /// Ethernet settings are loaded first for any device on an Ethernet port. After that, at
        /// most one type branch runs and returns. Types without a branch here get only the Ethernet
        /// step.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            if (device.IsEthernetPort)
                ModelToVModelDeviceEthernet(device, heading_device);

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                ModelToVModelDeviceModbusNew((ModbusNewDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                // Bytes 116 and 178 in password[0] and password[1] are the marker that
                // VModelToModelDevice_Iec101New writes. Without them, only the basic Iec101
                // settings above are loaded.
                if (device.Type == TypePollingDeviceEnum.Iec101 && heading_device.password[0] == 116 && heading_device.password[1] == 178)
                    ModelToVModelDevice_Iec101New((Iec101Device)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Internal)
            {
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                ModelToVModelDeviceSnmp((SnmpDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                ModelToVModelDeviceSpaBus((SpaBusDevice)device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.Bmrz)
            {
                ModelToVModelDeviceBmrz((BmrzDevice)device, heading_device);
            }
        }
        #endregion

        #region Prot

        /// <summary>
        /// Reverse of ModelToVModelDeviceModbusIed.
        /// </summary>
        public override void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice device)
        {
            heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);
        }
        #endregion

        #region ModbusNew
        /// <summary>
        /// IsDI selects Ts storage; any other request is stored as Ti. The select byte written here
        /// must be 0 for Ts and 1 for Ti for ModelToVModelDeviceModbusNew to read the type back.
        /// </summary>
        public virtual Tmodbus_composit VModelToModelDeviceModbusNew_Request(ModbusNewRequest request)
        {
            var model = new Tmodbus_composit() { num_TCTI_in_zapros = request.ParametersCount, starting_address = request.StartAddress, };

            if (request.IsDI)
            {
                model.select_TC0_or_TI1_zapros = (byte) ModbusNewRequestTypeEnum.Ts;
                model.funcTC_1234 = request.SendCommandTs;
            }
            else
            {
                model.select_TC0_or_TI1_zapros = (byte) ModbusNewRequestTypeEnum.Ti;
                model.funcTI_3_4 = request.SendCommandTi;
                model.two_register_on_TI = request.DoubleRegisterTi;
                // Unpacks RegisterOrderTi, taking bit 1 as the register order and bit 0 as the
                // byte order. A value of 3 gives 1 and 1, and any higher bits are dropped.
                model.sequence_of_register = (byte) ((request.RegisterOrderTi >> 1) & 1);
                model.sequence_of_byte_in_reg = (byte) ((request.RegisterOrderTi >> 0) & 1);
            }

            return model;
        }

        /// <summary>
        /// Always replaces any existing ModbusNew section with a fresh, empty list before filling
        /// it.
        /// </summary>
        public virtual void VModelToModelDeviceModbusNew(Theading_device heading_device, ModbusNewDevice device)
        {
            heading_device.ModbusNewDevice = new TModbComp_zapros
            {
                modbComp_zapros = new List<Tmodbus_composit>()
            };

            // This is the count of all requests, including any past the 12288 cap, cast to byte.
            // Counts above 255 therefore wrap: 300 requests store 44.
            heading_device.password[5] = (byte)device.RequestList.Count;

            heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);

            UInt16 jdex = 0;
            foreach (var request in device.RequestList)
            {
                // Only the first 12288 requests are stored; later ones still advance jdex but are
                // not added.
                if (jdex < 12288)
                {
                    heading_device.ModbusNewDevice.modbComp_zapros.Add(VModelToModelDeviceModbusNew_Request(request));
                }
                jdex++;
            }
        }
        #endregion

        #region IEC101New

        /// <summary>
        /// Only the count and start address are stored; the caller chooses which group the pool
        /// goes into.
        /// </summary>
        public virtual T101_address_pool VModelToModelDevice_Iec101New_Request(Iec101Request request)
        {
            var model = new T101_address_pool() { num_TCTI = request.ParametersCount, starting_address = request.StartAddress, };
            return model;
        }

        /// <summary>
        /// Clears the two marker bytes so the next load applies only the basic Iec101 settings.
        /// </summary>
        public virtual void VModelToModelDevice_Iec101Old(Theading_device heading_device, Iec101Device Device)
        {
            heading_device.password[0] = 0;
            heading_device.password[1] = 0;
        }

        /// <summary>
        /// Writes the pool-based layout: three fresh pool lists plus the marker bytes that
        /// ModelToVModelDeviceSpecific checks on load.
        /// </summary>
        public virtual void VModelToModelDevice_Iec101New(Theading_device heading_device, Iec101Device device)
        {
            heading_device.Iec101NewDevice = new TIec101NewDevice();
            heading_device.Iec101NewDevice.DI = new T101_adressing { address_pools = new List<T101_address_pool>() };
            heading_device.Iec101NewDevice.AI = new T101_adressing { address_pools = new List<T101_address_pool>() };
            heading_device.Iec101NewDevice.DIstate = new T101_adressing { address_pools = new List<T101_address_pool>() };
            heading_device.password[0] = 116;
            heading_device.password[1] = 178;

            // Requests are split by their group flags. A request whose IsDI, IsAI and IsDIstate
            // are all false is not saved, and one with several flags set lands in each matching
            // group.
            var requestsDi = device.RequestList.Where(x => x.IsDI).ToList();
            var requestsAi = device.RequestList.Where(x => x.IsAI).ToList();
            var requestsDiState = device.RequestList.Where(x => x.IsDIstate).ToList();

            UInt16 jdex = 0;
            UInt16 Num_TC = 0;
            // Each group has its own pool cap (4096 DI, 8192 AI, 1024 DIstate), and its total
            // parameter count goes to num_TC, num_TI or num_TCoprosa. Two DI requests of 16 and 8
            // give num_TC 24. Totals are kept in UInt16 and wrap past 65535.
            foreach (var request in requestsDi)
            {
                if (jdex >= 4096)
                    break;

                heading_device.Iec101NewDevice.DI.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
                Num_TC = (UInt16) (Num_TC + request.ParametersCount);
                jdex++;
            }
            heading_device.num_TC = Num_TC;

            // Both counters restart for the AI group, and again for DIstate below.
            jdex = 0;
            Num_TC = 0;
            foreach (var request in requestsAi)
            {
                if (jdex >= 8192)
                    break;

                heading_device.Iec101NewDevice.AI.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
                Num_TC = (UInt16) (Num_TC + request.ParametersCount);
                jdex++;
            }
            heading_device.num_TI = Num_TC;

            jdex = 0;
            Num_TC = 0;
            foreach (var request in requestsDiState)
            {
                if (jdex >= 1024)
                    break;

                heading_device.Iec101NewDevice.DIstate.address_pools.Add(VModelToModelDevice_Iec101New_Request(request));
                Num_TC = (UInt16) (Num_TC + request.ParametersCount);
                jdex++;
            }
            heading_device.num_TCoprosa = Num_TC;
        }
        #endregion

        #region IEC101

        /// <summary>
        /// Reverse of ModelToVModelDeviceIec101: it stores Number100Group minus one, so
        /// Convert.ToByte throws OverflowException when Number100Group is 0. A GooseSubscriber
        /// section is created when missing, because its checkTest byte carries UserProcessReset.
        /// </summary>
        public override void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber(){};
            heading_device.GooseSubscriber.checkTest= Convert.ToByte(device.UserProcessReset);
        }
        #endregion

        #region Spezific
        /// <summary>
        /// Save side: one branch per type, then the common parameters for every type except Iec101.
        /// SumInternal and LogicDO have save branches but no load branch in
        /// ModelToVModelDeviceSpecific, and Ethernet settings are not written by this method.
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
                // Mode Smolensk, which is set when the pool layout is loaded, selects the
                // pool-based save; any other mode clears the marker.
                if (((Iec101Device)device).Mode == (Byte)Iec101ModeEnum.Smolensk)
                {
                    VModelToModelDevice_Iec101New(heading_device, (Iec101Device)device);
                }
                else
                {
                    VModelToModelDevice_Iec101Old(heading_device, (Iec101Device)device);
                }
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

            // Iec101 devices skip VModelToModelDeviceParameters.
            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
        #endregion
    }
}
