namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// edition_last aliases edition2_0 (1), so Enum.GetName for 1 may return either name.
    /// </summary>
    public enum EditionEnum { edition1, edition2_0, edition_last = edition2_0 }

}
