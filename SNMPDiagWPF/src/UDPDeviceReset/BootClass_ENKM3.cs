/*
 * Client for a UDP boot protocol used with Ethernet devices. The abstract base resolves Host and
 * sends a start packet, both broadcast by serial and unicast. It checks the reply and reads the
 * serial number, keeps the link alive with a timer-driven ping, and finally sends a reset command.
 * Each command goes out through UdpTx, which appends a CRC. Replies arrive through an asynchronous
 * BeginReceive callback that copies them into _rxBuf and sets _udpHandle, which UdpRx waits on.
 * UdpRx also answers the device's cmd 10 challenges before it returns an ordinary reply.
 * Subclasses only set the name, identifiers and block sizes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using SNMPDiagWPF;
using SNMPDiagWPF.Classes;

namespace UDPDeviceReset
{
    public abstract class BootDeviceEth
    {
        /// <summary>
        /// This value is the first header field of every command; UdpRx rejects a reply whose first
        /// field differs.
        /// </summary>
        public const uint WorkId = 0x6B726F77;

        /// <summary>
        /// Passes the client to the receive callback, so EndReceive runs on the same client that
        /// started the receive even if _udp has since been replaced.
        /// </summary>
        private class UdpReceiveState
        {
            public UdpClient Client;

            public UdpReceiveState() { }

            public UdpReceiveState(UdpClient udp)
            {
                Client = udp;
            }
        }

        /// <summary>
        /// The event is static, so handlers receive lost-connection notices from every device
        /// instance, with the instance as sender.
        /// </summary>
        public static event EventHandler LostConnection;

        /// <summary>
        /// Название устройства
        /// </summary>
        public string Name { get; protected set; }
        /// <summary>
        /// Защита конца прошивки на конце блоков
        /// Это количество последних байт в блоке 
        /// не включаемых в CRC
        /// </summary>
        public int HexProtect { get; protected set; }
        /// <summary>
        /// Размер блока в hex-прошивке
        /// Размер одного блока в блочном hex-файле.
        /// </summary>
        public int HexSize { get; protected set; }
        /// <summary>
        /// Базовый идентификатор устройства
        /// </summary>
        public uint ID
        {
            // The setter overwrites all five protocol identifiers, including the IdIP default, so
            // a subclass must set ID before changing any single identifier.
            get { return _baseId; }
            set
            {
                _baseId = value;
                IdHash = value;
                IdCom = value;
                IdUsb = value;
                IdIP = value;
                IdFirmware = value;
            }
        }
        /// <summary>
        /// Идентификатор для работы с протоколом UDP
        /// </summary>
        public uint IdIP { get; protected set; } = 0xF427EC35;
        /// <summary>
        /// Идентификатор прошивки в памяти
        /// </summary>
        public uint IdFirmware { get; protected set; }
        /// <summary>
        /// Идентификатор хэша
        /// </summary>
        public uint IdHash { get; protected set; }
        /// <summary>
        /// Идентификатор протокола COM
        /// </summary>
        public uint IdCom { get; protected set; }
        /// <summary>
        /// Идентификатор USB
        /// </summary>
        public uint IdUsb { get; protected set; }
        /// <summary>
        /// Порт для UDP соединения
        /// </summary>
        public int UdpPort { get; protected set; } = 0x11C9;
        /// <summary>
        /// PID устройства
        /// </summary>
        public ushort PID { get; protected set; }
        /// <summary>
        /// Серийный номер устройства
        /// </summary>
        public uint SerialNumber { get; set; }
        /// <summary>
        /// Пароль устройства
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Используется ли альтернативная версия протокола
        /// </summary>
        public bool IsBelsazaVersion { get; protected set; }
        /// <summary>
        /// Адрес устройства (Имя или IP)
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// Соединяться по серийному номеру
        /// </summary>
        public bool ConnectionFromSN { get; set; } = true;
        /// <summary>
        /// Список идентификаторов устройства
        /// </summary>
        public HashSet<uint> DeviceIds { get; private set; } = new HashSet<uint>();

        /// <summary>
        /// Shared by all instances and starts signaled. While it is signaled, EthStart's resolve
        /// loop makes exactly one attempt; while it is reset, the loop retries every 100 ms. UdpRx
        /// sets it after 16 replies in a row that were all challenges.
        /// </summary>
        public static ManualResetEvent MainEvent = new ManualResetEvent(true);

        /// <summary>
        /// Reset before each send and set by the receive callback or by UdpException; UdpRx waits
        /// on it for a reply.
        /// </summary>
        private readonly ManualResetEvent _udpHandle = new ManualResetEvent(false);
        /// <summary>
        /// EthPing blocks on this before each ping attempt, and EthStopPing sets it to release any
        /// waiter.
        /// </summary>
        private readonly ManualResetEvent _pingHandle = new ManualResetEvent(true);

        /// <summary>
        /// Подключиться к модулю Енкм3 по IP адресу
        /// </summary>
        /// <returns></returns>
        protected virtual bool EthStart()
        {
            // The password is copied into a fixed 32-char block: longer passwords are cut to 32
            // chars and shorter ones are padded with '\0'. A null Password throws from Take.
            var password = new char[32];
            Password.Take(32).ToArray().CopyTo(password, 0);
            int index = 0;

            // Resolves the address, retrying every 100 ms only while MainEvent is not signaled.
            do
            {
                _ip = GetIPAddress();
                if (_ip != null) break;
                if(++index > 5)
                    index = 0;

            } 
            while (!MainEvent.WaitOne(100));
            if (_ip == null) return false;

            // UDP command to set address
            var cmdBootStart = new UdpBootStart
            {
                serial = uint.MaxValue,
                boot = 0x746F6F62,
                ID = IdIP,
                IP = BitConverter.ToUInt32(_ip.GetAddressBytes(), 0),
                password = password
            };

            // Two start packets are built: the one above carries serial uint.MaxValue, and this
            // one carries the configured SerialNumber. Both carry the resolved IPv4 bytes read as
            // a little-endian uint.
            var cmdBootStartWithSerial = new UdpBootStart
            {
                serial = SerialNumber,
                boot = 0x746F6F62,
                ID = IdIP,
                IP = BitConverter.ToUInt32(_ip.GetAddressBytes(), 0),
                password = password
            };

            // Binds a new local socket; this must happen before UdpWrite, which uses _udp.
            UdpOpen();
            // Три попытки установить соединение
            for (int c = 0; c < 3; c++)
            {
                if (++index > 5)
                    index = 0;
                // The serial-addressed packet is broadcast, while the generic packet is always
                // unicast to the resolved address.
                if (ConnectionFromSN)
                {
                    var buf = cmdBootStartWithSerial.ToByteArray();
                    UdpWrite(buf, buf.Length, true);
                }
                var _cmdStart = cmdBootStart.ToByteArray();
                UdpWrite(_cmdStart, _cmdStart.Length);
                
                // Ожидание ответа от устройства
                if(UdpRx(500))
                {
                    // Ответ от устройства
                    var rxCmd = _rxBuf.ToUdpBootCmd();
                    // Соединение успешно установлено — продолжаем работать
                    if(rxCmd.cmd == 0x0B && rxCmd.cmd_len == 0)
                    {
                        // Получить серийный номер устройства
                        var success = EthGetSerial();
                        // If reading the serial number fails, the socket is closed and false is
                        // returned.
                        if (!success)
                        {
                            UdpClose();
                            return success;
                        }
                        // Keepalive starts only after the handshake and serial read both succeed.
                        EthStartPing();
                        return success;
                    }
                    // Any valid reply other than cmd 0x0B with an empty payload ends the attempts
                    // at once; only timeouts lead to another try.
                    UdpClose();
                    return false; // Ошибка в команде или ожидание ответа
                }
            }
            // Reached after three attempts with no valid reply.
            UdpClose();
            
            return false;
        }

        protected readonly byte[] memory = new byte[2 * 1024 * 1024];
        protected readonly bool[] kBytes = new bool[2048];

        /// <summary>
        /// Both buffers are 2048 bytes, and UdpRx rejects any reply longer than 1500 bytes.
        /// </summary>
        protected byte[] _txBuf = new byte[2048];
        protected byte[] _rxBuf = new byte[2048];
        /// <summary>
        /// UdpTx updates this on every send, and EthPing uses it to skip pinging a link that is
        /// already busy.
        /// </summary>
        protected DateTime _ethLastCommand;
        protected System.Timers.Timer _ethTimer;

        /// <summary>
        /// Any earlier timer is stopped first so only one keeps firing. Elapsed runs EthPing on a
        /// thread-pool thread every 500 ms.
        /// </summary>
        protected void EthStartPing()
        {
            EthStopPing();
            _ethTimer = new System.Timers.Timer(500);
            _ethTimer.Elapsed += (s, e) => EthPing();
            _ethTimer.Enabled = true;
        }

        protected void EthStopPing()
        {
            // This does nothing unless a timer is running.
            if (_ethTimer != null && _ethTimer.Enabled)
            {
                _ethTimer.Enabled = false;
                _pingHandle.Set();
            }
        }

        protected virtual void EthPing()
        {
            // For example, a command sent 1.2 s ago means no ping, while 3.5 s means a ping is
            // sent. Because the ping itself updates _ethLastCommand through UdpTx, pings actually
            // go out about every 3 to 3.5 s.
            if ((DateTime.Now-_ethLastCommand).TotalSeconds < 3)
            {
                return;
            }

            var success = false;
            for (int i = 0; i < 3; i++)
            {                
                // Подождать окончания работы
                _pingHandle.WaitOne();
                
                // Writes a cmd 7 header with zero payload length over the first 12 bytes; UdpTx
                // then appends the CRC.
                _txBuf.FillUdpBootCmd(IdIP, 7);

                UdpTx();
                if(UdpRx(2000))
                {
                    var rxCmd = _rxBuf.ToUdpBootCmd();
                    // The first valid reply ends the loop. A reply with any other command counts
                    // as failure without another try.
                    success = rxCmd.cmd == 7 && rxCmd.cmd_len == 0; // Команда Ping
                    break;
                }
            }
            if(!success)
            {
                // Raised after three timeouts or after a wrong reply; it runs on the timer's
                // thread.
                OnLostConnection();
            }
        }


        /// <summary>
        /// Получение серийного номера
        /// </summary>
        /// <returns></returns>
        protected virtual bool EthGetSerial()
        {
            // Timeouts are retried up to three times, but a valid reply that is not the serial
            // answer returns false at once.
            for (int c = 0; c < 3; c++)
            {
                // An empty payload gives a 14-byte buffer: the 12-byte header followed by two zero
                // bytes where UdpTx writes the CRC.
                var cmdBuf = UdpBootCmd.Create(IdIP, 9, new byte[] { });
                cmdBuf.CopyTo(_txBuf, 0);

                UdpTx();
                if(UdpRx(2000))
                {
                    var rxCmd = _rxBuf.ToUdpBootCmd();
                    if (rxCmd.cmd == 9 && rxCmd.cmd_len == 4) // Получить серийник
                    {
                        // The serial is the 4-byte little-endian payload right after the header;
                        // Marshal.SizeOf(UdpBootCmd) is 12.
                        SerialNumber = BitConverter.ToUInt32(_rxBuf, Marshal.SizeOf(rxCmd));
                        return true;
                    }

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Событие срабатывает при потере соединения с UDP и TCP устройством
        /// </summary>
        protected virtual void OnLostConnection()
        {
            // Copying the delegate first keeps a handler that unsubscribes on another thread from
            // causing a null call.
            var handler = LostConnection;
            handler?.Invoke(this, EventArgs.Empty);
        }

        #region UDP

        protected void UdpOpen()
        {
            UdpClose();
            // EnableBroadcast is needed for the broadcast start packet sent by UdpWrite.
            _udp = new UdpClient { EnableBroadcast = true, MulticastLoopback = true };
            // Picks the first local port at or above 60000 that is not in use.
            _udpPort = BootDeviceEth.GetAvailablePort(60000);
            // Binds to the address FindBroadcastIP returns for the device address, on the chosen
            // port.
            _udp.Client.Bind(new IPEndPoint(SNMPDiagWPF.Classes.BootClass.Network.FindBroadcastIP(_ip), _udpPort));
        }

        protected void UdpClose()
        {
            // The ping timer is stopped before the socket is closed and set to null.
            EthStopPing();
            if (_udp == null)
                return;
            _udp.Close();
            _udp = null;
        }

        private UdpClient _udp;

        /// <summary>
        /// Sends raw bytes with no CRC appended; EthStart uses it for the start packets. The
        /// receive is armed before Send so a quick reply is not lost.
        /// </summary>
        protected void UdpWrite(byte[] data, int count, bool multicast = false)
        {
            _rxLen = 0;
            var ep = new IPEndPoint(multicast ? IPAddress.Broadcast : _ip, UdpPort);
            var cli = _udp;
            _udpHandle.Reset();
            var state = new UdpReceiveState(_udp);
            cli.BeginReceive(OnUdpReceive, state);
            try
            {
                cli.Send(data, count, ep);
                
            }
            catch (Exception e)
            {
                UdpException(e);
            }
        }

        /// <summary>
        /// Expects a header, and any payload, already in _txBuf. It computes the CRC over header
        /// plus cmd_len payload bytes and writes the CRC right after them. For example, with
        /// cmd_len 4 the CRC covers 16 bytes, fills bytes 16–17, and _txLen is 18.
        /// </summary>
        protected virtual void UdpTx()
        {
            // Дополнительные поля - длина и CRC
            var cmd = _txBuf.ToUdpBootCmd();
            var buflen = cmd.cmd_len;
            // CrcFt3 swaps the CRC's bytes and GetBytes writes little-endian, so the high byte
            // goes first. That order is what makes UdpRx's CRC over message plus CRC come out
            // zero.
            var crc = CrcFt3(_txBuf, Marshal.SizeOf(cmd) + buflen);
            BitConverter.GetBytes(crc).CopyTo(_txBuf, Marshal.SizeOf(cmd) + buflen);

            _rxLen = 0;
            _udpHandle.Reset();
            var state = new UdpReceiveState(_udp);

            // With no open socket, UdpException sets _udpHandle and _rxLen to 0. UdpRx therefore
            // wakes at once and fails its length check instead of waiting out the timeout.
            if(_udp == null)
            {
                UdpException(null);
                return;
            }

            _udp.BeginReceive(OnUdpReceive, state);
            // Исходящий сигнал
            _txLen = Marshal.SizeOf(cmd) + buflen + 2; // 2 байта для CRC

            // Marks activity so EthPing skips its next ping for 3 s.
            _ethLastCommand = DateTime.Now;
            var ep = new IPEndPoint(_ip, UdpPort);
            try
            {
               _udp.Send(_txBuf, _txLen, ep);
            }
            catch (Exception e)
            {
                UdpException(e);
            }
        }


        private void UdpException(Exception e = null)
        {
            _rxLen = 0;
            _udpHandle.Set();
            if(e == null)
                Log.AddExceptionLog(new Exception("NUll exception"), ExceptionEnum.Error);
            else
                Log.AddExceptionLog(e, ExceptionEnum.Information);
        }

        /// <summary>
        /// The catches cover a callback that runs after the socket is closed or its state is
        /// cleared.
        /// </summary>
        private void OnUdpReceive(IAsyncResult ar)
        {
            try
            {
                OnUdpReceive((UdpReceiveState)ar.AsyncState, ar);
            }
            catch (NullReferenceException e)
            {
                Log.AddExceptionLog(e, ExceptionEnum.Warning);
            }
            catch (ObjectDisposedException e)
            {
                Log.AddExceptionLog(e, ExceptionEnum.Warning);
            }
        }

        private void OnUdpReceive(UdpReceiveState state, IAsyncResult ar)
        {
            var ep = new IPEndPoint(System.Net.IPAddress.Any, 0);
            byte[] data = null;
            try
            {
                // If EndReceive fails, the receive is not re-armed, so a waiting UdpRx times out.
                data = state.Client.EndReceive(ar, ref ep);
            }
            catch(Exception exception)
            {
                Log.AddExceptionLog(exception, ExceptionEnum.Warning);
                return;
            }
            // Packets from any other address are dropped and the receive is re-armed, so only the
            // device can signal _udpHandle.
            if (!ep.Address.Equals(_ip))
            {
                // Не от того!
                state.Client.BeginReceive(OnUdpReceive, state);
                return;
            }
            data?.CopyTo(_rxBuf, 0);
            _rxLen = data?.Length ?? 0;   
            _udpHandle.Set();
        }

        /// <summary>
        /// Waits for up to 16 replies. Each reply must carry WorkId and IdIP, have a length equal
        /// to 12 + cmd_len + 2 (for example 18 when cmd_len is 4), be at most 1500 bytes, and have
        /// a zero CRC residue. A cmd 10 challenge with a 4-byte payload is answered and the loop
        /// waits again; any other valid reply returns true.
        /// </summary>
        protected bool UdpRx(int timeout)
        {
            // Header used for answers to challenges: cmd 10 with a 4-byte payload.
            var cmd = UdpBootCmd.Create(IdIP, 10, 0x04);
            for (int i = 0; i < 16; i++)
            {
                if (!_udpHandle.WaitOne(timeout))
                    return false;

                // Проверяем входящие данные
                var rxCmd = _rxBuf.ToUdpBootCmd(); 

                if (rxCmd.work != BootDeviceEth.WorkId)
                    return false;
                if (rxCmd.ID != IdIP)
                    return false;
                var dataIndex = Marshal.SizeOf(rxCmd);
                if (_rxLen != dataIndex + rxCmd.cmd_len + 2)
                    return false; // Неправильная длина

                if (_rxLen > 1500) // В устройстве буфер данных 1500 байт
                    return false;

                // For an intact packet, the CRC taken over the data plus its trailing CRC is zero.
                var crc = BootDeviceEth.CrcFt3(_rxBuf, _rxLen);
                if (crc != 0)
                    return false;

                if (rxCmd.cmd == 10 && rxCmd.cmd_len == 4)
                {
                    // Rewrites the first 16 bytes of _txBuf with the answer header and the
                    // FindHash result. UdpTx then adds the CRC, sends, and re-arms the receive.
                    using (var uDevice = new MemoryStream(_txBuf))
                    {
                        using (var writer = new BinaryWriter(uDevice))
                        {
                            writer.Write(cmd.work);
                            writer.Write(cmd.ID);
                            writer.Write(cmd.cmd_len);
                            writer.Write(cmd.cmd);
                            var value = BitConverter.ToUInt32(_rxBuf, dataIndex);
                            value = FindHash(value, IdIP);
                            writer.Write(value);
                        }
                    }
                    UdpTx();
                }
                else
                {
                    return true;
                }
            }
            // Ошибка
            BootDeviceEth.MainEvent.Set();
            return false;
        }

        #endregion

        /// <summary>
        /// Returns the lowest port at or above startingPort that is not used by an active TCP
        /// connection, TCP listener or UDP listener. The three lists are read once; the filters are
        /// run again for each candidate.
        /// </summary>
        public static int GetAvailablePort(int startingPort)
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();

            IEnumerable<int> tcpConnectionPorts = properties.GetActiveTcpConnections()
                                                            .Where(n => n.LocalEndPoint.Port >= startingPort)
                                                            .Select(n => n.LocalEndPoint.Port);

            IEnumerable<int> tcpListenerPorts = properties.GetActiveTcpListeners()
                                                          .Where(n => n.Port >= startingPort)
                                                          .Select(n => n.Port);

            IEnumerable<int> udpListenerPorts = properties.GetActiveUdpListeners()
                                                          .Where(n => n.Port >= startingPort)
                                                          .Select(n => n.Port);

            int port = Enumerable.Range(startingPort, ushort.MaxValue)
                                 .Where(i => !tcpConnectionPorts.Contains(i))
                                 .Where(i => !tcpListenerPorts.Contains(i))
                                 .Where(i => !udpListenerPorts.Contains(i))
                                 .FirstOrDefault();

            return port;
        }

        /// <summary>
        /// A null Host throws when trimmed; that error, like a failed DNS lookup, is logged and
        /// returns null. An IP literal is returned without a lookup, and otherwise the first
        /// address found is used.
        /// </summary>
        public IPAddress GetIPAddress()
        {
            try
            {
                var host = Host.Trim();
                
                return Dns.GetHostAddresses(host).FirstOrDefault();
            }
            catch (Exception e)
            {
                Log.AddExceptionLog(e, ExceptionEnum.Warning);
                return null;
            }
        }

        private IPAddress _ip;
        private int _udpPort;
        private uint _baseId;
        protected int _txLen;
        protected int _rxLen;

        /// <summary>
        /// Подключиться к устройству
        /// </summary>
        public virtual void Connect()
        {
            // Reset is called whatever EthStart returns. If the start failed, the socket is
            // already closed, so each UdpTx in EthReset fails at once.
            EthStart();
            Reset();
        }

        /// <summary>
        /// Перезагрузить устройство
        /// </summary>
        public virtual void Reset()
        {
            EthReset();
        }

        /// <summary>
        /// Сброс соединения по UDP
        /// </summary>
        protected virtual void EthReset()
        {
            // Sends cmd 8 up to three times. Any valid reply ends the loop without its content
            // being checked, and the socket is closed afterwards in every case.
            for (int c = 0; c < 3; c++)
            {
                _txBuf.FillUdpBootCmd(IdIP, 8);

                UdpTx();
                if(UdpRx(2000))
                {
                    var rxCmd = _rxBuf.ToUdpBootCmd();
                    break;
                }
            }
            UdpClose();
        }


        /// <summary>
        /// Вычисление ответа на запрос хэша устройства
        /// </summary>
        /// <param name="word">Значение запроса</param>
        /// <param name="id">Идентификатор устройства</param>
        /// <returns></returns>
        protected uint FindHash(uint word, uint id)
        {
            // These five steps reverse the bit order of word, so 1 becomes 0x80000000. In the last
            // step the two halves do not overlap, so ^ gives the same result as |.
            var hash = word;
            hash = ((hash & 0x55555555) << 1) | ((hash & 0xAAAAAAAA) >> 1);
            hash = ((hash & 0x33333333) << 2) | ((hash & 0xCCCCCCCC) >> 2);
            hash = ((hash & 0x0F0F0F0F) << 4) | ((hash & 0xF0F0F0F0) >> 4);
            hash = ((hash & 0x00FF00FF) << 8) | ((hash & 0xFF00FF00) >> 8);
            hash = ((hash & 0x0000FFFF) << 16) ^ ((hash & 0xFFFF0000) >> 16);
            var idv = id;
            uint res = 0;
            // The sum runs 32 times with wrapping uint arithmetic. Word and the reversed hash are
            // shifted left each time, so the later rounds add less and less.
            for (uint ic = 0; ic < 32; ic++)
            {
                res += word*idv;
                res -= hash*~idv;
                word <<= 1;
                hash <<= 1;
            }
            return res;
        }

        /// <summary>
        /// Runs a bitwise CRC, most significant bit first, with initial value 0 and no final XOR.
        /// Because the shifted value's low bit is zero, OR 1 followed by XOR 40626 equals XOR with
        /// 40627.
        /// </summary>
        public static ushort CrcFt3(byte[] data, int count)
        {
            ushort crc = 0;
            for (int i = 0; i < count; i++)
            {
                byte currByte = data[i];
                for (int j = 0; j < 8; j++)
                {
                    crc ^= (ushort)((currByte & 0x80) << 8);
                    if ((crc & 0x8000) > 0)
                    {
                        crc = (ushort)((crc << 1) | 0x01);
                        crc ^= 40626;
                    }
                    else
                    {
                        crc <<= 1;
                    }
                    currByte <<= 1;
                }
            }
            // The result is returned with its two bytes swapped.
            return (ushort)((crc >> 8) | (crc << 8));
        }
    }

    public class Enkm3 : BootDeviceEth
    {
        public Enkm3()
        {
            Name = "ENKM3";
            // Assigning ID sets all five identifiers to this value, which is the same as the IdIP
            // default.
            ID = 0xF427EC35;
            PID = 0xec05;
            HexSize = 0x400;
            HexProtect = 64;
            IsBelsazaVersion = true;
        }
    }

    public class Enkm3_HW6 : BootDeviceEth
    {
        public Enkm3_HW6()
        {
            Name = "Enkm3_HW6";
            // This device's ID differs from Enkm3's by one, so replies with the other device's ID
            // are rejected by UdpRx.
            ID = 0xF427EC36;
            PID = 0xec06;
            HexSize = 0x400;
            HexProtect = 64;
            IsBelsazaVersion = true;
        }
    }

    #region Протокол связи Энкс-2Бкв
    public class Enks2BKV : BootDeviceEth
    {
        public Enks2BKV()
        {
            Name = "Enks2BKV";
            // PID is not set here, so it stays 0.
            ID = 0x32F4E2BC;
            HexSize = 0x200;
            HexProtect = 128;
            IsBelsazaVersion = true;
        }
    }
    #endregion
}
