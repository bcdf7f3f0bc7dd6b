using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// Builds the COTP (class 0) units of the send path: the connection request and the data
    /// transfer units that carry the session data.
    /// </summary>
    public static class Cotp
    {
        /// <summary>
        /// Class 0 header of a DT unit: length, code, EOT/NR.
        /// </summary>
        private const int DataTransferHeaderLength = 3;

        public static CotpCR GetConnectRequest(ushort sourceRefference, TpduSize size, List<byte> srcTSAP, List<byte> dstTSAP)
        {
            return new CotpCR(sourceRefference, new List<CotpVariablePart>
            {
                new TPDUsize(size),
                new SrcTSAP(srcTSAP),
                new DstTSAP(dstTSAP)
            });
        }

        /// <summary>
        /// Splits data into DT units no longer than the TPDU size (2^size bytes with the header);
        /// EOT is set on the last one. Empty data gives one empty unit.
        /// </summary>
        public static List<CotpDT> GetDataTransferPackets(TpduSize size, List<byte> data)
        {
            int chunk = (1 << (int)size) - DataTransferHeaderLength;
            var result = new List<CotpDT>();
            int offset = 0;
            do
            {
                var part = data.Skip(offset).Take(chunk).ToList();
                offset += part.Count;
                result.Add(new CotpDT(offset >= data.Count, part));
            }
            while (offset < data.Count);
            return result;
        }
    }
}
