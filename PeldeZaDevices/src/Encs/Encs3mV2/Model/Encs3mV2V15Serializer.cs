using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Serializer for version 15: the sections of version 14 in the same order, with the TU table
    /// (main and reserve) split into an ON and an OFF table of 2048 entries each (the version-15
    /// model's convert_table_TU_ON/OFF), in an image that the firmware makes longer
    /// (ConfigurationLength of the version's driver). The bytes after the sections are written
    /// erased (0xFF) and skipped when reading.
    /// </summary>
    public class Encs3mV2V15Serializer : Encs3mV2V14Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V15;

        /// <summary>
        /// Length of the whole image of this version.
        /// </summary>
        protected virtual int ConfigurationLength => Encs3mV2Driver.GetDriver(Version)?.ConfigurationLength ?? 0;

        public override void SerializeList()
        {
            base.SerializeList();
            PadToConfigurationLength();
        }

        public override void UnPackParametersTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            UnPackParametersTu(_model.convert_table_TU_ON);
            UnPackParametersTu(_model.convert_table_TU_OFF);
        }

        public override void PackParametersTu()
        {
            PackParametersTu(_model.convert_table_TU_ON);
            PackParametersTu(_model.convert_table_TU_OFF);
        }

        public override void UnPackReserveParametersAdressingTu()
        {
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
        }

        public override void PackReserveParametersAdressingTu()
        {
            PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
            PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
        }

        public virtual void UnPackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU_V2>();
            for (int i = 0; i < Encs3mV2Constants.max_TU_parameters; i++)
            {
                var item = new Tconvert_adress_TU_V2();
                UnPackParameterTu(item);
                convert_table_TU.convert_adress_TU.Add(item);
            }
        }

        /// <summary>
        /// One byte of local address (0xFF unused, adjusted against the device table as in the
        /// older table), one byte of options (time in bits 0-2, inversion in bit 3) and the TU
        /// address: 4 bytes.
        /// </summary>
        public virtual void UnPackParameterTu(Tconvert_adress_TU_V2 convert_adress_TU)
        {
            byte adress = _reader.ReadByte();
            convert_adress_TU.lokal_adr = adress;
            if (adress != 0xFF)
            {
                for (int i = 0; i < adress && i < _model.heading_devices.Count; i++)
                {
                    if (_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != i + 1)
                        convert_adress_TU.lokal_adr--;
                }
            }
            byte options = _reader.ReadByte();
            convert_adress_TU.time = (byte)(options & 0x07);
            convert_adress_TU.inv = (byte)((options >> 3) & 0x01);
            convert_adress_TU.adress_TU = _reader.ReadUInt16();
        }

        /// <summary>
        /// 2048 entries whatever the table holds; a missing entry is written unused (0xFF).
        /// </summary>
        public virtual void PackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
        {
            for (int i = 0; i < Encs3mV2Constants.max_TU_parameters; i++)
            {
                if (convert_table_TU?.convert_adress_TU != null && convert_table_TU.convert_adress_TU.Count > i)
                    PackParameterTu(convert_table_TU.convert_adress_TU[i]);
                else
                    _bytes.AddRange(System.Linq.Enumerable.Repeat((byte)0xFF, 4));
            }
        }

        /// <summary>
        /// An unused entry (local address 0xFF, TU address 0xFFFF) keeps its options byte 0xFF.
        /// </summary>
        public virtual void PackParameterTu(Tconvert_adress_TU_V2 convert_adress)
        {
            _bytes.Add(convert_adress.lokal_adr == 0xFF ? convert_adress.lokal_adr : (byte)PackLokalAdr(convert_adress.lokal_adr));
            if (convert_adress.lokal_adr == 0xFF && convert_adress.adress_TU == 0xFFFF)
                _bytes.Add(0xFF);
            else
                _bytes.Add((byte)((convert_adress.time & 0x07) | ((convert_adress.inv & 0x01) << 3)));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        protected void PadToConfigurationLength()
        {
            int length = ConfigurationLength;
            if (_bytes.Count < length)
            {
                _bytes.AddRange(new List<byte>(System.Linq.Enumerable.Repeat((byte)0xFF, length - _bytes.Count)));
            }
        }
    }

    /// <summary>
    /// Serializer for version 16: the layout of version 15.
    /// </summary>
    public class Encs3mV2V16Serializer : Encs3mV2V15Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V16;
    }

    /// <summary>
    /// Serializer for version 17: the layout of version 16.
    /// </summary>
    public class Encs3mV2V17Serializer : Encs3mV2V16Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V17;
    }
}
