/*
 * Base class for session parameter groups, framed as a one-byte identifier, then a length, then
 * content. Serializing walks PiUnits and joins each PI's own encoding. Parsing does not rebuild PI
 * objects and keeps only the raw content bytes in Value. A parsed group and a built group
 * therefore carry their data in different properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Session
{
    public class PGI: IPiPgi
    {
        public virtual SpduPiPgi identificator { get; }

        public List<byte> Value { get; set; }

        //вместо одного pi, записан массив pi
        public List<PI> PiUnits { get; set; }

        public PI GetPI(SpduPiPgi identificator)
        {
            // Returns the first PI with a matching identifier, or null when none matches; later
            // duplicates are ignored.
            List<PI> pi_list = PiUnits.Where(p => p.identificator == identificator).ToList();
            return pi_list.Count > 0 ? pi_list.First() : null;
        }

        public virtual List<byte> GetContentBytes()
        {
            List<byte> bytes = new List<byte>();
            foreach (var piUnit in PiUnits)
            {
                bytes.AddRange(piUnit.GetBytes());
            }
            return bytes;
        }

        public virtual List<byte> GetBytes()
        {
            List<byte> bytes = new List<byte>();
            List<byte> content = new List<byte>();
            content.AddRange(GetContentBytes());

            bytes.Add((byte)identificator);
            bytes.AddRange(Session.SetLength((UInt16)content.Count));
            bytes.AddRange(content);

            return bytes;
        }

        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            byte localIndex = 0;
            // The length is read from the bytes after the identifier, and localIndex then counts
            // the length bytes consumed, so the content starts at 1 + localIndex.
            UInt16 length = Session.GetLength(ref localIndex, data.Skip(1).ToList());

            if (data.Count < 1 + localIndex + length)
            {
                message = $"{message}: {"Длина меньше чем указана"}";
                return false;
            }

            Value = data.Skip(1 + localIndex).Take(length).ToList();
            data = data.Skip(1+localIndex+length).ToList();
            return true;
        }
    }
}
