namespace PeldeZa.Devices.Enkm.Encm3V5.Production
{
    public enum Encm3v5HardwareCurrentState
    {
        /// <summary>
        /// Yes is 0, so a default value reads as Yes. The same holds for the other Yes/No enums in
        /// this file.
        /// </summary>
        Yes,
        No
    }

    public enum Encm3v5HardwareCurrentType
    {
        One,
        Two
    }
    
    public enum Encm3v5HardwareDiState
    {
        /// <summary>
        /// The first member is the default here too: Four for inputs, V24 for power, Three for
        /// relays.
        /// </summary>
        Four,
        No
    }

    public enum Encm3v5HardwareDoState
    {
        Yes,
        No
    }

    public enum Encm3v5HardwareGpsState
    {
        Yes,
        No
    }

    public enum Encm3v5HardwareGsmState
    {
        Yes,
        No
    }

    public enum Encm3v5HardwarePowerType
    {
        V24,
        V12,
        V220
    }

    public enum Encm3v5HardwareRelayType
    {
        Three, 
        Two
    }
}
