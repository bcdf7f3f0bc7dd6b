/*
 * Adds SPODES and SPAbus polled devices, whose settings are kept in the configuration heap rather
 * than in the device record. When packing, each device's settings are built into a heap structure
 * and registered with _heapClass.AddHeap. The returned heap address is then written into the
 * record's TI_start_adr for SPODES or TC_start_adr for SPAbus. When unpacking, device records are
 * read first and keep those addresses. UnPackHeapStructures later follows each address into
 * _model.heap, where a structure starts with the 0x6405 marker, a header byte and a type byte.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TASDU_SPAbus = PeldeZa.Devices.Encs.Encs3mV2.Model.TASDU_SPAbus;
using TASDU_SPAbus_zapros = PeldeZa.Devices.Encs.Encs3mV2.Model.TASDU_SPAbus_zapros;
using TSPODES = PeldeZa.Devices.Encs.Encs3mV2.Model.TSPODES;
using TSnmpDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TSnmpDevice;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV11Serializer : Encs3mEXV10Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V11;

        #region Параметры устройств

        /// <summary>
        /// Only the 16-bit heap address is read, into TC_start_adr. The settings object is created
        /// here, empty, because UnPackHeapSpaBusDevices later passes device.SpaBusDevice on to be
        /// filled from the heap.
        /// </summary>
        public virtual void UnPackDeviceSpaBusParameters(Theading_device device)
        {
            if (device.SpaBusDevice == null)
            {
                device.SpaBusDevice = new TASDU_SPAbus();
            }

            device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Reads the record's TS, TsOprosa and TI start-address slots in that order, then the four
        /// counts, choosing the reader for a slot by type_device. LogicDO alone reads an extra
        /// block after its first slot.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec61850)
            {
                UnPackDeviceIec61850Client(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                UnPackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                UnPackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                UnPackDeviceLogicDOLogicTuTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SpaBus)
            {
                UnPackDeviceSpaBusParameters(heading_device);
            }
            else
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }

            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                UnPackDeviceLogicDOTuTs(heading_device);
            }

            UnPackDeviceParametersTsOprosaStartAddress(heading_device);

            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                UnPackDeviceIec103AsduTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                UnPackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                UnPackDeviceLogicDOTiTs(heading_device);
            }
            else
            {
                UnPackDeviceParametersTiStartAddress(heading_device);
            }

            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        #endregion

        #region Куча

        /// <summary>
        /// Layout after the heap header: SN address, LN address and answer wait time as 16-bit
        /// values, one flag byte, a password length byte, then that many password bytes. Flag bits
        /// are 0–1 version, 2–5 authType, 6 priority and 7 serviceClass. For example, 73 decodes as
        /// version 1, authType 2, priority 1 and serviceClass 0.
        /// </summary>
        public virtual void UnPackHeapDevice_SpodesSettings(TSPODES device, ByteReader byteReader)
        {
            device.addressSN = byteReader.ReadUInt16();
            device.addressLN = byteReader.ReadUInt16();
            device.waitAnswerTime = byteReader.ReadUInt16();
            var flagByte = byteReader.ReadByte();
            device.version = (byte)(flagByte & 3);
            device.authType = (byte)((flagByte >> 2) & 15);
            device.priority = (byte)((flagByte >> 6) & 1);
            device.serviceClass = (byte)((flagByte >> 7) & 1);
            var passLength = byteReader.ReadByte();
            device.password = GetStingFromList(byteReader.ReadBytes(passLength).ToList(), 0, passLength);
        }

        /// <summary>
        /// heapAddress counts 4-byte units, so address 10 starts at byte 40 of _model.heap.
        /// Settings are read only when the marker is 0x6405 and the type byte is 0x18; otherwise
        /// the device object is left as it was.
        /// </summary>
        public virtual void UnPackHeapDevice_SpodesSettingsStructure(TSPODES device, ushort heapAddress)
        {
            int DevAdr = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(DevAdr).ToArray());
            ushort DiagType = byteReader.ReadUInt16();
            if (DiagType == 0x6405)
            {
                byte ZagLength = byteReader.ReadByte();
                byte StructType = byteReader.ReadByte();
                if (StructType == 0x18)
                {
                    UnPackHeapDevice_SpodesSettings(device, byteReader);
                    // Passes the absolute heap byte position just past the parsed structure.
                    RefreshHeapOffsetFour((int)(DevAdr + byteReader.BaseStream.Position));
                }
            }
        }

        /// <summary>
        /// For each SPODES device, TI_start_adr holds the heap address written by
        /// PackDeviceSpodesSettings rather than a TI start address.
        /// </summary>
        public virtual void UnPackHeapSpodesDevices()
        {
            var devices_Spodes = _model.heading_devices.Where(d => d.type_device == (byte)ViewModel.TypePollingDeviceEnum.Spodes).ToList();
            foreach (var device in devices_Spodes)
            {
                device.SpodesDevice ??= new TSPODES();
                UnPackHeapDevice_SpodesSettingsStructure(device.SpodesDevice, device.TI_start_adr);
            }
        }

        /// <summary>
        /// heap must begin at a request: two bytes of Num_param_in_answer, then a string decoded
        /// with code page 1251 from at most the next 17 bytes, stopping at the first zero byte. If
        /// heap has fewer than two bytes, BitConverter throws.
        /// </summary>
        public virtual TASDU_SPAbus_zapros UnPackHeapDevice_SpaBusSettings_Request(List<byte> heap)
        {
            var request = new TASDU_SPAbus_zapros();
            request.Num_param_in_answer = BitConverter.ToUInt16(heap.ToArray(), 0);
            request.str = Encoding.GetEncoding(1251).GetString(heap.Skip(2).Take(17).TakeWhile(x => x != 0x0).ToArray());

            return request;
        }

        /// <summary>
        /// After the three request counts and a pad byte, a fixed area of 1024 words (2048 bytes)
        /// is read, whatever the counts are. It opens with one offset word per request, in TC, 2TC,
        /// TI order, each counted in words from the start of the area, and the request bytes
        /// follow. For example, a TC offset word of 1 means the request starts at byte 2.
        /// </summary>
        public virtual void UnPackHeapDevice_SpaBusSettings(ByteReader byteReader, TASDU_SPAbus device)
        {
            device.num_Zaprosov_TC = byteReader.ReadByte();
            device.num_Zaprosov_2TC = byteReader.ReadByte();
            device.num_Zaprosov_TI = byteReader.ReadByte();
            byteReader.ReadByte();
            List<byte> readOffsetAndRequest = new List<byte>();
            for (int i = 0; i < 1024; i++)
            {
                readOffsetAndRequest.AddRange(BitConverter.GetBytes(byteReader.ReadUInt16()));
            }

            // num_Zapros carries on across all three loops, so the 2TC offsets follow the TC ones
            // and the TI offsets follow both.
            int num_Zapros = 0;
            device.TsRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_TC; i++)
            {
                var offset = BitConverter.ToUInt16(readOffsetAndRequest.ToArray(), num_Zapros * 2);
                device.TsRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(readOffsetAndRequest.Skip(offset * 2).ToList()));

                num_Zapros += 1;
            }

            device.DoubleTsRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_2TC; i++)
            {
                var offset = BitConverter.ToUInt16(readOffsetAndRequest.ToArray(), num_Zapros * 2);
                device.DoubleTsRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(readOffsetAndRequest.Skip(offset * 2).ToList()));

                num_Zapros += 1;
            }

            device.TiRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_TI; i++)
            {
                var offset = BitConverter.ToUInt16(readOffsetAndRequest.ToArray(), num_Zapros * 2);
                device.TiRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(readOffsetAndRequest.Skip(offset * 2).ToList()));
                num_Zapros += 1;
            }
        }

        /// <summary>
        /// Same header check as the SPODES reader, but the type byte must be 0x13. heapAddress
        /// again counts 4-byte units.
        /// </summary>
        public virtual void UnPackHeapDevice_SpaBus(TASDU_SPAbus device, ushort heapAddress)
        {
            int DevAdr = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(DevAdr).ToArray());
            ushort DiagType = byteReader.ReadUInt16();
            if (DiagType == 0x6405)
            {
                byte ZagLength = byteReader.ReadByte();
                byte StructType = byteReader.ReadByte();
                if (StructType == 0x13)
                {
                    UnPackHeapDevice_SpaBusSettings(byteReader, device);
                    RefreshHeapOffsetFour((int)(DevAdr + byteReader.BaseStream.Position));
                }
            }
        }

        /// <summary>
        /// For each SpaBus device, TC_start_adr holds the heap address stored by PackDeviceSpaBus,
        /// and SpaBusDevice was created in UnPackDeviceSpaBusParameters.
        /// </summary>
        public virtual void UnPackHeapSpaBusDevices()
        {
            var devices_Spodes = _model.heading_devices.Where(d => d.type_device == (byte)ViewModel.TypePollingDeviceEnum.SpaBus).ToList();
            foreach (var device in devices_Spodes)
            {
                device.SnmpDevice ??= new TSnmpDevice();
                UnPackHeapDevice_SpaBus(device.SpaBusDevice, device.TC_start_adr);
            }
        }

        /// <summary>
        /// Runs after the device records have been unpacked, since each heap reader selects devices
        /// by type_device and follows the addresses they store.
        /// </summary>
        public override void UnPackHeapStructures()
        {
            DebugByteReader(_reader, "UnPackHeapStructures");
            // The raw heap block is only skipped here. The structures below are parsed from
            // _model.heap, which UnPackHeap filled earlier. The heap starts at HeapOffset.
            _reader.BaseStream.Position = HeapOffset;
            // Leaving _reader just past the block lets UnPackIec61850, next in DeserializeList,
            // continue at its own section.
            _reader.ReadBytes(Encs3mEXConstants.max_heap_length(Version));
            UnPackHeapGooseSubscribers();
            UnPackHeapIec61850Clients();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapLogicalDODevices();
            UnPackHeapModbusNewDevices();
            UnPackHeapIec101NewDevices();
            UnPackHeapSnmpDevices();
            UnPackHeapSpodesDevices();
            UnPackHeapSpaBusDevices();
            UnPackHeapStringsDevicesDescription();
        }

        /// <summary>
        /// Writes the layout that UnPackHeapDevice_SpodesSettings reads. Each flag field is masked
        /// to its bit width before shifting, so an authType of 17 packs as 1. password must not be
        /// null, and its length is written as a single byte.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpodesSettingsStructure(TSPODES spodes)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(spodes.addressSN));
            data.AddRange(BitConverter.GetBytes(spodes.addressLN));
            data.AddRange(BitConverter.GetBytes(spodes.waitAnswerTime));
            var flagByte = (byte)(spodes.version & 3);
            flagByte += (byte)((spodes.authType & 15) << 2);
            flagByte += (byte)((spodes.priority & 1) << 6);
            flagByte += (byte)((spodes.serviceClass & 1) << 7);
            data.Add(flagByte);
            data.Add((byte)spodes.password.Length);
            data.AddRange(EncodingStringToArray(spodes.password, spodes.password.Length, false));
            return data;
        }

        /// <summary>
        /// The header byte after the marker is 0 for SPODES. The ushort returned by AddHeap becomes
        /// the heap address stored in the device record.
        /// </summary>
        public virtual ushort PackHeapDevice_SpodesSettings(TSPODES spodes)
        {
            var heap_struct = new HeapStructureLite();
            heap_struct.data.AddRange(BitConverter.GetBytes((ushort)0x6405));
            heap_struct.data.Add(0);
            heap_struct.data.Add((byte)EncsHeapStructHeaderType.TSpodes);
            heap_struct.data.AddRange(PackHeapDevice_SpodesSettingsStructure(spodes));
            return _heapClass.AddHeap(heap_struct);
        }

        /// <summary>
        /// Without SpodesDevice, the current TI_start_adr is written unchanged.
        /// </summary>
        public virtual void PackDeviceSpodesSettings(Theading_device device)
        {
            if (device.SpodesDevice != null)
            {
                device.TI_start_adr = PackHeapDevice_SpodesSettings(device.SpodesDevice);
            }

            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// A request is Num_param_in_answer, then the code page 1251 string and a zero terminator,
        /// capped at 20 bytes. For example, a 25-character string gives 27 bytes, which are cut to
        /// 20 with byte 19 zeroed. That leaves 17 characters, the most the reader takes back.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsStructure_Request(TASDU_SPAbus_zapros request)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(request.Num_param_in_answer));
            data.AddRange(Encoding.GetEncoding(1251).GetBytes(request.str));

            if (data.Count > 20)
            {
                data = data.Take(20).ToList();
                data[19] = 0; // Зануляем конец строки
            }
            else
            {
                data.Add(0);
            }

            return data;
        }

        /// <summary>
        /// Builds the three counts, a zero pad byte, the offset table, then the request bytes. At
        /// most 64 requests from each list are packed, and every request is padded to an even
        /// length so that offsets can be counted in words.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsStructure(TASDU_SPAbus device)
        {
            var start_data = new List<byte>();
            var request_data = new List<byte>();
            var request_offsets = new List<ushort>();

            start_data.Add(device.num_Zaprosov_TC);
            start_data.Add(device.num_Zaprosov_2TC);
            start_data.Add(device.num_Zaprosov_TI);
            start_data.Add(0);

            for (int i = 0; i < device.TsRequests.Count; i++)
            {
                if (i >= 64) // Точек не может быть больше 64
                {
                    break;
                }

                // Offsets here are relative to the request data; the loop below shifts them past
                // the offset table.
                request_offsets.Add((ushort)(request_data.Count / 2)); // Запомнили смещение
                request_data.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.TsRequests[i]));
                if (request_data.Count % 2 > 0) // Выравнивание на слово
                {
                    request_data.Add(0);
                }
            }

            for (int i = 0; i < device.DoubleTsRequests.Count; i++)
            {
                if (i >= 64) // Задвоенных точек не может быть больше 64
                {
                    break;
                }

                request_offsets.Add((ushort)(request_data.Count / 2)); // Запомнили смещение
                request_data.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.DoubleTsRequests[i]));
                if (request_data.Count % 2 > 0) // Выравнивание на слово
                {
                    request_data.Add(0);
                }
            }

            for (int i = 0; i < device.TiRequests.Count; i++)
            {
                if (i >= 64) // Точек не может быть больше 64
                {
                    break;
                }

                request_offsets.Add((ushort)(request_data.Count / 2)); // Запомнили смещение
                request_data.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.TiRequests[i]));
                if (request_data.Count % 2 > 0) // Выравнивание на слово
                {
                    request_data.Add(0);
                }
            }

            // For example, two requests of 6 and 4 bytes get offsets 0 and 3. With a two-word
            // table they are written as 2 and 5, their word positions counted from the first
            // offset entry, which matches how UnPackHeapDevice_SpaBusSettings resolves them.
            for (int i = 0; i < request_offsets.Count; i++)
            {
                start_data.AddRange(BitConverter.GetBytes((ushort)(request_offsets[i] + request_offsets.Count))); // Делаем смещение от начала, суммируем тк бьем их в начале, а они после смещений остаются
            }

            start_data.AddRange(request_data);

            return start_data;
        }

        /// <summary>
        /// The header byte after the marker is the sum of the three request counts, truncated to a
        /// byte.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsHeader(TASDU_SPAbus device)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes((ushort)0x6405));
            data.Add((byte)(device.num_Zaprosov_TC + device.num_Zaprosov_2TC + device.num_Zaprosov_TI));
            data.Add((byte)EncsHeapStructHeaderType.TASDU_Spabus);
            data.AddRange(PackHeapDevice_SpaBusSettingsStructure(device));
            return data;
        }

        /// <summary>
        /// Registers the finished structure and returns the heap address that PackDeviceSpaBus
        /// stores in TC_start_adr.
        /// </summary>
        public virtual ushort PackHeapDevice_SpaBusSettings(TASDU_SPAbus device)
        {
            var heap_struct = new HeapStructureLite();
            heap_struct.data.AddRange(PackHeapDevice_SpaBusSettingsHeader(device));
            return _heapClass.AddHeap(heap_struct);
        }

        /// <summary>
        /// For SpaBus devices the TC_start_adr slot carries the heap address. Without SpaBusDevice,
        /// its current value is written.
        /// </summary>
        public virtual void PackDeviceSpaBus(Theading_device device)
        {
            if (device.SpaBusDevice != null)
            {
                device.TC_start_adr = PackHeapDevice_SpaBusSettings(device.SpaBusDevice);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Writes the record's TS, TsOprosa and TI start-address slots, then the four counts, with
        /// the writer for each slot chosen by type_device.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec61850)
            {
                PackDeviceIec61850Client(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                PackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                PackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                PackDeviceLogicDOLogicTuTs(heading_device);
            }
            else if (heading_device.type_device == 0 && heading_device.password[0] == 116 && heading_device.password[1] == 178)
            {
                // Reached for type 0 devices whose first two password values are 116 and 178.
                // Because type_device is tested first, password is indexed only for type 0, where
                // it then needs at least two elements.
                PackDevice_Iec101New_DI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SpaBus)
            {
                PackDeviceSpaBus(heading_device);
            }
            else
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
            // Second slot: LogicDO, ModbusNew and the same type 0 password case use their own
            // writers, and every other type writes the TsOprosa start address.
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                PackDeviceLogicDOTuTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.ModbusNew)
            {
                PackDeviceModbusNew(heading_device);
            }
            else if (heading_device.type_device == 0 && heading_device.password[0] == 116 && heading_device.password[1] == 178)
            {
                PackDevice_Iec101New_DIpoll(heading_device);
            }
            else
            {
                PackDeviceParametersTsOprosaStartAddress(heading_device);
            }

            // Third slot: besides the TI start address, it can hold Goose, IEC 103, SumInternal,
            // LogicDO, type 0, SNMP or SPODES data, and SPODES places its heap address here.
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                PackDeviceIec103AsduTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                PackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {

                PackDeviceLogicDOTiTs(heading_device);
            }
            else if (heading_device.type_device == 0 && heading_device.password[0] == 116 && heading_device.password[1] == 178)
            {
                PackDevice_Iec101New_AI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Snmp)
            {
                PackDeviceSnmpTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Spodes)
            {
                PackDeviceSpodesSettings(heading_device);
            }
            else
            {
                PackDeviceParametersTiStartAddress(heading_device);
            }

            // The counts follow the three slots for every device type, in the same order
            // UnPackDeviceParametersStartAndCountAddress reads them.
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        #endregion
    }
}
