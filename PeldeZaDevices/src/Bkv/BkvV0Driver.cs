namespace PeldeZa.Devices.Bkv
{
    using System;
    using PeldeZa.Devices.Bkv.Model;

    /// <summary>
    /// Драйвер устройства БКВ версии 0.0
    /// </summary>
    public class BkvV0Driver : BkvDriver
    {
        #region Свойства, определяющие конкретную версию драйвера

        /// <summary>
        /// Версия драйвера (определяет версию прошивки устройства)
        /// </summary>
        public override Bkv.BkvVersion Version
        {
            // This value selects which driver matches a device's firmware version.
            get { return BkvVersion.V00; }
        }

        /// <summary>
        /// Длина конфигурации
        /// </summary>
        public override int ConfigurationLength
        {
            // Version 0 configuration is 780 bytes; the serializer output for this version is
            // expected to have this length.
            get { return 780; }
        }
        #endregion

        #region Создание классов определенной версии для работы с устройством

        /// <summary>
        /// Создаеть инициализатор для создания фида настроек
        /// </summary>
        /// <returns>BkvInitializer</returns>
        public override BkvInitializer CreateSettingsInitializer()
        {
            // Each factory returns the version-0 class so the initializer, serializer, parser and
            // defaults stay consistent with one byte layout.
            return new BkvV0Initializer();
        }

        /// <summary>
        /// Создание сериализатора модели внешних параметров в карту байт
        /// </summary>
        /// <returns>BinarySerializer</returns>
        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV0Serializer();
        }

        /// <summary>
        /// Создание парсера модели данных и модели представления
        /// </summary>
        /// <returns>Парсер</returns>
        public override BkvParser CreateSettingsParser()
        {
            return new BkvV0Parser();
        }

        /// <summary>
        /// Создание объекта настроек по умолчанию
        /// </summary>
        /// <returns>Объект, определяющий настройки устройства по умолчанию</returns>
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvDefaultSetting();
        }
        #endregion

        /// <summary>
        /// Создание отчета по настройкам устройства
        /// </summary>
        /// <returns>Отчет</returns>
        public override Report.BkvReport CreateSettingsReport()
        {
            // Version 0 uses the base report with no PTP section.
            return new Report.BkvReport();
        }
    }
}
