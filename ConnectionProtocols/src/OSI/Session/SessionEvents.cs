/*
 * Event argument wrappers that hand a received abort or accept SPDU to handlers, each exposing it
 * read-only through a getter over a private field set once in the constructor.
 */
using System;

namespace Connection.Protocols.OSI.Session
{
    public class SessionAbortEventArgs : EventArgs
    {
        private SpduAbort _abort;


        public SpduAbort abort
        {
            get
            {
                return _abort;
            }
        }

        public SessionAbortEventArgs(SpduAbort ab) : base()
        {
            _abort = ab;
        }
    }

    public class SessionAcceptEventArgs : EventArgs
    {
        private SpduAccept _accept;


        public SpduAccept accept
        {
            get
            {
                return _accept;
            }
        }

        public SessionAcceptEventArgs(SpduAccept ac) : base()
        {
            _accept = ac;
        }
    }
}
