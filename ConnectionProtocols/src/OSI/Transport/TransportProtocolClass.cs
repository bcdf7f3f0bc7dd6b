namespace Connection.Protocols.OSI.Transport {
    /// <summary>
    /// Класс транспортного протокола
    /// </summary>
	public enum TransportProtocolClass  {

        /// <summary>
        /// Simple class - простой класс
        /// </summary>
        Class0 = 0x00, 

        /// <summary>
        /// Basic error recovery class - класс с разрешением базовых ошибок
        /// </summary>
        Class1 = 0x01, 

        /// <summary>
        /// Multiplexing class - класс с мультиплексированием
        /// </summary>
        Class2 = 0x02,

        /// <summary>
        /// Error detection and recovery class - класс с раppешвнием и детектированием ошибок
        /// </summary>
        Class3 = 0x03, 

        /// <summary>
        /// Error detection and recovery class - класс с расширенным разрешением и детектированием ошибок 
        /// </summary>
        Class4 = 0x04 
    };
}
