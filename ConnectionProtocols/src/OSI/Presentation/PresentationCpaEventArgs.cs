/*
 * Wraps a PpduCpaType so an event can hand a presentation CPA unit to its handlers; the value is
 * set once in the constructor and only read afterward.
 */
using System;

namespace Connection.Protocols.OSI.Presentation
{
    public class PresentationCpaEventArgs : EventArgs
    {
        private PpduCpaType _cpa;

        public PpduCpaType cpa
        {
            get
            {
                return _cpa;
            }
        }

        public PresentationCpaEventArgs(PpduCpaType ac)
        {
            _cpa = ac;
        }
    }
}
