namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Type byte of a structure in the settings heap (after the 0x6405 marker and the count
    /// byte); the values are those the sibling ENCS images use for the same structures.
    /// </summary>
    public enum EncsHeapStructHeaderType : byte
    {
        TASDU_Spabus = 0x13,
        TSpodes = 0x18
    }
}
