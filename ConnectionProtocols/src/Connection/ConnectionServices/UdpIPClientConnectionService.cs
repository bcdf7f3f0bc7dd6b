/*
 * Runs a UDP client with the same Begin/End pattern as the TCP client, over a datagram socket.
 * Connecting a UDP socket only fixes its default remote endpoint, so EventConnected means the
 * address was set, not that a peer answered. Connect completion is handled once, from either the
 * BeginConnect callback or a thread-pool wait on its handle, whichever runs first, guarded by
 * ConnectState.Handled. After connecting, each datagram received is forwarded as one
 * EventDataReceived and the receive is re-armed. Closing is synchronous: DoClose logs, pauses and
 * closes the socket directly.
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

    public class UdpIPClientConnectionService : ConnectionService
    {
        private TcpIPConnection _connection = new TcpIPConnection();
        public TcpIPConnection tcpIPConnection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        private Socket _socket;
        /// <summary>
        /// Each receive holds at most 4096 bytes, so a single datagram is delivered in one event
        /// only up to that size.
        /// </summary>
        private byte[] buffer = new byte[4096];
        public UdpIPClientConnectionService()
        {
            Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
        }
        public UdpIPClientConnectionService(Socket socket)
        {
            Initialize(socket);
        }
        /// <summary>
        /// An unconnected socket is always replaced by a fresh datagram socket, so each connect
        /// attempt starts clean; a connected one is kept.
        /// </summary>
        private void Initialize()
        {
            if (_socket == null)
            {
                Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
            }
            if (_socket.Connected == false)
            {
                try
                {
                    // Disconnect on an unconnected socket is expected to fail, and the failure is
                    // ignored.
                    _socket.Disconnect(false);
                }
                catch { }
                Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
            }
        }
        private void Initialize(Socket socket)
        {
            _socket = socket;
            // Non-blocking, so all I/O here goes through Begin* calls and their callbacks.
            _socket.Blocking = false;
        }

        public override event EventHandler<MessageEventArgs> EventConnected;
        public override event EventHandler<MessageEventArgs> EventConnectionFailed;
        public override event EventHandler<MessageEventArgs> EventDisconnected;

        public override event EventHandler<ConnectionServiceEventArgs> EventDataReceived;

        public override bool IsOpen
        {
            get { return _socket.Connected; }
        }

        public override void Dispose()
        {
            base.Dispose();
            _socket.Close();
        }

        protected override void DoSetConnectionSettings(IConnectionSettings connection)
        {
            // Reuses TcpIPConnection for address and port; any other settings type makes the
            // as-cast null and this throws.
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

            // This one state object is shared by the callback and the thread-pool wait, and its
            // Handled flag decides which of them proceeds.
            ConnectState state = new ConnectState { Socket = _socket, BytesToWrite = bytes };
            try
            {
                var result = _socket.BeginConnect(_connection.IPAddress, _connection.Port, new AsyncCallback(ConnectCallback), state);
                // Mono does not call the callback of a connect that completes at once, as a UDP one
                // does, so the end of the connect is also awaited here; the first to come handles it.
                System.Threading.ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, (o, timedOut) => ConnectCallback(result), null, -1, true);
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
            // Exchange sets Handled to 1 and returns the old value: the first caller sees 0 and
            // continues, the second sees 1 and returns.
            if (System.Threading.Interlocked.Exchange(ref state.Handled, 1) == 1) return;
            Socket socket = state.Socket;
            // A connect finishing on a socket already replaced by a later attempt is ignored.
            if (socket != this._socket)
            {
                return;
            }
            try
            {
                socket.EndConnect(ar);
                // The peer is named from the settings, as in DoClose, not from RemoteEndPoint.
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} {1}", Localization.ConnectedWith, _connection.ToString()));
                EventConnected?.Invoke(null, new MessageEventArgs(string.Format("{0} {1}", Localization.ConnectedWith, _connection.ToString())));
                // Receiving starts only after a successful connect.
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
                // The socket is passed as state so ReceiveCallback can detect a replaced socket.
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
                    // Copies only the count bytes received, then re-arms, so the shared buffer is
                    // not overwritten before the copy.
                    EventDataReceived?.Invoke(null, new ConnectionServiceEventArgs(buffer.Take(count).ToArray()));
                    if (IsOpen)
                    {
                        _socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), _socket);
                    }
                }
                else
                {
                    // A zero count, which for UDP can be an empty datagram, never re-arms the
                    // receive; the socket is closed only if Poll (up to 1000 microseconds) reports
                    // readable and nothing is available.
                    if (IsOpen)
                    {
                        try
                        {
                            bool part1 = _socket.Poll(1000, SelectMode.SelectRead);
                            bool part2 = (_socket.Available == 0);
                            if ((part1 && part2))
                            {
                                EventDisconnected?.Invoke(null, new MessageEventArgs(string.Format("{0} ({1})", Localization.RemoteSideCloseConnection, _connection.ToString())));
                                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} ({1})", Localization.RemoteSideCloseConnection, _connection.ToString()));
                                try
                                {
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
                // Any failure, including EndReceive on a closed socket, is logged and followed by
                // a DoClose attempt.
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, e.Message.ToString());
                try
                {
                    DoClose();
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
            // The peer is named from the settings: Mono leaves RemoteEndPoint of a UDP socket null.
            LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0} {1}", Localization.AttemptingCloseConnection, _connection.ToString()));
            // Blocks the calling thread for 100 ms before closing; unlike the TCP close, no
            // EventDisconnected is raised on this path.
            System.Threading.Thread.Sleep(100);
            _socket.Close();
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
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, string.Format("{0} {1}", Localization.ConnectionClose, _connection.ToString()));
                EventDisconnected?.Invoke(null, new MessageEventArgs(Localization.ConnectionClose));
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}", e.Message.ToString()));
            }
        }

        /// <summary>
        /// Travels as the connect's async state, carrying the socket, the bytes to send after
        /// connecting, and the once-only flag.
        /// </summary>
        private class ConnectState
        {
            public Socket Socket { get; set; }
            public byte[] BytesToWrite { get; set; }
            /// <summary>
            /// A plain field rather than a property so Interlocked.Exchange can take it by ref; 0
            /// means not yet handled.
            /// </summary>
            public int Handled;
        }
    }
}
