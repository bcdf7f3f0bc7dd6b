/*
 * Carries the bytes of a data-received event. The array reference is stored as given, and the
 * parameterless constructor leaves Data null.
 */
using System;

namespace Connection.ConnectionServices
{
    public class ConnectionServiceEventArgs : EventArgs
    {
        #region Fields

        private byte[] _data;

        #endregion Fields

        #region Properties

        public byte[] Data => _data;

        #endregion Properties

        #region Constructor, destructor

        public ConnectionServiceEventArgs()
        {
        }

        public ConnectionServiceEventArgs(byte[] data)
        {
            _data = data;
        }

        #endregion Constructor, destructor
    }
}
