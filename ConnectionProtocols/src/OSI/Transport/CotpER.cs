/*
 * Builds and parses an error TPDU: a length byte, the header byte, the destination reference with
 * the high byte first, a reject-cause byte and optional parameters. GetBytes writes only the fixed
 * fields and never VariablePart. Parse reads the fixed fields and then walks the parameters,
 * keeping destination TSAP and invalid-TPDU entries and consuming a checksum without keeping it.
 * Each helper trims the shared data list and extends the message on success.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// Error
    /// </summary>
    public class CotpER : CotpPdu
    {
        public override TpduCode Code
        {
            get
            {
                return TpduCode.ER;
            }
        }

        public ushort DestinationRefference { get; set; }
        public RejectCauseType RejectCause { get; set; }


        public CotpER()
        { }
        public CotpER(
            ushort destinationRefference,
            RejectCauseType rejectCause)
        {
            DestinationRefference = destinationRefference;
            RejectCause = rejectCause;
        }

        /// <summary>
        /// Puts the high byte first, so reference 0x1234 gives 0x12, 0x34.
        /// </summary>
        public List<byte> GetBytesDestinationRefference()
        {
            return BitConverter.GetBytes(DestinationRefference).Reverse().ToList();
        }
        /// <summary>
        /// The reject cause is written as its raw enum value, and ParseRejectCause casts it back
        /// the same way.
        /// </summary>
        public byte GetByteRejectCause()
        {
            return (byte)RejectCause;
        }

        /// <summary>
        /// The header is 1 + 2 + 1 = 4 bytes, so the output is 5 bytes led by 4.
        /// </summary>
        public List<byte> GetBytes()
        {
            var result = new List<byte>();
            List<byte> cotpHeader = new List<byte>();

            cotpHeader.Add(GetHeaderByteFixedPart());
            cotpHeader.AddRange(GetBytesDestinationRefference());
            cotpHeader.Add(GetByteRejectCause());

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

        /// <summary>
        /// Accepts any byte as the cause and removes it from data.
        /// </summary>
        private bool ParseRejectCause(ref string message, ref List<byte> data)
        {
            message = $"{message}->Reject Cause";
            if (data.Count < 1)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            RejectCause = (RejectCauseType)data[0];
            data = data.Skip(1).ToList();
            return true;
        }

        /// <summary>
        /// The minimum of 5 bytes matches the fixed part: length, header, two reference bytes and
        /// the cause. The parameters that follow are read until data is empty.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}: CotpErrorPDU";

            if (data.Count < 5)
            {
                message = $"{message_tmp}: {"не полный пакет"}";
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
            if (!ParseRejectCause(ref message, ref data))
            {
                return false;
            }

            // A fresh list is made on each parse, so entries from an earlier parse do not remain.
            VariablePart = new List<CotpVariablePart>();
            while (data.Count > 0)
            {
                message = message_tmp;
                var code = (CotpVariableParameterCode)data[0];
                switch (code)
                {
                    case CotpVariableParameterCode.DstTsap:
                        DstTSAP dstTSAP = new DstTSAP();
                        if (!dstTSAP.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        VariablePart.Add(dstTSAP);
                        break;
                    // Invalid TPDU parameter (code 1100 0001) carrying the rejected header bytes.
                    case (CotpVariableParameterCode)0xC1:
                        // The base parser keeps no value bytes. It only skips code, length and
                        // value, so the stored entry records just that the parameter was present.
                        CotpVariablePart invalidTpdu = new CotpVariablePart();
                        if (!invalidTpdu.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        VariablePart.Add(invalidTpdu);
                        break;
                    case CotpVariableParameterCode.Checksum:
                        // The checksum is consumed but not added to VariablePart, and its bytes
                        // are not checked against the packet.
                        CotpVariablePart checksum = new CotpVariablePart();
                        if (!checksum.Parse(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    default:
                        // Any other parameter code fails the parse, and its byte value is put in
                        // the message.
                        message = $"{message}: Параметр {data[0]} не может быть в данном пакете";
                        return false;
                }
            }
            return true;
        }
    }
}
