/*
 * Builds and parses a data TPDU: a length byte, the header byte, one byte holding the end-of-TSDU
 * flag and a 7-bit number, then the user data. Parse reads these in order and copies every
 * remaining byte into UserData. GetBytes writes them back, with the length byte counting only the
 * two header bytes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// Data transfer
    /// </summary>
    public class CotpDT : CotpPdu
    {
        public override TpduCode Code
        {
            get
            {
                return TpduCode.DT;
            }
        }
        /// <summary>
        /// The credit is fixed at 0, so the header byte is just the code value shifted into the
        /// high nibble.
        /// </summary>
        public override byte CDT
        {
            get
            {
                return 0;
            }
        }

        public TransportProtocolClass Class { get; set; }
        public bool Eot { get; set; }
        public byte NR { get; set; }
        public List<byte> UserData { get; set; }

        public CotpDT()
        {
        }
        public CotpDT(
            bool eot,
            List<byte> userData)
        {
            Class = TransportProtocolClass.Class0;
            Eot = eot;
            UserData = userData;
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}: CotpDataTransfer";

            if (data.Count < 3)
            {
                message = $"{message_tmp}: {"не полный пакет"}";
                return false;
            }

            //data[0] - длинна остаточного пакета, проверяем не передан ли нам пакет больше чем он есть
            int lenth = data[0];
            // The length byte is compared with the whole count, which includes the length byte
            // itself.
            if (data.Count < lenth)
            {
                message = $"{message_tmp}: {"не полный пакет"}";
                return false;
            }
            data = data.Skip(1).ToList();

            message = message_tmp;
            if (!ParseHeaderByteFixedPart(ref message, ref data))
            {
                return false;
            }

            // Bit 7 is the end-of-TSDU flag and bits 0 to 6 are the number: 0x85 gives Eot true
            // and NR 5.
            Eot = (data[0] & 128) > 0;
            NR = (byte)(data[0] & 127);
            data = data.Skip(1).ToList();

            UserData = new List<byte>();
            // Everything after the two header bytes becomes user data, whatever the length byte
            // said.
            UserData.AddRange(data);

            return true;
        }
        /// <summary>
        /// The length byte is always 2, and the user data follows without being counted in it. Only
        /// the Eot bit is written in the second header byte, so its low seven bits are zero
        /// whatever NR holds.
        /// </summary>
        public List<byte> GetBytes()
        {
            var result = new List<byte>();
            List<byte> cotpHeader = new List<byte>();

            cotpHeader.Add(GetHeaderByteFixedPart());
            cotpHeader.Add((byte)(Eot ? 128 : 0));

            result.Add((byte)(cotpHeader).Count);
            result.AddRange(cotpHeader);

            result.AddRange(UserData);

            return result;
        }
    }
}
