/*
 * Holds the parts shared by every TPDU type: the length indicator, the header byte that packs the
 * type code and the credit, and the variable-part list. Subclasses call ParseLengthIndicator and
 * then ParseHeaderByteFixedPart at the start of their own Parse, each consuming one byte from the
 * shared data list. They use GetHeaderByteFixedPart when serialising.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// PDU Format Cotp
    /// </summary>
    public class CotpPdu
    {
        /// <summary>
        /// Длинна всего PDU
        /// </summary>
        public byte LengthIndicator { get; set; }
        /// <summary>
        /// Определяет тип пакета TPDU
        /// </summary>
        public virtual TpduCode Code { get; set; }
        /// <summary>
        /// Кредит потока данных
        /// </summary>
        public virtual byte CDT { get; set; }
        /// <summary>
        /// The type code goes in the high nibble and the credit in the low nibble: a code value of
        /// 14 with CDT 1 gives 14 * 16 + 1 = 225.
        /// </summary>
        protected byte GetHeaderByteFixedPart()
        {
            return (byte)((((byte)Code) << 4) + CDT);
        }
        public List<byte> FixedPart
        {
            get
            {
                return new List<byte>() { GetHeaderByteFixedPart() };
            }
        }
        /// <summary>
        /// Имеет формат TPDU CR/CC
        /// </summary>
        public List<CotpVariablePart> VariablePart { get; set; }

        /// <summary>
        /// Cotp
        /// </summary>
        public CotpPdu()
        {
          
        }

        /// <summary>
        /// Reads data[0] without a count check, so callers must verify the length first. A value of
        /// 255 fails and leaves LengthIndicator at 255; any other byte is stored and consumed.
        /// </summary>
        public bool ParseLengthIndicator(ref string message, ref List<byte> data)
        {
            message = $"{message}->LengthIndicator";
            var len_ind = data[0];
            LengthIndicator = (byte)(len_ind > 254 ? 255 : len_ind);
            if (len_ind > 254)
            {
                message = $"{message}: не может быть больше 254...";
                return false;
            }
            data = data.Skip(1).ToList();
            return true;
        }
        protected bool ParseHeaderByteFixedPart(ref string message, ref List<byte> data)
        {
            message = $"{message}->Header byte FixedPart";
            if (data.Count < 1)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            var b = data[0];
            // Where a subclass overrides Code or CDT with a getter only, these assignments go to
            // the base storage, and the subclass getters still return their fixed values.
            Code = (TpduCode)(b >> 4);
            CDT = (byte)(b & 15);
            data = data.Skip(1).ToList();
            return true;
        }

        /// <summary>
        /// Reads just the length indicator and the header byte, leaving the rest of data for the
        /// caller.
        /// </summary>
        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}: Cotp PDU";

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
            return true;
        }

    }
}
