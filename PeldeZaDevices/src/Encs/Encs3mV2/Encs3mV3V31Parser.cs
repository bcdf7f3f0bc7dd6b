/*
 * Converts device settings between the stored configuration model and the view model for this
 * settings version, adding DNP3 devices on top of Encs3mV3V30Parser. Reading goes through
 * ModelToVModelDeviceSpecific, which rebuilds DNP3 requests from the DI and AI address pools, and
 * summing devices read their elements from the Adr_element2 list when present. Writing goes
 * through VModelToModelDeviceSpecific, which dispatches on device type and then writes generic
 * parameters for all but Iec101 devices. The DNP3 and summing-device writers produce the
 * structures the readers consume, so both sides must change together.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V31Parser:Encs3mV3V30Parser
    {
        /// <summary>
        /// Chooses which stored counts to read by device type: devices with simple dynamic
        /// parameters get TS, TsOprosa, TI and TU counts, LogicDO gets its combined TU/TS read,
        /// ModbusNew and Dnp3 get only the TU count, and any other type gets none here.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            if (ModelToVModelDevice_IsHasSimpleDynamicParameters(device))
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
                return;
            }

            if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
                return;
            }

            // For Dnp3 the TS and TI counts are not read here; the writer derives num_TC and
            // num_TI from request sizes, and the requests are rebuilt from the address pools.
            if (device.Type == TypePollingDeviceEnum.ModbusNew || device.Type == TypePollingDeviceEnum.Dnp3)
                ModelToVModelDeviceNumParametersTu(device, heading_device);
        }

        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // The inherited handling runs first; only Dnp3 devices then get their requests
            // rebuilt.
            base.ModelToVModelDeviceSpecific(device,heading_device);
            if(device.Type == TypePollingDeviceEnum.Dnp3)
                ModelToVModelDevice_Dnp3((Dnp3Device)device,heading_device);
        }

        public virtual void ModelToVModelDevice_Dnp3(Dnp3Device device,Theading_device heading_device)
        {
            // The control type lives in password[0] and is read before the null check, so it is
            // set even when no Dnp3Device block is stored.
            device.Dnp3ControlType = heading_device.password[0];
            if (heading_device.Dnp3Device == null)
                return;
            // One running index spans both loops, so request indices are unique and consecutive: 2
            // DI pools and 3 AI pools give TS requests 0 and 1 and TI requests 2, 3 and 4.
            int index = 0;
            for (int i = 0; i < heading_device.Dnp3Device.DI.address_pools.Count; i++)
            {
                device.CanAddRequestTs();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Dnp3Device.DI.address_pools[i],
                    Dnp3RequestTypeEnum.Ts));
                index++;
            }
            for (int i = 0; i < heading_device.Dnp3Device.AI.address_pools.Count; i++)
            {
                device.CanAddRequestTi();
                device.RequestList.Add(ModelToVModelDevice_Iec101Heap_Request(index, device, heading_device.Dnp3Device.AI.address_pools[i],
                    Dnp3RequestTypeEnum.Ti));
                index++;
            }
        }

        /// <summary>
        /// Copies one stored pool into a new request; the group is the first entry of the request's
        /// GroupList whose Index equals the stored group byte, or null if none matches.
        /// </summary>
        public virtual Dnp3Request ModelToVModelDevice_Iec101Heap_Request(int index, Dnp3Device device, TDnp3_address_pool poll,
            Dnp3RequestTypeEnum type)
        {
            Dnp3Request request = new Dnp3Request(index, type, device, _viewModel);
            request.ParametersCount = poll.num;
            request.StartAddress = poll.starting_address;
            request.Group = request.GroupList.FirstOrDefault(x => x.Index == poll.group);
            request.Variation = poll.variation;
            return request;
        }

        #region EXTERNAL_PARAMETERS
        /// <summary>
        /// Rebuilds the summed-element list from stored addresses: for each stored element it
        /// searches devices in list order and, within each, only used TI parameters, taking the
        /// first whose first RTU address equals Adr_element.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement2(SumInternalDeviceParameterAddressTi parameterVM,
            TSequence_internal_parameters parameterM)
        {
            bool element_not_found_flag;
            foreach (TSequence_internal_parameters_Adr_element element_name in parameterM.Adr_element2)
            {
                // The flag is reset per stored element so that the device loop for the next
                // element is not cut short.
                element_not_found_flag = false;
                foreach (Device device in _viewModel.Devices.ListDevices)
                {
                    IEnumerable<ParameterAddress> parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse);
                    foreach (ParameterAddress parameter in parameters)
                    {
                        if (parameter.AddressesRtu[0] != element_name.Adr_element)
                            continue;
                        SumInternalDeviceParameterAddressTiElement element = new SumInternalDeviceParameterAddressTiElement(_viewModel, parameter);
                        element.SetOperationType(element_name.descriptor);
                        parameterVM.ListSumParameters.Add(element);
                        element_not_found_flag = true;
                        break;
                    }
                    // Both loops stop at the first match, so an address present in several devices
                    // resolves to the earliest device; an address with no match adds nothing,
                    // leaving ListSumParameters shorter than Adr_element2.
                    if(element_not_found_flag)
                        break;
                }
            }
        }

        public override void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // When SumDevice is null the lifted comparison with null is false, so the loop body
            // never runs.
            for (int i = 0; i < heading_device.SumDevice?.summ_parameters.num_summ_parameters; i++)
            {
                TSequence_internal_parameters parameterM = heading_device.SumDevice?.summ_parameters.index_Sequence_internal_parameters[i];
                // Stored sum parameter i maps to the device's i-th AI parameter, so ParametersAI
                // must hold at least num_summ_parameters entries of this type, or the index or the
                // cast throws.
                SumInternalDeviceParameterAddressTi parameterVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[i];
                parameterVM.ValueType = parameterM.float_group;
                parameterVM.FactorType = parameterM.delitel;

                ModelToVModelDeviceSumInternalTiSettingCoefficients(parameterVM, parameterM);

                // Adr_element2 is what VModelToModelDeviceSumInternalTiSettingInternalParameter
                // writes; when it is absent the older Adr_element form is read instead.
                if (parameterM.Adr_element2 != null)
                    ModelToVModelDeviceSumInternalTiSetting_AdrElement2(parameterVM, parameterM);
                else
                    ModelToVModelDeviceSumInternalTiSetting_AdrElement(parameterVM, parameterM);

            }
        }
        #endregion
        /// <summary>
        /// Only Iec101, Iec103Ied and Dnp3 devices keep their ASDU address; every other type stores
        /// 0.
        /// </summary>
        public override void VModelToModelDeviceIec101AsduAddress(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101 || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.Dnp3)
                heading_device.link_tuning.ASDU_address = device.AsduAddress;
            else
                heading_device.link_tuning.ASDU_address = 0;
        }

        /// <summary>
        /// Writes type-specific data by casting to the subclass that matches device.Type; a type
        /// with no branch writes nothing here. The branches are exclusive, so only one type's
        /// writers run, and Goose runs both its subscriber and external-parameter writers.
        /// </summary>
        public virtual void VModelToModelDeviceSpecificBase(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
                VModelToModelDeviceModbusNew(heading_device, (ModbusNewDevice)device);
            else if (device.Type == TypePollingDeviceEnum.A1800)
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            else if (device.Type == TypePollingDeviceEnum.Sirius)
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                // The shared Iec101 settings are written first; Mode 1 then selects the new layout
                // and any other Mode value the old one.
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
              
                if (((Iec101Device)device).Mode == 1)
                    VModelToModelDevice_Iec101New(heading_device, (Iec101Device)device);
                else
                    VModelToModelDevice_Iec101Old(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            else if (device.Type == TypePollingDeviceEnum.T54)
                VModelToModelDeviceT54(heading_device, (T54Device)device);
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
                VModelToModelDeviceMercury20X(heading_device, (Mercury20XDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            else if (device.Type == TypePollingDeviceEnum.Snmp)
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
                VModelToModelDeviceSpaBus(heading_device, (SpaBusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
                VModelToModelDeviceBmrz(heading_device, (BmrzDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Spodes)
                VModelToModelDeviceSpodes(heading_device, (SpodesDevice)device); 
            else if (device.Type == TypePollingDeviceEnum.Dnp3)
                VModelToModelDeviceDnp3(heading_device, (Dnp3Device)device);
        }

        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            VModelToModelDeviceSpecificBase(heading_device, device);

            // Iec101 devices skip the generic parameter write, so their data comes only from the
            // Iec101 writers in VModelToModelDeviceSpecificBase.
            if (device.Type != TypePollingDeviceEnum.Iec101)
                VModelToModelDeviceParameters(heading_device, device);
        }

        /// <summary>
        /// Replaces any existing Dnp3Device block with fresh DI and AI pool lists, one pool per
        /// request, and sets num_TC and num_TI to the parameter totals of the requests written.
        /// </summary>
        public virtual void VModelToModelDeviceDnp3(Theading_device heading_device, Dnp3Device device)
        {
            heading_device.password[0] = device.Dnp3ControlType;
            heading_device.Dnp3Device = new TDnp3Device();
            heading_device.Dnp3Device.DI = new TDnp3_adressing();
            heading_device.Dnp3Device.DI.address_pools = new List<TDnp3_address_pool>();
            heading_device.Dnp3Device.AI = new TDnp3_adressing();
            heading_device.Dnp3Device.AI.address_pools = new List<TDnp3_address_pool>();
            // IsDI requests become DI pools and IsAI requests become AI pools; a request with
            // neither flag is not written.
            List<Dnp3Request> requestTsList = device.RequestList.Where(x => x.IsDI).ToList();
            List<Dnp3Request> requestTiList = device.RequestList.Where(x => x.IsAI).ToList();
            ushort tsCount = 0;
            ushort parametersCount = 0;
            foreach (Dnp3Request requestTs in requestTsList)
            {
                // The limit counts pools, not parameters: at most 4096 DI pools are written and
                // any later DI requests are dropped.
                if (tsCount >= 4096)
                    break;
                heading_device.Dnp3Device.DI.address_pools.Add(VModelToModelDevice_Dnp3_Request(requestTs));
                // The total is held in a ushort and counts only pools actually written, e.g. DI
                // requests of 10 and 6 parameters give num_TC 16.
                parametersCount += requestTs.ParametersCount;
                tsCount++;
            }

            heading_device.num_TC = parametersCount;
            // tsCount is reused as the AI pool counter, so both counters reset before the second
            // loop.
            tsCount = 0;
            parametersCount = 0;
            foreach (Dnp3Request requestTi in requestTiList)
            {
                // AI pools have their own cap of 8192.
                if (tsCount >= 8192)
                    break;
                heading_device.Dnp3Device.AI.address_pools.Add(VModelToModelDevice_Dnp3_Request(requestTi));
                parametersCount += requestTi.ParametersCount;
                tsCount++;
            }

            heading_device.num_TI = parametersCount;
        }
        
        /// <summary>
        /// Inverse of ModelToVModelDevice_Iec101Heap_Request: copies size, start address and
        /// variation, storing the group's Index as a byte.
        /// </summary>
        public virtual TDnp3_address_pool VModelToModelDevice_Dnp3_Request(Dnp3Request request)
        {
            TDnp3_address_pool pool = new TDnp3_address_pool();
            pool.num = request.ParametersCount;
            // A request with no group leaves the pool's group at its default value.
            if (request.Group != null)
                pool.group = (byte)request.Group.Index;
            pool.variation = request.Variation;
            pool.starting_address = request.StartAddress;
            return pool;
        }
        
        /// <summary>
        /// Writes a summing TI parameter in the Adr_element2 form that
        /// ModelToVModelDeviceSumInternalTiSetting_AdrElement2 reads back, one element per summed
        /// parameter.
        /// </summary>
        public override void VModelToModelDeviceSumInternalTiSettingInternalParameter(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // Only the low 8 bits of the count are kept, so 300 summed parameters would store 44.
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count & 0xFF);
            parameterM.float_group = (byte)parameterVM.ValueType;
            parameterM.delitel = (byte)parameterVM.FactorType;

            VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);

            parameterM.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>();

            // The number of elements written is capped by both the version's max_support_device
            // value and the list length; if the list is longer than that cap,
            // num_internal_parameters still records the list count.
            for (int p = 0; p < Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion); p++)
            {
                if (p >= parameterVM.ListSumParameters.Count)
                    break;
                TSequence_internal_parameters_Adr_element element = new TSequence_internal_parameters_Adr_element();
                // A null OperationType throws on the byte cast.
                element.descriptor = (byte)parameterVM.ListSumParameters[p].OperationType?.Index;
                // The first RTU address is stored because the reader matches it against each TI
                // parameter's AddressesRtu[0].
                element.Adr_element = parameterVM.ListSumParameters[p].Parameter.AddressesRtu[0];
                parameterM.Adr_element2.Add(element);
            }
        }
    }
}
