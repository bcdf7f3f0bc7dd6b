/*
 * Base for transports that wraps each abstract Do* operation in a public method that checks the
 * open state first. SetConnectionSettings validates and applies settings; it first closes an open
 * connection when a subclass reports a change, then marks the service ready. Reads on a closed
 * connection log an error and return an empty array, while writes on a closed connection go
 * through OpenAndWrite. Log messages are raised with a null sender, and FreeService closes any
 * dependent services that are still open.
 */
using Connection.Connection;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Properties;
using System;
using System.Collections.Generic;

namespace Connection.ConnectionServices
{
    public abstract class ConnectionService : IConnectionService, IDisposable
    {
        #region Events

        public abstract event EventHandler<MessageEventArgs> EventConnected;
        public abstract event EventHandler<MessageEventArgs> EventConnectionFailed;
        public abstract event EventHandler<MessageEventArgs> EventDisconnected;
        public abstract event EventHandler<ConnectionServiceEventArgs> EventDataReceived;
        public event EventHandler<LogEventArgs> Log;

        #endregion Events

        /// <summary>
        /// Services that FreeService closes; the list starts empty.
        /// </summary>
        public List<IConnectionService> DependServices { get; set; }

        #region State

        /// <summary>
        /// Becomes true after the first accepted settings; no code in this class resets it.
        /// </summary>
        public bool IsReady { get; private set; }

        public abstract bool IsOpen { get; }

        #endregion State

        #region Constructor, destructor

        public ConnectionService()
        {
            DependServices = new List<IConnectionService>();
        }

        public void LogEvent(LogEventArgs logEventArgs)
        {
            Log?.Invoke(null, logEventArgs);
        }

        public void LogEvent(LogMessageStatus status, LogMessageType type, string message)
        {
            Log?.Invoke(null, new LogEventArgs("", status, type, message));
        }

        #endregion Constructor, destructor

        #region Methods

        public void SetConnectionSettings(IConnectionSettings connectionSettings)
        {
            // Null or invalid settings only log an error and leave the current settings and
            // IsReady unchanged.
            if (connectionSettings == null)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.ConnectionSettingsNotSet);
                return;
            }
            if (!connectionSettings.IsValid())
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.IncorrectSettings);
                return;
            }

            // The base IsConnectionChanged returns false, so unless a subclass overrides it, an
            // open connection stays open while the new settings are applied.
            if (IsOpen && IsConnectionChanged(connectionSettings))
            {
                Close();
            }

            DoSetConnectionSettings(connectionSettings);
            IsReady = true;
        }

        protected virtual bool IsConnectionChanged(IConnectionSettings connection)
        {
            return false;
        }

        protected abstract void DoSetConnectionSettings(IConnectionSettings connectionSettings);

        public void Open()
        {
            // Does nothing when already open, so repeated calls do not reopen.
            if (!IsOpen)
            {
                DoOpen();
            }
        }

        public void OpenAndWrite(byte[] bytes)
        {
            // When already open, this does nothing and the bytes are not sent; Write is the entry
            // point that covers both states.
            if (!IsOpen)
            {
                DoOpenAndWrite(bytes);
            }
        }

        protected abstract void DoOpen();

        protected abstract void DoOpenAndWrite(byte[] bytes);

        public void Close()
        {
            // Closing an already closed service does nothing.
            if (!IsOpen)
            {
                return;
            }
            DoClose();
        }

        protected abstract void DoClose();

        public virtual byte[] Read(int count)
        {
            if (!IsOpen)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableReadFromClosedPort);
                return new byte[0];
            }
            // count is passed to DoRead unchanged; its meaning is left to the subclass.
            return DoRead(count);
        }

        protected abstract byte[] DoRead(int count);

        public virtual byte[] Read()
        {
            if (!IsOpen)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableReadFromClosedPort);
                return new byte[0];
            }
            return DoRead();
        }

        protected abstract byte[] DoRead();

        public virtual void Write(byte[] bytes)
        {
            // Writes directly when open; otherwise it delegates to OpenAndWrite, so the first
            // write can open the connection.
            if (IsOpen)
            {
                DoWrite(bytes);
            }
            else
            {
                OpenAndWrite(bytes);
            }
        }

        protected abstract void DoWrite(byte[] bytes);

        /// <summary>
        /// Does nothing here; override to release transport resources.
        /// </summary>
        public virtual void Dispose()
        {
        }

        protected void FreeService()
        {
            // Closes each dependent service that is open and skips closed ones.
            foreach (var service in DependServices)
            {
                if (service.IsOpen)
                {
                    service.Close();
                }
            }
        }

        #endregion Methods
    }
}
