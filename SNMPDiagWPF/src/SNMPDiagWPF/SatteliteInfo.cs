namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the satellite table.
    /// </summary>
    public class SatteliteInfo
    {
        public int idSat { get; set; }
        public int SvPRN { get; set; }
        public string SvSignalLevel { get; set; } = string.Empty;

        /// <summary>
        /// The signal level as a number (its first token), 0 when it is none.
        /// </summary>
        public int SvSignalLevelINTEGER
        {
            get
            {
                int level;
                return int.TryParse(SvSignalLevel?.Trim().Split(' ')[0], out level) ? level : 0;
            }
        }

        /// <summary>"GPS" or "GLONASS".</summary>
        public string SvType { get; set; } = string.Empty;

        /// <summary>"Да" when the satellite is used in the solution.</summary>
        public string SvUsed { get; set; } = string.Empty;
    }
}
