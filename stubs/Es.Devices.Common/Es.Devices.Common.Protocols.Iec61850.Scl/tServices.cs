// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tServices: the Services of an
// IED (tServices) of the IEC 61850-6 SCL schema, edition 1 (2003), written and read with
// XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members that
// the families' DeviceScl2003 CID exporters and the CID importer Enip2MCidImporter use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tServices
    {
        public tServiceYesNo DynAssociation { get; set; }

        public tServiceYesNo GetDirectory { get; set; }

        public tServiceYesNo GetDataObjectDefinition { get; set; }

        public tServiceYesNo DataObjectDirectory { get; set; }

        public tServiceYesNo GetDataSetValue { get; set; }

        public tServiceYesNo DataSetDirectory { get; set; }

        public tServiceWithMaxAndMaxAttributes ConfDataSet { get; set; }

        public tServiceWithMaxAndMaxAttributes DynDataSet { get; set; }

        public tServiceYesNo ReadWrite { get; set; }

        public tServiceWithMax ConfReportControl { get; set; }

        public tServiceYesNo GetCBValues { get; set; }

        public tReportSettings ReportSettings { get; set; }

        public tGSESettings GSESettings { get; set; }

        public tServiceWithMax GOOSE { get; set; }

        public tConfLNs ConfLNs { get; set; }
    }
}
