namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Типы селекции
    /// </summary>
    public enum EncsParameterSelectType
    {
        /// <summary>
        /// Parameter is 0 and Group is 1.
        /// </summary>
        Parameter,

        Group
    }
}
