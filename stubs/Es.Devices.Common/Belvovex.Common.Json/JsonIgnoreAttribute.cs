// Stand-in for Belvovex.Common.Json.JsonIgnoreAttribute of the maker's shared library (not
// shipped): marks a property that is not written to JSON.
using System;

namespace Belvovex.Common.Json
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}
