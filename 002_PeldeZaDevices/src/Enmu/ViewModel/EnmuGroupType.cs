namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The group types by their EnumIndex in EnmuFeatures' group type list. DI is the measured
    /// value group (M_ME), the one whose TI type (short, long, float) is chosen.
    /// </summary>
    public enum EnmuGroupType : byte
    {
        SinglePoint = 0,
        DoublePoint = 1,
        StepPosition = 2,
        DI = 3,
        IntegratedTotals = 4,
        Bitstring32 = 5
    }
}
