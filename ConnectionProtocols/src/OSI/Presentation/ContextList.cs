using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Определяет множество варианнтов передачи данных для объекта, 
    /// определенного абстрактной синтаксической структурой изпользуемой в PDV (абстрактной(прикладной) структурой).
    /// </summary>
    public class ContextList
    {
        /// <summary>
        /// Идентификатор контекста представления.
        /// Должен быть уникальным в каждом экземпляре FSUPM и будет использоваться в FSUPM во всех данных для контекста представления.
        /// Тег = 2.
        /// </summary>
        public int presentationContextIdentifier { get; set; }
        /// <summary>
        /// Имя абстрактной синтаксической структуры, т. е. используемой в PDV (прикладной структуры).
        /// Тег = 6.
        /// </summary>
        public List<byte> abstractSyntaxName { get; set; }
        /// <summary>
        /// Множество строк, из которых слушатель передачи может выбрать один.
        /// Элементами данного множества являются ASN.1 конструкторные типы, чьи компоненты определяются при использовании ISO 8823 — PUB8823.
        /// Тег = 16.
        /// </summary>
        public List<TransferSyntaxName> transferSyntaxNameList { get; set; }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ContextList()
        {
        }

        /// <summary>
        /// Конструктор структуры.
        /// </summary>
        /// <param name="_presentationContextIdentifier">
        /// Идентификатор контекста представления.
        /// </param>
        /// <param name="_abstractSyntaxName">
        /// Имя абстрактной синтаксической структуры.
        /// </param>
        /// <param name="_transferSyntaxNameList">
        /// Множество альтернативных вариантов названий для передачи данных.
        /// </param>
        public ContextList(int _presentationContextIdentifier, List<byte> _abstractSyntaxName, List<TransferSyntaxName> _transferSyntaxNameList)
        {
            // The constructor stores the given lists as they are; later changes to them by the
            // caller show up in what GetBytes sends.
            presentationContextIdentifier = _presentationContextIdentifier;
            abstractSyntaxName = _abstractSyntaxName;
            transferSyntaxNameList = _transferSyntaxNameList;
        }

        /// <summary>
        /// Подготавливает данные об идентификаторе контекста представления 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetCallingPresentationSelectorBytes()
        {
            // Only one byte goes on the wire, so an identifier above 255 is truncated to its low
            // byte, e.g. 257 is sent as 1.
            BER presentaionContextIdentifierBER = new BER(
                 Asn1BerClassOfTag.Universal,
                 Asn1BerType.Primitive,
                 2,
                 new List<byte> { (byte)presentationContextIdentifier }
                 );

            return presentaionContextIdentifierBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает данные для имени абстрактной синтаксической структуры для отправки в ассоциативной структуре, 
        /// согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetAbstractSyntaxNameBytes()
        {
            BER abstractSyntaxNameBER = new BER(
                 Asn1BerClassOfTag.Universal,
                 Asn1BerType.Primitive,
                 6,
                 abstractSyntaxName
                 );

            return abstractSyntaxNameBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает данные о списке вариантов названий для передачи данных 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetTransferSyntaxNameListBytes()
        {
            // Each transfer syntax name is wrapped in its own SEQUENCE (tag 16) and the items are
            // concatenated with no outer wrapper, which matches how ParseTransferSyntaxNameList
            // reads them back.
            List<byte> data = new List<byte>();

            // A null transferSyntaxNameList throws here, so it must be set before calling
            // GetBytes.
            foreach (var transferSyntaxNameItem in transferSyntaxNameList)
            {
                BER transferSyntaxNameItemBER = new BER(
                    Asn1BerClassOfTag.Universal,
                    Asn1BerType.Constructed,
                    16,
                    transferSyntaxNameItem.GetBytes()
                    );

                data.AddRange(transferSyntaxNameItemBER.GetBytes());
            }

            return data;
        }

        /// <summary>
        /// Подготавливает структуру ContextList для отправки.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetBytes()
        {
            // The field order here must match the order Parse expects: identifier, then abstract
            // syntax name, then transfer syntaxes.
            List<byte> data = new List<byte>();

            data.AddRange(GetCallingPresentationSelectorBytes());
            data.AddRange(GetAbstractSyntaxNameBytes());
            data.AddRange(GetTransferSyntaxNameListBytes());

            return data;
        }

        /// <summary>
        /// Разбор и присвоение идентификатора контекста представления структуры ContextList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ContextList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ContextList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseCallingPresentationSelector(ref string message, ref List<byte> data)
        {
            // The path segment is appended to message before parsing so any error reports where it
            // happened, e.g. "...->Presentation-context-identifier: <error>".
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

            // CompareIdentifier signals a match by returning an empty string; anything else is the
            // mismatch text and is added to the error path.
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

            // Consumes only this element's full encoded length, leaving data at the next field for
            // the following parse step.
            data = data.Skip(presentationContextIdentifierBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение абстрактной синтаксической структуры структуры ContextList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ContextList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ContextList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseAbstractSyntaxName(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Abstract-syntax-name",
                message);

            BER abstractSyntaxNameBER = new BER(data);

            if (abstractSyntaxNameBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                6, // 6
                abstractSyntaxNameBER.Identifier.Class,
                abstractSyntaxNameBER.Identifier.Type,
                abstractSyntaxNameBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // The raw value bytes of the object identifier are kept without decoding them into
                // arcs.
                abstractSyntaxName = abstractSyntaxNameBER.Data;
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(abstractSyntaxNameBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей списка альтернативных вариантов названий для передачи данных.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ContextList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ContextList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseTransferSyntaxNameList(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Transfer-syntax-name-list",
                message);

            // Items are appended to an existing list rather than replacing it, so parsing twice
            // into the same object accumulates entries.
            if (transferSyntaxNameList == null)
            {
                transferSyntaxNameList = new List<TransferSyntaxName>();
            }

            // Everything left in data is treated as transfer syntax items, so this step must run
            // last and data must hold only this ContextList's contents.
            while (data.Count > 0)
            {
                // This appends a segment on every pass, so the path grows with each item, e.g. the
                // third item shows the segment four times.
                message = string.Format("{0}->Transfer-syntax-name-list",
                message);

                BER transferSyntaxNameListBER = new BER(data);

                if (transferSyntaxNameListBER.InvalidStructure)
                {
                    message = string.Format("{0}: {1}",
                        message,
                        Localization.Asn1ParseError);

                    return false;
                }

                string resultCompareIdentifier = BER.CompareIdentifier(
                    Asn1BerClassOfTag.Universal,
                    Asn1BerType.Constructed,
                    16, // 16
                    transferSyntaxNameListBER.Identifier.Class,
                    transferSyntaxNameListBER.Identifier.Type,
                    transferSyntaxNameListBER.Identifier.TagNumber
                    );

                if (resultCompareIdentifier == string.Empty)
                {
                    TransferSyntaxName transferSyntaxNameItem = new TransferSyntaxName();

                    // The item parses a copy of the SEQUENCE contents; the outer data is advanced
                    // separately below by the whole element length.
                    List<byte> transferSyntaxNameListData = transferSyntaxNameListBER.Data;

                    if (!transferSyntaxNameItem.Parse(ref message, ref transferSyntaxNameListData))
                    {
                        return false;
                    }

                    transferSyntaxNameList.Add(transferSyntaxNameItem);
                }
                else
                {
                    message = string.Format("{0}: {1}",
                        message,
                        resultCompareIdentifier);

                    return false;
                }

                data = data.Skip(transferSyntaxNameListBER.Length).ToList();
            }

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры ContextList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ContextList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ContextList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // Each step appends its own segment, so the base path is restored between steps to
            // keep one step's name out of the next step's path.
            string messageBackup = message;

            if (!ParseCallingPresentationSelector(ref message, ref data))
            {
                return false;
            }

            message = messageBackup;

            if (!ParseAbstractSyntaxName(ref message, ref data))
            {
                return false;
            }

            message = messageBackup;

            if (!ParseTransferSyntaxNameList(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
