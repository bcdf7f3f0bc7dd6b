namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The network mode (NetWorkLans.LanMode, a place in ListLanModes): "2 LAN", where the first
    /// two ports work as one (LAN-A2/B2), or "3 LAN", where each port stands on its own.
    /// </summary>
    public enum LanMode : byte
    {
        Typical = 0,
        Division = 1
    }
}
