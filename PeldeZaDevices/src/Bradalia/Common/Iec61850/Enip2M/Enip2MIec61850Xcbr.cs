/*
 * Plain settable values: a Double flag and three bytes, with no logic or range checks.
 */
namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850Xcbr
    {
        public bool Double { get; set; }
        public byte Primary { get; set; }
        public byte Secondary { get; set; }
        public byte LocalRemote { get; set; }
    }
}
