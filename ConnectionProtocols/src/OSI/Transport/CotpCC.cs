/*
 * Builds and parses a connection-confirm TPDU. GetBytes writes a length byte, then the header
 * byte, the destination and source references with the high byte first, the class/options byte and
 * each variable-part parameter. Parse reads the same layout in the same order. Each private parse
 * helper checks that enough bytes remain, stores its field, appends its step name to the message
 * and replaces the shared data list with what is left, so the helpers must run in sequence. The
 * Class value decides both the credit nibble and which option flags are written or read.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// The three-argument constructor sets Class to Class0. The parameterless constructor leaves
    /// VariablePart null, so GetBytes needs VariablePart assigned, or filled by Parse, before it is
    /// called.
    /// </summary>
    public class CotpCC : CotpPdu
    {
        public override TpduCode Code
        {
            get
            {
                return TpduCode.CC;
            }
        }
        /// <summary>
        /// The credit nibble is 0 for Class0 and 1 for any other class. This override has only a
        /// getter, so a credit stored by ParseHeaderByteFixedPart goes to the base storage and does
        /// not change what this property returns.
        /// </summary>
        public override byte CDT
        {
            get
            {
                return (byte)(Class == TransportProtocolClass.Class0 ? 0 : 1);
            }
        }
        public ushort DestinationRefference { get; set; }
        /// <summary>
        /// Задается передающей или инициализирующей стороной
        /// </summary>
        public ushort SourceRefference { get; set; }
        /// <summary>
        /// Класс протокола
        /// </summary>
        public TransportProtocolClass Class { get; set; }

        /// <summary>
        /// Признак использования расширенных форматов
        /// </summary>
        public bool useOfExtendedFormats { get; set; }
        /// <summary>
        /// Признак отказа от использования явного управления потоком данных
        /// </summary>
        public bool noUseOfExplicitFlowControl { get; set; }

        /// <summary>
        /// Пакет TPDU CC
        /// </summary>
        public CotpCC() { }
        /// <summary>
        /// Пакет TPDU CC
        /// </summary>
        /// <param name="destinationRefference"></param>
        /// <param name="sourceRefference"></param>
        /// <param name="cotpVariablePart"></param>
        public CotpCC(ushort destinationRefference, ushort sourceRefference,
            List<CotpVariablePart> cotpVariablePart)
        {
            DestinationRefference = destinationRefference;
            SourceRefference = sourceRefference;
            Class = TransportProtocolClass.Class0;
            VariablePart = cotpVariablePart;
        }

        /// <summary>
        /// BitConverter gives host byte order, which is little-endian on common hosts. Reversing
        /// puts the high byte first, so 0x1234 is written as 0x12, 0x34.
        /// </summary>
        private List<byte> GetBytesDestinationRefference()
        {
            return BitConverter.GetBytes(DestinationRefference).Reverse().ToList();
        }
        private List<byte> GetBytesSourceRefference()
        {
            return BitConverter.GetBytes(SourceRefference).Reverse().ToList();
        }
        /// <summary>
        /// Packs the class value into the high nibble and the option flags into bits 1 and 0. For
        /// example, a class value of 2 with both flags set gives 32 + 2 + 1 = 35. The
        /// extended-formats bit is only written for Class2 to Class4, and the no-flow-control bit
        /// only for Class2.
        /// </summary>
        private byte GetByteClass()
        {
            byte result = (byte)((byte)Class * 16);
            // Class0 returns before any flag is added, so its low nibble is always zero whatever
            // the flag properties hold.
            if((byte)Class == 0)
            {
                return result;
            }

            if (Class == TransportProtocolClass.Class2 ||
                Class == TransportProtocolClass.Class3 ||
                Class == TransportProtocolClass.Class4)
            {
                result += (byte)(useOfExtendedFormats ? 2 : 0);
            }
            if (Class == TransportProtocolClass.Class2)
            {
                result += (byte)(noUseOfExplicitFlowControl ? 1 : 0);
            }
            return result;
        }

        /// <summary>
        /// The length byte counts every header byte after itself, variable part included. With an
        /// empty variable part the header is 1 + 2 + 2 + 1 = 6 bytes, so 7 bytes are returned,
        /// starting with 6.
        /// </summary>
        public List<byte> GetBytes()
        {
            var pduPd = new List<byte>();
            List<byte> cotpHeader = new List<byte>();

            cotpHeader.Add(GetHeaderByteFixedPart());
            cotpHeader.AddRange(GetBytesDestinationRefference());
            cotpHeader.AddRange(GetBytesSourceRefference());
            cotpHeader.Add(GetByteClass());

            foreach (var item in VariablePart)
            {
                cotpHeader.AddRange(item.GetBytes());
            }

            // The length is added only after the header is complete, so the count covers the
            // variable-part parameters as well.
            pduPd.Add((byte)(cotpHeader).Count);
            pduPd.AddRange(cotpHeader);

            return pduPd;
        }

        /// <summary>
        /// Reverses the two bytes back into host order for BitConverter. On success it drops them
        /// from data, so the next helper starts at the source reference.
        /// </summary>
        private bool ParseDestinationRefference(ref string message, ref List<byte> data)
        {
            message = $"{message}->Destination Refference";
            if (data.Count < 2)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            // With bytes 0x00, 0x05 in the packet, the stored reference is 5.
            DestinationRefference = BitConverter.ToUInt16(data.Take(2).Reverse().ToArray(), 0);

            data = data.Skip(2).ToList();
            return true;
        }

        private bool ParseSourceRefference(ref string message, ref List<byte> data)
        {
            message = $"{message}->Source Refference";
            if (data.Count < 2)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            SourceRefference = BitConverter.ToUInt16(data.Take(2).Reverse().ToArray(), 0);
            data = data.Skip(2).ToList();
            return true;
        }

        /// <summary>
        /// The class is taken from the high nibble. Bit 1 is read for Class2 to Class4 and bit 0
        /// only for Class2. For any other class the two flag properties keep whatever values the
        /// object already held.
        /// </summary>
        private bool ParseClass(ref string message, ref List<byte> data)
        {
            message = $"{message}->Class";
            if (data.Count < 1)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            var b = data[0];
            Class = (TransportProtocolClass)(b >> 4);


            if (Class == TransportProtocolClass.Class2 ||
                Class == TransportProtocolClass.Class3 ||
                Class == TransportProtocolClass.Class4)
            {
                useOfExtendedFormats = (b & 2) > 0;
            }
            if (Class == TransportProtocolClass.Class2)
            {
                noUseOfExplicitFlowControl = (b & 1) > 0;
            }
            data = data.Skip(1).ToList();
            return true;
        }

        /// <summary>
        /// Needs at least 3 bytes up front; each later step checks its own remaining length. The
        /// message is reset to the same prefix before each step, so a failure text names only the
        /// step that failed. The length indicator is stored but does not bound the parameter loop,
        /// so data must hold exactly this one TPDU.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}: CotpConnectConfirm";

            if (data.Count < 3)
            {
                message = message = $"{message_tmp}: {"не полный пакет"}";
                return false;

            }

            message = message_tmp;
            if (!ParseLengthIndicator(ref message, ref data))
            {
                return false;
            }
            message = message_tmp;
            if (!ParseHeaderByteFixedPart(ref message, ref data))
            {
                return false;
            }

            message = message_tmp;
            if (!ParseDestinationRefference(ref message, ref data))
            {
                return false;
            }
            message = message_tmp;
            if (!ParseSourceRefference(ref message, ref data))
            {
                return false;
            }
            message = message_tmp;
            if (!ParseClass(ref message, ref data))
            {
                return false;
            }

            // Replaces any earlier list, then treats every remaining byte as parameters. Each
            // parameter parser removes its own code, length and value from data. A code other than
            // TPDU size, source TSAP or destination TSAP fails the whole parse.
            VariablePart = new List<CotpVariablePart>();
            while (data.Count > 0)
            {
                message = message_tmp;
                var code = (CotpVariableParameterCode)data[0];
                switch (code)
                {
                    case CotpVariableParameterCode.TPDUsize:
                        TPDUsize tPDUsize = new TPDUsize();
                        if(!tPDUsize.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        VariablePart.Add(tPDUsize);
                        break;
                    case CotpVariableParameterCode.SrcTsap:
                        SrcTSAP srcTSAP = new SrcTSAP();
                        if (!srcTSAP.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        VariablePart.Add(srcTSAP);
                        break;
                    case CotpVariableParameterCode.DstTsap:
                        DstTSAP dstTSAP = new DstTSAP();
                        if (!dstTSAP.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        VariablePart.Add(dstTSAP);
                        break;
                    default:
                        // The rejected code is reported as its decimal byte value.
                        message = $"{message}: Параметр {data[0]} не может быть в данном пакете";
                        return false;
                }
            }

            return true;
        }
    }
}
