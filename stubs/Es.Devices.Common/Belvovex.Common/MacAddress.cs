// Stand-in for Belvovex.Common.MacAddress of the maker's shared library (not shipped): a six-byte
// Ethernet address, all zero when made with no value.
using System.Linq;

namespace Belvovex.Common
{
    public class MacAddress
    {
        private readonly byte[] _bytes = new byte[6];

        public MacAddress()
        {
        }

        public override string ToString()
        {
            return string.Join("-", _bytes.Select(b => b.ToString("X2")));
        }
    }
}
