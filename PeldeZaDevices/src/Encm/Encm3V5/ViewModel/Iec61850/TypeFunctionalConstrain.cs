namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Implicit positions from None at 0: ST is 1, MX is 2, CO is 3, XX is 21. Names are the
    /// two-letter constraint codes, so ToString yields the code text, and inserting one renumbers
    /// the rest.
    /// </summary>
    public enum TypeFunctionalConstrain
    {
        None,
        ST, // Status - Показания
        MX, // Measured and metered values
        CO, // Control
        SP, // Setpoint
        SV, // Substitution
        CF, // Configuration
        DC, // CDC Description
        SG, // Setting GROUP 0 to n 
        SE,
        SR,
        OR, // Operate Received
        BL, // Blocking
        EX, // Extended Definition
        BR, // Buffered Report Control Block
        RP, // Unbuffered Report Control Block
        LG, // Logging Control Block
        GO, // Generic Object Oriented Substation Event Control Block
        GS, // Generic Substation State Control Block
        MS, // Multicast Sampled Values Control Block
        US, // Unicast Sampled Values Control Block
        XX, // Unknown
    }
}
