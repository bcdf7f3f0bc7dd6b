/*
 * Models one decoded information object. The base class keeps the frame type byte, object address,
 * quality byte, cause of transmission and optional timestamp, and derives quality flags and their
 * text from the quality byte. Subclasses report their ASDU type through GetTypeId and their value
 * through ValueString. Every property is set only in constructors and is read-only afterwards.
 */
using Connection.Protocols.ProtocolEventArgs;
using Connection.Properties;
using System;

namespace Connection.Protocols.IEC101
{
    public abstract class ObjectInformation
    {
        public byte TypeKadr { get; private set; }
        public uint Address { get; private set; }
        public virtual string ValueString { get { return "-"; } }

        /// <summary>
        /// Only the top four bits of Valid are read by the base flags. AV and OV stay false unless
        /// a subclass overrides them.
        /// </summary>
        public byte Valid { get; private set; }
        public virtual bool IV { get { return Convert.ToBoolean(Valid & 0x80); } }
        public virtual bool NT { get { return Convert.ToBoolean(Valid & 0x40); } }
        public virtual bool SB { get { return Convert.ToBoolean(Valid & 0x20); } }
        public virtual bool BL { get { return Convert.ToBoolean(Valid & 0x10); } }
        public virtual bool AV { get { return false; } }
        public virtual bool OV { get { return false; } }
        /// <summary>
        /// The set flags are joined with commas in IV, NT, SB, BL order. With the base flags, Valid
        /// 0xA0 gives "IV, SB", and a byte with none of the top four bits set, such as 0x0F, gives
        /// "ok".
        /// </summary>
        public virtual string ValidString
        {
            get
            {
                string strStatus = string.Empty;
                if (IV)
                    strStatus += "IV";
                if (NT)
                    strStatus += (strStatus.Length > 0 ? ", NT" : "NT");
                if (SB)
                    strStatus += (strStatus.Length > 0 ? ", SB" : "SB");
                if (BL)
                    strStatus += (strStatus.Length > 0 ? ", BL" : "BL");

                if (strStatus.Length == 0)
                    strStatus = "ok";
                return strStatus;
            }
        }

        public bool TimeInvalid { get; private set; }
        public DateTime DateTime { get; private set; }

        public ushort CaseOfTransmit { get; private set; }

        public virtual Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.None;
        }

        public ObjectInformation(byte typeKadr, uint address, byte valid, ushort cot, Timestamp timestamp)
        {
            TypeKadr = typeKadr;
            Address = address;
            Valid = valid;
            CaseOfTransmit = cot;

            // A null timestamp leaves TimeInvalid false and DateTime at its default value.
            if (timestamp != null)
            {
                TimeInvalid = timestamp.Invalid;
                // The comparison is against the still-default DateTime, so either way the property
                // ends up equal to the timestamp's time.
                if (timestamp?.DateTime != DateTime) DateTime = timestamp.DateTime;
            }
        }
    }

    public class ObjectInformation103 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.SynchronizationCommand;
        }

        public DateTime Value { get; private set; }
        public override string ValueString { get { return Value.ToString(); } }

        /// <summary>
        /// A quality byte of 0 is passed, so ValidString reads "ok". With a null timestamp, Value
        /// stays default(DateTime).
        /// </summary>
        public ObjectInformation103(byte typeKadr, uint address, ushort cot, Timestamp timestamp) : base(typeKadr, address, 0, cot, timestamp)
        {
            if (timestamp != null)
            {
                Value = timestamp.DateTime;
            }
        }
    }

    /// <summary>
    /// Only the type id is added here; value and quality handling come from ObjectInformation011.
    /// </summary>
    public class ObjectInformation035 : ObjectInformation011
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.ScaledMeasuredValueWith56BitTimestamp;
        }

        public ObjectInformation035(byte typeKadr, uint address, short value, byte valid, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}
