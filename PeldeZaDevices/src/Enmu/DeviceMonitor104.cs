using System;
using System.Collections.Generic;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.ProtocolEventArgs;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Polls an upstream IEC 104 channel of a controller as a control centre does: general and
    /// counter interrogation, clock synchronisation, commands and set points; the ASDUs that come
    /// back are handed on as measured values, command and set point confirmations and
    /// synchronisation replies.
    /// </summary>
    public class DeviceMonitor104
    {
        /// <summary>
        /// Qualifier of interrogation: station interrogation (global).
        /// </summary>
        private const byte StationInterrogation = 20;

        /// <summary>
        /// Qualifier of counter interrogation: general request counter.
        /// </summary>
        private const byte GeneralCounterRequest = 5;

        private const Asdu.TypeIdentification InterrogationCommand = (Asdu.TypeIdentification)100;
        private const Asdu.TypeIdentification CounterInterrogationCommand = (Asdu.TypeIdentification)101;
        private const Asdu.TypeIdentification ClockSynchronisationCommand = (Asdu.TypeIdentification)103;

        private readonly IEC104 _iec104;
        private bool _keepConnection;

        public event EventHandler<ObjectEventArgs> MeasuredReceived;
        public event EventHandler<ObjectEventArgs> TuCommandReceived;
        public event EventHandler<ObjectEventArgs> SpCommandReceived;
        public event EventHandler<ObjectEventArgs> SynchTimeReceived;
        public event EventHandler<MessageEventArgs> EventConnected;
        public event EventHandler<MessageEventArgs> EventDisConnected;

        public DeviceMonitor104(IEC104 iec104)
        {
            _iec104 = iec104;
            _iec104.connectionService.SetConnectionSettings(new TcpIPConnection());
            _iec104.MeasuredReceivedEvent += (o, e) => MeasuredReceived?.Invoke(this, new ObjectEventArgs(e.Object));
            _iec104.TuCommandReceivedEvent += (o, e) => TuCommandReceived?.Invoke(this, new ObjectEventArgs(e.Object));
            _iec104.SpCommandReceivedEvent += (o, e) => SpCommandReceived?.Invoke(this, new ObjectEventArgs(e.Object));
            _iec104.SynchronizationCommandReceivedEvent += (o, e) => SynchTimeReceived?.Invoke(this, new ObjectEventArgs(e.Object));
            _iec104.connectionService.EventConnected += (o, e) => EventConnected?.Invoke(this, e);
            _iec104.connectionService.EventDisconnected += (o, e) =>
            {
                _iec104.Close();
                EventDisConnected?.Invoke(this, e);
            };
            _iec104.connectionService.EventConnectionFailed += (o, e) => EventDisConnected?.Invoke(this, e);
        }

        public Iec104Settings iec104Settings
        {
            get => _iec104.iec104Settings;
            set => _iec104.iec104Settings = value;
        }

        public AsduSettings asduSettings
        {
            get => _iec104.asduSettings;
            set => _iec104.asduSettings = value;
        }

        /// <summary>
        /// The address and TCP port of the polled channel.
        /// </summary>
        public TcpIPConnection tcpIPConnection
        {
            get => ((TcpIPClientConnectionService)(object)_iec104.connectionService).tcpIPConnection;
            set => ((TcpIPClientConnectionService)(object)_iec104.connectionService).tcpIPConnection = value;
        }

        /// <summary>
        /// Keep the connection open after a request, so spontaneous data keeps coming.
        /// </summary>
        public void SetKeepConnection(bool keepConnection)
        {
            _keepConnection = keepConnection;
        }

        public bool KeepConnection => _keepConnection;

        /// <summary>
        /// General (station) interrogation; the link is opened first when it is closed.
        /// </summary>
        public void StartGIPolling()
        {
            Send(InterrogationCommand, 0, new[] { StationInterrogation });
        }

        /// <summary>
        /// Counter interrogation (the 101 command): the integrated totals.
        /// </summary>
        public void Start101Polling()
        {
            Send(CounterInterrogationCommand, 0, new[] { GeneralCounterRequest });
        }

        /// <summary>
        /// Clock synchronisation with the time of this computer (CP56Time2a).
        /// </summary>
        public void SynchTime()
        {
            Send(ClockSynchronisationCommand, 0, GetTime(DateTime.Now));
        }

        /// <summary>
        /// A command of the given type to an information object; structure is the command
        /// qualifier (state, select bit 0x80).
        /// </summary>
        public void TuCommand(Asdu.TypeIdentification type, uint address, byte structure)
        {
            Send(type, address, new[] { structure });
        }

        /// <summary>
        /// A set point of the given type: the value (2 bytes, little endian) and its qualifier
        /// (select bit 0x80).
        /// </summary>
        public void SpCommand(Asdu.TypeIdentification type, uint address, short value, byte structure)
        {
            var data = new List<byte>(BitConverter.GetBytes(value)) { structure };
            Send(type, address, data.ToArray());
        }

        /// <summary>
        /// Stops the data transfer and closes the link.
        /// </summary>
        public void EndPolling()
        {
            if (_iec104.connectionService.IsOpen)
                _iec104.Stop();
            _iec104.Close();
            _iec104.connectionService.Close();
        }

        private void Send(Asdu.TypeIdentification type, uint address, byte[] data)
        {
            var asdu = new Asdu(asduSettings, type, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), address, data);
            _iec104.SendAsdu(asdu);
        }

        /// <summary>
        /// CP56Time2a: milliseconds of the minute, minute, hour, day of month with day of week,
        /// month, year of the century.
        /// </summary>
        public static byte[] GetTime(DateTime time)
        {
            var milliseconds = (ushort)(time.Second * 1000 + time.Millisecond);
            var dayOfWeek = time.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
            return new[]
            {
                (byte)(milliseconds & 0xFF),
                (byte)(milliseconds >> 8),
                (byte)time.Minute,
                (byte)time.Hour,
                (byte)(time.Day | (dayOfWeek << 5)),
                (byte)time.Month,
                (byte)(time.Year % 100)
            };
        }
    }
}
