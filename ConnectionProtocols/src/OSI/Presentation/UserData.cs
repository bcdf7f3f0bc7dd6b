/*
 * Holds presentation user data in one of two forms: raw simply-encoded bytes, or a list of PdvList
 * entries for fully-encoded data. encodedDataType chooses which of the two fields is used; the
 * constructors set only the matching one. GetBytes wraps the content in an APPLICATION-class BER
 * element whose tag number is the numeric value of encodedDataType, primitive for simply and
 * constructed for fully. Parse reverses this, checking the tag and then either keeping the raw
 * content or reading each PDV-list SEQUENCE in turn. Each Parse step appends its name to message,
 * adds an error text and returns false at the first failure, and on success moves data past the
 * bytes it consumed.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Пользовательские данные.
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// Кодированные данные(single-ASN1-type || octet-aligned || arbitrary)
        /// </summary>
        public EncodedDataType encodedDataType { get; set; }
        /// <summary>
        /// Кодированные данные single-ASN1-type || octet-aligned || arbitrary (тип: IMPLICIT OCTET STRING)
        /// </summary>
        public List<byte> simplyEncodedData { get; set; }
        /// <summary>
        /// Полностью кодированные данные
        /// </summary>
        public List<PdvList> fullyEncodedData { get; set; }

        /// <summary>
        /// Пользовательские данные (конструктор по умолчанию)
        /// </summary>
        public UserData() { }

        /// <summary>
        /// Пользовательские данные (конструктор со списком байт, представляющим данные)
        /// </summary>
        /// <param name="data">Данные (список байт)</param>
        public UserData(
            List<byte> data)
            : this()
        {
            // Only simplyEncodedData is set here; fullyEncodedData keeps its default, so GetBytes
            // and GetEncodedData read only the field that matches this tag.
            encodedDataType = EncodedDataType.simply;
            simplyEncodedData = data;
        }

        /// <summary>
        /// Пользовательские данные (конструктор со списком PDV-list)
        /// </summary>
        /// <param name="data">Данные (список PDV-list)</param>
        public UserData(
            List<PdvList> data)
            : this()
        {
            // Only fullyEncodedData is set; simplyEncodedData keeps its default.
            encodedDataType = EncodedDataType.fully;
            fullyEncodedData = data;
        }

        /// <summary>
        /// Получить кодированные данные
        /// </summary>
        /// <returns>Кодированные данные</returns>
        public List<byte> GetEncodedData()
        {
            var data = new List<byte>();
            // Returns the inner payload without the BER wrapper. For fully-encoded data, only the
            // first PdvList is read and any later entries are ignored; an empty list makes the [0]
            // index throw. Any other tag value returns an empty list.
            switch (encodedDataType)
            {
                case EncodedDataType.simply:
                    data.AddRange(simplyEncodedData);
                    break;
                case EncodedDataType.fully:
                    data.AddRange(fullyEncodedData[0].presentationDataValues.Data);
                    break;
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// Кодированные полностью данные в список байт
        /// </summary>
        /// <returns>Список байт</returns>
        private List<byte> GetFullyEncodedDataBytes()
        {
            var data = new List<byte>();
            // Wraps each PdvList in its own universal SEQUENCE and joins them in order. The
            // APPLICATION element built in GetBytes then frames the whole sequence of entries.
            foreach (var presentationDataValueList in fullyEncodedData)
            {
                var pdvList = new BER(
                        Asn1BerClassOfTag.Universal,
                        Asn1BerType.Constructed,
                        (int)Asn1BerUniversalTag.SequenceAndSequenceOf,
                        presentationDataValueList.GetBytes());
                data.AddRange(pdvList.GetBytes());
            }
            return data;
        }

        /// <summary>
        /// Преобразование в список байт
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            List<byte> data = new List<byte>();
            //Преобразование данных
            switch (encodedDataType)
            {
                case EncodedDataType.simply:
                    data.AddRange(simplyEncodedData);
                    break;
                case EncodedDataType.fully:
                    data.AddRange(GetFullyEncodedDataBytes());
                    break;
                default:
                    break;
            }
            // The tag number is the enum value itself. Parse maps the number back with a cast, so
            // the numeric values of the enum and the wire tags must stay the same.
            var userDataAsn1 = new BER(
                        Asn1BerClassOfTag.Application,
                        encodedDataType == EncodedDataType.simply ? Asn1BerType.Primitive : Asn1BerType.Constructed,
                        (int)encodedDataType,
                        data);
            return userDataAsn1.GetBytes();
        }

        /// <summary>
        /// Разбор полностью кодированных данных
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        private bool ParseFullyEncodedData(
            ref string message,
            ref List<byte> data)
        {
            message += string.Format("->PDV-list");

            // Reads one PDV-list element per pass until the content is used up. Empty content
            // therefore yields true and leaves the list empty.
            while (data.Count > 0)
            {
                //Разобрать каждый из PDV-list в fully-encoded-data
                var berPdvList = new BER(data);
                if (berPdvList.InvalidStructure)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }

                string code = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, (int)Asn1BerUniversalTag.SequenceAndSequenceOf,
                    berPdvList.Identifier.Class, berPdvList.Identifier.Type, berPdvList.Identifier.TagNumber);
                if (code == string.Empty)
                {
                    var pdvList = new PdvList();
                    var contentPdvList = berPdvList.Data;
                    // pdvList.Parse works on the content of this element only. The outer data then
                    // skips the whole element by berPdvList.Length, so bytes the entry leaves
                    // unread are not read as the next entry.
                    if (!pdvList.Parse(ref message, ref contentPdvList))
                    {
                        return false;
                    }
                    // Adds to the list that Parse creates just before it calls this method.
                    fullyEncodedData.Add(pdvList);
                }
                else
                {
                    message = string.Format("{0}: {1}", message, code);
                    return false;
                }

                //Получить данные для дальнейшего разбора
                data = data.Skip(berPdvList.Length).ToList();
            }
            return true;
        }

        /// <summary>
        /// Разбор пакета
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        public bool Parse(
            ref string message,
            ref List<byte> data)
        {
            message += string.Format("->User Data");

            //Длина пакета слишком мала
            if (data.Count < 2)
            {
                // Fewer than two bytes cannot hold even one identifier octet and one length octet.
                message = string.Format("{0}: Пакет слишком мал", message);
                return false;
            }

            //Расшифровать текущий пакет
            var berUserData = new BER(data);
            if (berUserData.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The expected primitive or constructed form depends on the tag that was received. A
            // tag equal to simply must be primitive; any other tag must be constructed. This
            // overload compares only class and type, so the tag range is checked separately below.
            // For example, a constructed APPLICATION element with tag 5 passes this check and is
            // rejected by the range test.
            var expectedType = berUserData.Identifier.TagNumber == (int)EncodedDataType.simply
                ? Asn1BerType.Primitive
                : Asn1BerType.Constructed;
            string code = BER.CompareIdentifier(Asn1BerClassOfTag.Application, expectedType, 
                berUserData.Identifier.Class, berUserData.Identifier.Type);
            if (code == string.Empty)
            {
                //Идентификатор должен быть 0 || 1
                if (berUserData.Identifier.TagNumber > (int)EncodedDataType.fully)
                {
                    message = string.Format("{0}: ASN.1 (Тэг превышает допустимые значения)", message);
                    return false;
                }
                // The range test above has already kept this cast to the values fully or below.
                encodedDataType = (EncodedDataType)berUserData.Identifier.TagNumber;
                switch (encodedDataType)
                {
                    case EncodedDataType.simply:
                        simplyEncodedData = berUserData.Data;
                        break;
                    case EncodedDataType.fully:
                        // A new list on every parse keeps entries from an earlier Parse call on
                        // this instance from being kept.
                        fullyEncodedData = new List<PdvList>();
                        var contentUserData = berUserData.Data;
                        if(!ParseFullyEncodedData(ref message, ref contentUserData))
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Получить данные для дальнейшего разбора
            data = data.Skip(berUserData.Length).ToList();
            return true;
        }
    }
}
