namespace PeldeZa.Devices.Bkv
{
    using PeldeZa.Devices.Bkv.Model;

    /// <summary>
    /// Драйвер устройства БКВ версии 0.1
    /// </summary>
    public class BkvV1Driver : BkvDriver
    {
        #region Свойства, определяющие конкретную версию драйвера

        /// <summary>
        /// Версия драйвера (определяет версию прошивки устройства)
        /// </summary>
        public override BkvVersion Version
        {
            // This value selects which driver matches a device's firmware version.
            get { return BkvVersion.V01; }
        }

        /// <summary>
        /// Длина конфигурации
        /// </summary>
        public override int ConfigurationLength
        {
            // Version 1 configuration is 684 bytes, shorter than version 0, so the two layouts are
            // not interchangeable.
            get { return 684; }
        }
        #endregion

        #region Создание классов определенной версии для работы с устройством

        /// <summary>
        /// Создаеть инициализатор для создания фида настроек
        /// </summary>
        /// <returns>BkvInitializer</returns>
        public override BkvInitializer CreateSettingsInitializer()
        {
            return new BkvV1Initializer();
        }

        /// <summary>
        /// Создание сериализатора модели внешних параметров в карту байт
        /// </summary>
        /// <returns>BinarySerializer</returns>
        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV1Serializer();
        }

        /// <summary>
        /// Создание парсера модели данных и модели представления
        /// </summary>
        /// <returns>Парсер</returns>
        public override BkvParser CreateSettingsParser()
        {
            return new BkvV1Parser();
        }

        /// <summary>
        /// Создание объекта настроек по умолчанию
        /// </summary>
        /// <returns>Объект, определяющий настройки устройства по умолчанию</returns>
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            // Unlike version 0, the defaults come from the version-1 subclass.
            return new BkvV1DefaultSetting();
        }
        #endregion

        /// <summary>
        /// Создание отчета по настройкам устройства
        /// </summary>
        /// <returns>Отчет</returns>
        public override Report.BkvReport CreateSettingsReport()
        {
            // Version 1 also uses the base report with no PTP section.
            return new Report.BkvReport();
        }
    }
}
