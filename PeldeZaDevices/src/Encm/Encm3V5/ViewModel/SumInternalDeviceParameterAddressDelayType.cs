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
        releaseInput,

        // The logic viewer's names: the position of the timer in its timer list.
        OnDelay = fixedImpulse,
        HoldOn = minimalImpulse,
        OffDelay = prolongImpulse,
        Flash = delayBy,
        HoldOff = releaseInput
    }
}
