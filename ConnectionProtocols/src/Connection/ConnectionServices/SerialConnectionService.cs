/*
 * Wraps a System.IO.Ports.SerialPort behind the ConnectionService base, which drives it through
 * the Do* overrides. Settings are first copied into _connection and only pushed onto the port when
 * DoOpen runs. Incoming bytes leave by two paths: the DataReceived handler forwards whatever is
 * buffered as EventDataReceived, while DoRead(count) blocks for an exact number of bytes. Both
 * paths take _readLock so neither takes bytes the other is reading. Closing runs on a background
 * thread kept in _stopThread, which IsOpen and DoOpen consult so that a reopen waits for the
 * pending close.
 */
namespace Connection.ConnectionServices
{
    using System;
    using System.IO.Ports;

    using global::Connection.Connection;
    using global::Connection.Properties;
    using global::Connection.Protocols.ProtocolEventArgs;

    public class SerialConnectionService : ConnectionService
    {
        /// <summary>
        /// Current settings; DoSetConnectionSettings copies fields into whichever instance this
        /// field holds, so replacing it through the property discards earlier copied values.
        /// </summary>
        private SerialConnection _connection = new SerialConnection();
        public SerialConnection serialConnection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected SerialPort _port;
        // Held by a counted read and by the DataReceived handler, so the handler does not take the
        // bytes that a counted read is waiting for.
        private readonly object _readLock = new object();

        /// <summary>
        /// The handlers are attached once to the one port instance this service keeps, so they stay
        /// attached across every close and reopen.
        /// </summary>
        public SerialConnectionService(SerialPort serialPort)
        {
            this._port = serialPort;
            _port.DataReceived += Received;
            _port.ErrorReceived += ErrorReceived;
        }

        public SerialConnectionService()
            : this(new SerialPort())
        {

        }

        public override event EventHandler<MessageEventArgs> EventConnected;
        public override event EventHandler<MessageEventArgs> EventConnectionFailed;
        public override event EventHandler<MessageEventArgs> EventDisconnected;

        public override event EventHandler<ConnectionServiceEventArgs> EventDataReceived;

        // Set by DoClose; while its close is still running the port counts as closed.
        private System.Threading.Thread _stopThread;

        public override bool IsOpen
        {
            // Example: just after DoClose, _port.IsOpen can still be true while ClosePort runs,
            // yet this returns false because _stopThread is alive.
            get { return _port.IsOpen && (_stopThread == null || !_stopThread.IsAlive); }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Also reached from the failure paths of DoOpen and ClosePort, not only from callers.
            _port.Dispose();
        }

        protected override void DoSetConnectionSettings(IConnectionSettings connection)
        {
            // The settings must be a SerialConnection; any other type makes the as-cast null and
            // the property access throws NullReferenceException.
            _connection.PortName = (connection as SerialConnection).PortName;
            _connection.BaudRate = (connection as SerialConnection).BaudRate;
            _connection.Parity = (connection as SerialConnection).Parity;
        }

        /// <summary>
        /// Compares only the three fields SetPortProperties applies, returning true at the first
        /// difference.
        /// </summary>
        protected override bool IsConnectionChanged(IConnectionSettings connection)
        {
            if (_connection.PortName != (connection as SerialConnection).PortName)
            {
                return true;
            }
            if (_connection.BaudRate != (connection as SerialConnection).BaudRate)
            {
                return true;
            }
            if (_connection.Parity != (connection as SerialConnection).Parity)
            {
                return true;
            }
            return false;
        }

        protected override void DoOpen()
        {
            // An open right after a close waits for that close to finish.
            _stopThread?.Join();
            // Settings reach the port only here, so changes made while the port is open take
            // effect on the next open.
            SetPortProperties();
            try
            {
                _port.Open();
            }
            catch (Exception exp)
            {
                // A failed open disposes the port and logs; no exception leaves this method and no
                // EventConnectionFailed is raised here.
                Dispose();
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}: {1}", Localization.UnavailableOpenPort, exp.Message));
            }
        }

        protected override void DoOpenAndWrite(byte[] bytes)
        {
            DoOpen();
            // IsOpen is false after a failed open, so the bytes are then not written.
            if (IsOpen)
            {
                Write(bytes);
            }
        }

        protected override void DoClose()
        {
            try
            {
                // Close runs on a separate thread, since SerialPort.Close waits for a running
                // DataReceived handler, which may be the caller itself or be waiting on the
                // caller's thread. The disconnect event fires without waiting for it; IsOpen
                // already reports the port closed.
                _stopThread = new System.Threading.Thread(new System.Threading.ThreadStart(ClosePort));
                _stopThread.Start();
                // Raised at once on the caller's thread, before ClosePort has necessarily
                // finished.
                EventDisconnected?.Invoke(null, new MessageEventArgs(Localization.ConnectionClose));
            }
            catch (Exception e)
            {
                LogEvent(LogMessageStatus.OnlyLog, LogMessageType.Error, string.Format("{0}: {1}", Localization.UnavailableClosePort, e.Message));
            }
        }

        private void ClosePort()
        {
            try
            {
                // Runs on _stopThread; errors are only logged, never shown as status.
                _port.Close();
            }
            catch (Exception exp)
            {
                Dispose();
                LogEvent(LogMessageStatus.OnlyLog, LogMessageType.Error, string.Format("{0}: {1}", Localization.UnavailableClosePort, exp.Message));
            }
        }

        protected override byte[] DoRead(int count)
        {
            // The full count-sized buffer is returned even on a short read; the unfilled tail
            // stays zero.
            byte[] buffer = new byte[count];
            int offset = 0;
            // The loop starts with i = 1 to enter and ends when the count is reached or a read
            // yields 0 or throws (a port timeout lands in the catch). Example: count 8, reads of 5
            // then 3 give offset 8 and stop; reads of 5 then a timeout leave offset 5.
            lock (_readLock)
            for (int i = 1; i > 0 && offset < count; offset += i)
            {
                try
                {
                    // Asks only for the bytes still missing, so offset never passes count.
                    i = _port.Read(buffer, offset, buffer.Length - offset);
                }
                catch (Exception exp)
                {
                    i = 0;
                    LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}: {1}", Localization.ReadError, exp.Message));
                }
            }
            // Example: 5 of 8 bytes logs the timeout text followed by "5/8".
            if (offset < count)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0} {1}/{2}", Localization.TimedOutBytesReceived, offset, count));
            }
            return buffer;
        }

        protected override byte[] DoRead()
        {
            // Always empty; uncounted data arrives only through EventDataReceived.
            return new byte[0];
        }

        protected override void DoWrite(byte[] bytes)
        {
            try
            {
                // Write errors are logged and not rethrown, so callers get no failure signal.
                _port.Write(bytes, 0, bytes.Length);
            }
            catch (Exception exp)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}: {1}", Localization.WriteError, exp.Message));
            }
        }

        private void SetPortProperties()
        {
            _port.PortName = _connection.PortName;
            _port.BaudRate = _connection.BaudRate;
            _port.Parity = _connection.Parity;
        }

        /// <summary>
        /// Raised on a SerialPort worker thread, not the caller's.
        /// </summary>
        protected void Received(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] buffer = null;
            try
            {
                // Reads only what is already buffered, so one device message may arrive split over
                // several events; while a counted read runs, it waits and then takes what is left.
                lock (_readLock)
                {
                    int bytes = _port.BytesToRead;
                    buffer = new byte[bytes];
                    // If a counted read just drained the buffer, bytes is 0 and an empty array is
                    // passed on.
                    _port.Read(buffer, 0, bytes);
                }
            }
            catch (Exception exp)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}: {1}", Localization.ReadError, exp.Message));
                return;
            }
            // Raised outside the lock, so subscribers do not hold up a counted read.
            EventDataReceived?.Invoke(null, new ConnectionServiceEventArgs(buffer));
        }

        /// <summary>
        /// Drains and discards whatever is buffered when a port error is reported, without taking
        /// _readLock.
        /// </summary>
        protected void ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            byte[] buffer = null;
            try
            {
                int bytes = _port.BytesToRead;
                buffer = new byte[bytes];
                _port.Read(buffer, 0, bytes);
            }
            catch (Exception exp)
            {
                LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format("{0}: {1}", Localization.ReadError, exp.Message));
            }
        }

        /// <summary>
        /// Milliseconds to send length bytes at 10 bits per byte, 11 with a parity bit. Example: 8
        /// bytes at 9600 baud, no parity: 10*8*1000/9600 = 8 after integer division; with parity
        /// 88000/9600 = 9.
        /// </summary>
        public int DelayReceive(byte length)
        {
            byte j = 10;
            if (_port.Parity != Parity.None)
            {
                j++;
            }
            return j * length * 1000 / _port.BaudRate;
        }
    }
}
