namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    /// <summary>
    /// Numbering starts at 2, so no member holds 0, which is what default(EnkmV2Version) gives.
    /// Last aliases V03 and must move with each new version.
    /// </summary>
    public enum EnkmV2Version
    {
        V02 = 2,
        V03 = 3,

        Last = V03,
    }

    /// <summary>
    /// These const values are copied into using assemblies at build time, so a change needs those
    /// rebuilt. Byte fields cap at 255, so max_parameters is ushort because 1920 would not fit.
    /// </summary>
    public static class EnkmV2Constants
    {
        /// <summary>
        /// максимальное кол-во сокетов
        /// </summary>
        public const byte max_sockets = 9;

        /// <summary>
        /// максимальное кол-во ответов
        /// </summary>
        public const byte max_answer = 32;

        /// <summary>
        /// максимальная длина ответа
        /// </summary>
        public const byte max_len_of_answer = 50;

        /// <summary>
        /// максимальное количество команд
        /// </summary>
        public const byte max_command = 20;

        /// <summary>
        /// максимальная длина команды
        /// </summary>
        public const byte max_len_of_command = 57;

        /// <summary>
        /// максимальное кол-во сообщений
        /// </summary>
        public const byte max_message = 16;

        /// <summary>
        /// кол-во состояний сокетов
        /// </summary>
        public const byte max_state_of_soket = 32;

        /// <summary>
        /// длина обрабатываемых ответов
        /// </summary>
        public const byte max_number_of_responses = 10;

        /// <summary>
        /// максимальное кол-во параметров для настройки устройства
        /// </summary>
        public const byte max_support_device = 32;

        /// <summary>
        /// максимальное кол-во параметров настройки, полученных из ИЭД
        /// </summary>
        public const byte max_support_device_on_ied = 32;

        /// <summary>
        /// максимальное кол-во параметров устройства
        /// </summary>
        public const byte max_device_parameters = 60;

        /// <summary>
        /// максимальное кол-во параметров устройства 2-х портового конвертора
        /// </summary>
        public const ushort max_parameters = 1920;

        /// <summary>
        /// Размер массива под групп ТС и ТИ.
        /// </summary>
        public const byte max_enable_group = 62;
        
        /// <summary>
        /// количество сетевых адаптеров eNKMv2
        /// </summary>
        public const byte port_number = 2;

        /// <summary>
        /// количество каналов 101-го стандарта в устройстве ЭНКМ v.2
        /// </summary>
        public const byte chanel_101_number = 4;

        /// <summary>
        /// длина в байтах пароля для ДСП
        /// </summary>
        public const byte password = 8;

        /// <summary>
        /// длина массива принадлежности ТС и ТИ к опрашиваемым группам
        /// </summary>
        public const byte member = 15;

        /// <summary>
        /// количество типов информации ТИ
        /// </summary>
        public const byte TI = 5;

        /// <summary>
        /// длина массива состава стандартной группы 100.
        /// </summary>
        public const byte standart_group_composition_group_100 = 16;

        /// <summary>
        /// длина массива состава стандартной группы 101.
        /// </summary>
        public const byte standart_group_composition_group_101 = 5;

        /// <summary>
        /// длина строки местоположения
        /// </summary>
        public const byte string_of_location_length = 128;

        /// <summary>
        /// длина строки имени ДСП
        /// </summary>
        public const byte user_name_string_length = 128;

        /// <summary>
        /// длина строки пароля ДСП
        /// </summary>
        public const byte password_string_length = 128;

        /// <summary>
        /// размер структуры ответа
        /// </summary>
        public const byte answer_struct_length = 51;

        /// <summary>
        /// размер структуры состояния сокетов
        /// </summary>
        public const byte select_state_sokets_length = 6;

        /// <summary>
        /// размер структуры команды
        /// </summary>
        public const byte command_struct_length = 122;
        
        /// <summary>
        /// размер структуры сообщения
        /// </summary>
        public const byte message_struct_length = 54;

        /// <summary>
        /// размер структуры заголовка устройства
        /// </summary>
        public const byte theading_device_struct_length = 132;

        /// <summary>
        /// размер структуры дескрипторов описаний групп
        /// </summary>
        public const byte group_descriptors_name_length = 32;

        /// <summary>
        /// размер структуры дескрипторов описаний групп
        /// </summary>
        public const byte group_descriptors_struct_length = 38;
       
        /// <summary>
        /// размер структуры дескрипторов состава групп
        /// </summary>
        public const byte group_struct_length = 14;

        /// <summary>
        /// размер массива состава стандартной группы 100.
        /// </summary>
        public const byte standart_group_composition_member = 15;
    }
}
