/*
 * Runs a TCP client over a non-blocking Socket using Begin/End asynchronous calls. DoOpenAndWrite
 * replaces an unconnected socket, then starts BeginConnect with a ConnectState carrying that
 * socket and any bytes to send once connected. ConnectCallback finishes the connect, raises
 * EventConnected, starts the receive loop and sends the pending bytes. ReceiveCallback forwards
 * each chunk and re-arms itself, and treats an empty receive on a readable socket with nothing
 * available as the peer closing. Every callback compares its socket with _socket and drops results
 * from a socket that has since been replaced, and reading happens only through events, as DoRead
 * returns nothing.
 */
namespace Connection.ConnectionServices
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;

    using global::Connection.Connection;
    using global::Connection.Properties;
    using global::Connection.Protocols.ProtocolEventArgs;

    public class TcpIPClientConnectionService : ConnectionService
    {
        private TcpIPConnection _connection = new TcpIPConnection();
        public TcpIPConnection tcpIPConnection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        private Socket _socket;
        /// <summary>
        /// One buffer shared by every receive; each event gets its own copy of the received bytes,
        /// and the next receive is started only after that copy.
        /// </summary>
        private byte[] buffer = new byte[50 * 1024]; //buffer size = 50kb

        public TcpIPClientConnectionService()
        {
            Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
        }
        public TcpIPClientConnectionService(Socket socket)
        {
            Initialize(socket);
        }
        /// <summary>
        /// An unconnected socket is always swapped for a fresh one before connecting, so each
        /// attempt starts on a new socket; a connected socket is kept.
        /// </summary>
        private void Initialize()
        {
            if (_socket == null)
            {
                Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
            }
            if (_socket.Connected == false)
            {
                try
                {
                    // Disconnect on a socket that is not connected is expected to fail, and the
                    // error is ignored.
                    _socket.Disconnect(false);
                }
                catch { }
                Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
            }
        }
        private void Initialize(Socket socket)
        {
            _socket = socket;
            // Non-blocking, so all I/O in this class goes through Begin* calls and their
            // callbacks.
            _socket.Blocking = false;
        }

        public override event EventHandler<MessageEventArgs> EventConnected;
        public override event EventHandler<MessageEventArgs> EventConnectionFailed;
        public override event EventHandler<MessageEventArgs> EventDisconnected;

        public override event EventHandler<ConnectionServiceEventArgs> EventDataReceived;

        public override bool IsOpen
        {
            // Socket.Connected reflects the last operation, so after the peer drops it can stay
            // true until a send or receive fails.
            get { return _socket.Connected; }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Closing the socket ends pending Begin calls; their callbacks then throw from End*
            // and land in their catch blocks.
            _socket.Close();
        }

        protected override void DoSetConnectionSettings(IConnectionSettings connection)
        {
            // Precondition: the settings must be a TcpIPConnection, or the as-cast yields null and
            // this throws.
            _connection.IPAddress = (connection as TcpIPConnection).IPAddress;
            _connection.Port = (connection as TcpIPConnection).Port;
        }

        protected override bool IsConnectionChanged(IConnectionSettings connection)
        {
            if (_connection.IPAddress != (connection as TcpIPConnection).IPAddress)
            {
                return true;
            }
            if (_connection.Port != (connection as TcpIPConnection).Port)
            {
                return true;
            }
            return false;
        }

        protected override void DoOpen()
        {
            // Opening is an open-and-write with nothing to write, which ConnectCallback skips.
            DoOpenAndWrite(null);
        }

        protected override void DoOpenAndWrite(byte[] bytes)
        {
            Initialize();
            LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} {1}", Localization.AttemptingConnectWith, _connection.ToString()));

            // The state binds the callback to the socket this attempt used, so a later Initialize
            // can be detected there.
            ConnectState state = new ConnectState { Socket = _socket, BytesToWrite = bytes };
            try
            {
                // Connection errors surface in ConnectCallback; errors from starting the connect
                // are logged and reported here the same way.
                var result = _socket.BeginConnect(_connection.IPAddress, _connection.Port, new AsyncCallback(ConnectCallback), state);
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
                EventConnectionFailed?.Invoke(null, new MessageEventArgs(string.Format("{0}", e.Message.ToString())));
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            ConnectState state = (ConnectState)ar.AsyncState;
            Socket socket = state.Socket;
            // A connect finishing on a socket already replaced by another attempt is ignored, with
            // no event raised.
            if (socket != this._socket)
            {
                return;
            }
            try
            {
                socket.EndConnect(ar);
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} {1}", Localization.ConnectedWith, socket.RemoteEndPoint.ToString()));
                EventConnected?.Invoke(null, new MessageEventArgs(string.Format("{0} {1}", Localization.ConnectedWith, socket.RemoteEndPoint.ToString())));
                // The receive loop begins only after a successful connect.
                DoReadStart();
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
                EventConnectionFailed?.Invoke(null, new MessageEventArgs(string.Format("{0}", e.Message.ToString())));
            }
            // Runs after either branch; after a failed connect IsOpen is false and the pending
            // bytes are dropped.
            if (state.BytesToWrite != null && IsOpen)
            {
                DoWrite(state.BytesToWrite);
            }
        }

        protected override byte[] DoRead(int count)
        {
            // Always empty; received data leaves only through EventDataReceived.
            return new byte[0];
        }

        protected override byte[] DoRead()
        {
            return new byte[0];
        }

        protected void DoReadStart()
        {
            try
            {
                // The socket is passed as state so ReceiveCallback can tell whether it was
                // replaced meanwhile.
                _socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), _socket);
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                if (socket != this._socket)
                {
                    return;
                }
                int count = socket.EndReceive(ar);
                if (count > 0)
                {
                    // Copies just the received bytes, e.g. 12 bytes into a 12-byte array, and
                    // re-arms only afterward so the shared buffer is not overwritten first.
                    EventDataReceived?.Invoke(null, new ConnectionServiceEventArgs(buffer.Take(count).ToArray()));
                    if (IsOpen)
                    {
                        _socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), _socket);
                    }
                }
                else
                {
                    // A zero-byte receive that Poll (waiting up to 1000 microseconds) reports
                    // readable with nothing Available is the usual sign of the peer closing; if
                    // either test fails, nothing happens and the loop is not re-armed.
                    if (IsOpen)
                    {
                        try
                        {
                            bool part1 = _socket.Poll(1000, SelectMode.SelectRead);
                            bool part2 = (_socket.Available == 0);
                            if ((part1 && part2))
                            {
                                EventDisconnected?.Invoke(null, new MessageEventArgs(string.Format("{0} ({1})", Localization.RemoteSideCloseConnection, _socket.RemoteEndPoint.ToString())));
                                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} ({1})", Localization.RemoteSideCloseConnection, _socket.RemoteEndPoint.ToString()));
                                try
                                {
                                    // Close is inherited; its errors are ignored since the link is
                                    // already gone.
                                    Close();
                                }
                                catch { }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure here, including EndReceive on a closed socket, is logged and
                // followed by a close attempt.
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, e.Message.ToString());
                try
                {
                    Close();
                }
                catch { }
            }
        }

        protected override void DoWrite(byte[] byteData)
        {
            try
            {
                // Errors starting a send are swallowed; only errors at completion are logged, in
                // SendCallback.
                _socket.BeginSend(byteData, 0, byteData.Length, SocketFlags.None, new AsyncCallback(SendCallback), _socket);
            }
            catch { }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                if (socket != this._socket)
                {
                    return;
                }
                // EndSend completes the send and raises any send error into the catch below.
                int count = socket.EndSend(ar);
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
            }
        }

        protected override void DoClose()
        {
            // The peer is named from the settings: RemoteEndPoint throws once the link is down.
            LogEvent(LogMessageStatus.OnlyLog, LogMessageType.Error, string.Format("{0} {1}", Localization.AttemptingCloseConnection, _connection.ToString()));
            // EventDisconnected is raised later, from DisconnectCallback; the socket then reads as
            // unconnected, so the next open builds a new one.
            _socket.BeginDisconnect(false, new AsyncCallback(DisconnectCallback), _socket);
        }

        private void DisconnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                if (socket != this._socket)
                {
                    return;
                }
                LogEvent(LogMessageStatus.OnlyLog, LogMessageType.Notify, string.Format("{0} {1}", Localization.ConnectionClose, _connection.ToString()));
                EventDisconnected?.Invoke(null, new MessageEventArgs(Localization.ConnectionClose));
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
            }
        }

        /// <summary>
        /// Travels as the connect's async state, carrying the socket used and the bytes to send
        /// once connected.
        /// </summary>
        private class ConnectState
        {
            public Socket Socket { get; set; }
            public byte[] BytesToWrite { get; set; }
        }
    }
}
