/*
 * Holds a count as an MmsUnsigned32 for the deleteNamedType service-specific info. GetBytes
 * returns the value's own encoding untagged, and Parse decodes it from data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class DeleteNamedTypeError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.deleteNamedType; } }

        public MmsUnsigned32 numberDeleted { get; set; }

        public DeleteNamedTypeError()
        {

        }

        public DeleteNamedTypeError(MmsUnsigned32 _numberDeleted)
        {
            numberDeleted = _numberDeleted;
        }

        public override List<byte> GetBytes()
        {
            // numberDeleted must be assigned first; the default constructor leaves it null.
            return numberDeleted.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DeleteNamedTypeError", message);

            numberDeleted = new MmsUnsigned32();
            if (numberDeleted.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Drops whatever the MmsUnsigned32 parser left, so on success data is always empty.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
