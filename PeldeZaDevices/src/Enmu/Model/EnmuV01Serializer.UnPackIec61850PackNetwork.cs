/*
 * Reads the IEC 61850 section of a device configuration from the shared binary reader into the
 * model. It also writes the general network, password and channel sections into the shared byte
 * list. The unpack methods read fixed-size tables in stream order and keep only entries that have
 * a name or a valid index, while the logical-node methods advance a heap index by reference
 * through consecutive parameter blocks. UnPackIec61850 fixes the order of the sub-sections, so
 * each method must consume exactly its record size or every later field shifts. The pack methods
 * pad missing entries so every block keeps a fixed width whatever the model holds.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        /// <summary>
        /// Decodes the seven GGIO parameter groups in a fixed order, each built from the nodes
        /// whose name contains that group's tag. The same heap index is passed by reference, so
        /// each group starts where the previous one ended. Reordering these calls would make each
        /// group read another group's data.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapLnNodeGGIO_Parameters(ref int heapIndex, TIec61850ModelLN_GGIO_Settings ln)
        {
            ln.AnInParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.AnInParameters, ln.Nodes.Where(n => n.Name.Contains("AnIn")).ToList());
            ln.SPCSOParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.Contains("SPCSO")).ToList());
            ln.DPCSOParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.Contains("DPCSO")).ToList());
            ln.ISCSOParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.Contains("ISCSO")).ToList());
            ln.IntInParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.IntInParameters, ln.Nodes.Where(n => n.Name.Contains("IntIn")).ToList());
            ln.AlmParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.AlmParameters, ln.Nodes.Where(n => n.Name.Contains("Alm")).ToList());
            ln.IndParameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.IndParameters, ln.Nodes.Where(n => n.Name.Contains("Ind")).ToList());
        }

        /// <summary>
        /// heapIndex is taken by value, so the advancing done by the ref calls below stays local
        /// and the caller's index is unchanged.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            // LPHD nodes have no Common parameter block (the writer skips it for type 1), so nothing
            // is consumed from the heap for it.
            if (ln.LN_Type != (int)TIec_LN_Type._LPHD)
            {
                // The Common block sits ahead of the type-specific parameters in the heap, so it
                // must be read before the branches below move the index further.
                ln.Common.Parameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.Common.Parameters, ln.Common?.Nodes);
            }
            // GGIO splits its parameters into per-group lists. The cast requires the object to
            // actually be a TIec61850ModelLN_GGIO_Settings; any other type with this LN_Type
            // throws InvalidCastException.
            if (ln.LN_Type == (int)TIec_LN_Type._GGIO)
            {
                this.UnPackIec61850ModelHeapLnNodeGGIO_Parameters(ref heapIndex, (TIec61850ModelLN_GGIO_Settings)ln);
            }
            else if (ln.LN_Type == (int)TIec_LN_Type._CSWI)
            {
                // CSWI parameters go through their own decoder but still advance the same local
                // index.
                ln.Parameters = this.UnPackIec61850ModelHeapLnNodeCSWI_Parameters(ref heapIndex, ln.Parameters, ln.Nodes);
            }
            else
            {
                // Every other node type, including LPHD, uses the generic decoder for its own
                // parameter block.
                ln.Parameters = this.UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.Parameters, ln.Nodes);
            }
        }

        /// <summary>
        /// Parameter data starts 8 heap positions after the node start, past the part read by
        /// UnPackIec61850ModelHeapLnNodeBase; for example, a node at index 100 has its parameters
        /// read from 108.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLnNode(int heapIndex)
        {
            var model = UnPackIec61850ModelHeapLnNodeBase(heapIndex);
            UnPackIec61850ModelHeapLnNodeParameters(heapIndex + 8, model);
            return model;
        }

        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLn(int heapIndex)
        {
            // A pointer outside the model heap, negative or at or beyond the heap count, yields
            // null, which UnPackIec61850ModelLd skips instead of adding.
            if (heapIndex < 0 || heapIndex >= EnmuConstants.IEC61850_MODEL_HEAP_COUNT(this.Version))
            {
                return null;
            }

            return this.UnPackIec61850ModelHeapLnNode(heapIndex);
        }

        /// <summary>
        /// Reads one LD record: a UInt16 name offset, a UInt16 count of used LN slots, then
        /// IEC61850_MAX_LN_COUNT Int32 pointers. That is 4 + 4 * max bytes per record, the same
        /// stride UnPackIec61850ModelHeap skips over.
        /// </summary>
        public virtual void UnPackIec61850ModelLd(TIec61850Model_LogicalDevice ld)
        {
            ld.Name = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), 32);
            var exist_count = this._reader.ReadUInt16();
            ld.ListLn = new List<TIec61850ModelCDC_NodeLN>();
            // Every slot is read, including the ones past exist_count, so the next LD record
            // starts at the right place. An exist_count above the maximum is effectively capped by
            // this loop bound.
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LN_COUNT(this.Version); i++)
            {
                if (i < exist_count)
                {
                    // Each used slot holds a heap index; nodes it cannot resolve are dropped while
                    // the pointer bytes stay consumed.
                    var ln = this.UnPackIec61850ModelHeapLn(this._reader.ReadInt32());
                    if (ln != null)
                    {
                        ld.ListLn.Add(ln);
                    }
                }
                else
                {
                    // An unused slot is still read to keep the stream aligned.
                    this._reader.ReadInt32(); // ptr
                }
            }
        }

        /// <summary>
        /// All IEC61850_MAX_LD_COUNT records are always consumed; records with an empty or null
        /// name are read and then discarded.
        /// </summary>
        public virtual void UnPackIec61850ModelLds()
        {
            this._model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LD_COUNT(this.Version); i++)
            {
                var ld = new TIec61850Model_LogicalDevice();
                this.UnPackIec61850ModelLd(ld);
                if (!string.IsNullOrEmpty(ld.Name))
                {
                    this._model.Iec61850.Model.Ld_Settings.Add(ld);
                }
            }
        }

        /// <summary>
        /// The model heap is stored after the LD table in the stream. This method peeks ahead to
        /// store the heap in the model before the table is parsed, then returns to the table start.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap()
        {
            this._model.Iec61850.Model.ModelHeap = new List<byte>();
            var pos = this._reader.BaseStream.Position;
            // Skips the whole LD table. For example, if the maximum LN count were 10 and the
            // maximum LD count 4, this would skip (4 + 4 * 10) * 4 = 176 bytes.
            this._reader.BaseStream.Position += (4 + 4 * EnmuConstants.IEC61850_MAX_LN_COUNT(this.Version)) * EnmuConstants.IEC61850_MAX_LD_COUNT(this.Version);
            this._model.Iec61850.Model.ModelHeap = this._reader.ReadBytes(EnmuConstants.IEC61850_MODEL_HEAP_COUNT(this.Version)).ToList();
            // Restores the position so UnPackIec61850ModelLds reads the LD table from its first
            // record.
            this._reader.BaseStream.Position = pos;
        }

        /// <summary>
        /// The order matters. The heap is read by peeking, then the LD table is consumed, then the
        /// reader skips the heap bytes it only peeked at, leaving it at the data-set section.
        /// </summary>
        public virtual void UnPackIec61850Model()
        {
            this._model.Iec61850.Model = new TIec61850SettingsModel();
            this.UnPackIec61850ModelHeap();
            this.UnPackIec61850ModelLds();
            // Without this skip, the data-set reader would start inside the heap bytes.
            this._reader.BaseStream.Position += EnmuConstants.IEC61850_MODEL_HEAP_COUNT(this.Version);
        }

        /// <summary>
        /// Reads a fixed number of 4-byte entries: a UInt16 LD index and a UInt16 heap offset of
        /// the path. The path string passes through
        /// EnmuFeatures.Iec61850_Validation_ObjectRefference before it is stored.
        /// </summary>
        public virtual void UnPackIec61850DataSetParameters(TIec61850SettingsDataSet dataSet)
        {
            dataSet.Parameters = new List<TIec61850SettingsDataSetParameter>();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(this.Version); i++)
            {
                var parameter = new TIec61850SettingsDataSetParameter();
                parameter.Ld = this._reader.ReadUInt16();
                parameter.Path = EnmuFeatures.Iec61850_Validation_ObjectRefference(this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER));
                // An LD index at or above the maximum LD count, such as 0xFFFF, marks an unused
                // entry. That entry is dropped even though its bytes were consumed.
                if (parameter.Ld < EnmuConstants.IEC61850_MAX_LD_COUNT(this.Version))
                {
                    dataSet.Parameters.Add(parameter);
                }
            }
        }
        /// <summary>
        /// Reads an 8-byte header (four single bytes, a name offset and two alignment bytes), then
        /// the full parameter table for this data set.
        /// </summary>
        public virtual void UnPackIec61850DataSet(TIec61850SettingsDataSet dataSet)
        {
            dataSet.Enable = Convert.ToBoolean(this._reader.ReadByte());
            dataSet.Ld = this._reader.ReadByte();
            dataSet.Ln = this._reader.ReadByte();
            dataSet.Ln_i = this._reader.ReadByte();
            dataSet.Name = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER);
            this._reader.ReadUInt16();//align

            this.UnPackIec61850DataSetParameters(dataSet);
        }

        /// <summary>
        /// Reads every data-set slot; slots with an empty name are consumed but not kept.
        /// </summary>
        public virtual void UnPackIec61850DataSets()
        {
            this._model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_DATASET(this.Version); i++)
            {
                var inst = new TIec61850SettingsDataSet();
                this.UnPackIec61850DataSet(inst);
                if (!string.IsNullOrEmpty(inst.Name))
                {
                    this._model.Iec61850.DataSets.Add(inst);
                }
            }
        }

        /// <summary>
        /// Maps bits 0 to 8 of a UInt16 onto the option flags; bits 9 to 15 are ignored. For
        /// example, 0x0011 sets segmentation (bit 0) and data_reference (bit 4).
        /// </summary>
        public virtual void UnPackIec61850ReportOptFlds(TIec61850SettingsOptFlds optFlds)
        {
            var ReadOptFlds = this._reader.ReadUInt16();
            optFlds.segmentation = Convert.ToBoolean(ReadOptFlds & 0x0001);
            optFlds.conf_revision = Convert.ToBoolean((ReadOptFlds >> 1) & 0x0001);
            optFlds.entryID = Convert.ToBoolean((ReadOptFlds >> 2) & 0x0001);
            optFlds.buffer_overflow = Convert.ToBoolean((ReadOptFlds >> 3) & 0x0001);
            optFlds.data_reference = Convert.ToBoolean((ReadOptFlds >> 4) & 0x0001);
            optFlds.data_set_name = Convert.ToBoolean((ReadOptFlds >> 5) & 0x0001);
            optFlds.reason_for_inclusion = Convert.ToBoolean((ReadOptFlds >> 6) & 0x0001);
            optFlds.report_time_stamp = Convert.ToBoolean((ReadOptFlds >> 7) & 0x0001);
            optFlds.sequence_number = Convert.ToBoolean((ReadOptFlds >> 8) & 0x0001);
        }

        /// <summary>
        /// Maps bits 0 to 4 of one byte onto the trigger options; bits 5 to 7 are ignored. For
        /// example, 0x14 sets data_update (bit 2) and data_change (bit 4).
        /// </summary>
        public virtual void UnPackIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOps)
        {
            var ReadTrgOps = this._reader.ReadByte();
            trgOps.general_interrogation = Convert.ToBoolean(ReadTrgOps & 0x01);
            trgOps.integrity = Convert.ToBoolean((ReadTrgOps >> 1) & 0x01);
            trgOps.data_update = Convert.ToBoolean((ReadTrgOps >> 2) & 0x01);
            trgOps.quality_change = Convert.ToBoolean((ReadTrgOps >> 3) & 0x01);
            trgOps.data_change = Convert.ToBoolean((ReadTrgOps >> 4) & 0x01);
        }
        /// <summary>
        /// Reads a 24-byte report record: 4 single bytes, two UInt16 string offsets, the data-set
        /// byte and one alignment byte, 2 bytes of OptFlds, 1 byte of TrgOps, 3 alignment bytes,
        /// then two UInt32 values. Each read must stay in this order to match the stored layout.
        /// </summary>
        public virtual void UnPackIec61850Report(TIec61850SettingsReport report)
        {
            report.IsBuffered = Convert.ToBoolean(this._reader.ReadByte());
            report.Ld = this._reader.ReadByte();
            report.Ln = this._reader.ReadByte();
            report.Ln_i = this._reader.ReadByte();
            report.Name = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER);
            report.RptID = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_OBJ_REFERENCE);
            report.DataSet = this._reader.ReadByte();
            this._reader.ReadByte();//align
            report.OptFlds = new TIec61850SettingsOptFlds();
            this.UnPackIec61850ReportOptFlds(report.OptFlds);
            report.TrgOps = new TIec61850SettingsTrgOps();
            this.UnPackIec61850ReportTrgOps(report.TrgOps);
            this._reader.ReadByte();//align
            this._reader.ReadInt16();//align
            report.ConfRev = this._reader.ReadUInt32();
            report.IntgPd = this._reader.ReadUInt32();
        }

        /// <summary>
        /// Reads all IEC61850_MAX_RCB report slots and keeps only those with a name.
        /// </summary>
        public virtual void UnPackIec61850Reports()
        {
            this._model.Iec61850.Reports = new List<TIec61850SettingsReport>();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_RCB(this.Version); i++)
            {
                var inst = new TIec61850SettingsReport();
                this.UnPackIec61850Report(inst);
                if (!string.IsNullOrEmpty(inst.Name))
                {
                    this._model.Iec61850.Reports.Add(inst);
                }
            }
        }

        /// <summary>
        /// Reads an 8-byte block: two address bytes kept in Addr, two bytes skipped, the UInt16
        /// VLAN tag control field, then the UInt16 APPID.
        /// </summary>
        public virtual void UnPackIec61850GoosePublisherDstAddress(TIec61850SettingsDstAddress dstAddress)
        {
            dstAddress.Addr = new List<byte>();
            dstAddress.Addr.Add(this._reader.ReadByte());
            dstAddress.Addr.Add(this._reader.ReadByte());
            this._reader.ReadUInt16();
            //+ VID (0..XFFF)
            //+ User priority (XE000)
            var vlanTci = this._reader.ReadUInt16();
            // The tag is split into VID (bits 0 to 11), CFI (bit 12) and priority (bits 13 to 15).
            // For example, 0x8005 gives VID 5, CFI 0 and priority 4.
            dstAddress.VLAN = new TIec61850SettingsVlanTci();
            dstAddress.VLAN.VID = Convert.ToUInt16(vlanTci & 0xFFF);
            dstAddress.VLAN.CFI = Convert.ToUInt16((vlanTci >> 12) & 0x01);
            dstAddress.VLAN.User_priority = Convert.ToUInt16((vlanTci >> 13) & 0x07);
            dstAddress.APPID = this._reader.ReadUInt16();
        }

        /// <summary>
        /// Reads a 24-byte GOOSE control block record: 4 single bytes, two UInt16 string offsets,
        /// Enable and DataSet bytes, 2 alignment bytes, a UInt32 ConfRev, then the 8-byte
        /// destination address block.
        /// </summary>
        public virtual void UnPackIec61850GoosePublisher(TIec61850SettingsGooosePublisher gooosePublisher)
        {
            gooosePublisher.EthIndex = this._reader.ReadByte();
            gooosePublisher.Ld = this._reader.ReadByte();
            gooosePublisher.Ln = this._reader.ReadByte();
            gooosePublisher.Ln_i = this._reader.ReadByte();
            gooosePublisher.Name = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER);
            gooosePublisher.GoID = this.GetStingFromHeapIec61850(this._reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_OBJ_REFERENCE);
            gooosePublisher.Enable = Convert.ToBoolean(this._reader.ReadByte());
            gooosePublisher.DataSet = this._reader.ReadByte();
            this._reader.ReadUInt16();//align
            gooosePublisher.ConfRev = this._reader.ReadUInt32();
            gooosePublisher.DstAddress = new TIec61850SettingsDstAddress();
            this.UnPackIec61850GoosePublisherDstAddress(gooosePublisher.DstAddress);

        }
        /// <summary>
        /// The four UInt32 timers occupy 16 bytes ahead of the IEC61850_MAX_GoCB records. Nameless
        /// records are consumed but not kept.
        /// </summary>
        public virtual void UnPackIec61850GoosePublishers()
        {
            this._model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            this._model.Iec61850.GoosePublishers.TimerT0 = this._reader.ReadUInt32();
            this._model.Iec61850.GoosePublishers.TimerT1 = this._reader.ReadUInt32();
            this._model.Iec61850.GoosePublishers.TimerT2 = this._reader.ReadUInt32();
            this._model.Iec61850.GoosePublishers.TimerT3 = this._reader.ReadUInt32();
            this._model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_GoCB(this.Version); i++)
            {
                var inst = new TIec61850SettingsGooosePublisher();
                this.UnPackIec61850GoosePublisher(inst);
                if (!string.IsNullOrEmpty(inst.Name))
                {
                    this._model.Iec61850.GoosePublishers.GoCBs.Add(inst);
                }
            }

        }

        /// <summary>
        /// Each step reads from the current stream position, so this call order must match the
        /// stored section order exactly.
        /// </summary>
        public virtual void UnPackIec61850()
        {
            // Replaces the whole settings object, so nothing from a previous unpack survives.
            this._model.Iec61850 = new TIec61850Settings();
            this.UnPackIec61850Heap();
            this.UnPackIec61850Common();
            this.UnPackIec61850Mms();
            this.UnPackIec61850Model();
            this.UnPackIec61850DataSets();
            this.UnPackIec61850Reports();
            this.UnPackIec61850GoosePublishers();
        }
        public virtual void PackDeviceInfo()
        {
            this._bytes.AddRange(this._model.deviceInfo.GetBytes());
        }
        /// <summary>
        /// Always writes three IP slots. Missing addresses are padded with 0xFF through
        /// AddRangeMask, so the later fields keep fixed offsets.
        /// </summary>
        public virtual void PackMyIp()
        {
            for (int i = 0; i < 3; i++)
            {
                if (this._model.MyIP.Count > i)
                {
                    this._bytes.AddRange(this._model.MyIP[i].GetBytes());
                }
                else
                {
                    this._bytes.AddRangeMask(4, 0xff);
                }
            }
        }
        /// <summary>
        /// Packs the flags into bits 0 to 10 of a UInt32, with each flag converted to a byte first.
        /// For example, with only IP_ENABLE_DHCP1 and Enable_PRP set to 1, the value is 0x402.
        /// </summary>
        public virtual void PackGlobalEnableDisable()
        {
            UInt32 EnableDisable = 0;
            EnableDisable += Convert.ToByte(this._model.EnableDisable.select_GPS_104);
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_DHCP1) << 1;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_NBNS1) << 2;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_DEFAULT_NAME1) << 3;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_DHCP2) << 4;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_NBNS2) << 5;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_DEFAULT_NAME2) << 6;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_DHCP3) << 7;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_ENABLE_NBNS3) << 8;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.IP_DEFAULT_NAME3) << 9;
            EnableDisable += (UInt32)Convert.ToByte(this._model.EnableDisable.Enable_PRP) << 10;
            // BitConverter writes in the machine's byte order.
            this._bytes.AddRange(BitConverter.GetBytes(EnableDisable));
        }
        /// <summary>
        /// Writes a length byte followed by a fixed 31-byte password area, then a CRC.
        /// </summary>
        public virtual void PackPassword()
        {
            // The stored length is capped at 31, so a 40-character password is recorded as 31 and
            // truncated.
            var passwordLength = this._model.password.Length < 31 ? Convert.ToByte(this._model.password.Length) : (byte)31;
            this._bytes.Add(passwordLength);
            // Code page 1251 is single-byte, so character count equals byte count and Take(31)
            // truncates at the same point as the length byte.
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(this._model.password).Take(31));
            if (this._model.password.Length < 31)
            {
                // For a password such as "abc", this pads 28 zero bytes, making the password area
                // 32 bytes including the length byte.
                this._bytes.AddRangeMask(31 - this._model.password.Length, 0);
            }
            // The CRC covers everything appended so far except the first 8 bytes, including
            // sections packed earlier. Anything appended after this call falls outside the CRC, so
            // the covered sections must all be packed before it.
            this._bytes.AddRange(BitConverter.GetBytes(DeviceHelper.CalcCRC(this._bytes.Skip(8).ToArray())));
        }
        /// <summary>
        /// Reserves 16 zero bytes for this block.
        /// </summary>
        public virtual void PackPtp()
        {
            this._bytes.AddRangeMask(16, 0);
        }


        public virtual void PackInfoString()
        {
            // A null string is replaced in the model itself, not just for this write.
            if (this._model.info_string == null)
            {
                this._model.info_string = "";
            }
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(this._model.info_string).Take(EnmuConstants.length_of_info));
            // Since code page 1251 is single-byte, padding by character count makes the field
            // exactly length_of_info bytes long.
            if (this._model.info_string.Length < EnmuConstants.length_of_info)
            {
                this._bytes.AddRangeMask(EnmuConstants.length_of_info - this._model.info_string.Length, 0);
            }
        }
        public virtual void PackEthernetDefine()
        {
            // Two zero bytes precede the three interface slots.
            this._bytes.AddRangeMask(2, 0);
            for (int i = 0; i < 3; i++)
            {
                if (this._model.ethernet_define.Count > i)
                {
                    // The name is cut to nb_name_lan_maxLength and zero-padded below; the subnet
                    // mask and gateway IP follow it.
                    this._bytes.AddRange(
                        Encoding.GetEncoding(1251).GetBytes(this._model.ethernet_define[i].nb_name_lan).Take(EnmuConstants.nb_name_lan_maxLength).ToArray());
                    if (this._model.ethernet_define[i].nb_name_lan.Length < EnmuConstants.nb_name_lan_maxLength)
                    {
                        this._bytes.AddRangeMask(EnmuConstants.nb_name_lan_maxLength - this._model.ethernet_define[i].nb_name_lan.Length, 0);
                    }
                    this._bytes.AddRange(this._model.ethernet_define[i].SubnetMask.GetBytes());
                    this._bytes.AddRange(this._model.ethernet_define[i].GatewayIP.GetBytes());

                }
                else
                {
                    // An empty slot is written as 24 zero bytes. This count must equal the size of
                    // a filled slot, or every later slot shifts.
                    this._bytes.AddRangeMask(24, 0);
                }
            }
        }
        /// <summary>
        /// Always writes 16 entries of 16 bytes each: destination, mask and gateway, then a flags
        /// byte and 3 zero bytes. Missing entries become 16 zero bytes.
        /// </summary>
        public virtual void PackRoutingTable()
        {
            for (int i = 0; i < 16; i++)
            {
                if (this._model.Routing_Table.Count > i)
                {
                    var routingTable = this._model.Routing_Table[i];
                    this._bytes.AddRange(this._model.Routing_Table[i].Dst_net.GetBytes());
                    this._bytes.AddRange(this._model.Routing_Table[i].net_mask.GetBytes());
                    this._bytes.AddRange(this._model.Routing_Table[i].GatewayIP.GetBytes());
                    // Bit 0 holds the low bit of interface_ and bit 1 holds use. For example,
                    // interface 1 with use set gives 0x03.
                    byte housing = 0;
                    housing += Convert.ToByte(routingTable.interface_ & 1);
                    housing += (byte)(Convert.ToByte(routingTable.use) << 1);
                    this._bytes.Add(housing);
                    this._bytes.AddRangeMask(3, 0);
                }
                else
                {
                    this._bytes.AddRangeMask(16, 0);
                }
            }

        }
        /// <summary>
        /// Writes the Ethernet parameter set and then the GPRS set in the same layout: k and w as
        /// single bytes, then T1 to T3 via BitConverter.
        /// </summary>
        public virtual void PackGlobal104()
        {
            this._bytes.Add(this._model.global_104eth.k);
            this._bytes.Add(this._model.global_104eth.w);
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104eth.T1));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104eth.T2));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104eth.T3));
            this._bytes.Add(this._model.global_104gprs.k);
            this._bytes.Add(this._model.global_104gprs.w);
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104gprs.T1));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104gprs.T2));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.global_104gprs.T3));
        }

        /// <summary>
        /// Writes the start of the port range before its end.
        /// </summary>
        public virtual void PackEphemeralPort()
        {
            this._bytes.AddRange(BitConverter.GetBytes(this._model.EPHEMERAL_PORT_START));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.EPHEMERAL_PORT_END));
        }

        /// <summary>
        /// Writes the channel IP, then the port and the timeout in their field widths.
        /// </summary>
        public virtual void PackChannelEthernet(Thead_chanel head_chanel)
        {
            this._bytes.AddRange(head_chanel.IP.GetBytes());
            this._bytes.AddRange(BitConverter.GetBytes(head_chanel.port));
            this._bytes.AddRange(BitConverter.GetBytes(head_chanel.timeout_chanel));
        }

        /// <summary>
        /// Writes the device address, then the ASDU address.
        /// </summary>
        public virtual void PackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            this._bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.address_device));
            this._bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.ASDU_address));
        }

        /// <summary>
        /// Packs four length flags into bits 0 to 3 of a UInt16. For example, only the ASDU and COT
        /// flags give 0x0006.
        /// </summary>
        public virtual void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            UInt16 chanel_tuning_other = 0;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress)) { chanel_tuning_other += 0x0001; }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress)) { chanel_tuning_other += 0x0002; }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT)) { chanel_tuning_other += 0x0004; }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress)) { chanel_tuning_other += 0x0008; }
            this._bytes.AddRange(BitConverter.GetBytes(chanel_tuning_other));
        }

        /// <summary>
        /// Writes the addresses and the tuning word, then 2 zero bytes of padding.
        /// </summary>
        public virtual void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            PackChannelTlinkTuningAddress(head_chanel);
            PackChannelTlinkTuningTuning(head_chanel);
            this._bytes.AddRangeMask(2, 0);
        }
        /// <summary>
        /// Produces bits 0 to 7. active_socket is masked to one bit and placed at bit 5 between the
        /// single flags.
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.enable_TU)) { enabledisable += 0x00000001; }
            if (Convert.ToBoolean(head_chanel.enable.enable_programming)) { enabledisable += 0x00000002; }
            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time)) { enabledisable += 0x00000004; }
            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive)) { enabledisable += 0x00000008; }
            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port)) { enabledisable += 0x00000010; }
            enabledisable += (uint)(head_chanel.enable.active_socket & 1) << 5;
            if (Convert.ToBoolean(head_chanel.enable.NT)) { enabledisable += 0x00000040; }
            if (Convert.ToBoolean(head_chanel.enable.IV)) { enabledisable += 0x00000080; }
            return enabledisable;
        }

        /// <summary>
        /// Produces bits 8 to 15: interface at bit 8, protocol at bits 9 to 11 and port at bits 12
        /// to 15. For example, protocol 2 and port 3 give 0x3400.
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableSecondByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            enabledisable += ((uint)(head_chanel.enable.select_interface & 1) << 8);
            enabledisable += ((uint)(head_chanel.enable.select_protocol & 7) << 9);
            enabledisable += ((uint)(head_chanel.enable.Select_port & 0xf) << 12);
            return enabledisable;
        }
        /// <summary>
        /// Produces bits 16 to 23, one flag per bit.
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableThirdByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TI)) { enabledisable += 0x00010000; }
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TC)) { enabledisable += 0x00020000; }
            if (Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm)) { enabledisable += 0x00040000; }
            if (Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa)) { enabledisable += 0x00080000; }
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_quality)) { enabledisable += 0x00100000; }
            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND)) { enabledisable += 0x00200000; }
            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR)) { enabledisable += 0x00400000; }
            if (Convert.ToBoolean(head_chanel.enable.modbus_long_send)) { enabledisable += 0x00800000; }
            return enabledisable;
        }

        /// <summary>
        /// Each of these virtual helpers adds a single bit to the caller's accumulator. An override
        /// must stay within its own bit, or the addition carries into a neighbouring flag.
        /// </summary>
        public virtual void PackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.enable_direct_TU)) { enabledisable += 0x01000000; }
        }
        public virtual void PackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti)) { enabledisable += 0x02000000; }
        }
        public virtual void PackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti)) { enabledisable += 0x04000000; }
        }
        public virtual void PackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            // Places the two low bits of select_adr_out_table at bits 27 and 28.
            enabledisable += (uint)(head_chanel.enable.select_adr_out_table & 3) << 27;
        }
        public virtual void PackChannelEnabledisableArchiveTI(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.archive_TI_chanel)) { enabledisable += 0x20000000; }
        }
        public virtual void PackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.disableFastIP)) { enabledisable += 0x40000000; }
        }
        public virtual void PackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.disable_chanel)) { enabledisable += 0x80000000; }
        }

        /// <summary>
        /// Builds bits 24 to 31 by passing one accumulator through each helper in turn.
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
            PackChannelEnabledisableCutTimeFromTsTi(head_chanel, ref enabledisable);
            PackChannelEnabledisableCutTimeFromTiiTi(head_chanel, ref enabledisable);
            PackChannelEnabledisableSelectAdrOutTable(head_chanel, ref enabledisable);
            PackChannelEnabledisableArchiveTI(head_chanel, ref enabledisable);
            PackChannelEnabledisableDisableFastIP(head_chanel, ref enabledisable);
            PackChannelEnabledisableDisableChannel(head_chanel, ref enabledisable);
            return enabledisable;
        }

        /// <summary>
        /// Adding the four partial words acts as a bitwise OR only because their bit ranges do not
        /// overlap and every multi-bit field is masked. The result is written as one UInt32.
        /// </summary>
        public virtual void PackChannelEnabledisable(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            enabledisable += PackChannelEnabledisableFirstByte(head_chanel);
            enabledisable += PackChannelEnabledisableSecondByte(head_chanel);
            enabledisable += PackChannelEnabledisableThirdByte(head_chanel);
            enabledisable += PackChannelEnabledisableFourthByte(head_chanel);
            this._bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }
    }
}
