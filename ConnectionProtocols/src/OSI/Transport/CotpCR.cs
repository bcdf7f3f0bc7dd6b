/*
 * Builds and parses a connection-request TPDU with the same layout as the confirm: a length byte,
 * the header byte, a destination reference that must be zero, the source reference, the
 * class/options byte and variable-part parameters. GetBytes assembles the header and puts its size
 * in front. Parse reads the fields in that order, with each private helper trimming the shared
 * data list and extending the error message. The chosen class controls both the credit nibble and
 * which option flags are encoded.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// Connection request
    /// </summary>
    public class CotpCR : CotpPdu
    {
        public override TpduCode Code
        {
            get
            {
                return TpduCode.CR;
            }
        }
        /// <summary>
        /// The credit is 0 for Class0 and 1 otherwise. Since only the getter is overridden, a
        /// credit parsed from the header byte is not reflected here.
        /// </summary>
        public override byte CDT
        {
            get
            {
                return (byte)(Class == TransportProtocolClass.Class0 ? 0 : 1);
            }
        }
        /// <summary>
        /// Константа
        /// </summary>
        public ushort DestinationRefference 
        { 
            // Always zero on output. When parsing, ParseDestinationRefference rejects any other
            // value instead of storing it.
            get
            {
                return 0;
            }
        }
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
        /// Пакет TPDU CR
        /// </summary>
        public CotpCR(
            ushort sourceRefference,
            List<CotpVariablePart> cotpVariablePart)
        {
            // This is the only constructor, so VariablePart is always the caller's list, and Parse
            // later appends to that same list. The class starts as Class0 until set or parsed.
            SourceRefference = sourceRefference;
            Class = TransportProtocolClass.Class0;
            VariablePart = cotpVariablePart;
        }

        /// <summary>
        /// The destination reference is always 0, so this always yields two zero bytes.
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
        /// Uses the same packing as the confirm: class value in the high nibble, extended formats
        /// in bit 1 for Class2 to Class4, and no explicit flow control in bit 0 for Class2 only.
        /// Class0 yields just its shifted value with no flag bits.
        /// </summary>
        private byte GetByteClass()
        {
            byte result = (byte)((byte)Class * 16);
            if ((byte)Class == 0)
            {
                return result;
            }
            if (Class == TransportProtocolClass.Class2 ||
                Class == TransportProtocolClass.Class3 ||
                Class == TransportProtocolClass.Class4)
            {
                result += (byte)(useOfExtendedFormats ? 2 : 0);
            }
            if(Class == TransportProtocolClass.Class2)
            {
                result += (byte)(noUseOfExplicitFlowControl ? 1 : 0);
            }
            return result;
        }

        /// <summary>
        /// With no parameters, the header byte, two zero destination bytes, two source-reference
        /// bytes and the class byte make 6, so the output is 7 bytes led by 6.
        /// </summary>
        public List<byte> GetBytes()
        {
            var pduPd = new List<byte>();
            List<byte> cotpHeader = new List<byte>();

            cotpHeader.Add(GetHeaderByteFixedPart());
            cotpHeader.AddRange(GetBytesDestinationRefference());
            cotpHeader.AddRange(GetBytesSourceRefference());
            cotpHeader.Add(GetByteClass());
            
            foreach(var item in VariablePart)
            {
                cotpHeader.AddRange(item.GetBytes());
            }

            pduPd.Add((byte)(cotpHeader).Count);
            pduPd.AddRange(cotpHeader);

            return pduPd;
        }

        private bool ParseDestinationRefference(ref string message, ref List<byte> data)
        {
            message = $"{message}->Destination Refference";
            if (data.Count < 2)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            // The two bytes are read with the high byte first, the same order
            // GetBytesDestinationRefference writes them.
            ushort b = BitConverter.ToUInt16(data.Take(2).Reverse().ToArray(), 0);

            // A non-zero value fails the parse and leaves data untouched, because the skip below
            // only runs on success.
            if (b != 0)
            {
                message = $"{message}: {"Destination Refference должен быть равен нулю"}";
                return false;
            }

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

            // Read with the high byte first: bytes 0x00, 0x05 give 5.
            SourceRefference = BitConverter.ToUInt16(data.Take(2).Reverse().ToArray(), 0);
            data = data.Skip(2).ToList();
            return true;
        }

        private bool ParseClass(ref string message, ref List<byte> data)
        {
            message = $"{message}->Class";
            if (data.Count < 1)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            var b = data[0];
            // Flags are read only for the classes that define them. For other classes the option
            // properties keep their earlier values.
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
        /// Unlike the confirm, the length byte is checked here directly rather than through
        /// ParseLengthIndicator, so LengthIndicator is not updated. It is compared with the count
        /// of data including the length byte itself; for example, 7 bytes of data led by 6 pass.
        /// data must hold at least one byte, because data[0] is read first.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}: CotpConnectConfirm";

            //data[0] - длинна остаточного пакета, проверяем не передан ли нам пакет больше чем он есть
            int length = data[0];
            if (length > data.Count())
            {
                message = message = $"{message_tmp}: {"не полный пакет"}";
                return false;
            }
            data = data.Skip(1).ToList();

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


            // Parameters are appended to VariablePart as it stands, so if the object was built
            // with a non-empty list, the old entries stay in front of the parsed ones. Parsing
            // continues until no bytes remain.
            while (data.Count > 0)
            {
                message = message_tmp;
                var code = (CotpVariableParameterCode)data[0];
                switch (code)
                {
                    case CotpVariableParameterCode.TPDUsize:
                        TPDUsize tPDUsize = new TPDUsize();
                        if (!tPDUsize.Parse(ref message, ref data))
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
                        // Any code outside the three accepted parameters stops the parse, and the
                        // byte value is put in the message.
                        message = $"{message}: Параметр {data[0]} не может быть в данном пакете";
                        return false;
                }
            }
            return true;
        }
    }
}
