/*
 * Wraps one MmsUnsigned32 as the changeAccessControl service-specific info. GetBytes returns that
 * value's own encoding with no extra tag, and Parse decodes it from the start of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ChangeAccessControlError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.changeAccessControl; } }

        public MmsUnsigned32 unsigned32 { get; set; }

        public ChangeAccessControlError()
        {

        }

        public ChangeAccessControlError(MmsUnsigned32 _unsigned32)
        {
            unsigned32 = _unsigned32;
        }

        public override List<byte> GetBytes()
        {
            // unsigned32 must be assigned before this call; the default constructor leaves it
            // null.
            return unsigned32.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ChangeAccessControlError", message);

            unsigned32 = new MmsUnsigned32();
            if (unsigned32.Parse(ref message, ref data) == false)
            {
                return false;
            }

            // Discards whatever MmsUnsigned32.Parse left in data, so on success the caller always
            // gets an empty list.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
