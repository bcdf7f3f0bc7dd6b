using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Тип протокольного блока управления представления (Провайдер -> Пользователь).
    /// </summary>
    public class PpduCprType : Ppdu
    {
        /// <summary>
        /// Параметры обычного режима
        /// </summary>
        public NormalModeParametersCpr normalModeParameters { get; set; }
        /// <summary>
        /// Пользовательские данные
        /// </summary>
        public UserData userData { get; set; }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор по умолчанию)
        /// </summary>
        public PpduCprType() { }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор с пользовательскими данными)
        /// </summary>
        /// <param name="_userData">Пользовательские данные</param>
        public PpduCprType(
            UserData _userData)
        {
            userData = _userData;
        }

        /// <summary>
        /// Получить список байт представляющий данные
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            // The sequence holds only the normal-mode parameters; userData is not serialized by
            // this method.
            var ppduCprTypeAsn = new BER(
                    Asn1BerClassOfTag.Universal,
                    Asn1BerType.Constructed,
                    (int)Asn1BerUniversalTag.SequenceAndSequenceOf,
                    normalModeParameters.GetBytes());
            return ppduCprTypeAsn.GetBytes();
        }

        /// <summary>
        /// Разбор параметров обычного режима в CPR-тип блока данных
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        private bool ParseNormalModeParameters(
            ref string message,
            ref List<byte> data)
        {
            message += string.Format("->Normal-mode-parameters");
            normalModeParameters = new NormalModeParametersCpr();
            if (!normalModeParameters.Parse(ref message, ref data))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Разбор CPR-типа блока данных в список байт
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        public bool Parse(
            ref string message,
            ref List<byte> data)
        {
            // Appended with a leading space rather than "->", so it reads as a qualifier of the
            // preceding segment.
            message += string.Format(" CPR-type");

            //Расшифровать текущий пакет
            var ppduCpr = new BER(data);
            if (ppduCpr.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string code = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, (int)Asn1BerUniversalTag.SequenceAndSequenceOf,
                        ppduCpr.Identifier.Class, ppduCpr.Identifier.Type, ppduCpr.Identifier.TagNumber);
            if (code == string.Empty)
            {
                //Разбор normal-mode-parameters
                var contentData = ppduCpr.Data;
                // The inner content is parsed from a copy, so the outer list is advanced only
                // after the whole sequence is accepted.
                if (!ParseNormalModeParameters(ref message, ref contentData))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Получить данные для дальнейшего разбора
            data = data.Skip(ppduCpr.Length).ToList();
            return true;
        }
    }
}
