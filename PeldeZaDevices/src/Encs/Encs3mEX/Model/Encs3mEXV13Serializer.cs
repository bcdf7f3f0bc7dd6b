/*
 * Adapts the V12 layout for V13 images. The heap sits 8192 bytes further on, the channel tuning is
 * read and written as a packed bitfield word, and a table of TU on and off channel masks follows
 * the coefficients. DeserializeList and SerializeList give the section order of the whole image.
 * Apart from the heap, which is unpacked first but packed just before the IEC 61850 part, the two
 * lists name the same sections in the same order. Each Unpack step and its Pack counterpart must
 * read and write the same number of bytes.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV13Serializer : Encs3mEXV12Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V13;
        protected override int HeapOffset => 0x2B534;


        public override void DeserializeList()
        {            
            UnPackHeap();
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();
            UnPackNatTable();
            UnPackRstp();
            UnPackGlobal104();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackUdpSnmpPorts();
            UnPackUdpSnmp();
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
            UnPackTuChannels();
            UnPackHeapStructures();
            UnPackIec61850();
         }


        public override void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();
            PackNatTable();
            PackRstp();
            PackGlobal104();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackUdpSnmpPorts();
            PackUdpSnmp();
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
            PackTuChannels();            
            PackHeap();
            PackIec61850();            
        }

        /// <summary>
        /// Splits a 16-bit word into five fields: bit 0 is the channel-address length, bit 1 the
        /// ASDU-address length, bit 2 the COT length, bit 3 the element-address length, and bits 4
        /// to 7 the priority. Bits 8 to 15 are discarded. For 0x0035 this gives 1, 0, 1, 0 and
        /// priority 3. A new Ttuning replaces any existing one, so chanel_tuning must already
        /// exist.
        /// </summary>
        public override void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            var tuningFlags = _reader.ReadUInt16();
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = (byte)(tuningFlags & 0b_1);
            head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = (byte)((tuningFlags >> 1) & 0b_1);
            head_chanel.chanel_tuning.tuning.Len_of_COT = (byte)((tuningFlags >> 2) & 0b_1);
            head_chanel.chanel_tuning.tuning.Len_of_element_adress = (byte)((tuningFlags >> 3) & 0b_1);
            head_chanel.chanel_tuning.tuning.TU_chanel_Priority = (ushort)((tuningFlags >> 4) & 0b_1111);
        }

        /// <summary>
        /// Reads max_TU_parameters ushort masks for TU on, then the same count for TU off. Each one
        /// is expanded through UnPackChannelMask into a byte list, and both model lists are rebuilt
        /// from scratch.
        /// </summary>
        public virtual void UnPackTuChannels()
        {
            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();

            for (var i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                var TuOnChanel = _reader.ReadUInt16();
                var TuOnChanlesMask = new List<byte>();
                UnPackChannelMask(TuOnChanlesMask, TuOnChanel);
                _model.TU_ON_chanels_mask.Add(TuOnChanlesMask);
            }

            for (var i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                var TuOffChanel = _reader.ReadUInt16();
                var TuOffChanlesMask = new List<byte>();
                UnPackChannelMask(TuOffChanlesMask, TuOffChanel);
                _model.TU_OFF_chanels_mask.Add(TuOffChanlesMask);
            }
        }

        /// <summary>
        /// Rebuilds the word that UnPackChannelTlinkTuningTuning splits. Any nonzero length byte
        /// sets its bit, and the priority is shifted into bit 4 and up, so priority 3 with the
        /// channel and COT flags set gives 0x0035. Priority must be 0 to 15 to survive a round
        /// trip, because unpacking keeps only bits 4 to 7.
        /// </summary>
        public override void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            ushort tuningFlags = 0;

            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress))
                tuningFlags += 0b_1;

            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress)) 
                tuningFlags += 0b_10;

            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT))
                tuningFlags += 0b_100;

            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress))
                tuningFlags += 0b_1000;

            tuningFlags += (ushort)(head_chanel.chanel_tuning.tuning.TU_chanel_Priority << 4);

            _bytes.AddRange(BitConverter.GetBytes(tuningFlags));
        }


        /// <summary>
        /// Writes max_TU_parameters entries for the on list and then for the off list, keeping the
        /// layout fixed. Positions beyond a list's count are padded with the 2-byte filler 255, and
        /// list items past max_TU_parameters are not written.
        /// </summary>
        public virtual void PackTuChannels()
        {
            for (var i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                if (_model.TU_ON_chanels_mask.Count > i)
                {
                    PackChannelMask(_model.TU_ON_chanels_mask[i]);
                }
                else
                    _bytes.AddRangeMask<byte>(2, 255);
            }

            for (var i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                if (_model.TU_OFF_chanels_mask.Count > i)
                {
                    PackChannelMask(_model.TU_OFF_chanels_mask[i]);
                }
                else
                    _bytes.AddRangeMask<byte>(2, 255);
            }
        }
    }
}
