namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Value type of a signal read by the IEC 61850 client (Iec61850ParameterAddress.ValueType).
    /// </summary>
    public enum ParameterType : byte
    {
        NONE,
        BOOL,
        DBPOS,
        INTEGER,
        FLOAT
    }
}
