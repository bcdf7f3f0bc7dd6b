/*
 * Builds and reads the association response message of the ACSE layer. Encoding nests each field
 * in its own BER element. The context name goes into a universal primitive tag 6 inside context
 * tag 1, the responding title and qualifier into context tags 4 and 5, and user information into
 * context tag 30. These four are concatenated in that order inside application tag 1. Decoding
 * runs the other way: Parse walks the element list and hands each context-specific tag to a ParseX
 * method, which checks the identifier, fills its field and removes the consumed bytes from the
 * shared ref data list, while the ref message string grows into a path naming where parsing
 * stopped.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.ACSE
{
    /// <summary>
    /// The fields are filled either by the four-argument constructor or by Parse, and GetBytes
    /// reads all of them. An instance made with the parameterless constructor must therefore be
    /// populated or parsed before it is encoded.
    /// </summary>
    public class ApduAare : ApduAcse
    {
        // APPLICATION CONTEXT NAME
        // Context-sensotive [1] choice
        public List<byte> applicationContextName { get; set; }
        // RESPONDING AP TITLE
        // [CONTEXT 4] [SEQUENCE]
        public ApTitle respondingApTitle { get; set; }
        // RESPONDING AE QUALIFIER
        // [CONTEXT 5] [SEQUENCE]
        public AeQualifier respondingAeQualifier { get; set; }
        // USER INFORMATION
        public UserInformation userInformation { get; set; }
        public ApduAare() : base() 
        { }
        public ApduAare(List<byte> _applicationContextName, ApTitle _respondingApTitle, AeQualifier _respondingAeQualifier,
            UserInformation _userInformation) : this()
        {
            // The references are stored as given, so later changes to the caller's list or objects
            // show up in the next encoding.
            applicationContextName = _applicationContextName;
            respondingApTitle = _respondingApTitle;
            respondingAeQualifier = _respondingAeQualifier;
            userInformation = _userInformation;
        }
        //applicationContextName
        public List<byte> GetBytesAsoContextName()
        {
            // Inner layer of the context name: the raw name bytes become a primitive universal
            // element with tag 6.
            BER _ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 6, applicationContextName);
            return _ber.GetBytes();
        }
        public List<byte> GetBytesApplicationContextName()
        {
            // Outer layer: the whole encoded tag-6 element becomes the content of constructed
            // context tag 1, so the name is wrapped twice. ParseApplicationContextName removes the
            // two layers in reverse order.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, GetBytesAsoContextName());
            return _ber.GetBytes();
        }
        //respondingApTitle
        public List<byte> GetBytesRespondingApTitle()
        {
            // respondingApTitle must be set, because its GetBytes is called directly and a null
            // title makes this line throw.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 4, 
                respondingApTitle.GetBytes());
            return _ber.GetBytes();
        }
        //respondingAeQualifier
        public List<byte> GetBytesRespondingAeQualifier()
        {
            // Same rule as the title: respondingAeQualifier must be non-null before encoding.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5,
                respondingAeQualifier.GetBytes());
            return _ber.GetBytes();
        }
        public List<byte> GetBytesAssociationInformation()
        {
            // Tag 30 wraps the user information bytes. userInformation is used without a null
            // check, so it must be set.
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
            // GetBytes is declared with new, so it hides the base method. A call through an
            // ApduAcse reference runs the base GetBytes, not this one. The order of the AddRange
            // calls below fixes the wire order as context tags 1, 4, 5, 30.
            List<byte> _data = new List<byte>();
            // applicationContextName
            _data.AddRange(GetBytesApplicationContextName());
            // respondingApTitle
            _data.AddRange(GetBytesRespondingApTitle());
            // respondingAeQualifier
            _data.AddRange(GetBytesRespondingAeQualifier());
            // userInformation
            _data.AddRange(GetBytesAssociationInformation());
            // Application tag 1 wraps the concatenated fields. Parse handles only context-specific
            // elements, so it must be given the contents of this wrapper: an application-class
            // element would be skipped whole.
            BER _ber = new BER(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, 1, _data);
            return _ber.GetBytes();
        }
        /// <summary>
        /// Разбирает массив байт с данными АПДУ
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseAsoContextName(ref string message, ref List<byte> data)
        {
            // The element name is appended to the running path, so an error text ends with the
            // element that failed and then the reason after a colon.
            message = string.Format("{0}->aSO-context-name", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            // On a malformed element the method returns before data is touched, so the caller
            // still sees the same bytes.
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive, 6, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                // Only the content bytes of the tag-6 element are kept, without identifier and
                // length, so GetBytesAsoContextName can re-wrap them unchanged.
                applicationContextName = _ber.Data;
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
        public bool ParseApplicationContextName(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->aSO-context-name", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed, 1, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                // The inner parser works on a separate variable holding the tag-1 content. Its
                // trimming therefore cannot affect data, which is advanced past the whole outer
                // element afterwards.
                var _dataValue = _ber.Data;
                // A failure in the inner tag-6 check is passed up as false, with message already
                // extended by the inner parser.
                if (!ParseAsoContextName(ref message, ref _dataValue))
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
        public bool ParseRespondingApTitle(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Responding-AP-Title", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed, 4, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                var _dataValue = _ber.Data;
                // A fresh ApTitle replaces any earlier one and decodes the content bytes of
                // context tag 4 from its own copy.
                respondingApTitle = new ApTitle();
                respondingApTitle.Parse(ref message, ref _dataValue);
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
        public bool ParseRespondingAeQualifier(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Responding-AE-qualifier", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed, 5, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                var _dataValue = _ber.Data;
                // A fresh AeQualifier replaces any earlier value and reads the content of context
                // tag 5.
                respondingAeQualifier = new AeQualifier();
                respondingAeQualifier.Parse(ref message, ref _dataValue);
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
                // A new UserInformation replaces any earlier one, and its failure is returned as
                // false with the message it extended.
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
            // The base label is computed once. Each loop pass resets message to it, so an error
            // names only the element being parsed, not the ones already read.
            string _aarqMessage = string.Format("{0} APDU aare", message);
            // Every pass either returns false or shortens data by at least one element, which is
            // what ends the loop.
            while (data.Count > 0)
            {
                // Создаем объект BER по его байтовому представлению
                BER _ber = new BER(data);
                // Обнавляем текст сообщения
                message = _aarqMessage;
                // A zero or negative length is rejected because skipping zero bytes would leave
                // data unchanged and the loop would never end.
                if (_ber.InvalidStructure || _ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                // Elements of any other class are not inspected and fall through to the skip at
                // the end of the loop.
                if (_ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // The tag number is cast to AareParameters. Dispatch only works if those enum
                    // values match the tags that each ParseX method checks; otherwise the
                    // identifier check in the chosen method fails and Parse returns false.
                    switch ((AareParameters)_ber.Identifier.TagNumber)
                    {
                        case AareParameters.applicationContextName:
                            {
                                if (!ParseApplicationContextName(ref message, ref data))
                                {
                                    return false;
                                }
                                // continue restarts the loop because the sub-parser has already
                                // removed its element. Falling through would also skip the next
                                // element.
                                continue;
                            };
                        case AareParameters.respondingApTitle:
                            {
                                if (!ParseRespondingApTitle(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                        case AareParameters.respondingAeQualifier:
                            {
                                if (!ParseRespondingAeQualifier(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                        case AareParameters.userInformation:
                            {
                                if (!ParseUserInformation(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                        // break leaves only the switch, not the loop. Result and diagnostic
                        // elements, like tags with no case, reach the skip below and are discarded
                        // without being stored.
                        case AareParameters.result:
                            {
                                // It is not necessary during by parsing aareMessage
                                break;
                            };
                        case AareParameters.resultSourceDiagnostic:
                            {
                                // It is not necessary during by parsing aareMessage
                                break;
                            };
                    }
                };
                // This removes an element that no sub-parser consumed, such as another class or a
                // tag with no case.
                data = data.Skip(_ber.Length).ToList();
            }
            // Empty data returns true even if some elements never appeared. Those fields keep
            // their previous values, which is null on a fresh instance.
            return true;
        }
    }
}
