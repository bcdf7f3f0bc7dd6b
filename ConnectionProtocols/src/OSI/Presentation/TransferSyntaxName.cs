using Connection.Properties;
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Имя синтаксиса передачи: идентификатор объекта, указывающий правила, используемые при кодировании и декодировании данных в процессе передачи.
    /// </summary>
    public class TransferSyntaxName
    {
        /// <summary>
        /// Имя синтаксиса передачи {1 3 3}
        /// </summary>
        public List<byte> transferSyntaxName { get; set; }

        /// <summary>
        /// Имя синтаксиса передачи (конструктор по умолчанию)
        /// </summary>
        public TransferSyntaxName() { }

        /// <summary>
        /// Имя синтаксиса передачи (конструктор со списком байт, представляющим данные)
        /// </summary>
        /// <param name="data">Данные (список байт)</param>
        public TransferSyntaxName(
            List<byte> data)
        {
            transferSyntaxName = data;
        }

        /// <summary>
        /// Преобразование в список байт
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            // The stored list is wrapped as a universal primitive OBJECT IDENTIFIER, so it must
            // already hold encoded OID content octets, not the dotted arcs.
            var transferSyntaxNameOid = new BER(
                    Asn1BerClassOfTag.Universal,
                    Asn1BerType.Primitive,
                    (int)Asn1BerUniversalTag.ObjectIdentifier,
                    transferSyntaxName);
            return transferSyntaxNameOid.GetBytes();
        }

        /// <summary>
        /// Разбор XER
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные XER (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        public bool Parse(
            ref string message,
            ref List<byte> data)
        {
            // The trail grows by one "->" segment per nesting level, so a failure message reads as
            // a path from the outer unit to the failing field.
            message += string.Format("->Transfer-syntax-name");

            //Расшифровать текущий пакет
            var berOid = new BER(data);
            if (berOid.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // An empty string from CompareIdentifier means class, type and tag all matched; any
            // other value is the mismatch text appended to the trail.
            string code = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.ObjectIdentifier,
                berOid.Identifier.Class, berOid.Identifier.Type, berOid.Identifier.TagNumber);
            if (code == string.Empty)
            {
                //Тип синтаксиса передачи
                transferSyntaxName = berOid.Data;
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Получить данные для дальнейшего разбора
            data = data.Skip(berOid.Length).ToList();
            // On success the caller's list has been advanced past this element by its full encoded
            // length, so the next sibling can be parsed from the front.
            return true;
        }
    }
}
