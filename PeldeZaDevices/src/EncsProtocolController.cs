using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Connection.Protocols;
using Connection.Protocols.Encs;
using Connection.Protocols.IEC101;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;
using PeldeZa.MhxFormat;
using PeldeZa.Properties;
using Command = Connection.Protocols.Encs.EncsStatic.EncsCommand;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Service-command controller shared by the ENCS and ENCM families over IEC 101/104. An
    /// operation fills StackCommands with command codes; StackCommands[0] is the command in flight.
    /// SendSpecificCommand (the family's switch) sends the head as the object address of a
    /// BrameNia ASDU; a reply whose code, or code with the top bit masked off, equals the head goes
    /// to AnalyzeSpecificCommand, whose handlers either repeat the head (block transfers), advance
    /// with SendNextCommand, or end with StopProtocol. The codes below 0x30 are the same in every
    /// family.
    /// </summary>
    public abstract class EncsProtocolController : DeviceConnection
    {
        #region Fields

        public List<byte> StackCommands { get; } = new List<byte>();

        public string Password { get; set; }
        public string deviceName { get; set; }
        public string MacAddress1 { get; set; }
        public string MacAddress2 { get; set; }

        public virtual AsduSettings asduSettings { get; set; }

        protected List<byte> activationBytes = new List<byte>();
        protected List<byte> logCommandBytes = new List<byte>();
        protected List<byte> natCommandBytes = new List<byte>();
        protected List<byte> userAccessResetCommandBytes = new List<byte>();
        protected List<byte> userAccessCommandBytes = new List<byte>();

        /// <summary>
        /// False: UsersAccessReset asks the unit for its reset key. True: it sends the key back
        /// (userAccessResetCommandBytes) to reset the users.
        /// </summary>
        protected bool accessKeyReset;

        /// <summary>
        /// The key the unit returned to the last reset-key request.
        /// </summary>
        public byte[] UserAccessResetKey { get; protected set; }

        protected MhxFile mhxFile;
        protected List<MhxLine> mhxLines = new List<MhxLine>();

        /// <summary>
        /// Settings as Intel HEX records: filled record by record on a read, built from the view
        /// model before a write and consumed one record per exchange.
        /// </summary>
        protected List<string> SettingsHex = new List<string>();
        protected int startAddressHex;

        #endregion

        protected EncsProtocolController(Protocol protocol) : base(protocol)
        {
            // The protocol's own messages (link lost, no answer) reach the flasher's log too.
            base.Log += (o, e) => Log(e);
        }

        #region Operations

        public override void Identify()
        {
            Start(Command.Identify);
        }

        public override void ReadSerialNumber()
        {
            Start(Command.ReadSerialNumber);
        }

        public override void ReadSettings()
        {
            SettingsHex.Clear();
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.ReadSettings);
        }

        /// <summary>
        /// The image is built in Continue, once the unit has been identified.
        /// </summary>
        public override void WriteSettings(DeviceViewModel viewModel)
        {
            _viewModel = viewModel;
            if (_viewModel == null)
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.CreatingConfigurationError);
                return;
            }

            Start(Command.ReadSerialNumber, Command.SendPassword, Command.FlushMemory, Command.WriteSettings, Command.CheckSettings);
        }

        public void WriteSerialNumber()
        {
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.WriteSerialNumber);
        }

        public void ReadMacAddress1()
        {
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.ReadMacAddress);
        }

        public void WriteMacAddress1()
        {
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.WriteMacAddress);
        }

        public void ReadMacAddress2()
        {
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.ReadMacAddress2);
        }

        public void WriteMacAddress2()
        {
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.WriteMacAddress2);
        }

        public override void Activate(byte[] bytes)
        {
            if (bytes.Length == 0)
                return;

            activationBytes.Clear();
            activationBytes.AddRange(bytes);
            Start(Command.ReadSerialNumber, Command.SendPassword, Command.Activate);
        }

        /// <summary>
        /// Only the S1/S2/S3 data records are sent.
        /// </summary>
        public override void UpdateFirmware(MhxFile file)
        {
            mhxFile = file;
            mhxLines = file.hexLines.Where(l => l.Type == MhxFormat.RecordType.S1 || l.Type == MhxFormat.RecordType.S2 || l.Type == MhxFormat.RecordType.S3).ToList();
            if (mhxLines.Count == 0)
                return;

            Start(Command.ReadSerialNumber, Command.SendPassword, Command.PrepareUpdateFirmware, Command.UpdateFirmware, Command.FinishUpdateFirmware);
        }

        public override bool IsWriteSettingsCommand()
        {
            return StackCommands.IndexOf((byte)Command.WriteSettings) >= 0;
        }

        /// <summary>
        /// Called after the unit's identification was accepted (the serial-number read, or the
        /// Identify a family inserts after it). A write builds its image now, so the settings carry
        /// the identity of the unit they go to.
        /// </summary>
        public override void Continue()
        {
            if (IsWriteSettingsCommand() && StackCommands.Count > 0 && (StackCommands[0] == (byte)Command.ReadSerialNumber || StackCommands[0] == (byte)Command.Identify))
                BuildSettingsImage();

            SendNextCommand();
        }

        private void BuildSettingsImage()
        {
            if (_viewModel == null)
                return;
            SetActualDeviceInformation();

            var hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, _viewModel.GetBytes(), true);
            SettingsHex = hexFile.hexLines.Select(x => x.ToString()).ToList();
            InitMinProgressBarEvent?.Invoke(null, new ObjectEventArgs(0));
            InitMaxProgressBarEvent?.Invoke(null, new ObjectEventArgs(_viewModel.GetBytes().Length));
        }

        public override void ReSend()
        {
            SendCurrentCommand();
        }

        private void Start(params Command[] commands)
        {
            StackCommands.Clear();
            StackCommands.AddRange(commands.Select(c => (byte)c));
            SendCurrentCommand();
        }

        #endregion

        #region Sending

        protected void SendCurrentCommand()
        {
            if (StackCommands.Count == 0)
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, Localization.FinishProtocol);
                return;
            }

            SendSpecificCommand();
        }

        protected void SendNextCommand()
        {
            if (StackCommands.Count > 0)
                StackCommands.RemoveAt(0);

            if (StackCommands.Count > 0)
                Log(LogMessageStatus.OnlyStatus, LogMessageType.Notify, GetCommandDescription(StackCommands[0]));

            SendCurrentCommand();
        }

        /// <summary>
        /// The family's switch over StackCommands[0]; a command with no data goes out bare.
        /// </summary>
        protected virtual void SendSpecificCommand()
        {
            SendCommand(StackCommands[0]);
        }

        protected void SendCommand(byte command)
        {
            SendCommand(command, null);
        }

        protected void SendCommand(byte command, byte[] data)
        {
            var asdu = new Asdu(asduSettings, Asdu.TypeIdentification.BrameNiaCommand, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), command, data);
            _protocol.SendAsdu(asdu);
        }

        /// <summary>
        /// Asks the unit for the next reply; IEC 101 polls, IEC 104 gets its replies unasked.
        /// </summary>
        protected virtual void ProtocolGetUserData()
        {
        }

        /// <summary>
        /// Length byte, then the password in ASCII.
        /// </summary>
        protected virtual void SendPasswordCommand()
        {
            var password = Password ?? string.Empty;
            var data = new byte[password.Length + 1];
            data[0] = (byte)password.Length;
            Encoding.ASCII.GetBytes(password).CopyTo(data, 1);
            SendCommand(StackCommands[0], data);
        }

        protected virtual void SendCryptUnlockProgrCommand()
        {
            SendPasswordCommand();
        }

        /// <summary>
        /// One HEX record a time: length byte, then its text.
        /// </summary>
        protected virtual void SendWriteSettingsCommand()
        {
            var data = new List<byte> { (byte)SettingsHex[0].Length };
            data.AddRange(Encoding.ASCII.GetBytes(SettingsHex[0]));
            OnProgressBarRefresh(SettingsHex[0]);
            SendCommand(StackCommands[0], data.ToArray());
            SettingsHex.RemoveAt(0);
        }

        protected virtual void SendWriteSerialNumberCommand()
        {
            SendCommand(StackCommands[0], BitConverter.GetBytes(deviceInformation.serialNumber));
        }

        protected virtual void SendWriteMacAddressCommand()
        {
            SendMacAddress(MacAddress1, Localization.InvalidFirstMacAddress);
        }

        protected virtual void SendWriteMacAddress2Command()
        {
            SendMacAddress(MacAddress2, Localization.InvalidSecondMacAddress);
        }

        /// <summary>
        /// XX-XX-XX-XX-XX-XX is sent as its six octets in written order.
        /// </summary>
        private void SendMacAddress(string mac, string invalidText)
        {
            var hex = (mac ?? string.Empty).Replace("-", "");
            if (mac == null || mac.Length != 17 || hex.Length != 12 || !ulong.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out ulong value))
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, $"{invalidText} ({mac}), {Localization.ValueShouldBeEnteredInTheFormat} XX-XX-XX-XX-XX-XX");
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, Localization.FinishProtocol);
                return;
            }

            SendCommand(StackCommands[0], BitConverter.GetBytes(value).Take(6).Reverse().ToArray());
        }

        /// <summary>
        /// An empty payload asks for the reset key; after the key request the key goes back.
        /// </summary>
        protected virtual void SendUsersAccessResetCommand()
        {
            SendCommand(StackCommands[0], accessKeyReset ? userAccessResetCommandBytes?.ToArray() : null);
        }

        protected virtual void SendUserAccessCommand()
        {
            SendCommand(StackCommands[0], userAccessCommandBytes.ToArray());
        }

        protected virtual void SendLogCommand()
        {
            SendCommand(StackCommands[0], logCommandBytes.ToArray());
        }

        protected virtual void SendNatCommand()
        {
            SendCommand(StackCommands[0], natCommandBytes.ToArray());
        }

        /// <summary>
        /// One S-record a time, as its text with a length byte; the line is dropped once sent.
        /// </summary>
        protected virtual void SendUpdateFirmwareCommand()
        {
            var line = mhxLines[0].ToString();
            var data = new List<byte> { (byte)line.Length };
            data.AddRange(Encoding.ASCII.GetBytes(line));
            SendCommand(StackCommands[0], data.ToArray());
            mhxLines.RemoveAt(0);
            RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(mhxFile.hexLines.Count - mhxLines.Count));
        }

        protected virtual void SendActivateCommand()
        {
            SendCommand(StackCommands[0], activationBytes.ToArray());
        }

        #endregion

        #region Receiving

        /// <summary>
        /// Service replies come as BrameNia ASDUs whose object address holds the command code.
        /// Other IEC 101 answers (acknowledgements, no data yet) poll again.
        /// </summary>
        protected void Received(IEC101PacketEventArgs e)
        {
            switch (e.Type)
            {
                case IEC101ReceivedType.BrameNiaData:
                    var asdu = (Asdu)e.Object;
                    AnalyzeCommand(new EncsCommand((byte)(asdu.ObjectAddress & 0xff), asdu.COT, asdu.Data));
                    break;
                case IEC101ReceivedType.RequestDataReject:
                    StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.ErrorProtocol);
                    break;
                default:
                    if (StackCommands.Count > 0)
                        ProtocolGetUserData();
                    break;
            }
        }

        /// <summary>
        /// Measured values sent unasked over IEC 104; the service commands use none of them.
        /// </summary>
        protected virtual void MeasReceived(IEC101PacketEventArgs e)
        {
        }

        private void AnalyzeCommand(EncsCommand command)
        {
            if (StackCommands.Count == 0)
            {
                Log(LogMessageStatus.OnlyLog, LogMessageType.Error, string.Format("{0} '{1}'", Localization.CommandsNotExpectedButTheCommandIsReceived, GetCommandDescription(command.Command)));
                return;
            }

            if (command.Command != StackCommands[0] && (command.Command & 0x7F) != StackCommands[0])
            {
                Log(LogMessageStatus.OnlyLog, LogMessageType.Error, string.Format(Localization.WaitsCommandButTheCommandReceived, GetCommandDescription(StackCommands[0]), GetCommandDescription(command.Command)));
                return;
            }

            AnalyzeSpecificCommand(command);
        }

        /// <summary>
        /// The family's switch over the reply's command code.
        /// </summary>
        protected abstract void AnalyzeSpecificCommand(EncsCommand command);

        private static bool IsEmpty(EncsCommand command) => command.Data == null || command.Data.Length == 0;

        private static bool IsDone(EncsCommand command) => IsEmpty(command) && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationTerminate && !command.COT.Negative;

        /// <summary>
        /// An empty positive activation termination is success; anything else stops with the
        /// error, and a 4-byte error code is explained.
        /// </summary>
        private void AnalyzeDone(EncsCommand command, string success, string error)
        {
            if (IsDone(command))
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, success);
                SendNextCommand();
            }
            else if (IsEmpty(command) && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationConfirm && !command.COT.Negative)
            {
                ProtocolGetUserData();
            }
            else
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, $"{error} - {ErrorText(command)}");
            }
        }

        private string ErrorText(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length != 4)
                return Localization.UnknownError;

            uint error = BitConverter.ToUInt32(command.Data, 0);
            return $"0x{Convert.ToString(error, 16)} - {AnalyzeError(error)}";
        }

        protected virtual void AnalyzeIdentifyCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length < 16)
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.ReadIedConfigurationVersionErrorUncorrectAnswer);
                return;
            }

            OnIdentify(command);
        }

        protected virtual void AnalyzeReadSerialNumberCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length < 16)
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.ReadIedConfigurationVersionErrorUncorrectAnswer);
                return;
            }

            OnReadSerialNumber(command);
        }

        protected virtual void AnalyzeWriteSerialNumberCommand(EncsCommand command)
        {
            AnalyzeDone(command, Localization.WriteSerialNumberSuccess, Localization.WriteSerialNumberError);
        }

        protected virtual void AnalyzeSendPasswordCommand(EncsCommand command)
        {
            AnalyzeDone(command, Localization.PasswordAccepted, Localization.CheckPasswordError);
        }

        protected virtual void AnalyzeCryptUnlockProgrCommand(EncsCommand command)
        {
            AnalyzeDone(command, Localization.PasswordAccepted, Localization.CheckPasswordError);
        }

        /// <summary>
        /// The unit confirms, then sends one HEX record per reply and ends with an empty
        /// termination.
        /// </summary>
        protected virtual void AnalyzeReadSettingsCommand(EncsCommand command)
        {
            if (IsDone(command))
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, Localization.ReadSettingsSuccess);
                OnReadSettings();
                SendNextCommand();
            }
            else if (IsEmpty(command) && !command.COT.Negative && command.COT.COT != Asdu.CaseOfTransmitionEnum.ActivationTerminate)
            {
                startAddressHex = 0;
                ProtocolGetUserData();
            }
            else if (!IsEmpty(command) && !command.COT.Negative && command.Data[0] < command.Data.Length)
            {
                SettingsHex.Add(Encoding.ASCII.GetString(command.Data, 1, command.Data[0]));
                OnProgressBarRefresh(SettingsHex[SettingsHex.Count - 1]);
                ProtocolGetUserData();
            }
            else
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, $"{Localization.ReadSettingsError} - {ErrorText(command)}");
            }
        }

        /// <summary>
        /// Each accepted record sends the next; after the last the command is done.
        /// </summary>
        protected virtual void AnalyzeWriteSettingsCommand(EncsCommand command)
        {
            if (IsDone(command))
            {
                if (SettingsHex.Count > 0)
                {
                    SendCurrentCommand();
                }
                else
                {
                    Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, Localization.WriteSettingsSuccess);
                    SendNextCommand();
                }
            }
            else if (IsEmpty(command) && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationConfirm && !command.COT.Negative)
            {
                ProtocolGetUserData();
            }
            else
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, $"{Localization.WriteConfigurationError} - {ErrorText(command)}");
            }
        }

        protected virtual void AnalyzeFlushMemoryCommand(EncsCommand command)
        {
            AnalyzeDone(command, Localization.CleaningFlashMemorySuccess, Localization.CleaningFlashMemoryError);
        }

        /// <summary>
        /// The unit answers with the CRC of the settings it holds.
        /// </summary>
        protected virtual void AnalyzeCheckSettingsCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length != 4)
            {
                if (IsEmpty(command) && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationConfirm && !command.COT.Negative)
                {
                    ProtocolGetUserData();
                    return;
                }
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.CheckSettingsError);
                return;
            }

            Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, $"{Localization.CheckSettingsSuccess} ({BitConverter.ToUInt32(command.Data, 0)})");
            SendNextCommand();
        }

        protected virtual void AnalyzeResetCommand(EncsCommand command)
        {
            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        protected virtual void AnalyzeReadMacAddressCommand(EncsCommand command)
        {
            if (ReadMacAddress(command, out string mac))
            {
                MacAddress1 = mac;
                OnPropertyChanged("MacAddress1");
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, $"{Localization.ReadFirstMacAddressSuccess} ({mac})");
                SendNextCommand();
            }
        }

        protected virtual void AnalyzeReadMacAddress2Command(EncsCommand command)
        {
            if (ReadMacAddress(command, out string mac))
            {
                MacAddress2 = mac;
                OnPropertyChanged("MacAddress2");
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, $"{Localization.ReadSecondMacAddressSuccess} ({mac})");
                SendNextCommand();
            }
        }

        private bool ReadMacAddress(EncsCommand command, out string mac)
        {
            mac = null;
            if (command.Data == null || command.Data.Length != 6)
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.ReadIedMacAddressErrorUncorrectAnswer);
                return false;
            }

            mac = BitConverter.ToString(command.Data, 0);
            return true;
        }

        /// <summary>
        /// Both MAC addresses are confirmed the same way; the head tells which one was written.
        /// </summary>
        protected virtual void AnalyzeWriteMacAddressCommand(EncsCommand command)
        {
            if (StackCommands[0] == (byte)Command.WriteMacAddress2)
                AnalyzeDone(command, Localization.WriteSecondMacAddressSuccess, Localization.WriteSecondMacAddressError);
            else
                AnalyzeDone(command, Localization.WriteFirstMacAddressSuccess, Localization.WriteFirstMacAddressError);
        }

        protected virtual void AnalyzePrepareUpdateFirmwareCommand(EncsCommand command)
        {
            if (IsDone(command))
            {
                InitMinProgressBarEvent?.Invoke(null, new ObjectEventArgs(0));
                InitMaxProgressBarEvent?.Invoke(null, new ObjectEventArgs(mhxLines.Count));
            }
            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        /// <summary>
        /// Each accepted S-record sends the next; after the last the command is done.
        /// </summary>
        protected virtual void AnalyzeUpdateFirmwareCommand(EncsCommand command)
        {
            if (IsDone(command) && mhxLines.Count > 0)
            {
                SendCurrentCommand();
                return;
            }

            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        protected virtual void AnalyzeFinishUpdateFirmwareCommand(EncsCommand command)
        {
            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        protected virtual void AnalyzeActivateCommand(EncsCommand command)
        {
            AnalyzeDone(command, Localization.Activation + " - " + Localization.Success, Localization.Activation + " - " + Localization.Error);
        }

        /// <summary>
        /// The key request is answered with the key; the reset itself with an empty termination.
        /// </summary>
        protected virtual void AnalyzeUsersAccessResetCommand(EncsCommand command)
        {
            if (!accessKeyReset && !IsEmpty(command) && !command.COT.Negative)
            {
                UserAccessResetKey = command.Data;
                OnPropertyChanged("UserAccessResetKey");
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, $"{GetCommandDescription(command.Command)} - {Localization.Success}");
                SendNextCommand();
                return;
            }

            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        protected virtual void AnalyzeUserAccessCommand(EncsCommand command)
        {
            AnalyzeDone(command, $"{GetCommandDescription(command.Command)} - {Localization.Success}", $"{GetCommandDescription(command.Command)} - {Localization.Error}");
        }

        #endregion

        #region Results

        /// <summary>
        /// Identification answer: device id, firmware, serial number, hardware version, options.
        /// </summary>
        public virtual void OnIdentify(EncsCommand command)
        {
            deviceInformation.deviceId = BitConverter.ToUInt32(command.Data, 0);
            deviceInformation.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            deviceInformation.serialNumber = BitConverter.ToUInt32(command.Data, 8);
            deviceInformation.hardwareVersion = BitConverter.ToUInt32(command.Data, 12);
            if (command.Data.Length > 24)
                deviceInformation.activateOptions = command.Data[24];
            OnPropertyChanged("deviceInformation");

            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// Serial number, firmware, settings version and time, then the hardware block.
        /// </summary>
        public virtual void OnReadSerialNumber(EncsCommand command)
        {
            ClearDeviceInformation();
            deviceInformation.serialNumber = BitConverter.ToUInt32(command.Data, 0);
            deviceInformation.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            deviceInformation.settingsVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 8));
            deviceInformation.settingsTime = BitConverter.ToUInt32(command.Data, 12);
            deviceInformation.hardware?.Parse(command.Data.Skip(16).ToArray());
            OnPropertyChanged("deviceInformation");

            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// The records read make the settings image that the driver turns into a model.
        /// </summary>
        protected virtual void OnReadSettings()
        {
            try
            {
                File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "output.hex", SettingsHex);
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }

            var hex = new HexFile(SettingsHex);
            if (!string.IsNullOrEmpty(hex.Error))
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, hex.Error);
                return;
            }

            ReadSettingsEvent?.Invoke(null, new ObjectEventArgs(hex.GetBytes()));
        }

        /// <summary>
        /// The view model being written takes the identity of the unit it goes to.
        /// </summary>
        protected virtual void SetActualDeviceInformation()
        {
            _viewModel.deviceInfo.version = deviceInformation.firmwareVersion;
            _viewModel.deviceInfo.DeviceID = deviceInformation.deviceId;
            _viewModel.SetActualDeviceInformation(deviceInformation);
        }

        public virtual string AnalyzeError(uint error)
        {
            return Localization.UnknownError;
        }

        protected virtual string GetCommandDescription(int command)
        {
            return ((Command)(ushort)command).GetDescription();
        }

        #endregion

        #region Log and stop

        public void Log(LogMessageStatus status, LogMessageType type, string message)
        {
            Log(new LogEventArgs(deviceName, status, type, message));
        }

        /// <summary>
        /// Every message goes out under this controller's device name.
        /// </summary>
        public void Log(LogEventArgs eventArgs)
        {
            LogEvent?.Invoke(null, new LogEventArgs(deviceName, eventArgs.Status, eventArgs.Type, eventArgs.Message));
        }

        /// <summary>
        /// Every end path: log, stop the protocol, close the link unless it is kept, clear the
        /// progress bar.
        /// </summary>
        protected void StopProtocol(LogMessageStatus status, LogMessageType type, string message)
        {
            Log(status, type, message);
            _protocol.Stop();
            if (!_keepConnection)
                _protocol.connectionService.Close();
            RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(0));
        }

        /// <summary>
        /// Progress follows the address of the HEX record in flight.
        /// </summary>
        private void OnProgressBarRefresh(string hexStr)
        {
            var line = new HexLine();
            HexParser.Parse(ref line, hexStr);

            if (line.Type == HexFormat.RecordType.ExtendedLinearAddress && line.Data?.Length >= 2)
            {
                startAddressHex = ((line.Data[0] << 8) | line.Data[1]) * 0x10000;
            }
            else if (line.Type == HexFormat.RecordType.Data)
            {
                RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(startAddressHex + line.Address + line.Data.Length));
            }
        }

        #endregion
    }
}
