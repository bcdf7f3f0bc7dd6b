using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Tags of the structures in the device heap: the first 16-bit word of a structure (tag 5,
    /// stat 100, the header HeapStructure writes).
    /// </summary>
    public enum HeapStructureList : ushort
    {
        SumInternalSettings = 0x6405,
        Device_Dnp3 = 0x6405,
        Device = 0x6405
    }

    /// <summary>
    /// Kind byte of a device-heap structure, after its tag and count: tells the structures of one
    /// tag apart (1-3 are the GOOSE subscriber kinds of GooseSubscriberId).
    /// </summary>
    public enum HeapStructureDescriptionList : byte
    {
        SumInternalTiSettings = 6,
        SumInternalTiSetting = 7,
        SumInternalTsSettings = 8,
        SumInternalTsSetting = 9,
        LogicDO_TsFromTu = 11,
        LogicDO_TiFromTu = 12,
        LogicDO_StarterTu = 13,
        Device_SnmpTi = 14,
        Device_SpaBus = 15,
        Device_ModbusNew = 16,
        Device_Iec101New_DI = 17,
        Device_Iec101New_AI = 18,
        Device_Iec101New_DIpoll = 19,
        Device_Iec61850Client = 20,
        Device_Dnp3_TsHeadSettings = 21,
        Device_Dnp3_TiHeadSettings = 22
    }

    /// <summary>
    /// Device type codes of Theading_device.type_device (the codes of the device descriptors in
    /// Encs3mV2Features).
    /// </summary>
    public enum DeviceTypeEnum : byte
    {
        Iec101 = 0,
        GooseSubscriberExternalDI = 16,
        GooseSubscriberExternalAI = 16,
        Iec103AsduInquire = 21,
        SumInternal = 25,
        Ce6850m = 26,
        Goose = 30,
        Iec61850Client = 31,
        Logical = 33,
        Ce30x = 37,
        SnmpHistory = 38,
        ModbusRtuTcpNew = 39,
        SpaBus = 40,
        Spodes = 42,
        Dnp3 = 45
    }

    /// <summary>
    /// Strings and the IEC 61850 sections (string heap, common, MMS, model) of the V3 layout.
    /// </summary>
    public partial class Encs3mV3V27Serializer
    {
        /// <summary>
        /// Position in the image where the IEC 61850 part starts; PackIec61850Heap inserts the
        /// string heap there once every other IEC 61850 section has added its strings.
        /// </summary>
        protected int _iec61850startOffset;

        #region Strings

        /// <summary>
        /// Code page 1251 text from offset up to the first zero, at most maxLength bytes.
        /// </summary>
        public virtual string GetStingFromList(List<byte> list, int offset, int maxLength)
        {
            var text = list.Skip(offset).TakeWhile(x => x != 0).Take(maxLength).ToArray();
            return Encoding.GetEncoding(1251).GetString(text);
        }

        /// <summary>
        /// Code page 1251 bytes of str cut to length; with fill the rest up to length is zeros.
        /// </summary>
        public virtual List<byte> EncodingStringToArray(string str, int length, bool fill)
        {
            var bytes = Encoding.GetEncoding(1251).GetBytes(str ?? string.Empty).Take(length).ToList();
            if (fill)
            {
                bytes.AddRangeMask(length - bytes.Count, 0);
            }
            return bytes;
        }

        /// <summary>
        /// A zero-terminated string of the IEC 61850 heap at index; an index past the heap gives
        /// an empty string.
        /// </summary>
        public virtual string GetStingFromHeapIec61850(int index, int maxLength)
        {
            if (_model.Iec61850.Heap == null || index >= _model.Iec61850.Heap.Count)
            {
                return string.Empty;
            }
            return GetStingFromList(_model.Iec61850.Heap, index, maxLength);
        }

        /// <summary>
        /// Appends str with its zero terminator to the IEC 61850 heap and returns where it starts.
        /// </summary>
        public virtual ushort SetStringToHeapIec61850(string str)
        {
            if (_model.Iec61850.Heap == null)
            {
                _model.Iec61850.Heap = new List<byte>();
            }
            ushort index = Convert.ToUInt16(_model.Iec61850.Heap.Count);
            _model.Iec61850.Heap.AddRange(Encoding.GetEncoding(1251).GetBytes(str ?? string.Empty));
            _model.Iec61850.Heap.Add(0);
            return index;
        }

        #endregion

        #region IEC 61850 heap, common, MMS

        /// <summary>
        /// The string heap leads the IEC 61850 part: its length (32 bits), then its bytes.
        /// </summary>
        public virtual void UnPackIec61850Heap()
        {
            int length = _reader.ReadInt32();
            _model.Iec61850.Heap = _reader.ReadBytes(length).ToList();
        }

        /// <summary>
        /// Inserts the string heap at the start of the IEC 61850 part (it is complete only now),
        /// then fills the image up to the version's length: the IEC 61850 part ends the image.
        /// </summary>
        public virtual void PackIec61850Heap()
        {
            var heap = _model.Iec61850.Heap ?? new List<byte>();
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(heap.Count));
            bytes.AddRange(heap);
            _bytes.InsertRange(_iec61850startOffset, bytes);
            PadToConfigurationLength();
        }

        /// <summary>
        /// IED name and access point name (heap references), mode, 3 reserved bytes: 8 bytes.
        /// </summary>
        public virtual void UnPackIec61850Common()
        {
            _model.Iec61850.Common = new TIec61850SettingsCommon();
            _model.Iec61850.Common.IedName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            _model.Iec61850.Common.ApName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            _model.Iec61850.Common.Mode = _reader.ReadByte();
            _reader.ReadBytes(3);
        }

        public virtual void PackIec61850Common()
        {
            var common = _model.Iec61850.Common ?? new TIec61850SettingsCommon();
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(common.IedName)));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(common.ApName)));
            _bytes.Add(common.Mode);
            _bytes.AddRangeMask(3, 0);
        }

        /// <summary>
        /// P, S and T selectors, AP title (heap reference), AE qualifier: 12 bytes.
        /// </summary>
        public virtual TIec61850SettingsMms UnPackIec61850Mms(ByteReader reader, Func<ushort, string> text)
        {
            var mms = new TIec61850SettingsMms();
            mms.P_Selector = reader.ReadUInt32();
            mms.S_Selector = reader.ReadUInt16();
            mms.T_Selector = reader.ReadUInt16();
            mms.AP_Title = text(reader.ReadUInt16());
            mms.AE_Qualifer = reader.ReadUInt16();
            return mms;
        }

        public virtual List<byte> PackIec61850Mms(TIec61850SettingsMms mms, Func<string, ushort> text)
        {
            mms = mms ?? new TIec61850SettingsMms();
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(mms.P_Selector));
            bytes.AddRange(BitConverter.GetBytes(mms.S_Selector));
            bytes.AddRange(BitConverter.GetBytes(mms.T_Selector));
            bytes.AddRange(BitConverter.GetBytes(text(mms.AP_Title)));
            bytes.AddRange(BitConverter.GetBytes(mms.AE_Qualifer));
            return bytes;
        }

        public virtual void UnPackIec61850Mms()
        {
            _model.Iec61850.Mms = UnPackIec61850Mms(_reader, index => GetStingFromHeapIec61850(index, Encs3mV3Constants.IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH));
        }

        public virtual void PackIec61850Mms()
        {
            _bytes.AddRange(PackIec61850Mms(_model.Iec61850.Mms, SetStringToHeapIec61850));
        }

        #endregion

        #region IEC 61850 model

        /// <summary>
        /// The second reference of a DPC/DPS stVal, right after the first (16 bits).
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNodeValue2Ref(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            node.Value.Index2 = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            return heapIndex + 2;
        }

        public virtual void PackIec61850ModelHeapNodeValue2Ref(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index2));
        }

        /// <summary>
        /// The settings class of a stored LN type code (the LN types this family models).
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN CreateIec61850ModelLn(byte lnType)
        {
            switch ((LogicalNodeType)lnType)
            {
                case LogicalNodeType.LLN0: return new TIec61850ModelLN_LLN0_Settings(_model);
                case LogicalNodeType.LPHD: return new TIec61850ModelLN_LPHD_Settings(_model);
                case LogicalNodeType.PTOC: return new TIec61850ModelLN_PTOC_Settings(_model);
                case LogicalNodeType.PTRC: return new TIec61850ModelLN_PTRC_Settings(_model);
                case LogicalNodeType.RBRF: return new TIec61850ModelLN_RBRF_Settings(_model);
                case LogicalNodeType.CILO: return new TIec61850ModelLN_CILO_Settings(_model);
                case LogicalNodeType.CSWI: return new TIec61850ModelLN_CSWI_Settings(_model);
                case LogicalNodeType.GGIO: return new TIec61850ModelLN_GGIO_Settings(_model);
                case LogicalNodeType.MMTR: return new TIec61850ModelLN_MMTR_Settings(_model);
                case LogicalNodeType.MMXN: return new TIec61850ModelLN_MMXN_Settings(_model);
                case LogicalNodeType.MMXU: return new TIec61850ModelLN_MMXU_Settings(_model);
                case LogicalNodeType.MSQI: return new TIec61850ModelLN_MSQI_Settings(_model);
                case LogicalNodeType.XCBR: return new TIec61850ModelLN_XCBR_Settings(_model);
                case LogicalNodeType.XSWI: return new TIec61850ModelLN_XSWI_Settings(_model);
                case LogicalNodeType.TCTR: return new TIec61850ModelLN_TCTR_Settings(_model);
                case LogicalNodeType.TVTR: return new TIec61850ModelLN_TVTR_Settings(_model);
                case LogicalNodeType.ZAXN: return new TIec61850ModelLN_ZAXN_Settings(_model);
                case LogicalNodeType.ZBAT: return new TIec61850ModelLN_ZBAT_Settings(_model);
                default: return new TIec61850ModelCDC_NodeLN(_model);
            }
        }

        /// <summary>
        /// An LN in the model heap: type, instance, prefix in 6 bytes (zero-padded), then its
        /// parameters.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLn(int heapIndex)
        {
            var heap = _model.Iec61850.Model.ModelHeap;
            var ln = CreateIec61850ModelLn(heap[heapIndex]);
            ln.LN_Type = heap[heapIndex];
            ln.LN_Index = heap[heapIndex + 1];
            ln.Prefix = GetStingFromList(heap, heapIndex + 2, 6);
            UnPackIec61850ModelHeapLnNodeParameters(heapIndex + 8, ln);
            return ln;
        }

        public virtual uint PackIec61850ModelHeapLn(TIec61850ModelCDC_NodeLN ln)
        {
            uint offset = Convert.ToUInt32(_model.Iec61850.Model.ModelHeap.Count);
            _model.Iec61850.Model.ModelHeap.Add(ln.LN_Type);
            _model.Iec61850.Model.ModelHeap.Add(ln.LN_Index);
            _model.Iec61850.Model.ModelHeap.AddRange(EncodingStringToArray(ln.Prefix, 6, true));
            PackIec61850ModelHeapLnNodeAllParameters(ln);
            return offset;
        }

        /// <summary>
        /// The LD count and the IEC 61850 heap offset of the LD records, then the model heap (its
        /// length in 32 bits and its bytes). An LD record is 8 bytes: name reference, LN count,
        /// heap offset of the LN offsets (32 bits each, into the model heap), 2 reserved bytes.
        /// </summary>
        public virtual void UnPackIec61850Model()
        {
            _model.Iec61850.Model = new TIec61850SettingsModel();
            _model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            ushort ldCount = _reader.ReadUInt16();
            ushort ldData = _reader.ReadUInt16();
            _model.Iec61850.Model.ModelHeap = _reader.ReadBytes(_reader.ReadInt32()).ToList();

            var heap = _model.Iec61850.Heap.ToArray();
            for (int i = 0; i < ldCount && i < Encs3mV3Constants.IEC61850_MAX_LD_COUNT(Version); i++)
            {
                int record = ldData + i * 8;
                var ld = new TIec61850Model_LogicalDevice { ListLn = new List<TIec61850ModelCDC_NodeLN>() };
                ld.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(heap, record), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
                int lnCount = BitConverter.ToUInt16(heap, record + 2);
                int lnData = BitConverter.ToUInt16(heap, record + 4);
                for (int j = 0; j < lnCount; j++)
                {
                    ld.ListLn.Add(UnPackIec61850ModelHeapLn((int)BitConverter.ToUInt32(heap, lnData + j * 4)));
                }
                _model.Iec61850.Model.Ld_Settings.Add(ld);
            }
        }

        public virtual void PackIec61850Model()
        {
            _model.Iec61850.Model.ModelHeap = new List<byte>();
            var lds = (_model.Iec61850.Model.Ld_Settings ?? new List<TIec61850Model_LogicalDevice>())
                .Take(Encs3mV3Constants.IEC61850_MAX_LD_COUNT(Version)).ToList();
            var records = new List<byte>();
            foreach (var ld in lds)
            {
                var lns = (ld.ListLn ?? new List<TIec61850ModelCDC_NodeLN>()).Take(Encs3mV3Constants.IEC61850_MAX_LN_COUNT(Version)).ToList();
                var offsets = new List<byte>();
                foreach (var ln in lns)
                {
                    offsets.AddRange(BitConverter.GetBytes(PackIec61850ModelHeapLn(ln)));
                }
                records.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(ld.Name)));
                records.AddRange(BitConverter.GetBytes(Convert.ToUInt16(lns.Count)));
                records.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(offsets)));
                records.AddRangeMask(2, 0xFF);
            }
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(lds.Count)));
            _bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(records)));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Model.ModelHeap.Count));
            _bytes.AddRange(_model.Iec61850.Model.ModelHeap);
        }

        #endregion

        #region IEC 61850 client controls

        // A control record: Ld and Name (device-heap string references), the value block, orCat,
        // orIdent (count and bytes), check bits (synchrocheck, interlock check), ctlNum, test,
        // control model.

        public virtual void UnPackIec61850ClientControl_Ld(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Ld = UnPackHeapGooseString((ushort)(reader.ReadUInt16() * 4));
        }

        public virtual void UnPackIec61850ClientControl_Name(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Name = UnPackHeapGooseString((ushort)(reader.ReadUInt16() * 4));
        }

        public virtual void UnPackIec61850ClientControl_Origin(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.orCat = reader.ReadByte();
            control.orIdent = reader.ReadBytes(reader.ReadByte()).ToList();
        }

        public virtual void UnPackIec61850ClientControl_Check(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            byte check = reader.ReadByte();
            control.Check = new TIec61850Settings_ControlCheck();
            control.Check.synchrocheck = Convert.ToBoolean(check & 0x1);
            control.Check.interlock_check = Convert.ToBoolean(check >> 1 & 0x1);
        }

        public virtual void UnPackIec61850ClientControl_ctlNum(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.ctlNum = reader.ReadByte();
        }

        public virtual void UnPackIec61850ClientControl_test(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Test = Convert.ToBoolean(reader.ReadByte());
        }

        public virtual void UnPackIec61850ClientControl_type(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.CtlModel = reader.ReadByte();
        }

        public virtual List<byte> PackIec61850Client_ControlLd(TIec61850Settings_ClientControl control)
        {
            return BitConverter.GetBytes(PackHeapGooseString(control.Ld)).ToList();
        }

        public virtual List<byte> PackIec61850Client_ControlName(TIec61850Settings_ClientControl control)
        {
            return BitConverter.GetBytes(PackHeapGooseString(control.Name)).ToList();
        }

        public virtual byte PackIec61850Client_ControlOrCat(TIec61850Settings_ClientControl control)
        {
            return control.orCat;
        }

        public virtual List<byte> PackIec61850Client_ControlOrigin(TIec61850Settings_ClientControl control)
        {
            var ident = (control.orIdent ?? new List<byte>()).Take(byte.MaxValue).ToList();
            var bytes = new List<byte> { (byte)ident.Count };
            bytes.AddRange(ident);
            return bytes;
        }

        public virtual byte PackIec61850Client_ControlCheck(TIec61850Settings_ClientControl control)
        {
            byte check = 0;
            if (control.Check?.synchrocheck == true) check += 0x1;
            if (control.Check?.interlock_check == true) check += 0x2;
            return check;
        }

        public virtual byte PackIec61850Client_ControlCtlNum(TIec61850Settings_ClientControl control)
        {
            return control.ctlNum;
        }

        public virtual byte PackIec61850Client_ControlTest(TIec61850Settings_ClientControl control)
        {
            return Convert.ToByte(control.Test);
        }

        public virtual byte PackIec61850Client_ControlType(TIec61850Settings_ClientControl control)
        {
            return control.CtlModel;
        }

        #endregion
    }
}
