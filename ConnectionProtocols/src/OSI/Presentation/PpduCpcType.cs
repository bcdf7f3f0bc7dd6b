using System.Collections.Generic;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Тип протокольного блока управления представления (Поставщик -> Пользователь).
    /// </summary>
    public class PpduCpcType : Ppdu
    {
        /// <summary>
        /// Пользовательские данные
        /// </summary>
        public UserData userData{ get; set; }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор по умолчанию)
        /// </summary>
        public PpduCpcType() { }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор с пользовательскими данными)
        /// </summary>
        /// <param name="_userData">Пользовательские данные</param>
        public PpduCpcType(
            UserData _userData)
        {
            userData = _userData;
        }

        /// <summary>
        /// Разбор CPC-типа блока данных в список байт
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        public bool Parse(
            ref string message,
            List<byte> data)
        {
            // The CPC body is the user-data element itself with no outer wrapper; data is passed
            // by value, so the caller's list is not advanced.
            message += string.Format(" CPC-type");
            userData = new UserData();
            return userData.Parse(ref message, ref data);
        }

        /// <summary>
        /// Получить список байт, представляющий данные
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            // Serialization is the user-data encoding alone, matching what Parse expects.
            return userData.GetBytes();
        }
    }
}
