/*
 * Fills the editor-side device objects from the parsed configuration records, one Theading_device
 * per device. ModelToVModelDevices drives the process: it resets the device lists, creates a
 * device for each record by its type code and runs ModelToVModelDeviceMain on it. Main copies the
 * fields common to all devices, then ModelToVModelDeviceSpecific dispatches on device.Type to the
 * type-specific converters. The reCreate flag and the _viewModel device lists are shared state:
 * reserve links are resolved against devices already converted, so record order matters. The last
 * two methods pair TU parameters with TU address-table entries.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        /// <summary>
        ///     Преобразование модели Port в VModel Port
        /// </summary>
        public virtual void ModelToVModelDevicePort(
            Device device,
            Theading_device heading_device
        )
        {
            // The port is looked up by Index among the device's PortNames. If several entries
            // share the index, the first one wins. If none matches, Port becomes null.
            var matchingPorts = device.PortNames.Where(p => p.Index == heading_device.port.port).ToList();
            device.Port = matchingPorts.Count > 0 ? matchingPorts.First() : null;
        }

        /// <summary>
        ///     Преобразование модели Timeout в VModel Timeout
        /// </summary>
        public virtual void ModelToVModelDeviceTimeoutAfterReceive(
            Device device,
            Theading_device heading_device
        )
        {
            // The value is copied unchanged, with no range check or unit conversion.
            device.TimeoutAfterReceiveModel =
                heading_device.port.timeout_after_receive;
        }

        /// <summary>
        ///     Преобразование модели Disable Poll в VModel Disable Poll
        /// </summary>
        public virtual void ModelToVModelDeviceDisablePoll(
            Device device,
            Theading_device heading_device
        )
        {
            // Convert.ToBoolean is used for every flag in this file, so a numeric source field
            // reads as true for any nonzero value.
            device.DisablePoll = Convert.ToBoolean(heading_device.port.disable_opros);
        }

        /// <summary>
        ///     Преобразование модели enable101 в VModel enable101
        /// </summary>
        public virtual void ModelToVModelDeviceEnable101(
            Device device,
            Theading_device heading_device
        )
        {
            device.Enable101 = Convert.ToBoolean(heading_device.port.enable101);
        }

        /// <summary>
        ///     Преобразование модели Synch в VModel Synch
        /// </summary>
        public virtual void ModelToVModelDeviceSynch(
            Device device,
            Theading_device heading_device
        )
        {
            // The sense is inverted here: a nonzero disable_synh gives EnableSynch = false, and
            // zero gives true.
            device.EnableSynch = !Convert.ToBoolean(heading_device.port.disable_synh);
        }

        /// <summary>
        ///     Преобразование модели FarDeviceMaskOr в VModel FarDeviceMaskOr
        /// </summary>
        public virtual void ModelToVModelDeviceFarDeviceMaskOr(
            Device device,
            Theading_device heading_device
        )
        {
            device.FarDeviceMaskOr =
                Convert.ToBoolean(heading_device.port.far_device_mask_OR);
        }

        /// <summary>
        ///     Преобразование модели DisableTsOprosa в VModel DisableTsOprosa
        /// </summary>
        public virtual void ModelToVModelDeviceDisableTsOprosa(
            Device device,
            Theading_device heading_device
        )
        {
            device.DisableTsOprosa =
                Convert.ToBoolean(heading_device.port.TC_opr_disable);
        }

        /// <summary>
        ///     Преобразование модели Reserve в VModel Reserve
        /// </summary>
        public virtual void ModelToVModelDeviceReserve(
            Device device,
            Theading_device heading_device
        )
        {
            // name_device is a 1-based index into ListDevices, and 0 means no reserve. The list
            // only holds non-reserving devices that ModelToVModelDevices has already added, so a
            // record can only point to an earlier device. For example, name_device 2 picks
            // ListDevices[1], the second non-reserving device converted so far. Out-of-range
            // values are treated like 0.
            if (heading_device.name_device == 0 ||
                heading_device.name_device > _viewModel.Devices.ListDevices.Count)
            {
                device.ReserveDevice = null;
            }
            else
            {
                // IsReserving is set only on this branch; the other branch leaves it as it was.
                // ModelToVModelDevices reads this flag to decide which list the device goes into.
                device.IsReserving = true;
                device.ReserveDevice =
                    _viewModel.Devices.ListDevices[heading_device.name_device - 1];
            }
        }

        /// <summary>
        ///     Преобразование модели количества параметров в VModel количества параметров
        ///     Таблица ТС
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTs(
            Device device,
            Theading_device heading_device
        )
        {
            device.NumTs = heading_device.num_TC;
        }

        /// <summary>
        ///     Преобразование модели количества параметров в VModel количества параметров
        ///     Таблица ТС Опроса
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTsOprosa(
            Device device,
            Theading_device heading_device
        )
        {
            device.NumTsOprosa = heading_device.num_TCoprosa;
        }

        /// <summary>
        ///     Преобразование модели количества параметров в VModel количества параметров
        ///     Таблица ТИ
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTi(
            Device device,
            Theading_device heading_device
        )
        {
            device.NumTi = heading_device.num_TI;
        }

        /// <summary>
        ///     Преобразование модели количества параметров в VModel количества параметров
        ///     Таблица ТУ
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersTu(
            Device device,
            Theading_device heading_device
        )
        {
            device.NumTu = heading_device.num_TU;
        }

        /// <summary>
        ///     Преобразование модели num параметров в VModel num параметров
        /// </summary>
        public virtual void ModelToVModelDeviceNumParameters(
            Device device,
            Theading_device heading_device
        )
        {
            // Only these four types take their TS, polled-TS, TI and TU counts from the record.
            // Every other type keeps whatever counts the device had when it was created.
            if (device.Type == TypePollingDeviceEnum.Eth ||
                device.Type == TypePollingDeviceEnum.Iec103Ied ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);

                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);

                ModelToVModelDeviceNumParametersTi(device, heading_device);

                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
        }

        /// <summary>
        ///     Преобразование модели Start Address TS в VModel Start Address TS
        /// </summary>
        public virtual void ModelToVModelDeviceStartAdrTs(
            Device device,
            Theading_device heading_device
        )
        {
            // These checks use `is`, so subclasses of Iec103Device or SumInternalDevice also get
            // 0, whatever TC_start_adr holds.
            if (device is Iec103Device || device is SumInternalDevice)
            {
                device.StartAdrTs = 0;
            }
            else
            {
                device.StartAdrTs = heading_device.TC_start_adr;
            }
        }

        /// <summary>
        ///     Преобразование модели Start Address TS Opr в VModel Start Address TS Opr
        /// </summary>
        public virtual void ModelToVModelDeviceStartAdrTsOprosa(
            Device device,
            Theading_device heading_device
        )
        {
            // Unlike the TS and TI start addresses, this one is copied for every device type.
            device.StartAdrTsOprosa = heading_device.TCoprosa_start_adr;
        }

        /// <summary>
        ///     Преобразование модели Start Address TI в VModel Start Address TI
        /// </summary>
        public virtual void ModelToVModelDeviceStartAdrTi(
            Device device,
            Theading_device heading_device
        )
        {
            // This mirrors ModelToVModelDeviceStartAdrTs: for the same two device classes, the TI
            // start address is forced to 0.
            if (device is Iec103Device || device is SumInternalDevice)
            {
                device.StartAdrTi = 0;
            }
            else
            {
                device.StartAdrTi = heading_device.TI_start_adr;
            }
        }

        /// <summary>
        ///     Преобразование модели Start Address Parameters в VModel Start Address Parameters
        /// </summary>
        public virtual void ModelToVModelDeviceStartAdrParameters(
            Device device,
            Theading_device heading_device
        )
        {
            ModelToVModelDeviceStartAdrTs(device, heading_device);

            ModelToVModelDeviceStartAdrTsOprosa(device, heading_device);

            ModelToVModelDeviceStartAdrTi(device, heading_device);
        }

        /// <summary>
        ///     Преобразование модели IP в VModel IP
        /// </summary>
        public virtual void ModelToVModelDeviceIP(
            Device device,
            Theading_device heading_device
        )
        {
            // A new IpAddress2 is assigned on every call, so no earlier address is kept. The
            // record's own IP is used first, and the Ethernet sub-record's IP only when the
            // record's own is null. If both are null, the new object is left at its defaults.
            device.IP = new IpAddress2();
            if (heading_device.IP != null)
            {
                device.IP.IPstring =
                    heading_device.IP.IPstring;
            }
            else if (heading_device.EthernetDevice?.IP != null)
            {
                device.IP.IPstring =
                    heading_device.EthernetDevice?.IP.IPstring;
            }
        }

        /// <summary>
        ///     Преобразование модели Password в VModel Password
        /// </summary>
        public virtual void ModelToVModelDevicePassword(
            Device device,
            Theading_device heading_device
        )
        {
            device.Password = heading_device.password;
        }

        /// <summary>
        ///     Преобразование модели поля МЭК 101 в VModel поля МЭК 101
        /// </summary>
        public virtual void ModelToVModelDeviceIec101(
            Device device,
            Theading_device heading_device
        )
        {
            // Without link-tuning data, all of the IEC 101 addressing fields below keep their
            // current values.
            if (heading_device.link_tuning == null)
            {
                return;
            }

            device.DeviceAddress = heading_device.link_tuning.address_device;
            device.AsduAddress = heading_device.link_tuning.ASDU_address;
            // The four length fields are stored as flags. Each one is true when the matching
            // tuning value converts to true.
            device.LenChannelAddress =
                Convert.ToBoolean(heading_device.link_tuning.tuning
                    .Len_of_chanel_adress);
            device.LenAsduAddress =
                Convert.ToBoolean(heading_device.link_tuning.tuning
                    .Len_of_ASDU_adress);
            device.LenCOT = Convert.ToBoolean(heading_device.link_tuning.tuning
                .Len_of_COT);
            device.LenElementAddress =
                Convert.ToBoolean(heading_device.link_tuning.tuning
                    .Len_of_element_adress);
        }

        /// <summary>
        ///     Преобразование модели поля МЭК 101 в VModel поля МЭК 101
        /// </summary>
        public virtual void ModelToVModelDeviceIec101(
            Iec101Device Device,
            Theading_device heading_device
        )
        {
            // This overload takes Iec101Device, so ModelToVModelDeviceSpecific reaches it only for
            // Eth devices. The Main call, whose argument is typed as Device, binds to the overload
            // above instead.
            Device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The group number is stored 0-based and shown 1-based: a stored 0 becomes 1. The cast
            // to byte wraps, so a stored 255 would become 0.
            Device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
        }

        /// <summary>
        /// Copies the GOOSE subscription settings from the subscriber record. Nothing is copied if
        /// the record has none.
        /// </summary>
        public virtual void
            ModelToVModelDeviceGooseSubscriber(GooseDevice device,
                Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }

            device.Ied = heading_device.GooseSubscriber.Ied;
            device.Ld = heading_device.GooseSubscriber.Ld;
            device.GoCBName = heading_device.GooseSubscriber.Name;
            device.DataSet = heading_device.GooseSubscriber.DataSet;
            device.GoID = heading_device.GooseSubscriber.GoID;
            device.ConfRev = heading_device.GooseSubscriber.ConfRev;
            // The destination MAC is built from these four fixed bytes followed by the bytes of
            // DstAddress.Addr. BitConverter gives those bytes in the machine's byte order, which
            // is least significant first on little-endian platforms.
            var macPrefix = new byte[] { 0x01, 0x0C, 205, 0x01 };

            device.DstAddressAddr.MACstring =
                new MAC_adr(macPrefix.Concat(
                        BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr))
                       .ToArray())
                   .MACstring;
            // The low 12 bits of the VLAN field give the VLAN id, and bits 13–15 give the
            // priority; bit 12 is not read. For example, 0xA005 gives VLAN 5 and priority (0xA005
            // >> 13) & 7 = 5.
            device.DstAddressVLAN = (ushort)(heading_device.GooseSubscriber.DstAddress
                                                .VLAN & 0xFFF);
            device.DstAddressPriority =
                (byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 7);
            device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;
            device.IgnoreVlan =
                Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr =
                Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring =
                heading_device.GooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode =
                Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
            device.CheckTime =
                Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
            device.CheckTest =
                Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);
        }

        /// <summary>
        /// Copies one external DI or AI entry into a parameter's address block, after passing the
        /// Id through Encm3V5Features.GetGooseSubscriberIdExternalParameter.
        /// </summary>
        public virtual void
            ModelToVModelDeviceGooseSubscriberExternalParameter(
                GooseSubscriberParameterAddressBase Base, TExternalParameter ExternalParameter
            )
        {
            Base.Id = Encm3V5Features.GetGooseSubscriberIdExternalParameter(
                ExternalParameter.Id);
            Base.ObjectPath = ExternalParameter.ObjectPath;
            // A data-set index of 255 means the index is not used. Each enable flag is true
            // exactly when its index differs from 255. The raw index is copied even when it is
            // 255.
            Base.StructureDataSetIndexEnable =
                !(ExternalParameter.Structure_DataSetParameterIndex == 255);
            Base.StructureDataSetIndex =
                ExternalParameter.Structure_DataSetParameterIndex;
            Base.ValuePath =
                ExternalParameter.ValuePath;
            Base.StValDataSetIndexEnable =
                !(ExternalParameter.StVal_DataSetParameterIndex == 255);
            Base.StValDataSetIndex =
                ExternalParameter.StVal_DataSetParameterIndex;
            Base.QualityPath =
                ExternalParameter.QualityPath;
            Base.qDataSetIndexEnable =
                !(ExternalParameter.q_DataSetParameterIndex == 255);
            Base.qDataSetIndex =
                ExternalParameter.q_DataSetParameterIndex;
            Base.TimePath =
                ExternalParameter.TimePath;
            Base.tDataSetIndexEnable =
                !(ExternalParameter.t_DataSetParameterIndex == 255);
            Base.tDataSetIndex =
                ExternalParameter.t_DataSetParameterIndex;
        }

        /// <summary>
        /// Pairs the device's parameters with the subscriber's external lists by position: the i-th
        /// TS parameter gets ExternalDI[i], and the i-th TI parameter gets ExternalAI[i].
        /// </summary>
        public virtual void
            ModelToVModelDeviceGooseSubscriberExternalParameters(
                GooseDevice device,
                Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }

            // Each TS parameter is cast to GooseSubscriberParameterAddressTs, so any other class
            // here would throw InvalidCastException.
            var listts = device.Parameters
                               .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                               .ToList();
            for (var i = 0; i < listts.Count; i++)
            {
                var GooseParameter =
                    (GooseSubscriberParameterAddressTs)listts[i];
                // A parameter with no matching external entry keeps its address block unchanged,
                // and surplus external entries are ignored.
                if (heading_device.GooseSubscriber.ExternalDI.Count > i)
                {
                    var ExternalParameter =
                        heading_device.GooseSubscriber.ExternalDI[i];

                    ModelToVModelDeviceGooseSubscriberExternalParameter(
                        GooseParameter.Base, ExternalParameter);
                }
            }

            var listti = device.Parameters
                               .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                               .ToList();
            for (var i = 0; i < listti.Count; i++)
            {
                // TI parameters are cast to the base GooseSubscriberParameterAddress type, not the
                // TS-specific class.
                var GooseParameter =
                    (GooseSubscriberParameterAddress)listti[i];
                if (heading_device.GooseSubscriber.ExternalAI.Count > i)
                {
                    var ExternalParameter =
                        heading_device.GooseSubscriber.ExternalAI[i];

                    ModelToVModelDeviceGooseSubscriberExternalParameter(
                        GooseParameter.Base, ExternalParameter);
                }
            }
        }

        /// <summary>
        ///     Преобразование модели поля modbus_ied в VModel поля modbus_ied
        /// </summary>
        public virtual void
            ModelToVModelDeviceModbusIed(ModbusDevice device,
                Theading_device heading_device)
        {
            // The port fields named ignorVLAN, useSrcAddr and enableTestMode carry Modbus TU
            // settings here. Only TuMode goes through Convert.ToBoolean; the other two are
            // assigned directly.
            device.TuType = heading_device.port.ignorVLAN;
            device.TuMode = Convert.ToBoolean(heading_device.port.useSrcAddr);
            device.TuInverse =
                heading_device.port.enableTestMode;
        }

        /// <summary>
        ///     Преобразование модели поля 1800 в VModel поля 1800
        /// </summary>
        public virtual void ModelToVModelDeviceA1800(A1800Device device,
            Theading_device heading_device
        )
        {
            // A1800 devices read their synch mode from the same port field that Modbus uses for
            // TuType.
            device.A1800SynchMode =
                Convert.ToBoolean(heading_device.port.ignorVLAN);
        }

        /// <summary>
        ///     Преобразование модели поля сириуса в VModel поля сириуса
        /// </summary>
        public virtual void ModelToVModelDeviceSirius(SiriusDevice device,
            Theading_device heading_device
        )
        {
            // Sirius devices also read their register order from the port's ignorVLAN field,
            // copied as is.
            device.RegisterOrder = heading_device.port.ignorVLAN;
        }

        /// <summary>
        ///     Преобразование модели поля внутреннего в VModel поля внутреннего
        /// </summary>
        public virtual void ModelToVModelDeviceInternal(
            InternalDevice device,
            Theading_device heading_device
        )
        {
            // Internal devices also read their TU type from the port's ignorVLAN field, copied as
            // is.
            device.InternalTuType = heading_device.port.ignorVLAN;
        }

        /// <summary>
        ///     Преобразование модели поля 103 в VModel поля 103
        /// </summary>
        public virtual void ModelToVModelDeviceIec103AsduTsSetting(
            Iec103Device device,
            Theading_device heading_device
        )
        {
            // When reCreate is true, a new collection replaces the old one. Otherwise the existing
            // collection is cleared in place, so any reference already held to it sees the rebuilt
            // contents.
            if (reCreate)
            {
                device.ListAsduTs =
                    new ObservableCollection<Iec103AsduTs>();
            }
            else
            {
                device.ListAsduTs.Clear();
            }

            // Only the first num_ASDU12 entries of ASDU103_1_2 are read. A count larger than the
            // array would throw.
            for (var i = 0;
                 i < heading_device.Iec103Device.asduTsSettings.num_ASDU12;
                 i++)
            {
                var AsduTs = new Iec103AsduTs(device, _viewModel);
                AsduTs.AsduId =
                    heading_device.Iec103Device.asduTsSettings.ASDU103_1_2[i]
                                  .ASDU;
                AsduTs.Address =
                    heading_device.Iec103Device.asduTsSettings.ASDU103_1_2[i]
                                  .Adr_element;
                device.ListAsduTs.Add(AsduTs);
            }
        }

        /// <summary>
        /// Rebuilds the TI ASDU list. Each entry gets a Bit number for every TI in its ListTi,
        /// taken from the entry's mask.
        /// </summary>
        public virtual void ModelToVModelDeviceIec103AsduTiSetting(
            Iec103Device device,
            Theading_device heading_device
        )
        {
            // This follows the same rule as the TS list: a new collection when reCreate is true,
            // otherwise an in-place clear.
            if (reCreate)
            {
                device.ListAsduTi =
                    new ObservableCollection<Iec103AsduTi>();
            }
            else
            {
                device.ListAsduTi.Clear();
            }

            for (var i = 0;
                 i < heading_device.Iec103Device.asduTiSettings.num_ASDU39;
                 i++)
            {
                var AsduTi = new Iec103AsduTi(device, _viewModel);
                var asduTi = heading_device.Iec103Device.asduTiSettings.ASDU103_3_9[i];
                AsduTi.AsduId = asduTi.ASDU;
                AsduTi.Address = asduTi.Adr_element;
                AsduTi.NumTi = asduTi.num_TI;

                // k is declared outside the j loop, so a TI with no matching set mask bit keeps
                // the position found for the previous TI.
                var k = (byte)0;
                for (var j = 0; j < AsduTi.ListTi.Count; j++)
                {
                    var TINumInList = (byte)0;
                    // This scan finds the position z of the j-th mask entry equal to 1, and the
                    // Bit is then stored 1-based. For example, mask [0,1,1,0,1] gives Bits 2, 3, 5
                    // for j = 0, 1, 2. A fourth TI finds no further set entry and also gets 5.
                    for (byte z = 0; z < asduTi.mask.Count; z++)
                    {
                        if (asduTi.mask[z] == 1)
                        {
                            if (TINumInList == j)
                            {
                                k = z;
                                break;
                            }

                            TINumInList++;
                        }
                    }

                    AsduTi.ListTi[j].Bit = (byte)(k + 1);
                }

                device.ListAsduTi.Add(AsduTi);
            }
        }

        /// <summary>
        /// The TS ASDU list is rebuilt before the TI list. Both read from the record's Iec103Device
        /// sub-record.
        /// </summary>
        public virtual void
            ModelToVModelDeviceIec103(Iec103Device device,
                Theading_device heading_device)
        {
            ModelToVModelDeviceIec103AsduTsSetting(device, heading_device);

            ModelToVModelDeviceIec103AsduTiSetting(device, heading_device);
        }

        /// <summary>
        ///     Преобразование модели полей в VModel полей для определённого типа устройства
        /// </summary>
        public virtual void ModelToVModelDeviceSpecific(
            Device device,
            Theading_device heading_device
        )
        {
            // Each branch casts device to the class that Encm3V5Features.CreateDevice is expected
            // to return for that type, so a mismatch throws InvalidCastException. Types with no
            // branch get no type-specific fields.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                // The subscriber settings are copied first, and the external-parameter pairing
                // follows in a separate step.
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device,
                    heading_device);

                ModelToVModelDeviceGooseSubscriberExternalParameters(
                    (GooseDevice)device,
                    heading_device);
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
            else if (device.Type == TypePollingDeviceEnum.Eth)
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
        }

        /// <summary>
        ///     Преобразование модели полей в VModel полей ОБЩИХ для всех типов устройств
        /// </summary>
        public virtual void ModelToVModelDeviceMain(
            Device device,
            Theading_device heading_device
        )
        {
            // The common fields are copied in a fixed order. The counts and start addresses are
            // set before the type-specific step, and UpdateParameters runs last, after every field
            // is in place.
            ModelToVModelDeviceDescription(device, heading_device);

            ModelToVModelDevicePort(device, heading_device);

            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);

            ModelToVModelDeviceDisablePoll(device, heading_device);

            ModelToVModelDeviceEnable101(device, heading_device);

            ModelToVModelDeviceSynch(device, heading_device);

            ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);

            ModelToVModelDeviceDisableTsOprosa(device, heading_device);

            // Because device is typed as Device, this binds to the link-tuning overload, not the
            // Iec101Device one.
            ModelToVModelDeviceIec101(device, heading_device);

            // The reserve link must be resolved before the caller files the device, because the
            // caller checks IsReserving to choose a list.
            ModelToVModelDeviceReserve(device, heading_device);

            ModelToVModelDeviceNumParameters(device, heading_device);

            ModelToVModelDeviceStartAdrParameters(device, heading_device);

            ModelToVModelDevicePassword(device, heading_device);

            ModelToVModelDeviceIP(device, heading_device);

            ModelToVModelDeviceSpecific(device, heading_device);

            device.UpdateParameters();
        }

        /// <summary>
        ///     Преобразование модели Devices в VModel Devices
        /// </summary>
        public virtual void ModelToVModelDevices()
        {
            // When reCreate is true, a whole new Devices container replaces the old one. Otherwise
            // both existing lists are cleared and refilled in place.
            if (reCreate)
            {
                _viewModel.Devices = new PeldeZa.Devices.Encm.Encm3V5.ViewModel.Devices(_viewModel);
            }
            else
            {
                _viewModel.Devices.ListDevices.Clear();
                _viewModel.Devices.ListReserveDevices.Clear();
            }

            for (var i = 0; i < _model.heading_devices.Count; i++)
            {
                // The record's type_device code is cast straight to TypePollingDeviceEnum, and the
                // factory creates the device class for that value.
                var device =
                    Encm3V5Features.CreateDevice(
                        (TypePollingDeviceEnum)_model.heading_devices[i].type_device,
                        _viewModel);

                ModelToVModelDeviceMain(device, _model.heading_devices[i]);

                // A device that reserves another goes only into ListReserveDevices, so it can
                // never be the target of a later record's name_device index.
                if (device.IsReserving)
                {
                    _viewModel.Devices.ListReserveDevices.Add(device);
                }
                else
                {
                    _viewModel.Devices.ListDevices.Add(device);
                }
            }

            // The context menu is refreshed once, after all records are converted.
            _viewModel.Devices.UpdateDeviceContextMenu();
        }

        /// <summary>
        ///     Задание параметра ТУ устройству
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAddress(
            ParameterAddress parameter,
            ushort tu_index,
            Tconvert_adress_TU tu,
            byte table_index
        )
        {
            // When no TU entry is given, 65535 is written into that table slot. The parameter's
            // Address is reset to 0 only for table 0, so addresses taken from table 0 survive
            // misses in later tables.
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 65535;

                if (table_index == 0)
                {
                    parameter.Address = 0;
                }
            }
            else
            {
                // On a match, the table slot stores the TU's index in its list, and Address takes
                // the TU's address.
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }

        /// <summary>
        ///     Поиск соответствующего параметра ТУ у устройства
        /// </summary>
        public virtual Tconvert_adress_TU ModelToVModelDeviceParameterTuSpecificFindTU(
            Device device,
            List<ParameterAddress> Parameters,
            int j,
            List<Tconvert_adress_TU> ListTu,
            byte table_index
        )
        {
            // Chooses a TU entry for Parameters[j] in one of three ways. If the device cannot set
            // TU addresses, it matches by address. For table_index > 0, it matches by address and
            // rank. For table 0 on devices that can set addresses, it matches by list position. It
            // returns null when nothing fits.
            var parameter = Parameters[j];
            if (device.CanSetTuAddress == false)
            {
                // If several TU entries share the parameter's address, the first one is used.
                var tusWithAddress = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (tusWithAddress.Count > 0)
                {
                    return tusWithAddress.First();
                }
            }
            else if (table_index > 0)
            {
                var tusWithAddress = ListTu.Where(t => t.adress_TU == parameter.Address)
                                .ToList();
                if (tusWithAddress.Count > 0)
                {
                    // Parameters that share an address are matched to TU entries that share it, in
                    // the same order. For example, if P3 and P7 both have address 10 and the TU
                    // list holds T1 and T2 with address 10, P7 is at rank 1 and gets T2. If there
                    // are fewer TU entries than parameters, the later parameters get null.
                    var parametersWithAddress = Parameters.Where(p => p.Address == parameter.Address)
                                        .ToList();
                    var i = parametersWithAddress.IndexOf(parameter);
                    if (tusWithAddress.Count > i)
                    {
                        return tusWithAddress[i < 0 ? 0 : i];
                    }
                }
                else
                {
                    // A parameter with address 0 and no TU entry at that address takes the first
                    // TU entry whose address no parameter uses. Repeated calls can return the same
                    // entry, because nothing here marks it as taken.
                    if (parameter.Address == 0)
                    {
                        var il = 0;
                        while (il < ListTu.Count)
                        {
                            var parametersAtAddress = Parameters.Where(p => p.Address == ListTu[il].adress_TU)
                                              .ToList();
                            if (parametersAtAddress.Count == 0)
                            {
                                return ListTu[il];
                            }

                            il++;
                        }
                    }
                }
            }
            else
            {
                // In table 0 on devices that can set addresses, the j-th parameter gets the j-th
                // TU entry, or null once the list runs out.
                if (ListTu.Count > j)
                {
                    return ListTu[j];
                }
            }

            return null;
        }
    }
}
