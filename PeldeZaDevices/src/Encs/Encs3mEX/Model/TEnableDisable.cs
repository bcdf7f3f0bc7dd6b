using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Serializable set of per-channel switches. Every flag is stored as a ulong; members without
    /// an initializer also default to zero, so a fresh instance has every switch off.
    /// </summary>
    [DataContract]
    public class TEnableDisable
    {
        /// <summary>Первичние параметры</summary>
        [DataMember]
        public ulong enable_TU { get; set; } = 0;
        /// <summary>Удаленное програмирование устройсвта</summary>
        [DataMember]
        public ulong enable_programming { get; set; } = 0;
        /// <summary>Внутренняя синхронизация по канальному уровню</summary>
        [DataMember]
        public ulong enable_synh_time { get; set; } = 0;
        /// <summary>НЕ ИСПОЛЬЗУЕТСЯ Передача времени через суперAPDU приоритет отменяет локальное TI передачу</summary>
        [DataMember]
        public ulong enable_sverhadaptive { get; set; } = 0;
        /// <summary>Не используетсяПри отключено используется стандартный порт для спецификации, включено вручную уставновить</summary>
        [DataMember]
        public ulong overwrite_default_port { get; set; } = 0;
        /// <summary>Активный сокет  - единственный активный сокет в даныЙ момент, остальные неактивны</summary>
        [DataMember]
        public ulong active_socket { get; set; }
        /// <summary>Дополнительный признак (secondaty key)  три значения: 01 необходимо, 00 не нужно, 11 - зарезервированно</summary>
        [DataMember(Name = "NT")]
        public ulong NetworkTimeSync { get; set; }
        /// <summary>Текущий признак важности time stamp 01 - good, 10-not synhronize, 11 - invalid</summary>
        [DataMember(Name = "IV")]
        public ulong InvertValue { get; set; }
        /// <summary>Keep Alive таймер канала</summary>
        [DataMember]
        public ulong enable_keep_alive { get; set; } = 0;
        /// <summary>Отключение выходных каналов на слейве</summary>
        [DataMember]
        public ulong disable_chanel_on_slave { get; set; } = 0;
        /// <summary>Выбор внешнего IEC1850 интерфейса eth1 или eth2 - 1 - eth2, 0 – eth1</summary>
        /// <remarks>Только для 3mEX.96…110, 3mEX.4.96...110</remarks> 
        [DataMember]
        public ulong select_interface { get; set; } = 0;
        /// <summary>Порт работает по 103 или 104 протоколу при 103 протоколе таймаут и позиция 11 бит в TI не работает </summary>
        [DataMember]
        public ulong select_protocol { get; set; } = 0;
        /// <summary>0 - не отключать канал по времени 1 - отключать канал по времени</summary>
        [DataMember]
        public ulong disable_chanel { get; set; } = 0;
        /// <summary>Разрешенный выход пакетов на сетевой порт слейв/мастер -  базовоая адресация выходного пакета для разных портов</summary>
        [DataMember]
        public ulong Select_port { get; set; } = 0;
        /// <summary>Бит отключения фоновго опроса данных TI для 60 л.ЭЧБР канала</summary>
        [DataMember]
        public ulong Disable_background_TI { get; set; } = 0;
        /// <summary>разрешено ли фоновый обмен TC для 60 л.ЭЧБР канала</summary>
        [DataMember]
        public ulong Disable_background_TC { get; set; } = 0;
        /// <summary>
        /// Stored under its own property name, since no Name is given in the DataMember attribute.
        /// </summary>
        [DataMember]
        public ulong Enable_compress_tx_algoritm { get; set; } = 0;
        /// <summary>разрешить не сжимать для 60 л.ЭЧБР канала</summary>
        [DataMember]
        public ulong enable_adaptive_tc_oprosa { get; set; } = 0;
        /// <summary>Запрет фонового опроса данных о качестве сообщений</summary>
        [DataMember]
        public ulong Disable_background_quality { get; set; }
        /// <summary>Битовая маска накладываемая ДАСУ по канальному адресу если 60 л.канал.Маска значимости первого адреса сетевой карты</summary>
        [DataMember]
        public ulong far_chanel_mask_AND { get; set; } = 0;
        /// <summary>Битовая маска накладываемая ДАСУ по канальному адресу если 60 л.канал.Маска заполнения первого адреса сетевой карты</summary>
        [DataMember]
        public ulong far_chanel_mask_OR { get; set; }
        /// <summary>Передачу по 60 л.ЭЧБ каналу осуществлять длинными пакетами</summary>
        [DataMember]
        public ulong modbus_long_send { get; set; }
        /// <summary>Прямое TU</summary>
        [DataMember]
        public ulong enable_direct_TU { get; set; } = 0;
        /// <summary>60 л.канал. Передавать время только с текущими данными - для 101</summary>
        [DataMember]
        public ulong cut_time_from_TC_ti { get; set; } = 0;
        /// <summary>60 л.канал. Передавать ИД асду без ТИ в переменной части - для 101</summary>
        [DataMember]
        public ulong cut_time_from_TII_ti { get; set; } = 0;
        /// <summary>выбор таблицы адресации 0 - первая 1 -  вторая</summary>
        [DataMember]
        public ulong select_adr_out_table { get; set; } = 0;
        /// <summary>60 л.канал.Объединить  в накапливающийся пакет ТИтекущие данные + архивные ТИтекущие</summary>
        [DataMember]
        public ulong archive_TI_chanel { get; set; } = 0;
        /// <summary>Отключить спец пакет для ЭПИС</summary>
        [DataMember]
        public ulong disableFastIP { get; set; } = 0;
    }
}
