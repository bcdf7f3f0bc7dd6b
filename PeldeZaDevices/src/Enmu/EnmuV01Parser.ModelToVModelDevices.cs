/*
 * Copies the device headings read from a configuration model into the view model's device objects.
 * ModelToVModelDevices is the entry point: it empties or replaces the device lists, builds a
 * device for each heading by its numeric type, and passes it through ModelToVModelDeviceMain. Main
 * runs shared setters and then type-specific setters in a fixed order, ending with
 * UpdateParameters. The reCreate flag decides whether collections are replaced with new instances
 * or cleared in place. The methods at the end resolve each parameter's TU (telecontrol) address
 * against the model's address conversion table.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {



        public virtual void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {

            // Parameter counts are mapped only for these five polling types, and other types keep
            // whatever counts they already have.
            if (device.Type == TypePollingDeviceEnum.Enmu03_3 || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.ModbusIed || device.Type == TypePollingDeviceEnum.Goose || device.Type == TypePollingDeviceEnum.SumInternal)
            {

                // The counts are set in the order TS, TS oprosa, TI, TU.
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);

            }


        }

        public virtual void ModelToVModelDeviceStartAdrTs(Device device, Theading_device heading_device)
        {


            // IEC 103, internal sum and internal DI devices always start TS addressing at 0 and
            // ignore the heading's start address, while every other type takes TC_start_adr from
            // the heading.
            if (device is Iec103Device|| device is SumInternalDevice || device is InternalDIDevice)
            {
                device.StartAdrTs = 0;
            }
            else
            {
                device.StartAdrTs = heading_device.TC_start_adr;
            }


        }
        public virtual void ModelToVModelDeviceStartAdrTsOprosa(Device device, Theading_device heading_device)
        {
            device.StartAdrTsOprosa = heading_device.TCoprosa_start_adr;

        }

        public virtual void ModelToVModelDeviceStartAdrTi(Device device, Theading_device heading_device)
        {
            // This zeroing covers IEC 103 and internal sum devices only, so internal DI devices
            // still take TI_start_adr from the heading.
            if (device is Iec103Device || device is SumInternalDevice)
            {
                device.StartAdrTi = 0;
            }
            else
            {
                device.StartAdrTi = heading_device.TI_start_adr;
            }



        }

        public virtual void ModelToVModelDeviceStartAdrTu(Device device, Theading_device heading_device)
        {

            device.StartAdrTu = heading_device.TU_start_adr;


        }

        public virtual void ModelToVModelDeviceStartAdrParameters(Device device, Theading_device heading_device)
        {

            // Sets only the TS, TS oprosa and TI start addresses, and the TU start address is not
            // set from here.
            ModelToVModelDeviceStartAdrTs(device, heading_device);
            ModelToVModelDeviceStartAdrTsOprosa(device, heading_device);
            ModelToVModelDeviceStartAdrTi(device, heading_device);


        }

        public virtual void ModelToVModelDeviceIP(Device device, Theading_device heading_device)
        {
            // A new IpAddress2 is always assigned, so nothing from an earlier mapping survives. If
            // neither address source below is present, the device keeps this default-constructed
            // address.
            device.IP = new IpAddress2();
            // The heading's own IP takes priority, and the Ethernet device's IP is used only when
            // the heading has none.
            if (heading_device.IP != null)
            {
                device.IP.IPstring = heading_device.IP.IPstring;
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

            // When the heading has no subscriber block, every GOOSE field on the device is left
            // unchanged.
            if (heading_device.GooseSubscriber != null)
            {

                device.Ied = heading_device.GooseSubscriber.Ied;
                device.Ld = heading_device.GooseSubscriber.Ld;
                device.GoCBName = heading_device.GooseSubscriber.Name;
                device.DataSet = heading_device.GooseSubscriber.DataSet;
                device.GoID = heading_device.GooseSubscriber.GoID;
                device.ConfRev = heading_device.GooseSubscriber.ConfRev;


                // Four fixed leading bytes of the destination MAC, and only the variable tail
                // comes from the stored address.
                Byte[] PrefixAddrMulticast = new Byte[] { 0x01, 0x0c, 0xcd, 0x01 };


                // The stored Addr value is converted with BitConverter, which uses machine byte
                // order, and its bytes are appended after the four prefix bytes to form the MAC
                // string.
                device.DstAddressAddr.MACstring = new MAC_adr(PrefixAddrMulticast.Concat(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr)).ToArray()).MACstring;
                // The VLAN field is packed like an 802.1Q tag: the low 12 bits hold the VLAN id
                // and bits 13 to 15 hold the priority. For 0xA005 the id is 0x005 and the priority
                // is (0xA005 >> 13) & 7 = 5. Bit 12 is dropped by both expressions.
                device.DstAddressVLAN = (UInt16)(heading_device.GooseSubscriber.DstAddress.VLAN & 0x0fff);
                device.DstAddressPriority = (Byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 7);
                device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;
                // Convert.ToBoolean on these numeric flags gives true for any non-zero value.
                device.IgnoreVlan = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
                device.UseSrcAddr = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
                device.SrcAddr.MACstring = heading_device.GooseSubscriber.SrcAddr.MACstring;
                device.EnableTestMode = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
                device.CheckTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
                device.CheckTest = Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);


            }


        }

        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameter(GooseSubscriberParameterAddress ExtParameter, TExternalParameter ExternalParameter)
        {

            // The stored id is converted to the view model's id through EnmuFeatures instead of
            // being copied as is.
            ExtParameter.Id = EnmuFeatures.GetGooseSubscriberIdExternalParameter(ExternalParameter.Id);
            ExtParameter.ObjectPath = ExternalParameter.ObjectPath;
            // An index of 0xff means the data set index is not used. The Enable flag becomes
            // false, but the raw 0xff is still copied into the index property.
            ExtParameter.StructureDataSetIndexEnable = !(ExternalParameter.Structure_DataSetParameterIndex == 0xff);
            ExtParameter.StructureDataSetIndex = ExternalParameter.Structure_DataSetParameterIndex;
            ExtParameter.ValuePath = ExternalParameter.ValuePath;
            ExtParameter.StValDataSetIndexEnable = !(ExternalParameter.StVal_DataSetParameterIndex == 0xff);
            ExtParameter.StValDataSetIndex = ExternalParameter.StVal_DataSetParameterIndex;
            ExtParameter.QualityPath = ExternalParameter.QualityPath;
            ExtParameter.qDataSetIndexEnable = !(ExternalParameter.q_DataSetParameterIndex == 0xff);
            ExtParameter.qDataSetIndex = ExternalParameter.q_DataSetParameterIndex;
            ExtParameter.TimePath = ExternalParameter.TimePath;
            ExtParameter.tDataSetIndexEnable = !(ExternalParameter.t_DataSetParameterIndex == 0xff);
            ExtParameter.tDataSetIndex = ExternalParameter.t_DataSetParameterIndex;


        }
        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameters(GooseDevice device, Theading_device heading_device)
        {

            if (heading_device.GooseSubscriber != null)
            {


                // TS parameters are paired with ExternalDI entries by position. Parameters beyond
                // the list length keep their current values, and extra list entries are ignored.
                var ts = device.Parameters.Where(p => p.ParameterType is ParameterTypeEnum.Ts).ToList();

                for (int i = 0; i < ts.Count; i++)
                {
                    // The cast requires every TS parameter of a GOOSE device to be a
                    // GooseSubscriberParameterAddress, otherwise it throws InvalidCastException.
                    GooseSubscriberParameterAddress ExtParameter = (GooseSubscriberParameterAddress)ts[i];
                    if (heading_device.GooseSubscriber.ExternalDI.Count > i)
                    {

                        TExternalParameter ExternalParameter = heading_device.GooseSubscriber.ExternalDI[i];
                        ModelToVModelDeviceGooseSubscriberExternalParameter(ExtParameter, ExternalParameter);


                    }


                }


                // TI parameters are paired by position with ExternalAI entries, using the same
                // rules as the TS pass above.
                var ti = device.Parameters.Where(p => p.ParameterType is ParameterTypeEnum.Ti).ToList();

                for (int i = 0; i < ti.Count; i++)
                {
                    GooseSubscriberParameterAddress ExtParameter = (GooseSubscriberParameterAddress)ti[i];
                    if (heading_device.GooseSubscriber.ExternalAI.Count > i)
                    {

                        TExternalParameter ExternalParameter = heading_device.GooseSubscriber.ExternalAI[i];
                        ModelToVModelDeviceGooseSubscriberExternalParameter(ExtParameter, ExternalParameter);


                    }


                }






            }

        }

        public virtual void ModelToVModelDeviceModbusIed(ModbusDevice device, Theading_device heading_device)
        {


        }

        public virtual void ModelToVModelDeviceA1800(A1800Device device, Theading_device heading_device)
        {

            // The A1800 synch mode is stored in the port's ignorVLAN field, and any non-zero value
            // reads as true.
            device.A1800SynchMode = Convert.ToBoolean(heading_device.port.ignorVLAN);

        }


        public virtual void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The model stores the group number zero-based and the view model shows it one-based,
            // so 0 becomes 1. In the default unchecked context a stored 255 wraps to 0 in the byte
            // cast.
            device.Number100Group = (Byte)(heading_device.port.nomer100_gr+1);
        }

        public virtual void ModelToVModelDeviceSirius(SiriusDevice device, Theading_device heading_device)
        {
            device.RegisterOrder = heading_device.port.ignorVLAN;
        }

        public virtual void ModelToVModelDeviceIec103AsduTsSetting(Iec103Device device, Theading_device heading_device)
        {
            // When reCreate is false the existing collection is cleared instead of replaced, so
            // anything holding a reference to it sees the new contents.
            if (reCreate)
            {
                device.ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            }
            else
            {
                device.ListAsduTs.Clear();
            }

            // Exactly num_ASDU12 entries are read from ASDU103_1_2, so that count must not exceed
            // the array's length.
            for (int i = 0; i < heading_device.asduTsSettings.num_ASDU12; i++)
            {
                Iec103AsduTs asduTs = new Iec103AsduTs(device, _viewModel);
                asduTs.AsduId = heading_device.asduTsSettings.ASDU103_1_2[i].ASDU;
                asduTs.Address = heading_device.asduTsSettings.ASDU103_1_2[i].Adr_element;

                device.ListAsduTs.Add(asduTs);
            }


        }
        public virtual void ModelToVModelDeviceIec103AsduTiSetting(Iec103Device device, Theading_device heading_device)
        {
            if (reCreate)
            {
                device.ListAsduTi = new ObservableCollection<Iec103AsduTi>();
            }
            else
            {
                device.ListAsduTi.Clear();
            }

            for (int i = 0; i < heading_device.asduTiSettings.num_ASDU39; i++)
            {
                Iec103AsduTi asduTi = new Iec103AsduTi(device, _viewModel);
                var ASDU_103_3_9 = heading_device.asduTiSettings.ASDU103_3_9[i];
                asduTi.AsduId = ASDU_103_3_9.ASDU;
                asduTi.Address = ASDU_103_3_9.Adr_element;
                asduTi.NumTi = ASDU_103_3_9.num_TI;

                // This variable is declared outside the slot loop. When the mask has fewer set
                // entries than the slot number requires, the slot gets the previous slot's bit
                // plus one, or 1 for the first slot.
                Byte bit = 0;
                // For each TI slot j, this finds the position of the (j+1)-th mask entry equal to
                // 1 and stores it one-based. For mask [0,1,0,1], slot 0 gets Bit 2 and slot 1 gets
                // Bit 4.
                for (int j = 0; j < asduTi.ListTi.Count; j++)
                {
                    Byte count = 0;
                    for (byte b = 0; b < ASDU_103_3_9.mask.Count; b++)
                    {
                        if (ASDU_103_3_9.mask[b] == 1)
                        {
                            if (count == j)
                            {
                                bit = b;
                                break;
                            }
                            else
                            {
                                count++;
                            }
                        }
                    }

                    asduTi.ListTi[j].Bit = (byte)(bit + 1);
                }
                
                device.ListAsduTi.Add(asduTi);
            }
        }

        public virtual void ModelToVModelDeviceIec103(Iec103Device device, Theading_device heading_device)
        {
            ModelToVModelDeviceIec103AsduTsSetting(device, heading_device);
            ModelToVModelDeviceIec103AsduTiSetting(device, heading_device);
        }

        public virtual void ModelToVModelDeviceCe6850m(Ce6850mDevice device, Theading_device heading_device)
        {
            device.AddressASCII = heading_device.addressAscii;
        }

        public virtual void ModelToVModelDeviceInternalDI(InternalDIDevice device, Theading_device heading_device)
        {
            // Each DO/DI slot is linked to the used TS parameter whose first RTU address equals
            // the heading's internal TU sequence element at the same position. If none matches,
            // FirstOrDefault leaves the slot with null. Slots past the end of the sequence are
            // left untouched.
            for (int i = 0; i < device.ListParametersDO_DI.Count; i++)
            {
                List<ParameterAddress> listTsAddr = _viewModel.ChannelsAdressing.ParametersAdressing
                    .Where(p => p.ParameterType is ParameterTypeEnum.Ts)
                    .Where(p => p.IsUse)
                    .ToList();

                if (i < heading_device.sequence_internal_TU.Adr_element.Count)
                {
                    device.ListParametersDO_DI[i].Parameter = listTsAddr
                    .Where(p => p.AddressesRtu[0] == heading_device.sequence_internal_TU.Adr_element[i])
                    .ToList()
                    .FirstOrDefault();
                }
            }

            // Electrical settings come from the model-wide TC_adj table, paired by position with
            // this device's TS parameters. If TC_adj is null, the lifted comparison is false and
            // nothing is assigned.
            var ts = device.Parameters.Where(p => p is InternalDIDeviceParameterAddressTs).ToList();
            for (int i = 0; i < ts.Count; i++)
            {
                if (i < _model.TC_adj?.Count)
                {
                    InternalDIDeviceParameterAddressTs ExtParameter = (InternalDIDeviceParameterAddressTs)ts[i];
                    ExtParameter.VoltageOFF = _model.TC_adj[i].TC_OFF_Voltage;

                    ExtParameter.VoltageON = _model.TC_adj[i].TC_ON_Voltage;


                    ExtParameter.InrushReArmVoltage = _model.TC_adj[i].Inrush_re_arm_Voltage;

                    ExtParameter.InrushCurrentVoltage = _model.TC_adj[i].Inrush_current_Voltage;

                    ExtParameter.DutyCycleInrushCurrent = _model.TC_adj[i].duty_cycle_inrush_current;


                    ExtParameter.InrushCurrentTime = _model.TC_adj[i].Inrush_current_time;

                    ExtParameter.InrushCurrent = _model.TC_adj[i].Inrush_current;

                    ExtParameter.BiasCurrent = _model.TC_adj[i].Bias_current;
                    ExtParameter.EnableFASTmode = Convert.ToBoolean(_model.TC_adj[i].enable_FAST_mode);
                }
            }
        }

        public virtual void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {


            // Shared settings are applied first and type-specific ones afterwards. The parameter
            // counts are set before the start addresses, and UpdateParameters runs only after all
            // of them, so it sees the final values.
            ModelToVModelDeviceDescription(device, heading_device);
            ModelToVModelDevicePort(device, heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceEnable101(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);

            ModelToVModelDeviceDisableTsOprosa(device, heading_device);

            ModelToVModelDeviceIec101(device, heading_device);


            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber(device as GooseDevice, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed(device as ModbusDevice, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800(device as A1800Device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius(device as SiriusDevice, heading_device);
			}
            else if (device.Type == TypePollingDeviceEnum.Enmu03_3)
            {
                ModelToVModelDeviceIec101(device as Iec101Device, heading_device);
            }

            ModelToVModelDeviceReserve(device, heading_device);


            ModelToVModelDeviceNumParameters(device, heading_device);
            ModelToVModelDeviceStartAdrParameters(device, heading_device);


            // GOOSE devices take their addressing from the subscriber block instead of an IP, so
            // the IP mapping is skipped for them.
            if (device.Type != TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceIP(device, heading_device);
            }


            ModelToVModelDevicePassword(device, heading_device);


            // The GOOSE external parameters are mapped after the counts and start addresses have
            // been set, because they are read from the device's current Parameters list.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriberExternalParameters(device as GooseDevice, heading_device);
            }

            

            if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103(device as Iec103Device, heading_device);
            }
            
            if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m(device as Ce6850mDevice, heading_device);
            }

            device.UpdateParameters();
        }

        public virtual void ModelToVModelDevices()
        {
            // With reCreate the whole Devices container is replaced. Otherwise only its two lists
            // are emptied and the same container is kept.
            if (reCreate)
            {
                _viewModel.Devices = new ViewModel.Devices(_viewModel);
            }
            else
            {
                _viewModel.Devices.ListDevices.Clear();
                _viewModel.Devices.ListReserveDevices.Clear();

            }



            for (int i = 0; i < _model.heading_devices.Count; i++)
            {
                // The heading's raw type_device number is cast to the polling enum, and
                // EnmuFeatures builds the matching device subclass from it.
                Device device = EnmuFeatures.CreateDevice((TypePollingDeviceEnum)_model.heading_devices[i].type_device, _viewModel);
				ModelToVModelDeviceMain(device, _model.heading_devices[i]);

                // IsReserving is read only after the full mapping, so it reflects the values
                // copied from the heading. Each device lands in exactly one of the two lists, in
                // heading order.
                if (device.IsReserving)
                {
                    _viewModel.Devices.ListReserveDevices.Add(device);
                }
                else
                {
                    _viewModel.Devices.ListDevices.Add(device);

                }
            }

            // The context menu is rebuilt once, after both lists are complete.
            _viewModel.Devices.UpdateDeviceContextMenu();
        }

        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddress parameter, UInt16 tu_index, Tconvert_adress_TU tu, byte table_index)
        {

            // A missing TU entry is recorded as 0xffff in this table slot. The displayed Address
            // is reset to 0 only for table 0, so secondary tables keep the Address already set
            // from table 0.
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 0xffff;
                if (table_index == 0)
                {

                    parameter.Address = 0;
                }



            }
            else
            {
                // Stores the entry's index in the full conversion table together with its TU
                // address.
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;

            }

        }

        public virtual Tconvert_adress_TU ModelToVModelDeviceParameterTuSpecificFindTU(Device device, List<ParameterAddress> Parameters, int j, List<Tconvert_adress_TU> ListTu, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];

            // When the device cannot set TU addresses, the parameter's existing Address selects
            // the first entry with the same adress_TU. Reassigning ListTu here only changes the
            // local reference, not the caller's list.
            if (device.CanSetTuAddress == false)
            {

                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();


                if (ListTu.Count > 0)
                {
                    return ListTu.First();
                }
            }
            else
            {
                if (table_index > 0)
                {
                    // For secondary tables, entries with the same TU address are handed out by the
                    // parameter's rank among parameters sharing that address. If parameters P0, P1
                    // and P2 have Address 5, 5 and 7 and two entries carry 5, P1 gets the second
                    // entry. A rank past the end of the list gives null.
                    var findList = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();
                    if (findList.Count > 0)
                    {
                        List<ParameterAddress> findListParameter = Parameters.Where(p => p.Address == parameter.Address).ToList();
                        int indexTu = findListParameter.IndexOf(parameter);



                        if (findList.Count > indexTu)
                        {
                            // IndexOf returns -1 when the parameter is not found, and this clamps
                            // it to the first entry.
                            indexTu = indexTu < 0 ? 0 : indexTu;
                            return findList[indexTu];
                        }
                    }
                    else
                    {
                        // An unaddressed parameter takes the first entry whose TU address no
                        // parameter in the list uses yet.
                        if (parameter.Address == 0)
                        {
                            for (int i = 0; i < ListTu.Count; i++)
                            {
                                var suchTU = Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList();
                                if (suchTU.Count == 0)
                                {
                                    return ListTu[i];

                                }

                            }
                        }
                    }

                }


                else
                {
                    // For table 0 the entry is picked by the parameter's position j in the
                    // filtered list, and it is null when the list is shorter.
                    if (ListTu.Count > j)
                    {
                        return ListTu[j];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }


        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device, List<ParameterAddress> Parameters, int j, ObservableCollection<Tconvert_adress_TU> convert_adress, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];
         

            // Only conversion entries whose lokal_adr matches this device's index are candidates.
            var ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();



            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, ListTu, table_index);
            // The index is taken from the full conversion table, not the filtered list. When tu is
            // null this cast holds 0xffff, but the null branch of the address setter does not use
            // it.
            ushort tu_index = (ushort)convert_adress.IndexOf(tu);




            ModelToVModelDeviceParameterTuAddress(parameter, tu_index, tu, table_index);

            // All of the parameter's channel addresses are enabled whether or not a TU entry was
            // found.
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }
    }
}
