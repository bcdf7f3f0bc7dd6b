// Stand-in for the maker's trigger options of an imported report (the type of
// Es.Devices.Common.Protocols.Iec61850.Import.Report.TrgOps), read from TrgOps of a ReportControl.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class ReportTriggerOptions
    {
        public bool DataChange { get; set; }

        public bool QualityChange { get; set; }

        public bool DataUpdate { get; set; }

        public bool Integrity { get; set; }

        public bool GeneralInterrogation { get; set; }
    }
}
