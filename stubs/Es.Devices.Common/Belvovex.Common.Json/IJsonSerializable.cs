// Stand-in for Belvovex.Common.Json.IJsonSerializable of the maker's shared library (not shipped):
// an object that writes its own JSON properties and reads them back in the same order.
namespace Belvovex.Common.Json
{
    public interface IJsonSerializable
    {
        void Read(JsonReader reader);

        void Write(JsonWriter writer);
    }
}
