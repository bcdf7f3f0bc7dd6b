/*
 * Holds fixed title, product and company name strings.
 */
namespace BrateDex.Properties
{
    class OEM
    {
        internal const string Title = "BrateDex";
        internal const string Product = "BrateDex";

        internal const string Company = "Bramenia";
    }
}
