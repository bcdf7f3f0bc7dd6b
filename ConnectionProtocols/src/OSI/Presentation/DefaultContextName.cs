/*
 * A memberless type: only a parameterless constructor, holding no data.
 */
namespace Connection.Protocols.OSI.Presentation
{
    public class DefaultContextName
    {
        public DefaultContextName()
        {
        }
    }
}
