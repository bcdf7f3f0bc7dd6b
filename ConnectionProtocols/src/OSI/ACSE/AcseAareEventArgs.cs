/*
 * Event data carrying one ApduAare, set in the constructor and exposed read-only to handlers.
 */
using System;

namespace Connection.Protocols.OSI.ACSE
{
    public class AcseAareEventArgs : EventArgs
    {
        private ApduAare _apduAare;

        public ApduAare apduAare { get { return _apduAare; } }

        public AcseAareEventArgs(ApduAare _aare)
        {
            _apduAare = _aare;
        }
    }
}
