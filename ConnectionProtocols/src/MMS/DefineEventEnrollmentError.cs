/*
 * Holds an MmsObjectName as the defineEventEnrollmentError service-specific info. GetBytes returns
 * the name's own encoding with no extra tag, and Parse decodes it from the start of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class DefineEventEnrollmentError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.defineEventEnrollmentError; } }

        public MmsObjectName objectName { get; set; }

        public DefineEventEnrollmentError()
        {

        }

        public DefineEventEnrollmentError(MmsObjectName _objectName)
        {
            objectName = _objectName;
        }

        public override List<byte> GetBytes()
        {
            // objectName must be set before this call; the default constructor leaves it null.
            return objectName.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DefineEventEnrollmentError", message);

            objectName = new MmsObjectName();
            if (objectName.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Clears data after the name, so anything following it is dropped and the caller gets
            // an empty list.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
