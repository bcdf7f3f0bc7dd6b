namespace SNMPDiagWPF
{
    /// <summary>
    /// Keeps the last good value of a field when a request fails.
    /// </summary>
    public static class Validater
    {
        /// <summary>
        /// The reply, or the previous value when there is no reply (null).
        /// </summary>
        public static object ValidateObject(object reply, object previous)
        {
            return reply ?? previous;
        }
    }
}
