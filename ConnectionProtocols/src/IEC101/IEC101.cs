/*
 * Drives the primary-station side of the link exchange. Synchronization, SendAsdu and GetUserData
 * each store one pending frame in _needSendCommand and hand it to SendCommand. While readOldData
 * is set, SendCommand first polls the device, and each reply, arriving through PacketReceived,
 * drives ReadOldReceived until polling ends and the pending frame goes out. Otherwise the frame is
 * sent at once, and replies are reported through the Received event. Every send records the frame
 * in _sendPacket, which later replies are checked against, and restarts a 1.5 s answer timer that
 * any received frame stops.
 */
using System;
using System.Timers;
using Es.IO.Usb;
using System.Threading;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.FT12;
using Connection.Properties;


namespace Connection.Protocols.IEC101
{
    public class IEC101 : Protocols.FT12.FT1_2, IAsduProtocol
    {
        /// <summary>
        /// Holds the moment the latest synchronization ASDU was built; Synchronization and
        /// SendSynchronization both refresh it.
        /// </summary>
        private DateTime _sendTime;
        public DateTime SendTime { get { return _sendTime; } }

        /// <summary>
        /// Replies that carry a synchronization or BrameNia ASDU are matched against this ASDU's
        /// type and its Activation cause.
        /// </summary>
        Asdu _sendAsdu;
        /// <summary>
        /// _needSendCommand is a single pending slot, so a new request overwrites an unsent one.
        /// _needSendTypeId tells SendNextCommand whether to rebuild the frame as a freshly stamped
        /// synchronization.
        /// </summary>
        Asdu.TypeIdentification _needSendTypeId;
        FT12Packet _needSendCommand;

        FT12Packet _sendPacketOld;
        /// <summary>
        /// _sendPacket is a copy of the frame last written to the link, and every reply is
        /// classified against it. _sendPacketOld keeps the frame before it so the next control byte
        /// can continue the FCB sequence.
        /// </summary>
        FT12Packet _sendPacket;
        FT12Packet _receivePacket;

        AsduSettings _asduSettings;
        public AsduSettings asduSettings { get { return _asduSettings; } set { _asduSettings = value; } }

        public bool notReceivedTimerEnable = false;
        private System.Timers.Timer notReceivedTimer;

        private System.Timers.Timer notAnswerTimer;
        public byte maxNotAnswerReceive = 3;
        public byte tryReceiveCount = 0;

        bool goodReceived = false;
        string notify;
        /// <summary>
        /// receivedType is reset to None for every reply and filled in by the handlers.
        /// receivedObject carries the time or ASDU that goes with it.
        /// </summary>
        IEC101ReceivedType receivedType = IEC101ReceivedType.None;
        object receivedObject = null;

        /// <summary>
        /// When true, the next SendCommand first drains the device with up to six polls. It starts
        /// true and is set again by Stop and by the silence timer.
        /// </summary>
        public bool readOldData { get; set; }
        int readOldDataCount;

        /// <summary>
        /// Raised with a null sender, and only for replies that arrive while readOldData is false.
        /// </summary>
        public event EventHandler<IEC101PacketEventArgs> Received;

        public IEC101(AsduSettings AsduSettings)
        {

            _asduSettings = AsduSettings;
            readOldData = true;
            // notReceivedTimerEnable may be set after the constructor runs, so this timer is always
            // created here; the Stop and PacketReceived guards decide whether it runs.
            notReceivedTimer = new System.Timers.Timer(1000);
            // Elapsed runs on a thread-pool thread, so both tick handlers change shared fields
            // alongside the receive path.
            this.notReceivedTimer.Elapsed += new ElapsedEventHandler((o, e) => { notReceivedTimerTick(); });

            notAnswerTimer = new System.Timers.Timer(1500);
            this.notAnswerTimer.Elapsed += new ElapsedEventHandler((o, e) => { notAnswerTimerTick(); });

        }

        public override void Stop()
        {
            if (notReceivedTimerEnable == true) notReceivedTimer.Stop();
            notAnswerTimer.Stop();

            // The first command after a restart begins with the polling drain again.
            readOldData = true;

            connectionService.Close();
        }

        /// <summary>
        /// Fires after one second without any received frame, because PacketReceived restarts it.
        /// With AutoReset left on, it fires again every further second of silence. It re-arms the
        /// drain so buffered data is read before the next command.
        /// </summary>
        private void notReceivedTimerTick()
        {
            readOldData = true;
            readOldDataCount = 0;
        }

        private void notAnswerTimerTick()
        {
            tryReceiveCount++;

            // With the default of 3, a silent device gets the original frame plus resends at 1.5 s
            // and 3 s. At 4.5 s the no-response error is logged, the counter resets and retries
            // stop. When maxNotAnswerReceive is 0 this test is true on every tick, so each tick
            // logs and resends while the timer keeps running.
            if (tryReceiveCount >= maxNotAnswerReceive)
            {
                tryReceiveCount = 0;
                LogEvent(new LogEventArgs("IEC101", LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format(Localization.IedNoResponds)));
                if (maxNotAnswerReceive != 0) notAnswerTimer.Stop();
                else ReSend();
            }
            else ReSend();
        }

        protected override void PacketReceived(byte[] data)
        {
            // Restarting on each frame makes the timer measure silence since the last reply.
            if (notReceivedTimerEnable == true)
            {
                notReceivedTimer.Stop();
                notReceivedTimer.Start();
            }

            // Any reply ends the wait for an answer, so the retry timer and its counter are
            // cleared before the frame is checked.
            notAnswerTimer.Stop();
            tryReceiveCount = 0;
            notify = null;
            goodReceived = false;
            receivedType = IEC101ReceivedType.None;

            // The frame is parsed with the configured address width. A frame that fails any check
            // comes back empty, with function code 0 and null userData.
            _receivePacket = new FT12Packet(ft12Settings.AddressChannelLevelLength, data);

            // Every classification below depends on _sendPacket, so a reply that arrives before
            // anything has been sent is ignored.
            if (_sendPacket == null) return;
            // IsGoodReceived sets and returns goodReceived. It is true only when this reply's
            // function code is a valid answer to the function code of _sendPacket.
            goodReceived = IsGoodReceived(_receivePacket.controlByte.FunctionCode);

            switch (_receivePacket.controlByte.FunctionCode)
            {
                case (byte)FunctionCode.ResetOfRemoteLink: //0 от первичной станции
                    // Если принято подтверждение на сброс
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.RequestStatusOfLink) //Если послан запрос статуса
                    {
                        // A positive reply is reported as RequestDataAllow only when it answers a
                        // status request.
                        receivedType = (goodReceived == true) ? IEC101ReceivedType.RequestDataAllow : IEC101ReceivedType.None;
                    }

                    break;
                case (byte)FunctionCode.USER_DATADATA_NOT_DELIVERED: //1 от первичной станции
                    receivedType = (goodReceived == true) ? IEC101ReceivedType.RequestDataReject : IEC101ReceivedType.None;
                    break;
                case (byte)FunctionCode.ACK: //8 от вторичной станции
                    // Only an ACK to a user-data request carries an ASDU to decode;
                    // userDataReceived fills receivedType and receivedObject from it.
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.REQUEST_FOR_USER_DATA) userDataReceived();
                    break;
                case (byte)FunctionCode.USER_DATADATA_NOT_AVAILABLE: //9 от вторичной станции
                    receivedType = (goodReceived == true) ? IEC101ReceivedType.DataNotAvailable : IEC101ReceivedType.None;
                    break;
                // Status and link-service replies leave receivedType at None but still reach the
                // polling or event step below.
                case (byte)FunctionCode.RESPOND_STATUS_OF_LINK: //11 от вторичной станции
                    break;
                case (byte)FunctionCode.LINK_SERVICE_NOT_FUNCTIONING: //14 от вторичной станции
                    break;
                case (byte)FunctionCode.LINK_SERVICE_NOT_IMPLEMENTED: //15 от вторичной станции
                    break;
            }

            // During the drain every reply advances ReadOldReceived, whatever its type, and
            // nothing is reported. Afterwards each reply raises Received, with type None when it
            // is not recognized.
            if (readOldData == true) ReadOldReceived(receivedType);
            else if (Received != null) Received(null, new IEC101PacketEventArgs(receivedType, receivedObject, notify));
        }

        private void userDataReceived()
        {
            if (_receivePacket.userData != null && _receivePacket.userData.Length != 0)
            {
                Asdu asdu;
                // A malformed ASDU is logged and dropped, and receivedType stays None for this
                // reply.
                try
                {
                    asdu = new Asdu(_asduSettings, _receivePacket.userData);
                }
                catch
                {
                    LogEvent(new LogEventArgs("", LogMessageStatus.BothLogAndStatus, LogMessageType.Error, string.Format(Localization.Iec101ParseAsduError))); //"Ошибка декодирования принятого АСДУ"
                    return;
                }

                // ASDU types other than these two are ignored.
                switch (asdu.TypeId)
                {
                    case Asdu.TypeIdentification.SynchronizationCommand:
                        SynchronizationCommandReceived(asdu);
                        break;
                    case Asdu.TypeIdentification.BrameNiaCommand:
                        BrameNiaCommandReceived(asdu);
                        break;
                }
            }
        }

        private void SynchronizationCommandReceived(Asdu asdu)
        {
            // A sporadic time message is accepted without reference to what was sent and without
            // checking goodReceived.
            if (asdu.COT.COT == Asdu.CaseOfTransmitionEnum.Sporadic)
            {
                Timestamp timestamp = new Timestamp56Bit(asdu.Data);
                receivedType = IEC101ReceivedType.TimeReceived;
                receivedObject = timestamp.DateTime;
            }

            else if (_sendAsdu != null)
            {
                // Other causes count only as the answer to our own Activation of the same type.
                // With no sent ASDU, goodReceived is cleared.
                if (asdu.TypeId == _sendAsdu.TypeId)
                {
                    if (_sendAsdu.COT.COT == Asdu.CaseOfTransmitionEnum.Activation)
                    {
                        if (asdu.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationConfirm && !asdu.COT.Negative)
                        {
                            Timestamp timestamp = new Timestamp56Bit(asdu.Data);

                            // A confirm without the negative flag is success. An Error cause or
                            // ActivationTerminate both report TimeSynchError, each with the time
                            // carried in the reply.
                            receivedType = (goodReceived == true) ? IEC101ReceivedType.TimeSynchSuccess : IEC101ReceivedType.None;
                            receivedObject = timestamp.DateTime;
                        }
                        else if ((Asdu.CaseOfTransmitionEnum)asdu.COT.GetByte() == Asdu.CaseOfTransmitionEnum.Error)
                        {
                            Timestamp timestamp = new Timestamp56Bit(asdu.Data);

                            receivedType = (goodReceived == true) ? IEC101ReceivedType.TimeSynchError : IEC101ReceivedType.None;
                            receivedObject = timestamp.DateTime;
                        }
                        else if (asdu.COT.COT == Asdu.CaseOfTransmitionEnum.ActivationTerminate)
                        {
                            Timestamp timestamp = new Timestamp56Bit(asdu.Data);

                            receivedType = (goodReceived == true) ? IEC101ReceivedType.TimeSynchError : IEC101ReceivedType.None;
                            receivedObject = timestamp.DateTime;
                        }
                    }
                }
            }
            else goodReceived = false;
        }

        private void BrameNiaCommandReceived(Asdu asdu)
        {
            // Data is reported only as the answer to our own Activation of the same type, and the
            // whole ASDU is passed on as receivedObject.
            if (_sendAsdu != null)
            {
                if (asdu.TypeId == _sendAsdu.TypeId)       //типы команд совпадают
                {
                    if (_sendAsdu.COT.COT == Asdu.CaseOfTransmitionEnum.Activation)  //команда имеет вид активации
                    {
                        receivedType = (goodReceived == true) ? IEC101ReceivedType.BrameNiaData : IEC101ReceivedType.None;
                        receivedObject = asdu;
                    }
                }
            }
            else goodReceived = false;
        }

        /// <summary>
        /// This method does not clear goodReceived itself. PacketReceived resets it first, so any
        /// pairing not listed here, including every status and link-service reply, yields false.
        /// </summary>
        private bool IsGoodReceived(byte functionCode)
        {
            switch (functionCode)
            {
                // The two primary-station reply codes accept the same three sent codes, and ACK
                // and USER_DATADATA_NOT_AVAILABLE share a second set.
                case (byte)FunctionCode.ResetOfRemoteLink: //0 от первичной станции
                    // Если принято подтверждение на сброс
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.ResetOfRemoteLink || //Если был сброс
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.USER_DATADATA_NOT_DELIVERED || //Если были получены данные
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.RequestStatusOfLink) //Если послан запрос статуса
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)FunctionCode.USER_DATADATA_NOT_DELIVERED: //1 от первичной станции
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.ResetOfRemoteLink || //Если был сброс
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.USER_DATADATA_NOT_DELIVERED || //Если были получены данные
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.RequestStatusOfLink) //Если послан запрос статуса
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)FunctionCode.ACK: //8 от вторичной станции
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.ACK || //Если был ACK
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.USER_DATA_WITH_CONFIRMATION || //Если был запрос о подтверждении получения данных
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.REQUEST_FOR_USER_DATA) //Если был запрос на получение данных
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)FunctionCode.USER_DATADATA_NOT_AVAILABLE: //9 от вторичной станции
                    if (_sendPacket.controlByte.FunctionCode == (byte)FunctionCode.ACK || //Если был ACK
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.USER_DATA_WITH_CONFIRMATION || //Если был запрос о подтверждении получения данных
                        _sendPacket.controlByte.FunctionCode == (byte)FunctionCode.REQUEST_FOR_USER_DATA) //Если был запрос на получение данных
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)FunctionCode.RESPOND_STATUS_OF_LINK: //11 от вторичной станции
                    break;
                case (byte)FunctionCode.LINK_SERVICE_NOT_FUNCTIONING: //14 от вторичной станции
                    break;
                case (byte)FunctionCode.LINK_SERVICE_NOT_IMPLEMENTED: //15 от вторичной станции
                    break;
            }

            return goodReceived;
        }

        public void ReadOldData()
        {
            // The count restarts and the first poll is sent; replies continue the sequence through
            // ReadOldReceived.
            readOldDataCount = 0;
            SendGetUserData();
        }

        public void ReadOldReceived(IEC101ReceivedType type)
        {
            // The count starts at 0 and grows by one per reply, so polls 2 to 6 go out as replies
            // 1 to 5 arrive, and the sixth reply ends the drain. A DataNotAvailable reply ends it
            // at once.
            if (readOldDataCount >= 5 || type == IEC101ReceivedType.DataNotAvailable)
            {
                // Clearing the flag first routes later replies to the Received event instead of
                // back into the drain.
                readOldData = false;
                SendNextCommand();
            }
            else
            {
                readOldDataCount++;
                SendGetUserData();
            }
        }

        public void SendNextCommand()
        {
            if (_needSendCommand != null)
            {
                // A pending synchronization is rebuilt rather than sent as stored, so its
                // timestamp reflects when it actually goes out after the drain, not when
                // Synchronization was called.
                if (_needSendTypeId == Asdu.TypeIdentification.SynchronizationCommand) SendSynchronization();
                else SendPacket(_needSendCommand);
            }
            // Clearing the slot keeps a later drain from sending the same frame a second time.
            _needSendCommand = null;
        }

        private void SendSynchronization()
        {
            // Copies the ticks of UtcNow into a DateTime of unspecified kind. Timestamp56Bit packs
            // it into seven bytes; for example, 56 s 789 ms becomes the millisecond field 56789.
            _sendTime = new DateTime(DateTime.UtcNow.Ticks);
            Timestamp timestamp = new Timestamp56Bit(_sendTime);

            var ads = new Asdu(_asduSettings, Asdu.TypeIdentification.SynchronizationCommand, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), timestamp.GetBytes());
            _sendAsdu = ads;

            SendPacket(GetPacket((byte)FunctionCode.UserData, ft12Settings.AddressChannelLevelArray, ads.GetBytes()));
        }

        public void SendCommand()
        {
            // Without the drain the stored frame is sent as it is, and _needSendCommand stays set;
            // only SendNextCommand clears it.
            if (readOldData == true) ReadOldData();
            else SendPacket(_needSendCommand);
        }

        public void GetUserData()
        {
            // The poll is queued like any command, and the default type id makes SendNextCommand
            // send it unchanged.
            _needSendCommand = GetPacket((byte)FunctionCode.RESPOND_STATUS_OF_LINK, ft12Settings.AddressChannelLevelArray);
            _needSendTypeId = default(Asdu.TypeIdentification);
            SendCommand();
        }

        public void SendGetUserData()
        {
            // Sends a poll immediately without touching the pending slot, so the drain can run
            // while a command waits.
            SendPacket(GetPacket((byte)FunctionCode.RESPOND_STATUS_OF_LINK, ft12Settings.AddressChannelLevelArray));
        }

        public void SendPacket(FT12Packet pack)
        {
            // The previous frame is kept so GetNextControlByte can continue the frame-count bit.
            // For a function code whose control byte has FCV set, FCB alternates 1, 0, 1 over
            // consecutive sends. A code without FCV gets a fresh control byte. The caller's frame
            // has its control byte replaced.
            if (_sendPacket != null) _sendPacketOld = _sendPacket.Clone();

            //Задание битов управления в FT1.2
            if (_sendPacketOld != null) pack.controlByte = GetNextControlByte(_sendPacketOld.controlByte, pack.controlByte.FunctionCode);

            // Clone re-parses the frame's bytes, so later changes to pack do not affect reply
            // matching.
            if (pack != null) _sendPacket = pack.Clone();

            // Restarting the timer gives each send a full 1.5 s to be answered.
            notAnswerTimer.Stop();
            notAnswerTimer.Start();

            Send(_sendPacket);
        }

        public void Synchronization()
        {
            _sendTime = new DateTime(DateTime.UtcNow.Ticks);
            Timestamp timestamp = new Timestamp56Bit(_sendTime);

            var ads = new Asdu(_asduSettings, Asdu.TypeIdentification.SynchronizationCommand, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), timestamp.GetBytes());
            _sendAsdu = ads;

            // The pending synchronization carries the current time. If the drain runs first,
            // SendNextCommand replaces it with a freshly stamped one.
            _needSendCommand = GetPacket((byte)FunctionCode.UserData, ft12Settings.AddressChannelLevelArray, ads.GetBytes());
            _needSendTypeId = Asdu.TypeIdentification.SynchronizationCommand;

            SendCommand();
        }

        public void SendAsdu(Asdu asdu)
        {
            // The settings are assigned before GetBytes is called, so the ASDU is serialized with
            // this protocol's settings.
            asdu.asduSettings = this._asduSettings;
            _sendAsdu = asdu;

            _needSendCommand = GetPacket((byte)FunctionCode.UserData, ft12Settings.AddressChannelLevelArray, asdu.GetBytes());
            // _sendAsdu is set before sending so that the reply to this ASDU can be matched
            // against it.
            _needSendTypeId = asdu.TypeId;

            SendCommand();
        }
    }
}
