/*
 * Event data carrying one ApduRlre, set once in the constructor and exposed read-only to handlers.
 */
using System;

namespace Connection.Protocols.OSI.ACSE
{
    public class AcseReleaseResponseEventArgs : EventArgs
    {
        private ApduRlre _apduRlre;

        public ApduRlre apduRlre { get { return _apduRlre; } }

        public AcseReleaseResponseEventArgs(ApduRlre _rl)
        {
            _apduRlre = _rl;
        }
    }
}
