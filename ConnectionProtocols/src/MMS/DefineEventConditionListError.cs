/*
 * Represents the defineEcl additional-service error, whose content is an MmsObjectName. Unlike its
 * base class, it serialises the object name instead of the one-byte error code, and Parse decodes
 * the name from data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    ////Таблица 719 - Параметры ERROR- PDU
    public class DefineEventConditionListError : AdditionalServiceError
    {
        /// <summary>
        /// Only the getter is overridden, so Error always reads defineEcl whatever is assigned
        /// through the inherited setter.
        /// </summary>
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.defineEcl; } }

        public MmsObjectName objectName { get; set; }

        public DefineEventConditionListError()
        {

        }

        public DefineEventConditionListError(MmsObjectName _objectName)
        {
            objectName = _objectName;
        }

        public override List<byte> GetBytes()
        {
            // objectName must be assigned first; the default constructor leaves it null.
            return objectName.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DefineEventConditionListError", message);

            objectName = new MmsObjectName();
            if (objectName.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Any bytes left after the object name are discarded, so on success the caller sees an
            // empty list.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
