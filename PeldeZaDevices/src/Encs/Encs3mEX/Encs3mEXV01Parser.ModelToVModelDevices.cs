/*
 * Copies each device header of the configuration model into a view-model device object, then files
 * each device into the main or the reserve list. ModelToVModelDevices walks the model's header
 * list in order, creates a typed device for each entry and hands it to ModelToVModelDeviceMain.
 * That method runs the per-field copy methods in a fixed sequence and ends with UpdateParameters.
 * Settings for Goose, Modbus, A1800, Sirius, IEC 101 and IEC 103 devices go through
 * ModelToVModelDeviceSpecific. The reCreate flag decides whether collections are replaced with new
 * instances or cleared and refilled in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        public virtual void ModelToVModelDevicePort(Device device, Theading_device heading_device)
        {
            // Picks the first port descriptor whose Index equals the port number stored in the
            // header; if none matches, Port is set to null rather than left at its old value.
            List<EnumDescriptor> portVmList = device.PortNames.Where(p => p.Index == heading_device.port.port).ToList();
            device.Port = portVmList.Count > 0 ? portVmList.First() : null;
        }
        public virtual void ModelToVModelDeviceTimeoutAfterReceive(Device device, Theading_device heading_device)
        {
            device.TimeoutAfterReceiveModel = heading_device.port.timeout_after_receive;
        }
        public virtual void ModelToVModelDeviceDisablePoll(Device device, Theading_device heading_device)
        {
            // Convert.ToBoolean turns a numeric flag into false for zero and true for any other
            // value; the flag copies below follow the same rule.
            device.DisablePoll = Convert.ToBoolean(heading_device.port.disable_opros);
        }
        public virtual void ModelToVModelDeviceEnable101(Device device, Theading_device heading_device)
        {
            device.Enable101 = Convert.ToBoolean(heading_device.port.enable101);
        }
        public virtual void ModelToVModelDeviceSynch(Device device, Theading_device heading_device)
        {
            // The model stores a disable flag, so it is inverted here: disable_synh of 0 gives
            // EnableSynch true.
            device.EnableSynch = !Convert.ToBoolean(heading_device.port.disable_synh);
        }
        public virtual void ModelToVModelDeviceFarDeviceMaskOr(Device device, Theading_device heading_device)
        {
            device.FarDeviceMaskOr = Convert.ToBoolean(heading_device.port.far_device_mask_OR);
        }
        public virtual void ModelToVModelDeviceDisableTsOprosa(Device device, Theading_device heading_device)
        {
            device.DisableTsOprosa = Convert.ToBoolean(heading_device.port.TC_opr_disable);
        }
        public virtual void ModelToVModelDeviceDescription(Device device, Theading_device heading_device)
        {
            device.Description = heading_device.Description;
        }
        public virtual void ModelToVModelDeviceIec101(Device device, Theading_device heading_device)
        {
            // Without link tuning data the IEC 101 addressing fields are left as they are, not
            // reset.
            if (heading_device.link_tuning == null) return;

            device.DeviceAddress = heading_device.link_tuning.address_device;
            device.AsduAddress = heading_device.link_tuning.ASDU_address;
            device.LenChannelAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress);
            device.LenAsduAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress);
            device.LenCOT = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT);
            device.LenElementAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress);
        }
        public virtual void ModelToVModelDeviceReserve(Device device, Theading_device heading_device)
        {
            // name_device is a 1-based index into ListDevices, and 0 means no reserve.
            // ModelToVModelDevices adds a device only after this runs, and reserving devices go to
            // ListReserveDevices. So the index can only reach non-reserving devices that come
            // earlier in the header list. Example: with 3 devices already in ListDevices,
            // name_device 2 selects ListDevices[1], while name_device 4 falls into this branch.
            if (heading_device.name_device == 0 || heading_device.name_device > _viewModel.Devices.ListDevices.Count)
            {
                // Only ReserveDevice is cleared on this path; IsReserving is not touched.
                device.ReserveDevice = null;
                return;
            }
            // Setting IsReserving makes ModelToVModelDevices file this device in
            // ListReserveDevices instead of ListDevices.
            device.IsReserving = true;
            device.ReserveDevice = _viewModel.Devices.ListDevices[heading_device.name_device - 1];
        }
        public virtual void ModelToVModelDeviceNumParametersTs(Device device, Theading_device heading_device)
        {
            device.NumTs = heading_device.num_TC;
        }
        public virtual void ModelToVModelDeviceNumParametersTsOprosa(Device device, Theading_device heading_device)
        {
            device.NumTsOprosa = heading_device.num_TCoprosa;
        }
        public virtual void ModelToVModelDeviceNumParametersTi(Device device, Theading_device heading_device)
        {
            device.NumTi = heading_device.num_TI;
        }
        public virtual void ModelToVModelDeviceNumParametersTu(Device device, Theading_device heading_device)
        {
            device.NumTu = heading_device.num_TU;
        }
        public virtual void ModelToVModelDeviceNumParametersSp(Device device)
        {
            // Counts the entries of the SP conversion table whose lokal_adr equals this device's
            // DeviceIndex; the count is narrowed to ushort.
            device.NumSp = (ushort)_model.convert_table_SP.convert_adress_SP.Where(u => u.lokal_adr == device.DeviceIndex).ToList().Count;
        }
        public virtual void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            // Only these four polled types take their Ts, Ts-poll, Ti and Tu counts from the
            // header; other types keep whatever counts their object already holds.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.ModbusIed || device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
        }
        public virtual void ModelToVModelDeviceStartAdrTs(Device device, Theading_device heading_device)
        {
            // IEC 103 devices get a Ts start address of 0 regardless of the header; all other
            // types take TC_start_adr.
            if (device is Iec103Device)
            {
                device.StartAdrTs = 0;
                return;
            }
            device.StartAdrTs = heading_device.TC_start_adr;
        }
        public virtual void ModelToVModelDeviceStartAdrTsOprosa(Device device, Theading_device heading_device)
        {
            device.StartAdrTsOprosa = heading_device.TCoprosa_start_adr;
        }
        public virtual void ModelToVModelDeviceStartAdrTi(Device device, Theading_device heading_device)
        {
             // Same rule as for Ts: an IEC 103 device gets 0, and any other type gets the header's
             // TI start address.
             if (device is Iec103Device)
            {
                device.StartAdrTi = 0;
                return;
            }
            device.StartAdrTi = heading_device.TI_start_adr;
        }
        public virtual void ModelToVModelDeviceStartAdrTu(Device device, Theading_device heading_device)
        {
            device.StartAdrTu = heading_device.TU_start_adr;
        }
        public virtual void ModelToVModelDeviceStartAdrParameters(Device device, Theading_device heading_device)
        {
            ModelToVModelDeviceStartAdrTs(device, heading_device);
            ModelToVModelDeviceStartAdrTsOprosa(device, heading_device);
            ModelToVModelDeviceStartAdrTi(device, heading_device);
            ModelToVModelDeviceStartAdrTu(device, heading_device);
        }
        public virtual void ModelToVModelDeviceIP(Device device, Theading_device heading_device)
        {
            // A new address object is created on each call, so if neither source below has an
            // address, the device ends up with a default IpAddress2. The header's own
            // DeviceIpAddress takes precedence over the Ethernet device's address.
            device.IP = new IpAddress2();
            if (heading_device.DeviceIpAddress != null)
            {
                device.IP.IPstring = heading_device.DeviceIpAddress.IPstring;
            }
            else if (heading_device.EthernetDevice?.IP != null)
            {
                device.IP.IPstring = heading_device.EthernetDevice?.IP.IPstring;
            }
        }
        public virtual void ModelToVModelDevicePassword(Device device, Theading_device heading_device)
        {
            device.Password = heading_device.password;
        }
        public virtual void ModelToVModelDeviceGooseSubscriber(GooseDevice device, Theading_device heading_device)
        {
            var gooseSubscriber = heading_device.GooseSubscriber;
            // A device whose header has no Goose subscriber keeps its current values.
            if (gooseSubscriber == null)
                return;

            device.Ied = gooseSubscriber.IedName;
            device.Ld = gooseSubscriber.LogicalDeviceName;
            device.GoCBName = gooseSubscriber.Name;
            device.DataSet = gooseSubscriber.DataSet;
            device.GoID = gooseSubscriber.GooseId;
            device.ConfRev = gooseSubscriber.ConfRev;
            byte[] addPrefix = new byte[] { 0x01, 0x0C, 0xCD, 0x01 };
            // The destination MAC is four fixed prefix bytes followed by the bytes of
            // DstAddress.Addr as BitConverter returns them, which is in the machine's byte order
            // (low byte first on little-endian hosts).
            device.DstAddressAddr.MACstring = new MAC_adr(addPrefix.Concat(BitConverter.GetBytes(gooseSubscriber.DstAddress.Addr)).ToArray()).MACstring;
            // The VLAN field is read as an IEEE 802.1Q tag control value: the low 12 bits give the
            // VLAN id, bits 13 to 15 give the priority, and bit 12 is dropped. Example: 0xA005
            // gives VLAN id 5 and priority 5.
            device.DstAddressVLAN = (ushort)(gooseSubscriber.DstAddress.VLAN & 0xFFF);
            device.DstAddressPriority = (byte)((gooseSubscriber.DstAddress.VLAN >> 13) & 0x7);
            device.DstAddressAPPID = gooseSubscriber.DstAddress.APPID;
            device.IgnoreVlan = Convert.ToBoolean(gooseSubscriber.ignorVLAN);
            device.UseSrcAddr = Convert.ToBoolean(gooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring = gooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode = Convert.ToBoolean(gooseSubscriber.enableTestMode);
            device.CheckTime = Convert.ToBoolean(gooseSubscriber.checkTime);
            device.CheckTest = Convert.ToBoolean(gooseSubscriber.checkTest);
        }
        /// <summary>
        /// Copies one external Goose data point description into a parameter; the Id is mapped
        /// through Encs3mEXFeatures rather than copied.
        /// </summary>
        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameter(GooseSubscriberParameterAddress ExtParameter, TExternalParameter ExternalParameter)
        {
            ExtParameter.Id = Encs3mEXFeatures.GetGooseSubscriberIdExternalParameter(ExternalParameter.Id);
            ExtParameter.ObjectPath = ExternalParameter.ObjectPath;
            // 0xFF in a data set index means not set. The matching Enable flag is false for it,
            // but the raw 0xFF is still copied into the index property. The same pattern repeats
            // for stVal, q and t.
            ExtParameter.StructureDataSetIndexEnable = !(ExternalParameter.Structure_DataSetParameterIndex == 0xFF);
            ExtParameter.StructureDataSetIndex = ExternalParameter.Structure_DataSetParameterIndex;
            ExtParameter.ValuePath = ExternalParameter.ValuePath;
            ExtParameter.StValDataSetIndexEnable = !(ExternalParameter.StVal_DataSetParameterIndex == 0xFF);
            ExtParameter.StValDataSetIndex = ExternalParameter.StVal_DataSetParameterIndex;
            ExtParameter.QualityPath = ExternalParameter.QualityPath;
            ExtParameter.qDataSetIndexEnable = !(ExternalParameter.q_DataSetParameterIndex == 0xFF);
            ExtParameter.qDataSetIndex = ExternalParameter.q_DataSetParameterIndex;
            ExtParameter.TimePath = ExternalParameter.TimePath;
            ExtParameter.tDataSetIndexEnable = !(ExternalParameter.t_DataSetParameterIndex == 0xFF);
            ExtParameter.tDataSetIndex = ExternalParameter.t_DataSetParameterIndex;
        }
        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameters(GooseDevice device, Theading_device heading_device)
        {
            var gooseSubscriber = heading_device.GooseSubscriber;
            if (gooseSubscriber == null)
                return;

            // Ts parameters are matched by position to ExternalDI, and Ti parameters to
            // ExternalAI: parameter i takes entry i. Parameters beyond the end of the external
            // list keep their current values. External entries beyond the parameter count are
            // ignored.
            List<ParameterAddress> TsList = device.Parameters.Where(p => (p.ParameterType == ParameterTypeEnum.Ts)).ToList();
            for (int i = 0; i < TsList.Count; i++)
            {
                // Every Ts or Ti parameter of a Goose device must be a
                // GooseSubscriberParameterAddress; otherwise this cast throws
                // InvalidCastException.
                GooseSubscriberParameterAddress TsParam = (GooseSubscriberParameterAddress)(TsList[i]);
                if (gooseSubscriber.ExternalDI.Count > i)
                {
                    var TsExstParam = gooseSubscriber.ExternalDI[i];
                    ModelToVModelDeviceGooseSubscriberExternalParameter(TsParam, TsExstParam);
                }
            }

            List<ParameterAddress> TiList = device.Parameters.Where(p => (p.ParameterType == ParameterTypeEnum.Ti)).ToList();
            for (int i = 0; i < TiList.Count; i++)
            {
                GooseSubscriberParameterAddress TiParam = (GooseSubscriberParameterAddress)(TiList[i]);
                if (gooseSubscriber.ExternalAI.Count > i)
                {
                    var TiExstParam = gooseSubscriber.ExternalAI[i];
                    ModelToVModelDeviceGooseSubscriberExternalParameter(TiParam, TiExstParam);
                }
            }
        }
        /// <summary>
        /// The body is empty, so Modbus devices get only the common fields; since the method is
        /// virtual, a derived parser can add to it.
        /// </summary>
        public virtual void ModelToVModelDeviceModbusIed(ModbusDevice device, Theading_device heading_device)
        {

        }
        public virtual void ModelToVModelDeviceA1800(A1800Device device, Theading_device heading_device)
        {
            // A1800SynchMode is read from the port's ignorVLAN field as a zero-or-nonzero flag.
            device.A1800SynchMode = Convert.ToBoolean(heading_device.port.ignorVLAN);
        }
        public virtual void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The group number is stored zero-based and shown one-based, so a stored 0 becomes 1.
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
        }
        public virtual void ModelToVModelDeviceSirius(SiriusDevice device, Theading_device heading_device)
        {
            // RegisterOrder takes the port's ignorVLAN value unchanged.
            device.RegisterOrder = heading_device.port.ignorVLAN;
        }
        public virtual void ModelToVModelDeviceIec103AsduTsSetting(Iec103Device device, Theading_device heading_device)
        {
            // With reCreate, a new collection replaces the old one. Otherwise the existing
            // instance is emptied and refilled, so any holder of a reference to it sees the new
            // items.
            if (reCreate)
                device.ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            else
                device.ListAsduTs.Clear();

            // If the header has no Iec103Device, the lifted comparison with null is false, so the
            // loop never runs and the list stays empty.
            for (int i = 0; i < heading_device.Iec103Device?.asduTsSettings.num_ASDU12; i++)
            {
                Iec103AsduTs item = new Iec103AsduTs(device, _viewModel);
                item.AsduId = heading_device.Iec103Device.asduTsSettings.Asdu12Entries[i].ASDU;
                item.Address =  heading_device.Iec103Device.asduTsSettings.Asdu12Entries[i].Adr_element;
                device.ListAsduTs.Add(item);
            }
        }
        public virtual void ModelToVModelDeviceIec103AsduTiSetting(Iec103Device device, Theading_device heading_device)
        {
            if (reCreate)
                device.ListAsduTi = new ObservableCollection<Iec103AsduTi>();
            else
                device.ListAsduTi.Clear();

            for (int i = 0; i < heading_device.Iec103Device?.asduTiSettings.num_ASDU39; i++)
            {
                Iec103AsduTi item = new Iec103AsduTi(device, _viewModel);
                TASDU_103_3_9 i39 = heading_device.Iec103Device.asduTiSettings.Asdu39Entries[i];
                item.AsduId = i39.ASDU;
                item.Address = i39.Adr_element;
                // NumTi is assigned before the bit mapping below, which walks item.ListTi as it
                // stands after this assignment.
                item.NumTi = i39.num_TI;
                byte foundBitnum = 0;
                // Each Ti entry ii is mapped to the position of the (ii+1)-th set entry in the
                // mask, stored one-based. Example: Mask [0,1,0,1] gives Bit 2 for entry 0 and Bit
                // 4 for entry 1. foundBitnum lives outside this loop, so when the mask has fewer
                // set entries than ListTi, later entries repeat the last found position. Mask
                // [1,0] with two entries gives Bit 1 for both, and a mask with no set entry gives
                // Bit 1 everywhere.
                for (int ii = 0; ii < item.ListTi.Count; ii++)
                {
                    byte setBitsSeen = 0;
                    for (byte bitnum = 0; bitnum < i39.Mask.Count; bitnum++)
                    {
                        if (i39.Mask[bitnum] == 1)
                        {
                            if (setBitsSeen == ii)
                            {
                                foundBitnum = bitnum;
                                break;
                            }
                            setBitsSeen++;
                        }
                    }
                    item.ListTi[ii].Bit = (byte)(foundBitnum + 1);
                }
                device.ListAsduTi.Add(item);
            }
        }
        public virtual void ModelToVModelDeviceIec103(Iec103Device device, Theading_device heading_device)
        {
            ModelToVModelDeviceIec103AsduTsSetting(device, heading_device);
            ModelToVModelDeviceIec103AsduTiSetting(device, heading_device);
        }
        public virtual void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // Dispatches on Type and casts to the matching subclass. Each cast throws
            // InvalidCastException if the object is not the subclass its Type names, and types not
            // listed get no specific settings.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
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
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                // The cast makes overload resolution pick the Iec101Device version for the
                // 100-group settings. ModelToVModelDeviceMain calls the Device version, which
                // handles link tuning.
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
        }
        public virtual void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            ModelToVModelDeviceDescription(device, heading_device);
            ModelToVModelDevicePort(device, heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceEnable101(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
            ModelToVModelDeviceDisableTsOprosa(device, heading_device);
            // Called with a Device argument, this resolves to the link-tuning overload; the
            // Iec101Device overload runs later from ModelToVModelDeviceSpecific.
            ModelToVModelDeviceIec101(device, heading_device);
            // The reserve lookup reads ListDevices, so it depends on ModelToVModelDevices having
            // already added the earlier devices.
            ModelToVModelDeviceReserve(device, heading_device);
            ModelToVModelDeviceNumParameters(device, heading_device);
            ModelToVModelDeviceStartAdrParameters(device, heading_device);
            ModelToVModelDeviceIP(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            ModelToVModelDeviceSpecific(device, heading_device);
            // UpdateParameters runs last, after counts, start addresses and type-specific settings
            // are in place.
            device.UpdateParameters();
        }
        public virtual void ModelToVModelDevices()
        {
            // reCreate replaces the whole Devices container; otherwise both lists are cleared and
            // reused.
            if (reCreate)
                _viewModel.Devices = new Encs3mEX.ViewModel.Devices(_viewModel);
            else
            {
                _viewModel.Devices.ListDevices.Clear();
                _viewModel.Devices.ListReserveDevices.Clear();
            };

            for (int i = 0; i < _model.heading_devices.Count; i++)
            {
                // type_device is cast straight to the enum, and CreateDevice chooses the device
                // object for it. Header order is kept, which matters because reserve references
                // index into ListDevices as it grows.
                Encs3mEX.ViewModel.Device item = Encs3mEXFeatures.CreateDevice((TypePollingDeviceEnum)_model.heading_devices[i].type_device, _viewModel);
                ModelToVModelDeviceMain(item, _model.heading_devices[i]);
                // IsReserving is set only by ModelToVModelDeviceReserve, when a valid reserve
                // index is found.
                if (item.IsReserving)
                {
                    _viewModel.Devices.ListReserveDevices.Add(item);
                }
                else
                {
                    _viewModel.Devices.ListDevices.Add(item);
                }
            }
            // The context menu is rebuilt once, after every device has been placed.
            _viewModel.Devices.UpdateDeviceContextMenu();
        }
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_TU tu, byte table_index)
        {
            // A missing TU entry marks slot table_index with 0xFFFF. Address is reset to 0 only
            // for table 0, so a miss in another table keeps the address from an earlier call.
            // Otherwise the slot gets tu_index and Address is overwritten with adress_TU. Example:
            // tu_index 7 with adress_TU 120 in table 1 gives AddressesRtu[1] = 7 and Address 120.
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 0xFFFF;
                if(table_index == 0)
                    parameter.Address = 0;
            }
            else
            {
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }
    }
}
