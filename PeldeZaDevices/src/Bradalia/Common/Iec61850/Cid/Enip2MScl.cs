using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
    /// <summary>
    /// The ENIP-2M's own SCL. Its data type templates are not part of this tree, so the set made
    /// here is empty; Enip2MFcdaName keeps it but reads nothing from it.
    /// </summary>
    public static class Enip2MScl
    {
        public static tDataTypeTemplates CreateDataTemplates()
        {
            return new tDataTypeTemplates();
        }
    }
}
