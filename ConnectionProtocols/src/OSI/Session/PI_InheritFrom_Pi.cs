/*
 * Holds the remaining session parameter units. The units with data hold a selector, a reason code
 * with trailing bytes, reflected parameter bytes, or transport-disconnect flags packed into one
 * byte. Each Parse reads the length after the identifier and rejects input shorter than that
 * length or outside the unit's own bounds. It then stores the value and leaves data starting at
 * the next unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Session
{
    public class CalledRespondingSessionSelector : PI//8.3.4  + совсем по другому реализован
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_CalledRespondingSessionSelector;

        public List<byte> calledSessionSelector { get; set; }

        public CalledRespondingSessionSelector(List<byte> _calledSessionSelector)
        {
            // Same 16-byte cap as the calling selector: longer input keeps its first 16 bytes.
            calledSessionSelector = _calledSessionSelector.Count > 16 ? _calledSessionSelector.Take(16).ToList() : _calledSessionSelector;
        }

        public override List<byte> GetValue()
        {
            return calledSessionSelector;
        }
    }

    /// <summary>
    /// This unit and the next four keep no fields and return an empty list from GetValue, so each
    /// one encodes as its identifier followed by a zero length.
    /// </summary>
    public class CalledSSuserRef : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_CalledSSuserRef;

        public CalledSSuserRef()
        { }

        public override List<byte> GetValue()
        {
            return new List<byte>();
        }
    }

    public class CommonReference : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_CommonReference;

        public CommonReference()
        { }

        public override List<byte> GetValue()
        {
            return new List<byte>();
        }
    }

    public class AdditionalRefInfo : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_AdditionalRefInfo;

        public AdditionalRefInfo()
        { }

        public override List<byte> GetValue()
        {
            return new List<byte>();
        }
    }

    public class TokenItem : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_TokenItem;

        public TokenItem()
        { }

        public override List<byte> GetValue()
        {
            return new List<byte>();
        }
    }

    public class EnclosureItem : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_EnclosureItem;

        public EnclosureItem()
        { }

        public override List<byte> GetValue()
        {
            return new List<byte>();
        }

    }

    public class ReasonCode : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_ReasonCode;
        public ReasonCodeType reasonCode { get; set; }
        /// <summary>
        /// Holds the bytes after the reason code; Parse or the constructor fills it, but GetValue
        /// never writes it out.
        /// </summary>
        public List<byte> Data { get; set; }

        public ReasonCode()
        { }

        public ReasonCode(ReasonCodeType _reasonCode, List<byte> _data)
        {
            reasonCode = _reasonCode;
            Data = _data;
        }

        public override List<byte> GetValue()
        {
            // Only the reason code byte is encoded, so the value length is always 1 when this unit
            // is serialized.
            return new List<byte>{(byte)(int)reasonCode};
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            byte localIndex = 0;
            UInt16 length = Session.GetLength(ref localIndex, data.Skip(1).ToList());

            if(data.Count < 1+ localIndex+length)
            {
                message = $"{message}: {"Длина меньше чем указана"}";
                return false;
            }

            // A zero-length value is rejected because the reason code byte at 1 + localIndex must
            // exist.
            if(length < 1)
            {
                message = $"{message}: Длина меньше 1 байта";
                return false;
            }

            // The first value byte is the reason code and the other length - 1 bytes become Data;
            // a value length of 4 gives Data 3 bytes.
            reasonCode = (ReasonCodeType)data[1 + localIndex];
            Data = data.Skip(1 + localIndex + 1).Take(length - 1).ToList();

            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }
    }

    public class ReflectParameterValues : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_ReflectParameterValues;
        public List<byte> reflectParameterValues { get; set; }

        public ReflectParameterValues() { }

        public ReflectParameterValues(List<byte> _reflectParameterValues)
        {
            // Values are capped at 7 bytes; longer input keeps its first 7.
            reflectParameterValues = _reflectParameterValues.Count > 7 ? _reflectParameterValues.Take(7).ToList() : _reflectParameterValues;
        }

        public override List<byte> GetValue()
        {
            return reflectParameterValues;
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

            // Parse enforces the same 7-byte bound by failing instead of truncating.
            if(length > 7)
            {
                message = $"{message}: Длина больше 9 байт";
                return false;
            }

            // The whole value is stored as is, from 0 up to 7 bytes.
            reflectParameterValues = data.Skip(1 + localIndex).Take(length).ToList();

            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }
    }

    public class TransportDisconnect : PI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PI_TransportDisconnect;

        /// <summary>
        /// Derived, not stored: kept is simply the negation of released.
        /// </summary>
        private bool transportConnectionIsKept
        {
            get
            {
                return !transportConnectionIsReleased;
            }
        }

        /// <summary>
        /// All flags are private, so they are set only through the five-argument constructor or
        /// Parse.
        /// </summary>
        private bool transportConnectionIsReleased { get; set; }
        private bool userAbort { get; set; }
        private bool protocolError { get; set; }

        /// <summary>
        /// Причина не задана или определена
        /// </summary>
        private bool noReason { get; set; }

        /// <summary>
        /// Не определено (как бы Default)
        /// </summary>
        private bool implementationRestrictionStatedInThePICS { get; set; }

        public TransportDisconnect() : base()
        { }

        public TransportDisconnect(bool _transportConnectionIsReleased, bool _userAbort, bool _protocolError, bool _noReason, bool _implementationRestrictionStatedInThePICS)
        {
            transportConnectionIsReleased = _transportConnectionIsReleased;
            userAbort = _userAbort;
            protocolError = _protocolError;
            noReason = _noReason;
            implementationRestrictionStatedInThePICS = _implementationRestrictionStatedInThePICS;
        }

        public override List<byte> GetValue()
        {
            // Each flag has its own bit: bit 0 released, bit 1 user abort, bit 2 protocol error,
            // bit 3 no reason, bit 4 implementation restriction. The additions therefore never
            // carry and act like a bitwise OR; released plus protocol error gives 1 + 4 = 5.
            byte sumByte = 0;
            sumByte += (byte)(transportConnectionIsReleased ? 1 : 0);
            sumByte += (byte)((userAbort ? 1 : 0) << 1);
            sumByte += (byte)((protocolError ? 1 : 0) << 2);
            sumByte += (byte)((noReason ? 1 : 0) << 3);
            sumByte += (byte)((implementationRestrictionStatedInThePICS ? 1 : 0) << 4);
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

            // The bit positions used by GetValue are read back from the first value byte; bits 5
            // to 7 are ignored.
            transportConnectionIsReleased = Convert.ToBoolean(data[localIndex + 1] & 0x1) ? true : false;
            userAbort = Convert.ToBoolean((data[localIndex + 1] >> 1) & 0x1) ? true : false;
            protocolError = Convert.ToBoolean((data[localIndex + 1] >> 2) & 0x1) ? true : false;
            noReason = Convert.ToBoolean((data[localIndex + 1] >> 3) & 0x1) ? true : false;
            implementationRestrictionStatedInThePICS = Convert.ToBoolean((data[localIndex + 1] >> 4) & 0x1) ? true : false;

            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }
    }
}
