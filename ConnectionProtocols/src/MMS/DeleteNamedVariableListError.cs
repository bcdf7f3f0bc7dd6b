/*
 * Holds a count as an MmsUnsigned32 for the deleteNamedVariableList service-specific info.
 * GetBytes returns that value's encoding without a tag, and Parse reads it from the start of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class DeleteNamedVariableListError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.deleteNamedVariableList; } }

        public MmsUnsigned32 numberDeleted { get; set; }

        public DeleteNamedVariableListError()
        {

        }

        public DeleteNamedVariableListError(MmsUnsigned32 _numberDeleted)
        {
            numberDeleted = _numberDeleted;
        }

        public override List<byte> GetBytes()
        {
            // numberDeleted must be set first; the default constructor leaves it null.
            return numberDeleted.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DeleteNamedVariableListError", message);

            numberDeleted = new MmsUnsigned32();
            if (numberDeleted.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Anything remaining after the count is discarded, leaving data empty on success.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
