/*
 * Builds and parses a disconnect-request TPDU: a length byte, the header byte, the destination and
 * source references with the high byte first, and one reason byte, with no variable part. GetBytes
 * writes these fields and Parse reads them back in the same order, each helper shortening the
 * shared data list on success. CDT is not overridden here, so the credit in the header byte is
 * whatever the base property holds: 0 unless it was set or parsed.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    public class CotpDR : CotpPdu
    {
        public override TpduCode Code
        {
            get
            {
                return TpduCode.DR;
            }
        }
        public ushort DestinationRefference { get; set; }
        public ushort SourceRefference { get; set; }
        public DisconnectRequestReason Reason { get; set; }
        public CotpDR()
        {
        }
        public CotpDR(
            ushort destinationRefference,
            ushort sourceRefference,
            DisconnectRequestReason reason)
        {
            DestinationRefference = destinationRefference;
            SourceRefference = sourceRefference;
            Reason = reason;
        }

        private List<byte> GetBytesDestinationRefference()
        {
            return BitConverter.GetBytes(DestinationRefference).Reverse().ToList();
        }
        private List<byte> GetBytesSourceRefference()
        {
            return BitConverter.GetBytes(SourceRefference).Reverse().ToList();
        }
        /// <summary>
        /// Writes the enum's underlying value as it is. ParseReason casts the byte back without a
        /// range check, so any byte value is kept unchanged.
        /// </summary>
        private byte GetByteReason()
        {
            return (byte)Reason;
        }

        /// <summary>
        /// The header is always 1 + 2 + 2 + 1 = 6 bytes, so the output is 7 bytes starting with 6.
        /// </summary>
        public List<byte> GetBytes()
        {
            var result = new List<byte>();
            List<byte> cotpHeader = new List<byte>();

            cotpHeader.Add(GetHeaderByteFixedPart());
            cotpHeader.AddRange(GetBytesDestinationRefference());
            cotpHeader.AddRange(GetBytesSourceRefference());
            cotpHeader.Add(GetByteReason());

            result.Add((byte)(cotpHeader).Count);
            result.AddRange(cotpHeader);

            return result;
        }

        private bool ParseDestinationRefference(ref string message, ref List<byte> data)
        {

            message = $"{message}->Destination Refference";
            if (data.Count < 2)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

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
        /// Accepts any byte as the reason and removes it from data.
        /// </summary>
        private bool ParseReason(ref string message, ref List<byte> data)
        {
            message = $"{message}->Reason";
            if (data.Count < 1)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            Reason = (DisconnectRequestReason)data[0];
            data = data.Skip(1).ToList();
            return true;
        }

        /// <summary>
        /// Needs at least 3 bytes for the first checks; each later helper verifies its own length.
        /// Any data left after the reason byte is not read, and the parse still succeeds.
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
            if (!ParseReason(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
