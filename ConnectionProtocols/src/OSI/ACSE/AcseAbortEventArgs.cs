/*
 * Event data carrying one ApduAbrt, set in the constructor and exposed read-only to handlers.
 */
using System;

namespace Connection.Protocols.OSI.ACSE
{
    public class AcseAbortEventArgs : EventArgs
    {
        private ApduAbrt _apduAbrt;

        public ApduAbrt apduAbrt { get { return _apduAbrt; } }

        public AcseAbortEventArgs(ApduAbrt _abrt)
        {
            _apduAbrt = _abrt;
        }
    }
}
