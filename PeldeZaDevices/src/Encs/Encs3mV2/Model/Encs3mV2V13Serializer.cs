/*
 * Reads and writes the V13 configuration image, extending the V12 layout with two features: a
 * group-100 command setting held in bit 2 and bits 3–6 of each device port's third byte, and IEC
 * 60870-5-103 settings for devices of type 0x15. For those devices, the TS and TI start-address
 * words of the device header hold heap addresses instead of ordinary start addresses. On read, the
 * header pass only records those addresses and creates empty settings objects.
 * UnPackHeapStructures later loads the 0x2800-byte heap and decodes the ASDU tables the addresses
 * point to, so the devices must be read before the heap. On write, the tables are added to the
 * heap first, and the addresses it returns are written into the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V13Serializer : Encs3mV2V12Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V13;
        
        /// <summary>
        /// Decodes the group-100 fields from the third port byte: bit 2 is the enable flag and bits
        /// 3–6 the group number. For example, 0x2C (0b00101100) gives enable 1 and number 5. Bits
        /// outside 2–6 are not read here.
        /// </summary>
        public virtual void UnPackDevicePortCommand100(Theading_device heading_device, byte val)
        {
            heading_device.port.enable100_gr1 = (byte)((val >> 2) & 0x1);
            heading_device.port.nomer100_gr   = (byte)((val >> 3) & 0xF);
        }

        public override void UnPackDevicePortThirdByte(Theading_device heading_device)
        {
            // The byte is read once and passed to both decoders, so each takes its own bits from
            // the same value.
            byte val = _reader.ReadByte();

            UnPackDevicePortGooseSubscriber(heading_device, val);
            UnPackDevicePortCommand100(heading_device, val);
            
        }
        public virtual void UnPackDeviceIec103AsduTs(Theading_device device)
        {
            // Creates the holder and the TS settings object if they are absent, so the later heap
            // pass has an object to fill; the header word read below is only the heap address of
            // the ASDU 1/2 table.
            if (device.Iec103Device == null)
            {
                device.Iec103Device = new TIec103Device();
            }

            if (device.Iec103Device.asduTsSettings == null)
            {
                device.Iec103Device.asduTsSettings = new TASDU_103TC();
            }

            // Kept in TC_start_adr, which UnPackDeviceIec103Device later passes as the heap
            // address of the TS table.
            device.TC_start_adr = _reader.ReadUInt16();       
        }

        public virtual void UnPackDeviceIec103AsduTi(Theading_device device)
        {
            // Same pattern as the TS reader, but for the ASDU 3/9 (TI) settings and the
            // TI_start_adr heap address.
            if (device.Iec103Device == null)
            {
                device.Iec103Device = new TIec103Device();
            }

            if (device.Iec103Device.asduTiSettings == null)
            {
                device.Iec103Device.asduTiSettings = new TASDU_103TI();
            }

            device.TI_start_adr = _reader.ReadUInt16();
        }
        
        /// <summary>
        /// The header has a fixed field order: TS start slot, TS_oprosa start, TI start slot, then
        /// the four counts. Only the meaning of the TS and TI slots changes with the device type:
        /// 0x10 uses the GOOSE-subscriber readers, 0x15 the IEC 103 heap addresses, and all other
        /// types plain start addresses.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 0x10)
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 0x15)
            {
               
                UnPackDeviceIec103AsduTs(heading_device);
                
            }
            else
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            
            if (heading_device.type_device == 0x10)
            {
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 0x15)
            {
                UnPackDeviceIec103AsduTi(heading_device);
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
        /// <summary>
        ///  Читаем объект из массива байтов
        /// </summary>
        public virtual void UnPackIec103AsduTs(ByteReader byteReader, TASDU_103_1_2 ASDU103_1_2)
        {
            // Each ASDU 1/2 entry is 4 bytes: the ASDU byte, one byte that is skipped (written as
            // 0xFF on pack) and a 16-bit element address.
            ASDU103_1_2.ASDU = byteReader.ReadByte();
            byteReader.ReadByte();
            ASDU103_1_2.Adr_element = byteReader.ReadUInt16();
        }

        public virtual void UnPackIec103AsduTsSetting(ByteReader byteReader, TASDU_103TC ASDU_103TC)
        {
            // Replaces the list and reads exactly num_ASDU12 entries, so num_ASDU12 must be set
            // before the call.
            ASDU_103TC.ASDU103_1_2 = new List<TASDU_103_1_2>();

            for (var i = 0; i < ASDU_103TC.num_ASDU12; i++)
            {
                var Iec103Device = new TASDU_103_1_2();
                UnPackIec103AsduTs(byteReader, Iec103Device);
                ASDU_103TC.ASDU103_1_2.Add(Iec103Device);
            }
        }

        public virtual void UnPackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC, ushort heapAddress)
        {
            // Heap addresses count 4-byte units, so address 10 starts at byte 40. The reader works
            // on a copy of the heap from that byte onward.
            var heapOffsetFour = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(heapOffsetFour).
                ToArray());

            var heapCode = byteReader.ReadUInt16();
            // A table starts with the 16-bit code 0x6405, a count byte and a type byte (5 for ASDU
            // 1/2). On any mismatch the method returns and leaves the settings unchanged, so
            // ASDU103_1_2 may stay unset.
            if (heapCode != 0x6405)
            {
                return;
            }

            var num_ASDU12 = byteReader.ReadByte();
            var structType = byteReader.ReadByte();
            if (structType != 0x5)
            {
                return;
            }

            ASDU_103TC.num_ASDU12 = num_ASDU12;
            UnPackIec103AsduTsSetting(byteReader, ASDU_103TC);

            // Passes the absolute heap byte just past the table. With address 10 and 3 entries
            // this is 40 + 4 header bytes + 12 = 56.
            RefreshHeapOffsetFour(heapOffsetFour + (int)byteReader.BaseStream.Position);

           
        }
        /// <summary>
        ///  Читаем объект из массива байтов
        /// </summary>
        public virtual void UnPackIec103AsduTi(ByteReader byteReader, TASDU_103_3_9 ASDU103_3_9)
        {
            // Each ASDU 3/9 entry is 8 bytes: ASDU, num_TI, a 16-bit element address and a 32-bit
            // mask.
            ASDU103_3_9.ASDU = byteReader.ReadByte();
            ASDU103_3_9.num_TI = byteReader.ReadByte();
            ASDU103_3_9.Adr_element = byteReader.ReadUInt16();
            uint maskBits = byteReader.ReadUInt32();
            ASDU103_3_9.mask = new List<byte>();
            // Expands the mask into 32 bytes of 0 or 1, bit 0 first. For example, 0x00000005 gives
            // 1, 0, 1 followed by 29 zeros.
            for (var i = 0; i < 32; i++)
            {
                ASDU103_3_9.mask.Add((byte)(((maskBits >> i) & 1) != 0 ? 1 : 0));
            }


        }

        public virtual void UnPackIec103AsduTiSetting(ByteReader byteReader, TASDU_103TI ASDU_103TI)
        {
            ASDU_103TI.ASDU103_3_9 = new List<TASDU_103_3_9>();

            for (var i = 0; i < ASDU_103TI.num_ASDU39; i++)
            {
                var Iec103Device = new TASDU_103_3_9();
                UnPackIec103AsduTi(byteReader, Iec103Device);
                ASDU_103TI.ASDU103_3_9.Add(Iec103Device);
            }
        }

        public virtual void UnPackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI, ushort heapAddress)
        {
            var heapOffsetFour = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(heapOffsetFour).
                ToArray());

            var heapCode = byteReader.ReadUInt16();
            if (heapCode != 0x6405)
            {
                return;
            }

            var num_ASDU39 = byteReader.ReadByte();
            var structType = byteReader.ReadByte();
            // Type byte 4 marks an ASDU 3/9 table; otherwise the header check matches the TS
            // reader.
            if (structType != 0x4)
            {
                return;
            }

            ASDU_103TI.num_ASDU39 = num_ASDU39;
            UnPackIec103AsduTiSetting(byteReader, ASDU_103TI);

            // With 2 entries at address 10 this passes 40 + 4 + 16 = 60.
            RefreshHeapOffsetFour(heapOffsetFour + (int)byteReader.BaseStream.Position);


        }
        /// <summary>
        ///  Читаем объект из массива байтов
        /// </summary>
        public virtual void UnPackDeviceIec103Device(Theading_device device)
        {
            // Relies on the start-address pass having created Iec103Device and both settings
            // objects and having stored both heap addresses.
            UnPackHeapIec103AsduTsSetting(device.Iec103Device.asduTsSettings, device.TC_start_adr);
            UnPackHeapIec103AsduTiSetting(device.Iec103Device.asduTiSettings, device.TI_start_adr);
        }
        
        
        /// <summary>
        ///  Читаем настройки устройств МЭК 60870-5-103
        /// </summary>
        public virtual void UnPackHeapIec103Devices()
        {
            // Only type 0x15 devices carry IEC 103 tables; they are decoded in header order.
            var devices_21 = _model.heading_devices.Where(d => d.type_device == 0x15).ToList();
            foreach (var device in devices_21)
            {
                UnPackDeviceIec103Device(device);
            }
        }
        
        public override void UnPackHeapStructures()
        {
            // The whole 0x2800-byte heap is read before any decoder runs, because each decoder
            // indexes into _model.heap.
            _model.heap = new List<byte>(_reader.ReadBytes(0x2800));

            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapDeviceDescriptions();
        }



        public virtual void PackDevicePortCommand100(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enable100_gr1 == 1)
            {
                // The bits are added rather than ORed, so value must have bits 2–6 clear on entry.
                // With enable 1 and number 5 the result is 4 + 40 = 44 (0x2C). Numbers above 15
                // are cut to their low 4 bits.
                value += 0b00000100;
            }

            value += (byte)((heading_device.port.nomer100_gr & 0xF) << 3);
        }
        
        public override void PackDevicePortThirdByte(Theading_device heading_device)
        {
            byte val = 0;
            // The GOOSE-subscriber bits are packed only for type 0x10. For other types, only the
            // group-100 bits can be set in this byte.
            if (heading_device.type_device == 0x10)
            {
                PackDevicePortGooseSubscriber(heading_device, ref val);
            }

            PackDevicePortCommand100(heading_device, ref val);
            _bytes.Add(val);
        }
        
        public virtual void PackIec103AsduTs(List<byte> Bytes, TASDU_103_1_2 ASDU103_1_2)
        {
            Bytes.Add(ASDU103_1_2.ASDU);
            // Fills the byte that UnPackIec103AsduTs skips.
            Bytes.Add(0xFF);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_1_2.Adr_element));
        }

        public virtual List<byte> PackIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            var result = new List<byte>();

            // Writes num_ASDU12 entries by index, so the list must hold at least that many.
            for (var i = 0; i < ASDU_103TC.num_ASDU12; i++)
            {
                PackIec103AsduTs(result, ASDU_103TC.ASDU103_1_2[i]);
            }

            return result;
        }

        
        public virtual ushort PackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            // Type 5 and the entry count form the header that the reader checks. AddHeap returns
            // the heap address that goes into the device header.
            var heapStructure = new HeapIec103Structure(5, ASDU_103TC.num_ASDU12);
            heapStructure.data.AddRange(PackIec103AsduTsSetting(ASDU_103TC));

            return _heapClass.AddHeap(heapStructure);
        }

        public virtual void PackDeviceIec103AsduTs(Theading_device device)
        {
            // The table is placed in the heap first, so the returned address can be stored on the
            // device and written as the 2-byte header field.
            device.TC_start_adr = PackHeapIec103AsduTsSetting(device.Iec103Device.asduTsSettings);

            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual void PackIec103AsduTi(List<byte> Bytes, TASDU_103_3_9 ASDU103_3_9)
        {
            Bytes.Add(ASDU103_3_9.ASDU);
            Bytes.Add(ASDU103_3_9.num_TI);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_3_9.Adr_element));
            uint maskBits = 0;
            // Rebuilds the 32-bit mask with bit i taken from mask[i], so 1, 0, 1 gives 5. Values
            // are added, so entries must be 0 or 1.
            for (var i = 0; i < ASDU103_3_9.mask.Count; i++)
            {
                maskBits += (uint)((ASDU103_3_9.mask[i] << i) & 0xffffffff);
            }

            Bytes.AddRange(BitConverter.GetBytes(maskBits));

        }

        public virtual List<byte> PackIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            var result = new List<byte>();

            for (var i = 0; i < ASDU_103TI.num_ASDU39; i++)
            {
                PackIec103AsduTi(result, ASDU_103TI.ASDU103_3_9[i]);
            }

            return result;
        }
        public virtual ushort PackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            // Type 4 and num_ASDU39 form the header of the ASDU 3/9 table, matching the check in
            // UnPackHeapIec103AsduTiSetting.
            var heapStructure = new HeapIec103Structure(4, ASDU_103TI.num_ASDU39);
            heapStructure.data.AddRange(PackIec103AsduTiSetting(ASDU_103TI));

            return _heapClass.AddHeap(heapStructure);
        }

        public virtual void PackDeviceIec103AsduTi(Theading_device device)
        {
            device.TI_start_adr = PackHeapIec103AsduTiSetting(device.Iec103Device.asduTiSettings);

            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }
        
        /// <summary>
        /// Writes the fields in the same order as UnPackDeviceParametersStartAndCountAddress reads
        /// them, so the two must change together.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 0x10)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 0x15)
            {
                PackDeviceIec103AsduTs(heading_device);
            }
            else
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
            PackDeviceParametersTsOprosaStartAddress(heading_device);

            if (heading_device.type_device == 0x10)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 0x15)
            {
                PackDeviceIec103AsduTi(heading_device);
            }
            else
            {
                PackDeviceParametersTiStartAddress(heading_device);
            }

            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }
    }
}
