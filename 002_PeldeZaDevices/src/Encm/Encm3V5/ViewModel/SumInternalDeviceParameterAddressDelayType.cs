namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Implicit values fixedImpulse=0 to releaseInput=4; add members only at the end to keep
    /// numbers.
    /// </summary>
    public enum SumInternalDeviceParameterAddressDelayType
    {
        fixedImpulse,   
        minimalImpulse, 
        prolongImpulse, 
        delayBy,
        releaseInput
    }
}
