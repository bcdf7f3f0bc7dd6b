namespace Connection.Connection
{
    /// <summary>
    /// Kind of link a settings object describes.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Не задано
        /// </summary>
        None,
        /// <summary>
        /// Последовательное соединение через USB
        /// </summary>
        Usb,
        /// <summary>
        /// Последовательное соединение RS-232
        /// </summary>
        Serial,
        /// <summary>
        /// TCP/IP-клиент
        /// </summary>
        TcpIPClient,
        /// <summary>
        /// TCP/IP-сервер
        /// </summary>
        TcpIPServer
    }
}
