/*
 * Base for devices that talk through a Protocol. It forwards the protocol's connection-service log
 * messages through its own Log event and passes settings, connect, disconnect and dispose calls
 * straight to that service. IsConnected reflects whether the service is open.
 */
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;
using System;

namespace Connection.Devices
{
    public abstract class ConnectionDevice : IConnectionDevice, IDisposable
    {
        #region Fields

        protected readonly Protocol _protocol;

        #endregion

        public event EventHandler<LogEventArgs> Log;

        public virtual bool IsConnected
        {
            get
            {
                return _protocol.connectionService.IsOpen;
            }
        }

        #region Constructor, destructor

        protected ConnectionDevice(Protocol protocol)
        {
            // Rejects a null protocol before subscribing, because the subscription below needs its
            // connection service.
            if (protocol == null)
            {
                throw new ArgumentNullException("protocol");
            }
            _protocol = protocol;
            _protocol.connectionService.Log += (o, e) => { LogEvent(e); };
        }

        #endregion

        #region Methods

        public void LogEvent(LogEventArgs logEventArgs)
        {
            // Re-raises with a null sender, as the connection service does.
            Log?.Invoke(null, logEventArgs);
        }

        public virtual void SetConnectionSettings(IConnectionSettings connectionSettings)
        {
            _protocol.connectionService.SetConnectionSettings(connectionSettings);
        }

        public virtual void Connect()
        {
            _protocol.connectionService.Open();
        }

        public virtual void Disconnect()
        {
            _protocol.connectionService.Close();
        }

        public virtual void Dispose()
        {
            // Disposes the protocol's connection service, not the protocol object itself.
            _protocol.connectionService.Dispose();
        }

        #endregion

        private byte[] buffer = new byte[0];
    }
}
