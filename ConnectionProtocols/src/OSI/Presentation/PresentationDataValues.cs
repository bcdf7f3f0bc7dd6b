/*
 * Converts one presentation data value to and from a single BER element. GetBytes wraps Data in a
 * context-specific constructed element whose tag number is the numeric value of
 * presentationDataValuesType. Parse reads one element from the front of the received bytes, checks
 * its class and form, and accepts only tag number 0. On success it stores the element's content in
 * Data and removes the whole element from the caller's list. On failure it appends a path segment
 * and a reason to message, returns false and leaves data unchanged.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    public class PresentationDataValues
    {
        /// <summary>
        /// GetBytes uses this as the tag number, but Parse never sets it.
        /// </summary>
        public PresentationDataValuesType presentationDataValuesType { get; set; }
        /// <summary>
        /// GetBytes wraps this in the BER header; Parse replaces it with the received element's
        /// content.
        /// </summary>
        public List<byte> Data { get; set; }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PresentationDataValues()
        {
        }

        /// <summary>
        /// Конструктор структуры.
        /// </summary>
        /// <param name="type">Тип значений данных представления (номер тега).</param>
        /// <param name="data">
        /// Прикладные данные.
        /// </param>
        public PresentationDataValues(PresentationDataValuesType type, List<byte> data)
        {
            presentationDataValuesType = type;
            Data = data;
        }

        /// <summary>
        /// Подготавливает структуру PresentationDataValues для отправки.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetBytes()
        {
            BER presentationDataValuesBER = new BER(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                (int)presentationDataValuesType,
                Data
                );

            return presentationDataValuesBER.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Presentation-data-values",
                message);

            BER presentationDataValuesBER = new BER(data);

            if (presentationDataValuesBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            // This overload compares only class and form, so the tag number needs the separate
            // check below.
            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                presentationDataValuesBER.Identifier.Class,
                presentationDataValuesBER.Identifier.Type
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // A non-zero tag fails before Data is assigned, so Data keeps its earlier value.
                if (presentationDataValuesBER.Identifier.TagNumber != 0) // 0, 1, 2
                {
                    message = string.Format("{0}: тэг не поддерживается",
                        message);

                    return false;
                }
                
                Data = presentationDataValuesBER.Data;
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            // Length is the full encoded size, so this drops header plus content: for example, a
            // 2-byte header and 5 content bytes remove 7.
            data = data.Skip(presentationDataValuesBER.Length).ToList();

            return true;
        }
    }
}
