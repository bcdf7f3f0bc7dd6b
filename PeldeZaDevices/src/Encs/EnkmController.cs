/*
 * Drives an Enkm device through a queue of protocol commands held in _stackCommands, whose first
 * entry is the command currently being sent or awaited. Each public action raises NewRequestEvent
 * with its planned command list, refills the queue and sends the head. Replies arrive through the
 * protocol's Received event and are handled in AnalyzeCommand, matched by function code. A reply
 * then either resends the head with a new offset (chunked settings read and write, log reading),
 * advances to the next entry, waits for the caller, or stops the protocol. The serial-number,
 * diagnostic and test replies do not advance the queue on their own, so the caller moves on
 * through Continue or NextCommand. Every send and receive stamps _startTime, which a watcher
 * thread uses to end a chunked settings transfer after three seconds of silence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.Terminal;
using PeldeZa.Devices.Encs.Diagnostic;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;
using PeldeZa.Properties;
using EnkmProtocol = Connection.Protocols.EnkmProtocol.EnkmProtocol;

namespace PeldeZa.Devices.Encs
{
    public class EnkmController : DeviceConnection
    {
        /// <summary>
        /// Pending commands in order, with index 0 as the current one; RemoveCommand drops it once
        /// its reply completes it. Every public action clears and refills this list, so starting
        /// one action discards whatever another left queued.
        /// </summary>
        private readonly List<EnkmStatic.EnkmCommand> _stackCommands = new List<EnkmStatic.EnkmCommand>();

        /// <summary>
        /// Returns the live list rather than a copy, so callers see the queue as it changes.
        /// </summary>
        public List<EnkmStatic.EnkmCommand> StackCommands
        {
            get { return _stackCommands; }
        }

        /// <summary>
        /// Chooses the flag byte sent with GetLogData: false sends 0, asking the device to start a
        /// log read, and true sends 1, asking for the next portion. It turns true when the device
        /// answers status 0 and false again on status 2.
        /// </summary>
        public bool logReading;
        /// <summary>
        /// Log payload gathered across GetLogData replies, with each reply's leading status byte
        /// dropped; OnGetLogData parses it once the device reports the end.
        /// </summary>
        private readonly List<byte> LogData = new List<byte>();

        public EncsGtTerminal Terminal { get; set; }
        public EncsGtDiagnostic Diagnostic { get; set; }

        private HexFile hexFile = new HexFile();

        /// <summary>
        /// Settings image shared by reading and writing: the configuration bytes followed by the
        /// CRC bytes from flash_CRC. Writes slice it into 128-byte chunks by address, and reads
        /// append to it chunk by chunk.
        /// </summary>
        private readonly List<byte> SettingsBytes = new List<byte>();
        /// <summary>
        /// Hex-record text of the last settings read, rebuilt by OnReadSettings.
        /// </summary>
        private readonly List<string> SettingsHex = new List<string>();
        /// <summary>
        /// Configuration length in bytes, without CRC, taken from the driver's ConfigurationLength
        /// after the device info is read. It bounds both the chunked read and the chunked write.
        /// </summary>
        public uint deviceLength { get; set; }
        public string deviceName { get; set; }

        /// <summary>
        /// Byte offset of the next settings chunk. It is reset to 0 at the start of each settings
        /// read or write and after a finished write.
        /// </summary>
        public uint address { get; set; }
        /// <summary>
        /// Time of the last send or receive. ClosePort reads it from another thread, and any change
        /// ends that watcher.
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// Hooks protocol replies to Received and the connection service's log messages to Log. It
        /// then builds a terminal controller with its own TerminalProtocol over a new
        /// UsbConnectionService, separate from this controller's protocol.
        /// </summary>
        public EnkmController(EnkmProtocol protocol)
            : base(protocol)
        {
            protocol.Received += (o, e) => { Received(e); };
            protocol.connectionService.Log += (o, e) => { Log(e); };
            deviceInformation = new DeviceInformation();
            Diagnostic = new EncsGtDiagnostic();
            Terminal = new EncsGtTerminal();
            var usbService = new UsbConnectionService();
             var terminalProtocol = new TerminalProtocol(usbService);
            Terminal.Controller = new EnkmTerminalController(terminalProtocol);
        }

        /// <summary>
        /// Applies the same USB connection settings to this controller's protocol and to the
        /// terminal controller.
        /// </summary>
        public void SetConnection(UsbConnection usb)
        {
            ((EnkmProtocol) _protocol).connectionService.SetConnectionSettings(usb);
            Terminal.Controller.SetConnection(usb);
        }

        /// <summary>
        /// Queues only GetSerialNumberAndMc. Because that reply does not advance the queue, the
        /// read ends when the caller calls Continue or NextCommand, which empties the queue and
        /// stops the protocol.
        /// </summary>
        public override void ReadSerialNumber()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            SendCurrentCommand();
        }

        /// <summary>
        /// Resumes after the serial-number reply by dropping the head and sending the next command.
        /// For a settings write begun with a view model, the image is built only here, once the
        /// hardware version is known and copied into the view model. A write begun with raw bytes
        /// has _viewModel null and keeps the image built in WriteSettings(byte[]).
        /// </summary>
        public override void Continue()
        {
            if (_stackCommands.IndexOf(EnkmStatic.EnkmCommand.WriteSettings) >= 0)
            {
                if (_viewModel != null)
                {
                    _viewModel.deviceInfo.version = deviceInformation.hardwareVersion;
                }
                if (_viewModel != null)
                {
                    SettingsBytes.Clear();
                    SettingsBytes.AddRange(_viewModel.GetBytes());
                    // Appends the CRC of the bytes so far, giving the data-then-CRC layout that
                    // the settings read later checks.
                    SettingsBytes.AddRange(BitConverter.GetBytes(EnkmStatic.flash_CRC(SettingsBytes)));
                }
            }

            SendNextCommand();
        }

        /// <summary>
        /// Reads device info first, then writes the serial number. OnReadSerialNumber skips parsing
        /// while SetModemSerialNumber is queued, so the value sent is whatever
        /// deviceInformation.serialNumber already holds.
        /// </summary>
        public void WriteSerialNumber()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.SetModemSerialNumber});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.SetModemSerialNumber);
            SendCurrentCommand();
        }

        /// <summary>
        /// Reads device info, which sets deviceLength through the driver, then reads settings in
        /// chunks. The ReadSettings reply handler relies on both resets here: stored bytes are
        /// compared by count against the chunk offsets, and the first request must ask for offset
        /// 0.
        /// </summary>
        public override void ReadSettings()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.ReadSettings});
            SettingsBytes.Clear();
            address = 0;
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.ReadSettings);
            SendCurrentCommand();
        }

        /// <summary>
        /// Writes a prepared byte image. The CRC is appended now, and _viewModel is cleared so
        /// Continue does not rebuild the image. After the last chunk, ReadProgramming is sent with
        /// the serial number.
        /// </summary>
        public override void WriteSettings(byte[] bytes)
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {
                    EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.WriteSettings,
                    EnkmStatic.EnkmCommand.ReadProgramming
                });
            _viewModel = null;

            SettingsBytes.Clear();
             SettingsBytes.AddRange(bytes);
            SettingsBytes.AddRange(BitConverter.GetBytes(EnkmStatic.flash_CRC(SettingsBytes)));
            address = 0;
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.WriteSettings);
            _stackCommands.Add(EnkmStatic.EnkmCommand.ReadProgramming);
            SendCurrentCommand();
        }

        /// <summary>
        /// Runs the same command sequence as the byte-array overload, but the image is built later
        /// in Continue from the view model, after the device version has been read.
        /// </summary>
        public override void WriteSettings(DeviceViewModel viewModel)
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {
                    EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.WriteSettings,
                    EnkmStatic.EnkmCommand.ReadProgramming
                });
             _viewModel = viewModel;
            
            address = 0;
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.WriteSettings);
            _stackCommands.Add(EnkmStatic.EnkmCommand.ReadProgramming);
            SendCurrentCommand();
        }

        /// <summary>
        /// Queues a device-info read followed by one mode command. The other mode and reset methods
        /// below follow the same two-step pattern with a different second command.
        /// </summary>
        public void EnableThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.EnableTemporaryThroughMode});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.EnableTemporaryThroughMode);
            SendCurrentCommand();
        }

        public void EnableFixedThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.EnablePermanentThroughMode});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.EnablePermanentThroughMode);
            SendCurrentCommand();
        }

        public void DisableThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.DisableTemporaryThroughMode});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.DisableTemporaryThroughMode);
            SendCurrentCommand();
        }

        public void ResetModem()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.RestartModem});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.RestartModem);
            SendCurrentCommand();
        }

        public void ResetController()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>
                {EnkmStatic.EnkmCommand.GetSerialNumberAndMc, EnkmStatic.EnkmCommand.ResetController});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetSerialNumberAndMc);
            _stackCommands.Add(EnkmStatic.EnkmCommand.ResetController);
            SendCurrentCommand();
        }

        /// <summary>
        /// Diagnostic, test and log reads skip the device-info step and send their command with
        /// zero serial number and zero address.
        /// </summary>
        public void GetDiagnosticData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand> {EnkmStatic.EnkmCommand.GetDiagnosticData});
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetDiagnosticData);
            SendCurrentCommand();
        }
        /// <summary>
        /// Starts a fresh log read: logReading false makes the first request carry byte 0, and the
        /// buffer is emptied.
        /// </summary>
        public void GetLogData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand> { EnkmStatic.EnkmCommand.GetLogData });
            logReading = false;
            LogData.Clear();
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetLogData);
            SendCurrentCommand();
        }
        public void GetTestData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand> { EnkmStatic.EnkmCommand.GetTestData });
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetTestData);
            SendCurrentCommand();
        }

        /// <summary>
        /// Queues diagnostic data and then test data. Their replies do not advance the queue, so
        /// the caller calls NextCommand after the first reply to move on to the second.
        /// </summary>
        public void GetDiagnosticAndTest()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand> { EnkmStatic.EnkmCommand.GetDiagnosticData, EnkmStatic.EnkmCommand.GetTestData });
            _stackCommands.Clear();
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetDiagnosticData);
            _stackCommands.Add(EnkmStatic.EnkmCommand.GetTestData);
            SendCurrentCommand();
        }

        /// <summary>
        /// Public way to advance the queue after replies that wait for the caller, such as the
        /// diagnostic and test data replies.
        /// </summary>
        public void NextCommand()
        {
            SendNextCommand();
        }
        /// <summary>
        /// Starts as an empty handler, so it is not null unless reassigned. It is raised with a
        /// null sender and null arguments after diagnostic or test data is parsed.
        /// </summary>
        public System.EventHandler<ObjectEventArgs> GetDiagnosticDataEvent = (s, e) => { };
        /// <summary>
        /// Announces the planned command list to NewRequestEvent subscribers before the queue is
        /// refilled.
        /// </summary>
        public void NewRequest(List<EnkmStatic.EnkmCommand> commands)
        {
            if (null != NewRequestEvent)
                NewRequestEvent(null, new ObjectEventArgs(commands));
        }

        public void Log(LogMessageStatus status, LogMessageType type, string message)
        {
            Log(new LogEventArgs(deviceName, status, type, message));
        }

        /// <summary>
        /// Rebuilds the arguments with this controller's deviceName, so messages forwarded from the
        /// connection service carry the device name too.
        /// </summary>
        public void Log(LogEventArgs eventArgs)
        {
            eventArgs = new LogEventArgs(deviceName, eventArgs.Status, eventArgs.Type, eventArgs.Message);
            if (null != LogEvent)
            {
                LogEvent(null, eventArgs);
            }
        }


        /// <summary>
        /// Drops the finished head, logs the new head's description, then sends it. ReadProgramming
        /// is logged at Default status, and diagnostic and test data are not logged at all. On an
        /// empty queue, SendCurrentCommand stops the protocol.
        /// </summary>
        private void SendNextCommand()
        {
            RemoveCommand();
            if (_stackCommands.Count > 0 && _stackCommands[0] != EnkmStatic.EnkmCommand.GetDiagnosticData && _stackCommands[0] != EnkmStatic.EnkmCommand.GetTestData)
            {

                if (_stackCommands[0] == EnkmStatic.EnkmCommand.ReadProgramming)
                {
                    Log(LogMessageStatus.Default, LogMessageType.Default,
                        string.Format("{0}",
                         _stackCommands[0].GetDescription()));
                }
                else 
                {
                    Log(LogMessageStatus.Info, LogMessageType.Default, string.Format("{0}",
                     _stackCommands[0].GetDescription()));
                }
            }
            SendCurrentCommand();
        }

        /// <summary>
        /// Builds and sends the packet for the head command. An empty queue is the normal end of
        /// every sequence and stops the protocol with the finish message.
        /// </summary>
        private void SendCurrentCommand()
        {
            if (_stackCommands.Count == 0)
            {
                StopProtocol(LogMessageStatus.Default, LogMessageType.Default, Localization.FinishProtocol);
                return;
            }
            switch (_stackCommands[0])
            {
                case EnkmStatic.EnkmCommand.GetSerialNumberAndMc:
                {
                    Log(LogMessageStatus.Info, LogMessageType.Default, string.Format("{0}",
                        _stackCommands[0].GetDescription()));
                    SendCommand(_stackCommands[0]);
                    break;
                }
                case EnkmStatic.EnkmCommand.SetModemSerialNumber:
                    {
                        // Goes through the (serialNumber, address) overload: the constant fills
                        // the packet's serial-number field and the stored serial number fills the
                        // address field.
                        SendCommand(_stackCommands[0], 1244899990u,
                                    deviceInformation.serialNumber);
                        break;
                    }
                case EnkmStatic.EnkmCommand.ReadSettings:
                    {
                        // The request carries only the offset; the reply states which offset it
                        // answers.
                        var Data = new List<byte>();
                        SendCommand(_stackCommands[0], address, Data.ToArray());
                        break;
                    }
                case EnkmStatic.EnkmCommand.WriteSettings:
                    {
                        var Data = new List<byte>();
                        // Takes up to 128 bytes starting at address. For example, a 304-byte image
                        // at address 256 has 48 bytes left, so 48 are taken.
                        Data.AddRange(
                            SettingsBytes.Skip((int)address).Take(
                                SettingsBytes.Count - address < 128 ? (int)(SettingsBytes.Count - address) : 128)
                                .ToArray());

                        // A short last chunk is filled up to 128 through AddRangeMask with 0xFF,
                        // so every write request carries 128 bytes.
                        if (Data.Count < 128)
                        {
                            Data.AddRangeMask((128 - Data.Count), 0xFF);
                        }
                        SendCommand(_stackCommands[0], address, Data.ToArray());
                        break;
                    }
                case EnkmStatic.EnkmCommand.ReadProgramming:
                    {
                        // Sends the stored serial number, or 0 when no device information exists.
                        SendCommand(_stackCommands[0], deviceInformation != null ? deviceInformation.serialNumber : 0);
                        break;
                    }
                case EnkmStatic.EnkmCommand.GetTestData:
                    {
                        SendCommand(_stackCommands[0]);
                        break;
                    }
                case EnkmStatic.EnkmCommand.GetDiagnosticData:
                    {
                        SendCommand(_stackCommands[0]);
                        break;
                    }
                case EnkmStatic.EnkmCommand.GetLogData:
                    {
                        // Flag byte 0 requests log initialization and 1 requests the next portion,
                        // following logReading.
                        SendCommand(_stackCommands[0],
                            new[] {Convert.ToByte(logReading ? 1 : 0)});
                        break;
                    }
                default:
                    {
                        // The mode and reset commands land here and send only the serial number.
                        SendCommand(_stackCommands[0], deviceInformation != null ? deviceInformation.serialNumber : 0);

                        break;
                    }
            }
        }

        /// <summary>
        /// An empty queue is left as is, where RemoveAt(0) would throw.
        /// </summary>
        private void RemoveCommand()
        {
            if (_stackCommands.Count == 0)
            {
                return;
            }
            _stackCommands.RemoveAt(0);
        }

        /// <summary>
        /// Runs on a separate thread started by the addressed SendCommand overload. It keeps
        /// checking the elapsed time since _startTime, and returns once _startTime changes or the
        /// queue empties.
        /// </summary>
        private void ClosePort()
        {
            var start = _startTime;
            while (_startTime == start && _stackCommands.Count > 0)
            {
                // Stops the protocol once more than 3 s pass with no send or receive. Because it
                // polls every 100 ms, the stop can come up to about 100 ms after that limit.
                if (DateTime.Now.Subtract(start).TotalSeconds > 3)
                {
                    StopProtocol(LogMessageStatus.Default, LogMessageType.Default, Localization.FinishProtocol);
                    return;
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Only the ReadSettings and WriteSettings chunk requests use this overload, so only they
        /// start the watcher thread. _startTime is stamped before the thread starts, so the watcher
        /// measures from this request.
        /// </summary>
        private void SendCommand(EnkmStatic.EnkmCommand command, uint address, byte[] data)
        {
            _startTime = DateTime.Now;
            var thread = new Thread(ClosePort);
            thread.Start();
            ((EnkmProtocol)_protocol).SendPacket(new EnkmPacket((byte)command, deviceInformation.serialNumber, address, data));
        }

        /// <summary>
        /// Packet with zero serial number, zero address and no data.
        /// </summary>
        private void SendCommand(EnkmStatic.EnkmCommand command)
        {
            _startTime = DateTime.Now;
            ((EnkmProtocol)_protocol).SendPacket(new EnkmPacket((byte)command, 0, 0, new byte[0]));
        }
        /// <summary>
        /// Zero serial number and zero address, with the given payload.
        /// </summary>
        private void SendCommand(EnkmStatic.EnkmCommand command, byte[] bytes)
        {
            _startTime = DateTime.Now;
            ((EnkmProtocol)_protocol).SendPacket(new EnkmPacket((byte)command, 0, 0, bytes));
        }
        private void SendCommand(EnkmStatic.EnkmCommand command, uint serialNumber)
        {
            _startTime = DateTime.Now;
            ((EnkmProtocol)_protocol).SendPacket(new EnkmPacket((byte)command, serialNumber, 0, new byte[0]));
        }

        private void SendCommand(EnkmStatic.EnkmCommand command, uint serialNumber, uint address)
        {
            _startTime = DateTime.Now;
            ((EnkmProtocol)_protocol).SendPacket(new EnkmPacket((byte)command, serialNumber, address, new byte[0]));
        }

        /// <summary>
        /// Every reply refreshes _startTime first, which ends any watcher thread from the previous
        /// request before the reply is handled.
        /// </summary>
        protected void Received(EnkmProtocolEventArgs e)
        {
            _startTime = DateTime.Now;
            AnalyzeCommand(e.pack);
        }

        /// <summary>
        /// Ends the session the same way a timeout or a finished queue does.
        /// </summary>
        protected void DisConnected(MessageEventArgs e)
        {
            StopProtocol(LogMessageStatus.Default, LogMessageType.Default, Localization.FinishProtocol);
        }

        /// <summary>
        /// Common end path: logs the message, stops the protocol, closes the connection unless
        /// _keepConnection is set, and resets the progress bar to 0.
        /// </summary>
        private void StopProtocol(LogMessageStatus status, LogMessageType type, string message)
        {
            Log(status, type, message);
            _protocol.Stop();
            if (!_keepConnection)
            {
                _protocol.connectionService.Close();
            }
            OnProgressBarRefresh(0);
        }

        /// <summary>
        /// Dispatches on the reply's function code, not on the queue head. Most error replies stop
        /// the protocol. On success a handler advances the queue, resends the head for the next
        /// chunk or portion, or waits for the caller.
        /// </summary>
        private void AnalyzeCommand(EnkmPacket pack)
        {
            if (!CheckCommand(pack))
            {
                return;
            }
            switch ((EnkmStatic.EnkmCommand)pack.function)
            {
                case EnkmStatic.EnkmCommand.GetSerialNumberAndMc:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                string.Format(Localization.ReadIedConfigurationVersionErrorUncorrectAnswer));
                            return;
                        }
                        // Does not advance the queue; the caller continues after
                        // ReadSerialNumberEvent.
                        OnReadSerialNumber(pack);
                        break;
                    }
                case EnkmStatic.EnkmCommand.SetModemSerialNumber:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                string.Format(Localization.WriteSerialNumberErrorUncorrectAnswer));
                            return;
                        }
                        Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.WriteSerialNumberSuccess));
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.ReadSettings:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                              string.Format(Localization.ReadSettingsError)); return;
                        }

                        // Bytes 4 to 7 of the reply hold the chunk's offset, and the payload
                        // starts at byte 8.
                        var addr = BitConverter.ToUInt32(pack.data, 4);

                        // A chunk whose offset is below the number of bytes already stored is a
                        // repeat. It is ignored, and no new request is sent.
                        if (addr < SettingsBytes.Count) break;

                        for (int i = 0; i < pack.data.Length - 8; i++)
                        {
                            // Copying stops at deviceLength + 4, the data plus its CRC, so padding
                            // past the image is dropped. For example, with deviceLength 300 and a
                            // chunk at 256 carrying 128 payload bytes, only 48 are copied.
                            if (addr + i >= deviceLength + 4)
                            {
                                break;
                            }
                            SettingsBytes.Add(pack.data[8 + i]);
                        }

                        // The read ends once the settings and their 4-byte CRC have all been
                        // stored.
                        if (SettingsBytes.Count >= deviceLength + 4)
                        {
                            // The stored CRC sits right after the configuration bytes and is
                            // compared with a CRC computed over the first deviceLength bytes.
                            var crc1 = BitConverter.ToUInt32(SettingsBytes.ToArray(), (int)deviceLength);
                            var crc2 =
                                EnkmStatic.flash_CRC(SettingsBytes.Take((Int32)deviceLength).ToList());

                            if (crc1 != crc2)
                            {
                                // On a mismatch the error is logged and nothing more is sent for
                                // this sequence.
                                Log(LogMessageStatus.Info, LogMessageType.Error,
                                    string.Format(Localization.CrcError));
                                break;
                            }
                            Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.ReadSettingsSuccess));
                            OnReadSettings();
                            SendNextCommand();
                            break;
                        }

                        // The next offset is the reply's offset plus its payload length. For
                        // example, offset 128 with 136 data bytes gives 256.
                        address = Convert.ToUInt32(addr + pack.data.Length - 8);
                        OnProgressBarRefresh(address);

                        SendCurrentCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.WriteSettings:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                              string.Format(Localization.WriteConfigurationError)); return;
                        }

                        // Moves on by 128 while the current offset is at most deviceLength - 128.
                        // For example, deviceLength 300 sends chunks at 0, 128 and 256; at 256,
                        // since 256 > 172, the write ends, having covered all 304 image bytes.
                        if (address <= deviceLength - 128)
                        {
                            address += 128;
                            OnProgressBarRefresh(address);
                            SendCurrentCommand();
                            break;
                        }
                        Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.WriteSettingsSuccess));
                        // Reset so the next transfer starts from 0 and the progress bar clears.
                        address = 0;
                        OnProgressBarRefresh(address);
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.ReadProgramming:
                    {
                      if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                           string.Format(Localization.ProgrammingAndRestartError));

                        }
                        else
                        {
                            Log(LogMessageStatus.Default, LogMessageType.Default,
                             string.Format(Localization.ProgrammingAndResetSuccess));
                        }
                        // Success and error alike advance the queue here.
                        SendNextCommand();
                        break;
                    }
                // This reply and the following mode and reset replies log success or stop on
                // error, then advance the queue in both cases.
                case EnkmStatic.EnkmCommand.EnableTemporaryThroughMode:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                string.Format(Localization.EnableTemporaryTroughModeError));
                        }
                        else
                        {
                            Log(LogMessageStatus.Info, LogMessageType.Default,
                                string.Format(Localization.StartTemporaryThroughModeSuccess));
                        }
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.EnablePermanentThroughMode:
                    {
                        if (pack.error)
                        {
                             StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                string.Format(Localization.EnableContinuousTroughModeError));
                        }
                        else
                        {
                             Log(LogMessageStatus.Info, LogMessageType.Default,
                                 string.Format(Localization.StartPermanentThroughModeSuccess));
                        }
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.DisableTemporaryThroughMode:
                    {
                        if (pack.error)
                        {
                        StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                string.Format(Localization.DisableTemporaryTroughModeError));
                        }
                        else
                        {

                             Log(LogMessageStatus.Info, LogMessageType.Default,
                                 string.Format(Localization.ShutdownTemporaryThroughModeSuccess));
                        }
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.RestartModem:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                 string.Format(Localization.RestartModemError));
                        }
                        else
                        {
                             Log(LogMessageStatus.Info, LogMessageType.Default,
                                 string.Format(Localization.RestartModemSuccess));
                        }
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.ResetController:
                    {
                        if (pack.error)
                        {
                         StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                                 string.Format(Localization.RestartControllerError));
                        }
                        else
                        {

                             Log(LogMessageStatus.Info, LogMessageType.Default,
                                 string.Format(Localization.RestartControllerSuccess));
                        }
                        SendNextCommand();
                        break;
                    }
                case EnkmStatic.EnkmCommand.GetDiagnosticData:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                            string.Format(Localization.ReadDiagnosticDataErrorUncorrectAnswer));
                            return;
                        }
                        // Parses into Diagnostic.DiagnosticData and raises the event; the queue
                        // then waits for NextCommand.
                        OnGetDiagnosticData(pack);

                        break;
                    }
                case EnkmStatic.EnkmCommand.GetTestData:
                    {
                        if (pack.error)
                        {
                            StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                            string.Format(Localization.ReadDiagnosticDataErrorUncorrectAnswer));
                            return;
                        }
                        OnGetTestData(pack);

                        break;
                    }
                case EnkmStatic.EnkmCommand.GetLogData:
                    if (pack.error)
                    {
                        StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                             string.Format(Localization.ReadLogErrorUncorrectAnswer));
                        return;
                    }
                    // An empty reply is ignored, and no new request is sent.
                    if (pack.data.Length < 1)
                        return;
                    else if (pack.data[0] == 0)
                    {
                        // Status 0 means the log read is initialized. Setting logReading true
                        // makes the repeated request ask for data.
                        Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.InitializationLogSuccess));
                        logReading = true;
                        SendCurrentCommand();
                        return;
                    }
                    else if (pack.data[0] == 1)
                    {
                        // Status 1 with no payload is ignored without a new request. Otherwise the
                        // bytes after the status byte are kept and the next portion is requested.
                        if (pack.data.Length < 2)
                            return;
                        LogData.AddRange(pack.data.Skip(1));
                        Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.GetLog));
                        SendCurrentCommand();
                        return;
                    }
                    else if (pack.data[0] == 2)
                    {
                        // Status 2 ends the read, and the gathered buffer is parsed into
                        // Diagnostic.LogData.
                        logReading = false;
                        OnGetLogData();
                        Log(LogMessageStatus.Info, LogMessageType.Default, string.Format(Localization.GetLogSuccess));
                    }

                    // Reached on status 2 and on any status other than 0, 1 or 2; both advance the
                    // queue.
                    SendNextCommand();
                    break;
                default:
                    {

                        // Replies with an unhandled function code just advance the queue.
                        SendNextCommand();

                        break;

                    }



            }
        }

        /// <summary>
        /// Accepts any reply while a command is queued, without comparing its function with the
        /// head. With an empty queue, the reply is rejected after logging which command arrived.
        /// </summary>
        private bool CheckCommand(EnkmPacket pack)
        {
            if (_stackCommands.Count == 0)
            {
                Log(LogMessageStatus.Info, LogMessageType.Error,
                    string.Format("{0}, '{1}'",
                        Localization.CommandsNotExpectedButTheCommandIsReceived,
                        ((EnkmStatic.EnkmCommand)pack.function).GetDescription()));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the device-info reply as UInt32 values from byte 0: serial number, hardware
        /// version, settings version and time stamp. It then picks a driver to learn deviceLength
        /// and raises ReadSerialNumberEvent.
        /// </summary>
        private void OnReadSerialNumber(EnkmPacket pack)
        {
            // While a serial-number write is queued, the reply is not parsed and no event is
            // raised, so the stored serial number stays as it is.
            if (_stackCommands.IndexOf(EnkmStatic.EnkmCommand.SetModemSerialNumber) >= 0) return;


            deviceInformation.serialNumber = BitConverter.ToUInt32(pack.data, 0);
            var version = BitConverter.ToUInt32(pack.data, 4);
            var settingsVersion = BitConverter.ToUInt32(pack.data, 8);
            var timeStamp = BitConverter.ToUInt32(pack.data, 12);
            deviceInformation.hardwareVersion = new DeviceVersion(version);
            deviceInformation.settingsVersion = new DeviceVersion(settingsVersion);

            // For device id 25 the time stamp is ignored and 0 is stored.
            if (deviceInformation.hardwareVersion.id_device == 25)
            {
                deviceInformation.settingsTime = 0;
            }
            else
            {
                deviceInformation.settingsTime = timeStamp;
            }

            // Replies of 16 bytes or fewer clear the extra note, while lengths 17 to 27 leave the
            // previous note unchanged.
            if (pack.data.Length <= 16)
            {
                deviceInformation.additionInformation = string.Empty;
            }

            // From 28 bytes on, bytes 24 to 27 hold an error code. A nonzero code replaces the
            // note with a formatted message containing it, and zero leaves the note as it was.
            if (pack.data.Length >= 28)
            {
                var er_device = (uint) 0;
                er_device = BitConverter.ToUInt32(pack.data, 24);
                if (0 != er_device) deviceInformation.additionInformation = string.Format("(код последней ошибки записи {0})", er_device);
            }

            // The driver chosen by hardware version supplies deviceLength. Without a driver the
            // session stops and ReadSerialNumberEvent is not raised.
            _driver = _driver.InitDriver(deviceInformation.hardwareVersion);
            if (_driver == null)
            {
                StopProtocol(LogMessageStatus.Info, LogMessageType.Error,
                    string.Format("Unknown Ied ({0})", deviceInformation.hardwareVersion));
                return;
            }
            deviceLength = (uint)_driver.ConfigurationLength;
            if (ReadSerialNumberEvent != null)

                ReadSerialNumberEvent(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// Converts the image without its trailing 4 CRC bytes into hex records and writes them to
        /// outputGT.hex in the working directory, ignoring any failure. Subscribers receive an
        /// array of the full image including the CRC.
        /// </summary>
        private void OnReadSettings()
        {
            var hex = new HexFile();

            HexParser.Parse(ref hex.hexLines, SettingsBytes.Take(SettingsBytes.Count - 4).ToArray(), false);


              SettingsHex.Clear();
            SettingsHex.AddRange(hex.hexLines.Select(x => x.ToString()).ToArray());
            try { File.WriteAllLines("outputGT.hex", SettingsHex);  }catch{ }

            if (null != ReadSettingsEvent)
                ReadSettingsEvent(null, new ObjectEventArgs(SettingsBytes.ToArray()));

        }

        private void OnGetDiagnosticData(EnkmPacket pack)
        {
            Diagnostic.DiagnosticData.Parse(pack.data);
            if (null != GetDiagnosticDataEvent) GetDiagnosticDataEvent(null, null);
        }
        private void OnGetTestData(EnkmPacket pack)
        {
            Diagnostic.TestData.Parse(pack.data);
            if (null != GetDiagnosticDataEvent) GetDiagnosticDataEvent(null, null);
        }
        /// <summary>
        /// Parses the whole gathered log at once; no event is raised here.
        /// </summary>
        private void OnGetLogData()
        {
            Diagnostic.LogData.Parse(LogData);
        }

        /// <summary>
        /// Reports the current byte offset, not a percentage, with 0 used to reset.
        /// </summary>
        private void OnProgressBarRefresh(uint address)
        {
            if (null != RefreshProgressBarEvent)
                RefreshProgressBarEvent(null, new ObjectEventArgs(address));
        }
    }
}
