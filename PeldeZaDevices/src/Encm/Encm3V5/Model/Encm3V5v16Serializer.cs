/*
 * Reads and writes the V16 binary configuration image. Each UnPack method copies fields into the
 * _model objects, either from the shared _reader stream or from heap byte lists that are already
 * loaded. Each Pack twin appends the same fields in the same order, either to _bytes or to a heap
 * block. Variable-size records are kept out of the inline stream, which holds only a count and a
 * 16-bit heap index. The records themselves sit in the general heap (_model.heap, addressed in
 * 4-byte units) or in the IEC 61850 heaps (Iec61850.Heap and Model.ModelHeap, addressed in bytes).
 * Every Pack method must therefore write exactly as many bytes as its UnPack twin reads, padding
 * included, or every later field shifts.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Extends the V15 serializer. Overridden members replace V15 layouts, and new virtual members
    /// supply the SPA-bus device layout and the IEC 61850 layouts those overrides call.
    /// </summary>
    public class Encm3V5v16Serializer : Encm3V5v15Serializer
    {
        /// <summary>
        /// Every Encm3V5Constants lookup in this class receives this value, so the V16 limits apply
        /// to the heap length, the dataset, parameter, report and GoCB counts.
        /// </summary>
        protected override Encm3V5Version Version => Encm3V5Version.V16;

        protected override int HeapOffset => 176444;

        #region UnPack

        #region UnPackGprs

        /// <summary>
        /// Reads a fixed 22-byte block: 2+1+1+2+4+4+2+2+2+2 bytes, in exactly the order
        /// PackGprsSettingsCommon writes them. The three numb_of_* values are read as plain counts;
        /// when writing, they come from the sizes of the Answers, Commands and Messages lists
        /// instead.
        /// </summary>
        public override void UnPackGprsSettingsCommon(TROM_gprs_settings gprs)
        {
            gprs.num_seconds_in_PPP_to_next_sim = _reader.ReadUInt16();
            gprs.repeat_answer = _reader.ReadByte();
            gprs.reset_command = _reader.ReadByte();
            gprs.TCP_Retransmission_time = _reader.ReadUInt16();
            gprs.BaudRateGSM = _reader.ReadUInt32();
            gprs.TIMEOUT_TCP_MODBUS = _reader.ReadUInt32();
            gprs.numb_of_answer = _reader.ReadUInt16();
            gprs.numb_of_command = _reader.ReadUInt16();
            gprs.numb_of_message = _reader.ReadUInt16();
            // This is the only signed field, so a negative UTC shift survives the round trip.
            gprs.shift_from_UTC = _reader.ReadInt16();
        }
        #endregion

        #region UnPackDevices

        /// <summary>
        /// For type 34 the TS start slot holds the general-heap address of the SPA-bus settings, in
        /// 4-byte units, rather than a start address. The value is kept in TC_start_adr so that
        /// UnPackHeapSpaBusDevices can locate the settings later.
        /// </summary>
        public virtual void UnPackDeviceSpaBusParameters(Theading_device device)
        {
            // The settings object must exist before the heap pass, because UnPackHeapDevice_SpaBus
            // writes into the instance it is given without checking for null.
            if (device.SpaBusDevice == null)
                device.SpaBusDevice = new TASDU_SPAbus();
            device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// A device header has three start-address slots (TS, TS polling, TI) followed by four
        /// counts. type_device chooses the reader for each slot, and unknown types fall back to the
        /// generic start-address readers. The branch for a type must match the writer
        /// PackDeviceParametersStartAndCountAddress uses for that type in the same slot, or the
        /// header fields after it are misread.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            else if (heading_device.type_device == 31)
                UnPackDeviceIec61850Client(heading_device);
            else if (heading_device.type_device == 21)
                UnPackDeviceIec103AsduTs(heading_device);
            else if (heading_device.type_device == 26)
                UnPackDeviceSumInternalTs(heading_device);
            else if (heading_device.type_device == 30)
                UnPackDeviceLogicDOLogicTuTs(heading_device);
            else if (heading_device.type_device == 34)
                UnPackDeviceSpaBusParameters(heading_device);
            else
                UnPackDeviceParametersTsStartAddress(heading_device);

            // Logic DO devices (type 30) keep the heap address of their TS set by TU in the TS
            // polling slot (PackDeviceParametersStartAndCountAddress writes one field there).
            if (heading_device.type_device == 30)
                UnPackDeviceLogicDOTuTs(heading_device);
            else
                UnPackDeviceParametersTsOprosaStartAddress(heading_device);

            // Third slot, the TI start address, is dispatched by type the same way.
            if (heading_device.type_device == 16)
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            else if (heading_device.type_device == 21)
                UnPackDeviceIec103AsduTi(heading_device);
            else if (heading_device.type_device == 26)
                UnPackDeviceSumInternalTi(heading_device);
            else if (heading_device.type_device == 30)
                UnPackDeviceLogicDOTiTs(heading_device);
            else
                UnPackDeviceParametersTiStartAddress(heading_device);

            // The four counts follow for every type, in the order TS, TS polling, TI, TU.
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        #endregion

        #region UnPackChannels

        /// <summary>
        /// Each of bits 0 to 7 becomes one flag with value 0 or 1, matching
        /// PackChannelEnabledisableFirstByte. For example, 0x41 sets enable_TU (bit 0) and
        /// enable_keep_alive (bit 6) and clears the rest.
        /// </summary>
        public override void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = (enabledisable >> 0) & 1;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 1;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 1;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 1;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 1;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 1;
            head_chanel.enable.enable_keep_alive = (enabledisable >> 6) & 1;
            head_chanel.enable.only_one_archive_TI_in_adaptive_kadr = (enabledisable >> 7) & 1;
        }
        #endregion

        #region UnPackGooseSubscriber
        /// <summary>
        /// The record is five 16-bit general-heap addresses (Ied, Ld, Name, DataSet, GoID) followed
        /// by a 6-byte MAC, 16 bytes in all. Addresses are stored in 4-byte units, so they are
        /// multiplied by 4 to get a byte offset; a stored 10 points at byte 40.
        /// </summary>
        public override void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            UInt16 iedAdr = byteReader.ReadUInt16();
            gooseSubscriber.Ied = UnPackHeapGooseString((ushort)(iedAdr * 4));
            UInt16 ldAdr = byteReader.ReadUInt16();
            gooseSubscriber.Ld = UnPackHeapGooseString((ushort)(ldAdr * 4));
            UInt16 strID = byteReader.ReadUInt16();
            gooseSubscriber.Name = UnPackHeapGooseString((ushort)(strID * 4));
            UInt16 dataSetAdr = byteReader.ReadUInt16();
            gooseSubscriber.DataSet = UnPackHeapGooseString((ushort)(dataSetAdr * 4));
            UInt16 goIDAdr = byteReader.ReadUInt16();
            gooseSubscriber.GoID = UnPackHeapGooseString((ushort)(goIDAdr * 4));

            // The MAC follows the five string addresses, in the same position PackGooseSubscriber
            // writes it.
            gooseSubscriber.DstAddress.MAC = new MAC_adr(byteReader.ReadBytes(6));
        }
        #endregion

        #region UnPackDevice_SPABUS

        /// <summary>
        /// heap starts at the request record. Bytes 0 and 1 give Num_param_in_answer, and text
        /// starts at byte 2. At most 17 text bytes are taken, stopping at the first zero, so an
        /// unterminated text yields 17 characters.
        /// </summary>
        public virtual TASDU_SPAbus_zapros UnPackHeapDevice_SpaBusSettings_Request(List<byte> heap)
        {
            var value = new TASDU_SPAbus_zapros();
            value.Num_param_in_answer = BitConverter.ToUInt16(heap.ToArray(), 0);
            // Code page 1251 is used here and in PackHeapDevice_SpaBusSettingsStructure_Request,
            // so non-ASCII text round-trips.
            value.str = System.Text.Encoding.GetEncoding(1251)
                .GetString(heap.Skip(2).Take(17).TakeWhile(x => x != 0).ToArray());
            return value;
        }

        /// <summary>
        /// Layout: three request counts and a reserved byte, then a fixed block of 1024 16-bit
        /// words. The block starts with one offset word per request, followed by the request
        /// records. Offsets count words from the block start. The three loops share index, so table
        /// entries are taken in order: TS, double TS, then TI. With counts 2, 0, 1, entries 0 and 1
        /// are TS requests and entry 2 is the TI request.
        /// </summary>
        public virtual void UnPackHeapDevice_SpaBusSettings(ByteReader byteReader, TASDU_SPAbus device)
        {
            device.num_Zaprosov_TC = byteReader.ReadByte();
            device.num_Zaprosov_2TC = byteReader.ReadByte();
            device.num_Zaprosov_TI = byteReader.ReadByte();
            var reserved = byteReader.ReadByte();
            // The whole 2048-byte block is always consumed, whatever the counts are, so the reader
            // always ends at the same distance from the header. The words are turned back into a
            // byte list so offsets can be applied as byte positions.
            var heap = new List<byte>();
            for (int i = 0; i < 1024; i++)
                heap.AddRange(BitConverter.GetBytes(byteReader.ReadUInt16()));

            int index = 0;
            device.TsRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_TC; i++)
            {
                // A word offset becomes a byte position by doubling; offset 3 gives byte 6, which
                // lies just past a three-entry table.
                var offset = BitConverter.ToUInt16(heap.ToArray(), index * 2);
                device.TsRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(heap.Skip(offset * 2).ToList()));
                index++;
            }

            // Double-TS requests continue from the table position the TS loop reached.
            device.DoubleTsRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_2TC; i++)
            {
                var offset = BitConverter.ToUInt16(heap.ToArray(), index * 2);
                device.DoubleTsRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(heap.Skip(offset * 2).ToList()));
                index++;
            }

            // TI requests take the last table entries.
            device.TiRequests = new List<TASDU_SPAbus_zapros>();
            for (int i = 0; i < device.num_Zaprosov_TI; i++)
            {
                var offset = BitConverter.ToUInt16(heap.ToArray(), index * 2);
                device.TiRequests.Add(UnPackHeapDevice_SpaBusSettings_Request(heap.Skip(offset * 2).ToList()));
                index++;
            }
        }

        /// <summary>
        /// heapAddress is in 4-byte units, so address 100 starts at byte 400 of _model.heap. The
        /// record must begin with the signature word 0x6405 and have 0x13 as its fourth byte. The
        /// third byte holds the total request count written by PackHeapDevice_SpaBusSettingsHeader
        /// and is not used here, because the separate counts follow.
        /// </summary>
        public virtual void UnPackHeapDevice_SpaBus(TASDU_SPAbus device, UInt16 heapAddress)
        {
            var startIndex = heapAddress * 4;
            var byteReader = new ByteReader(this._model.heap.Skip(startIndex).ToArray());

            var sign = byteReader.ReadUInt16();
            // On a signature or fourth-byte mismatch the device keeps its current contents and the
            // heap offset is not refreshed.
            if (sign != 0x6405)
                return;
            var code = byteReader.ReadByte();
            var length = byteReader.ReadByte();
            if (length != 0x13)
                return;
            UnPackHeapDevice_SpaBusSettings(byteReader, device);
            // The record takes 4 header bytes, 4 count bytes and the 2048-byte block, 2056 bytes
            // in all. So a record at byte 400 passes 2456, an absolute byte position in the
            // general heap.
            RefreshHeapOffsetFour((int)(startIndex + byteReader.BaseStream.Position));
        }
        /// <summary>
        /// Walks every header of type 34 and loads its settings from the heap address that
        /// UnPackDeviceSpaBusParameters stored in TC_start_adr.
        /// </summary>
        public virtual void UnPackHeapSpaBusDevices()
        {
            var devices = _model.heading_devices.Where(d => d.type_device == 34).ToList();
            foreach (var device in devices)
            {
                if (device.SnmpDevice == null)
                    device.SnmpDevice = new TSnmpDevice();
                // SpaBusDevice was created when the header was read, so this call fills the
                // existing instance.
                UnPackHeapDevice_SpaBus(device.SpaBusDevice, device.TC_start_adr);
            }
        }


        #endregion

        /// <summary>
        /// The max_heap_length bytes are consumed from _reader and the result is discarded. This
        /// moves the stream past the heap area. The per-type unpackers below take their records
        /// from the model's heap lists, as UnPackHeapDevice_SpaBus does with _model.heap.
        /// </summary>
        public override void UnPackHeapStructures()
        {
            _reader.ReadBytes(Encm3V5Constants.max_heap_length(Version));

            UnPackHeapGooseSubscribers();
            UnPackHeapIec61850Clients();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapInternalDioDevices();
            UnPackHeapCe6850mDevices();
            UnPackHeapCe30xDevices();
            UnPackHeap_SnmpTraps();
            UnPackHeapLogicalDODevices();
            UnPackHeapSnmpDevices();
            // In V16 the heap pass also covers SPA-bus devices, before the device description
            // strings.
            UnPackHeapSpaBusDevices();
            UnPackHeapStringsDevicesDescription();
        }

        #region UnPackIec61850

        #region UnPackIec61850Clients

        /// <summary>
        /// The value block is four single bytes: type, padding, on value and off value, the same
        /// order PackIec61850Client_Value writes.
        /// </summary>
        public virtual void UnPackIec61850ClientControl_Value(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.valueType = reader.ReadByte();
            control.valuePadding = reader.ReadByte();
            control.valueOn = reader.ReadByte();
            control.valueOff = reader.ReadByte();
        }

        /// <summary>
        /// The value block comes right after the name and before the origin.
        /// PackIec61850Client_Control builds the same sequence.
        /// </summary>
        public override void UnPackIec61850ClientControl(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            UnPackIec61850ClientControl_Ld(reader, control);
            UnPackIec61850ClientControl_Name(reader, control);
            UnPackIec61850ClientControl_Value(reader, control);
            UnPackIec61850ClientControl_Origin(reader, control);
            UnPackIec61850ClientControl_Check(reader, control);
            UnPackIec61850ClientControl_ctlNum(reader, control);
            UnPackIec61850ClientControl_test(reader, control);
            UnPackIec61850ClientControl_type(reader, control);
        }
        #endregion

        #region UnPackIec61850_Overall

        /// <summary>
        /// Reads one edition byte and skips the three bytes PackIec61850Standart writes after it.
        /// The edition must be known before the model is read, because it selects the GGIO group
        /// order.
        /// </summary>
        public virtual void UnPackIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_reader.ReadByte();
            _reader.ReadBytes(3);
        }
        #endregion

        #region UnPackIec61850Model

        /// <summary>
        /// Reads ParametersCount 32-bit selection masks. Child i of a node is selected by bit i%32
        /// of mask i/32; C# keeps only the low five bits of a shift count on uint, so "&gt;&gt; i"
        /// does the modulo. For example, child 37 tests word 1, bit 5.
        /// </summary>
        public virtual List<UInt32> UnPackIec61850ModelHeap_Node_ParametersSelected(ref int heapIndex, TIec61850ModelCDC_Node node)
        {
            var list = new List<UInt32>();
            for (int i = 0; i < node.ParametersCount; i++)
            {
                list.Add(BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex));
                heapIndex += 4;
            }
            return list;
        }

        /// <summary>
        /// String types are stored as bytes up to a zero terminator, and the index moves past the
        /// terminator too: "ABC" takes 3+1 = 4 bytes. Every other type takes exactly 4 bytes.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNodeValue(ref int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING ||
                node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
            {
                node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).TakeWhile(x => x != 0).ToList();
                heapIndex += node.Value.Value.Count + 1;
            }
            else
            {
                node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).Take(4).ToList();
                heapIndex += 4;
            }
        }

        /// <summary>
        /// A reference is a 2-byte index. For stVal under a DPC or DPS node, a second reference
        /// follows. UnPackIec61850ModelHeapNodeValue2Ref receives the index by value and returns
        /// the advanced one, which is why the result is assigned back.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNodeValueRef(ref int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            node.Value.Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            if (parentNode is TIec61850ModelCDC_DPC_Settings ||
                parentNode is TIec61850ModelCDC_DPS_Settings)
            {
                if (node.Name == "stVal")
                {
                    heapIndex = UnPackIec61850ModelHeapNodeValue2Ref(heapIndex, node);
                }
            }
        }

        /// <summary>
        /// orCat, orIdent and ctlNum have no heap bytes at all, and PackIec61850ModelHeapNode skips
        /// them the same way. The settings byte holds Source in its low nibble and Type in its high
        /// nibble; 0x21 gives Source 1 and Type 2. Source then decides what follows the settings
        /// byte.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode(ref int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            if (node.Name == "orCat" || node.Name == "orIdent" || node.Name == "ctlNum")
                return;
            node.Value = new TIec61850Mapping_NodeValue();
            node.Settings = new TIec61850Mapping_NodeBase();
            var setting = _model.Iec61850.Model.ModelHeap[heapIndex++];
            node.Settings.Source = Convert.ToByte(setting & 15);
            node.Settings.Type = Convert.ToByte((setting >> 4) & 15);

            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value:
                    UnPackIec61850ModelHeapNodeValue(ref heapIndex, node);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    UnPackIec61850ModelHeapNodeValueRef(ref heapIndex, node, parentNode);
                    break;
                // Any other source has nothing after the settings byte.
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads a node's masks, then walks its children in order. A selected General child
        /// recurses with its own masks, and a selected DA child reads one leaf. Unselected children
        /// consume no bytes, so the masks alone decide where each later field starts.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_Node_Parameters(ref int heapIndex, TIec61850ModelCDC_Node node)
        {
            node.ParametersList = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, node);
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (Convert.ToBoolean((node.ParametersList[i / 32] >> i) & 1))
                {
                    if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.General)
                    {
                        UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, node.Nodes[i]);
                    }
                    else if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        UnPackIec61850ModelHeapNode(ref heapIndex, (TIec61850ModelCDC_NodeDA)node.Nodes[i], node);
                    }
                }
            }
        }

        /// <summary>
        /// Before the generic parameters, an SPCSO node carries 8 bytes: two 16-bit indexes and a
        /// 32-bit confirmation time.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref int heapIndex, TIec61850ModelCDC_SPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }

        /// <summary>
        /// DPCSO nodes use the same 8-byte block as SPCSO, read into the DPC settings type.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }

        /// <summary>
        /// A CSWI Pos node carries 12 bytes: two 2-byte string references, resolved with the
        /// identifier length limit, then the same 8-byte block as the GGIO controls.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_CSWI_Pos(ref int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.InterlockingLnName =
                GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.SwitchingLnName =
                GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }

        /// <summary>
        /// Each GGIO group has a single 32-bit mask, and bit i selects the i-th node of the
        /// filtered group list. A selected SPCSO or DPCSO node first reads its control block, then
        /// its generic parameters. The mask is returned so the LN can keep it for
        /// PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific.
        /// </summary>
        public virtual UInt32 UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref int heapIndex, List<TIec61850ModelCDC_Node> Nodes)
        {
            UInt32 parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
            for (int i = 0; i < Nodes.Count; i++)
            {
                if (Convert.ToBoolean((parameters >> i) & 1))
                {
                    // The casts throw InvalidCastException if a node with this name prefix is not
                    // of the matching settings type.
                    if (Nodes[i].Name.StartsWith("SPCSO"))
                    {
                        UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref heapIndex, (TIec61850ModelCDC_SPC_Settings)Nodes[i]);
                    }
                    if (Nodes[i].Name.StartsWith("DPCSO"))
                    {
                        UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref heapIndex, (TIec61850ModelCDC_DPC_Settings)Nodes[i]);
                    }
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, Nodes[i]);
                }
            }
            return parameters;
        }

        /// <summary>
        /// The order of groups is part of the byte layout and must match
        /// PackIec61850ModelHeapLnNodeGGIO_Parameters. Edition _2003 has seven groups; any other
        /// edition has ten, adding Wrn, AnOut and CntRs and starting with IntIn.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref int heapIndex, TIec61850ModelLN_GGIO_Settings ln)
        {
            if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum._2003)
            {
                ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
                ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
            }
            else
            {
                ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                ln.WrnParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
                ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
                ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                ln.AnOutParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
                ln.CntRsParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
                ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
                    ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            }
        }

        /// <summary>
        /// CSWI Pos is the only LN-specific prefix; any other node passes through with no extra
        /// bytes.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref int heapIndex, TIec61850ModelCDC_NodeLN ln, TIec61850ModelCDC_Node node)
        {
            if (ln.LN_Type == TIec61850ModelLNTypeEnum.CSWI && node.Name.StartsWith("Pos"))
                UnPackIec61850ModelHeapNode_CSWI_Pos(ref heapIndex, (TIec61850ModelCDC_DPC_Settings)node);
        }

        /// <summary>
        /// Only children with Index 0 take part. Bit i of the masks applies to the i-th such child,
        /// not to its position in ln.Nodes. Each selected child reads its optional prefix, then its
        /// parameters. For a GGIO LN the group blocks follow after all children.
        /// </summary>
        public virtual List<UInt32> UnPackIec61850ModelHeap_LnNode_Parameters(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            var parameters = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln);
            var nodes = ln.Nodes.Where(x => x.Index == 0).ToList();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (Convert.ToBoolean((parameters[i / 32] >> i) & 1))
                {
                    UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref heapIndex, ln, nodes[i]);
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, nodes[i]);
                }
            }
            if (ln.LN_Type == TIec61850ModelLNTypeEnum.GGIO)
                UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref heapIndex, (TIec61850ModelLN_GGIO_Settings)ln);
            return parameters;
        }

        /// <summary>
        /// The common part has its own masks and child list, which are read in the same way as a
        /// node.
        /// </summary>
        public virtual List<UInt32> UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            var parameters = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln.Common);
            for (int i = 0; i < ln.Common.Nodes.Count; i++)
            {
                if (Convert.ToBoolean((parameters[i / 32] >> i) & 1))
                {
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, ln.Common.Nodes[i]);
                }
            }
            return parameters;
        }

        /// <summary>
        /// heapIndex is passed by value, so the caller's position does not move. The common block
        /// is read first, and only when the LN has a type other than None and a Common part.
        /// PackIec61850ModelHeapLnNodeAllParameters uses the same condition and order.
        /// </summary>
        public override void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != TIec61850ModelLNTypeEnum.None)
            {
                if (ln.Common != null)
                    ln.Common.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref heapIndex, ln));
            }
            ln.ParametersList.Clear();
            ln.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_Parameters(ref heapIndex, ln));
        }
        #endregion

        #region  UnPackIec61850DataSets

        /// <summary>
        /// A parameter record is 4 bytes: a 16-bit Ld, then a 16-bit string reference for the path.
        /// </summary>
        public virtual TIec61850SettingsDataSetParameter UnPackIec61850DataSetParameterHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsDataSetParameter();
            value.Ld = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            // The resolved path goes through Iec61850_Validation_ObjectRefference before it is
            // stored.
            value.Path = ViewModel.Encm3V5Features.Iec61850_Validation_ObjectRefference(
                GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER));
            heapIndex += 2;
            return value;
        }

        /// <summary>
        /// The record holds a count and the heap index of the parameter array. A separate index
        /// walks the array, so the caller's heapIndex moves only past these 4 bytes. Reading stops
        /// at the version limit even if the count is larger.
        /// </summary>
        public virtual List<TIec61850SettingsDataSetParameter> UnPackIec61850DataSetParametersHeap(ref UInt16 heapIndex)
        {
            var parameters = new List<TIec61850SettingsDataSetParameter>();
            var numOfParameters = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            var parametersIndex = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            for (int i = 0; i < numOfParameters; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(Version))
                    break;
                parameters.Add(UnPackIec61850DataSetParameterHeap(ref parametersIndex));
            }
            return parameters;
        }

        /// <summary>
        /// A dataset record is 12 bytes: Enable, Ld, Ln and Ln_i bytes, a name reference, 2
        /// reserved bytes, then the 4-byte count and index pair for the parameters.
        /// </summary>
        public virtual TIec61850SettingsDataSet UnPackIec61850DataSetHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsDataSet();
            value.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            value.Ld = _model.Iec61850.Heap[heapIndex++];
            value.Ln = _model.Iec61850.Heap[heapIndex++];
            value.Ln_i = _model.Iec61850.Heap[heapIndex++];
            value.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            // The two reserved bytes are skipped; PackIec61850DataSetHeap writes 0xFF 0xFF there.
            heapIndex += 2;
            value.Parameters = UnPackIec61850DataSetParametersHeap(ref heapIndex);
            return value;
        }

        /// <summary>
        /// The inline stream holds the dataset count and the heap byte index of the first record.
        /// Records are contiguous, so the ref index walks from one to the next. Reading stops at
        /// IEC61850_MAX_DATASET for this version.
        /// </summary>
        public override void UnPackIec61850DataSets()
        {
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
            var numOfDataSets = _reader.ReadUInt16();
            var dataSetIndex = _reader.ReadUInt16();
            for (int i = 0; i < numOfDataSets; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_DATASET(Version))
                    break;
                _model.Iec61850.DataSets.Add(UnPackIec61850DataSetHeap(ref dataSetIndex));
            }
        }

        #endregion

        #region UnPackIec61850Reports

        /// <summary>
        /// Bit 0 is segmentation, and so on up to bit 8 for sequence_number, matching
        /// PackIec61850ReportOptFldsHeap. A value of 0x0081 gives segmentation and
        /// report_time_stamp.
        /// </summary>
        public virtual TIec61850SettingsOptFlds UnPackIec61850ReportOptFldsHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsOptFlds();
            var optFlds = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            value.segmentation = Convert.ToBoolean(optFlds & 1);
            value.conf_revision = Convert.ToBoolean((optFlds >> 1) & 1);
            value.entryID = Convert.ToBoolean((optFlds >> 2) & 1);
            value.buffer_overflow = Convert.ToBoolean((optFlds >> 3) & 1);
            value.data_reference = Convert.ToBoolean((optFlds >> 4) & 1);
            value.data_set_name = Convert.ToBoolean((optFlds >> 5) & 1);
            value.reason_for_inclusion = Convert.ToBoolean((optFlds >> 6) & 1);
            value.report_time_stamp = Convert.ToBoolean((optFlds >> 7) & 1);
            value.sequence_number = Convert.ToBoolean((optFlds >> 8) & 1);
            return value;
        }

        /// <summary>
        /// TrgOps takes one byte, with bits 0 to 4 used. For example, 17 means general
        /// interrogation plus data change.
        /// </summary>
        public virtual TIec61850SettingsTrgOps UnPackIec61850ReportTrgOpsHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsTrgOps();
            var trgOps = _model.Iec61850.Heap[heapIndex++];
            value.general_interrogation = Convert.ToBoolean(trgOps & 1);
            value.integrity = Convert.ToBoolean((trgOps >> 1) & 1);
            value.data_update = Convert.ToBoolean((trgOps >> 2) & 1);
            value.quality_change = Convert.ToBoolean((trgOps >> 3) & 1);
            value.data_change = Convert.ToBoolean((trgOps >> 4) & 1);
            return value;
        }

        /// <summary>
        /// A report record is 24 bytes. Bytes 0 to 3 are flag, Ld, Ln and Ln_i. Bytes 4 and 6 are
        /// the Name and RptID references, and RptID uses the longer object-reference limit. Byte 8
        /// is DataSet, 9 is padding, 10 and 11 hold OptFlds, 12 holds TrgOps and 13 to 15 are
        /// padding. ConfRev is at 16 and IntgPd at 20.
        /// </summary>
        public virtual TIec61850SettingsReport UnPackIec61850ReportHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsReport();
            value.IsBuffered = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            value.Ld = _model.Iec61850.Heap[heapIndex++];
            value.Ln = _model.Iec61850.Heap[heapIndex++];
            value.Ln_i = _model.Iec61850.Heap[heapIndex++];
            value.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            value.RptID = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_OBJ_REFERENCE);
            heapIndex += 2;
            value.DataSet = _model.Iec61850.Heap[heapIndex++];
            // Padding byte after DataSet, so OptFlds starts at offset 10.
            heapIndex++;
            value.OptFlds = UnPackIec61850ReportOptFldsHeap(ref heapIndex);
            value.TrgOps = UnPackIec61850ReportTrgOpsHeap(ref heapIndex);
            // Three bytes (one, then two) separate TrgOps from ConfRev; PackIec61850ReportHeap
            // writes them as zero.
            heapIndex++;
            heapIndex += 2;
            value.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            value.IntgPd = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            return value;
        }

        /// <summary>
        /// Same count and index scheme as the datasets, capped at IEC61850_MAX_RCB for this
        /// version.
        /// </summary>
        public override void UnPackIec61850Reports()
        {
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();
            var numOfReports = _reader.ReadUInt16();
            var reportsIndex = _reader.ReadUInt16();
            for (int i = 0; i < numOfReports; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_RCB(Version))
                    break;
                _model.Iec61850.Reports.Add(UnPackIec61850ReportHeap(ref reportsIndex));
            }
        }
        #endregion

        #region UnPackIec61850GoosePublishers

        /// <summary>
        /// The destination block is 8 bytes: two address bytes, 2 reserved bytes, the VLAN tag
        /// control word, then APPID. In the tag, VID uses bits 0 to 11, CFI bit 12 and priority
        /// bits 13 to 15. So 0x8001 decodes as priority 4, CFI 0, VID 1.
        /// </summary>
        public virtual TIec61850SettingsDstAddress UnPackIec61850GoosePublisherDstAddressHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsDstAddress();
            value.Addr = new List<byte>();
            value.Addr.Add(_model.Iec61850.Heap[heapIndex++]);
            value.Addr.Add(_model.Iec61850.Heap[heapIndex++]);
            heapIndex += 2;
            var tci = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            value.VLAN = new TIec61850SettingsVlanTci();
            value.VLAN.VID = Convert.ToUInt16(tci & 0x0FFF);
            value.VLAN.CFI = Convert.ToUInt16((tci >> 12) & 1);
            value.VLAN.User_priority = Convert.ToUInt16((tci >> 13) & 7);
            value.APPID = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            return value;
        }

        /// <summary>
        /// A publisher record is 24 bytes: EthIndex, Ld, Ln and Ln_i, the Name and GoID references
        /// (GoID with the object-reference limit), then Enable and DataSet. After these come 2
        /// reserved bytes, ConfRev, and the 8-byte destination block.
        /// </summary>
        public virtual TIec61850SettingsGooosePublisher UnPackIec61850GoosePublisherHeap(ref UInt16 heapIndex)
        {
            var value = new TIec61850SettingsGooosePublisher();
            value.EthIndex = _model.Iec61850.Heap[heapIndex++];
            value.Ld = _model.Iec61850.Heap[heapIndex++];
            value.Ln = _model.Iec61850.Heap[heapIndex++];
            value.Ln_i = _model.Iec61850.Heap[heapIndex++];
            value.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            value.GoID = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encm3V5Constants.IEC61850_MAX_OBJ_REFERENCE);
            heapIndex += 2;
            value.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            value.DataSet = _model.Iec61850.Heap[heapIndex++];
            // Two reserved bytes; the packer writes 0xFF 0xFF.
            heapIndex += 2;
            value.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            value.DstAddress = UnPackIec61850GoosePublisherDstAddressHeap(ref heapIndex);
            return value;
        }

        /// <summary>
        /// The four 32-bit timers are read inline, then the GoCB count and heap index. GoCBs are
        /// capped at IEC61850_MAX_GoCB for this version.
        /// </summary>
        public override void UnPackIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.TimerT0 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT1 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT2 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT3 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            var numOfGoCBs = _reader.ReadUInt16();
            var heapIndex = _reader.ReadUInt16();
            for (int i = 0; i < numOfGoCBs; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_GoCB(Version))
                    break;
                _model.Iec61850.GoosePublishers.GoCBs.Add(UnPackIec61850GoosePublisherHeap(ref heapIndex));
            }
        }
        #endregion

        /// <summary>
        /// The heap is loaded first, so every later section can resolve its heap indexes. The
        /// edition is read before the model, since it sets the GGIO group order. The section order
        /// must match PackIec61850.
        /// </summary>
        public override void UnPackIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            UnPackIec61850Heap();
            UnPackIec61850Standart();
            UnPackIec61850Common();
            UnPackIec61850Mms();
            UnPackIec61850Model();
            UnPackIec61850DataSets();
            UnPackIec61850Reports();
            UnPackIec61850GoosePublishers();
        }
        #endregion

        #endregion

        #region Pack

        /// <summary>
        /// The three counts are taken from the list sizes rather than the numb_of_* fields, so the
        /// lists decide what UnPackGprsSettingsCommon reads back.
        /// </summary>
        public override void PackGprsSettingsCommon(TROM_gprs_settings gprs)
        {
            _bytes.AddRange(BitConverter.GetBytes(gprs.num_seconds_in_PPP_to_next_sim));
            _bytes.Add(gprs.repeat_answer);
            _bytes.Add(gprs.reset_command);
            _bytes.AddRange(BitConverter.GetBytes(gprs.TCP_Retransmission_time));
            _bytes.AddRange(BitConverter.GetBytes(gprs.BaudRateGSM));
            _bytes.AddRange(BitConverter.GetBytes(gprs.TIMEOUT_TCP_MODBUS));
            _bytes.AddRange(BitConverter.GetBytes((ushort)gprs.Answers.Count));
            _bytes.AddRange(BitConverter.GetBytes((ushort)gprs.Commands.Count));
            _bytes.AddRange(BitConverter.GetBytes((ushort)gprs.Messages.Count));
            _bytes.AddRange(BitConverter.GetBytes(gprs.shift_from_UTC));
        }

        /// <summary>
        /// Each flag becomes one bit from 0 to 7. Any nonzero flag sets its bit, except
        /// active_socket, which is masked so only its low bit counts. With enable_TU and
        /// enable_keep_alive set, the result is 1+64 = 65.
        /// </summary>
        public override UInt32 PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.enable_TU))
                enabledisable += 1;
            if (Convert.ToBoolean(head_chanel.enable.enable_programming))
                enabledisable += 2;
            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time))
                enabledisable += 4;
            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive))
                enabledisable += 8;
            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port))
                enabledisable += 16;
            enabledisable += Convert.ToUInt32((head_chanel.enable.active_socket & 1) << 5);
            if (Convert.ToBoolean((head_chanel.enable.enable_keep_alive)))
                enabledisable += 64;
            if (Convert.ToBoolean(head_chanel.enable.only_one_archive_TI_in_adaptive_kadr))
                enabledisable += 128;
            return enabledisable;
        }

        #region PackGooseSubscriber

        /// <summary>
        /// Writes the five 16-bit values returned by PackHeapGooseString, then the MAC bytes.
        /// UnPackGooseSubscriber reads these values back as addresses in 4-byte units.
        /// </summary>
        public override void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
        {
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Ied)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Ld)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GoID)));
            heapGooseSubscriber.data.AddRange(gooseSubscriber.DstAddress.MAC.GetBytes());
        }
        #endregion

        #region PackDevice_SpaBus

        /// <summary>
        /// Builds the 2-byte count followed by the 1251-encoded text. Text that pushes the record
        /// over 20 bytes is cut to 20, and the last byte is zeroed as a terminator. A 25-character
        /// text therefore keeps 17 characters. Shorter text gets a terminator added: "ABC" gives
        /// 2+3+1 = 6 bytes.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsStructure_Request(TASDU_SPAbus_zapros request)
        {
            var heap = new List<byte>();
            heap.AddRange(BitConverter.GetBytes(request.Num_param_in_answer));
            heap.AddRange(System.Text.Encoding.GetEncoding(1251).GetBytes(request.str));
            if (heap.Count > 20)
            {
                heap = heap.Take(20).ToList();
                heap[19] = 0;
            }
            else
            {
                heap.Add(0);
            }
            return heap;
        }

        /// <summary>
        /// Builds the counts, the offset table and the request records. Each list contributes at
        /// most 64 requests, in the order TS, double TS, TI, which UnPackHeapDevice_SpaBusSettings
        /// follows.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsStructure(TASDU_SPAbus device)
        {
            var heap = new List<byte>();
            var requestsHeap = new List<byte>();
            var offsets = new List<UInt16>();

            heap.Add(device.num_Zaprosov_TC);
            heap.Add(device.num_Zaprosov_2TC);
            heap.Add(device.num_Zaprosov_TI);
            heap.Add(0);

            for (int i = 0; i < device.TsRequests.Count; i++)
            {
                if (i >= 64)
                    break;
                // The offset is taken in words within the request area, before the request is
                // appended.
                offsets.Add((UInt16)(requestsHeap.Count / 2));
                requestsHeap.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.TsRequests[i]));
                // A request of odd length gets one zero pad byte so the next request starts on a
                // word boundary. A 7-byte request becomes 8.
                if (requestsHeap.Count % 2 > 0)
                    requestsHeap.Add(0x00);
            }

            for (int i = 0; i < device.DoubleTsRequests.Count; i++)
            {
                if (i >= 64)
                    break;
                offsets.Add((UInt16)(requestsHeap.Count / 2));
                requestsHeap.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.DoubleTsRequests[i]));
                if (requestsHeap.Count % 2 > 0)
                    requestsHeap.Add(0x00);
            }

            for (int i = 0; i < device.TiRequests.Count; i++)
            {
                if (i >= 64)
                    break;
                offsets.Add((UInt16)(requestsHeap.Count / 2));
                requestsHeap.AddRange(PackHeapDevice_SpaBusSettingsStructure_Request(device.TiRequests[i]));
                if (requestsHeap.Count % 2 > 0)
                    requestsHeap.Add(0x00);
            }

            // Each offset is shifted by the table size so it counts from the table start, as the
            // reader expects. With three requests at words 0, 4 and 8, the table holds 3, 7 and
            // 11.
            for (int i = 0; i < offsets.Count; i++)
                heap.AddRange(BitConverter.GetBytes((UInt16)(offsets[i] + offsets.Count)));
            heap.AddRange(requestsHeap);
            return heap;
        }

        /// <summary>
        /// The header is the signature word, a byte with the total request count, and the byte
        /// 0x13. UnPackHeapDevice_SpaBus checks the signature and 0x13 and skips the count byte.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpaBusSettingsHeader(TASDU_SPAbus device)
        {
            var heap = new List<byte>();
            heap.AddRange(BitConverter.GetBytes((UInt16)0x6405));
            // The sum is cast to a byte, so totals above 255 wrap.
            heap.Add((byte)(device.num_Zaprosov_TC + device.num_Zaprosov_2TC + device.num_Zaprosov_TI));
            heap.Add(0x13);
            heap.AddRange(PackHeapDevice_SpaBusSettingsStructure(device));
            return heap;
        }

        /// <summary>
        /// AddHeap returns the general-heap address of the new block, which the device header
        /// stores.
        /// </summary>
        public virtual UInt16 PackHeapDevice_SpaBusSettings(TASDU_SPAbus device)
        {
            var heapStructure = new HeapStructureLite();
            heapStructure.data.AddRange(PackHeapDevice_SpaBusSettingsHeader(device));
            return _heapClass.AddHeap(heapStructure);
        }

        /// <summary>
        /// When settings exist, they are packed first, and the returned address replaces
        /// TC_start_adr. The address is then written in the TS start slot. Without settings, the
        /// existing TC_start_adr is written unchanged.
        /// </summary>
        public virtual void PackDeviceSpaBus(Theading_device device)
        {
            if (device.SpaBusDevice != null)
                device.TC_start_adr = PackHeapDevice_SpaBusSettings(device.SpaBusDevice);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        #endregion

        /// <summary>
        /// Writes the header slots in the order UnPackDeviceParametersStartAndCountAddress reads
        /// them: TS start, TS polling start, TI start, then the four counts. Each type's branch
        /// chooses what goes into a slot.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
                PackDeviceGooseSubscriberExternalDI(heading_device);
            else if (heading_device.type_device == 31)
                PackDeviceIec61850Client(heading_device);
            else if (heading_device.type_device == 21)
                PackDeviceIec103AsduTs(heading_device);
            else if (heading_device.type_device == 26)
                PackDeviceSumInternalTs(heading_device);
            else if (heading_device.type_device == 23)
                PackDeviceInternalDIO(heading_device);
            else if (heading_device.type_device == 30)
                PackDeviceLogicDOLogicTuTs(heading_device);
            else if (heading_device.type_device == 34)
                PackDeviceSpaBus(heading_device);
            else
                PackDeviceParametersTsStartAddress(heading_device);

            // Type 30 stores its TU-driven TS data in the TS polling slot; every other type writes
            // the generic polling start address.
            if (heading_device.type_device == 30)
                PackDeviceLogicDOTuTs(heading_device);
            else
                PackDeviceParametersTsOprosaStartAddress(heading_device);

            // Third slot: the TI start address, with its own writers for types 16, 21, 26, 30 and
            // 33.
            if (heading_device.type_device == 16)
                PackDeviceGooseSubscriberExternalAI(heading_device);
            else if (heading_device.type_device == 21)
                PackDeviceIec103AsduTi(heading_device);
            else if (heading_device.type_device == 26)
                PackDeviceSumInternalTi(heading_device);
            else if (heading_device.type_device == 30)
                PackDeviceLogicDOTiTs(heading_device);
            else if (heading_device.type_device == 33)
                PackDeviceSnmpTi(heading_device);
            else
                PackDeviceParametersTiStartAddress(heading_device);

            // The counts are written for every type, in the order TS, TS polling, TI, TU.
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        #region Iec61850

        #region PackIec61850Client

        /// <summary>
        /// The four value bytes in the order UnPackIec61850ClientControl_Value reads them.
        /// </summary>
        public virtual List<byte> PackIec61850Client_Value(TIec61850Settings_ClientControl control)
        {
            return new List<byte>() { control.valueType, control.valuePadding, control.valueOn, control.valueOff };
        }

        /// <summary>
        /// The sequence is Ld, Name, value block, OrCat, Origin, Check, CtlNum, Test and Type; the
        /// control unpacker reads this same stream.
        /// </summary>
        public override List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
        {
            var heap = new List<byte>();
            heap.AddRange(PackIec61850Client_ControlLd(control));
            heap.AddRange(PackIec61850Client_ControlName(control));
            heap.AddRange(PackIec61850Client_Value(control));
            heap.Add(PackIec61850Client_ControlOrCat(control));
            heap.AddRange(PackIec61850Client_ControlOrigin(control));
            heap.Add(PackIec61850Client_ControlCheck(control));
            heap.Add(PackIec61850Client_ControlCtlNum(control));
            heap.Add(PackIec61850Client_ControlTest(control));
            heap.Add(PackIec61850Client_ControlType(control));
            return heap;
        }
        #endregion

        #region PackIec61850_Overall

        /// <summary>
        /// When Standart is null, Standart?.Edition becomes a boxed null, which Convert.ToByte
        /// turns into 0. The three filler bytes match the three bytes UnPackIec61850Standart skips.
        /// </summary>
        public virtual void PackIec61850Standart()
        {
            _bytes.Add(Convert.ToByte(this._model.Iec61850.Standart?.Edition));
            _bytes.AddRangeMask(3, 0x00);
        }
        #endregion

        #region PackIec61850Model

        /// <summary>
        /// Writes the first ParametersCount masks, so ParametersList must hold at least that many
        /// entries.
        /// </summary>
        public virtual void PackIec61850ModelHeap_Node_ParametersSelected(TIec61850ModelCDC_Node node)
        {
            for (int i = 0; i < node.ParametersCount; i++)
            {
                _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ParametersList[i]));
            }
        }

        /// <summary>
        /// The stored value bytes are written as they are. String types get a zero terminator,
        /// because the reader scans up to it. Other types must hold exactly 4 bytes, since the
        /// reader always takes 4.
        /// </summary>
        public override void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(node.Value.Value);
            if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING ||
                node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
            {
                _model.Iec61850.Model.ModelHeap.Add(0x00);
            }
        }

        /// <summary>
        /// The 2-byte reference, plus a second reference for stVal under DPC or DPS nodes, mirrors
        /// UnPackIec61850ModelHeapNodeValueRef.
        /// </summary>
        public virtual void PackIec61850ModelHeapNodeValueRef(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));
            if (parentNode is TIec61850ModelCDC_DPC_Settings ||
                parentNode is TIec61850ModelCDC_DPS_Settings)
            {
                if (node.Name == "stVal")
                {
                    PackIec61850ModelHeapNodeValue2Ref(node);
                }
            }
        }

        /// <summary>
        /// Skips the same three names as the reader. Builds the settings byte from Source in the
        /// low nibble and Type shifted into the high nibble; Source 1 and Type 2 give 0x21.
        /// Convert.ToByte throws OverflowException if Type is 16 or more.
        /// </summary>
        public override void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            if (node.Name == "orCat" || node.Name == "orIdent" || node.Name == "ctlNum")
                return;
            var setting = node.Settings.Source;
            setting += Convert.ToByte(node.Settings.Type << 4);
            _model.Iec61850.Model.ModelHeap.Add(setting);
            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value:
                    PackIec61850ModelHeapNodeValue(node);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    PackIec61850ModelHeapNodeValueRef(node, parentNode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the node's masks, then recurses into selected General children and writes
        /// selected DA children, in the order UnPackIec61850ModelHeap_Node_Parameters reads them.
        /// </summary>
        public virtual void PackIec61850ModelHeap_Node_Parameters(TIec61850ModelCDC_Node node)
        {
            PackIec61850ModelHeap_Node_ParametersSelected(node);
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (Convert.ToBoolean((node.ParametersList[i / 32] >> i) & 1))
                {
                    if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.General)
                    {
                        PackIec61850ModelHeap_Node_Parameters(node.Nodes[i]);
                    }
                    else if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        PackIec61850ModelHeapNode((TIec61850ModelCDC_NodeDA)node.Nodes[i], node);
                    }
                }
            }
        }

        /// <summary>
        /// The 8-byte SPCSO control block: two 16-bit indexes and a 32-bit time.
        /// </summary>
        public override void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }

        public override void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }

        /// <summary>
        /// The 12-byte Pos block: two string references from SetStringToHeapIec61850, then the two
        /// indexes and the time.
        /// </summary>
        public override void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(
                SetStringToHeapIec61850(node.InterlockingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(
                SetStringToHeapIec61850(node.SwitchingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }

        /// <summary>
        /// Writes the group mask, then each selected node's control block if it has one, followed
        /// by its parameters. Bit i refers to the i-th node of the filtered list.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(UInt32 parameters, List<TIec61850ModelCDC_Node> nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));
            for (int i = 0; i < nodes.Count; i++)
            {
                if (Convert.ToBoolean((parameters >> i) & 1))
                {
                    if (nodes[i].Name.StartsWith("SPCSO"))
                    {
                        PackIec61850ModelHeapNode_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodes[i]);
                    }
                    if (nodes[i].Name.StartsWith("DPCSO"))
                    {
                        PackIec61850ModelHeapNode_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodes[i]);
                    }
                    PackIec61850ModelHeap_Node_Parameters(nodes[i]);
                }
            }
        }

        /// <summary>
        /// Group order per edition must match UnPackIec61850ModelHeap_LnNodeGGIO_Parameters,
        /// because the reader has no markers to tell the groups apart.
        /// </summary>
        public override void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
            if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum._2003)
            {
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());

            }
            else
            {
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.WrnParameters, ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnOutParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.CntRsParameters, ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            }
        }

        /// <summary>
        /// Only CSWI Pos nodes write a prefix.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_ParameterSpesific(TIec61850ModelCDC_NodeLN ln, TIec61850ModelCDC_Node node)
        {
            if (ln.LN_Type == TIec61850ModelLNTypeEnum.CSWI && node.Name.StartsWith("Pos"))
                PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)node);
        }

        /// <summary>
        /// Writes the LN masks, then, for children with Index 0 that are selected and of General
        /// type, the Pos prefix and their parameters. Bit i refers to the i-th child with Index 0.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_Parameters(TIec61850ModelCDC_NodeLN ln)
        {
            PackIec61850ModelHeap_Node_ParametersSelected(ln);
            var nodes = ln.Nodes.Where(x => x.Index == 0).ToList();

            for (int i = 0; i < nodes.Count; i++)
            {
                if (Convert.ToBoolean((ln.ParametersList[i / 32] >> i) & 1))
                {
                    if (nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.General)
                    {
                        PackIec61850ModelHeap_LnNode_ParameterSpesific(ln, nodes[i]);
                        PackIec61850ModelHeap_Node_Parameters(nodes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Common masks, then the parameters of selected General children of the common part.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_ParametersCommon(TIec61850ModelCDC_NodeLN ln)
        {
            PackIec61850ModelHeap_Node_ParametersSelected(ln.Common);
            for (int i = 0; i < ln.Common.Nodes.Count; i++)
            {
                if (Convert.ToBoolean((ln.Common.ParametersList[i / 32] >> i) & 1))
                {
                    if (ln.Common.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.General)
                    {
                        PackIec61850ModelHeap_Node_Parameters(ln.Common.Nodes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the common block (only for a typed LN with a Common part), then the LN's own
        /// block, then the GGIO groups. This is the order the reader consumes.
        /// </summary>
        public override void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != TIec61850ModelLNTypeEnum.None && ln.Common != null)
            {
                PackIec61850ModelHeap_LnNode_ParametersCommon(ln);
            }
            PackIec61850ModelHeap_LnNode_Parameters(ln);
            if (ln.LN_Type == TIec61850ModelLNTypeEnum.GGIO)
                PackIec61850ModelHeapLnNodeGGIO_Parameters((TIec61850ModelLN_GGIO_Settings)ln);
        }
        #endregion

        #region PackIec61850DataSets

        /// <summary>
        /// A 4-byte record: Ld, then the heap reference of the path string.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetParameterHeap(TIec61850SettingsDataSetParameter parameter)
        {
            var heap = new List<byte>();
            heap.AddRange(BitConverter.GetBytes(parameter.Ld));
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(parameter.Path)));
            return heap;
        }

        /// <summary>
        /// The parameter records go into their own heap block, and this record keeps only the count
        /// and that block's index. The count written is the full list size, even though at most
        /// IEC61850_MAX_DATASET_PARAMETERS records are packed. The reader stops at the same limit.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetParametersHeap(TIec61850SettingsDataSet dataSet)
        {
            var heap = new List<byte>();
            var parametersHeap = new List<byte>();
            for (int i = 0; i < dataSet.Parameters.Count; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(Version))
                    break;
                parametersHeap.AddRange(PackIec61850DataSetParameterHeap(dataSet.Parameters[i]));
            }
            heap.AddRange(BitConverter.GetBytes(Convert.ToUInt16(dataSet.Parameters.Count)));
            heap.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(parametersHeap)));
            return heap;
        }

        /// <summary>
        /// Produces the 12-byte dataset record: four bytes, the name reference, two 0xFF bytes,
        /// then the count and index pair.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetHeap(TIec61850SettingsDataSet dataSet)
        {
            var heap = new List<byte>();
            heap.Add(Convert.ToByte(dataSet.Enable));
            heap.Add(Convert.ToByte(dataSet.Ld));
            heap.Add(Convert.ToByte(dataSet.Ln));
            heap.Add(Convert.ToByte(dataSet.Ln_i));
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(dataSet.Name)));
            heap.AddRangeMask(2, 0xFF);
            heap.AddRange(PackIec61850DataSetParametersHeap(dataSet));
            return heap;
        }

        /// <summary>
        /// Packs the records into one contiguous block, which is added to the IEC 61850 heap. Only
        /// the count and the block index go into the inline stream.
        /// </summary>
        public override void PackIec61850DataSets()
        {
            var heap = new List<byte>();
            for (int i = 0; i < _model.Iec61850.DataSets.Count; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_DATASET(Version))
                    break;
                heap.AddRange(PackIec61850DataSetHeap(_model.Iec61850.DataSets[i]));
            }
            this._bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.DataSets.Count)));
            this._bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(heap)));

        }
        #endregion

        #region PackIec61850Reports

        /// <summary>
        /// Sets bit 0 for segmentation up to bit 8 for sequence_number. Segmentation plus
        /// report_time_stamp gives 129, written as 0x81 0x00.
        /// </summary>
        public virtual List<byte> PackIec61850ReportOptFldsHeap(TIec61850SettingsOptFlds optFlds)
        {
            var heap = new List<byte>();
            UInt16 optFldsBytes = 0;
            if (optFlds.segmentation)
                optFldsBytes += 1;
            if (optFlds.conf_revision)
                optFldsBytes += 2;
            if (optFlds.entryID)
                optFldsBytes += 4;
            if (optFlds.buffer_overflow)
                optFldsBytes += 8;
            if (optFlds.data_reference)
                optFldsBytes += 16;
            if (optFlds.data_set_name)
                optFldsBytes += 32;
            if (optFlds.reason_for_inclusion)
                optFldsBytes += 64;
            if (optFlds.report_time_stamp)
                optFldsBytes += 128;
            if (optFlds.sequence_number)
                optFldsBytes += 256;
            heap.AddRange(BitConverter.GetBytes(optFldsBytes));
            return heap;
        }

        /// <summary>
        /// One byte with bits 0 to 4; general interrogation plus data change gives 17.
        /// </summary>
        public virtual List<byte> PackIec61850ReportTrgOpsHeap(TIec61850SettingsTrgOps trgOps)
        {
            var heap = new List<byte>();
            byte trgOpsByte = 0;
            if (trgOps.general_interrogation)
                trgOpsByte += 1;
            if (trgOps.integrity)
                trgOpsByte += 2;
            if (trgOps.data_update)
                trgOpsByte += 4;
            if (trgOps.quality_change)
                trgOpsByte += 8;
            if (trgOps.data_change)
                trgOpsByte += 16;
            heap.Add(trgOpsByte);
            return heap;
        }

        /// <summary>
        /// Builds the 24-byte report record with the zero padding bytes at offsets 9 and 13 to 15,
        /// so ConfRev lands at offset 16.
        /// </summary>
        public virtual List<byte> PackIec61850ReportHeap(TIec61850SettingsReport report)
        {
            var heap = new List<byte>();
            heap.Add(Convert.ToByte(report.IsBuffered));
            heap.Add(Convert.ToByte(report.Ld));
            heap.Add(Convert.ToByte(report.Ln));
            heap.Add(Convert.ToByte(report.Ln_i));
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.Name)));
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.RptID)));
            heap.Add(Convert.ToByte(report.DataSet));
            heap.AddRangeMask(1, 0x00);
            heap.AddRange(PackIec61850ReportOptFldsHeap(report.OptFlds));
            heap.AddRange(PackIec61850ReportTrgOpsHeap(report.TrgOps));
            heap.AddRangeMask(1, 0x00);
            heap.AddRangeMask(2, 0x00);
            heap.AddRange(BitConverter.GetBytes(report.ConfRev));
            heap.AddRange(BitConverter.GetBytes(report.IntgPd));
            return heap;
        }

        /// <summary>
        /// Caps the records at IEC61850_MAX_RCB and writes the full list count and the block index
        /// inline.
        /// </summary>
        public override void PackIec61850Reports()
        {
            var heap = new List<byte>();
            for (int i = 0; i < _model.Iec61850.Reports.Count; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_RCB(Version))
                    break;
                heap.AddRange(PackIec61850ReportHeap(_model.Iec61850.Reports[i]));
            }
            this._bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.Reports.Count)));
            this._bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(heap)));
        }
        #endregion

        #region PackIec61850GoosePublishers

        /// <summary>
        /// Addr must hold at least two bytes. The tag control word is rebuilt from VID (12 bits),
        /// CFI (1 bit) and priority (3 bits); priority 4 with VID 1 gives 0x8001.
        /// </summary>
        public virtual List<byte> PackIec61850GoosePublisherDstAddressHeap(TIec61850SettingsDstAddress dstAddress)
        {
            var heap = new List<byte>();
            heap.Add(dstAddress.Addr[0]);
            heap.Add(dstAddress.Addr[1]);
            heap.AddRangeMask(2, 0xFF);
            UInt16 tci = 0;
            tci += Convert.ToUInt16(dstAddress.VLAN.VID & 0x0FFF);
            tci += Convert.ToUInt16((dstAddress.VLAN.CFI & 1) << 12);
            tci += Convert.ToUInt16((dstAddress.VLAN.User_priority & 7) << 13);
            heap.AddRange(BitConverter.GetBytes(tci));
            heap.AddRange(BitConverter.GetBytes(dstAddress.APPID));
            return heap;
        }

        /// <summary>
        /// Builds the 24-byte publisher record in the order UnPackIec61850GoosePublisherHeap reads
        /// it.
        /// </summary>
        public virtual List<byte> PackIec61850GoosePublisherHeap(TIec61850SettingsGooosePublisher gooosePublisher)
        {
            var heap = new List<byte>();
            heap.Add(gooosePublisher.EthIndex);
            heap.Add(gooosePublisher.Ld);
            heap.Add(gooosePublisher.Ln);
            heap.Add(gooosePublisher.Ln_i);
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.Name)));
            heap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.GoID)));
            heap.Add(Convert.ToByte(gooosePublisher.Enable));
            heap.Add(gooosePublisher.DataSet);
            heap.AddRangeMask(2, 0xFF);
            heap.AddRange(BitConverter.GetBytes(gooosePublisher.ConfRev));
            heap.AddRange(PackIec61850GoosePublisherDstAddressHeap(gooosePublisher.DstAddress));
            return heap;
        }

        /// <summary>
        /// Timers first, then the count and the heap index of the GoCB records, capped at
        /// IEC61850_MAX_GoCB.
        /// </summary>
        public override void PackIec61850GoosePublishers()
        {
            this._bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT0));
            this._bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT1));
            this._bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT2));
            this._bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT3));
            var heap = new List<byte>();
            for (int i = 0; i < _model.Iec61850.GoosePublishers.GoCBs.Count; i++)
            {
                if (i >= Encm3V5Constants.IEC61850_MAX_GoCB(Version))
                    break;
                heap.AddRange(PackIec61850GoosePublisherHeap(_model.Iec61850.GoosePublishers.GoCBs[i]));
            }
            this._bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.GoosePublishers.GoCBs.Count)));
            this._bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(heap)));
        }
        #endregion

        /// <summary>
        /// Records where the IEC 61850 section starts in _bytes and empties both heaps, so the
        /// sections below rebuild them from scratch. PackIec61850Heap runs last because every
        /// earlier section adds its blocks to the heap.
        /// </summary>
        public override void PackIec61850()
        {
            _iec61850startOffset = _bytes.Count;
            _model.Iec61850.Heap?.Clear();
            _model.Iec61850.Model.ModelHeap?.Clear();
            PackIec61850Standart();
            PackIec61850Common();
            PackIec61850Mms();
            PackIec61850Model();
            PackIec61850DataSets();
            PackIec61850Reports();
            PackIec61850GoosePublishers();
            PackIec61850Heap();
        }
        #endregion

        #endregion
    }
}
