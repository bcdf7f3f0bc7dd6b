/*
 * Reads and writes the V10 configuration image by running a fixed sequence of section unpackers
 * over _reader and packers that append to _bytes. Most sections come from V09; the SNMP community
 * block is redefined here. Both lists follow the same section order except for the heap. Its raw
 * bytes are unpacked first, while UnPackHeapStructures sits in PackHeap's place in the sequence.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tudp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.Tudp_snmp;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV10Serializer : Encs3mEXV09Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V10;

        /// <summary>
        /// Byte position of the heap block in the V10 image. The V11 UnPackHeapStructures seeks
        /// here before reading past the block.
        /// </summary>
        protected override int HeapOffset
        {
            get
            {
                return 168244;
            }
        }
        /// <summary>
        /// Each unpacker continues from wherever the previous one left _reader, so this order must
        /// match SerializeList section by section.
        /// </summary>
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
            UnPackHeapStructures();
            UnPackIec61850();
        }

        /// <summary>
        /// PackHeap comes after PackDevices, so heap entries that device packing registers through
        /// _heapClass.AddHeap are present when the heap is written.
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
            PackHeap();
            PackIec61850();
        }

        #region Udp_snmp

        /// <summary>
        /// Reads one 20-byte entry: a 16-byte community string, then a 16-bit word of which only
        /// bit 0 becomes the disable flag (a stored 3 gives 1), then a 16-bit word that is read and
        /// dropped.
        /// </summary>
        public virtual void UnPackUdpSnmpEth(Tudp_snmp udp)
        {
            udp.Community = GetStingFromList(_reader.ReadBytes(16).ToList(), 0, 16);
            var disable_standart_community = _reader.ReadUInt16();
            udp.Disable_standart_community = (byte)(disable_standart_community & 0x01);
            _reader.ReadUInt16();
        }

        /// <summary>
        /// Replaces any earlier list with exactly Num_Ethernet(Version) entries.
        /// </summary>
        public virtual void UnPackUdpSnmp()
        {
            _model.udp_snmp = new List<Tudp_snmp>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                var udp = new Tudp_snmp();
                UnPackUdpSnmpEth(udp);
                _model.udp_snmp.Add(udp);
            }
        }

        /// <summary>
        /// Writes the layout UnPackUdpSnmpEth reads: the flag is masked to bit 0, widened to 16
        /// bits and followed by two zero bytes.
        /// </summary>
        public virtual void PackUdpSnmpEth(Tudp_snmp udp)
        {
            _bytes.AddRange(EncodingStringToArray(udp.Community, 16, true));
            ushort disable_standart_community = (byte)(udp.Disable_standart_community & 0x01);
            _bytes.AddRange(BitConverter.GetBytes(disable_standart_community));
            _bytes.AddRangeMask(2, 0);
        }

        /// <summary>
        /// Writes one slot per Ethernet interface even when the model list is null or shorter. A
        /// missing entry is filled with 20 zero bytes so later sections keep their positions.
        /// </summary>
        public virtual void PackUdpSnmp()
        {
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                if (_model.udp_snmp?.Count > i)
                {
                    PackUdpSnmpEth(_model.udp_snmp[i]);
                }
                else
                {
                    _bytes.AddRangeMask(20, 0);
                }
            }
        }
        #endregion

    }
}
