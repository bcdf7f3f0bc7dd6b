// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tServices: the Services of
// an IED (tServices) of the IEC 61850-6 SCL schema, edition 2007 (revision B), written and read with
// XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members that
// the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServices
    {
        public tServiceWithOptionalMax DynAssociation { get; set; }

        public tServiceYesNo GetDirectory { get; set; }

        public tServiceYesNo GetDataObjectDefinition { get; set; }

        public tServiceYesNo DataObjectDirectory { get; set; }

        public tServiceYesNo GetDataSetValue { get; set; }

        public tServiceYesNo DataSetDirectory { get; set; }

        public tServiceForConfDataSet ConfDataSet { get; set; }

        public tServiceWithMaxAndMaxAttributes DynDataSet { get; set; }

        public tServiceYesNo ReadWrite { get; set; }

        public tServiceConfReportControl ConfReportControl { get; set; }

        public tServiceYesNo GetCBValues { get; set; }

        public tReportSettings ReportSettings { get; set; }

        public tGSESettings GSESettings { get; set; }

        public tGOOSEcapabilities GOOSE { get; set; }

        public tConfLNs ConfLNs { get; set; }

        public tClientServices ClientServices { get; set; }

        [XmlAttribute]
        public string nameLength { get; set; }
    }
}
