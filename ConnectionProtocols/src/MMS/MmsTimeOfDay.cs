/*
 * Narrows the octet string to contents of exactly 4 or 6 bytes. It keeps the base class's tag-4
 * UniversalGetBytes and UniversalParse, and UniversalParse reaches this Parse through the virtual
 * call.
 */
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsTimeOfDay : MmsOctetString
    {
        public MmsTimeOfDay() { }
        public MmsTimeOfDay(List<byte> value) { Value = value; }

        /// <summary>Get in bytes (parameter)</summary>
        public override List<byte> GetBytes()
        {
            return Value;
        }
        public override bool Parse(ref string message, ref List<byte> data)
        {
            // Any other length, including 0, is refused.
            if (data.Count != 4 && data.Count != 6)
            {
                message = string.Format("{0}: размер TimeOfDay не является допустимым значением (4 | 6)", message);
                return false;
            }
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
    }
}
