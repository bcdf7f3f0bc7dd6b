/*
 * Abstract holder for a DateTime whose byte form is defined by subclasses. The byte constructor
 * calls the overridden SetTime before any subclass constructor body has run.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public abstract class Timestamp
    {
        protected DateTime _dateTime;
        public DateTime DateTime { get { return _dateTime; } }
        public bool Invalid { get; set; }

        public abstract byte[] GetBytes();
        public abstract void SetTime(byte[] value);
        
        public Timestamp(DateTime value)
        {
            _dateTime = value;
        }

        public Timestamp(byte[] value)
        {
            SetTime(value);
        }
    }
}
