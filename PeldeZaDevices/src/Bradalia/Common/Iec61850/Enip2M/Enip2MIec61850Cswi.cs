/*
 * Plain settable values: a Double flag, two byte fields and two uint intervals, with no logic or
 * range checks.
 */
using Bradalia.Common.Iec61850.Cid;
using Belvovex.Common.Json;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850Cswi
    {
        public bool Double { get; set; }
        public byte Primary { get; set; }
        public byte Secondary { get; set; }
        public uint ActivateInterval { get; set; }
        public uint ConfirmInterval { get; set; }
    }
}
