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

    /// <summary>
    /// Two-bit power field of the hardware word: 0 = 110 V, 1 = 24 V, 2 = 12 V, 3 = 220 V.
    /// </summary>
    public enum Encm3v5HardwarePowerType
    {
        V110,
        V24,
        V12,
        V220
    }

    public enum Encm3v5HardwareRelayType
    {
        Three, 
        Two
    }

    /// <summary>
    /// Interfaces of the board: 0 - A2B1E1 (RS-232, two RS-485, Ethernet), 1 - A3E1.
    /// </summary>
    public enum Encm3v5HardwareInterfaceType
    {
        A2B1E1,
        A3E1
    }
}
