// Stand-in for Belvovex.Common.Json.JsonNodeType of the maker's shared library (not shipped): the
// kind of the next token that a JsonReader stands before.
namespace Belvovex.Common.Json
{
    public enum JsonNodeType
    {
        None,
        StartObject,
        EndObject,
        StartArray,
        EndArray,
        Separator,
        String,
        Value
    }
}
