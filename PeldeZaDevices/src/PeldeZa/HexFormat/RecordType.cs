namespace PeldeZa.HexFormat
{
    /// <summary>
    /// Values equal the Intel HEX record type byte, 0x00 to 0x05, so a parsed type field casts
    /// directly.
    /// </summary>
    public enum RecordType : byte
    {
        Data = 0x00,             ///> Data Record
        EndOfFile,               ///> End Of File Record
        ExtendedSegmentAddress,  ///> Extended Segment Address Record
        StartSegmentAddress,     ///> Start Segment Address Record
        ExtendedLinearAddress,   ///> Extended Linear Address Record
        StartLinearAddress       ///> Start Linear Address Record
    }
}
