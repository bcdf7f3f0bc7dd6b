/*
 * Extends the V30 serializer with two heap structures: the summed internal TI coefficient sequence
 * and the DNP3 address pool list. It also sends the TS, TS-state and TI start-address slots of
 * each device header to packers chosen by device type. Readers take a heap address in 4-byte words
 * and read a copy of _model.heap starting at that byte. They check a 2-byte tag, append what they
 * decode to the model and move the shared heap offset past the structure. The DNP3 writers add
 * their structure to _heapClass and write the returned address into _bytes in place of the stored
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Driver
{
    public class Encs3mV3V31Serializer : Encs3mV3V30Serializer
    {
        #region Protected

        /// <summary>
        /// UnPackHeapStructures passes this value to Encs3mV3Constants.max_heap_length, so it
        /// decides how many raw heap bytes are skipped in the stream.
        /// </summary>
        protected override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V31; }
        }
        #endregion

        #region Deserialize

        /// <summary>
        /// Heap addresses count 4-byte words, so address 10 starts at byte 40.
        /// </summary>
        public override void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, UInt16 heapAddress)
        {
            Int32 address = heapAddress * 4;
            // The reader works on a copy that starts at address, so its Position is relative to
            // that byte. That is why address is added back when the heap offset is refreshed.
            ByteReader reader = new ByteReader(_model.heap.Skip(address).ToArray());
            UInt16 flag = reader.ReadUInt16();

            // A mismatched tag leaves the device without a sequence and the heap offset unchanged.
            if (flag != (UInt16)HeapStructureList.SumInternalSettings)
                return;

            TSequence_internal_parameters unit = new TSequence_internal_parameters();

            // After the tag come one count byte and one byte that packs the coefficient marker,
            // the float flag and the divider flag.
            unit.num_internal_parameters = reader.ReadByte();
            // For example 0x50 gives marker 16, float_group 1 and delitel 0, so two 4-byte floats
            // follow.
            Byte keoef = reader.ReadByte();
            // Low 6 bits give the coefficient count marker; 16 means a second coefficient follows.
            Byte bitCount = (Byte)(keoef & 0x3F);
            // Shift binds tighter than &, so this is (keoef >> 6) & 1 and keeps a single bit.
            unit.float_group = (Byte)(keoef >> 6 & 0x1);
            unit.delitel = (Byte)(keoef >> 7 & 0x1);

            // float_group decides whether both coefficients are read as Int32 or as Single. The
            // other field of each pair is not set here.
            if (unit.float_group == 0)
            {
                unit.long_koeff = reader.ReadInt32();
            }
            else
            {
                unit.float_koeff = reader.ReadSingle();
            }
            // Only 16 is tested; the writer produces only 7 or 16.
            if (bitCount == 16)
            {
                if (unit.float_group == 0)
                {
                    unit.long_koeffB = reader.ReadInt32();
                }
                else
                {

                    unit.float_koeffB = reader.ReadSingle();

                }
            }

            // A list is created only when the new object has none, so elements are appended to
            // whichever list exists.
            if (unit.Adr_element2 == null)
                unit.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>();
            // Elements are 2 bytes each: a 13-bit address and a 3-bit descriptor.
            for (int b = 0; b < unit.num_internal_parameters; b++)
            {
                TSequence_internal_parameters_Adr_element element = new TSequence_internal_parameters_Adr_element();
                UInt16 descriptor_adr = reader.ReadUInt16();
                element.Adr_element = (UInt16)(descriptor_adr & 0x1FFF);
                // For example the word 0x6005 gives address 5 and descriptor 3.
                element.descriptor = (Byte)(descriptor_adr >> 13 & 0x7);
                unit.Adr_element2.Add(element);

            }

            // The unit is appended to the caller's list, so repeated calls add sequences in call
            // order.
            summ_parameters.index_Sequence_internal_parameters.Add(unit);
            // Moves the heap offset to the end of this structure, rounded to 4 bytes by its name.
            RefreshHeapOffsetFour(address + (Int32)reader.BaseStream.Position);
        }

        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestParametersCount(ByteReader byteReader, TDnp3_address_pool request)
        {
            // A single byte, so a pool names 0 to 255 parameters.
            request.num = byteReader.ReadByte();
        }

        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestDataType(ByteReader byteReader, TDnp3_address_pool request)
        {
            Byte req = byteReader.ReadByte();
            // Group is the low nibble and variation the high nibble.
            request.group = Convert.ToByte(req & 0x0F);
            // For example 0x21 gives group 1 and variation 2.
            request.variation = Convert.ToByte((req >> 4) & 0x0F);
        }

        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestStartAddress(ByteReader byteReader, TDnp3_address_pool request)
        {
            // Read last, after the count and type bytes, so each pool is 4 bytes.
            request.starting_address = byteReader.ReadUInt16();
        }

        /// <summary>
        /// The order count, type, start address must match PackHeapDevice_Dnp3Settings_Request, or
        /// the pools written and the pools read fall out of step.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_ParametersRequest(ByteReader byteReader, TDnp3_address_pool request)
        {
            UnPackHeapDevice_Dnp3_ParametersRequestParametersCount(byteReader, request);
            UnPackHeapDevice_Dnp3_ParametersRequestDataType(byteReader, request);
            UnPackHeapDevice_Dnp3_ParametersRequestStartAddress(byteReader, request);
        }

        /// <summary>
        /// Reads count pools back to back from the current position and appends them to
        /// device.address_pools. UnPackHeapDnp3Devices creates that list together with a new DI or
        /// AI.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_ParametersSettings(ByteReader byteReader, TDnp3_adressing device, Byte count)
        {
            for (int i = 0; i < count; i++)
            {
                TDnp3_address_pool request = new TDnp3_address_pool();
                UnPackHeapDevice_Dnp3_ParametersRequest(byteReader, request);
                device.address_pools.Add(request);
            }
        }

        /// <summary>
        /// The header is a 2-byte tag, a 1-byte pool count and a 1-byte TS or TI marker, followed
        /// by the pools. This is the layout PackDevice_Dnp3Settings_Structure writes.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_Parameters(TDnp3_adressing device, UInt16 heapAddress, ParameterTypeEnum type)
        {
            Int32 address = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(address).ToArray());
            // A tag mismatch means the address does not point to a DNP3 structure, so nothing is
            // added.
            UInt16 constKey = byteReader.ReadUInt16();

            if (constKey != (UInt16)HeapStructureList.Device_Dnp3)
                return;

            // The count is one byte, so at most 255 pools are read back.
            Byte count = byteReader.ReadByte();
            Byte commandType = byteReader.ReadByte();
            // A header of the other kind (TS versus TI) is ignored rather than read.
            if (type == ParameterTypeEnum.Ts && commandType != (Byte)HeapStructureDescriptionList.Device_Dnp3_TsHeadSettings)
                return;
            if (type == ParameterTypeEnum.Ti && commandType != (Byte)HeapStructureDescriptionList.Device_Dnp3_TiHeadSettings)
                return;

            // The heap offset is refreshed only after the pools are read; each early return above
            // leaves it where it was.
            UnPackHeapDevice_Dnp3_ParametersSettings(byteReader, device, count);
            // Each pool takes 4 bytes, so 3 pools end 4 + 12 = 16 bytes after the start.
            RefreshHeapOffsetFour(address + (Int32)byteReader.BaseStream.Position);
        }

        public virtual void UnPackHeapDnp3Devices()
        {
            // Only headings whose type_device is DNP3 are visited, in their list order.
            List<Theading_device> devices = _model.heading_devices.Where(
                d => d.type_device == (Byte)DeviceTypeEnum.Dnp3
            ).ToList();

            foreach (var device in devices)
            {
                // Missing parts are created so the readers can append to a list.
                if (device.Dnp3Device == null)
                {
                    device.Dnp3Device = new TDnp3Device();
                }
                if (device.Dnp3Device.DI == null)
                {
                    device.Dnp3Device.DI = new TDnp3_adressing();
                    device.Dnp3Device.DI.address_pools = new List<TDnp3_address_pool>();
                }

                if (device.Dnp3Device.AI == null)
                {
                    device.Dnp3Device.AI = new TDnp3_adressing();
                    device.Dnp3Device.AI.address_pools = new List<TDnp3_address_pool>();
                }

                // DI is read from the TS start address and AI from the TI start address.
                UnPackHeapDevice_Dnp3_Parameters(device.Dnp3Device.DI, device.TC_start_adr, ParameterTypeEnum.Ts);
                UnPackHeapDevice_Dnp3_Parameters(device.Dnp3Device.AI, device.TI_start_adr, ParameterTypeEnum.Ti);
            }
        }

        /// <summary>
        /// Runs the heap decoder of each device kind in this fixed order; the DNP3 decoder added in
        /// this class runs last.
        /// </summary>
        public virtual void UnPackHeapStructuresDevices()
        {
            UnPackHeapGooseSubscribers();
            UnPackHeapIec61850Clients();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapCe6850mDevices();
            UnPackHeapCe30xDevices();
            UnPackHeapLogicalDODevices();
            UnPackHeapSnmpDevices();
            UnPackHeapSpaBusDevices();
            UnPackHeapModbusNewDevices();
            UnPackHeapIec101NewDevices();
            UnPackHeapSpodesDevices();
            UnPackHeapStringsDevicesDescription();
            UnPackHeapDnp3Devices();
        }

        public override void UnPackHeapStructures()
        {
            // Consumes the heap region so the stream sits after it for the following sections.
            _reader.ReadBytes(Encs3mV3Constants.max_heap_length(Version));

            UnPackHeapStructuresDevices();
            // The string descriptions are decoded again after the device pass, which also decodes
            // them.
            UnPackHeapStringsDevicesDescription();
        }

        #endregion

        #region Serialize
        /// <summary>
        /// Writes the layout that UnPackDeviceSumInternalTiSettings reads: the tag, a count byte, a
        /// flags byte, one or two 4-byte coefficients, then 2 bytes per element. The reader reads
        /// as many elements as num_internal_parameters says, so that byte has to equal
        /// Adr_element2.Count.
        /// </summary>
        public override List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            List<byte> byteList = new List<byte>();

            byteList.AddRange(BitConverter.GetBytes((UInt16)HeapStructureList.SumInternalSettings));

            byteList.Add(parameter.num_internal_parameters);


            // A second coefficient of zero is stored as marker 7 with no extra field; any other
            // value gives 16 and an extra 4 bytes.
            Byte bitCount = 0;
            if (parameter.float_group == 0)
            {
                if (parameter.long_koeffB == 0) bitCount = 7; else bitCount = 16;
            }
            else
            {
                if (parameter.float_koeffB == 0) bitCount = 7; else bitCount = 16;
            }


            // For example marker 16 with float_group 1 and delitel 1 gives 16 + 64 + 128 = 208, or
            // 0xD0.
            Byte keoef = bitCount;
            // Bit 6 holds the float flag and bit 7 the divider flag, matching the reader.
            keoef += Convert.ToByte((parameter.float_group & 0x1) << 6);
            keoef += Convert.ToByte((parameter.delitel & 0x1) << 7);
            byteList.Add(keoef);

            // The coefficients follow the same float_group choice the reader makes: Int32 when it
            // is 0, Single otherwise.
            if (parameter.float_group == 0)
            {
                byteList.AddRange(BitConverter.GetBytes(parameter.long_koeff));
            }
            else
            {
                byteList.AddRange(BitConverter.GetBytes(parameter.float_koeff));
            }

            if (bitCount == 16)
            {
                if (parameter.float_group == 0)
                {
                    byteList.AddRange(BitConverter.GetBytes(parameter.long_koeffB));
                }
                else
                {
                    byteList.AddRange(BitConverter.GetBytes(parameter.float_koeffB));
                }
            }

            foreach (TSequence_internal_parameters_Adr_element element in parameter.Adr_element2)
            {
                // For example address 5 with descriptor 3 gives 5 + (3 << 13) = 0x6005, which the
                // reader splits back into 5 and 3.
                UInt16 descr_addr = element.Adr_element;
                // Addresses above 0x1FFF overflow into the descriptor bits.
                descr_addr += (UInt16)((element.descriptor & 0x7) << 13);
                byteList.AddRange(BitConverter.GetBytes(descr_addr));
            }

            return byteList;
        }
        public virtual Byte PackHeapDevice_Dnp3Settings_RequestParametersCount(TDnp3_address_pool request)
        {
            return request.num;
        }

        public virtual Byte PackHeapDevice_Dnp3Settings_RequestDataType(TDnp3_address_pool request)
        {
            Byte byteValue = 0;
            // For example group 1 and variation 2 give 0x21.
            byteValue = Convert.ToByte(request.group & 0x0F);
            // Variation above 15 loses its high bits; group above 15 is cut to its low nibble.
            byteValue += Convert.ToByte((request.variation << 4) & 0xFF);
            return byteValue;
        }

        public virtual UInt16 PackHeapDevice_Dnp3Settings_RequestStartAddress(TDnp3_address_pool request)
        {
            return request.starting_address;
        }

        /// <summary>
        /// Each pool is 4 bytes: count, type, then the start address through BitConverter, which
        /// uses the machine's byte order.
        /// </summary>
        public virtual List<Byte> PackHeapDevice_Dnp3Settings_Request(TDnp3_address_pool request)
        {
            List<Byte> parametersSettings = new List<Byte>();
            parametersSettings.Add(PackHeapDevice_Dnp3Settings_RequestParametersCount(request));
            parametersSettings.Add(PackHeapDevice_Dnp3Settings_RequestDataType(request));
            parametersSettings.AddRange(BitConverter.GetBytes(PackHeapDevice_Dnp3Settings_RequestStartAddress(request)));
            return parametersSettings;
        }

        public virtual List<Byte> PackDevice_Dnp3Settings_Parameters(TDnp3_adressing adressing)
        {
            List<Byte> bytes = new List<Byte>();
            for (int i = 0; i < adressing.address_pools.Count; i++)
            {
                // Writes at most 256 pools, while the count byte wraps at 256 to 0.
                if (i >= 256) break;
                bytes.AddRange(PackHeapDevice_Dnp3Settings_Request(adressing.address_pools[i]));
            }
            return bytes;
        }

        /// <summary>
        /// The TS or TI marker follows the count byte. A type that is neither Ts nor Ti writes no
        /// marker, which leaves a 3-byte header.
        /// </summary>
        public virtual List<Byte> PackDevice_Dnp3Settings_Structure(TDnp3_adressing adressing, ParameterTypeEnum type)
        {
            List<Byte> bytes = new List<Byte>();
            bytes.AddRange(BitConverter.GetBytes((UInt16)HeapStructureList.Device_Dnp3));
            // The count byte is the list length cast to byte, so 256 pools give a count of 0.
            bytes.Add((Byte)adressing.address_pools.Count);
            if (type == ParameterTypeEnum.Ts)
            {
                bytes.Add((Byte)HeapStructureDescriptionList.Device_Dnp3_TsHeadSettings);
            }
            if (type == ParameterTypeEnum.Ti)
            {
                bytes.Add((Byte)HeapStructureDescriptionList.Device_Dnp3_TiHeadSettings);
            }

            bytes.AddRange(PackDevice_Dnp3Settings_Parameters(adressing));
            return bytes;
        }

        public virtual UInt16 PackDevice_Dnp3Settings(TDnp3_adressing adressing, ParameterTypeEnum type)
        {
            HeapStructureLite unit = new HeapStructureLite();
            unit.data.AddRange(PackDevice_Dnp3Settings_Structure(adressing, type));
            // Returns the heap address of the new structure in 4-byte words.
            return _heapClass.AddHeap(unit);
        }

        public virtual void PackDevice_Dnp3_DI(Theading_device device)
        {
            if (device.Dnp3Device != null && device.Dnp3Device.DI != null)
            {
                // The start address is replaced by the new heap address; without DNP3 settings the
                // stored value is written unchanged.
                device.TC_start_adr = PackDevice_Dnp3Settings(device.Dnp3Device.DI, ParameterTypeEnum.Ts);
            }
            // Two bytes go into the device header in _bytes at the TS slot, whether or not a new
            // heap structure was made.
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Works like the DI path, but uses TI_start_adr and the TI marker.
        /// </summary>
        public virtual void PackDevice_Dnp3_AI(Theading_device device)
        {
            if (device.Dnp3Device != null && device.Dnp3Device.AI != null)
            {
                device.TI_start_adr = PackDevice_Dnp3Settings(device.Dnp3Device.AI, ParameterTypeEnum.Ti);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Fills the TS start-address slot. Each listed device type uses its own packer and
        /// returns; any other type falls through to the generic TS packer.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_Ts(Theading_device heading_device)
        {
            if (heading_device.type_device == (Byte)DeviceTypeEnum.GooseSubscriberExternalDI)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec61850Client)
            {
                PackDeviceIec61850Client(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec103AsduInquire)
            {
                PackDeviceIec103AsduTs(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.SumInternal)
            {
                PackDeviceSumInternalTs(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Logical)
            {
                PackDeviceLogicDOLogicTuTs(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec101)
            {
                // For IEC 101, the new format is chosen only when the first two password bytes
                // hold 116 and 178; other devices use the generic path.
                if (heading_device.password[0] == 116 && heading_device.password[1] == 178)
                {
                    PackDevice_Iec101New_DI(heading_device);
                    return;
                }
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.SpaBus)
            {
                PackDeviceSpaBus(heading_device);
                return;
            }

            // DNP3 keeps its DI pools behind the TS slot, matching UnPackHeapDnp3Devices, which
            // reads DI from TC_start_adr.
            if (heading_device.type_device == (Byte)DeviceTypeEnum.Dnp3)
            {
                PackDevice_Dnp3_DI(heading_device);
                return;
            }

            PackDeviceParametersTsStartAddress(heading_device);
        }

        /// <summary>
        /// Fills the TS-state slot. Only Logical, new Modbus and marked IEC 101 headings have their
        /// own packer here.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_TsState(Theading_device heading_device)
        {
            if (heading_device.type_device == (Byte)DeviceTypeEnum.Logical)
            {
                PackDeviceLogicDOTuTs(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.ModbusRtuTcpNew)
            {
                PackDeviceModbusNew(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec101)
            {
                // Uses the same password marker as the TS slot, so a marked IEC 101 device goes
                // through the new format in every slot.
                if (heading_device.password[0] == 116 && heading_device.password[1] == 178)
                {
                    PackDevice_Iec101New_DIpoll(heading_device);
                    return;
                }
            }

            PackDeviceParametersTsOprosaStartAddress(heading_device);
        }

        /// <summary>
        /// Fills the TI start-address slot. As in the TS slot, the first matching type wins and the
        /// rest fall through to the generic packer.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_Ti(Theading_device heading_device)
        {
            if (heading_device.type_device == (Byte)DeviceTypeEnum.GooseSubscriberExternalAI)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec103AsduInquire)
            {
                PackDeviceIec103AsduTi(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.SumInternal)
            {
                PackDeviceSumInternalTi(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Logical)
            {
                PackDeviceLogicDOTiTs(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.SnmpHistory)
            {
                PackDeviceSnmpTi(heading_device);
                return;
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Iec101)
            {
                if (heading_device.password[0] == 116 && heading_device.password[1] == 178)
                {
                    PackDevice_Iec101New_AI(heading_device);
                    return;
                }
            }

            if (heading_device.type_device == (Byte)DeviceTypeEnum.Spodes)
            {
                PackDeviceSpodesSettings(heading_device);
                return;
            }

            // DNP3 keeps its AI pools behind the TI slot, matching UnPackHeapDnp3Devices, which
            // reads AI from TI_start_adr.
            if (heading_device.type_device == (Byte)DeviceTypeEnum.Dnp3)
            {
                PackDevice_Dnp3_AI(heading_device);
                return;
            }

            PackDeviceParametersTiStartAddress(heading_device);
        }

        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            // The order TS, TS state, TI and then the four counts fixes the layout of each device
            // header.
            PackDeviceParametersStartAndCountAddress_Ts(heading_device);
            PackDeviceParametersStartAndCountAddress_TsState(heading_device);
            PackDeviceParametersStartAndCountAddress_Ti(heading_device);

            // The four count fields are written by the inherited packers after the three address
            // slots, whichever device type was handled.
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }
        #endregion
    }
}
