/*
 * Carries one received item to event handlers: an IEC101ReceivedType tag, an untyped payload
 * object and a text note, all set once in the constructor and exposed only through getters.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class IEC101PacketEventArgs : EventArgs
    {
        private IEC101ReceivedType _type;
        private object _object;
        private string _notify;

        public IEC101ReceivedType Type { get { return _type; } }
        public object Object { get { return _object; } }
        public string Notify { get { return _notify; } }

        public IEC101PacketEventArgs(IEC101ReceivedType type, object o, string notify)
        {
            _type = type;
            _object = o;
            _notify = notify;
        }
    }
}
