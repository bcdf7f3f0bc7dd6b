/*
 * Runs the IEC 60870-5-104 link layer over a TCP client connection: it frames outgoing ASDUs as
 * I-frames, acknowledges incoming ones with S-frames and exchanges U-frames to start, stop and
 * test data transfer. Received frames enter through PacketReceived, which restarts the idle timer
 * and dispatches by frame type. Decoded ASDUs are then routed by type identification to one of
 * several events. The 15-bit counters Ns, Nr and NrLastConfirm are shared by the send methods, the
 * receive path and the timer callbacks. An ASDU sent before STARTDT is confirmed waits in
 * _needSendCommand and goes out when STARTDTcon arrives.
 */
using Connection.ConnectionServices;
using Connection.Protocols.IEC101;
using System;
using System.Text;
using System.Timers;

namespace Connection.Protocols.IEC104
{
    public class IEC104 : Protocol, IAsduProtocol
    {
        private AsduSettings _asduSettings;
        private Iec104Settings _iec104Settings;

        /// <summary>
        /// Nr counts I-frames received in order, Ns counts I-frames sent, and NrLastConfirm is the
        /// Nr last reported to the peer; Nr minus NrLastConfirm is how many received frames are
        /// still unacknowledged.
        /// </summary>
        private ushort _nr;
        private ushort _ns;
        private ushort _nrLastConfirm;

        /// <summary>
        /// t1 waits for a confirmation and disconnects when it lapses, t2 delays the
        /// acknowledgement of received I-frames, and t3 sends a test frame after a quiet period;
        /// all three fire once per start.
        /// </summary>
        private Timer t1;
        private Timer t2;
        private Timer t3;

        /// <summary>
        /// The last ASDU passed to SendAsdu, used to match replies in EnergoServiceCommandReceived.
        /// </summary>
        private Asdu _sendAsdu;

        /// <summary>
        /// The last frame built by SendAsdu; nothing clears it, so SendCommand and each later
        /// STARTDTcon send the same bytes again, with the Ns and Nr fixed when it was built.
        /// </summary>
        private ApciPacket _needSendCommand;

        /// <summary>
        /// True until STARTDT is agreed in either direction, and true again after STOPDT or Close;
        /// while it is true, sends begin with STARTDTact instead of data.
        /// </summary>
        private bool needStart = true;

        public event EventHandler<IEC101.IEC101PacketEventArgs> EnergoServiceCommandReceivedEvent;
        /// <summary>
        /// Adds and removes handlers on EnergoServiceCommandReceivedEvent, so both names share one
        /// delegate.
        /// </summary>
        public event EventHandler<IEC101.IEC101PacketEventArgs> BrameNiaCommandReceivedEvent { add => EnergoServiceCommandReceivedEvent += value; remove => EnergoServiceCommandReceivedEvent -= value; }
        public event EventHandler<IEC101.IEC101PacketEventArgs> MeasuredReceivedEvent;
        public event EventHandler<IEC101.IEC101PacketEventArgs> TuCommandReceivedEvent;
        public event EventHandler<IEC101.IEC101PacketEventArgs> SpCommandReceivedEvent;
        public event EventHandler<IEC101.IEC101PacketEventArgs> SynchronizationCommandReceivedEvent;

        public AsduSettings asduSettings { get => _asduSettings; set => _asduSettings = value; }

        public Iec104Settings iec104Settings { get => _iec104Settings; set => _iec104Settings = value; }

        /// <summary>
        /// The setters keep 15 bits, so incrementing past 0x7FFF wraps: ++Ns with Ns at 0x7FFF
        /// stores 0x8000 &amp; 0x7FFF = 0.
        /// </summary>
        private ushort Nr { get => _nr; set => _nr = (ushort)(value & 0x7FFF); }
        private ushort Ns { get => _ns; set => _ns = (ushort)(value & 0x7FFF); }
        private ushort NrLastConfirm { get => _nrLastConfirm; set => _nrLastConfirm = (ushort)(value & 0x7FFF); }

        public byte tryReceiveCount = 0;

        public byte maxNotAnswerReceive = 3;

        /// <summary>
        /// Timer intervals are the settings' seconds times 1000 ms, so T1 15 gives 15000; the other
        /// methods reapply the current settings each time they restart a timer.
        /// </summary>
        public IEC104(AsduSettings asduSettings, Iec104Settings iec104Settings) : base(new TcpIPClientConnectionService())
        {
            _asduSettings = asduSettings;
            _iec104Settings = iec104Settings;

            t1 = new Timer(_iec104Settings.T1 * 1000);
            t1.AutoReset = false;
            t1.Elapsed += (sender, e) =>
            {
                Disconnect();
            };

            t2 = new Timer(_iec104Settings.T2 * 1000);
            t2.AutoReset = false;
            t2.Elapsed += (sender, e) =>
            {
                SendSFormat();
            };

            t3 = new Timer(_iec104Settings.T3 * 1000);
            t3.AutoReset = false;
            t3.Elapsed += (sender, e) =>
            {
                SendUFormatAct(ApciUFormatType.TESTFRact);
            };
        }

        /// <summary>
        /// SendSFormat sends nothing when every received frame is already acknowledged, so this
        /// acknowledges any backlog before asking the peer to stop; setting needStart makes the
        /// next SendAsdu issue STARTDTact.
        /// </summary>
        public override void Stop()
        {
            needStart = true;

            uint fullNr = GetFullNr();

            if (fullNr - NrLastConfirm >= 0)
            {
                SendSFormat();
            }

            Send(new ApciPacket(ApciUFormatType.STOPDTact));
        }

        /// <summary>
        /// Returns the link to its start state: timers halted, counters at zero and STARTDT
        /// required again. Disconnected calls it.
        /// </summary>
        public void Close()
        {
            needStart = true;
            t1.Stop();
            t2.Stop();
            t3.Stop();
            Nr = 0;
            NrLastConfirm = 0;
            Ns = 0;
        }

        protected void Disconnect()
        {
            connectionService.Close();
        }

        protected override void Disconnected()
        {
            Close();
        }

        /// <summary>
        /// Any frame of any format counts as activity, so t3 is restarted before dispatch and a
        /// TESTFRact goes out only after T3 seconds of silence.
        /// </summary>
        protected override void PacketReceived(byte[] data)
        {
            t3.Stop();
            t3.Interval = _iec104Settings.T3 * 1000;
            t3.Start();

            switch (ApciPacket.AnalyzePacketType(data))
            {
                case ApciPacketType.IFormat:
                    IFormatReceived(data);
                    break;
                case ApciPacketType.SFormat:
                    SFormatReceived(data);
                    break;
                case ApciPacketType.UFormat:
                    UFormatReceived(data);
                    break;
            }
        }

        /// <summary>
        /// Raised only for a reply whose type matches the last sent ASDU, and only when that ASDU
        /// was an activation. When nothing has been sent, the lifted null comparison is false and
        /// the reply is dropped.
        /// </summary>
        private void EnergoServiceCommandReceived(Asdu asdu)
        {
            if (asdu.TypeId == _sendAsdu?.TypeId && _sendAsdu.COT.COT == Asdu.CaseOfTransmitionEnum.Activation)
            {

                EnergoServiceCommandReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.EnergoServiceData, asdu, ""));
            }
        }

        private void MeasuredReceived(Asdu asdu)
        {
            MeasuredReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.MeaseredValues, asdu, ""));
        }

        private void TuCommandReceived(Asdu asdu)
        {
            TuCommandReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.TuCommand, asdu, ""));
        }

        private void SpCommandReceived(Asdu asdu)
        {
            SpCommandReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.SpCommand, asdu, ""));
        }

        /// <summary>
        /// The negative bit of the cause of transmission decides between the error and success
        /// variants of the same event.
        /// </summary>
        private void SynchronizationCommandReceived(Asdu asdu)
        {
            if (asdu.COT.Negative)
            {
                SynchronizationCommandReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.TimeSynchError, asdu, ""));
            }
            else
            {
                SynchronizationCommandReceivedEvent?.Invoke(null, new IEC101.IEC101PacketEventArgs(IEC101.IEC101ReceivedType.TimeSynchSuccess, asdu, ""));
            }
        }

        private void UFormatReceived(byte[] data)
        {
            ApciUPacket packet = new ApciUPacket(data);

            switch (packet.type)
            {
                // The peer started data transfer itself; confirming it lets SendAsdu send
                // directly.
                case ApciUFormatType.STARTDTact:
                    needStart = false;
                    Send(new ApciPacket(ApciUFormatType.STARTDTcon));
                    break;
                // This confirms our STARTDTact. The queued frame is sent here directly, without
                // restarting t1 or moving NrLastConfirm as SendPacket does.
                case ApciUFormatType.STARTDTcon:
                    t1.Stop();

                    needStart = false;

                    if (_needSendCommand != null)
                    {
                        Send(_needSendCommand);
                        ++Ns;
                    }
                    break;
                case ApciUFormatType.STOPDTact:
                    needStart = true;
                    Send(new ApciPacket(ApciUFormatType.STOPDTcon));
                    break;
                // Stopping t1 and t2 keeps a pending timeout or acknowledgement from firing after
                // transfer has stopped.
                case ApciUFormatType.STOPDTcon:
                    needStart = true;
                    t1.Stop();
                    t2.Stop();
                    break;
                case ApciUFormatType.TESTFRact:
                    Send(new ApciPacket(ApciUFormatType.TESTFRcon));
                    break;
                case ApciUFormatType.TESTFRcon:
                    t1.Stop();
                    break;
            }
        }

        private void SFormatReceived(byte[] data)
        {
            ApciSPacket packet = new ApciSPacket(data);

            // When the peer's receive count equals Ns, every sent I-frame is acknowledged. For
            // example, after three sends Ns is 3: an S-frame with Nr 3 stops t1, while Nr 2 leaves
            // it running.
            if (Ns == packet.Nr)
            {
                t1.Stop();
            }
        }

        private void IFormatReceived(byte[] data)
        {
            ApciIPacket packet = new ApciIPacket(data);
            Asdu asdu = new Asdu(_asduSettings, packet.Data);

            if (Ns == packet.Nr)
            {
                t1.Stop();
            }


            // Nr advances only for the frame in sequence; an out-of-order frame is still analyzed
            // below but not counted.
            if (Nr == packet.Ns)
            {
                ++Nr;
            }

            // t2 restarts on each I-frame, so an S-frame goes out T2 seconds after the last one
            // unless W frames arrive first.
            t2.Stop();
            t2.Interval = _iec104Settings.T2 * 1000;
            t2.Start();

            uint k = GetFullNr();

            // With W 8, NrLastConfirm 0 and Nr reaching 8 give 8 - 0 >= 8, so one S-frame
            // acknowledges all eight.
            if (k - NrLastConfirm >= _iec104Settings.W)
            {
                SendSFormat();
            }

            AnalyzeIPacket(asdu);
        }

        /// <summary>
        /// Treats Nr as wrapped past 0x7FFF when it is below NrLastConfirm and no more than W. For
        /// example, NrLastConfirm 0x7FFC, Nr 3 and W 8 give 3 + 0x7FFF = 32770.
        /// </summary>
        private uint GetFullNr()
        {
            return NrLastConfirm > Nr && Nr <= _iec104Settings.W ? Nr + 0x7FFFu : Nr;
        }

        /// <summary>
        /// Monitoring types and both interrogation commands go to MeasuredReceived, commands to
        /// TuCommandReceived and set-points to SpCommandReceived; a type not listed raises no
        /// event.
        /// </summary>
        private void AnalyzeIPacket(Asdu asdu)
        {
            switch (asdu.TypeId)
            {
                case Asdu.TypeIdentification.SingleIndication:
                case Asdu.TypeIdentification.SingleIndicationWith24BitTimestamp:
                case Asdu.TypeIdentification.SingleIndicationWith56BitTimestamp:
                case Asdu.TypeIdentification.DoubleIndication:
                case Asdu.TypeIdentification.DoubleIndicationWith24BitTimestamp:
                case Asdu.TypeIdentification.DoubleIndicationWith56BitTimestamp:
                case Asdu.TypeIdentification.StepPosition:
                case Asdu.TypeIdentification.StepPositionWith24BitTimestamp:
                case Asdu.TypeIdentification.StepPositionWith56BitTimestamp:
                case Asdu.TypeIdentification.BitString:
                case Asdu.TypeIdentification.BitStringWith24BitTimestamp:
                case Asdu.TypeIdentification.BitStringWith56BitTimestamp:
                case Asdu.TypeIdentification.NormalizedMeasuredValue:
                case Asdu.TypeIdentification.NormalizedMeasuredValueWith24BitTimestamp:
                case Asdu.TypeIdentification.NormalizedMeasuredValueWith56BitTimestamp:
                case Asdu.TypeIdentification.ScaledMeasuredValue:
                case Asdu.TypeIdentification.ScaledMeasuredValueWith24BitTimestamp:
                case Asdu.TypeIdentification.ScaledMeasuredValueWith56BitTimestamp:
                case Asdu.TypeIdentification.FloatMeasuredValue:
                case Asdu.TypeIdentification.FloatMeasuredValueWith24BitTimestamp:
                case Asdu.TypeIdentification.FloatMeasuredValueWith56BitTimestamp:
                case Asdu.TypeIdentification.IntegratedTotal:
                case Asdu.TypeIdentification.IntegratedTotalWith24BitTimestamp:
                case Asdu.TypeIdentification.IntegratedTotalWith56BitTimestamp:
                case Asdu.TypeIdentification.ProtectionInfoWith24BitTimestamp:
                case Asdu.TypeIdentification.ProtectionInfoWith56BitTimestamp:
                case Asdu.TypeIdentification.ProtectionStartPackedEventWith24BitTimestamp:
                case Asdu.TypeIdentification.ProtectionStartPackedEventWith56BitTimestamp:
                case Asdu.TypeIdentification.ProtectionTrippingPackedEventWith24BitTimestamp:
                case Asdu.TypeIdentification.ProtectionTrippingPackedEventWith56BitTimestamp:
                    MeasuredReceived(asdu);
                    break;
                case Asdu.TypeIdentification.SingleCommand:
                case Asdu.TypeIdentification.DoubleCommand:
                    TuCommandReceived(asdu);
                    break;
                case Asdu.TypeIdentification.NormalizedSetPointCommand:
                case Asdu.TypeIdentification.ScaledSetPointCommand:
                case Asdu.TypeIdentification.FloatSetPointCommand:
                    SpCommandReceived(asdu);
                    break;
                case Asdu.TypeIdentification.InterrogationCommand:
                    MeasuredReceived(asdu);
                    break;
                case Asdu.TypeIdentification.EnergyInterrogationCommand:
                    MeasuredReceived(asdu);
                    break;
                case Asdu.TypeIdentification.SynchronizationCommand:
                    SynchronizationCommandReceived(asdu);
                    break;
                case Asdu.TypeIdentification.EnergoServiceCommand:
                    EnergoServiceCommandReceived(asdu);
                    break;
            }
        }

        /// <summary>
        /// Sends the queued I-frame, agreeing the start of data transfer first when it is not agreed yet.
        /// </summary>
        public void SendCommand()
        {
            // Returns at once when SendAsdu has not yet queued a frame.
            if (_needSendCommand == null) return;
            if (needStart) SendUFormatAct(ApciUFormatType.STARTDTact);
            else SendPacket(_needSendCommand);
        }

        /// <summary>
        /// Sends an I-frame now: t1 waits for its acknowledgement, and since the frame carries Nr it
        /// acknowledges everything received, so t2 stops and NrLastConfirm catches up.
        /// </summary>
        public void SendPacket(ApciPacket pack)
        {
            t1.Stop();
            t1.Interval = _iec104Settings.T1 * 1000;
            t1.Start();
            t2.Stop();
            Send(pack);
            ++Ns;
            NrLastConfirm = Nr;
        }

        /// <summary>
        /// The station sends its data unasked once data transfer is started: starts it when it is not
        /// started yet, otherwise acknowledges what has come in.
        /// </summary>
        public void GetUserData()
        {
            if (needStart) SendUFormatAct(ApciUFormatType.STARTDTact);
            else SendSFormat();
        }

        /// <summary>
        /// Sends only when received frames are unacknowledged. For example, Nr 5 with NrLastConfirm
        /// 5 sends nothing and leaves t2 stopped, while Nr 7 sends an S-frame carrying 7 and rearms
        /// t2.
        /// </summary>
        public void SendSFormat()
        {
            t2.Stop();
            uint k = GetFullNr();
            if (NrLastConfirm < k)
            {
                t2.Interval = _iec104Settings.T2 * 1000;
                t2.Start();
                NrLastConfirm = Nr;

                Send(new ApciPacket(Nr));
            }
        }

        /// <summary>
        /// t1 is armed before sending, so a missing confirmation disconnects after T1 seconds;
        /// STARTDTcon and TESTFRcon stop it.
        /// </summary>
        public void SendUFormatAct(ApciUFormatType type)
        {
            t1.Stop();
            t1.Interval = _iec104Settings.T1 * 1000;
            t1.Start();
            Send(new ApciPacket(type));
        }

        /// <summary>
        /// Applies the current ASDU settings and builds the I-frame with Ns and Nr as they are now.
        /// Before STARTDT only STARTDTact goes out and the frame follows on STARTDTcon; otherwise
        /// the frame is sent at once, as SendPacket would send it.
        /// </summary>
        public void SendAsdu(Asdu asdu)
        {
            _sendAsdu = asdu;
            asdu.asduSettings = _asduSettings;
            _needSendCommand = new ApciPacket(Ns, Nr, asdu.GetBytes());
            if (needStart) // Если не согласовали старт
            {
                SendUFormatAct(ApciUFormatType.STARTDTact);
            }
            else
            {
                t1.Stop();
                t1.Interval = _iec104Settings.T1 * 1000;
                t1.Start();
                t2.Stop();
                Send(_needSendCommand);
                ++Ns;
                NrLastConfirm = Nr;
            }
        }

        /// <summary>
        /// Both framing hooks hand the work to static ApciPacket helpers.
        /// </summary>
        public override int FindStartPacket(byte[] data, int index)
        {
            return ApciPacket.AnalyzeStartPacket(data, index);
        }

        public override PacketResult AnalyzePacket(byte[] data)
        {
            return ApciPacket.AnalyzePacket(data);
        }
    }
}
