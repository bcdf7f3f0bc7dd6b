namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// edition_last aliases edition2_0 (1), so Enum.GetName for 1 may return either name;
    /// edition1_0 is the name the edition list uses for edition1.
    /// </summary>
    public enum EditionEnum { edition1, edition2_0, edition_last = edition2_0, edition1_0 = edition1 }

}
