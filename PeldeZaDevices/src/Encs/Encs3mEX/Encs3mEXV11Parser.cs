/*
 * Converts polling-device settings in both directions between view-model Device objects and
 * Theading_device heading structures, extending Encs3mEXV10Parser with Spodes and SpaBus devices.
 * On load, ModelToVModelDeviceSpecific runs the base mapping first and then fills Spodes or SpaBus
 * specifics. On save, VModelToModelDeviceSpecific picks one per-type writer by device.Type, then
 * writes common parameters for every type except Iec101Ied. SpaBus requests are kept as three
 * ordered groups (Ts, DoubleTs, Ti) that share one running counter: it numbers requests on load
 * and caps their combined total at 64 on save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using TASDU_SPAbus_zapros = PeldeZa.Devices.Encs.Encs3mV2.Model.TASDU_SPAbus_zapros;
using TSPODES = PeldeZa.Devices.Encs.Encs3mV2.Model.TSPODES;
using TASDU_SPAbus = PeldeZa.Devices.Encs.Encs3mV2.Model.TASDU_SPAbus;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV11Parser : Encs3mEXV10Parser
    {
        /// <summary>
        /// Iec103, SumInternal and SpaBus devices always get a TS start address of 0, whatever
        /// TC_start_adr holds. Every other device type takes TC_start_adr from the heading.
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
        /// Sirius settings reuse general heading fields: RegisterOrder lives in port.ignorVLAN and
        /// SynchAddress in TI_start_adr. VModelToModelDeviceSirius writes them back to the same
        /// fields, so a load and save round trip keeps both values.
        /// </summary>
        public override void ModelToVModelDeviceSirius(SiriusDevice device, Theading_device heading_device)
        {
            device.RegisterOrder = heading_device.port.ignorVLAN;
            device.SynchAddress = heading_device.TI_start_adr;
        }

        public virtual void ModelToVModelDeviceSpodes(SpodesDevice device, Theading_device heading_device)
        {
            // With no Spodes block in the heading, the device keeps whatever values it already had
            // rather than being reset.
            if (heading_device.SpodesDevice == null) return;
            device.SpodesAddressSn = heading_device.SpodesDevice.addressSN;
            device.SpodesAddressLn = heading_device.SpodesDevice.addressLN;
            device.SpodesWaitAnswerTime = heading_device.SpodesDevice.waitAnswerTime;
            // Each enumerated setting is found by matching the stored byte against Index in the
            // device's option list. A stored value with no matching entry leaves that selection
            // null.
            device.SpodesVersion = device.SpodesVersionList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.version);
            device.SpodesAuthType = device.SpodesAuthTypeList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.authType);
            device.SpodesPriority = device.SpodesPriorityList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.priority);
            device.SpodesServiceClass = device.SpodesServiceClassList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.serviceClass);
            device.SpodesPassword = heading_device.SpodesDevice.password;
        }

        public virtual SpaBusRequest ModelToVModelDeviceSpaBusHeap_Request(int index, SpaBusDevice device, TASDU_SPAbus_zapros zapros, SpaBusRequestTypeEnum type)
        {
            // The index passed in is the request's position across all three SpaBus groups, not
            // its position within its own group.
            var spaBusRequest = new SpaBusRequest(index, type, device, _viewModel);

            spaBusRequest.AnswerParametersCount = zapros.Num_param_in_answer;
            spaBusRequest.Request = zapros.str;

            return spaBusRequest;
        }

        public virtual void ModelToVModelDeviceSpaBus(SpaBusDevice device, Theading_device heading_device)
        {
            if (heading_device.SpaBusDevice == null) return;
            // The counter advances even when CanAddRequestTs or CanAddRequestTi refuses a request,
            // so each index matches its stored position. For example, with 2 Ts and 1 DoubleTs
            // stored, the DoubleTs request gets index 2. Each loop reads num_Zaprosov_* entries
            // from the matching list, so every count must not exceed its list's length.
            int zaprosCounter = 0;
            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TC; i++)
            {
                if(device.CanAddRequestTs())
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(zaprosCounter, device, heading_device.SpaBusDevice.TsRequests[i], SpaBusRequestTypeEnum.Ts));

                zaprosCounter++;
            }

            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_2TC; i++)
            {
                // DoubleTs requests are limited by the same CanAddRequestTs check as single Ts
                // requests.
                if (device.CanAddRequestTs())
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(zaprosCounter, device, heading_device.SpaBusDevice.DoubleTsRequests[i], SpaBusRequestTypeEnum.DoubleTs));
                zaprosCounter++;
            }

            for (int i = 0; i < heading_device.SpaBusDevice.num_Zaprosov_TI; i++)
            {
                if (device.CanAddRequestTi())
                    device.RequestList.Add(ModelToVModelDeviceSpaBusHeap_Request(zaprosCounter, device, heading_device.SpaBusDevice.TiRequests[i], SpaBusRequestTypeEnum.Ti));
                zaprosCounter++;
            }
        }

        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // The base class fills the shared and older device types first, and the Spodes and
            // SpaBus additions are applied afterwards.
            base.ModelToVModelDeviceSpecific(device, heading_device);

            if (device.Type == TypePollingDeviceEnum.Spodes)
            {
                ModelToVModelDeviceSpodes((SpodesDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                ModelToVModelDeviceSpaBus((SpaBusDevice)device, heading_device);
            }
        }
        public override void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice device)
        {
            heading_device.port.ignorVLAN = device.RegisterOrder;
            heading_device.TI_start_adr = device.SynchAddress;
        }
        public virtual void VModelToModelDeviceSpodes(Theading_device heading_device, SpodesDevice device)
        {
            // Each save builds a fresh TSPODES and replaces any earlier Spodes block on the
            // heading.
            heading_device.SpodesDevice = new TSPODES();
            heading_device.SpodesDevice.addressSN = device.SpodesAddressSn;
            heading_device.SpodesDevice.addressLN = device.SpodesAddressLn;
            heading_device.SpodesDevice.waitAnswerTime = device.SpodesWaitAnswerTime;
            // Each of the four selections must be set before saving, because the nullable Index is
            // cast straight to byte. Each Index is also narrowed to a byte here.
            heading_device.SpodesDevice.version = (byte)device.SpodesVersion?.Index;
            heading_device.SpodesDevice.authType = (byte)device.SpodesAuthType?.Index;
            heading_device.SpodesDevice.priority = (byte)device.SpodesPriority?.Index;
            heading_device.SpodesDevice.serviceClass = (byte)device.SpodesServiceClass?.Index;
            heading_device.SpodesDevice.password = device.SpodesPassword;
        }

        public virtual TASDU_SPAbus_zapros VModelToModelDeviceSpaBusHeap_Request(SpaBusRequest request)
        {
            // Only the answer parameter count and the request string are stored; the request's
            // type and index are not kept in this record.
            var result = new TASDU_SPAbus_zapros();
            result.Num_param_in_answer = request.AnswerParametersCount;
            result.str = request.Request;
            return result;
        }

        public virtual void VModelToModelDeviceSpaBus(Theading_device heading_device, SpaBusDevice device)
        {
            heading_device.SpaBusDevice = new TASDU_SPAbus();
            // reqCount is not reset between the three groups, so the 64 limit applies to their
            // combined total in Ts, DoubleTs, Ti order. For example, 50 Ts, 20 DoubleTs and 5 Ti
            // requests store 50 Ts, 14 DoubleTs and no Ti.
            UInt16 reqCount = 0;

            var tsRequestList =
                device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).ToList();
            // The stored count is set again after the loop to the number actually written.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)tsRequestList.Count();
            heading_device.SpaBusDevice.TsRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in tsRequestList)
            {
                if (reqCount < 64)
                {
                    heading_device.SpaBusDevice.TsRequests.Add(VModelToModelDeviceSpaBusHeap_Request(request));
                }
                reqCount++;
            }

            // The count is taken from the list after the cap, so it never exceeds the number of
            // entries that were actually written.
            heading_device.SpaBusDevice.num_Zaprosov_TC = (byte)heading_device.SpaBusDevice.TsRequests.Count;

            var ts2RequestList =
                device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).ToList();
            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)ts2RequestList.Count();
            heading_device.SpaBusDevice.DoubleTsRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in ts2RequestList)
            {
                if (reqCount < 64)
                {
                    heading_device.SpaBusDevice.DoubleTsRequests.Add(VModelToModelDeviceSpaBusHeap_Request(request));
                }
                reqCount++;
            }

            heading_device.SpaBusDevice.num_Zaprosov_2TC = (byte)heading_device.SpaBusDevice.DoubleTsRequests.Count;

            var tiRequestList =
                device.RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).ToList();
            // This is a preliminary count, replaced at the end of the method once the remaining
            // room under the shared 64 limit has been used.
            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)tiRequestList.Count();
            heading_device.SpaBusDevice.TiRequests = new List<TASDU_SPAbus_zapros>();
            foreach (var request in tiRequestList)
            {
                if (reqCount < 64)
                {
                    heading_device.SpaBusDevice.TiRequests.Add(VModelToModelDeviceSpaBusHeap_Request(request));
                }
                reqCount++;
            }
            heading_device.SpaBusDevice.num_Zaprosov_TI = (byte)heading_device.SpaBusDevice.TiRequests.Count;
        }
        /// <summary>
        /// The base method is not called here; instead the full per-type dispatch is repeated, with
        /// Spodes and SpaBus added. A device type that matches no branch writes no type-specific
        /// data.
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
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
                // The shared Iec101 fields are written first. Mode 1 then selects the new layout,
                // and any other Mode value selects the old one.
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
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Spodes)
            {
                VModelToModelDeviceSpodes(heading_device, (SpodesDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                VModelToModelDeviceSpaBus(heading_device, (SpaBusDevice)device);
            }

            // Iec101Ied is the only type that skips the common parameter write; every other type,
            // including ones that match no branch above, still goes through
            // VModelToModelDeviceParameters.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
    }
}
