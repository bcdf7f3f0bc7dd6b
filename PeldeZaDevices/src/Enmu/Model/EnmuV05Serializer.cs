/*
 * Reads and writes the V05 layout of an Enmu configuration on top of the V04 serializer, taking
 * bytes from _reader and appending them to _bytes. Device headers come first. For device type 28
 * the three start-address slots hold heap addresses, and the unpack side only creates empty
 * containers and stores those addresses. UnPackHeapStructures later loads a 10 KB heap and,
 * through UnPackHeapLogicalDODevices, follows each address (times 4 bytes) to a block that starts
 * with the ushort 25605, a count byte and a type byte of 12, 15 or 14. When packing, each settings
 * block is added to _heapClass first, and the address it returns is written into the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV05Serializer : EnmuV04Serializer
    {
        protected override EnmuVersion Version => EnmuVersion.V05;

        protected override int HeapOffset => 167232;

        public override void UnPackDeviceIp(Theading_device heading_device)
        {
            // An existing Ethernet block is kept so that only its IP is replaced; a new one is
            // created only when none is present.
            heading_device.EthernetDevice ??= new TEthernetDevice();

            heading_device.EthernetDevice.IP = new IpAddress2(_reader.ReadBytes(4));
        }

        /// <summary>
        /// Reads an 8-byte record: lokal_adr, one unused byte, the ushort adress_TU and the uint
        /// ustavka_to_device. A lokal_adr other than 255 is lowered by one for every earlier device
        /// slot whose name_device is nonzero and differs from its one-based position, so
        /// heading_devices must be filled before this runs.
        /// </summary>
        public override void UnPackParameterSp(Tconvert_adress_SP convert_adress)
        {
            var lokal_adr = _reader.ReadByte();
            // The value 255 is stored unchanged and skips the adjustment.
            if (lokal_adr != 255)
            {
                convert_adress.lokal_adr = lokal_adr;
                // Example: lokal_adr 3 with name_device values 1, 5, 3 gives 2, because only index
                // 1 is counted (5 versus 2). The loop stops early when there are fewer devices
                // than lokal_adr, and an empty list leaves the value as read.
                for (var i = 0; i < lokal_adr; i++)
                {
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }

                    if (_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != i + 1)
                    {
                        convert_adress.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress.lokal_adr = lokal_adr;
            }

            // PackParameterSp writes 0 into this byte, and skipping it keeps adress_TU and
            // ustavka_to_device aligned.
            _reader.ReadByte();
            convert_adress.adress_TU = _reader.ReadUInt16();
            convert_adress.ustavka_to_device = _reader.ReadUInt32();
        }

        /// <summary>
        /// Decodes one summed internal TS setting starting at its flag byte; the four-byte header
        /// that PackDeviceSumInternalTsSetting writes before that byte is not read here. The
        /// caller's reader advances by 2 + 2 × num_internal_TC bytes.
        /// </summary>
        public override void UnPackDeviceSumInternalTsSetting(ByteReader byteReader,
            TSequence_internal_TC parameter)
        {
            var init_TC = byteReader.ReadByte();
            // Flag byte layout: bit 0 init_TC, bit 1 invert_input_TC, bits 2–4 deistvie, bit 5
            // invert_output_TC, bit 6 get_TC_from_TC_oprosa, bit 7 time_deistvie. Example: 0x45
            // gives init_TC 1, deistvie 1, get_TC_from_TC_oprosa 1 and 0 for the rest.
            parameter.init_TC = (byte)((init_TC >> 0) & 0x01);
            parameter.invert_input_TC = (byte)((init_TC >> 1) & 0x01);
            parameter.deistvie = (byte)((init_TC >> 2) & 0x07);
            parameter.invert_output_TC = (byte)((init_TC >> 5) & 0x01);
            parameter.get_TC_from_TC_oprosa = (byte)((init_TC >> 6) & 0x01);
            parameter.time_deistvie = (byte)((init_TC >> 7) & 0x01);
            // Skips the byte that the packer fills with 0xFF.
            byteReader.ReadByte();

            // Addresses are appended, so any entries already in the list stay ahead of the ones
            // read here.
            parameter.Adr_element ??= new List<ushort>();

            // num_internal_TC must already be set, because it decides how many ushort addresses
            // are consumed.
            for (var j = 0; j < parameter.num_internal_TC; j++)
            {
                parameter.Adr_element.Add(byteReader.ReadUInt16());
            }
            
        }

        /// <summary>
        /// For type 28 the TI slot holds the heap address of the SP-config block. Only an empty
        /// container is made here, and the address is kept in TI_start_adr for
        /// UnPackHeapLogicalDODevices.
        /// </summary>
        public virtual void UnPackDeviceLogicDOTiTs(Theading_device device)
        {
            device.LogicDODeviceIntrnlTiFromTU ??= new Tintrnl_TI_fromTU();
            device.LogicDODeviceIntrnlTiFromTU.SPConfig ??= new List<TSPConfig>();
            device.TI_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// The TS-oprosa slot of a type-28 device holds the heap address of the time_of_set_ts
        /// block, kept in TCoprosa_start_adr.
        /// </summary>
        public virtual void UnPackDeviceLogicDOTuTs(Theading_device device)
        {
            device.LogicDODeviceIntrnlTsFromTU ??= new Tintrnl_TC_fromTU();
            device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts ??= new List<ushort>();
            device.TCoprosa_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// The TS slot of a type-28 device holds the heap address of the starter-TU block, kept in
        /// TC_start_adr.
        /// </summary>
        public virtual void UnPackDeviceLogicDOLogicTuTs(Theading_device device)
        {
            device.LogicDODeviceIntrnlStarterTU ??= new Tintrnl_starterTU();
            device.LogicDODeviceIntrnlStarterTU.starterTU ??= new List<TstarterTU>();
            device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Reads the three start-address slots in the fixed order TS, TS-oprosa, TI, then the four
        /// counts. type_device chooses the reader for each slot: type 28 uses the logic-DO readers
        /// for all three, and types without a branch use the plain address readers. The order must
        /// match PackDeviceParametersStartAndCountAddress, or every later field shifts.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 15)
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 20)
            {
                UnPackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == 24)
            {
                UnPackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == 28)
            {
                UnPackDeviceLogicDOLogicTuTs(heading_device);
            }
            else
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }

            if (heading_device.type_device == 28)
            {
                UnPackDeviceLogicDOTuTs(heading_device);
            }
            else
            {
                UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            }

            if (heading_device.type_device == 15)
            {
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 20)
            {
                UnPackDeviceIec103AsduTi(heading_device);
            }
            else if (heading_device.type_device == 24)
            {
                UnPackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == 28)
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

        /// <summary>
        /// Heap addresses count 4-byte units, so address 10 starts at heap byte 40. The rest of the
        /// heap from that point is copied into a fresh reader, so positions below are relative to
        /// the start of the block.
        /// </summary>
        public virtual void UnPackHeapDeviceLogicalDOTuTsSettings(Tintrnl_TC_fromTU intrnl_TC_fromTU, ushort heapAddress)
        {
            var offset = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            var magicNumber = byteReader.ReadUInt16();
            // Without the ushort 25605 at the start, the block is not parsed and the object keeps
            // its current contents.
            if (magicNumber != 25605) return;

            intrnl_TC_fromTU.num_TU_TC = byteReader.ReadByte();
            var heapType = byteReader.ReadByte();
            // Type 14 is the type PackDeviceLogicDOTuTsSettings writes. Any other type returns
            // before the list is replaced.
            if (heapType != 14) return;

            intrnl_TC_fromTU.time_of_set_ts = new List<ushort>();

            // Each entry is a ushort, so the block is 4 + 2 × num_TU_TC bytes long; with 3 entries
            // it ends at block byte 10.
            for (int i = 0; i < intrnl_TC_fromTU.num_TU_TC; i++)
            {
                intrnl_TC_fromTU.time_of_set_ts.Add(byteReader.ReadUInt16());
            }

            // Passes the absolute heap byte just past this block; with address 10 and 3 entries
            // that is 40 + 10 = 50.
            RefreshHeapOffsetFour((int)(offset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// Reads one 16-byte SP record: ushort out_adr, a flag byte (bit 0 module, bit 1
        /// float_group, bit 2 sign), the mode byte and three floats. PackDeviceLogicDOTiTsSettings
        /// writes 16 zero bytes for a missing record, which matches this size.
        /// </summary>
        public virtual void UnPackDeviceLogicalDOTiTsSettingsSpConfig(ByteReader byteReader, TSPConfig spConfig)
        {
            spConfig.out_adr = byteReader.ReadUInt16();
            var conf = byteReader.ReadByte();
            spConfig.module = (byte)((conf >> 0) & 0x01);
            spConfig.float_group = (byte)((conf >> 1) & 0x01);
            spConfig.sign = (byte)((conf >> 2) & 0x01);
            spConfig.mode = byteReader.ReadByte();
            spConfig.thershold_hi = byteReader.ReadSingle();
            spConfig.thershold = byteReader.ReadSingle();
            spConfig.histeresis = byteReader.ReadSingle();
        }

        /// <summary>
        /// Follows the same block walk as the TS variant, with type 15 and 16-byte records; two
        /// records make a 36-byte block, ending at heap byte offset + 36.
        /// </summary>
        public virtual void UnPackHeapDeviceLogicalDOTiTsSettings(Tintrnl_TI_fromTU intrnl_TI_fromTU, ushort heapAddress)
        {
            var offset = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            var magicNumber = byteReader.ReadUInt16();
            if (magicNumber != 25605) return;

            intrnl_TI_fromTU.num_TI_TC = byteReader.ReadByte();
            var heapType = byteReader.ReadByte();
            if (heapType != 15) return;

            intrnl_TI_fromTU.SPConfig = new List<TSPConfig>();

            for (int i = 0; i < intrnl_TI_fromTU.num_TI_TC; i++)
            {
                var spconfig = new TSPConfig();
                UnPackDeviceLogicalDOTiTsSettingsSpConfig(byteReader, spconfig);
                intrnl_TI_fromTU.SPConfig.Add(spconfig);
            }

            RefreshHeapOffsetFour((int)(offset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// Reads one 8-byte starter record as four ushorts. The first two words hold a 15-bit
        /// address with an invert flag in bit 15. The last two hold an 11-bit TU address with flags
        /// in bits 11–15.
        /// </summary>
        public virtual void UnPackDeviceLogicalDOLogicTuTsSettings(ByteReader byteReader,
            TstarterTU parameter)
        {
            var word = byteReader.ReadUInt16();
            parameter.out_adr_TCdevice = (ushort)((word >> 0) & 0x7FFF);
            parameter.invert_TCdevice = (ushort)((word >> 15) & 0x01);

            word = byteReader.ReadUInt16();
            parameter.out_adr_TCmust_be = (ushort)((word >> 0) & 0x7FFF);
            parameter.invert_TCmust_be = (ushort)((word >> 15) & 0x01);

            word = byteReader.ReadUInt16();
            // Example: 0x8805 gives adr_TU_on 5, ignore_TUon 1 and use_ustavka_when_TUon 1, with
            // the other three flags 0.
            parameter.adr_TU_on = (ushort)((word >> 0) & 0x7FF);
            parameter.ignore_TUon = (ushort)((word >> 11) & 0x01);
            parameter.use_reserv_table_TUon = (ushort)((word >> 12) & 0x01);
            parameter.use_table_TUon_TABLEoff = (ushort)((word >> 13) & 0x01);
            parameter.invert_TUon = (ushort)((word >> 14) & 0x01);
            parameter.use_ustavka_when_TUon = (ushort)((word >> 15) & 0x01);

            word = byteReader.ReadUInt16();
            parameter.adr_TU_off = (ushort)((word >> 0) & 0x7FF);
            parameter.ignore_TUoff = (ushort)((word >> 11) & 0x01);
            parameter.use_reserv_table_TUoff = (ushort)((word >> 12) & 0x01);
            parameter.use_table_TUoff_TABLEon = (ushort)((word >> 13) & 0x01);
            parameter.invert_TUoff = (ushort)((word >> 14) & 0x01);
            parameter.use_ustavka_when_TUoff = (ushort)((word >> 15) & 0x01);
        }

        /// <summary>
        /// Type 12 identifies the starter-TU block. With num_summ_TC records of 8 bytes each, the
        /// block is 4 + 8 × num_summ_TC bytes long.
        /// </summary>
        public virtual void UnPackHeapDeviceLogicalDOLogicTuTsSettings(Tintrnl_starterTU intrnl_starterTU, ushort heapAddress)
        {
            var offset = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            var magicNumber = byteReader.ReadUInt16();
            if (magicNumber != 25605) return;

            intrnl_starterTU.num_summ_TC = byteReader.ReadByte();
            var heapType = byteReader.ReadByte();
            if (heapType != 12) return;

            intrnl_starterTU.starterTU =  new List<TstarterTU>();

            for (int i = 0; i < intrnl_starterTU.num_summ_TC; i++)
            {
                var starterTU = new TstarterTU();
                UnPackDeviceLogicalDOLogicTuTsSettings(byteReader, starterTU);
                intrnl_starterTU.starterTU.Add(starterTU);
            }

            RefreshHeapOffsetFour((int)(offset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// Walks only type-28 devices and uses the containers and addresses set while their headers
        /// were read, so headers must be unpacked before the heap. Each of the three blocks is
        /// parsed from its own address, independently of the other two.
        /// </summary>
        public virtual void UnPackHeapLogicalDODevices()
        {
            var logicalDODevices = _model.heading_devices.Where(d => d.type_device == 28).ToList();

            foreach (var device in logicalDODevices)
            {
                UnPackHeapDeviceLogicalDOLogicTuTsSettings(device.LogicDODeviceIntrnlStarterTU,
                    device.TC_start_adr);
                UnPackHeapDeviceLogicalDOTiTsSettings(device.LogicDODeviceIntrnlTiFromTU,
                    device.TI_start_adr);
                UnPackHeapDeviceLogicalDOTuTsSettings(device.LogicDODeviceIntrnlTsFromTU,
                    device.TCoprosa_start_adr);
            }
        }

        public override void UnPackHeapStructures()
        {
            // Exactly 10 × 1024 = 10240 bytes are read as the heap. Every UnPackHeap step below
            // indexes into this list, so it must be loaded first.
            _model.heap = new List<byte>(_reader.ReadBytes(10 * 1024));

            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapInternalDiDevices();
            UnPackHeapCe6850mDevices();
            UnPackHeapLogicalDODevices();

            UnPackHeapStringsDevicesDescription();
        }

        /// <summary>
        /// Expects EthernetDevice to be set; a null one throws here. UnPackDeviceIp always creates
        /// it, so models read from bytes meet this.
        /// </summary>
        public override void PackDeviceIp(Theading_device heading_device)
        {
            _bytes.AddRange(heading_device.EthernetDevice.IP.GetBytes());
        }

        /// <summary>
        /// Writes the same 8-byte layout that UnPackParameterSp reads. A lokal_adr of 255 or more
        /// is cast straight to a byte, and smaller values go through PackLokalAdr.
        /// </summary>
        public override void PackParameterSp(Tconvert_adress_SP convert_adress)
        {
            // This reverses the adjustment made in UnPackParameterSp.
            _bytes.Add((byte)(convert_adress.lokal_adr >= 0xFF ? convert_adress.lokal_adr : PackLokalAdr(convert_adress.lokal_adr)));
            // This padding byte matches the one UnPackParameterSp skips.
            _bytes.Add(0);
            // BitConverter writes in the machine's byte order: 2 bytes for adress_TU, then 4 for
            // ustavka_to_device.
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.ustavka_to_device));
        }

        /// <summary>
        /// Builds a complete heap block: ushort 25605, the count byte, type 9, the flag byte, a
        /// 0xFF filler and one ushort for each Adr_element entry.
        /// </summary>
        public override List<byte> PackDeviceSumInternalTsSetting(TSequence_internal_TC parameter)
        {
            var result = new List<byte>();

            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(parameter.num_internal_TC);
            result.Add(9);

            // Packs the flags into the bit positions that UnPackDeviceSumInternalTsSetting reads.
            // Example: init_TC 1, deistvie 1 and get_TC_from_TC_oprosa 1 give 1 + 4 + 64 = 69
            // (0x45).
            byte init_TC = 0;
            init_TC += parameter.init_TC;
            init_TC += Convert.ToByte(((parameter.invert_input_TC & 0x01) << 1));
            init_TC += Convert.ToByte(((parameter.deistvie & 0x07) << 2));
            init_TC += Convert.ToByte(((parameter.invert_output_TC & 0x01) << 5));
            init_TC += Convert.ToByte(((parameter.get_TC_from_TC_oprosa & 0x01) << 6));
            init_TC += Convert.ToByte(((parameter.time_deistvie & 0x01) << 7));

            result.Add(init_TC);
            result.Add(0xFF);

            // Adr_element must be non-null here; each entry becomes 2 bytes.
            foreach (var adr in parameter.Adr_element)
            {
                result.AddRange(BitConverter.GetBytes(adr));
            }

            return result;
        }

        /// <summary>
        /// Builds a type-12 block with exactly num_summ_TC 8-byte records, the layout that
        /// UnPackDeviceLogicalDOLogicTuTsSettings reads.
        /// </summary>
        public virtual List<byte> PackDeviceLogicDOLogicTuTsSettings(Tintrnl_starterTU intrnl_starterTU)
        {
            var result = new List<byte>();

            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(intrnl_starterTU.num_summ_TC);
            result.Add(12);

            for (int i = 0; i < intrnl_starterTU.num_summ_TC; i++)
            {
                // If the list is shorter than the count, the missing records are written as zeros;
                // list entries beyond the count are not written.
                if(i < intrnl_starterTU.starterTU.Count)
                {
                    ushort word = 0;
                    // Each address is masked to its bit width before its flag is added, so an
                    // address that is too large cannot spill into the flag bits.
                    word += (ushort)((intrnl_starterTU.starterTU[i].out_adr_TCdevice & 0x7FFF) << 0);
                    word += (ushort)((intrnl_starterTU.starterTU[i].invert_TCdevice & 0x01) << 15);
                    result.AddRange(BitConverter.GetBytes(word));

                    word = 0;
                    word += (ushort)((intrnl_starterTU.starterTU[i].out_adr_TCmust_be & 0x7FFF) << 0);
                    word += (ushort)((intrnl_starterTU.starterTU[i].invert_TCmust_be & 0x01) << 15);
                    result.AddRange(BitConverter.GetBytes(word));

                    word = 0;
                    // Example: adr_TU_on 5 with ignore_TUon 1 and use_ustavka_when_TUon 1 gives 5
                    // + 2048 + 32768 = 0x8805.
                    word += (ushort)((intrnl_starterTU.starterTU[i].adr_TU_on & 0x7FF) << 0);
                    word += (ushort)((intrnl_starterTU.starterTU[i].ignore_TUon & 0x01) << 11);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_reserv_table_TUon & 0x01) << 12);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_table_TUon_TABLEoff & 0x01) << 13);
                    word += (ushort)((intrnl_starterTU.starterTU[i].invert_TUon & 0x01) << 14);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_ustavka_when_TUon & 0x01) << 15);
                    result.AddRange(BitConverter.GetBytes(word));

                    word = 0;
                    word += (ushort)((intrnl_starterTU.starterTU[i].adr_TU_off & 0x7FF) << 0);
                    word += (ushort)((intrnl_starterTU.starterTU[i].ignore_TUoff & 0x01) << 11);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_reserv_table_TUoff & 0x01) << 12);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_table_TUoff_TABLEon & 0x01) << 13);
                    word += (ushort)((intrnl_starterTU.starterTU[i].invert_TUoff & 0x01) << 14);
                    word += (ushort)((intrnl_starterTU.starterTU[i].use_ustavka_when_TUoff & 0x01) << 15);
                    result.AddRange(BitConverter.GetBytes(word));
                }
                else
                {
                    // Eight zero bytes stand in for the four words of one record.
                    result.AddRange(new byte[8]);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the block to _heapClass and returns the address AddHeap assigns; the callers write
        /// that value into the device header.
        /// </summary>
        public virtual ushort PackHeapDeviceLogicDOLogicTuTsSettings (Tintrnl_starterTU intrnl_starterTU)
        {
            var heap = new Devices.Common.HeapStructureLite();
            heap.data.AddRange(PackDeviceLogicDOLogicTuTsSettings(intrnl_starterTU));
            return _heapClass.AddHeap(heap);
        }

        /// <summary>
        /// With no container, the TC_start_adr already on the device is written unchanged.
        /// Otherwise the block is added to the heap first, and its new address replaces the field
        /// before the header bytes are written.
        /// </summary>
        public virtual void PackDeviceLogicDOLogicTuTs(Theading_device device)
        {
            if (device.LogicDODeviceIntrnlStarterTU != null)
            {
                device.TC_start_adr = PackHeapDeviceLogicDOLogicTuTsSettings(device.LogicDODeviceIntrnlStarterTU);
            }

            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Builds a type-15 block with num_TI_TC records of 16 bytes each. Missing SPConfig entries
        /// become 16 zero bytes, and entries beyond the count are not written.
        /// </summary>
        public virtual List<byte> PackDeviceLogicDOTiTsSettings(Tintrnl_TI_fromTU intrnl_TI_fromTU)
        {
            var result = new List<byte>();

            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(intrnl_TI_fromTU.num_TI_TC);
            result.Add(15);

            for (int i = 0; i < intrnl_TI_fromTU.num_TI_TC; i++)
            {
                if (i < intrnl_TI_fromTU.SPConfig.Count)
                {
                    result.AddRange(BitConverter.GetBytes(intrnl_TI_fromTU.SPConfig[i].out_adr));
                    // Only bits 0–2 are set, so the remaining flag bits read back as zero.
                    byte conf = 0;
                    conf += (byte)((intrnl_TI_fromTU.SPConfig[i].module & 0x01) << 0);
                    conf += (byte)((intrnl_TI_fromTU.SPConfig[i].float_group & 0x01) << 1);
                    conf += (byte)((intrnl_TI_fromTU.SPConfig[i].sign & 0x01) << 2);

                    result.Add(conf);
                    result.Add(intrnl_TI_fromTU.SPConfig[i].mode);
                    result.AddRange(BitConverter.GetBytes(intrnl_TI_fromTU.SPConfig[i].thershold_hi));
                    result.AddRange(BitConverter.GetBytes(intrnl_TI_fromTU.SPConfig[i].thershold));
                    result.AddRange(BitConverter.GetBytes(intrnl_TI_fromTU.SPConfig[i].histeresis));
                }
                else
                {
                    result.AddRange(new byte[16]);
                }
            }

            return result;
        }

        public virtual ushort PackHeapDeviceLogicDOTiTsSettings(Tintrnl_TI_fromTU intrnl_TI_fromTU)
        {
            var heap = new Devices.Common.HeapStructureLite();
            heap.data.AddRange(PackDeviceLogicDOTiTsSettings(intrnl_TI_fromTU));
            return _heapClass.AddHeap(heap);
        }

        /// <summary>
        /// Follows the same pattern as PackDeviceLogicDOLogicTuTs and stores the returned address
        /// in TI_start_adr.
        /// </summary>
        public virtual void PackDeviceLogicDOTiTs(Theading_device device)
        {
            if (device.LogicDODeviceIntrnlTiFromTU != null)
            {
                device.TI_start_adr = PackHeapDeviceLogicDOTiTsSettings(device.LogicDODeviceIntrnlTiFromTU);
            }

            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Builds a type-14 block with num_TU_TC ushort entries. Missing entries become 2 zero
        /// bytes, and list entries beyond the count are not written.
        /// </summary>
        public virtual List<byte> PackDeviceLogicDOTuTsSettings(Tintrnl_TC_fromTU intrnl_TC_fromTU)
        {
            var result = new List<byte>();

            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(intrnl_TC_fromTU.num_TU_TC);
            result.Add(14);

            for (int i = 0; i < intrnl_TC_fromTU.num_TU_TC; i++)
            {
                if(i < intrnl_TC_fromTU.time_of_set_ts.Count)
                {
                    result.AddRange(BitConverter.GetBytes(intrnl_TC_fromTU.time_of_set_ts[i]));
                }
                else
                {
                    result.AddRange(new byte[2]);
                }
            }

            return result;
        }

        public virtual ushort PackHeapDeviceLogicDOTuTsSettings(Tintrnl_TC_fromTU intrnl_TC_fromTU)
        {
            var heap = new Devices.Common.HeapStructureLite();
            heap.data.AddRange(PackDeviceLogicDOTuTsSettings(intrnl_TC_fromTU));
            return _heapClass.AddHeap(heap);
        }

        /// <summary>
        /// The address of the time_of_set_ts block goes into the TS-oprosa slot, matching
        /// UnPackDeviceLogicDOTuTs.
        /// </summary>
        public virtual void PackDeviceLogicDOTuTs(Theading_device device)
        {
            if (device.LogicDODeviceIntrnlTsFromTU != null)
            {
                device.TCoprosa_start_adr = PackHeapDeviceLogicDOTuTsSettings(device.LogicDODeviceIntrnlTsFromTU);
            }

            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        /// <summary>
        /// Writes the slots in the same TS, TS-oprosa, TI order as the unpack side, then the four
        /// counts. For type 28 the heap blocks are added during this call, so their addresses are
        /// known before the header bytes are written. Type 27 has its own TS-slot writer here.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 15)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 20)
            {
                PackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == 24)
            {
                PackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == 27)
            {
                PackDeviceInternalDIO(heading_device);
            }
            else if (heading_device.type_device == 28)
            {
                PackDeviceLogicDOLogicTuTs(heading_device);
            }
            else
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }

            if (heading_device.type_device == 28)
            {
                PackDeviceLogicDOTuTs(heading_device);
            }
            else
            {
                PackDeviceParametersTsOprosaStartAddress(heading_device);
            }

            if (heading_device.type_device == 15)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 20)
            {
                PackDeviceIec103AsduTi(heading_device);
            }
            else if (heading_device.type_device == 24)
            {
                PackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == 28)
            {
                PackDeviceLogicDOTiTs(heading_device);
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

        /// <summary>
        /// Writes an unused channel through the AddRangeMask extension with 40 and 0xFF as its
        /// arguments, replacing the V04 output for empty channels.
        /// </summary>
        public override void PackChannelEmpty()
        {
            _bytes.AddRangeMask(40, 0xFF);
        }


    }
}
