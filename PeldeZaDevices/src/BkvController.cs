/*
 * Runs service sessions with a unit over an IEC 101 link by keeping a queue of commands in
 * StackCommands and sending them one at a time. Each public operation clears the queue and fills
 * it with a fixed sequence, usually a serial read and a password step ahead of the real command.
 * SendCurrentCommand then turns the head into an ASDU with its payload. Replies enter through
 * Received, which hands command replies to AnalyzeCommand. There CheckCommand drops anything that
 * does not match the head, and each handler pops the head through SendNextCommand, resends it for
 * multi-part transfers, or ends the session through StopProtocol. Settings travel as hex record
 * strings in SettingsHex: a read appends one per reply, a write removes one per exchange, and
 * OnProgressBarRefresh reports the address reached. The serial-read reply is a branch point, since
 * OnReadSerialNumber may insert CMD_IDENTIFY, pass write flows straight to Continue, or stop when
 * the firmware cannot run the queued command.
 */
using System;
using System.IO;
using System.Windows;
using System.Linq;
using System.Timers;
using System.Collections.Generic;

using Connection.Protocols;
using Connection.Protocols.IEC101;
using Connection.Protocols.Encs;
using Connection.Protocols.ProtocolEventArgs;

using PeldeZa.Extensions;
using PeldeZa.HexFormat;
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Bkv.ViewModel;
using PeldeZa.Devices.Bkv.Diagnostic;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    /// <summary>
    /// The unit's service commands under the names this controller uses, with the codes of 001's
    /// EncsStatic.BkvCommand.
    /// </summary>
    public enum BkvCommand : ushort
    {
        /// <summary>
        /// Each member takes its value from the library enum, so casting between the two enums
        /// keeps the same code in both directions.
        /// </summary>
        READ_SETTINGS = EncsStatic.BkvCommand.ReadSettings,
        WRITE_SETTINGS = EncsStatic.BkvCommand.WriteSettings,
        CLEAR_FLASH = EncsStatic.BkvCommand.FlushMemory,
        CHECK_SETTINGS = EncsStatic.BkvCommand.CheckSettings,
        READ_SERIAL_NUMBER = EncsStatic.BkvCommand.ReadSerialNumber,
        WRITE_SERIAL_NUMBER = EncsStatic.BkvCommand.WriteSerialNumber,
        WRITE_IED_MAC_ADDRESS = EncsStatic.BkvCommand.WriteMacAddress,
        READ_IED_MAC_ADDRESS = EncsStatic.BkvCommand.ReadMacAddress,
        WRITE_IED_MAC_ADDRESS_2 = EncsStatic.BkvCommand.WriteMacAddress2,
        READ_IED_MAC_ADDRESS_2 = EncsStatic.BkvCommand.ReadMacAddress2,
        WRITE_IEC101_TYPE = EncsStatic.BkvCommand.WriteProductionSettings,
        PASSWORD = EncsStatic.BkvCommand.SendPassword,
        ACTIVATE = EncsStatic.BkvCommand.Activate,
        GPS_RESET = EncsStatic.BkvCommand.ResetGps,
        SET_COORDINATES = EncsStatic.BkvCommand.SetCoordinates,
        LOG_COMMAND = EncsStatic.BkvCommand.Log,
        CMD_IDENTIFY = EncsStatic.BkvCommand.Identify
    }

    /// <summary>
    /// Lets log lines name a queued command through the library's own description of the same code.
    /// </summary>
    public static class BkvCommandExtensions
    {
        /// <summary>
        /// The description of the same code in 001's command table.
        /// </summary>
        public static string GetDescription(this BkvCommand command)
        {
            // The cast works because every member of this enum was given the library enum's value.
            return ((EncsStatic.BkvCommand)command).GetDescription();
        }
    }

    /// <summary>
    /// Drives a unit through a queue of commands sent one at a time over IEC 101. StackCommands[0]
    /// is always the command in flight. A reply is accepted only when it matches that head, and
    /// each success pops the head and sends the next one. An empty queue ends the protocol.
    /// </summary>
    public class BkvController : DeviceConnection
    {
        /// <summary>
        /// Refers to the same object as deviceInformation after construction, typed as
        /// BkvInformation so the serial number, versions and hardware block can be set directly.
        /// </summary>
        BkvInformation _devInfo;

        /// <summary>
        /// Every public operation clears this before refilling it, so starting a new operation
        /// discards whatever was still pending from the last one.
        /// </summary>
        protected List<BkvCommand> StackCommands = new List<BkvCommand>();

        /// <summary>
        /// Holds the upper part of the current hex address, taken from extended linear address
        /// records, and is added to each data record's address when reporting progress.
        /// </summary>
        protected int startAddressHex;

        /// <summary>
        /// Serves only as the target that Continue parses the view model's bytes into before the
        /// lines are turned into SettingsHex.
        /// </summary>
        protected HexFile hexFile = new HexFile();
        /// <summary>
        /// Holds hex record strings. ReadSettings clears it and READ_SETTINGS replies append to it,
        /// while a write fills it in Continue and WRITE_SETTINGS removes records from the front.
        /// </summary>
        protected List<string> SettingsHex = new List<string>();

        /// <summary>
        /// Starts with an empty handler, so it is not null unless reassigned. It is raised with the
        /// ASDU of a successful time-sync reply.
        /// </summary>
        public EventHandler<ObjectEventArgs> SynchTimeReceived = new EventHandler<ObjectEventArgs>((s, e) => { });

        /// <summary>
        /// When false, the PASSWORD step in any queue is passed over without an exchange; GPS_RESET
        /// still sends Password as its payload either way.
        /// </summary>
        protected bool withPassword = true;
        /// <summary>
        /// Casts _viewModel on every read, so reading it throws when the current view model is not
        /// a BkvViewModel.
        /// </summary>
        new BkvViewModel _vm { get { return (BkvViewModel)_viewModel; } }
        public LogData LogClass { get; set; }
        /// <summary>
        /// Holds the payload that SendActivateCommand sends under the ACTIVATE code.
        /// </summary>
        protected List<byte> activationBytes = new List<byte>();
        /// <summary>
        /// Holds the payload of the next LOG_COMMAND request. It is refreshed from LogClass before
        /// the first send and again after each parsed chunk.
        /// </summary>
        protected List<byte> logCommandBytes = new List<byte>();
        /// <summary>
        /// Goes into every ASDU this class builds, both service commands and the time-sync message.
        /// </summary>
        public virtual Connection.Protocols.IEC101.AsduSettings asduSettings { get; set; }
        /// <summary>
        /// Read at each PASSWORD and GPS_RESET send, not when the operation is started.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Stamped onto every log event this controller raises, including events passed in from
        /// elsewhere.
        /// </summary>
        public string deviceName { get; set; }
        /// <summary>
        /// Set by a successful READ_IED_MAC_ADDRESS reply and read by the WRITE_IED_MAC_ADDRESS
        /// send, which expects six dash-separated hex pairs.
        /// </summary>
        public string MacAddress1 { get; set; }
        /// <summary>
        /// Has the same role and the same format rules as MacAddress1, for the second address
        /// commands.
        /// </summary>
        public string MacAddress2 { get; set; }

        /***********
        * INITIALIZE
        ***********/
        public BkvController(Protocol protocol) : base(protocol)
        {
            _devInfo = new BkvInformation();
            // The hardware block is created up front because the serial-read parse and the
            // WRITE_IEC101_TYPE send both call into it without a null check.
            _devInfo.hardware = new BkvHardware();
            // The base member points at the same object, so anything reading deviceInformation
            // sees the values parsed into _devInfo.
            deviceInformation = _devInfo;
            // A single LogData instance is kept for the controller's lifetime and reused by each
            // journal read.
            LogClass = new LogData();
        }

        /*********************
        * DEVICE OPERATIONS
        *********************/
        public override void Identify()
        {
            // Sends CMD_IDENTIFY alone, with no serial read or password first. Its reply goes to
            // OnIdentify, which does not pop the head.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.CMD_IDENTIFY);
            SendCurrentCommand();
        }
        public override void ReadSerialNumber()
        {
            // A lone serial read. OnReadSerialNumber parses the reply and may insert CMD_IDENTIFY
            // right behind it.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            SendCurrentCommand();
        }

        /// <summary>
        /// Copies the unit's firmware version and device id into the view model before Continue
        /// asks the view model for the settings bytes.
        /// </summary>
        protected virtual void SetActualDeviceInformation()
        {
            _viewModel.deviceInfo.version = deviceInformation.firmwareVersion;
            _viewModel.deviceInfo.DeviceID = deviceInformation.deviceId;
            _viewModel.SetActualDeviceInformation(deviceInformation);
        }

        /// <summary>
        /// Resumes a queue that is paused at the serial read or at an inserted CMD_IDENTIFY. For a
        /// settings write, the image is built the first time, while READ_SERIAL_NUMBER is still
        /// queued. A later call after CMD_IDENTIFY finds the serial read already popped and only
        /// advances the queue.
        /// </summary>
        public override void Continue()
        {
            // Only a settings write that began with a serial read takes this branch. The settings
            // image is built here, after the unit's serial number is known, so the user can be
            // warned about a mismatch before anything is sent.
            if (StackCommands.IndexOf(BkvCommand.READ_SERIAL_NUMBER) >= 0 && StackCommands.IndexOf(BkvCommand.WRITE_SETTINGS) >= 0 && _viewModel != null)
            {
                // если считался настроечный файл от другого блока, то предупредить об этом
                if (_viewModel.deviceInformation.serialNumber != _devInfo.serialNumber)
                {
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(string.Format(Localization.WriteSettingsWithDifferentSerialNumberAttention, _viewModel.deviceInformation.serialNumber, _devInfo.serialNumber), Localization.Notification, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    // Answering No returns without sending, so the queue stays where it is and the
                    // protocol is not stopped.
                    if (result == System.Windows.Forms.DialogResult.No) return;
                }

                SetActualDeviceInformation();

                // SettingsHex becomes the list of hex records that WRITE_SETTINGS sends and
                // consumes one record per exchange.
                HexParser.Parse(ref hexFile.hexLines, _viewModel.GetBytes(), true);
                SettingsHex = hexFile.hexLines.Select(x => x.ToString()).ToList();

                // hex for analyze
                try
                {
                    // Written to the working directory, unlike OnReadSettings, which writes under
                    // the application base directory. A failed write is only logged and the write
                    // flow goes on.
                    File.WriteAllLines("input.hex", SettingsHex); // hex for analyze
                }
                catch (Exception ex)
                {
                    AppServices.Log.Write(ex);
                }
            }

            // Pops the head, which is the serial read or an inserted CMD_IDENTIFY, and sends the
            // next step.
            SendNextCommand();
        }
        public override void ReSend()
        {
            // Sends the head again without popping it. For WRITE_SETTINGS this sends the following
            // record, because each record is removed right after it is sent.
            SendCurrentCommand();
        }
        public void WriteSerialNumber()
        {
            // The serial read runs only as a gate here. The value sent is whatever
            // _devInfo.serialNumber holds when WRITE_SERIAL_NUMBER reaches the head.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.WRITE_SERIAL_NUMBER);
            SendCurrentCommand();
        }
        public override void ReadSettings()
        {
            // Cleared first because READ_SETTINGS replies append to this list and OnReadSettings
            // saves and checks the whole list.
            SettingsHex.Clear();
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.READ_SETTINGS);
            SendCurrentCommand();
        }
        public override void WriteSettings(DeviceViewModel viewModel)
        {
            // The argument is stored before the null check, so a null argument also replaces the
            // view model in use.
            _viewModel = viewModel;

            if (_viewModel == null)
            {
                System.Windows.Forms.MessageBox.Show(Localization.CreatingConfigurationError);
                return;
            }

            // Flash is cleared before the records are written, and CHECK_SETTINGS runs last.
            // SettingsHex itself is filled later, in Continue, once the serial read has answered.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.CLEAR_FLASH);
            StackCommands.Add(BkvCommand.WRITE_SETTINGS);
            StackCommands.Add(BkvCommand.CHECK_SETTINGS);
            SendCurrentCommand();
        }
        public void ReadMacAddress()
        {
            // The reply, when it is exactly 6 bytes, sets MacAddress1 and raises a change notice
            // for it.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.READ_IED_MAC_ADDRESS);
            SendCurrentCommand();
        }
        public void WriteMacAddress()
        {
            // MacAddress1 is checked only when its step reaches the head, so a malformed value
            // ends the session after the password has already been accepted.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.WRITE_IED_MAC_ADDRESS);
            SendCurrentCommand();
        }
        public void ReadMacAddress2()
        {
            // The reply sets MacAddress2 in the same way the first read sets MacAddress1.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.READ_IED_MAC_ADDRESS_2);
            SendCurrentCommand();
        }
        public void WriteMacAddress2()
        {
            // Sends MacAddress2 with the same parsing and format checks as the first address.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.WRITE_IED_MAC_ADDRESS_2);
            SendCurrentCommand();
        }
        public void ReadProductionSettings()
        {
            // Production data comes back as the hardware block at byte 16 onward of the
            // serial-read reply, so a serial read is all that is needed.
            ReadSerialNumber();
        }
        public void WriteProductionSettings()
        {
            // Sends _devInfo.hardware as it stands. For this flow OnReadSerialNumber skips its
            // parse, so the serial read does not overwrite those values.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.WRITE_IEC101_TYPE);
            SendCurrentCommand();
        }
        public override void Activate(byte[] bytes)
        {
            // An empty activation payload sends nothing and leaves the queue as it was.
            if (bytes.Length == 0)
                return;

            // The payload is stored because it is sent only after the serial read and password
            // replies arrive, and ReSend may send it again.
            activationBytes.Clear();
            activationBytes.AddRange(bytes);

            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.ACTIVATE);
            SendCurrentCommand();
        }
        public void ResetGps()
        {
            // With the password step enabled, the password goes out twice in this flow: in the
            // PASSWORD step and again as the GPS_RESET payload.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.GPS_RESET);
            SendCurrentCommand();
        }
        public void SetCoordinates()
        {
            // Nothing is passed in here; SendCurrentCommand builds the payload for SET_COORDINATES
            // itself.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.SET_COORDINATES);
            SendCurrentCommand();
        }
        public virtual void LogCommand()
        {
            // Relies on logCommandBytes already holding the first request. LogDataCommand prepares
            // it before calling this method.
            StackCommands.Clear();
            StackCommands.Add(BkvCommand.READ_SERIAL_NUMBER);
            StackCommands.Add(BkvCommand.PASSWORD);
            StackCommands.Add(BkvCommand.LOG_COMMAND);
            SendCurrentCommand();
        }

        public void LogDataCommand(BkvViewModel viewModel)
        {
            // The view model is handed over before the first request is taken, so that request is
            // built with the view model in place.
            LogClass.SetViewModel(viewModel);
            // The first journal request payload has to be ready before LogCommand queues and sends
            // it.
            logCommandBytes = LogClass.GetNextRequestData();
            LogCommand();
        }
        public void SynchTime()
        {
            DateTime now = DateTime.Now;

            // Seven bytes are packed: two for milliseconds, then one each for minute, hour, day
            // with weekday, month and year.
            List<byte> list = new List<byte>();
            // miliseconds from minute beginning
            list.AddRange(BitConverter.GetBytes((ushort)((now.Millisecond + now.Second * 1000) & 0xffff)));
            // minutes
            list.Add((byte)((now.Minute) & 0x3f));
            // hours
            list.Add((byte)((now.Hour) & 0x1f));
            // day number in week + day number in month
            list.Add((byte)(((now.Day) & 0x1f) + (((byte)now.DayOfWeek) << 5)));
            // month
            list.Add((byte)((now.Month) & 0x0f));
            // year
            list.Add((byte)((now.Year % 100) & 0x3f));

            // Sent directly, without touching StackCommands. The TimeSynchSuccess case in Received
            // handles the reply and ends the session.
            Asdu asdu = new Asdu(asduSettings, Asdu.TypeIdentification.M_SYN_TA_1, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ACTIVATED), list.ToArray());
            _protocol.SendAsdu(asdu);
        }
        public void Log(LogMessageStatus status, LogMessageType type, string message)
        {
            // Builds the event with this controller's deviceName and passes it to the overload
            // below.
            Log(new Connection.Protocols.ProtocolEventArgs.LogEventArgs(deviceName, status, type, message));
        }
        public void Log(LogEventArgs eventArgs)
        {
            // Rebuilds the event so that deviceName replaces whatever source the incoming
            // arguments carried; subscribers get a null sender.
            eventArgs = new Connection.Protocols.ProtocolEventArgs.LogEventArgs(deviceName, eventArgs.Status, eventArgs.Type, eventArgs.Message);
            LogEvent?.Invoke(null, eventArgs);
        }

        /***********
        * DEVICE COMMAND
        ***********/
        private void SendNextCommand()
        {
            // Pops first and then logs the new head's description, which gives one progress line
            // per step. When the queue is empty, SendCurrentCommand ends the session.
            RemoveCommand();

            if (StackCommands.Count > 0)
            {
                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, String.Format("{0}", StackCommands[0].GetDescription()));
            }

            SendCurrentCommand();
        }
        protected virtual void SendActivateCommand()
        {
            // Overridable. The base version sends the stored activation bytes under the head's
            // code.
            SendCommand(StackCommands[0], activationBytes.ToArray());
        }
        protected virtual void SendLogCommand()
        {
            // Overridable. The base version sends the current journal request bytes under the
            // head's code.
            SendCommand(StackCommands[0], logCommandBytes.ToArray()); ;
        }
        protected void SendCurrentCommand()
        {
            // An empty queue here is the normal end of every successful sequence, reached when
            // SendNextCommand pops the last step.
            if (StackCommands.Count == 0)
            {
                StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol);
                return;
            }

            // Each case builds the payload for its command. Commands with no case, such as the
            // reads, CLEAR_FLASH, CHECK_SETTINGS and CMD_IDENTIFY, go out with no data.
            switch (StackCommands[0])
            {
                case BkvCommand.PASSWORD:
                    {
                        // When no password is needed, the step is skipped, so the queue moves on
                        // with no exchange for it.
                        if (!withPassword)
                        {
                            // This call pops PASSWORD and sends the following step within the same
                            // call, so no reply is awaited for it.
                            SendNextCommand();
                            break;
                        }
                        // The password is sent as a length byte followed by its ASCII bytes.
                        // Password must not be null, and its length must fit in one byte.
                        var data = new byte[Password.Length + 1];
                        // For example, a six-character password gives 7 bytes: 0x06 followed by
                        // the six ASCII codes.
                        data[0] = (byte)Password.Length;
                        System.Text.Encoding.ASCII.GetBytes(Password).CopyTo(data, 1);
                        SendCommand(StackCommands[0], data);
                        break;
                    }
                case BkvCommand.GPS_RESET:
                    {
                        // GPS reset sends the password in the same format as the PASSWORD step.
                        var data = new byte[Password.Length + 1];
                        data[0] = (byte)Password.Length;
                        System.Text.Encoding.ASCII.GetBytes(Password).CopyTo(data, 1);
                        SendCommand(StackCommands[0], data);
                        break;
                    }
                case BkvCommand.SET_COORDINATES:
                    {
                        // Ten zero bytes are sent. A successful reply to this command is expected
                        // to carry exactly 10 bytes of data.
                        var data = new byte[10];
                        SendCommand(StackCommands[0], data);
                        break;
                    }
                case BkvCommand.WRITE_SETTINGS:
                    {
                        var data = new List<byte>();
                        // The record is sent as one length byte followed by its ASCII text, so a
                        // record must be at most 255 characters or the length byte wraps.
                        // SettingsHex must not be empty when this runs.
                        data.Add((byte)SettingsHex[0].Length);
                        data.AddRange(System.Text.Encoding.ASCII.GetBytes(SettingsHex[0]));                        
                        // Progress is reported from the record about to be sent, so the bar
                        // reaches a record's end address before that record is acknowledged.
                        OnProgressBarRefresh(SettingsHex[0]);
                        SendCommand(StackCommands[0], data.ToArray());
                        // The record is removed right after sending. The ACTIVATION_TERMINATION
                        // handler sends the next one while records remain and pops the command
                        // once none are left.
                        SettingsHex.RemoveAt(0);
                        break;
                    }
                case BkvCommand.WRITE_SERIAL_NUMBER:
                    {
                        List<byte> list = new List<byte>();
                        // The uint gives 4 bytes in machine order. The padding and Take(4) keep
                        // the payload at exactly 4 bytes.
                        list.AddRange(BitConverter.GetBytes(_devInfo.serialNumber));
                        if (list.Count < 4)
                        {
                            list.AddRange(new byte[4 - list.Count]);
                        }

                        SendCommand(StackCommands[0], list.Take(4).ToArray());
                        break;
                    }
                case BkvCommand.WRITE_IED_MAC_ADDRESS:
                    {
                        List<byte> list = new List<byte>();
                        try
                        {
                            // The address is parsed as a 64-bit number with its dashes removed. On
                            // a little-endian machine the low 6 bytes, reversed, give the octets
                            // in written order. For example, 00-11-22-33-44-55 is sent as 00 11 22
                            // 33 44 55.
                            list.AddRange(BitConverter.GetBytes(Convert.ToUInt64(MacAddress1.Replace("-", ""), 16)));
                        }
                        catch (Exception ex)
                        {
                            AppServices.Log.Write(ex);
                            Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, String.Format("{0} ({1}), {2} XX-XX-XX-XX-XX-XX", Localization.InvalidFirstMacAddress, MacAddress1, Localization.ValueShouldBeEnteredInTheFormat));
                            StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol); 
                            break;
                        }

                        // ошибка, если не удалось перевести mac-адрес из строки в число
                        if (MacAddress1.Length != 17 || MacAddress1.Replace("-","").Length != 12)
                        {
                            Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, String.Format("{0} ({1}), {2} XX-XX-XX-XX-XX-XX", Localization.InvalidFirstMacAddress, MacAddress1, Localization.ValueShouldBeEnteredInTheFormat));
                            // The session ends here without clearing the queue, so the failed step
                            // is still the head.
                            StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol); 
                            break;
                        }

                        // For example, 00-11-22-33-44-55 parses to 0x001122334455. On a
                        // little-endian machine its first six bytes are 55 44 33 22 11 00, and
                        // reversing them gives 00 11 22 33 44 55.
                        SendCommand(StackCommands[0], list.Take(6).Reverse().ToArray());                        
                        break;
                    }
                case BkvCommand.WRITE_IED_MAC_ADDRESS_2:
                    {
                        // The second address goes through the same parse, checks and byte order as
                        // the first, with the second address's error texts.
                        List<byte> list = new List<byte>();
                        try
                        {
                            list.AddRange(BitConverter.GetBytes(Convert.ToUInt64(MacAddress2.Replace("-", ""), 16)));
                        }
                        catch (Exception ex)
                        {
                            AppServices.Log.Write(ex);
                            Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, String.Format("{0} ({1}), {2} XX-XX-XX-XX-XX-XX", Localization.InvalidSecondMacAddress, MacAddress2, Localization.ValueShouldBeEnteredInTheFormat));
                            StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol); 
                            break;
                        }

                        // ошибка, если не удалось перевести mac-адрес из строки в число
                        if (MacAddress2.Length != 17 || MacAddress2.Replace("-", "").Length != 12)
                        {
                            Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, String.Format("{0} ({1}), {2} XX-XX-XX-XX-XX-XX", Localization.InvalidSecondMacAddress, MacAddress2, Localization.ValueShouldBeEnteredInTheFormat));
                            StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol); 
                            break;
                        }

                        SendCommand(StackCommands[0], list.Take(6).Reverse().ToArray());
                        break;
                    }
                case BkvCommand.WRITE_IEC101_TYPE:
                    {
                        List<byte> list = new List<byte>();
                        // The hardware value is padded with zeros or cut so that exactly 4 bytes
                        // are sent.
                        list.AddRange(_devInfo.hardware.GetValue());
                        if (list.Count < 4)
                        {
                            list.AddRange(new byte[4 - list.Count]);
                        }

                        SendCommand(StackCommands[0], list.Take(4).ToArray());
                        break;
                    }
                case BkvCommand.ACTIVATE:
                    {
                        // Delegates to a virtual method so the activation payload can be supplied
                        // by an override.
                        SendActivateCommand();
                        break;
                    }
                case BkvCommand.LOG_COMMAND:
                    {
                        // Delegates to a virtual method, which by default sends logCommandBytes as
                        // set before the first send or after the last chunk.
                        SendLogCommand();
                        break;
                    }
                default:
                    {
                        // Read-style commands carry no payload; SendCommand passes null data to
                        // the ASDU.
                        SendCommand(StackCommands[0]);
                        break;
                    }
            }
        }
        private void RemoveCommand()
        {
            // Popping an empty queue does nothing, so SendNextCommand can run safely after the
            // last step.
            if (StackCommands.Count == 0)
                return;

            StackCommands.RemoveAt(0);
        }

        private void SendCommand(BkvCommand command)
        {
            // A command with no data goes out with a null payload, not an empty array.
            SendCommand(command, null);
        }

        private void SendCommand(BkvCommand command, byte[] data)
        {
            // Every service command uses type C_WS_NA_2 with cause ACTIVATED, with the command
            // code as the object address. Replies bring the code back there, and Received keeps
            // its low byte.
            Asdu asdu = new Asdu(asduSettings, Asdu.TypeIdentification.C_WS_NA_2, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ACTIVATED), (uint)command, data);
            _protocol.SendAsdu(asdu);
        }

        /***********
        * PROTOCOL
        ***********/
        protected void Received(IEC101PacketEventArgs e)
        {
            // Only DTC7 packets carry command replies. Time-sync results end the session directly,
            // and every other packet type goes to the ProtocolGetUserData hook.
            switch (e.Type)
            {
                // синхронизация времени
                case IEC101ReceivedType.TimeSynchSuccess:
                    {
                        // A time-sync reply ends the session whatever is still queued.
                        var asdu = (Asdu)e.Object;
                        SynchTimeReceived?.Invoke(null, new ObjectEventArgs(asdu));
                        StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol);
                        break;
                    }
                // ошибка
                case IEC101ReceivedType.TimeSynchError:
                    {
                        // A failed time sync ends the session as an error, whatever is still
                        // queued.
                        StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.ErrorProtocol);
                        break;
                    }
                // результат работы команды
                case IEC101ReceivedType.DTC7:
                    {
                        var asdu = (Asdu)e.Object;
                        // Only the low byte of the object address carries the command code that
                        // AnalyzeCommand matches against the queue head.
                        var command = new EncsCommand((byte)(asdu.ObjectAddress & 0xff), asdu.COT, asdu.Data);
                        AnalyzeCommand(command);
                        break;
                    }
                default:
                    {
                        // Packet types with no case here go to the same hook used for multi-part
                        // transfers.
                        ProtocolGetUserData();
                        break;
                    }
            }       
        }
        protected void DisConnected(MessageEventArgs e)
        {
            // A dropped link ends the session with the normal finish message, not an error line,
            // and the queue keeps its contents.
            StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol);
        }
        /// <summary>
        /// Every end path goes through here. It logs, stops the protocol, closes the link unless it
        /// is meant to stay open, and resets the progress bar.
        /// </summary>
        private void StopProtocol(LogMessageStatus status, LogMessageType type, string message)
        {
            Log(status, type, message);
            _protocol.Stop();
            if (!_keepConnection)
            {
                _protocol.connectionService.Close();
            }
            // The bar is reset on every exit path, so a failed transfer does not leave partial
            // progress showing.
            OnProgressBarClear();
        }
        /// <summary>
        /// Empty here. The READ_SETTINGS and LOG_COMMAND REQUEST replies, each received settings
        /// record and unmatched reply types all call it, so in this class those paths send nothing
        /// further and wait.
        /// </summary>
        protected virtual void ProtocolGetUserData()
        {

        }
        /// <summary>
        /// Success needs an empty payload together with an ACTIVATION_TERMINATION that is not
        /// negative. Any other cause, or the negative flag, ends the session as an error.
        /// </summary>
        protected virtual void AnalyzeActivateCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION && command.COT.Negative == false)
                {
                    Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.Activation + " - " + Localization.Success);

                    SendNextCommand();
                }
                else
                {
                    StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.Activation + " - " + Localization.Error);
                }
            }
            else
            {
                // A 4-byte payload is an error code shown in hex. For example, 0x1F shows as
                // "0x1f". Any other length is reported as unknown.
                string err = command.Data.Length == 4 ? String.Format("0x{0}", ParseError(BitConverter.ToUInt32(command.Data, 0))) : Localization.UnknownError;
                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.Activation + " - " + Localization.Error + " - " + err);
            }
        }
        /// <summary>
        /// Uses the same success and error rules as activation and reports them under the GPS reset
        /// text.
        /// </summary>
        protected virtual void AnalyzeResetGpsCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION && command.COT.Negative == false)
                {
                    Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.ResetGps + " - " + Localization.Success);

                    SendNextCommand();
                }
                else
                {
                    StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.ResetGps + " - " + Localization.Error);
                }
            }
            else
            {
                // A null Data never reaches this branch, because the first test sends it to the
                // empty-payload branch.
                string err = command.Data.Length == 4 ? String.Format("0x{0}", ParseError(BitConverter.ToUInt32(command.Data, 0))) : Localization.UnknownError;
                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.ResetGps + " - " + Localization.Error + " - " + err);
            }
        }
        /// <summary>
        /// The success and error checks are overridable; the base version applies the 10-byte rule
        /// below.
        /// </summary>
        protected virtual void AnalyzeSetCoordinatesCommand(EncsCommand command)
        {
            // Success here requires 10 bytes of data, unlike the other commands, where an empty
            // reply means success.
            if (command.Data != null && command.Data.Length == 10)
            {
                if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION && command.COT.Negative == false)
                {
                    Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.SetCoordinates + " - " + Localization.Success);

                    SendNextCommand();
                }
                else
                {
                    StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.SetCoordinates + " - " + Localization.Error);
                }
            }
            else
            {
                // The null test matters here because a null Data falls into this branch, unlike in
                // the activation and GPS reset handlers.
                string err = command.Data != null && command.Data.Length == 4 ? String.Format("0x{0}", ParseError(BitConverter.ToUInt32(command.Data, 0))) : Localization.UnknownError;
                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.SetCoordinates + " - " + Localization.Error + " - " + err);
            }
        }
        /// <summary>
        /// Each case checks the payload size and the cause of transmission for its command. It then
        /// pops on success, resends or waits on the same command for multi-part transfers, or stops
        /// on failure.
        /// </summary>
        private void AnalyzeCommand(EncsCommand command)
        {
            if (!CheckCommand(command))
                return;

            switch ((BkvCommand)command.Command)
            {
                case BkvCommand.CMD_IDENTIFY:
                    {
                        if (command.Data == null || command.Data.Length < 16)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadIedConfigurationVersionErrorUncorrectAnswer));
                                break;
                        }

                        OnIdentify(command);

                        break;
                    }
                case BkvCommand.READ_SERIAL_NUMBER:
                    {
                        // The four uints parsed at offsets 0, 4, 8 and 12 need exactly these 16
                        // bytes.
                        if (command.Data == null || command.Data.Length < 16)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadIedConfigurationVersionErrorUncorrectAnswer));
                            break;
                        }

                        OnReadSerialNumber(command);
                        break;
                    }
                case BkvCommand.WRITE_SERIAL_NUMBER:
                    {
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            // Unlike the PASSWORD case, the Negative flag is not tested here, so
                            // any empty ACTIVATION_TERMINATION counts as success.
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.WriteSerialNumberSuccess));

                                SendNextCommand();
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WriteSerialNumberError));
                            }
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WriteSerialNumberError));
                        }

                        break;
                    }
                case BkvCommand.PASSWORD:
                    {
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                // A password rejection arrives as an empty ACTIVATION_TERMINATION
                                // with the negative flag set, so the flag decides between stopping
                                // and moving on.
                                if (command.COT.Negative == true)
                                {
                                    StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.CheckPasswordError));
                                }
                                else
                                {
                                    Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.PasswordAccepted));

                                    SendNextCommand();
                                }
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.CheckPasswordError));
                            }
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.CheckPasswordError));
                        }

                        break;
                    }
                case BkvCommand.READ_SETTINGS:
                    {
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            // A read runs as a REQUEST with no data, then one
                            // REQUESTED_BY_GENERAL_COUNTER_REQUEST reply per record, then an empty
                            // ACTIVATION_TERMINATION that closes it.
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.REQUEST)
                            {
                                // A REQUEST reply starts a read, so the address base for the
                                // progress bar is reset to 0 before records arrive.
                                startAddressHex = 0;
                                ProtocolGetUserData();
                            }
                            else if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.ReadSettingsSuccess));
                                // Runs before the pop, so the settings are saved and raised before
                                // the queue moves on or the session finishes.
                                OnReadSettings();
                                SendNextCommand();
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadSettingsError));
                            }
                        }
                        else if (command.COT.COT == Asdu.CaseOfTransmitionEnum.REQUESTED_BY_GENERAL_COUNTER_REQUEST)
                        {
                            // The first data byte is the record length and the ASCII text follows
                            // it. ProtocolGetUserData then asks for the next record.
                            SettingsHex.Add(System.Text.Encoding.ASCII.GetString(command.Data, 1, command.Data[0]));
                            // Progress uses the record just added. An extended linear address
                            // record updates the base address instead of reporting a position.
                            OnProgressBarRefresh(SettingsHex[SettingsHex.Count - 1]);
                            ProtocolGetUserData();
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadSettingsError));
                        }

                        break;
                    }
                case BkvCommand.WRITE_SETTINGS:
                    {
                        // For example, with three records, the first is sent when WRITE_SETTINGS
                        // reaches the head. Two acknowledgements then resend for the second and
                        // third records, and the third acknowledgement finds the list empty and
                        // pops the command.
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                // More records left means the same command is resent with the next
                                // record, and the queue head stays in place.
                                if (SettingsHex.Count > 0)
                                {
                                    OnProgressBarRefresh(SettingsHex[0]);
                                    SendCurrentCommand();
                                }
                                else
                                {                                    
                                    Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.WriteSettingsSuccess));

                                    SendNextCommand();
                                }
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WriteConfigurationError));
                            }
                        }
                        else
                        {
                            try
                            {
                                // BitConverter.ToUInt32 throws when Data is shorter than 4 bytes.
                                // In that case the catch only logs, and the protocol is not
                                // stopped.
                                uint error = BitConverter.ToUInt32(command.Data, 0);
                                // For example, a 4-byte payload holding 2 gives "0x2 - " followed
                                // by the CRC error text. Longer payloads are reported as unknown.
                                string err = command.Data.Length == 4 ? String.Format("0x{0}", ParseError(error) + " - " + AnalyzeError(error)) : Localization.UnknownError;
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format("{0} - {1}", Localization.WriteConfigurationError, err));
                            }
                            catch(Exception ex)
                            {
                                AppServices.Log.Write(ex);
                            }
                        }

                        break;
                    }
                case BkvCommand.CLEAR_FLASH:
                    {
                        // Any data returned after a flash clear counts as failure, and an empty
                        // reply counts as success.
                        if (command.Data != null && command.Data.Length > 0)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.CleaningFlashMemoryError));
                        }
                        else
                        {
                            Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.CleaningFlashMemorySuccess));

                            SendNextCommand();
                        }
                        break;
                    }
                case BkvCommand.READ_IED_MAC_ADDRESS:
                    {
                        if (command.Data == null || command.Data.Length != 6)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadIedMacAddressErrorUncorrectAnswer));
                            break;
                        }
                        
                        // The text is stored dash-separated, in the same form the write path
                        // accepts.
                        MacAddress1 = BitConverter.ToString(command.Data, 0);
                        // Raised on the controller so bindings to MacAddress1 pick up the value
                        // just read.
                        OnPropertyChanged("MacAddress1");

                        Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format("{0} ({1})", Localization.ReadFirstMacAddressSuccess, MacAddress1.PadLeft(12, '0')));

                        SendNextCommand();

                        break;
                    }
                case BkvCommand.READ_IED_MAC_ADDRESS_2:
                    {
                        if (command.Data == null || command.Data.Length != 6)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.ReadIedMacAddressErrorUncorrectAnswer));
                            break;
                        }

                        MacAddress2 = BitConverter.ToString(command.Data, 0);
                        OnPropertyChanged("MacAddress2");

                        Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format("{0} ({1})", Localization.ReadSecondMacAddressSuccess, MacAddress2.PadLeft(12, '0')));

                        SendNextCommand();

                        break;
                    }
                case BkvCommand.WRITE_IED_MAC_ADDRESS:
                case BkvCommand.WRITE_IED_MAC_ADDRESS_2:
                    {
                        // Both address writes share this case, and the flag only picks which
                        // success or error text is logged.
                        bool second = (BkvCommand)command.Command == BkvCommand.WRITE_IED_MAC_ADDRESS_2;
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(second ? Localization.WriteSecondMacAddressSuccess : Localization.WriteFirstMacAddressSuccess));

                                SendNextCommand();
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(second ? Localization.WriteSecondMacAddressError : Localization.WriteFirstMacAddressError));
                            }
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(second ? Localization.WriteSecondMacAddressError : Localization.WriteFirstMacAddressError));
                        }

                        break;
                    }
                case BkvCommand.CHECK_SETTINGS:
                    {
                        // Any reply length other than 4, including an empty reply, counts as a
                        // failed check.
                        if (command.Data == null || command.Data.Length != 4)
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.CheckSettingsError));
                            break;
                        }
                        // A successful check returns 4 bytes, which are logged as a decimal
                        // number.
                        uint crc = BitConverter.ToUInt32(command.Data, 0);
                        Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format("{0} ({1})", Localization.CheckSettingsSuccess, crc));

                        SendNextCommand();

                        break;
                    }
                case BkvCommand.WRITE_IEC101_TYPE:
                    {
                        // Follows the same rules as the serial number write: an empty
                        // ACTIVATION_TERMINATION succeeds and the Negative flag is not tested.
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, string.Format(Localization.WriteProductionSettingsSuccess));

                                SendNextCommand();
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WriteProductionSettingsError));
                            }
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WriteProductionSettingsError));
                        }

                        break;
                    }
                case BkvCommand.ACTIVATE:
                    {
                        AnalyzeActivateCommand(command);
                        break;
                    }
                case BkvCommand.GPS_RESET:
                    {
                        AnalyzeResetGpsCommand(command);
                        break;
                    }
                case BkvCommand.SET_COORDINATES:
                    {
                        AnalyzeSetCoordinatesCommand(command);
                        break;
                    }
                case BkvCommand.LOG_COMMAND:
                    {
                        // Journal chunks arrive as ACTIVATION_TERMINATION replies with data. Each
                        // chunk is parsed, and unless LogClass reports an error or the end, the
                        // same command is resent with the next request bytes.
                        if (command.Data == null || command.Data.Length == 0)
                        {
                            if (command.COT.COT == Asdu.CaseOfTransmitionEnum.REQUEST)
                            {
                                ProtocolGetUserData();
                            }
                            else if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.ReadingJournal + " - " + Localization.Success);
                                SendNextCommand();
                            }
                            else
                            {
                                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.ReadingJournal + " - " + Localization.Error);
                            }
                        }
                        else if (command.COT.COT == Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION)
                        {
                            OnLogCommandReceive(command);

                            if (LogClass.isError == true)
                            {
                                // A parse error ends the session with the normal finish message at
                                // INFO level, not an error line.
                                StopProtocol(LogMessageStatus.INFO, LogMessageType.INFO, Localization.FinishProtocol);
                            }
                            else if (LogClass.isFinish == true)
                            {
                                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.ReadingJournal + " - " + Localization.Success);
                                SendNextCommand();
                            }
                            else
                            {
                                SendCurrentCommand();
                            }
                        }
                        else
                        {
                            StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, Localization.ReadingJournal + " - " + Localization.Error);
                        }
                        break;
                    }

                default:
                    {
                        // Codes that have no case here go to the user-data hook and do not change
                        // the queue.
                        ProtocolGetUserData();
                        break;
                    }
            }
        }
        /// <summary>
        /// Replies that arrive while no command is pending, or that don't match the head, are
        /// logged and dropped. They never advance the queue.
        /// </summary>
        private bool CheckCommand(EncsCommand command)
        {
            // протокол не ожидает команд
            if (StackCommands.Count == 0)
            {
                // The received code is still given its description for the log line, even though
                // nothing is pending.
                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format("{0} '{1}'", Localization.CommandsNotExpectedButTheCommandIsReceived, ((BkvCommand)command.Command).GetDescription()));
                return false;
            }
            // ждет другую команду
            if (StackCommands[0] != (BkvCommand)command.Command)
            {
                // The head is left in place, so the expected reply can still arrive after this
                // mismatched one.
                Log(LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format(Localization.WaitsCommandButTheCommandReceived, StackCommands[0].GetDescription(), ((BkvCommand)command.Command).GetDescription()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Identify needs firmware version 1.8.2 or newer on device id 28. Any other device id
        /// returns false. The version argument is not read; _devInfo is used instead.
        /// </summary>
        public bool IsSupportIdentify(DeviceVersion version)
        {
            // For example, 2.0.0 passes the first test, 1.9.0 passes the second, 1.8.2 passes the
            // third, and 1.8.1 returns false.
            if (_devInfo.firmwareVersion.id_device == 28)
            {
                if (_devInfo.firmwareVersion.ver_microprogramms > 1)
                    return true;
                else if (_devInfo.firmwareVersion.ver_microprogramms == 1)
                {
                    if (_devInfo.firmwareVersion.subver_microprogramms > 8)
                        return true;
                    else if (_devInfo.firmwareVersion.subver_microprogramms == 8)
                    {
                        if (_devInfo.firmwareVersion.ver_proshivka >= 2)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Journal reading needs firmware newer than 1.14.3.
        /// </summary>
        public bool IsSupportCommand(DeviceVersion version)
        {
            // команда LogCommand
            if (StackCommands.IndexOf(BkvCommand.LOG_COMMAND) >= 0 && BkvFeatures.IsVersionNewer(version, 1, 14, 3) == false)
            {
                return false;
            }

            return true;
        }

        /***********
        * COMMAND ANSWER
        ***********/
        public virtual void OnIdentify(EncsCommand command)
        {
            // The caller only checks for 16 bytes, so shorter identify replies end here with
            // nothing updated, and the queue does not advance.
            if (command.Data.Length < 48)
            {
                return;
            }

            // Bytes 0 to 15 hold the device id, firmware version, serial number and hardware
            // version as uints, and byte 24 holds the activation options. No other bytes are read
            // here.
            _devInfo.deviceId = BitConverter.ToUInt32(command.Data, 0);
            _devInfo.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            _devInfo.serialNumber = BitConverter.ToUInt32(command.Data, 8);
            _devInfo.hardwareVersion = BitConverter.ToUInt32(command.Data, 12);

            _devInfo.activateOptions = command.Data[24];
            OnPropertyChanged("deviceInformation");

            // Checked against the firmware version just read. With LOG_COMMAND queued on older
            // firmware, the session stops and the queue is emptied before disconnecting.
            if (!IsSupportCommand(_devInfo.firmwareVersion))
            {
                StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.CommandNotSupported);
                // Cleared after stopping, so a later Continue or ReSend finds the queue empty and
                // only logs the finish again.
                StackCommands.Clear();
                Disconnect();
                return;
            }

            // Raised without popping CMD_IDENTIFY, so the session resumes only when Continue is
            // called.
            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }
        public virtual void OnReadSerialNumber(EncsCommand command)
        {
            if (StackCommands.IndexOf(BkvCommand.WRITE_SERIAL_NUMBER) >= 0 || StackCommands.IndexOf(BkvCommand.WRITE_IEC101_TYPE) >= 0)
            {
                // Write flows need only the serial read as a gate. Continuing here skips the parse
                // below, so the serial number already in _devInfo, which these writes send, is not
                // overwritten by the one just read.
                Continue();
                return;
            }

            ClearDeviceInformation();

            // The caller guarantees at least 16 bytes. The hardware block is parsed only when 4
            // more bytes are present.
            _devInfo.serialNumber = BitConverter.ToUInt32(command.Data, 0);
            _devInfo.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            _devInfo.settingsVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 8));
            _devInfo.settingsTime = BitConverter.ToUInt32(command.Data, 12);
            if (command.Data.Length >= 20)
            {
                // Bytes 16 onward go to the hardware block, and this is the same block that
                // WriteProductionSettings sends back.
                _devInfo.hardware.Parse(command.Data.Skip(16).ToArray());
            }

            // вставка команды чтения версии устройсва после чтения серийного номера
            if (IsSupportIdentify(_devInfo.firmwareVersion))
            {
                // Inserting at index 1 puts CMD_IDENTIFY right after the READ_SERIAL_NUMBER head.
                // Continue then pops the head, so identify runs next and the rest of the queue
                // follows unchanged.
                StackCommands.Insert(1, BkvCommand.CMD_IDENTIFY);
                Continue();
            }
            else
            {
                // Firmware too old for CMD_IDENTIFY gets fixed identity values here, since the
                // unit cannot report them itself.
                _devInfo.deviceId = 854909628;
                _devInfo.hardwareVersion = 0;
                _devInfo.activateOptions = 255;
                OnPropertyChanged("deviceInformation");

                // The firmware check happens after the fixed values are set, so the view model is
                // notified before a possible stop.
                if (!IsSupportCommand(_devInfo.firmwareVersion))
                {
                    StopProtocol(LogMessageStatus.IN_PROGRESS, LogMessageType.INFO, Localization.CommandNotSupported);
                    StackCommands.Clear();
                    Disconnect();
                    return;
                }

                // Raised with the serial read still at the head, so the session resumes only when
                // Continue is called.
                ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
            }
        }
        public virtual void OnReadSettings()
        {
            // save and check hex-file
            HexFile hex;
            try
            {
                // Saved under the application base directory, and a failed save is only logged.
                File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "output.hex", SettingsHex);
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }

            // The event is raised only when the collected records form a valid hex file, and the
            // file is saved before that check.
            hex = new HexFile(SettingsHex);
            // An invalid file stops only the event. AnalyzeCommand still pops READ_SETTINGS after
            // this method returns.
            if (hex.Error != string.Empty)
            {
                Log(new Connection.Protocols.ProtocolEventArgs.LogEventArgs(deviceName, LogMessageStatus.IN_PROGRESS, LogMessageType.ERROR, string.Format("{0}", hex.Error)));
                return;
            }
            // Subscribers receive the decoded bytes, not the record strings.
            ReadSettingsEvent?.Invoke(null, new ObjectEventArgs(hex.GetBytes()));
        }
        protected virtual void OnLogCommandReceive(EncsCommand command)
        {
            // Parsing runs on the UI dispatcher because LogClass data is tied to the view model.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Invoke blocks until the parse has run on the UI thread, and AnalyzeCommand
                // relies on that when it checks isError and isFinish right after this call.
                LogClass.ParseData(command.Data);
            });

            // The next request payload is taken after parsing, so the resent LOG_COMMAND asks for
            // the next chunk.
            logCommandBytes = LogClass.GetNextRequestData();
        }
        private void OnProgressBarRefresh(string hexStr)
        {
            HexLine line = new HexLine();
            // Each record string is parsed on its own, so progress can be reported while a
            // transfer is still running.
            HexParser.Parse(ref line, hexStr);
            
            // An extended linear address record holds the upper 16 bits of the address in
            // big-endian order. For example, data 00 01 gives a base of 0x10000, and a later data
            // record at 0x0020 with 16 bytes reports 0x10030.
            if (line.Type == RecordType.ExtendedLinearAddress)
            {
                byte[] addressBytes = line.Data;
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(addressBytes);
                startAddressHex = BitConverter.ToUInt16(addressBytes, 0);
                startAddressHex = startAddressHex * 0x10000;
            }
            else if (line.Type == 0)
            {
                // Type 0 is a data record, and the value reported is the address just past its
                // last byte. Record types other than these two report nothing.
                RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(startAddressHex + line.Address + line.Data.Length));
            }

        }
        private void OnProgressBarClear()
        {
            // Resetting to 0 clears the progress display at the end of every session.
            RefreshProgressBarEvent?.Invoke(null, new ObjectEventArgs(0));
        }

        public string ParseError(uint error)
        {
            // Gives lowercase hex with no prefix or padding. For example, 255 gives "ff", and
            // callers add the "0x".
            return Convert.ToString(error, 16);
        }

        /// <summary>
        /// Only codes 1, 2 and 4 have their own text. Every other value maps to the unknown error
        /// text.
        /// </summary>
        public virtual string AnalyzeError(uint error)
        {
            byte byte0 = System.Convert.ToByte((error & 0x000000FF));
            byte byte1 = System.Convert.ToByte(((error >> 8) & 0x000000FF));
            byte byte2 = System.Convert.ToByte(((error >> 16) & 0x000000FF));
            byte byte3 = System.Convert.ToByte(((error >> 24) & 0x000000FF));

            // The whole uint is compared, so 0x00000101 does not match code 1.
            string err =
                error == 1 ? "Ошибка авторизации" :
                error == 2 ? "Ошибка CRC" :
                error == 4 ? "Несоответствие версии устройства" : string.Empty;

            if (!String.IsNullOrEmpty(err))
                return err;

            if (!String.IsNullOrEmpty(err))
                return err;

            return Localization.UnknownError;
        }
    }
}
