/*
 * Reads and writes the V14 configuration image, which adds SP address tables to the V13 layout.
 * DeserializeList and SerializeList go through every section in the same order, so a change to one
 * must be matched in the other. The SP sections come right after the TU sections in both the main
 * and reserve tables. Channel headers gain a fifth 32-bit start address for SP. The heap is still
 * read and written last.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V14Serializer : Encs3mV2V13Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V14;

        /// <summary>
        /// The heap is read last, after the devices, because the IEC 103 decoding uses heap
        /// addresses taken from the device headers.
        /// </summary>
        public override void DeserializeList()
        {
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();
            UnPackGlobal104();
            UnPackTuWaitRingModem();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackCommonAskTime();
            UnPackDevices();
            UnPackTsOprosDescripter();
            UnPackNtp();
            UnPackAvr();
            UnPackParametersTi();
            UnPackParametersTs();
            UnPackParametersTsOprosa();
            UnPackParametersTu();
            UnPackParametersSp();
            UnPackGroupTiParameters();
            UnPackGroupTsParameters();
            UnPackGroups();
            UnPackReserveParametersAdressing();

            UnPackCoeff();
            UnPackHeapStructures();
        }

        /// <summary>
        /// Mirrors DeserializeList section by section; any reordering here breaks reading the image
        /// back.
        /// </summary>
        public override void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();
            PackGlobal104();
            PackTuWaitRingModem();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();
            PackDevices();
            PackTsOprosDescripter();
            PackNtp();
            PackAvr();
            PackParametersTi();
            PackParametersTs();
            PackParametersTsOprosa();
            PackParametersTu();
            PackParametersSp();
            PackGroupTiParameters();
            PackGroupTsParameters();
            PackGroups();
            PackReserveParametersAdressing();

            PackCoeff();
            PackHeap();
        }
        
        /// <summary>
        /// Each channel header holds five 32-bit start addresses in the order TI, TC, TC_oprosa,
        /// TU, SP, and PackChannelAddressing writes the same order.
        /// </summary>
        public override void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            head_chanel.start_adress_TC = _reader.ReadUInt32();
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
            head_chanel.start_adress_SP = _reader.ReadUInt32();
        }
        
        public virtual void UnPackParameterSp(Tconvert_adress_SP convert_adress)
        {
            // Each SP entry is 4 bytes: a 16-bit local address followed by a 16-bit TU address.
            var lokal_adr = _reader.ReadUInt16();

            // 0xFFFF marks an unused entry and is kept unchanged.
            if (lokal_adr != ushort.MaxValue)
            {
                convert_adress.lokal_adr = lokal_adr;

                // The stored number is lowered once for each of the first lokal_adr devices whose
                // name_device is non-zero and differs from its 1-based position. Zero entries and
                // positions past the end of the device list are not counted. For a stored 3 and
                // devices named 1, 0, 5, only the third counts, giving 2.
                for (var i = 0; i < lokal_adr; i++)
                {
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }

                    var device = _model.heading_devices[i];
                    if (device.name_device == 0)
                    {
                        continue;
                    }

                    if (device.name_device != i + 1)
                    {
                        convert_adress.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress.lokal_adr = lokal_adr;
            }

            convert_adress.adress_TU = _reader.ReadUInt16();

        }

        public virtual void UnPackParametersSp(Tconvert_table_SP convert_table)
        {
            convert_table.convert_adress_SP = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP>();

            // Always reads max_SP_parameters entries into a new collection, whatever their
            // content.
            for (var i = 0; i < Encs3mV2Constants.max_SP_parameters; i++)
            {
                var convert_adress = new Tconvert_adress_SP();
                UnPackParameterSp(convert_adress);
                convert_table.convert_adress_SP.Add(convert_adress);
            }
        }
        
        public virtual void UnPackParametersSp()
        {
            _model.convert_table_SP = new Tconvert_table_SP();
            UnPackParametersSp(_model.convert_table_SP);
        }
        
        
        public virtual void UnPackReserveParametersAdressingSp()
        {
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            UnPackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
        }
        
        public override void UnPackReserveParametersAdressing()
        {

            // Creates a fresh table before reading. The order TI, TC, TC_oprosa, TU, SP must match
            // PackReserveParametersAdressing.
            _model.convert_adress_table = new Tconvert_adress_table();

            UnPackReserveParametersAdressing(0x2000, _model.convert_adress_table.reserv_adress_TI);
            UnPackReserveParametersAdressing(0x1000, _model.convert_adress_table.reserv_adress_TC);
            UnPackReserveParametersAdressing(0x400, _model.convert_adress_table.reserv_adress_TC_opr);
            UnPackReserveParametersAdressingTu();
            UnPackReserveParametersAdressingSp();
        }

        public override void PackChannelAddressing(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_SP));
        }

        public virtual void PackParameterSp(Tconvert_adress_SP convert_adress)
        {
            // This reverses the adjustment made in UnPackParameterSp.
            var lokal_adr = convert_adress.lokal_adr == ushort.MaxValue ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr);
            _bytes.AddRange(BitConverter.GetBytes(lokal_adr));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        public virtual void PackParametersSp(Tconvert_table_SP convert_table)
        {
            // Always writes max_SP_parameters 4-byte slots, keeping the layout fixed. Slots beyond
            // the end of the collection are filled by AddRangeMask(4, 0xff).
            for (var i = 0; i < Encs3mV2Constants.max_SP_parameters; i++)
            {
                if (convert_table.convert_adress_SP.Count > i)
                {
                    PackParameterSp(convert_table.convert_adress_SP[i]);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xff);
                }
            }
        }
        
        public virtual void PackParametersSp()
        {
            PackParametersSp(_model.convert_table_SP);
        }
        
        public void PackReserveParametersAdressingSp()
        {
            PackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
        }

        /// <summary>
        /// Same order as UnPackReserveParametersAdressing, with the SP reserve table after TU.
        /// </summary>
        public override void PackReserveParametersAdressing()
        {
            PackReserveParametersAdressing(0x2000, _model.convert_adress_table.reserv_adress_TI);
            PackReserveParametersAdressing(0x1000, _model.convert_adress_table.reserv_adress_TC);
            PackReserveParametersAdressing(0x400, _model.convert_adress_table.reserv_adress_TC_opr);
            PackReserveParametersAdressingTu();
            PackReserveParametersAdressingSp();
        }

    }
}
