/*
 * Declares an internal string constant holding the company name.
 */
namespace Connection.Properties
{
    internal class OEM
    {
        internal const string Company = "Bramenia";
    }
}
