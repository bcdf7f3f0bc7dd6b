/*
 * Holds a count as an MmsUnsigned32 for the deleteVariableAccess service-specific info. GetBytes
 * returns the value's own bytes untagged, and Parse decodes it from data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class DeleteVariableAccessError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.deleteVariableAccess; } }

        public MmsUnsigned32 numberDeleted { get; set; }

        public DeleteVariableAccessError()
        {

        }

        public DeleteVariableAccessError(MmsUnsigned32 _numberDeleted)
        {
            numberDeleted = _numberDeleted;
        }

        public override List<byte> GetBytes()
        {
            // numberDeleted must be assigned before encoding; the default constructor leaves it
            // null.
            return numberDeleted.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DeleteVariableAccessError", message);

            numberDeleted = new MmsUnsigned32();
            if (numberDeleted.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Empties data after the count, so trailing bytes are not passed back to the caller.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
