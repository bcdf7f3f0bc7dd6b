namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    /// <summary>
    /// Last aliases the newest version and must be repointed when one is added. With two names for
    /// 1, ToString may yield either.
    /// </summary>
    public enum EncsGTVersion
    {
        V0 = 0,
        V1 = 1,
        
        Last = V1,
    }

    /// <summary>
    /// These are const, so their values are copied into every assembly that uses them at build
    /// time. A change takes effect there only after that assembly is rebuilt. Each value must fit a
    /// byte (0–255).
    /// </summary>
    public static class EncsGTConstants
    {
        /// <summary>
        /// максимальное кол-во ответов
        /// </summary>
        public const byte max_answer = 32;

        /// <summary>
        /// максимальное количество команд
        /// </summary>
        public const byte max_command = 20;

        /// <summary>
        /// максимальное кол-во сообщений
        /// </summary>
        public const byte max_message = 16;

        ///<summary>
        ///maximum кол-во  сокетов
        ///</summary>
        public const byte max_state_of_soket = 32;

        /// <summary>
        /// максимальная длина ответа
        /// </summary>
        public const byte max_len_of_answer = 50;

        /// <summary>
        /// максимальная длина команды
        /// </summary>
        public const byte max_len_of_command = 57;

        /// <summary>
        /// максимальная длина обрабатываемых ответов
        /// </summary>
        public const byte max_number_of_responses = 10;

        /// <summary>
        /// максимальная длина строки местоположения
        /// </summary>
        public const byte maxlength_string_of_location = 128;

        /// <summary>
        /// максимальная длина строки имени ДСП
        /// </summary>
        public const byte maxlength_user_name_string = 128;

        /// <summary>
        /// максимальная длина строки пароля для ДСП
        /// </summary>
        public const byte maxlength_password_string = 128;
    }
}
