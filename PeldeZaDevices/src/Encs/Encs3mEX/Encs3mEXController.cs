using System;
using Connection.Protocols;
using Connection.Protocols.Encs;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Service exchange with an ENCS-3m EX (identify, serial number, settings, MAC addresses,
    /// firmware, activation, user access) over the protocol the link classes hand in: IEC 101 on
    /// a serial port or USB, IEC 104 over TCP.
    /// </summary>
    public class Encs3mEXController : EncsProtocolController
    {
        private readonly Encs3mEXInformation _devInfo;

        public Encs3mEXController(Protocol protocol) : base(protocol)
        {
            _devInfo = new Encs3mEXInformation();
            deviceInformation = _devInfo;
        }

        /// <summary>
        /// Routes the reply to the pending command (the top bit marks a reply) to its handler.
        /// Replies without one go on reading.
        /// </summary>
        protected override void AnalyzeSpecificCommand(EncsCommand command)
        {
            var receivedCommand = (EncsStatic.EncsCommand)command.Command;
            if (((byte)command.Command & 0x7F) == StackCommands[0])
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
                case EncsStatic.EncsCommand.WriteDefaults:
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
                case EncsStatic.EncsCommand.UsersAccessReset:
                    AnalyzeUsersAccessResetCommand(command);
                    break;
                case EncsStatic.EncsCommand.UserAccess:
                    AnalyzeUserAccessCommand(command);
                    break;
                default:
                    ProtocolGetUserData();
                    break;
            }
        }

        /// <summary>
        /// The reply carries no device id; this controller only talks to the EX.
        /// </summary>
        public override void OnReadSerialNumber(EncsCommand command)
        {
            base.OnReadSerialNumber(command);
            _devInfo.deviceId = DevicesHelper.DeviceID_Encs3mEX;
        }
    }
}
