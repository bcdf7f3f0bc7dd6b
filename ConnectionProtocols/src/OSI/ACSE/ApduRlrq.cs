/*
 * Encodes and decodes the ACSE release request. GetBytes writes the reason as a primitive integer
 * under context tag 0, then user information under context tag 30 only when it is non-null, inside
 * application tag 2. Parse loops over that content and routes tags recognised by
 * ApduRlrqParameters to ParseReason or ParseUserInformation, skipping others. Each ParseX checks
 * class, form and tag, stores the value and removes its element from the shared ref data list,
 * while the ref message accumulates a path for error reports.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.ACSE
{
    public class ApduRlrq : ApduAcse
    {
        //reason
        public ReleaseRequestReason reason { get; set; }
        // userInformation
        public UserInformation userInformation { get; set; }
        public ApduRlrq() : base() 
        { }
        public ApduRlrq(ReleaseRequestReason _reason, UserInformation _userInformation) : this() 
        { 
            reason = _reason;
            userInformation = _userInformation;
        }
        /// <summary>
        /// This chains with null user information, so encoding produces only the reason element.
        /// </summary>
        public ApduRlrq(ReleaseRequestReason _reason) : this(_reason, null)
        { }       
        //reason
        public List<byte> GetBytesReason()
        {
            // The reason is encoded as its underlying integer, and ParseReason casts it back.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                (int)reason);
            return _ber.GetBytes();
        }
        //userInformation
        public List<byte> GetBytesUserInformation()
        {
            // A null userInformation yields an empty list, leaving tag 30 out of the message.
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
            // GetBytes hides the base method with new, so it runs only through an ApduRlrq
            // reference. The reason is always written before the optional user information.
            List<byte> _data = new List<byte>();
            // reqson
            _data.AddRange(GetBytesReason());
            // userInformation
            _data.AddRange(GetBytesUserInformation());
            // Application tag 2 wraps the fields. Parse must be given the inside of this element,
            // not the element itself.
            BER _ber = new BER(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, 2, _data);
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
            // The element name joins the path before any check, so an error text ends with it.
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
                // Any integer is accepted by the cast, whether or not ReleaseRequestReason names
                // it.
                reason = (ReleaseRequestReason)_ber.GetValueInt();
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
                // A new UserInformation replaces the previous one and parses its own copy of the
                // tag-30 content.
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
            // The label is computed once and reset each pass, so only the current element appears
            // in an error path.
            string _rrlqMessage = string.Format("{0} APDU rrlq", message);
            while (data.Count > 0)
            {
                // Создаем объект BER по его байтовому представлению
                BER _ber = new BER(data);
                // Обнавляем текст сообщения
                message = _rrlqMessage;
                // A zero length is refused because skipping no bytes would make the loop endless.
                if (_ber.InvalidStructure || _ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                // Elements outside the context-specific class are dropped at the end of the pass
                // without being read.
                if (_ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // The tag is cast to ApduRlrqParameters, so dispatch assumes those values
                    // equal the tags 0 and 30 checked by the ParseX methods.
                    switch ((ApduRlrqParameters)_ber.Identifier.TagNumber)
                    {
                        case ApduRlrqParameters.reason:
                            {
                                if (!ParseReason(ref message, ref data))
                                {
                                    return false;
                                }
                                // continue is needed because the sub-parser already shortened
                                // data; otherwise the skip below would drop the following element
                                // too.
                                continue;
                            };
                        case ApduRlrqParameters.userInformation:
                            {
                                if (!ParseUserInformation(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                    }
                };
                // Context-specific tags without a case are removed here and ignored.
                data = data.Skip(_ber.Length).ToList();
            }
            // Success only means data was used up. Fields whose elements were absent keep their
            // prior values.
            return true;
        }
    }  
}
