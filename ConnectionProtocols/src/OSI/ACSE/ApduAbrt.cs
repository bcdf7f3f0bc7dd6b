/*
 * Encodes and decodes the abort message of the ACSE layer. GetBytes writes the abort source as
 * context tag 0 and the diagnostic as context tag 1, both primitive integers, then user
 * information under context tag 30 only when it is set, all inside application tag 4. Parse
 * consumes a list of elements and hands each known context-specific tag to its ParseX method. Each
 * ParseX checks the identifier, sets its field and trims the consumed element off the shared ref
 * data list, while the ref message records the path for error reports.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.ACSE
{
    public class ApduAbrt : ApduAcse
    {
        // abortSource
        public AbortSource abortSource { get; set; }
        // abortDiagnostic
        public AbortDiagnostic abortDiagnostic { get; set; }
        // userInformation
        public UserInformation userInformation { get; set; }
        public ApduAbrt() : base() 
        { }
        /// <summary>
        /// This constructor leaves userInformation null, so GetBytes emits only the two integer
        /// elements.
        /// </summary>
        public ApduAbrt(AbortSource _abortSource, AbortDiagnostic _abortDiagnostic) : this()
        {
            abortSource = _abortSource;
            abortDiagnostic = _abortDiagnostic;
        }
        //abortSource
        public List<byte> GetBytesAbortSource()
        {
            // The enum is written as its underlying integer, and ParseAbortSource reads it back
            // the same way.
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                (int)abortSource);
            return _ber.GetBytes();
        }
        //abortDiagnostic
        public List<byte> GetBytesAbortDiagnostic()
        {
            BER _ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1,
                (int)abortDiagnostic);
            return _ber.GetBytes();
        }
        //userInformation
        public List<byte> GetBytesUserInformation()
        {
            // When user information is null it contributes zero bytes, which makes the tag-30
            // element optional in the output.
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
            // GetBytes hides the base method with new, so it runs only through an ApduAbrt
            // reference. Elements are appended in the order source, diagnostic, then optional user
            // information.
            List<byte> _data = new List<byte>();
            // abortSource
            _data.AddRange(GetBytesAbortSource());
            // abortDiagnostic
            _data.AddRange(GetBytesAbortDiagnostic());
            // userInformation
            _data.AddRange(GetBytesUserInformation());
            // Application tag 4 wraps the concatenated fields. Parse expects only the content of
            // this wrapper.
            BER _ber = new BER(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, 4, _data);
            return _ber.GetBytes();
        }
        /// <summary>
        /// Разбирает массив байт с данными АПДУ
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseAbortSource(ref string message, ref List<byte> data)
        {
            // The element name is added to the error path before any check can fail.
            message = string.Format("{0}->ABRT-source", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            // A malformed element returns false with data untouched.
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
                // Casting an int to an enum accepts any value, so a source number with no named
                // member is stored as is.
                abortSource = (AbortSource)_ber.GetValueInt();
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
        public bool ParseAbortDiagnostic(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ABRT-diagnostic", message);
            // Создаем объект BER по его байтовому представлению
            BER _ber = new BER(data);
            if (_ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // сравниваем характеристики объекта с данными характеристиками
            string _compareErrorMessage = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Primitive, 1, _ber.Identifier.Class, _ber.Identifier.Type,
                _ber.Identifier.TagNumber);
            // если все соответствует - присваиваем значения полям класса
            if (_compareErrorMessage == string.Empty)
            {
                // The diagnostic is cast the same way, with no range check on the integer.
                abortDiagnostic = (AbortDiagnostic)_ber.GetValueInt();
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
                // A fresh UserInformation replaces any earlier one and parses a separate copy of
                // the tag-30 content.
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
            // The label is computed once and reset on every pass, so the error path covers only
            // the current element.
            string _rrlqMessage = string.Format("{0} APDU rrlq", message);
            while (data.Count > 0)
            {
                // Создаем объект BER по его байтовому представлению
                BER _ber = new BER(data);
                // Обнавляем текст сообщения
                message = _rrlqMessage;
                // A zero length is refused because skipping nothing would never empty data and the
                // loop would not end.
                if (_ber.InvalidStructure || _ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                // Non-context-specific elements are not dispatched and are skipped at the end of
                // the pass.
                if (_ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // The tag number is cast to ApduAbrtParameters, so dispatch depends on those
                    // values matching tags 0, 1 and 30 used by the ParseX checks.
                    switch ((ApduAbrtParameters)_ber.Identifier.TagNumber)
                    {
                        case ApduAbrtParameters.abortSource:
                            {
                                if (!ParseAbortSource(ref message, ref data))
                                {
                                    return false;
                                }
                                // continue is used because the sub-parser already advanced data;
                                // falling through would skip one more element.
                                continue;
                            };
                        case ApduAbrtParameters.abortDiagnostic:
                            {
                                if (!ParseAbortDiagnostic(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                        case ApduAbrtParameters.userInformation:
                            {
                                if (!ParseUserInformation(ref message, ref data))
                                {
                                    return false;
                                }
                                continue;
                            };
                    }
                };
                // Context-specific tags with no case are discarded here without being stored.
                data = data.Skip(_ber.Length).ToList();
            }
            // Fields missing from the input keep their previous values. On a fresh instance that
            // means both enums stay at their zero value and userInformation stays null.
            return true;
        }
    }
}
