using System;
using System.Linq;
using Connection.Protocols;
using Connection.Protocols.Encs;
using Connection.Protocols.IEC101;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    /// <summary>
    /// ENMU-D over the device service commands: identification, settings, serial number, MAC
    /// addresses, firmware, and the quartz frequency that production writes.
    /// </summary>
    public class EnmuController : EncsProtocolController
    {
        private readonly EnmuInformation _devInfo;

        public EnmuController(Protocol protocol) : base(protocol)
        {
            _devInfo = new EnmuInformation();
            deviceInformation = _devInfo;
        }

        /// <summary>
        /// The quartz frequency in Hz that WriteFrequencyQuartz sends.
        /// </summary>
        public uint frequencyQuartz { get; set; }

        /// <summary>
        /// The device reports its identification with the serial number.
        /// </summary>
        public void ReadFrequencyQuartz()
        {
            ReadSerialNumber();
        }

        public void WriteFrequencyQuartz()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)EncsStatic.EncsCommand.ReadSerialNumber);
            StackCommands.Add((byte)EncsStatic.EncsCommand.Password);
            StackCommands.Add((byte)EncsStatic.EncsCommand.WriteFrequencyQuartz);
            SendCurrentCommand();
        }

        /// <summary>
        /// The commands that carry data (password, settings records, serial number, MAC
        /// addresses, quartz frequency, firmware, activation) go with it; the rest go bare.
        /// </summary>
        protected override void SendSpecificCommand()
        {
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
                    SendCommand(StackCommands[0], BitConverter.GetBytes(frequencyQuartz).Take(4).ToArray());
                    break;
                case EncsStatic.EncsCommand.UpdateFirmware:
                    SendUpdateFirmwareCommand();
                    break;
                case EncsStatic.EncsCommand.Activate:
                    SendActivateCommand();
                    break;
                default:
                    base.SendSpecificCommand();
                    break;
            }
        }

        protected override void AnalyzeSpecificCommand(EncsCommand command)
        {
            var receivedCommand = (EncsStatic.EncsCommand)command.Command;
            if (StackCommands.Count > 0 && ((byte)command.Command & 0x7F) == StackCommands[0])
            {
                receivedCommand = (EncsStatic.EncsCommand)(ushort)(command.Command & 0x7F);
            }

            switch (receivedCommand)
            {
                case EncsStatic.EncsCommand.Identify:
                    AnalyzeIdentifyCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadSerialNumber:
                    AnalyzeReadSerialNumberCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteSerialNumber:
                    AnalyzeWriteSerialNumberCommand(command);
                    break;
                case EncsStatic.EncsCommand.Password:
                    AnalyzeSendPasswordCommand(command);
                    break;
                case EncsStatic.EncsCommand.CryptUnlockProgr:
                    AnalyzeCryptUnlockProgrCommand(command);
                    break;
                case EncsStatic.EncsCommand.ReadSettings:
                    AnalyzeReadSettingsCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteSettings:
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
                case EncsStatic.EncsCommand.WriteMacAddress2:
                    AnalyzeWriteMacAddressCommand(command);
                    break;
                case EncsStatic.EncsCommand.WriteFrequencyQuartz:
                    AnalyzeWriteFrequencyQuartzCommand(command);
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
                default:
                    ProtocolGetUserData();
                    break;
            }
        }

        /// <summary>
        /// An empty positive termination is success; a confirmation asks for the rest; anything
        /// else stops the sequence.
        /// </summary>
        protected virtual void AnalyzeWriteFrequencyQuartzCommand(EncsCommand command)
        {
            var empty = command.Data == null || command.Data.Length == 0;
            if (empty && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationTerminate && !command.COT.Negative)
            {
                Log(LogMessageStatus.BothLogAndStatus, LogMessageType.Notify, Localization.WriteQuartzFrequencySuccess);
                SendNextCommand();
            }
            else if (empty && command.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationConfirm && !command.COT.Negative)
            {
                ProtocolGetUserData();
            }
            else
            {
                StopProtocol(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.WriteQuartzFrequencyError);
            }
        }
    }
}
