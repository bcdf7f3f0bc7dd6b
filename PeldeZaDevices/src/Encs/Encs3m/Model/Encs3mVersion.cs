namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public enum Encs3mVersion
    {
        /// <summary>
        /// Encs V2
        /// </summary>
        V0 = 0,

        /// <summary>
        /// Encs 3M, 3UP
        /// </summary>
        V1 = 1,

        /// <summary>
        /// Last aliases V1, so Enum.GetName for 1 may return either V1 or Last.
        /// </summary>
        Last = V1
    }
}
