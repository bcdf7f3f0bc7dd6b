/*
 * A type with only a parameterless constructor; no fields, no encoding.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.OSI.Presentation
{
    public class Extensions
    {
        public Extensions()
        {
        }
    }
}
