// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tP: an address parameter P (tP)
// of the IEC 61850-6 SCL schema, edition 1 (2003), written and read with XmlSerializer in the SCL
// XML namespace (http://www.iec.ch/61850/2003/SCL). It holds its kind in type and its value as text,
// and the typed kinds (tP_IP and the others) derive from it. Only the members that the families'
// DeviceScl2003 CID exporters and the CID importer Enip2MCidImporter use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
{
    [XmlInclude(typeof(tP_IP))]
    [XmlInclude(typeof(tP_IPSUBNET))]
    [XmlInclude(typeof(tP_IPGATEWAY))]
    [XmlInclude(typeof(tP_OSITSEL))]
    [XmlInclude(typeof(tP_OSISSEL))]
    [XmlInclude(typeof(tP_OSIPSEL))]
    [XmlInclude(typeof(tP_OSIAEQualifier))]
    [XmlInclude(typeof(tP_MACAddress))]
    [XmlInclude(typeof(tP_APPID))]
    [XmlInclude(typeof(tP_VLANID))]
    [XmlInclude(typeof(tP_VLANPRIORITY))]
    [XmlInclude(typeof(tP_MMSPort))]
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP
    {
        [XmlAttribute]
        public string type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
