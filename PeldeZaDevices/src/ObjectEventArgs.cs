using System;

namespace Connection.Protocols.ProtocolEventArgs
{
    /// <summary>
    /// Event data carrying one object: the identified device, the settings bytes read, a progress
    /// address or a received packet. The callers name it in this namespace beside LogEventArgs.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        public object Object { get; }

        public ObjectEventArgs(object o)
        {
            Object = o;
        }
    }
}
