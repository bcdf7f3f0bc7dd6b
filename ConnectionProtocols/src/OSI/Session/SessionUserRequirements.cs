/*
 * Models the Session Requirements parameter as a list of UserRequirements values and converts it
 * to and from a two-byte bit field. GetValue serializes by summing each distinct requirement's
 * numeric value into a 16-bit word written high byte first. Parse reads the identifier, the length
 * field and the first two value bytes, then adds one list entry for each set bit from 0x0001
 * through 0x1000. Parse appends to the existing list, so parsing into a non-empty instance keeps
 * the earlier entries as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Session
{
    public class SessionUserRequirements : PI
    {
        override public SpduPiPgi identificator
        {
            get 
            {
                return SpduPiPgi.PI_SessionRequirements;
            }
        }

        public List<UserRequirements> sessionUserRequirements { get; set; }

        public SessionUserRequirements()
        {
            sessionUserRequirements = new List<UserRequirements>();
        }

        /// <summary>
        /// The list is stored, not copied. When it arrives empty, the caller's own list receives
        /// the five defaults added below.
        /// </summary>
        public SessionUserRequirements(List<UserRequirements> _sessionUserRequirements)
        {
            sessionUserRequirements = _sessionUserRequirements;
            if (sessionUserRequirements.Count == 0)
            {
                sessionUserRequirements.Add(UserRequirements.halfDuplex);
                sessionUserRequirements.Add(UserRequirements.minorSynchronize);
                sessionUserRequirements.Add(UserRequirements.activityManagement);
                sessionUserRequirements.Add(UserRequirements.capabilityDataExchange);
                sessionUserRequirements.Add(UserRequirements.exceptions);
            }
        }

        /// <summary>
        /// Distinct stops a requirement listed twice from being added into the sum twice.
        /// BitConverter uses host byte order, so on a little-endian host Reverse puts the high byte
        /// first, the order Parse reads.
        /// </summary>
        public override List<byte> GetValue()
        {
            short value = 0;
            foreach (var item in sessionUserRequirements.Distinct())
            {
                value += (short)item;
            }
            return BitConverter.GetBytes(value).Reverse().ToList();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            byte count = 0;
            // data[0] is the PI identifier, so the length field is read starting from the second
            // byte, and count reports how many bytes that field took.
            UInt16 length = Session.GetLength(ref count, data.Skip(1).ToList());
            // Fails when fewer bytes remain than the identifier, the length field and the declared
            // value together need.
            if (data.Count < 1 + count + length)
            {
                message = string.Format("{0}: {1}", message, "Длина меньше чем указана");
                return false;
            }
            if (length < 2)
            {
                message = string.Format("{0}: Длина меньше 2 байт", message);
                return false;
            }
            // Only the first two value bytes are read, high byte first; any further value bytes
            // are skipped below along with the rest. For instance, value bytes 00 03 set bits
            // 0x0001 and 0x0002, adding halfDuplex and duplex.
            UInt16 value = (UInt16)((data[1 + count] << 8) + data[2 + count]);
            if (Convert.ToBoolean(value & 0x0001))
            {
                sessionUserRequirements.Add(UserRequirements.halfDuplex);
            }
            if (Convert.ToBoolean(value & 0x0002))
            {
                sessionUserRequirements.Add(UserRequirements.duplex);
            }
            if (Convert.ToBoolean(value & 0x0004))
            {
                sessionUserRequirements.Add(UserRequirements.expeditedData);
            }
            if (Convert.ToBoolean(value & 0x0008))
            {
                sessionUserRequirements.Add(UserRequirements.minorSynchronize);
            }
            if (Convert.ToBoolean(value & 0x0010))
            {
                sessionUserRequirements.Add(UserRequirements.majorSynchronize);
            }
            if (Convert.ToBoolean(value & 0x0020))
            {
                sessionUserRequirements.Add(UserRequirements.resynchronize);
            }
            if (Convert.ToBoolean(value & 0x0040))
            {
                sessionUserRequirements.Add(UserRequirements.activityManagement);
            }
            if (Convert.ToBoolean(value & 0x0080))
            {
                sessionUserRequirements.Add(UserRequirements.negotiatedRelease);
            }
            if (Convert.ToBoolean(value & 0x0100))
            {
                sessionUserRequirements.Add(UserRequirements.capabilityDataExchange);
            }
            if (Convert.ToBoolean(value & 0x0200))
            {
                sessionUserRequirements.Add(UserRequirements.exceptions);
            }
            if (Convert.ToBoolean(value & 0x0400))
            {
                sessionUserRequirements.Add(UserRequirements.typedData);
            }
            if (Convert.ToBoolean(value & 0x0800))
            {
                sessionUserRequirements.Add(UserRequirements.symmetricSynchronize);
            }
            if (Convert.ToBoolean(value & 0x1000))
            {
                sessionUserRequirements.Add(UserRequirements.dataSeparation);
            }
            // Removes the whole parameter, so the caller's list begins at the next unit.
            data = data.Skip(1 + count + length).ToList();
            return true;
        }

    }
}
