/*
 * Defines the session parameter unit base class and three concrete units. Every unit encodes as
 * its identifier byte, then a length from Session.SetLength, then the bytes GetValue returns, so a
 * subclass only overrides identificator and GetValue. Units that also read from the wire provide
 * their own Parse. Each Parse takes the list positioned at the identifier and checks the declared
 * length against the bytes present. It then fills the fields and replaces data with the remainder,
 * so the caller can parse the next unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Session
{
    public class PI : IPiPgi
    {
        public virtual SpduPiPgi identificator { get; }

        public virtual List<byte> GetValue()
        {
            // Base units carry no value, so they encode with a zero length.
            return new List<byte>();
        }

        public virtual List<byte> GetBytes()
        {
            List<byte> bytes = new List<byte>();
            List<byte> content = GetValue();
            bytes.Add((byte)identificator);
            bytes.AddRange(Session.SetLength((UInt16)content.Count));
            bytes.AddRange(content);

            return bytes;
        }
    }

    public class CallingSessionSelector : PI//8.3.3
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_CallingSessionSelector;
        public List<byte> callingSessionSelector { get; set; }

        public CallingSessionSelector(List<byte> _callingSessionSelector)
        {
            // Selectors longer than 16 bytes are cut to their first 16; shorter lists are stored
            // as the same list instance.
            callingSessionSelector = _callingSessionSelector.Count > 16 ? _callingSessionSelector.Take(16).ToList() : _callingSessionSelector;
        }

        public override List<byte> GetValue()
        {
            return callingSessionSelector;
        }
    }

    public class ProtocolOptions : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_ProtocolOptions;
        public bool ableToReceiveExtendedConcatenatedSPDUs { get; set; }

        public ProtocolOptions()
        { }

        public ProtocolOptions(bool _ableToReceiveExtendedConcatenatedSPDUs)
        {
            ableToReceiveExtendedConcatenatedSPDUs = _ableToReceiveExtendedConcatenatedSPDUs;
        }

        public override List<byte> GetValue()
        {
            // Convert.ToByte gives 1 for true and 0 for false.
            return new List<byte> { Convert.ToByte(ableToReceiveExtendedConcatenatedSPDUs) };
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            byte localIndex = 0;
            UInt16 length = Session.GetLength(ref localIndex, data.Skip(1).ToList());

            if (data.Count < 1 + localIndex + length)
            {
                message = $"{message}: {"Длина меньше чем указана"}";
                return false;
            }

            if (length < 1)
            {
                message = $"{message}: Длина меньше 1 байта";
                return false;
            }

            // Only bit 0 of the first value byte is read; any further value bytes are skipped by
            // the final Skip.
            ableToReceiveExtendedConcatenatedSPDUs = Convert.ToBoolean(data[localIndex + 1] & 0x1) ? true : false;

            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }
    }

    public class VersionNumber : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_VersionNumber;

        public List<protocolVersion> versionNumber { get; set; }

        public VersionNumber()
        {
            versionNumber = new List<protocolVersion>();
        }

        public VersionNumber(List<protocolVersion> _versionNumber)
        {
            versionNumber = _versionNumber;
            // An empty list becomes one holding Version1, so this constructor never leaves the
            // version list empty.
            if (versionNumber.Count == 0) { versionNumber.Add(protocolVersion.Version1); }
        }

        public override List<byte> GetValue()
        {
            byte sumByte = 0;
            // Distinct keeps a version listed twice from being summed twice; Parse reads bit 0x1
            // back as Version1 and bit 0x2 as Version2.
            foreach (var vcn in versionNumber.Distinct())
            {
                sumByte += (byte)vcn;
            }
            return new List<byte> { sumByte };
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            byte localIndex = 0;
            UInt16 length = Session.GetLength(ref localIndex, data.Skip(1).ToList());

            if (data.Count < 1 + localIndex + length)
            {
                message = $"{message}: {"Длина меньше чем указана"}";
                return false;
            }

            if (length < 1)
            {
                message = $"{message}: Длина меньше 1 байта";
                return false;
            }

            if (Convert.ToBoolean(data[1+localIndex] & 0x1))
            {
                // Versions are appended to the existing list without clearing it, so parsing into
                // an instance that already holds versions keeps them.
                versionNumber.Add(protocolVersion.Version1);
            }
            if (Convert.ToBoolean(data[1+localIndex] & 0x2))
            {
                versionNumber.Add(protocolVersion.Version2);
            }

            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }
    }
}
