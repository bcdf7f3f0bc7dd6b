/*
 * Wraps a PpduCprType so an event can pass a presentation CPR unit to its handlers; the value is
 * fixed at construction and exposed read-only.
 */
using System;

namespace Connection.Protocols.OSI.Presentation
{
    public class PresentationCprEventArgs : EventArgs
    {
        private PpduCprType _cpr;

        public PpduCprType cpr
        {
            get
            {
                return _cpr;
            }
        }

        public PresentationCprEventArgs(PpduCprType r)
        {
            _cpr = r;
        }
    }
}
