// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.Report: a report control
// block (ReportControl) read from an SCL file, with the data objects of its data set.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class Report
    {
        public string IedName { get; set; }

        /// <summary>The inst of the logical device that holds the control block.</summary>
        public string LogicDeviceName { get; set; }

        /// <summary>
        /// The control block within the logical device, as "LLN0$RP$name" (buffered: "LLN0$BR$name");
        /// an indexed block's instances add a two-digit number.
        /// </summary>
        public string NamePath { get; set; }

        /// <summary>The instances of the block are numbered (indexed attribute).</summary>
        public bool IsIndexed { get; set; }

        /// <summary>The number of instances (max of RptEnabled).</summary>
        public int EnabledMax { get; set; }

        /// <summary>The report identifier (rptID).</summary>
        public string Identifier { get; set; }

        /// <summary>The data set within the logical device, as "LLN0$DataSetName".</summary>
        public string DatasetPath { get; set; }

        public uint ConfRev { get; set; }

        public uint IntgPd { get; set; }

        public uint BufTm { get; set; }

        public ReportOptionalFields OptFlds { get; set; }

        public ReportTriggerOptions TrgOps { get; set; }

        public FcdaGroup[] FcdaGroups { get; set; }
    }
}
