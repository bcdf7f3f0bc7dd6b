/*
 * Drives an Encm3V5 device through an ENCS protocol session. It queues command bytes in the
 * inherited StackCommands list, builds each request in SendSpecificCommand and routes each reply
 * by its command code in AnalyzeSpecificCommand. A reply handler either resends the head of the
 * queue for chunked exchanges, moves on to the next queued command, polls for user data or stops
 * the protocol. Most public operations queue ReadSerialNumber and SendPassword before the real
 * command. The serial-number and Identify replies fill the shared _devInfo and decide whether the
 * queue may go on. AnalyzeError turns device error codes into text with the help of the view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Connection.Protocols;
using Connection.Protocols.Encs;
using static Connection.Protocols.IEC101.Asdu;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encm.Encm3V5.Diagnostic;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using Encm3V5Command = Connection.Protocols.Encs.Encm3V5Static.Encm3V5Command;
namespace PeldeZa.Devices
{
    /// <summary>
    /// Each public operation clears StackCommands and then starts a send, so starting a new
    /// operation while another is running throws away whatever was left in that queue. Parsed
    /// results stay on the public holder properties until the next parse writes into them.
    /// </summary>
    public class Encm3V5Controller : EncsProtocolController
    {
        /// <summary>
        /// Parsed identity of the connected device. The constructor also assigns it to the
        /// inherited deviceInformation, so both names refer to the same object, and bindings on
        /// deviceInformation see changes made here once OnPropertyChanged is raised.
        /// </summary>
        private Encm3V5Information _devInfo;
        /// <summary>
        /// Casts the inherited _viewModel on every read, so it throws InvalidCastException if a
        /// view model of another type was set. In this class it is read only by AnalyzeError, to
        /// look up the names of ports, channels, devices and parameters.
        /// </summary>
        private Encm3V5ViewModel _vm
        {
            get
            {
                return (Encm3V5ViewModel)_viewModel;
            }
        }
        /// <summary>
        /// Journal state. LogDataCommand hands it the view model, OnLogCommandReceive feeds each
        /// reply to it and takes the next request from it, and AnalyzeLogCommand reads its isError
        /// and isFinish flags to decide whether to stop, resend or advance.
        /// </summary>
        public LogData LogClass { get; set; }
        /// <summary>
        /// NAT table state, used the same way as LogClass. The DataCommand wrappers and
        /// OnNatEntryCommandReceive take request bytes from it, and its isError and isFinish flags
        /// decide how the NAT exchange goes on.
        /// </summary>
        public NatData NatClass { get; set; }
        /// <summary>
        /// Channels still to be queried by ReadDiagnosticData. DiagnosticCommand stores the
        /// caller's list itself, not a copy, so removing the sent channels also empties the list
        /// the caller passed in.
        /// </summary>
        private List<byte> ListChannelNumbers { get; set; }
        /// <summary>
        /// Selects the GsmGetLogData argument. It stays false until the device confirms
        /// initialization with phase byte 0, and phase 2 sets it back to false.
        /// </summary>
        private bool logReading { get; set; }
        /// <summary>
        /// Collects the payload of every phase-1 log chunk in the order the chunks arrive.
        /// GsmGetLogDataCommand clears it, so it holds only the bytes of the latest download.
        /// </summary>
        private List<byte> LogData { get; set; }

        /// <summary>
        /// These holders are filled by the diagnostic, GSM diagnostic and test replies. Each parse
        /// is called on the instance the constructor created, and none of them is ever replaced in
        /// this class.
        /// </summary>
        public Encm3V5DiagnosticData Diagnostic { get; set; }
        public Encm3V5GsmDiagnostic GsmDiagnostic { get; set; }
        public TestData Test { get; set; }

        /// <summary>
        /// Each event starts with an empty handler, so the ?.Invoke calls find a delegate unless a
        /// caller assigns null. They are public fields, so assigning to one with = replaces the
        /// other subscribers. All of them are raised with a null sender, and only
        /// GsmGetLogSuccessEvent carries arguments.
        /// </summary>
        public EventHandler<ObjectEventArgs> TestDataSuccessEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> GsmDiagnosticSuccessEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> GsmGetLogSuccessEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> EnableThroughModeU1CommandSuccessEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> EnableThroughModeU1CommandFailedEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> EnableThroughModeU2CommandSuccessEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> EnableThroughModeU2CommandFailedEvent = (s, e) => { };
        public EventHandler<ObjectEventArgs> DisableThroughModeSuccessEvent = (s, e) => { };

        /// <summary>
        /// Every holder is created here, so the reply handlers can parse into them without null
        /// checks. The hardware object in particular must exist before OnReadSerialNumber calls its
        /// Parse and SendWriteHardwareCommand calls its GetValue.
        /// </summary>
        public Encm3V5Controller(Protocol protocol) : base(protocol)
        {
            _devInfo = new Encm3V5Information();
            _devInfo.hardware = new Encm3V5Hardware();
            deviceInformation = _devInfo;

            ListChannelNumbers = new List<byte>();
            LogData = new List<byte>();

            Diagnostic = new Encm3V5DiagnosticData();
            Test = new TestData();
            GsmDiagnostic = new Encm3V5GsmDiagnostic();
            LogClass = new LogData();
            NatClass = new NatData();
        }

        protected override string GetCommandDescription(int command)
        {
            // The double cast lets a command number of type int be converted to the enum, whose
            // underlying type is not byte.
            return ((Encm3V5Command)(ushort)command).GetDescription();
        }

        public override bool IsWriteSettingsCommand()
        {
            var lst = base.StackCommands;
            // The stack holds bytes, so WriteSettings is searched as a byte value. The null branch
            // returns -1 so the result is false.
            return (lst == null ? -1 : (int)lst?.IndexOf((byte)Encm3V5Command.WriteSettings)) >= 0;
        }

        /// <summary>
        /// Sends Identify on its own, with no ReadSerialNumber or SendPassword before it, so its
        /// reply is handled without a prior login step.
        /// </summary>
        public override void Identify()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.Identify);
            SendCurrentCommand();
        }

        /// <summary>
        /// Starts a diagnostic read over the given channels. After the login steps, the reply loop
        /// in AnalyzeDiagnosticCommand sends one request per channel.
        /// </summary>
        public virtual void DiagnosticCommand(List<byte> listChannelNumbers)
        {
            ListChannelNumbers = listChannelNumbers;
            // Because of ?., a null list does not return here. It goes on, and the send step would
            // then fail on First().
            if (ListChannelNumbers?.Count == 0)
                return;

            StackCommands.Clear();
            // Every protected operation is queued behind ReadSerialNumber and SendPassword, so the
            // device is identified and authorized before the real command runs.
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.ReadDiagnosticData);

            SendCurrentCommand();
        }

        /// <summary>
        /// Reads test data once, after login. AnalyzeTestCommand parses the reply and raises
        /// TestDataSuccessEvent.
        /// </summary>
        public virtual void TestCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GetTestData);

            SendCurrentCommand();
        }

        /// <summary>
        /// Only the data request is queued again, relying on the authorization from the earlier
        /// run.
        /// </summary>
        public virtual void TestCommandContinue()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.GetTestData);

            SendCurrentCommand();
        }

        /// <summary>
        /// Queues the U1 through-mode switch after login. AnalyzeEnableThroughModeU1Command raises
        /// the success event or the failed event, depending on the reply's COT.
        /// </summary>
        public virtual void GsmEnableThroughModeU1Command()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GsmEnableThroughModeU1);

            SendCurrentCommand();
        }

        /// <summary>
        /// Same sequence as the U1 variant. Replies are handled by
        /// AnalyzeEnableThroughModeU2Command, which raises its own pair of events.
        /// </summary>
        public virtual void GsmEnableThroughModeU2Command()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GsmEnableThroughModeU2);

            SendCurrentCommand();
        }

        /// <summary>
        /// Replies are handled by AnalyzeDisableThroughMode, which counts any reply as success.
        /// </summary>
        public virtual void GsmDisableThroughModeCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GsmDisableThroughMode);

            SendCurrentCommand();
        }

        /// <summary>
        /// The reply is parsed into GsmDiagnostic.DiagnosticData and announced through
        /// GsmDiagnosticSuccessEvent. The queue does not advance by itself after that.
        /// </summary>
        public virtual void GsmDiagnosticCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GsmGetDiagnosticData);

            SendCurrentCommand();
        }

        /// <summary>
        /// Asks for GSM diagnostic data again without repeating the login, which allows polling
        /// after a first GsmDiagnosticCommand.
        /// </summary>
        public virtual void GsmDiagnosticCommandContinue()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.GsmGetDiagnosticData);

            SendCurrentCommand();
        }

        public virtual void GsmGetLogDataCommand()
        {
            // The flag and the buffer are reset so that a new download starts with initialization
            // and does not keep bytes from an earlier run.
            logReading = false;
            LogData.Clear();
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.GsmGetLogData);

            SendCurrentCommand();
        }

        /// <summary>
        /// Hardware values come from the serial-number reply. OnReadSerialNumber parses the bytes
        /// from offset 20 into _devInfo.hardware, so reading them needs nothing more than
        /// ReadSerialNumber.
        /// </summary>
        public virtual void ReadHardware()
        {
            ReadSerialNumber();
        }

        /// <summary>
        /// Because WriteHardware is in the queue, OnReadSerialNumber skips its parse and continues.
        /// The values already set in _devInfo.hardware are therefore the ones that are sent, not
        /// values freshly read from the device.
        /// </summary>
        public virtual void WriteHardware()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.WriteHardware);

            SendCurrentCommand();
        }

        /// <summary>
        /// Meant to be called through LogDataCommand, which first gives LogClass the view model and
        /// prepares the first request bytes. A direct call sends whatever logCommandBytes still
        /// holds from before.
        /// </summary>
        public virtual void LogCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.ReadLog);

            SendCurrentCommand();
        }

        /// <summary>
        /// Like the add and remove variants, this expects natCommandBytes to be filled first, which
        /// ReadNatEntryDataCommand does.
        /// </summary>
        public virtual void ReadNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.ReadNatEntry);

            SendCurrentCommand();
        }

        /// <summary>
        /// All three NAT operations share the same send builder and the same reply handler. Only
        /// the queued command byte tells them apart.
        /// </summary>
        public virtual void AddNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.AddNatEntry);

            SendCurrentCommand();
        }

        public virtual void RemoveNatEntryCommand()
        {
            StackCommands.Clear();
            StackCommands.Add((byte)Encm3V5Command.ReadSerialNumber);
            StackCommands.Add((byte)Encm3V5Command.SendPassword);
            StackCommands.Add((byte)Encm3V5Command.RemoveNatEntry);

            SendCurrentCommand();
        }

        protected virtual void SendDiagnosticCommand()
        {
            // One channel number is sent per request and then removed. AnalyzeDiagnosticCommand
            // resends while channels remain, so the list is used up as a queue.
            SendCommand(StackCommands[0], new byte[] { ListChannelNumbers.First() });
            ListChannelNumbers.RemoveAt(0);
        }

        protected virtual void SendGsmGetLogDataCommand()
        {
            // The one-byte argument is 0 before initialization has been confirmed and 1 while
            // reading.
            SendCommand(StackCommands[0], new byte[] { (byte)(logReading ? 1 : 0) });
        }

        protected virtual void SendWriteHardwareCommand()
        {
            // Only the first four bytes of the hardware value are written.
            SendCommand(StackCommands[0], _devInfo.hardware.GetValue().Take(4).ToArray());
        }

        /// <summary>
        /// The head byte is cast to the command enum to choose how the request is built. Commands
        /// that carry data have their own builder, several of them inherited. All other commands,
        /// including ReadSerialNumber and the GSM mode switches, fall to the default and are sent
        /// as the bare command byte.
        /// </summary>
        protected override void SendSpecificCommand()
        {
            switch ((Encm3V5Command)StackCommands[0])
            {
                case Encm3V5Command.SendPassword:
                    SendPasswordCommand();
                    break;
                case Encm3V5Command.WriteSettings:
                    SendWriteSettingsCommand();
                    break;
                case Encm3V5Command.WriteSerialNumber:
                    SendWriteSerialNumberCommand();
                    break;
                case Encm3V5Command.WriteMacAddress:
                    SendWriteMacAddressCommand();
                    break;
                case Encm3V5Command.WriteMacAddress2:
                    SendWriteMacAddress2Command();
                    break;
                case Encm3V5Command.ReadDiagnosticData:
                    SendDiagnosticCommand();
                    break;
                case Encm3V5Command.GsmGetLogData:
                    SendGsmGetLogDataCommand();
                    break;
                case Encm3V5Command.WriteHardware:
                    SendWriteHardwareCommand();
                    break;
                case Encm3V5Command.ReadLog:
                    SendLogCommand();
                    break;
                case Encm3V5Command.ReadNatEntry:
                // The three NAT commands share one builder. The command byte at the head of the
                // queue still tells the device which operation is meant.
                case Encm3V5Command.AddNatEntry:
                case Encm3V5Command.RemoveNatEntry:
                    SendNatCommand();
                    break;
                case Encm3V5Command.UpdateFirmware:
                    SendUpdateFirmwareCommand();
                    break;
                case Encm3V5Command.Activate:
                    SendActivateCommand();
                    break;
                default:
                    SendCommand(StackCommands[0]);
                    break;
            }
        }

        /// <summary>
        /// Typed overload that passes the enum value as its byte code to the inherited SendCommand.
        /// </summary>
        private void SendCommand(Encm3V5Command command)
        {
            SendCommand((byte)command);
        }

        /// <summary>
        /// For example, with channels [3, 5] the first send carries 3 and leaves [5]. After the
        /// reply is parsed the list is not empty, so 5 is sent. After the second reply the list is
        /// empty and the queue advances. An empty or missing reply stops the protocol and leaves
        /// any unsent channels in the list.
        /// </summary>
        protected virtual void AnalyzeDiagnosticCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, string.Format(Localization.RequestDiagnosticDataError));
                return;
            }

            OnDiagnosticCommandReceive(command);

            // The same command is resent while channels remain, and the stack advances only after
            // the last one.
            if (ListChannelNumbers.Count > 0)
            {
                SendCurrentCommand();
            }
            else
            {
                SendNextCommand();
            }
        }

        protected virtual void AnalyzeTestCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - " + Localization.Error);
                return;
            }
            // The stack is not advanced here, so the caller has to continue with
            // TestCommandContinue.
            OnGetTestData(command);
        }

        protected virtual void AnalyzeEnableThroughModeU1Command(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                // An empty reply with COT 7 is answered with a user-data poll. COT 10 completes
                // the command, and its Negative flag tells success from failure. Anything else,
                // including a reply with data, stops the protocol.
                if (command.COT.COT == CaseOfTransmitionEnum._7)
                {
                    ProtocolGetUserData();
                    return;
                }
                else if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    if (!command.COT.Negative)
                    {
                        Log(LogMessageStatus.Normal, LogMessageType.Normal, GetCommandDescription(command.Command) + " - " + Localization.Success);
                        EnableThroughModeU1CommandSuccessEvent?.Invoke(null, null);

                        SendNextCommand();
                        return;
                    }
                    else
                    {
                        // The failure event is raised and execution then falls through to the
                        // StopProtocol call below.
                        EnableThroughModeU1CommandFailedEvent?.Invoke(null, null);
                    }
                }
            }
            StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - " + Localization.Error);
        }

        /// <summary>
        /// Mirrors the U1 handler case for case, but raises the U2 events.
        /// </summary>
        protected virtual void AnalyzeEnableThroughModeU2Command(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == CaseOfTransmitionEnum._7)
                {
                    ProtocolGetUserData();
                    return;
                }
                else if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    if (!command.COT.Negative)
                    {
                        Log(LogMessageStatus.Normal, LogMessageType.Normal, GetCommandDescription(command.Command) + " - " + Localization.Success);
                        EnableThroughModeU2CommandSuccessEvent?.Invoke(null, null);

                        SendNextCommand();
                        return;
                    }
                    else
                    {
                        EnableThroughModeU2CommandFailedEvent?.Invoke(null, null);
                    }
                }
            }
            StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - " + Localization.Error);
        }

        protected virtual void AnalyzeDisableThroughMode(EncsCommand command)
        {
            // Every reply counts as success, and neither its data nor its COT is checked.
            Log(LogMessageStatus.Normal, LogMessageType.Normal, GetCommandDescription(command.Command) + " - " + Localization.Success);
            DisableThroughModeSuccessEvent?.Invoke(null, null);

            SendNextCommand();
        }

        /// <summary>
        /// A non-empty reply is required, but its content is not read. An empty or missing reply
        /// stops the protocol.
        /// </summary>
        protected virtual void AnalyzeResetModemCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - " + Localization.Error);
                return;
            }
            SendNextCommand();
        }

        /// <summary>
        /// Log download is a three-phase exchange keyed by the first data byte: 0 confirms
        /// initialization, 1 carries a chunk after that byte, and 2 ends the transfer.
        /// </summary>
        protected virtual void AnalyzeGetLogDataCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - " + Localization.Error);
                return;
            }
            // This check can never pass, because the check above already returned on an empty
            // array.
            if (command.Data.Length < 1)
                return;

            // A first byte other than 0, 1 or 2 matches none of the branches below, so the method
            // ends without resending, advancing or stopping.
            if (command.Data[0] == 0)
            {
                Log(LogMessageStatus.Normal, LogMessageType.Normal, string.Format(Localization.InitializationLogSuccess));
                // The flag switches the request parameter from 0 (initialize) to 1 (read), so
                // every later resend asks for the next chunk.
                logReading = true;
                SendCurrentCommand();
                Log(LogMessageStatus.Normal, LogMessageType.Normal, string.Format(Localization.GetLog));
            }
            else if (command.Data[0] == 1)
            {
                // A chunk reply with no payload stops the exchange without a resend and without
                // stopping the protocol.
                if (command.Data.Length < 2)
                    return;
                // The leading phase byte is stripped and only the payload is added to LogData.
                LogData.AddRange(command.Data.Skip(1));
                // For example, the replies [1, A, B] and then [1, C] leave LogData as [A, B, C],
                // and each reply is followed by a new request with argument 1.
                SendCurrentCommand();
            }
            else if (command.Data[0] == 2)
            {
                // Clearing the flag means a later resend starts again with initialization.
                // Subscribers then receive the collected bytes and the queue advances.
                logReading = false;
                OnGetLogData();
                Log(LogMessageStatus.Normal, LogMessageType.Normal, string.Format(Localization.GetLogSuccess));
                SendNextCommand();

                return;
            }
        }

        protected virtual void AnalyzeGetDiagnosticGsmCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - Error");
                return;
            }

            // As with test data, the stack does not advance, and continuing is left to
            // GsmDiagnosticCommandContinue.
            OnGetGsmDiagnosticData(command);
        }

        /// <summary>
        /// Journal replies come in two shapes. An empty reply is a status: COT 7 asks for user
        /// data, a positive COT 10 finishes the read and advances, and anything else stops. A reply
        /// with data is a journal chunk, accepted only with COT 10; any other COT stops the
        /// protocol.
        /// </summary>
        protected virtual void AnalyzeLogCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == CaseOfTransmitionEnum._7)
                {
                    ProtocolGetUserData();
                }
                else if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    if (command.COT.Negative)
                    {
                        StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, Localization.ReadingJournal + " - " + Localization.Error);
                    }
                    else
                    {
                        Log(LogMessageStatus.Normal, LogMessageType.Normal, Localization.ReadingJournal + " - " + Localization.Success);

                        SendNextCommand();
                    }
                }
                else
                {
                    StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, Localization.ReadingJournal + " - " + Localization.Error);
                }
            }
            else
            {
                if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    // Parsing also replaces logCommandBytes with the next request, and the resend
                    // below uses those bytes.
                    OnLogCommandReceive(command);
                    // A parse error ends the protocol. Otherwise ReadLog is resent until LogClass
                    // reports that it is finished.
                    if (LogClass.isError)
                    {
                        StopProtocol(LogMessageStatus.Error, LogMessageType.Normal, Localization.FinishProtocol);
                        return;
                    }
                    if (LogClass.isFinish)
                    {
                        Log(LogMessageStatus.Normal, LogMessageType.Normal, Localization.ReadingJournal + " - " + Localization.Success);

                        SendNextCommand();
                        return;
                    }
                    else
                    {
                        SendCurrentCommand();
                    }
                }
                else
                {
                    StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, Localization.ReadingJournal + " - " + Localization.Error);
                }
            }
        }

        protected virtual void AnalyzeNatEntryCommand(EncsCommand command)
        {
            // Starts as the raw reply code. If the head of the queue is code c, a reply code of c
            // + 128 masks to c and is replaced below. Without a match, the raw code, including its
            // top bit, is kept.
            Encm3V5Command evnt_command = (Encm3V5Command)command.Command;
            // The reply's command byte is masked with 127 to drop the top bit. When the masked
            // value equals the command at the head of the stack, that value is used for
            // descriptions and branching.
            if (((command.Command ) & 127) == StackCommands[0])
                evnt_command = (Encm3V5Command)((command.Command) & 127);
            // An empty reply is a status frame. COT 7 polls for user data, a negative COT 10
            // stops, a positive COT 10 completes this step, and any other COT stops.
            if (command.Data == null || command.Data.Length == 0)
            {
                if (command.COT.COT == CaseOfTransmitionEnum._7)
                {
                    ProtocolGetUserData();
                }
                else if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    if (command.COT.Negative)
                    {
                        StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, evnt_command.GetDescription() + " - " + Localization.Error);
                    }
                    else
                    {
                        OnNatEntryCommandReceive(command);
                        // An add or remove that has no more request bytes left queues a
                        // ReadNatEntry, so the table is read again right after the change.
                        if (natCommandBytes.Count == 0)
                        {
                            if ((evnt_command == Encm3V5Command.AddNatEntry))
                            {
                                StackCommands.Add((byte)Encm3V5Command.ReadNatEntry);
                                GetNatCommandReadData();
                            }
                            else if ((evnt_command == Encm3V5Command.RemoveNatEntry))
                            {
                                StackCommands.Add((byte)Encm3V5Command.ReadNatEntry);
                                GetNatCommandReadData();
                            }
                        }

                        // A ReadNatEntry added above goes to the end of the queue, so it runs
                        // after any commands already waiting, with the TCP read request already
                        // prepared.
                        SendNextCommand();
                    }
                }
                else
                {
                    StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, evnt_command.GetDescription() + " - " + Localization.Error);
                }
            }
            else
            {
                // A reply with data is accepted only with a positive COT 10. The data is parsed,
                // and whether request bytes remain decides between a resend and an advance.
                if (command.COT.COT == CaseOfTransmitionEnum._10)
                {
                    if (command.COT.Negative)
                    {
                        StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, evnt_command.GetDescription() + " - " + Localization.Error);
                    }
                    else
                    {
                        OnNatEntryCommandReceive(command);
                        // A reply that leaves request bytes pending repeats the same command with
                        // the next chunk, and only an empty buffer moves the stack forward.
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
                    StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, evnt_command.GetDescription() + " - " + Localization.Error);
                }
            }
        }

        /// <summary>
        /// Like the modem reset handler, this only requires a non-empty reply. The reply bytes are
        /// not compared with what was written.
        /// </summary>
        protected virtual void AnalyzeWriteHardwareCommand(EncsCommand command)
        {
            if (command.Data == null || command.Data.Length == 0)
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Error, GetCommandDescription(command.Command) + " - Error");
                return;
            }
            SendNextCommand();
        }

        /// <summary>
        /// Routes each reply by its command code to a handler. Codes without a case here, such as
        /// WriteMacAddress2, are answered with a user-data poll instead of a handler.
        /// </summary>
        protected override void AnalyzeSpecificCommand(EncsCommand command)
        {
            switch ((Encm3V5Command)command.Command)
            {
                case Encm3V5Command.Identify:
                    AnalyzeIdentifyCommand(command);
                    break;
                case Encm3V5Command.ReadSerialNumber:
                    AnalyzeReadSerialNumberCommand(command);
                    break;
                case Encm3V5Command.WriteSerialNumber:
                    AnalyzeWriteSerialNumberCommand(command);
                    break;
                case Encm3V5Command.SendPassword:
                    AnalyzeSendPasswordCommand(command);
                    break;
                case Encm3V5Command.ReadSettings:
                    AnalyzeReadSettingsCommand(command);
                    break;
                case Encm3V5Command.WriteSettings:
                    AnalyzeWriteSettingsCommand(command);
                    break;
                case Encm3V5Command.FlushMemory:
                    AnalyzeFlushMemoryCommand(command);
                    break;
                case Encm3V5Command.CheckSettings:
                    AnalyzeCheckSettingsCommand(command);
                    break;
                case Encm3V5Command.ReadMacAddress:
                    AnalyzeReadMacAddressCommand(command);
                    break;
                case Encm3V5Command.ReadMacAddress2:
                    AnalyzeReadMacAddress2Command(command);
                    break;
                case Encm3V5Command.WriteMacAddress:
                    AnalyzeWriteMacAddressCommand(command);
                    break;
                case Encm3V5Command.ReadDiagnosticData:
                    AnalyzeDiagnosticCommand(command);
                    break;
                case Encm3V5Command.GetTestData:
                    AnalyzeTestCommand(command);
                    break;
                case Encm3V5Command.GsmEnableThroughModeU1:
                    AnalyzeEnableThroughModeU1Command(command);
                    break;
                case Encm3V5Command.GsmEnableThroughModeU2:
                    AnalyzeEnableThroughModeU2Command(command);
                    break;
                case Encm3V5Command.GsmDisableThroughMode:
                    AnalyzeDisableThroughMode(command);
                    break;
                case Encm3V5Command.GsmModemReset:
                    AnalyzeResetModemCommand(command);
                    break;
                case Encm3V5Command.GsmGetLogData:
                    AnalyzeGetLogDataCommand(command);
                    break;
                case Encm3V5Command.GsmGetDiagnosticData:
                    AnalyzeGetDiagnosticGsmCommand(command);
                    break;
                case Encm3V5Command.ReadLog:
                    AnalyzeLogCommand(command);
                    break;
                case Encm3V5Command.ReadNatEntry:
                    // The three NAT commands share one handler. It masks the reply code and
                    // compares it with the queue head to find out which operation the reply
                    // belongs to.
                    AnalyzeNatEntryCommand(command);
                    break;
                case Encm3V5Command.AddNatEntry:
                    AnalyzeNatEntryCommand(command);
                    break;
                case Encm3V5Command.RemoveNatEntry:
                    AnalyzeNatEntryCommand(command);
                    break;
                case Encm3V5Command.WriteHardware:
                    AnalyzeWriteHardwareCommand(command);
                    break;
                case Encm3V5Command.PrepareUpdateFirmware:
                    AnalyzePrepareUpdateFirmwareCommand(command);
                    break;
                case Encm3V5Command.UpdateFirmware:
                    AnalyzeUpdateFirmwareCommand(command);
                    break;
                case Encm3V5Command.FinishUpdateFirmware:
                    AnalyzeFinishUpdateFirmwareCommand(command);
                    break;
                case Encm3V5Command.Activate:
                    AnalyzeActivateCommand(command);
                    break;
                default:
                    ProtocolGetUserData();
                    break;
            }
        }

        public bool IsSupportIdentify(DeviceVersion version)
        {
            // Identify is supported only on device id 6 with firmware above 1.4.x build 7. For
            // example, 1.5 passes, 1.4 with build 7 passes, and 1.4 with build 6 fails. The
            // version argument is not used; _devInfo is read instead.
            if (_devInfo.firmwareVersion.id_device == 6)
            {
                if (_devInfo.firmwareVersion.ver_microprogramms > 1)
                {
                    return true;
                }
                else if (_devInfo.firmwareVersion.ver_microprogramms == 1)
                {
                    if (_devInfo.firmwareVersion.subver_microprogramms > 4)
                        return true;
                    else
                    {
                        if (_devInfo.firmwareVersion.subver_microprogramms == 4 && _devInfo.firmwareVersion.ver_proshivka >= 7)
                            return true;
                    }
                }
            }

            return false;
        }

        public void LogDataCommand(Encm3V5ViewModel viewModel)
        {
            LogClass.SetViewModel(viewModel);
            // The first request bytes have to be set before the command is queued, because the
            // send path reads logCommandBytes.
            logCommandBytes = LogClass.GetNextRequestData();
            LogCommand();
        }
        /// <summary>
        /// Each NAT wrapper takes the first request bytes from NatClass before queuing the command.
        /// After that, OnNatEntryCommandReceive supplies the bytes for the following requests.
        /// </summary>
        public void ReadNatEntryDataCommand()
        {
            natCommandBytes = NatClass.GetNextRequestData();
            ReadNatEntryCommand();
        }
        public void AddNatEntryDataCommand()
        {
            natCommandBytes = NatClass.GetNextRequestData();
            AddNatEntryCommand();
        }
        public void RemoveNatEntryDataCommand()
        {
            natCommandBytes = NatClass.GetNextRequestData();
            RemoveNatEntryCommand();
        }
        protected virtual void GetNatCommandReadData()
        {
            // After an add or remove, the whole TCP table is requested again from entry 0.
            natCommandBytes = NatClass.NatRead(NatType.TCP, 0);
        }
        public bool IsSupportCommand(DeviceVersion version)
        {
            // Journal reading (ReadLog) is rejected unless the firmware is newer than 1.14.10.
            if (StackCommands.IndexOf((byte)Encm3V5Command.ReadLog) >= 0)
            {
                // Unlike IsSupportIdentify, this reads the version passed in. Both callers pass
                // _devInfo.firmwareVersion right after parsing it.
                if (!Encm3V5Features.IsVersionNewer(version, 1, 14, 10))
                {
                    return false;
                }
            }
            return true;
        }

        private bool CheckUpdateFirmware()
        {
            if (this.mhxLines.Count > 0)
            {
                // The first line of the file must begin with "S00F" and the upper-case hex device
                // id, 12 characters in all, and the last line must begin with "S008". An empty
                // file passes the check. Substring throws when the first line is shorter than 12
                // characters.
                string name = this.mhxFile.firstString.Substring(0, 12);
                // Convert.ToString with base 16 writes no leading zeros, so the 12-character
                // comparison can match only when the id has eight hex digits. For example, id
                // 0x1A2B3C4D gives "S00F1A2B3C4D".
                string deviceIdHex = Convert.ToString(this._devInfo.deviceId, 16).ToUpper();
                if (name != "S00F" + deviceIdHex || this.mhxFile.lastString.Substring(0, 4) != "S008")
                    return false;
            }
            return true;
        }

        public override void OnIdentify(EncsCommand command)
        {
            // Replies shorter than 56 bytes are ignored without moving the stack, so the exchange
            // does not advance.
            if (command.Data.Length < 56)
                return;

            // The fields are read with BitConverter in the host byte order, from fixed offsets: id
            // at 0, firmware at 4, serial at 8, hardware version at 12, options at byte 24 and the
            // variant word at 26.
            _devInfo.deviceId = BitConverter.ToUInt32(command.Data, 0); // DeviceID
            _devInfo.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4)); // Версия прошивки устройства текущей программы
            _devInfo.serialNumber = BitConverter.ToUInt32(command.Data, 8); // UniqueID
            _devInfo.hardwareVersion = BitConverter.ToUInt32(command.Data, 12); // Версия железа
            _devInfo.activateOptions = command.Data[24]; // Дополнительные опции
            // Cleared on every reply so that variant text from an earlier reply does not stay when
            // the id check below does not match.
            _devInfo.encmHardwareVersion = string.Empty;

            // The variant is decoded only for this device id. For any other id,
            // encmHardwareVersion stays empty and the other variant fields keep their earlier
            // values.
            if (_devInfo.deviceId == 4096257078)
            {
                // The 0xFFFF word at bytes 26 and 27 is treated as variant 6.0. Otherwise the word
                // is read little-endian, so bytes 0x01 and 0x06 give 0x0601.
                if (command.Data[26] == 0xFF && command.Data[27] == 0xFF)
                {
                    _devInfo.isUartCom = false;
                    _devInfo.encmHardwareVersion = "6.0";
                    _devInfo.simCount = 1;
                    _devInfo.cpuVersion = string.Empty;
                    _devInfo.gsmType = "3G";
                    _devInfo.modemType = "EHS";
                }
                else
                {
                    switch (BitConverter.ToUInt16(command.Data, 26))
                    {
                        case 0x0601:
                            _devInfo.isUartCom = false;
                            _devInfo.encmHardwareVersion = "6.1";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = string.Empty;
                            _devInfo.gsmType = "3G";
                            _devInfo.modemType = "EHS";
                            break;
                        // The cases from 6.2 onward do not set isUartCom, so it keeps whatever
                        // value it had before.
                        case 0x0602:
                            _devInfo.encmHardwareVersion = "6.2";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = string.Empty;
                            _devInfo.gsmType = "4G";
                            _devInfo.modemType = "Quectel";
                            break;
                        case 0x0603:
                            _devInfo.encmHardwareVersion = "6.3";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = string.Empty;
                            _devInfo.gsmType = "4G";
                            _devInfo.modemType = "SIM7600E";
                            break;

                        case 0x0690:
                            _devInfo.encmHardwareVersion = "6.9.0";
                            _devInfo.simCount = 1;
                            _devInfo.cpuVersion = "9.1.0";
                            _devInfo.gsmType = "3G";
                            _devInfo.modemType = "EHS";
                            break;
                        case 0x0691:
                            _devInfo.encmHardwareVersion = "6.9.1";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = "9.1.0";
                            _devInfo.gsmType = "3G";
                            _devInfo.modemType = "EHS";
                            break;
                        case 0x0692:
                            _devInfo.encmHardwareVersion = "6.9.2";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = "9.1.0";
                            _devInfo.gsmType = "4G";
                            _devInfo.modemType = "Quectel";
                            break;
                        case 0x0693:
                            _devInfo.encmHardwareVersion = "6.9.3";
                            _devInfo.simCount = 2;
                            _devInfo.cpuVersion = "9.1.0";
                            _devInfo.gsmType = "4G";
                            _devInfo.modemType = "SIM7600E";
                            break;

                        // An unknown variant still gets the version text 6.x, with a SIM count of
                        // 0 and question marks instead of the CPU and modem details.
                        default:
                            _devInfo.encmHardwareVersion = "6.x";
                            _devInfo.simCount = 0;
                            _devInfo.cpuVersion = "?";
                            _devInfo.gsmType = "?";
                            _devInfo.modemType = "?";
                            break;
                    }                    
                }
            }

            // Bindings are notified before the support checks, so the parsed data is shown even
            // when the session is then stopped as unsupported.
            OnPropertyChanged("deviceInformation");

            // IsSupportCommand objects only when ReadLog is queued, so every other operation
            // passes this check.
            if (!IsSupportCommand(_devInfo.firmwareVersion))
            {
                StopProtocol(LogMessageStatus.Normal, LogMessageType.Normal, Localization.CommandNotSupported);
                StackCommands.Clear();
                Disconnect();
                return;
            }

            // When a firmware update is queued, the header check decides whether to go on or
            // disconnect, and the serial-number event is not raised.
            if (StackCommands.IndexOf((byte)Encm3V5Command.UpdateFirmware) >= 0)
            {
                // A failing header check empties the queue and disconnects without a log message
                // and without calling StopProtocol.
                if (!CheckUpdateFirmware())
                {
                    StackCommands.Clear();
                    Disconnect();
                }
                else
                {
                    SendNextCommand();
                }

                return;
            }

            // In this case the stack is not advanced here. The handler of ReadSerialNumberEvent
            // decides how the session goes on.
            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        /// <summary>
        /// Hands the parsed device information to the view model through the view model's own
        /// method.
        /// </summary>
        protected override void SetActualDeviceInformation()
        {
            _viewModel.SetActualDeviceInformation(_devInfo);
        }

        public override void OnReadSerialNumber(EncsCommand command)
        {
            // When a serial number or hardware write is queued, this read serves only as the first
            // step, so device information is not cleared or re-parsed.
            if (StackCommands.IndexOf((byte)Encm3V5Command.WriteSerialNumber) >= 0 || StackCommands.IndexOf((byte)Encm3V5Command.WriteHardware) >= 0)
            {
                Continue();

                return;
            }

            // Reply layout: serial at 0, firmware version at 4, settings version at 8, settings
            // time at 12 and the hardware block from 20. There is no length check, so a reply
            // shorter than 16 bytes makes BitConverter throw.
            ClearDeviceInformation();
            _devInfo.serialNumber = BitConverter.ToUInt32(command.Data, 0); // Серийный номер
            _devInfo.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4)); // Версия прошивки устройства текущей программы
            _devInfo.settingsVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 8)); // Версия настроек устройства
            _devInfo.settingsTime = BitConverter.ToUInt32(command.Data, 12); // Время обновления настроек
            // The hardware block starts at offset 20, after the four 32-bit fields. Bytes 16 to 19
            // are skipped.
            _devInfo.hardware.Parse(command.Data.Skip(20).ToArray());

            if (command.Command != (byte)Encm3V5Command.WriteSerialNumber)
            {
                OnPropertyChanged("deviceInformation");
            }

            if (IsSupportIdentify(_devInfo.firmwareVersion))
            {
                // Identify is inserted right after the current head, so the next command is
                // Identify and the rest of the queue follows it.
                StackCommands.Insert(1, (byte)Encm3V5Command.Identify);

                // The Identify reply then goes through OnIdentify, which runs the support check
                // and the firmware-update check with the id read from the device.
                SendNextCommand();
            }
            else
            {
                // Firmware without Identify gets this fixed device id along with the hardware
                // version and options below, instead of values read from the device.
                _devInfo.deviceId = 0xF427EC35;
                // The same support check and firmware-update branch as in OnIdentify run here,
                // because no Identify reply will follow on this path.
                if (!IsSupportCommand(_devInfo.firmwareVersion))
                {
                    StopProtocol(LogMessageStatus.Normal, LogMessageType.Normal, Localization.CommandNotSupported);
                    StackCommands.Clear();
                    Disconnect();
                    return;
                }

                if (StackCommands.IndexOf((byte)Encm3V5Command.UpdateFirmware) >= 0)
                {
                    if(!CheckUpdateFirmware())
                    {
                        StackCommands.Clear();
                        Disconnect();
                    }
                    else
                    {
                        SendNextCommand();
                    }

                    return;
                }

                _devInfo.hardwareVersion = 5;
                _devInfo.activateOptions = 255;

                ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
            }
        }

        /// <summary>
        /// Diagnostic is parsed without raising an event. AnalyzeDiagnosticCommand then decides
        /// whether to ask for the next channel.
        /// </summary>
        private void OnDiagnosticCommandReceive(EncsCommand command)
        {
            Diagnostic.Parse(command.Data);
        }

        /// <summary>
        /// The event is raised after the parse, so handlers read the new values from Test.
        /// </summary>
        private void OnGetTestData(EncsCommand command)
        {
            Test.Parse(command.Data);

            TestDataSuccessEvent?.Invoke(null, null);
        }

        /// <summary>
        /// Parses into the nested DiagnosticData of GsmDiagnostic and then signals subscribers. The
        /// queue stays on GsmGetDiagnosticData.
        /// </summary>
        private void OnGetGsmDiagnosticData(EncsCommand command)
        {
            GsmDiagnostic.DiagnosticData.Parse(command.Data);

            GsmDiagnosticSuccessEvent?.Invoke(null, null);
        }

        private void OnGetLogData()
        {
            GsmGetLogSuccessEvent?.Invoke(null, new ObjectEventArgs(LogData));
        }

        protected virtual void OnLogCommandReceive(EncsCommand command)
        {
            // Parsing is sent to the UI dispatcher because LogClass is bound to the view. The next
            // request is taken after the parse completes.
            Application.Current.Dispatcher.Invoke(new Action(() => LogClass.ParseData(command.Data)));

            logCommandBytes = LogClass.GetNextRequestData();
        }
        protected virtual void OnNatEntryCommandReceive(EncsCommand command)
        {
            // The command is masked with 127 in the same way as in AnalyzeNatEntryCommand, so the
            // success text names the base command.
            Encm3V5Command evnt_command = (Encm3V5Command)(ushort)(command.Command & 127);
            // Parsing runs on the UI dispatcher because NatClass feeds the view. The next request
            // is read only after Invoke returns, since Invoke blocks until the parse is done.
            Application.Current.Dispatcher.Invoke(new Action(() => NatClass.ParseData(command.Command, command.Data)));

            natCommandBytes = NatClass.GetNextRequestData();

            if (NatClass.isError)
            {
                StopProtocol(LogMessageStatus.Error, LogMessageType.Normal, Localization.FinishProtocol);
                return;
            }
            // When NatClass reports the operation finished, its completion step also runs on the
            // dispatcher, and a success line naming the masked command is logged.
            if (NatClass.isFinish)
            {
                Application.Current.Dispatcher.Invoke(new Action(() => NatClass.FinishCommand(evnt_command)));
                Log(LogMessageStatus.Normal, LogMessageType.Normal, evnt_command.GetDescription() + " - " + Localization.Success);
            }
        }

        /// <summary>
        /// The code is split into four bytes, from low to high. For example, 0x01020308 gives
        /// ex_error 0x08, in_error 0x03, obj_error 0x02 and param_error 0x01, which names entry 2
        /// of the device list with sub-code 3.
        /// </summary>
        public override string AnalyzeError(uint error)
        {
            // Each value is masked to the range 0 to 255 before Convert.ToByte, so the conversion
            // cannot overflow.
            byte ex_error = Convert.ToByte(error & 0xFF);
            byte in_error = Convert.ToByte((error >> 8) & 0xFF);
            byte obj_error = Convert.ToByte((error >> 16) & 0xFF);
            byte param_error = Convert.ToByte((error >> 24) & 0xFF);
            string result;
            // Whole-value matches are tried first, so a code such as 0x0000_0307 gets its fixed
            // text before the byte-wise grouping could treat it as a channel error.
            switch (error)
            {
                case 0x0000_0001:
                    result = "Ошибка авторизации";
                    break;
                case 0x0000_0002:
                    result = "Ошибка CRC";
                    break;
                case 0x0000_0003:
                    result = "Несоответствие устройства";
                    break;
                case 0x0000_0004:
                    result = "Несоответствие версии устройства";
                    break;
                case 0x0000_0005:
                    result = "Ошибка настройки SNMP Traps";
                    break;
                case 0x0003_0004:
                    result = "Ошибка SNMP Community";
                    break;
                case 0x0000_0307:
                    result = "Неккоректное количество устройств";
                    break;
                default:
                    result = string.Empty;
                    break;
            };

            // A fixed match is returned at once. Otherwise result is empty and the group checks
            // below run.
            if (!string.IsNullOrEmpty(result))
                return result;

            // Сгруппируем по ex_error и in_error
            if (ex_error == 0x06)
            {
                // Error codes are split into four bytes: the low byte selects the group, the
                // second byte is usually an index or sub-code, the third an object index and the
                // top byte an extra parameter. For example, 0x00020307 gives ex_error 0x07,
                // in_error 0x03 and obj_error 0x02.
                return "Ошибка настройки порта - " + _vm.AsyncPorts.ListAsyncPorts[in_error].Name;
            }
            else if (ex_error == 0x07)
            {
                // In the channel group, in_error is the sub-code and obj_error indexes the channel
                // list. An index past the end of that list throws from the list indexer instead of
                // giving text.
                switch (in_error)
                {
                    case 0x00: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": адрес канального уровня 0"; break;
                    case 0x01: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": адрес канального уровня больше заявленного"; break;
                    case 0x02: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": адрес ASDU больше заявленного"; break;
                    case 0x03: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": неккоректный порт (UART)"; break;
                    case 0x04: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": порт (UART) уже использован на другом канале"; break;
                    case 0x05: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name + ": неккоректный порт (ETHERNET)"; break;
                    default: result = "Ошибка настройки канала - " + _vm.ChannelsSetting.Channels[obj_error].Name; break;
                }

                return result;
            }
            else if (ex_error == 0x08)
            {
                // The device group has the same layout as the channel group: obj_error indexes the
                // device list, and the thirteen sub-codes run from 0x00 to 0x0C.
                switch (in_error)
                {
                    case 0x00: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": несоответствие количества ТУ"; break;
                    case 0x01: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": несоответствие количества ТС"; break;
                    case 0x02: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": несоответствие количества ТИ"; break;
                    case 0x03: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования некорректное устройство"; break;
                    case 0x04: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования"; break;
                    case 0x05: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (не совпадает количество ТС)"; break;
                    case 0x06: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (не совпадает количество ТИ)"; break;
                    case 0x07: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (не совпадает количество ТУ)"; break;
                    case 0x08: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (типы устройств не совпадают)"; break;
                    case 0x09: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (параметры ТС не совпадают)"; break;
                    case 0x0A: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (параметры ТИ не совпадают)"; break;
                    case 0x0B: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка резервирования (параметры ТС опроса не совпадают)"; break;
                    case 0x0C: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": порт занят"; break;
                    default: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name; break;
                }

                return result;
            }
            else if (ex_error == 0x09)
            {
                // A zero obj_error marks a count limit chosen by in_error. A non-zero obj_error is
                // shown as the out-of-range address itself; for example, obj_error 12 with
                // in_error 0x02 reports address 12.
                if (obj_error == 0x0)
                {
                    switch (in_error)
                    {
                        case 0x00: result = "Количество ТИ превышает допустимое"; break;
                        case 0x01: result = "Количество ТC превышает допустимое"; break;
                        case 0x03: result = "Количество ТC опроса превышает допустимое"; break;
                        case 0x04: result = "Количество ТУ превышает допустимое"; break;
                        default: result = "Неизвестная ошибка"; break;
                    }
                }
                else
                {
                    switch (in_error)
                    {
                        case 0x02: result = $"Адрес ТИ выходит за допустимое значение ({obj_error})"; break;
                        case 0x04: result = $"Адрес ТС выходит за допустимое значение ({obj_error})"; break;
                        default: result = "Неизвестная ошибка"; break;
                    }
                }

                return result;
            }
            else if (ex_error == 0x0A)
            {
                // The parameter index is built from two bytes as (obj_error << 8) + in_error,
                // counted only among parameters flagged IsTi. For example, obj_error 1 and
                // in_error 5 give index 261.
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTi).ToList()[((obj_error << 8) + in_error)].Name +
                    ": недопустимый адрес";
            }
            else if (ex_error == 0x0B)
            {
                // Uses the same index as group 0x0A, with the text for a repeated address.
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTi).ToList()[((obj_error << 8) + in_error)].Name +
                    ": адрес повторяется";
            }
            else if (ex_error == 0x0C)
            {
                // Groups 0x0C and 0x0D use the same two-byte index, but count it among parameters
                // flagged IsTs instead of IsTi.
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTs).ToList()[(obj_error << 8) + in_error].Name +
                    ": недопустимый адрес";
            }
            else if (ex_error == 0x0D)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTs).ToList()[(obj_error << 8) + in_error].Name +
                    ": адрес повторяется";
            }
            else if (ex_error == 0x0E)
            {
                // In groups 0x0E to 0x12 the device index comes from in_error rather than
                // obj_error, and obj_error is shown as the device type.
                return $"Ошибка настройки устройства - {_vm.Devices.ListDevices[in_error].Name}: (тип - {obj_error}) установлены биты за пределами максимального кол-ва ТС для устройства (индекс - {param_error})";
            }
            else if (ex_error == 0x0F)
            {
                return $"Ошибка настройки устройства - {_vm.Devices.ListDevices[in_error].Name}: (тип - {obj_error}) количество обьявленных ТС не равно чем установленных бит ({param_error})";
            }
            else if (ex_error == 0x10)
            {
                return $"Ошибка настройки устройства - {_vm.Devices.ListDevices[in_error].Name}: (тип - {obj_error}) установлены биты за пределами максимального кол-ва ТИ для устройства ({param_error})";
            }
            else if (ex_error == 0x11)
            {
                return $"Ошибка настройки устройства - {_vm.Devices.ListDevices[in_error].Name}: (тип - {obj_error}) количество обьявленных ТИ не равно чем установленных бит ({param_error})";
            }
            else if (ex_error == 0x12)
            {
                // The unsupported-type text includes the device type but not param_error.
                return $"Ошибка настройки устройства - {_vm.Devices.ListDevices[in_error].Name}: (тип - {obj_error}) не поддерживается";
            }
            else if (ex_error == 0x13)
            {
                // Two-level lookup: in_error picks the device, and obj_error indexes that device's
                // own IsTi parameters, not the addressing list.
                return "Ошибка параметра устройства - " +
                    _vm.Devices.ListDevices[in_error].Name + " " +
                    _vm.Devices.ListDevices[in_error].Parameters.Where(x => x.IsTi).ToList()[obj_error].Name + ": не назначена группа";
            }
            else if (ex_error == 0x14)
            {
                // Same as group 0x13, but over the device's IsTs parameters.
                return "Ошибка параметра устройства - " +
                _vm.Devices.ListDevices[in_error].Name + " " +
                _vm.Devices.ListDevices[in_error].Parameters.Where(x => x.IsTs).ToList()[obj_error].Name + ": не назначена группа";
            }
            else if (ex_error == 0x15)
            {
                // Groups 0x15 to 0x17 use the IsTi addressing index of group 0x0A with texts about
                // groups. Groups 0x18 and 0x19 do the same over IsTs parameters.
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTi).ToList()[((obj_error << 8) + in_error)].Name +
                    ": недопустимая группа";
            }
            else if (ex_error == 0x16)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTi).ToList()[((obj_error << 8) + in_error)].Name +
                    ": недопустимая группа";
            }
            else if (ex_error == 0x17)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTi).ToList()[((obj_error << 8) + in_error)].Name +
                    ": недопустимая группа (тип не определен)";
            }
            else if (ex_error == 0x18)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTs).ToList()[(obj_error << 8) + in_error].Name +
                    ": недопустимая группа";
            }
            else if (ex_error == 0x19)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTs).ToList()[(obj_error << 8) + in_error].Name +
                    ": недопустимая группа (тип не определен)";
            }
            else if (ex_error == 0x1A)
            {
                switch (in_error)
                {
                    // As in group 0x08, in_error is the sub-code and the device is looked up by
                    // obj_error.
                    case 0x00: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name; break;
                    case 0x01: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": количество ТС опроса не равно нулю"; break;
                    case 0x02: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": ошибка порта"; break;
                    case 0x03: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": адрес канального уровня больше заявленного"; break;
                    case 0x04: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name + ": адрес ASDU больше заявленного"; break;
                    default: result = "Ошибка настройки устройства - " + _vm.Devices.ListDevices[obj_error].Name; break;
                }

                return result;
            }
            else if (ex_error == 0x1B)
            {
                // Groups 0x1B and 0x1C index only parameters flagged IsTsOprosa, again as
                // (obj_error << 8) + in_error.
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTsOprosa).ToList()[(obj_error << 8) + in_error].Name +
                    ": недопустимый адрес";
            }
            else if (ex_error == 0x1C)
            {
                return "Ошибка параметра устройства - " +
                    _vm.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTsOprosa).ToList()[(obj_error << 8) + in_error].Name +
                    ": адрес повторяется";
            }

            // Every branch above returns, so this is reached only when no fixed code and no group
            // matched, and result is then always empty.
            if (!string.IsNullOrEmpty(result))
                return result;

            // Reached for error 0, for a low byte with no group (such as 0x01 with upper bytes
            // set), and for any low byte above 0x1C.
            return Localization.UnknownError;
        }
    }
}
