// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.SclImporterOptions: what
// SclImporter reads from an SCL file (GOOSE control blocks, report control blocks, controls) and
// which data set contents it keeps (common data classes taken as whole objects, basic types of
// values, quality and time stamps).

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class SclImporterOptions
    {
        /// <summary>
        /// Options that read everything: every kind of control block, controls, every data class
        /// and basic type, and the contents of structured data set members.
        /// </summary>
        public static SclImporterOptions All
        {
            get
            {
                return new SclImporterOptions
                {
                    IncludeSpsCdc = true,
                    IncludeSpcCdc = true,
                    IncludeDpsCdc = true,
                    IncludeDpcCdc = true,
                    IncludeBoolean = true,
                    IncludeDbpos = true,
                    IncludeEnum = true,
                    IncludeInt8 = true,
                    IncludeInt16 = true,
                    IncludeInt32 = true,
                    IncludeFloat32 = true,
                    IncludeQuality = true,
                    IncludeTimestamp = true,
                    LoadGoose = true,
                    LoadReports = true,
                    LoadControls = true,
                    StructContents = true
                };
            }
        }

        /// <summary>
        /// A data set member that names a whole SPS data object is taken as one object
        /// (FcdaGroup.ObjectIndex); the same for the SPC, DPS and DPC flags.
        /// </summary>
        public bool IncludeSpsCdc { get; set; }

        public bool IncludeSpcCdc { get; set; }

        public bool IncludeDpsCdc { get; set; }

        public bool IncludeDpcCdc { get; set; }

        /// <summary>
        /// BOOLEAN values are collected (FcdaGroup.BooleanValues); the other Include flags do the
        /// same for their basic type. INT64 values have no flag and are always collected.
        /// </summary>
        public bool IncludeBoolean { get; set; }

        public bool IncludeDbpos { get; set; }

        public bool IncludeEnum { get; set; }

        public bool IncludeInt8 { get; set; }

        public bool IncludeInt16 { get; set; }

        public bool IncludeInt32 { get; set; }

        public bool IncludeFloat32 { get; set; }

        public bool IncludeQuality { get; set; }

        public bool IncludeTimestamp { get; set; }

        /// <summary>GOOSE control blocks are read (Ied.Goose).</summary>
        public bool LoadGoose { get; set; }

        /// <summary>Report control blocks are read (Ied.Reports).</summary>
        public bool LoadReports { get; set; }

        /// <summary>Controllable data objects are read (Ied.Controls).</summary>
        public bool LoadControls { get; set; }

        /// <summary>
        /// A data object is kept only when it holds at least one value (a BOOLEAN, Dbpos, Enum,
        /// integer or FLOAT32 value); quality and time stamp alone do not count.
        /// </summary>
        public bool MustContainValue { get; set; }

        /// <summary>
        /// The members of structured data set entries (a whole data object, a structured attribute)
        /// are read as values with nested indices; otherwise only entries of a basic type are.
        /// </summary>
        public bool StructContents { get; set; }
    }
}
