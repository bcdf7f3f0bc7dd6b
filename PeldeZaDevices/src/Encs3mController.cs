/*
 * Queues and runs command sequences for a controller over the base ENCS protocol. Each public
 * request method fills StackCommands, usually with ProgrammingMode and Password ahead of the
 * target command, and starts it with SendCurrentCommand. SendSpecificCommand builds the payload
 * for the command at the head of the stack. AnalyzeSpecificCommand routes each response to a
 * handler that repeats the current command, moves to the next one, passes on to
 * ProtocolGetUserData or stops the protocol. Multi-frame operations keep their progress in shared
 * state: ListChannelNumbers for diagnostics, natCommandBytes for NAT entries and mhxLines for
 * firmware.
 */
using Connection.Protocols;
using Connection.Protocols.Encs;
using static Connection.Protocols.IEC101.Asdu;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>Класс, предоставляющий функции коммуникации с контроллерами ЭНЦС-3М</summary>
namespace PeldeZa.Devices
{
    /// <summary>
    /// Derived classes extend it through the empty virtual On...Receive hooks and
    /// GetNatCommandReadData, which the handlers here call only after they have checked a frame.
    /// </summary>
    public class Encs3mController : EncsProtocolController
    {
        #region Fileds
        /// <summary>
        /// Same object as deviceInformation, assigned in the constructor, kept with its concrete
        /// type so OnReadSerialNumber can set its fields directly.
        /// </summary>
        Encs3mInformation _devInfo;

        protected DeviceAccess _deviceAccess;
        #endregion

        #region Properties
        /// <summary>
        /// Filled from the hardware block on each identification read that is not part of a write
        /// sequence, and sent as the four-byte payload of WriteFrequencyQuartz, so set it before
        /// calling that method.
        /// </summary>
        public uint frequencyQuartz { get; set; }
	    public float boardVersion {get; set;}
        public float memorySize { get; set; }

        /// <summary>
        /// Channels still to query; SendDiagnosticCommand takes and removes the first entry per
        /// request, and AnalyzeDiagnosticCommand repeats the Diagnostic command until the list is
        /// empty.
        /// </summary>
        private List<byte> ListChannelNumbers { get; set; }
        #endregion

        #region Constructors
        /// <summary>Создание экземпляра класса</summary>
        public Encs3mController(Protocol protocol) : base(protocol)
        {
            _devInfo = new Encs3mInformation();
            // OnReadSerialNumber casts hardware to Encs3mHardware, so this object must keep that
            // type.
            _devInfo.hardware = new Encs.Encs3m.Encs3mHardware();

            deviceInformation = _devInfo;
            _deviceAccess = new DeviceAccess();

            ListChannelNumbers = new List<byte>();
        }
        #endregion

        #region Methods
        public override bool IsWriteSettingsCommand()
        {
            // Lifted comparison: a null StackCommands gives null, which compares as false, so no
            // pending write is reported.
            return StackCommands?.IndexOf((Byte)EncsStatic.EncsCommand.WriteSettings) >= 0;
        }

        public virtual void ReadFrequencyQuartz()
        {
            // The quartz frequency has no request of its own; it arrives in the identification
            // reply and OnReadSerialNumber copies it into frequencyQuartz.
            ReadSerialNumber();
        }

        public virtual void WriteFrequencyQuartz()
        {
            // Each sequence queued in this class starts from a cleared stack, so whatever sequence
            // was pending is dropped; the device is put in programming mode and given the password
            // before the write.
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.WriteFrequencyQuartz);
            SendCurrentCommand();
        }

        public virtual void DiagnosticCommand(List<byte> listChannelNumbers)
        {
            ListChannelNumbers = listChannelNumbers;
            // The list is kept by reference and consumed as requests go out; an empty list returns
            // without touching the stack. Example: [2, 7] sends Diagnostic with byte 2, then with
            // byte 7, then moves to the next command.
            if (ListChannelNumbers?.Count == 0)
            {
                return;
            }

            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Diagnostic);
            SendCurrentCommand();
        }

        public override void UpdateFirmware(MhxFormat.MhxFile file)
        {
            mhxFile = file;
            mhxLines = file.hexLines;

            // Only records of types S1, S2 and S3 are kept; if none remain nothing is queued and
            // the previous stack is left as it was. Preparation, data transfer and the finish step
            // follow the password as three commands.
            mhxLines = mhxLines.Where(l => l.Type == MhxFormat.RecordType.S1 || l.Type == MhxFormat.RecordType.S2 || l.Type == MhxFormat.RecordType.S3).ToList();
            if (mhxLines.Count > 0)
            {
                StackCommands.Clear();
                StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.PrepareUpdateFirmware);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.UpdateFirmware);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.FinishUpdateFirmware);
                SendCurrentCommand();
            }
        }
        
        public override void Activate(byte[] bytes)
        {
            // An empty array does nothing; otherwise the bytes replace the contents of
            // activationBytes for the Activate step.
            if (bytes.Length != 0)
            {
                activationBytes.Clear();
                activationBytes.AddRange(bytes);
                
                StackCommands.Clear();
                StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
                StackCommands.Add((Byte)EncsStatic.EncsCommand.Activate);
                SendCurrentCommand();
            }
        }

        public virtual void AccessCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            // Unlike the other sequences, access uses CryptUnlockProgr in place of Password after
            // ProgrammingMode.
            StackCommands.Add((Byte)EncsStatic.EncsCommand.CryptUnlockProgr);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.UserAccess);
            SendCurrentCommand();
        }

        public virtual void UserAccessResetKeyRequestCommand()
        {
            // Both reset methods queue the same lone UsersAccessReset command without programming
            // mode; they differ only in accessKeyReset and, for the reset,
            // userAccessResetCommandBytes, both set before sending.
            accessKeyReset = false;
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.UsersAccessReset);
            SendCurrentCommand();
        }

        public virtual void UserAccessResetCommand(List<byte> data)
        {
            accessKeyReset = true;
            userAccessResetCommandBytes = data;
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.UsersAccessReset);
            SendCurrentCommand();
        }

        public virtual void LogCommand()
        {
            StackCommands.Clear();
            // Log and the three NAT requests share the ProgrammingMode, Password prefix; their
            // replies can span several frames, handled in AnalyzeLogCommand and
            // AnalyzeNatEntryCommand.
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Log);
            SendCurrentCommand();
        }

        public virtual void ReadNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ReadNatEntry);
            SendCurrentCommand();
        }

        public virtual void AddNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.AddNatEntry);
            SendCurrentCommand();
        }

        public virtual void RemoveNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((Byte)EncsStatic.EncsCommand.ProgrammingMode);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((Byte)EncsStatic.EncsCommand.RemoveNatEntry);
            SendCurrentCommand();
        }

        protected virtual void SendWriteFrequencyQuartzCommand()
        {
            var data = new List<byte>();
            // BitConverter uses host byte order and a uint always yields four bytes, so the
            // payload is exactly four bytes; e.g. 16000000 (0x00F42400) goes out as 00 24 F4 00 on
            // a little-endian host.
            data.AddRange(BitConverter.GetBytes(frequencyQuartz));
            if (data.Count < 4)
            {
                data.AddRange(new byte[4 - data.Count]);
            }
            SendCommand(StackCommands[0], data.Take(4).ToArray());
        }

        protected virtual void SendDiagnosticCommand()
        {
            // Sends one channel number per request and removes it right after, so the next
            // SendCurrentCommand from AnalyzeDiagnosticCommand picks the following channel; the
            // list must not be empty here, which DiagnosticCommand guards for the first send and
            // AnalyzeDiagnosticCommand for the repeats.
            SendCommand(StackCommands[0], new byte[] { ListChannelNumbers.First() });
            ListChannelNumbers.RemoveAt(0);
        }

        protected override void SendSpecificCommand()
        {
            // The payload is chosen by the command at the head of the stack; ReadNatEntry,
            // AddNatEntry and RemoveNatEntry share one sender.
            switch ((EncsStatic.EncsCommand)StackCommands[0])
            {
                case EncsStatic.EncsCommand.Password:
                    SendPasswordCommand();
                    break;
                case EncsStatic.EncsCommand.CryptUnlockProgr:
                    SendCryptUnlockProgrCommand();
                    break;
                case EncsStatic.EncsCommand.WriteSettings:
                    SendWriteSettingsCommand();
                    break;
                case EncsStatic.EncsCommand.WriteSerialNumber:
                    SendWriteSerialNumberCommand();
                    break;
                case EncsStatic.EncsCommand.WriteMacAddress:
                    SendWriteMacAddressCommand();
                    break;
                case EncsStatic.EncsCommand.WriteMacAddress2:
                    SendWriteMacAddress2Command();
                    break;
                case EncsStatic.EncsCommand.WriteFrequencyQuartz:
                    SendWriteFrequencyQuartzCommand();
                    break;
                case EncsStatic.EncsCommand.Diagnostic:
                    SendDiagnosticCommand();
                    break;
                case EncsStatic.EncsCommand.UsersAccessReset:
                    SendUsersAccessResetCommand();
                    break;
                case EncsStatic.EncsCommand.UserAccess:
                    SendUserAccessCommand();
                    break;
                case EncsStatic.EncsCommand.Log:
                    SendLogCommand();
                    break;
                case EncsStatic.EncsCommand.ReadNatEntry:
                case EncsStatic.EncsCommand.AddNatEntry:
                case EncsStatic.EncsCommand.RemoveNatEntry:
                    SendNatCommand();
                    break;
                case EncsStatic.EncsCommand.UpdateFirmware:
                    SendUpdateFirmwareCommand();
                    break;
                case EncsStatic.EncsCommand.Activate:
                    SendActivateCommand();
                    break;
                default:
                    // Any command without a case here, such as ProgrammingMode or the firmware
                    // prepare and finish steps, is sent as a bare code with no data.
                    SendCommand(StackCommands[0]);
                    break;
            }
        }

        private void SendCommand(EncsStatic.EncsCommand command)
        {
            SendCommand((Byte)command);
        }

        protected virtual void AnalyzeWriteFrequencyQuartzCommand(EncsCommand command)
        {
            // Success needs an empty reply with cause ActivationTermination; a reply with data, or
            // with any other cause, stops the protocol with the write-frequency error.
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == CaseOfTransmitionEnum.ActivationTermination)
                {
                    Log(LogMessageStatus.Finish, LogMessageType.Information, string.Format(Localization.WriteQuartzFrequencySuccess));
                    SendNextCommand();
                }
                else
                {
                    StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, string.Format(Localization.WriteQuartzFrequencyError));
                }
            }
            else
            {
                StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, string.Format(Localization.WriteQuartzFrequencyError));
            }
        }

        protected virtual void AnalyzeDiagnosticCommand(EncsCommand command)
        {
            // Unlike the write commands, a reply without data is an error here; each data reply
            // goes to OnDiagnosticCommandReceive before checking whether another channel remains.
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, string.Format(Localization.RequestDiagnosticDataError));
            }
            else
            {
                OnDiagnosticCommandReceive(command);
                if (ListChannelNumbers.Count > 0)
                {
                    SendCurrentCommand();
                } 
                else
                {
                    SendNextCommand();
                }
            }
        }

        protected virtual void AnalyzeLogCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                // For empty replies, ActivationConfirmation means the request was accepted and
                // more frames follow; ActivationTermination ends the read, as an error if
                // negative, otherwise with a success message and the next command.
                if (command.COT.COT == CaseOfTransmitionEnum.ActivationConfirmation)
                {
                    ProtocolGetUserData();
                }
                else if (command.COT.COT == CaseOfTransmitionEnum.ActivationTermination)
                {
                    if (command.COT.Negative)
                    {
                        StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, Localization.ReadingJournal + " - " + Localization.Error);
                    }
                    else
                    {
                        Log(LogMessageStatus.Finish, LogMessageType.Information, Localization.ReadingJournal + " - " +  Localization.Success);
                        SendNextCommand();
                    }
                }
                else
                {
                    StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, Localization.ReadingJournal + " - " +  Localization.Error);
                }
            }
            else
            {
                // Journal records arrive as data frames with cause ActivationTermination; each
                // goes to OnLogCommandReceive and reading goes on until an empty termination frame
                // ends it.
                if (command.COT.COT == CaseOfTransmitionEnum.ActivationTermination)
                {
                    OnLogCommandReceive(command);
                    ProtocolGetUserData();
                }
                else
                {
                    StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, Localization.ReadingJournal + " - " +  Localization.Error);
                }
            }
        }

        /// <summary>
        /// Hook for derived classes to prepare the ReadNatEntry that is queued after an add or
        /// remove; it does nothing here.
        /// </summary>
        protected virtual void GetNatCommandReadData()
        {
        }

        protected virtual void AnalyzeNatEntryCommand(EncsCommand command)
        {
            var receivedCommand = (EncsStatic.EncsCommand)command.Command;
            // A response code whose low seven bits equal the pending command is read as that
            // command with the top bit cleared; e.g. with AddNatEntry at the head, a reply coded
            // AddNatEntry | 0x80 is treated as AddNatEntry. Other codes are used as received, so
            // the error text names them.
            if (((Byte)command.Command & 0x7F) == StackCommands[0])
            {
                receivedCommand = (EncsStatic.EncsCommand)((UInt16)(command.Command & 0x7F));
            }

            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == CaseOfTransmitionEnum.ActivationConfirmation)
                {
                    ProtocolGetUserData();
                }
                else if (command.COT.COT == CaseOfTransmitionEnum.ActivationTermination)
                {
                    if (command.COT.Negative)
                    {
                        StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, receivedCommand.GetDescription() + " - " + Localization.Error);
                    }
                    else
                    {
                        OnNatEntryCommandReceive(command);
                        // When no NAT bytes remain after an add or remove, a ReadNatEntry is
                        // appended to the stack so the table is read back after the change; a read
                        // does not queue another read.
                        if (natCommandBytes.Count == 0)
                        {
                            if (receivedCommand == EncsStatic.EncsCommand.RemoveNatEntry)
                            {
                                StackCommands.Add((Byte)EncsStatic.EncsCommand.ReadNatEntry);
                                GetNatCommandReadData();
                            }
                            else if (receivedCommand == EncsStatic.EncsCommand.AddNatEntry)
                            {
                                StackCommands.Add((Byte)EncsStatic.EncsCommand.ReadNatEntry);
                                GetNatCommandReadData();
                            }
                        }
                        
                        SendNextCommand();
                    }
                }
                else
                {
                    StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, receivedCommand.GetDescription() + " - " + Localization.Error);
                }
            }
            else if (command.COT.COT == CaseOfTransmitionEnum.ActivationTermination)
            {
                if (command.COT.Negative)
                {
                    StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, receivedCommand.GetDescription() + " - " + Localization.Error);
                }
                else
                {
                    OnNatEntryCommandReceive(command);
                    // While natCommandBytes is not empty the same NAT command is sent again;
                    // otherwise the sequence moves on.
                    if (natCommandBytes.Count > 0)
                    {
                        SendCurrentCommand();
                    }
                    else
                    {
                        SendNextCommand();
                    }
                }
            }
            else
            {
                StopProtocol(LogMessageStatus.Finish, LogMessageType.Error, receivedCommand.GetDescription() + " - " + Localization.Error);
            }
        }

        protected override void AnalyzeSpecificCommand(EncsCommand command)
        {
            var receivedCommand = (EncsStatic.EncsCommand)command.Command;
            // Same masking as in AnalyzeNatEntryCommand; the stack must hold the pending command,
            // since its head is read here.
            if (((Byte)command.Command & 0x7F) == StackCommands[0])
            {
                receivedCommand = (EncsStatic.EncsCommand)((UInt16)(command.Command & 0x7F));
            }

            switch (receivedCommand)
            {
                case EncsStatic.EncsCommand.ReadSerialNumber:
                    AnalyzeReadSerialNumberCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteSerialNumber:
                    AnalyzeWriteSerialNumberCommand(command);
                    break;
                case EncsStatic.EncsCommand.Password:
                    AnalyzeSendPasswordCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadSettings:
                    AnalyzeReadSettingsCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteSettings:
                    AnalyzeWriteSettingsCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteDefaults:
                    // WriteDefaults is checked by the same handler as WriteSettings.
                    AnalyzeWriteSettingsCommand(command);
                    break;
                case EncsStatic.EncsCommand.FlushMemory:
                    AnalyzeFlushMemoryCommand(command);
                    break;
                case EncsStatic.EncsCommand.CheckSettings:
                    AnalyzeCheckSettingsCommand(command);
                    break;
                case EncsStatic.EncsCommand.Reset:
                    AnalyzeResetCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadMacAddress:
                    AnalyzeReadMacAddressCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadMacAddress2:
                    AnalyzeReadMacAddress2Command(command);
                    break;
                case EncsStatic.EncsCommand.WriteMacAddress:
                    AnalyzeWriteMacAddressCommand(command);
                    break;
                // The second MAC address write is confirmed the same way as the first.
                case EncsStatic.EncsCommand.WriteMacAddress2:
                    AnalyzeWriteMacAddressCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteFrequencyQuartz:
                    AnalyzeWriteFrequencyQuartzCommand(command);
                    break;
                case EncsStatic.EncsCommand.Diagnostic:
                    AnalyzeDiagnosticCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadNatEntry:
                case EncsStatic.EncsCommand.AddNatEntry:
                case EncsStatic.EncsCommand.RemoveNatEntry:
                    AnalyzeNatEntryCommand(command);
                    break;
                case EncsStatic.EncsCommand.PrepareUpdateFirmware:
                    AnalyzePrepareUpdateFirmwareCommand(command);
                    break;
                case EncsStatic.EncsCommand.UpdateFirmware:
                    AnalyzeUpdateFirmwareCommand(command);
                    break;
                case EncsStatic.EncsCommand.FinishUpdateFirmware:
                    AnalyzeFinishUpdateFirmwareCommand(command);
                    break;
                case EncsStatic.EncsCommand.Activate:
                    AnalyzeActivateCommand(command);
                    break;
                case EncsStatic.EncsCommand.Log:
                    AnalyzeLogCommand(command);
                    break;
                case EncsStatic.EncsCommand.UsersAccessReset:
                    AnalyzeUsersAccessResetCommand(command);
                    break;
                case EncsStatic.EncsCommand.Identify:
                    AnalyzeIdentifyCommand(command);
                    break;
                case EncsStatic.EncsCommand.UserAccess:
                    AnalyzeUserAccessCommand(command);
                    break;
                case EncsStatic.EncsCommand.CryptUnlockProgr:
                    AnalyzeCryptUnlockProgrCommand(command);
                    break;
                default:
                    // An unrecognised response does not stop the protocol; it is passed on to
                    // ProtocolGetUserData as for accepted requests.
                    ProtocolGetUserData();
                    break;
            }
        }

        public override void OnReadSerialNumber(EncsCommand command)
        {
            // When the identification is read inside a serial-number or quartz-frequency write
            // sequence, the stored device information is left unchanged and the sequence just
            // continues.
            if ((StackCommands.IndexOf((Byte)EncsStatic.EncsCommand.WriteSerialNumber) >= 0) || (StackCommands.IndexOf((Byte)EncsStatic.EncsCommand.WriteFrequencyQuartz) >= 0))
            {
                Continue();    // запись выполняется, продолжать протокол
                return;
            }

            // The information is cleared and listeners are notified before parsing, then notified
            // again once it is filled; both notifications are skipped when the reply code is
            // WriteSerialNumber.
            ClearDeviceInformation();
            if (command.Command != (Byte)EncsStatic.EncsCommand.WriteSerialNumber)
            {
                OnPropertyChanged("deviceInformation");
            }

            _devInfo.deviceId = 0x32F4EC3F;
            // Reply layout: bytes 0-3 serial number, 4-7 firmware version, 8-11 settings version,
            // 12-15 settings time, all in host byte order, then the hardware block from byte 16;
            // Data must hold at least 16 bytes.
            _devInfo.serialNumber = BitConverter.ToUInt32(command.Data, 0);
            _devInfo.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            _devInfo.settingsVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 8));
            _devInfo.settingsTime = BitConverter.ToUInt32(command.Data, 12);
            _devInfo.hardware.Parse(command.Data.Skip(16).ToArray());
            // The quartz frequency is read with the identification; the production panel shows
            // and writes it through frequencyQuartz.
            frequencyQuartz = ((Encs.Encs3m.Encs3mHardware)_devInfo.hardware).FrequencyQuartz;
            // Raised by hand because the auto-property setter of frequencyQuartz sends no
            // notification.
            OnPropertyChanged(nameof(frequencyQuartz));

            if (command.Command != (Byte)EncsStatic.EncsCommand.WriteSerialNumber)
            {
                OnPropertyChanged("deviceInformation");
            }
            // Raised with a null sender and the same deviceInformation object that was just
            // filled.
            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// Empty hooks for derived classes, each called only after the handler above has accepted
        /// the frame.
        /// </summary>
        protected virtual void OnDiagnosticCommandReceive(EncsCommand command)
        {
        }

        protected virtual void OnLogCommandReceive(EncsCommand command)
        {
        }

        protected virtual void OnNatEntryCommandReceive(EncsCommand command)
        {
        }
        #endregion
    }
}
