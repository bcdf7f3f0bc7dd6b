// Stand-in for RalsaLix.IpAddress of the maker's shared library (not shipped):
// holds an IP address as the dotted text that the link settings read and write.
namespace RalsaLix
{
    public class IpAddress
    {
        public IpAddress()
        {
        }

        /// <summary>The address as text, e.g. "127.0.0.1".</summary>
        public string IPstring { get; set; }

        public override string ToString()
        {
            return IPstring;
        }
    }
}
