using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Представления данных приложения.
    /// </summary>
    public class PdvList
    {
        /* 
         Название синтаксиса передачи данных.
         */
        public TransferSyntaxName transferSyntaxName { get; set; }

        /* 
         Tag = 2 presentation-context-identifier
         Идентификатор контекста представления.
         */
        public int presentationContextIdentifier { get; set; }

        /* 
         Значения данных представления.
         */
        public PresentationDataValues presentationDataValues { get; set; }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PdvList()
        {
        }

        /// <summary>
        /// transferSyntaxName is not set here and is not part of GetBytes or Parse.
        /// </summary>
        public PdvList(
            int _presentationContextIdentifier,
            PresentationDataValues _presentationDataValues)
        {
            presentationContextIdentifier = _presentationContextIdentifier;
            presentationDataValues = _presentationDataValues;
        }

        /// <summary>
        /// Подготавливает данные об идентификаторе контекста представления 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetPresentationContextIdentifierBytes()
        {
            // The identifier is sent as one byte, so values above 255 keep only the low byte, e.g.
            // 300 is sent as 44.
            BER presentaionContextIdentifierBER = new BER(
                 Asn1BerClassOfTag.Universal,
                 Asn1BerType.Primitive,
                 2,
                 new List<byte> { (byte)presentationContextIdentifier }
                 );

            return presentaionContextIdentifierBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает структуру PdvList для отправки.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetBytes()
        {
            List<byte> data = new List<byte>();

            // The identifier must come before the data values, because Parse reads them in that
            // order.
            data.AddRange(GetPresentationContextIdentifierBytes());
            data.AddRange(presentationDataValues.GetBytes());

            return data;
        }

        /// <summary>
        /// Разбор и присвоение идентификатора контекста представления структуры PdvList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры PdvList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура PdvList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParsePresentationContextIdentifier(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Presentation-context-identifier",
                message);

            BER presentationContextIdentifierBER = new BER(data);

            if (presentationContextIdentifierBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                2, // 2
                presentationContextIdentifierBER.Identifier.Class,
                presentationContextIdentifierBER.Identifier.Type,
                presentationContextIdentifierBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                presentationContextIdentifier = presentationContextIdentifierBER.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(presentationContextIdentifierBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение значений данных представления структуры PdvList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры PdvList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура PdvList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParsePresentationDataValues(ref string message, ref List<byte> data)
        {
            // The data values are parsed from what remains after the identifier, and data ends up
            // past both elements.
            presentationDataValues = new PresentationDataValues();

            if (!presentationDataValues.Parse(ref message, ref data))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры PdvList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры PdvList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура PdvList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            if (!ParsePresentationContextIdentifier(ref message, ref data))
            {
                return false;
            }

            if (!ParsePresentationDataValues(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
