/*
 * Declares an empty base translator and a chain of revision subclasses, v01 to v03, each deriving
 * from the previous one and adding no members.
 */
using PeldeZa.Devices.Encm.Encm3V5;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5ErrorCodeTranslator
    {

    }
    public class Encm3V5v03ErrorCodeTranslator:Encm3V5v02ErrorCodeTranslator
    {

    }
    public class Encm3V5v02ErrorCodeTranslator:Encm3V5v01ErrorCodeTranslator
    {

    }
    public class Encm3V5v01ErrorCodeTranslator:Encm3V5ErrorCodeTranslator
    {

    }
}
