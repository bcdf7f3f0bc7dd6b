/*
 * Drives a unit over the Enkm packet protocol by keeping a list of pending commands whose head is
 * the one in flight. Each public operation raises NewRequestEvent with its plan, clears and
 * refills the list, and sends the head. The protocol's Received event then routes every reply
 * through AnalyzeCommand, which either repeats the head with a new fragment offset or pops it and
 * sends the next. Most sequences open with GetDeviceInformation, whose reply fills the shared
 * device information and raises ReadSerialNumberEvent but sends nothing, so the caller must call
 * Continue or NextCommand to go on. An empty list ends the exchange through StopProtocol.
 */
using Connection.ConnectionServices;
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.Terminal;
using PeldeZa.Devices.Encs.Diagnostic;
using PeldeZa.Devices.Enkm.EnkmV2;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PeldeZa.Devices.Encs
{
    /// <summary>
    /// Fragment reads and writes carry address, SettingsBytes and deviceLength across replies.
    /// Starting any operation clears the command list and resets what that operation uses, so
    /// whatever was still queued from an earlier request is dropped.
    /// </summary>
    public class EncmController : DeviceConnection
    {
        /// <summary>
        /// The constructor assigns this same object to the base deviceInformation, so the fields
        /// OnReadSerialNumber fills are what ReadSerialNumberEvent passes on.
        /// </summary>
        private EncmV2Information _devInfo;

        /// <summary>
        /// The driver of the unit last identified; null when its version is unknown.
        /// </summary>
        private DeviceDriver _driver;

        /// <summary>
        /// Pending commands in send order; index 0 is the command whose reply is awaited, and an
        /// empty list means the exchange is over.
        /// </summary>
        public List<EnkmStatic.EnkmCommand> StackCommands => _stackCommands;

        public EncsGtTerminal Terminal { get; set; }

        public EncsGtDiagnostic Diagnostic { get; set; }

        /// <summary>
        /// Configuration length in bytes from the driver, not counting the 4-byte checksum stored
        /// after it; each device information reply sets it, and it bounds fragment reads and
        /// writes.
        /// </summary>
        public uint deviceLength { get; set; }

        /// <summary>
        /// Name stamped onto every log message this controller raises.
        /// </summary>
        public string deviceName { get; set; }

        /// <summary>
        /// Byte offset of the fragment being read or written, reset to 0 when such a request
        /// starts; it is also the value handed to the progress bar.
        /// </summary>
        public uint address { get; set; }

        /// <summary>
        /// Sent as the single request byte of GetLogData: 0 until an init-type reply arrives, then
        /// 1.
        /// </summary>
        public bool logReading;

        /// <summary>
        /// Raised with null arguments after either diagnostic or test data is parsed; handlers read
        /// the results from Diagnostic.
        /// </summary>
        public EventHandler<ObjectEventArgs> GetDiagnosticDataEvent = (s, e) => { };

        private DateTime _startTime;
        private EnkmPacket _lastSendPacket;
        private List<EnkmStatic.EnkmCommand> _stackCommands = new List<EnkmStatic.EnkmCommand>();
        /// <summary>
        /// Log payload collected from data-type replies, with each reply's leading type byte
        /// dropped; GetLogData empties it.
        /// </summary>
        private List<byte> LogData = new List<byte>();
        HexFile hexFile = new HexFile();
        /// <summary>
        /// Configuration image plus its 4-byte checksum: filled by fragment reads, or built before
        /// writing by WriteSettings or Continue.
        /// </summary>
        List<byte> SettingsBytes = new List<byte>();
        /// <summary>
        /// Hex text lines of the last read configuration, the same lines written to the output
        /// file.
        /// </summary>
        List<String> SettingsHex = new List<string>();

        public EncmController(EnkmProtocol protocol)
            : base(protocol)
        {
            // Every reply from the protocol goes to Received and on to AnalyzeCommand; nothing
            // here filters replies by the command in flight.
            protocol.Received += (o, e) =>
            {
                this.Received(e);
            };

            // Connection service messages are routed through Log so they also carry deviceName.
            protocol.connectionService.Log += (o, e) =>
            {
                this.Log(e);
            };

            _devInfo = new EncmV2Information();
            this.deviceInformation = _devInfo;

            this.Diagnostic = new EncsGtDiagnostic();
            this.Terminal = new EncsGtTerminal();
            // The terminal gets its own controller over a fresh USB connection service, separate
            // from the main protocol's.
            this.Terminal.Controller = new EnkmTerminalController(new TerminalProtocol(new UsbConnectionService()));
        }

        /// <summary>
        /// Applies one USB connection's settings to both the main protocol's connection service and
        /// the terminal controller.
        /// </summary>
        public void SetConnection(UsbConnection usb)
        {
            ((EnkmProtocol)this._protocol).connectionService.SetConnectionSettings(usb);
            this.Terminal.Controller.SetConnection(usb);
        }

        /// <summary>
        /// Only asks for device information; after the reply the list still holds that command, so
        /// calling Continue pops it, finds the list empty and ends the exchange.
        /// </summary>
        public override void ReadSerialNumber()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Caller's go-ahead after ReadSerialNumberEvent: pops the answered GetDeviceInformation
        /// and sends what follows. When a write is pending and a view model was given, the image is
        /// rebuilt here rather than in WriteSettings, because the firmware version it stamps is
        /// only set once the device information reply has arrived.
        /// </summary>
        public override void Continue()
        {
            if (StackCommands.IndexOf(EnkmStatic.EnkmCommand.WriteFlashProgramFragment) >= 0 && this._viewModel != null)
            {
                this._viewModel.deviceInfo.version = this._devInfo.firmwareVersion;
                SettingsBytes.Clear();
                SettingsBytes.AddRange(_viewModel.GetBytes());
                // The checksum is appended as 4 bytes in the machine's byte order, the layout the
                // read path expects right after deviceLength bytes.
                SettingsBytes.AddRange(BitConverter.GetBytes(EnkmStatic.flash_CRC(SettingsBytes)));
            }
            SendNextCommand();
        }

        /// <summary>
        /// Reads device information and then writes the identification number; OnReadSerialNumber
        /// skips its update while SetDeviceIdentificationNumber is queued, so whatever serial
        /// number _devInfo holds at that point is the one sent.
        /// </summary>
        public void WriteSerialNumber()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.SetDeviceIdentificationNumber });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.SetDeviceIdentificationNumber);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Starts a fragmented read from offset 0 into an emptied SettingsBytes; the fragment reads
        /// begin after Continue, once deviceLength has come from the device information reply.
        /// </summary>
        public override void ReadSettings()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.ReadFlashProgramFragment });
            SettingsBytes.Clear();
            this.address = 0;
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.ReadFlashProgramFragment);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Writes a ready image: its checksum is appended now and _viewModel is cleared so Continue
        /// keeps this image instead of rebuilding it. The erase command follows the last fragment
        /// write.
        /// </summary>
        public override void WriteSettings(byte[] bytes)
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.WriteFlashProgramFragment
            , EnkmStatic.EnkmCommand.EraseFlashProgramFragment});
            this._viewModel = null;
            SettingsBytes.Clear();
            SettingsBytes.AddRange(bytes);
            SettingsBytes.AddRange(BitConverter.GetBytes(EnkmStatic.flash_CRC(SettingsBytes)));
            this.address = 0;
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.WriteFlashProgramFragment);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.EraseFlashProgramFragment);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Keeps the view model so Continue builds the image from it once the firmware version is
        /// known; SettingsBytes is left as it is until then.
        /// </summary>
        public override void WriteSettings(DeviceViewModel viewModel)
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.WriteFlashProgramFragment
            , EnkmStatic.EnkmCommand.EraseFlashProgramFragment});
            this._viewModel = viewModel;
            this.address = 0;
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.WriteFlashProgramFragment);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.EraseFlashProgramFragment);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// This and the next four operations share one shape: device information first, then a
        /// single command that the default case of SendCurrentCommand sends with the unit's serial
        /// number and address 0.
        /// </summary>
        public void EnableThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.TransitOn });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.TransitOn);
            this.SendCurrentCommand();
        }

        public void EnableFixedThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.FixedTransitOn });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.FixedTransitOn);
            this.SendCurrentCommand();
        }

        public void DisableThroughMode()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.TransitOff });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.TransitOff);
            this.SendCurrentCommand();
        }

        public void ResetModem()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.TransitResetGsm });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.TransitResetGsm);
            this.SendCurrentCommand();
        }

        public void ResetController()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDeviceInformation, EnkmStatic.EnkmCommand.ResetIed });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDeviceInformation);
            this.StackCommands.Add(EnkmStatic.EnkmCommand.ResetIed);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Diagnostic, test and log reads skip device information and are sent with serial number 0
        /// and address 0.
        /// </summary>
        public void GetDiagnosticData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDiagnosticData });
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetDiagnosticData);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Resets logReading so the first request carries 0, and empties the collected payload
        /// before the multi-reply log read starts.
        /// </summary>
        public void GetLogData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetLogData });
            this.logReading = false;
            LogData.Clear();
            this.StackCommands.Clear();
            this.StackCommands.Add(EnkmStatic.EnkmCommand.GetLogData);
            this.SendCurrentCommand();
        }

        public void GetTestData()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetTestData });
            this.StackCommands.Clear();
            StackCommands.Add(EnkmStatic.EnkmCommand.GetTestData);
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Queues both reads back to back; each reply raises GetDiagnosticDataEvent.
        /// </summary>
        public void GetDiagnosticAndTest()
        {
            NewRequest(new List<EnkmStatic.EnkmCommand>() { EnkmStatic.EnkmCommand.GetDiagnosticData, EnkmStatic.EnkmCommand.GetTestData });
            StackCommands.Clear();
            StackCommands.Add(EnkmStatic.EnkmCommand.GetDiagnosticData);
            StackCommands.Add(EnkmStatic.EnkmCommand.GetTestData);
            SendCurrentCommand();
        }

        /// <summary>
        /// Lets the caller pop the head and send the next command, like Continue without the image
        /// rebuild.
        /// </summary>
        public void NextCommand()
        {
            this.SendNextCommand();
        }

        /// <summary>
        /// Announces the planned command list to NewRequestEvent subscribers before anything is
        /// sent; the sender argument is null.
        /// </summary>
        public void NewRequest(List<EnkmStatic.EnkmCommand> commands)
        {
            this.NewRequestEvent?.Invoke(null, new ObjectEventArgs(commands));
        }

        public void Log(LogMessageStatus status, LogMessageType type, String message)
        {
            this.Log(new LogEventArgs(deviceName, status, type, message));
        }

        /// <summary>
        /// Rebuilds the arguments with deviceName so every message, including ones forwarded from
        /// the connection service, carries this controller's name.
        /// </summary>
        public void Log(LogEventArgs eventArgs)
        {
            eventArgs = new LogEventArgs(deviceName, eventArgs.Status, eventArgs.Type, eventArgs.Message);
            this.LogEvent?.Invoke(null, eventArgs);
        }

        //отправка след команды, если имеется из списка команд шлюза
        void SendNextCommand()
        {
            // Pops the command just answered; on an empty list this does nothing and
            // SendCurrentCommand then stops.
            this.RemoveCommand();
            if (this.StackCommands.Count > 0)
            {
                // The new head is logged before it is sent, except diagnostic and test reads,
                // which stay silent; the erase command is logged as Info and the rest as requests.
                if (StackCommands[0] != EnkmStatic.EnkmCommand.GetDiagnosticData && StackCommands[0] != EnkmStatic.EnkmCommand.GetTestData)
                {
                    if (StackCommands[0] == EnkmStatic.EnkmCommand.EraseFlashProgramFragment)
                    {
                        this.Log(LogMessageStatus.Info, LogMessageType.Normal, String.Format("{0}", StackCommands[0].GetDescription()));
                    }
                    else
                    {
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format("{0}", StackCommands[0].GetDescription()));
                    }
                }
            }
            this.SendCurrentCommand();
        }

        /// <summary>
        /// Sends the head without removing it, so fragment reads, fragment writes and the log read
        /// call this again to repeat the head with updated state. An empty list logs the finish
        /// message and stops the protocol.
        /// </summary>
        void SendCurrentCommand()
        {
            if (this.StackCommands.Count == 0)
            {
                this.StopProtocol(LogMessageStatus.Info, LogMessageType.Normal, Localization.FinishProtocol);
                return;
            }
            switch (this.StackCommands[0])
            {
                case EnkmStatic.EnkmCommand.GetDeviceInformation:
                    // Device information is logged here because it is always the first command of
                    // its request and so never passes through SendNextCommand.
                    this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format("{0}", StackCommands[0].GetDescription()));
                    SendCommand(StackCommands[0]);
                    break;
                case EnkmStatic.EnkmCommand.SetDeviceIdentificationNumber:
                    // This resolves to the uint, uint overload: the fixed value goes in the
                    // packet's serial number field and the serial number held in _devInfo goes in
                    // the address field.
                    this.SendCommand(StackCommands[0], 1244899990u, this._devInfo.serialNumber);
                    break;
                //одна единица конфигурации это 128 байт от EEPROM
                case EnkmStatic.EnkmCommand.ReadFlashProgramFragment:
                    List<byte> bytes = new List<byte>();
                    // A read request carries the offset in the address field and no payload.
                    this.SendCommand(StackCommands[0], this.address, bytes.ToArray());
                    break;
                case EnkmStatic.EnkmCommand.WriteFlashProgramFragment:
                    List<byte> bytes2 = new List<byte>();
                    // Takes up to 128 bytes from the current offset and fills the rest with 0xFF;
                    // for example a 300-byte image at offset 256 gives 44 bytes plus 84 bytes of
                    // 0xFF.
                    bytes2.AddRange(SettingsBytes.Skip((int)this.address).Take(SettingsBytes.Count - this.address < 128 ? (int)(SettingsBytes.Count - this.address) : 128).ToArray());
                    if (bytes2.Count < 128)
                        bytes2.AddRangeMask(128 - bytes2.Count, 0xFF);
                    this.SendCommand(StackCommands[0], this.address, bytes2.ToArray());
                    break;
                case EnkmStatic.EnkmCommand.EraseFlashProgramFragment:
                    this.SendCommand(StackCommands[0], this._devInfo == null ? 0 : this._devInfo.serialNumber);
                    break;
                case EnkmStatic.EnkmCommand.GetTestData:
                    this.SendCommand(StackCommands[0]);
                    break;
                case EnkmStatic.EnkmCommand.GetDiagnosticData:
                    this.SendCommand(StackCommands[0]);
                    break;
                case EnkmStatic.EnkmCommand.GetLogData:
                    // The single request byte is 0 until an init reply sets logReading, then 1.
                    this.SendCommand(StackCommands[0], new byte[] { (byte)(this.logReading ? 0x01 : 0x00) });
                    break;
                default:
                    // Through mode and reset commands arrive here with the unit's serial number
                    // and address 0.
                    this.SendCommand(StackCommands[0], this._devInfo == null ? 0 : this._devInfo.serialNumber);
                    break;
            }
        }

        void RemoveCommand()
        {
            if (this.StackCommands.Count == 0)
                return;
            this.StackCommands.RemoveAt(0);
        }

        /// <summary>
        /// Addressed to the unit by the serial number from device information, with an explicit
        /// offset and payload.
        /// </summary>
        void SendCommand(EnkmStatic.EnkmCommand command, uint address, byte[] data)
        {
            this.SendPacket(new EnkmPacket((byte)command, this._devInfo.serialNumber, address, data));
        }

        void SendCommand(EnkmStatic.EnkmCommand command)
        {
            this.SendCommand(command, new byte[] { });
        }

        /// <summary>
        /// Sends with serial number 0 and address 0, so these commands don't depend on device
        /// information having been read.
        /// </summary>
        void SendCommand(EnkmStatic.EnkmCommand command, byte[] bytes)
        {
            this.SendPacket(new EnkmPacket((byte)command, 0, 0, bytes));
        }

        void SendCommand(EnkmStatic.EnkmCommand command, uint serialNumber)
        {
            this.SendCommand(command, serialNumber, 0);
        }

        /// <summary>
        /// Empty payload; the caller chooses what goes in the serial number field.
        /// </summary>
        void SendCommand(EnkmStatic.EnkmCommand command, uint serialNumber, uint address)
        {
            this.SendPacket(new EnkmPacket((byte)command, serialNumber, address, new byte[0]));
        }

        /// <summary>
        /// Records the send time and the packet before handing it to the protocol.
        /// </summary>
        void SendPacket(EnkmPacket packet)
        {
            this._startTime = DateTime.Now;
            this._lastSendPacket = packet;
            ((EnkmProtocol)this._protocol).SendPacket(packet);
        }

        //ответ от шлюза
        protected void Received(EnkmProtocolEventArgs e)
        {
            // Each reply also refreshes the recorded time before it is analysed.
            this._startTime = DateTime.Now;
            AnalyzeCommand(e.pack);
        }

        //разрыв соединения с шлюзом
        protected void DisConnected(MessageEventArgs e)
        {
            this.StopProtocol(LogMessageStatus.Info, LogMessageType.Normal, Localization.FinishProtocol);
        }

        /// <summary>
        /// Ends the exchange: logs the message, stops the protocol, closes the connection unless
        /// _keepConnection is set, and resets the progress bar to 0.
        /// </summary>
        void StopProtocol(LogMessageStatus status, LogMessageType type, String message)
        {
            this.Log(status, type, message);
            _protocol.Stop();
            if (!this._keepConnection)
                _protocol.connectionService.Close();
            this.OnProgressBarRefresh(0);
        }

        void AnalyzeCommand(EnkmPacket pack)
        {
            // Replies arriving after the list has emptied are logged and dropped.
            if (!CheckCommand(pack))
                return;
            // The switch uses the reply's function code, not the head of the list, so the handler
            // chosen depends on what the unit answered.
            switch ((EnkmStatic.EnkmCommand)pack.function)
            {
                case EnkmStatic.EnkmCommand.GetDeviceInformation:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ReadIedConfigurationVersionErrorUncorrectAnswer));
                        break;
                    }
                    else
                        OnReadSerialNumber(pack);
                    break;
                case EnkmStatic.EnkmCommand.SetDeviceIdentificationNumber:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.WriteSerialNumberErrorUncorrectAnswer));
                    else
                    {
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.WriteSerialNumberSuccess));
                        this.SendNextCommand();
                    }
                    break;
                case EnkmStatic.EnkmCommand.ReadFlashProgramFragment:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ReadSettingsError));
                    }
                    else
                    {
                        // Reply layout: the fragment's offset at byte 4 and its bytes from byte 8
                        // on.
                        var answeredAddress = BitConverter.ToUInt32(pack.data, 4);
                        // A reply for an offset already stored is ignored, and nothing is resent
                        // for it.
                        if (answeredAddress < SettingsBytes.Count)
                            return;
                        // Copying stops at deviceLength + 4 so the checksum is kept but anything
                        // past it is not; with deviceLength 296 and 128-byte fragments, the reply
                        // for offset 256 adds 44 bytes, bringing the count to 300.
                        for (int i = 0; i < (pack.data.Length - 8); i++)
                        {
                            //Если дошли отключаешься
                            if (answeredAddress + i >= deviceLength + 4)
                                break;
                            SettingsBytes.Add(pack.data[8 + i]);
                        }
                        // The read ends once the configuration bytes and the 4-byte checksum after
                        // them have all been stored.
                        if (SettingsBytes.Count >= deviceLength + 4)
                        {
                            // The stored checksum sits right after the configuration bytes and is
                            // compared with flash_CRC of those bytes.
                            uint deviceСrc = BitConverter.ToUInt32(SettingsBytes.ToArray(), (int)deviceLength);
                            uint expectedCRC = EnkmStatic.flash_CRC(SettingsBytes.Take((int)deviceLength).ToList());
                            // Besides a matching checksum, one fixed value is also accepted. On a
                            // mismatch the error is logged and nothing more is sent, so
                            // ReadSettingsEvent is not raised and the read stays at the head of
                            // the list.
                            if (deviceСrc != 0xDEADBEEC && deviceСrc != expectedCRC)//для чистого устройства
                            {
                                this.Log(LogMessageStatus.Request, LogMessageType.Error, String.Format(Localization.CrcError));
                                break;
                            }
                            this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.ReadSettingsSuccess));

                            // The configuration is delivered before the read is popped, so with
                            // the read plan the exchange ends right after.
                            OnReadSettings();
                            SendNextCommand();
                            break;
                        }
                        // The next offset follows on from this reply's offset and length; for
                        // example a 136-byte reply for offset 128 moves it to 256.
                        this.address = Convert.ToUInt32(answeredAddress + pack.data.Length - 8);

                        OnProgressBarRefresh(this.address);
                        SendCurrentCommand();
                    }
                    break;
                //запись фрагмента конфиг
                case EnkmStatic.EnkmCommand.WriteFlashProgramFragment:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.WriteConfigurationError));
                    }
                    else
                    {
                        // Advances while another 128-byte fragment is needed: with deviceLength
                        // 296 the fragments go to 0, 128 and 256, and after the reply for 256 the
                        // test fails (256 > 168), by which point the 300 bytes of image and
                        // checksum are covered.
                        if (this.address <= deviceLength - 128)
                        {
                            this.address += 128;

                            OnProgressBarRefresh(this.address);
                            SendCurrentCommand();
                            break;
                        }
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.WriteSettingsSuccess));

                        // Offset and progress go back to 0 before the erase command is sent.
                        this.address = 0;
                        OnProgressBarRefresh(this.address);
                        SendNextCommand();
                    }

                    break;
                // The result is logged and the command popped; in the write plan it is the last
                // one, so the exchange ends.
                case EnkmStatic.EnkmCommand.EraseFlashProgramFragment:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ProgrammingAndRestartError));
                    else
                        this.Log(LogMessageStatus.Info, LogMessageType.Normal, String.Format(Localization.ProgrammingAndResetSuccess));
                    SendNextCommand();
                    break;
                // Through mode and reset replies carry no data the controller reads; the result is
                // logged and the list moves on.
                case EnkmStatic.EnkmCommand.TransitOn:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.EnableTemporaryTroughModeError));
                    else
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.StartTemporaryThroughModeSuccess));
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.FixedTransitOn:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.EnableContinuousTroughModeError));
                    else
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.StartPermanentThroughModeSuccess));
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.TransitOff:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.DisableTemporaryTroughModeError));
                    else
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.ShutdownTemporaryThroughModeSuccess));
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.TransitResetGsm:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.RestartModemError));
                    else
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.RestartModemSuccess));
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.ResetIed:
                    if (pack.error)
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.RestartControllerError));
                    else
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.RestartControllerSuccess));
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.GetDiagnosticData:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ReadDiagnosticDataErrorUncorrectAnswer));
                        break;
                    }
                    // Each reply goes on to the next command, so the test data read follows the
                    // diagnostic one and the last reply ends the request.
                    OnGetDiagnosticData(pack);
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.GetTestData:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ReadDiagnosticDataErrorUncorrectAnswer));
                        break;
                    }
                    OnGetTestData(pack);
                    SendNextCommand();
                    break;
                case EnkmStatic.EnkmCommand.GetLogData:
                    if (pack.error)
                    {
                        this.StopProtocol(LogMessageStatus.Error, LogMessageType.Error, String.Format(Localization.ReadLogErrorUncorrectAnswer));
                        break;
                    }
                    // An empty reply is ignored without sending anything.
                    if (pack.data.Length < 1)
                        break;

                    // A log reply type of 0 or 1 asks for another block with SendCurrentCommand and
                    // keeps GetLogData at the head of the list; only the ready reply (2) moves on.
                    if (pack.data[0] == 0) //CMD_LOG_TYPE_INIT
                    {
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.InitializationLogSuccess));
                        logReading = true;
                        SendCurrentCommand();
                        break;
                    }
                    else if (pack.data[0] == 1) //CMD_LOG_TYPE_DATA
                    {
                        if (pack.data.Length < 2)
                            break;
                        // Only the payload after the type byte is kept.
                        LogData.AddRange(pack.data.Skip(1));
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.GetLog));
                        SendCurrentCommand();
                        break;
                    }
                    else if (pack.data[0] == 2) //CMD_LOG_TYPE_READY
                    {
                        // logReading is cleared and the collected bytes are parsed into Diagnostic
                        // before the command is popped; any other type value also pops it, but
                        // without parsing.
                        logReading = false;
                        OnGetLogData();
                        this.Log(LogMessageStatus.Request, LogMessageType.Normal, String.Format(Localization.GetLogSuccess));
                    }
                    SendNextCommand();
                    break;
                // Unlisted function codes just move to the next command.
                default:
                    SendNextCommand();
                    break;
            }
        }

        bool CheckCommand(EnkmPacket pack)
        {
            if (this.StackCommands.Count == 0)
            {
                this.Log(LogMessageStatus.Request, LogMessageType.Error, String.Format("{0}, '{1}'", Localization.CommandsNotExpectedButTheCommandIsReceived, ((EnkmStatic.EnkmCommand)pack.function).GetDescription()));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Skipped entirely while SetDeviceIdentificationNumber is queued, so neither the held
        /// information nor the event is touched during a serial number write.
        /// </summary>
        void OnReadSerialNumber(EnkmPacket pack)
        {
            if (StackCommands.IndexOf(EnkmStatic.EnkmCommand.SetDeviceIdentificationNumber) >= 0)
                return;
            this.ClearDeviceInformation();

            // Reply layout: serial number at byte 0, firmware version at 4, settings version at 8,
            // settings time at 12 and, in replies of 28 bytes or more, an error code at 24; a
            // reply shorter than 16 bytes makes BitConverter throw.
            this._devInfo.serialNumber = BitConverter.ToUInt32(pack.data, 0);
            uint version = BitConverter.ToUInt32(pack.data, 4);
            uint settingsVersion = BitConverter.ToUInt32(pack.data, 8);
            uint settingsTime = BitConverter.ToUInt32(pack.data, 12);
            this._devInfo.firmwareVersion = new DeviceVersion(version);
            this._devInfo.settingsVersion = new DeviceVersion(settingsVersion);
            // For one device id the settings time is stored as 0 rather than the value sent.
            if (this._devInfo.firmwareVersion.id_device == 25)
                this._devInfo.settingsTime = 0;
            else this._devInfo.settingsTime = settingsTime;
            if (pack.data.Length >= 28)
                this._devInfo.ErrorCode = BitConverter.ToUInt32(pack.data, 24);

            // The driver is chosen from firmware version and device id; without one deviceLength
            // can't be set, so the exchange stops.
            _driver = DevicesHelper.InitDriver(new DeviceInfo(_devInfo.firmwareVersion, _devInfo.deviceId));
            if (_driver == null)
            {
                this.StopProtocol(LogMessageStatus.Request, LogMessageType.Error, String.Format("Unknown Ied ({0})", this._devInfo.firmwareVersion));
                return;
            }
            // deviceLength is set before the event so handlers and later fragment commands see the
            // new length.
            deviceLength = (uint)_driver.ConfigurationLength;
            this.ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// Builds hex lines from the configuration without its 4-byte checksum, writes them to
        /// outputGT.hex in the current directory, and raises ReadSettingsEvent with the full bytes
        /// including the checksum; a failed file write is logged and the event is still raised.
        /// </summary>
        void OnReadSettings()
        {
            // A local HexFile is used, so the hexFile field is left unchanged.
            HexFile hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, SettingsBytes.Take(SettingsBytes.Count - 4).ToArray(), false);
            SettingsHex.Clear();
            SettingsHex.AddRange(hexFile.hexLines.Select(x => x.ToString()).ToArray());
            try
            {
                File.WriteAllLines("outputGT.hex", SettingsHex);
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }
            this.ReadSettingsEvent?.Invoke(null, new ObjectEventArgs(SettingsBytes.ToArray()));
        }

        void OnGetDiagnosticData(EnkmPacket pack)
        {
            // The reply's whole payload goes to the parser; the same event serves both diagnostic
            // and test data.
            Diagnostic.DiagnosticData.Parse(pack.data);
            this.GetDiagnosticDataEvent?.Invoke(null, null);
        }

        void OnGetTestData(EnkmPacket pack)
        {
            Diagnostic.TestData.Parse(pack.data);
            this.GetDiagnosticDataEvent?.Invoke(null, null);
        }

        void OnGetLogData()
        {
            // Parses everything collected across the data-type replies in one pass.
            Diagnostic.LogData.Parse(LogData);
        }

        /// <summary>
        /// Passes the byte offset itself as the progress value.
        /// </summary>
        void OnProgressBarRefresh(uint address)
        {
            RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(address));
        }
    }
}
