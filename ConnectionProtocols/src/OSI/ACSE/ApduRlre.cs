/*
 * Encodes and decodes the ACSE release response. GetBytes builds the reason element, adds user
 * information only when it is set, and wraps both. Parse loops over the wrapper's content, sends
 * tags recognised by ApduRlreParameters to ParseReason or ParseUserInformation, and skips the
 * rest. The two ParseX methods verify the identifier, store the value and trim the consumed
 * element from the ref data list, and the ref message builds a path to any failing element.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.ACSE
{
    /// <summary>
    /// Release response message: a reason under context tag 0 and optional user information under
    /// context tag 30, wrapped in application tag 3.
    /// </summary>
    public class ApduRlre : ApduAcse
    {
        //reason
        public ReleaseResponseReason reason { get; set; }
        // userInformation
        public UserInformation userInformation { get; set; }
        public ApduRlre() : base() 
        { }
        public ApduRlre(ReleaseResponseReason _reason, UserInformation _userInformation) : this()
        {
            reason = _reason;
            userInformation = _userInformation;
        }
        /// <summary>
        /// This passes a null user information, so the encoding has only the reason element.
        /// </summary>
        public ApduRlre(ReleaseResponseReason _reason) : this(_reason, null)
        { }
        //reason
        public List<byte> GetBytesReason()
        {
            // The reason enum is written as its integer value in a primitive element.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                (int)reason);
            return _ber.GetBytes();
        }
        //userInformation
        public List<byte> GetBytesUserInformation()
        {
            // Null user information adds no bytes, so the tag-30 element is left out entirely.
            if (userInformation == null)
            {
                return new List<byte>();
            }
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 30,
                userInformation.GetBytes());
            return _ber.GetBytes();
        }
        /// <summary>
        /// Возвращает массив байт с данными АПДУ
        /// </summary>
        /// <returns></returns>
        public new List<byte> GetBytes()
        {
            // GetBytes hides the base method with new. The reason always comes first, then the
            // optional user information.
            List<byte> _data = new List<byte>();
            // reqson
            _data.AddRange(GetBytesReason());
            // userInformation
            _data.AddRange(GetBytesUserInformation());
            // Application tag 3 wraps the fields, and Parse expects to receive only what is inside
            // it.
            BER _ber = new BER(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, 3, _data);
            return _ber.GetBytes();
        }
        /// <summary>
        /// Разбирает массив байт с данными АПДУ
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseReason(ref string message, ref List<byte> data)
        {
            // The element name is appended to the path so an error names this element.
            message = string.Format("{0}->Reason", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Primitive, 0, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                // The int-to-enum cast keeps any integer, including values with no named member.
                reason = (ReleaseResponseReason)_ber.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}", message, _compareErrorMessage);
                return false;
            }
            // если все прошло успешно - переходим к следующей части сообщения
            data = data.Skip(_ber.Length).ToList();
            return true;
        }
        public bool ParseUserInformation(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->User-information", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed, 30, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                var _dataValue = _ber.Data;
                // A new UserInformation replaces any earlier one, and its Parse works on a
                // separate copy of the content bytes.
                userInformation = new UserInformation();
                if (!userInformation.Parse(ref message, ref _dataValue))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, _compareErrorMessage);
                return false;
            }
            // если все прошло успешно - переходим к следующей части сообщения
            data = data.Skip(_ber.Length).ToList();
            return true;
        }
        public bool Parse(ref string message, ref List<byte> data)
        {
            // The label is built once and restored on every pass, so error paths from earlier
            // elements do not pile up.
            string _rrlqMessage = string.Format("{0} APDU rrlq", message);
            while (data.Count > 0)
            {
                // Создаем объект BER по его байтовому представлению
                BER _ber = new BER(data);
                // Обнавляем текст сообщения
                message = _rrlqMessage;
                // Zero-length elements are refused, because skipping zero bytes would leave data
                // unchanged and loop forever.
                if (_ber.InvalidStructure || _ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                // Elements of another class skip the switch and are dropped at the end of the
                // pass.
                if (_ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    switch ((ApduRlreParameters)_ber.Identifier.TagNumber)
                    {
                        case ApduRlreParameters.reason:
                            {
                                if (!ParseReason(ref message, ref data))
                                {
                                    return false;
                                }
                                // The sub-parser has already removed the element, so continue
                                // avoids skipping a second one.
                                continue;
                            };
                        case ApduRlreParameters.userInformation:
                            {
                                if (!ParseUserInformation(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                    }
                };
                // Context-specific tags without a case are discarded here, unread.
                data = data.Skip(_ber.Length).ToList();
            }
            // True means data ran out without error. A reason or user information that never
            // appeared keeps its previous value.
            return true;
        }
    }
}
