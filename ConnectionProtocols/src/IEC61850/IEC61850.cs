/*
 * Implements an IEC 61850 client over an MMS base: it builds outgoing requests by wrapping an MMS
 * or ACSE PDU in presentation, session, COTP and TPKT layers, and decodes incoming TPKT frames
 * back up that same stack. Incoming bytes flow PacketReceived → a COTP handler →
 * SessionDataReceived → a presentation handler → AcseDataReceived or MmsDataReceived, and each
 * layer either raises its events or logs a parse error and stops. The request side and the receive
 * side share state: the COTP source reference and negotiated TPDU size, the DT reassembly buffer,
 * and LastRequest, which pairs each confirmed response or error with the one request most recently
 * sent. A caller first sends ConnectRequest, then InitiateRequest once the COTP connect confirm
 * arrives, and only then sends the directory and read services. Every event here is raised with a
 * null sender, so subscribers must take all their context from the event arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850
{
    public class IEC61850 : MMS.MMS
    {
        #region Servce or Events

        #region Transport service

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Положительное подтверждение установки Транспортного соединения.
        /// </summary>
        public event EventHandler<OSI.Transport.ConnectConfirmEventArgs> CotpConnectConfirmEvent;

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Отрицательное подтверждение установки Транспортного соединения
        /// </summary>
        public event EventHandler<OSI.Transport.ConnectConfirmEventArgs> CotpConnectConfirmErrorEvent;

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Запрос разъединения Транспортного соединения.
        /// </summary>
        public event EventHandler<OSI.Transport.DisconnectRequestEventArgs> CotpDisconnectedRequestEvent;

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Запрос разъединения Транспортного соединения с ошибкой
        /// </summary>
        public event EventHandler<OSI.Transport.DisconnectRequestEventArgs> CotpDisconnectedRequestErrorEvent;

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Сообщение от ошибки на Транспортном уровне
        /// </summary>
        public event EventHandler<OSI.Transport.ErrorPduEventArgs> CotpErrorPduEvent;

        /// <summary>
        /// events from [Транспортный уровень модели OSI] COTP
        /// Сообщение от ошибки на Транспортном уровне с ошибкой
        /// </summary>
        public event EventHandler<OSI.Transport.ErrorPduEventArgs> CotpErrorPduErrorEvent;

        #endregion

        #region Session service

        /// <summary>
        /// events from [Сеансовый уровень модели OSI] 
        /// Положительное подтверждение запроса на установку соединения.
        /// </summary>
        public event EventHandler<OSI.Session.SessionAcceptEventArgs> SessionAcceptEvent;

        /// <summary>
        /// events from [Сеансовый уровень модели OSI] 
        /// Положительное подтверждение запроса на установку соединения с ошибкой
        /// </summary>
        public event EventHandler<OSI.Session.SessionAcceptEventArgs> SessionAcceptErrorEvent;

        /// <summary>
        /// events from [Сеансовый уровень модели OSI] 
        /// Отказ от запроса на установку сеанса связи.
        /// </summary>
        public event EventHandler<OSI.Session.SessionAbortEventArgs> SessionAbortEvent;

        /// <summary>
        /// events from [Сеансовый уровень модели OSI] 
        /// Отказ от запроса на установку сеанса связи с ошибкой
        /// </summary>
        public event EventHandler<OSI.Session.SessionAbortEventArgs> SessionAbortErrorEvent;

        #endregion

        #region Presentation

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Положительное подтверждение запроса на установку соединения.
        /// </summary>
        public event EventHandler<OSI.Presentation.PresentationCpaEventArgs> PresentationCpaEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Положительное подтверждение запроса на установку соединения с ошибкой
        /// </summary>
        public event EventHandler<OSI.Presentation.PresentationCpaEventArgs> PresentationCpaErrorEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Отказ от запроса на установку сеанса связи.
        /// </summary>
        public event EventHandler<OSI.Presentation.PresentationCprEventArgs> PresentationCprEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Отказ от запроса на установку сеанса связи.
        /// </summary>
        public event EventHandler<OSI.Presentation.PresentationCprEventArgs> PresentationCprErrorEvent;

        #endregion

        #region ACSE

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Положительное подтверждение запроса на установку соединения.
        /// </summary>
        public event EventHandler<OSI.ACSE.AcseAareEventArgs> AcseAareEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Положительное подтверждение запроса окончания ассоциации с ошибкой.
        /// </summary>
        public event EventHandler<OSI.ACSE.AcseAareEventArgs> AcseAareErrorEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Подтверждение запроса на завершение ассоциации
        /// </summary>
        public event EventHandler<OSI.ACSE.AcseReleaseResponseEventArgs> ReleaseResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Сообщение от ошибки на Кооперативном уровне
        /// </summary>
        public event EventHandler<OSI.ACSE.AcseAbortEventArgs> AbortEvent;

        #endregion

        #region MMS

        #region Специфические услуги МЭК 61850

        public event EventHandler<ConfirmedRequestEventArgs> ConfirmedRequestEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ и это ответ, так же есть общий события,
        /// который приходит всегда
        /// </summary>
        public event EventHandler<ConfirmedResponseEventArgs> ConfirmedResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ от запроса GetServerDirectory
        /// </summary>
        public event EventHandler<GetNameListResponseEventArgs> GetServerDirectoryResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ от запроса GetLogicalDeviceDirectory
        /// </summary>
        public event EventHandler<GetNameListResponseEventArgs> GetLogicalDeviceDirectoryResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ от запроса GetLogicalNodeDirectory
        /// </summary>
        public event EventHandler<GetNameListResponseEventArgs> GetLogicalNodeDirectoryResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ от запроса GetVariableAccessAttributes
        /// </summary>
        public event EventHandler<GetVariableAccessAttributesResponseEventArgs> GetDataDirectoryResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Получен подтверждённый ответ от запроса Read
        /// </summary>
        public event EventHandler<ReadResponseEventArgs> GetDataValuesResponseEvent;

        #endregion

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Сообщение от ошибки на Кооперативном уровне
        /// </summary>
        public event EventHandler<ConfirmedErrorEventArgs> ConfirmedErrorEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Неподтверждённое сообщение
        /// </summary>
        public event EventHandler<UnconfirmedEventArgs> UnconfirmedEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Отказ от сообщения
        /// </summary>
        public event EventHandler<RejectEventArgs> RejectEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Запрос на отмену сообщения
        /// </summary>
        public event EventHandler<CancelRequestEventArgs> CancelRequestEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Ответ от отмены сообщения
        /// </summary>
        public event EventHandler<CancelResponseEventArgs> CancelResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Ошибка при отмене сообщения
        /// </summary>
        public event EventHandler<CancelErrorEventArgs> CancelErrorEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Запрос на установку виртуального контейнера (Инициализация протокола)
        /// </summary>
        public event System.EventHandler<InitiateRequestEventArgs> InitiateRequestEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Ответ на запрос об установку виртуального контейнера
        /// </summary>
        public event EventHandler<InitiateResponseEventArgs> InitiateResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Ошибка установки виртуального контейнера
        /// </summary>
        public event EventHandler<InitiateErrorEventArgs> InitiateErrorEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Запрос на завершение виртуального контейнера
        /// </summary>
        public event EventHandler<ConcludeRequestEventArgs> ConcludeRequestEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Запрос на завершение виртуального контейнера
        /// </summary>
        public event EventHandler<ConcludeResponseEventArgs> ConcludeResponseEvent;

        /// <summary>
        /// events from [Уровень представлений модели OSI]
        /// Ошибка завершения виртуального контейнера
        /// </summary>
        public event EventHandler<ConcludeErrorEventArgs> ConcludeErrorEvent;

        #endregion
        #endregion

        #region Private propetries
        /// <summary>
        /// Reassembly buffer for COTP DT user data: each DT appends to it, and it is emptied when a
        /// DT marked end-of-transmission hands the whole message to the session layer.
        /// </summary>
        public List<byte> ReceivedDataList { get; set; }
        private byte NrLastPacket { get; set; }
        /// <summary>
        /// The single outstanding confirmed request, holding its invoke ID and kind; responses and
        /// errors whose invoke ID differs from it are dropped, so only the latest request can be
        /// answered.
        /// </summary>
        private Iec61850Request LastRequest { get; set; }
        #endregion

        #region Cotp propetries
        /// <summary>
        /// Taken from each COTP connect confirm before that confirm is validated, so it holds the
        /// last received value even when the confirm is rejected.
        /// </summary>
        private ushort destinationReference { get; set; }
        /// <summary>
        /// Starts at 50 and is incremented by every ConnectRequest before it is sent, so the first
        /// connect request uses 51; connect confirms and disconnect requests are checked against
        /// the current value.
        /// </summary>
        public ushort cotpSourceReference { get; set; }
        public List<byte> srcTSAP { get; set; }
        public List<byte> dstTSAP { get; set; }
        /// <summary>
        /// Maximum TPDU size used to split every outgoing session PDU into COTP DT packets; it
        /// defaults to max8192 in the constructor and is replaced by the TPDU size parameter of an
        /// accepted connect confirm.
        /// </summary>
        private OSI.Transport.TpduSize cotpTpduSize { get; set; }
        #endregion

        #region Session propetries
        public List<byte> callingSessionSelector { get; set; }
        public List<byte> calledSessionSelector { get; set; }
        #endregion

        #region Presentation propetries
        public List<byte> callingPresentationSelector { get; set; }
        public List<byte> calledPresentationSelector { get; set; }
        #endregion

        #region ACSE properties
        /// <summary>
        /// Вызывающий титул объекта прикладного процесса
        /// </summary>
        public List<byte> callingApTitle { get; set; }

        /// <summary>
        /// Вызываемый титул объекта прикладного процесса
        /// </summary>
        public List<byte> calledApTitle { get; set; }

        /// <summary>
        /// Вызывающий квалификатор объекта прикладного процесса
        /// </summary>
        public byte callingAeQualifier { get; set; }

        /// <summary>
        /// Вызываемый квалификатор объекта прикладного процесса
        /// </summary>
        public byte calledAeQualifier { get; set; }

        #endregion

        #region Private methods
        /// <summary>
        /// Maps the requested edition to the MMS flavour; Edition2 gives iec61850ed2, and every
        /// other value falls back to iec61850ed1.
        /// </summary>
        private MMS.MmsTypeEnum GetMmsType(global::Connection.Protocols.IEC61850.Iec61850Edition edition)
        {
            if (edition == global::Connection.Protocols.IEC61850.Iec61850Edition.Edition2)
                return MMS.MmsTypeEnum.iec61850ed2;
            else
                return MMS.MmsTypeEnum.iec61850ed1;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The parameterless constructor defaults to Edition1.
        /// </summary>
        public IEC61850() : this(global::Connection.Protocols.IEC61850.Iec61850Edition.Edition1) { }

        /// <summary>
        /// Sets the MMS flavour and fills in the default addressing for each layer (TSAPs, session
        /// and presentation selectors, AP titles and AE qualifiers); all of these are public and
        /// can be replaced before ConnectRequest and InitiateRequest read them.
        /// </summary>
        public IEC61850(global::Connection.Protocols.IEC61850.Iec61850Edition edition)
        {
            this.MmsType = GetMmsType(edition);
            ReceivedDataList = new List<byte>();
            cotpSourceReference = 50;
            srcTSAP = new List<byte> { 0x00, 0x01 };
            dstTSAP = new List<byte> { 0x00, 0x01 };
            cotpTpduSize = global::Connection.Protocols.OSI.Transport.TpduSize.max8192;
            callingSessionSelector = new List<byte> { 0x00, 0x01 };
            calledSessionSelector = new List<byte> { 0x00, 0x01 };
            callingPresentationSelector = new List<byte> { 0x00, 0x00, 0x00, 0x01 };
            calledPresentationSelector = new List<byte> { 0x00, 0x00, 0x00, 0x01 };
            callingApTitle = new List<byte> { 0x2B, 0xCE, 0x0F, 0x6A };
            calledApTitle = new List<byte> { 0x2B, 0xCE, 0x0F, 0x6A };
            callingAeQualifier = 0x21;
            calledAeQualifier = 0x21;
        }
        #endregion

        #region Protocol Overrides
        public override void Stop()
        {
        }

        protected override void Disconnected()
        {
        }
        #endregion

        #region Packed Packet Overrides
        /// <summary>
        /// Locating the start of a frame is delegated to the TPKT analyser, because every packet
        /// this class receives arrives as a TPKT frame.
        /// </summary>
        public override int FindStartPacket(byte[] data, int index)
        {
            return OSI.Transport.Tpkt.AnalyzeStartPacket(data, index);
        }

        /// <summary>
        /// Classifies a buffer as a TPKT frame: null or empty gives None, a wrong leading byte or a
        /// nonzero reserved byte gives Fail, and otherwise the 16-bit big-endian length in bytes 2
        /// and 3 decides between Part, Over and Full.
        /// </summary>
        public override global::Connection.PacketResult AnalyzePacket(byte[] data)
        {
            if (data == null)
                return new PacketResult(AnalyzePacketResult.None);

            if (data.Length == 0)
                return new PacketResult(AnalyzePacketResult.None);

            if (data[0] != 0x03)
                return new PacketResult(AnalyzePacketResult.Fail);

            // Fewer than four bytes means the length field is not yet available, so the frame is
            // reported as partial with the bytes seen so far.
            if (data.Length < 4)
                return new PacketResult(AnalyzePacketResult.Part, data.Length);


            /*reserved*/
            if (data[1] != 0x00)
                return new PacketResult(AnalyzePacketResult.Fail);

            /*TPKT frame length in byte number*/
            UInt16 tpktLen = (UInt16)((data[2] << 8) + data[3]);


            // Worked example: with data[2] = 0x00 and data[3] = 0x16, tpktLen is 22; a 10-byte
            // buffer gives Part(10), a 30-byte buffer gives Over(22) so the first 22 bytes can be
            // split off, and a 22-byte buffer gives Full(22).
            if (tpktLen > data.Length)
                return new PacketResult(AnalyzePacketResult.Part, data.Length);

            if (tpktLen < data.Length)
                return new PacketResult(AnalyzePacketResult.Over, tpktLen);

            if (tpktLen == data.Length)
                return new PacketResult(AnalyzePacketResult.Full, tpktLen);

            // Unreachable in practice, because the three comparisons above cover every relation
            // between tpktLen and data.Length.
            return new PacketResult(AnalyzePacketResult.Fail);
        }

        /// <summary>
        /// Обработчик когда был получен пакет
        /// </summary>
        /// <param name="data">Полученные данные</param>
        protected override void PacketReceived(byte[] data)
        {
            string errors = string.Empty;
            // Skips the 4-byte TPKT header so that COTP parsing starts at the COTP length
            // indicator.
            List<byte> recData = data.Skip(4).ToList();

            OSI.Transport.CotpPdu pack = new OSI.Transport.CotpPdu();
            // This first parse only serves to learn the TPDU code; on failure the frame is logged
            // and discarded without raising any event.
            if (!pack.Parse(ref errors, ref recData))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - COTP PDU: {0}", errors));
                return;
            }

            // Parse receives the list by reference and may change it, so the COTP bytes are
            // rebuilt from the original frame and each handler below parses the whole TPDU from
            // its start.
            recData = data.Skip(4).ToList();

            // Only CC, DR, DT and ER TPDUs are handled; any other code is ignored silently.
            switch (pack.Code)
            {
                case OSI.Transport.TpduCode.CC:
                    CotpConnectConfirmReceived(recData);
                    break;
                case OSI.Transport.TpduCode.DR:
                    CotpDisconnectedRequestReceived(recData);
                    break;
                case OSI.Transport.TpduCode.DT:
                    CotpDataTransferReceived(recData);
                    break;
                case OSI.Transport.TpduCode.ER:
                    CotpErrorReceived(recData);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Cotp (Owner packet receving handler)

        /// <summary>
        /// Обработчик получения подтверждения запроса на установку Транспортного соединения
        /// </summary>
        /// <param name="data"></param>
        protected void CotpConnectConfirmReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Transport.CotpCC pack = new OSI.Transport.CotpCC();
            // A confirm that cannot be parsed is only logged; neither the confirm event nor the
            // error event is raised.
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - COTP Connect Confirm: {0}", errors));
                return;
            }

            destinationReference = pack.DestinationRefference;

            // The peer must echo the source reference sent in ConnectRequest as its destination
            // reference; on a mismatch the error event is raised and the TPDU size is not taken
            // over.
            if (pack.DestinationRefference != this.cotpSourceReference)
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка протокола - COTP Connect Confirm: Destination Refference не совпадает с запрошенным Source Reference"));
                CotpConnectConfirmErrorEvent?.Invoke(null, new global::Connection.Protocols.OSI.Transport.ConnectConfirmEventArgs(pack));
                return;
            }

            // The TPDU size from the peer's variable part replaces the local value only when
            // present, so later requests are segmented to the negotiated size; without that
            // parameter the previous size stays in force.
            var variablePart = pack.VariablePart.Where(v => v.ParameterCode == OSI.Transport.CotpVariableParameterCode.TPDUsize).ToList();
            if (variablePart.Count > 0)
            {
                cotpTpduSize = ((global::Connection.Protocols.OSI.Transport.TPDUsize)variablePart.First()).Value;
            }

            // Raised only after the reference check and the TPDU size update, so a subscriber
            // reacting to it, for example by sending InitiateRequest, already segments with the
            // negotiated size.
            CotpConnectConfirmEvent?.Invoke(null, new global::Connection.Protocols.OSI.Transport.ConnectConfirmEventArgs(pack));
        }

        /// <summary>
        /// Обработчик получения [COTP - Сообщение от ошибки на Транспортном уровне]
        /// </summary>
        /// <param name="data"></param>
        protected void CotpErrorReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Transport.CotpER pack = new OSI.Transport.CotpER();
            // Error TPDUs that fail to parse are logged only; no error event is raised for them.
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - COTP Error PDU: {0}", errors));
                return;
            }

            CotpErrorPduEvent?.Invoke(null, new global::Connection.Protocols.OSI.Transport.ErrorPduEventArgs(pack));
        }

        /// <summary>
        /// Обработчик получения [запроса разъединения]
        /// </summary>
        /// <param name="data"></param>
        protected void CotpDisconnectedRequestReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Transport.CotpDR pack = new OSI.Transport.CotpDR();
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - COTP Disconnected Request: {0}", errors));
                return;
            }

            // The disconnect request is split by reference: one that names this connection's
            // source reference raises the normal event, and any other raises the error event.
            if (pack.DestinationRefference == this.cotpSourceReference)
                CotpDisconnectedRequestEvent?.Invoke(null, new global::Connection.Protocols.OSI.Transport.DisconnectRequestEventArgs(pack));
            else
                CotpDisconnectedRequestErrorEvent?.Invoke(null, new global::Connection.Protocols.OSI.Transport.DisconnectRequestEventArgs(pack));
        }

        /// <summary>
        /// Обработчик получения [передачи данных]
        /// </summary>
        /// <param name="data"></param>
        protected void CotpDataTransferReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Transport.CotpDT pack = new OSI.Transport.CotpDT();
            // If a DT fails to parse, its bytes are not appended, while earlier fragments stay in
            // ReceivedDataList and are joined with the next DT that arrives.
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - COTP Data Transfer: {0}", errors));
                return;
            }

            // Stores the receive sequence number from the last DT.
            NrLastPacket = pack.NR;
            // Fragments accumulate in arrival order; for example, three DTs carrying 8000, 8000
            // and 500 bytes, the last with EOT set, give one 16500-byte session PDU.
            ReceivedDataList.AddRange(pack.UserData);

            if (pack.Eot)
            {
                // The buffer is copied and then cleared before the session layer runs, so the
                // upper layers own their own list and the next DT starts a fresh message even if a
                // handler fails.
                List<byte> cloneReceivedList = new List<byte>();
                cloneReceivedList.AddRange(ReceivedDataList);
                ReceivedDataList.Clear();
                SessionDataReceived(cloneReceivedList);
            }
        }
        #endregion

        #region Session (Owner packet receving handler)

        /// <summary>
        /// Обработчик получения [уровня сессий]
        /// </summary>
        /// <param name="data"></param>
        protected void SessionDataReceived(List<byte> data)
        {
            string errors = string.Empty;
            // Reads only the SPDU type here; each branch below then parses the full SPDU with its
            // own class.
            global::Connection.Protocols.OSI.Session.SpduType type = OSI.Session.Spdu.GetType(ref errors, data);

            // Types other than ACCEPT, REFUSE, DISCONNECT, ABORT and DATA_TRANSFER are ignored.
            switch (type)
            {
                case OSI.Session.SpduType.ACCEPT:
                    global::Connection.Protocols.OSI.Session.SpduAccept accept = new OSI.Session.SpduAccept();
                    if (!accept.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session ACCEPT: {0}", errors));
                        // On a failed parse the accept error event carries the partly filled SPDU
                        // object, and presentation processing is skipped.
                        SessionAcceptErrorEvent?.Invoke(null, new OSI.Session.SessionAcceptEventArgs(accept));
                        break;
                    }
                    // The session accept event fires before its presentation CPA payload is
                    // decoded, so subscribers see the layers in bottom-up order.
                    SessionAcceptEvent?.Invoke(null, new OSI.Session.SessionAcceptEventArgs(accept));
                    PresentationCpaPduReceived(accept.GetUserInformation());
                    break;
                case OSI.Session.SpduType.REFUSE:
                    // A refuse raises no session-level event; its data goes straight to the
                    // presentation CPR handler, which raises the presentation events.
                    OSI.Session.SpduRefuse refuse = new OSI.Session.SpduRefuse();
                    if (!refuse.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session REFUSE: {0}", errors));
                        break;
                    }

                    PresentationCprPduReceived(refuse.GetData());
                    break;
                case OSI.Session.SpduType.DISCONNECT:
                    OSI.Session.SpduDisconnect disconnect = new OSI.Session.SpduDisconnect();
                    if (!disconnect.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session DISCONNECT: {0}", errors));
                        break;
                    }

                    // The user information of a disconnect is decoded as an ordinary presentation
                    // data PDU, which then routes by context identifier to ACSE or MMS.
                    PresentationDataReceived(disconnect.GetUserInformation());
                    break;
                case OSI.Session.SpduType.ABORT:
                    OSI.Session.SpduAbort abort = new OSI.Session.SpduAbort();
                    if (!abort.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session ABORT: {0}", errors));
                        break;
                    }

                    // The session abort event fires before any user information it carries is
                    // passed up to the presentation layer.
                    SessionAbortEvent?.Invoke(null, new OSI.Session.SessionAbortEventArgs(abort));
                    PresentationDataReceived(abort.GetUserInformation());
                    break;
                case OSI.Session.SpduType.DATA_TRANSFER:
                    /*Это пакет обмена данными*/
                    OSI.Session.Spdu spdu = new OSI.Session.Spdu();
                    if (!spdu.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session DATA TRANSFER: {0}", errors));
                        break;
                    }

                    // The outer SPDU's user information field is taken out before the second
                    // parse, because that parse reuses the same object and replaces its fields.
                    var userInformationField = spdu.UserInformationField;

                    // The data arrives as an outer SPDU that holds a second SPDU in its user
                    // information; parsing that field again exposes the inner SPDU and its
                    // presentation payload.
                    if (!spdu.Parse(ref errors, ref userInformationField))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session DATA TRANSFER: {0}", errors));
                        break;
                    }

                    // Only when the inner SPDU is itself a data transfer is its payload handed to
                    // the presentation layer; any other inner type is dropped without a log entry.
                    if (spdu.Type == OSI.Session.SpduType.DATA_TRANSFER)
                        PresentationDataReceived(spdu.UserInformationField);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Presentation (Owner packet receving handler)

        /// <summary>
        /// Handles the presentation CP-accept that completes association setup; it requires
        /// normal-mode parameters with user data, and it passes that user data to ACSE, where the
        /// AARE and its MMS initiate response are decoded.
        /// </summary>
        protected void PresentationCpaPduReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Presentation.PpduCpaType pack = new OSI.Presentation.PpduCpaType();
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Presentation: {0}", errors));
                PresentationCpaErrorEvent?.Invoke(null, new OSI.Presentation.PresentationCpaEventArgs(pack));
                return;
            }

            // Each missing piece raises the CPA error event with the partly parsed PDU, and ACSE
            // processing is not attempted.
            if (pack.normalModeParameters == null)
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Presentation: Normal-mode-parameters отсутствует"));
                PresentationCpaErrorEvent?.Invoke(null, new OSI.Presentation.PresentationCpaEventArgs(pack));
                return;
            }


            if (pack.normalModeParameters.userData == null)
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Presentation: Normal-mode-parameters->UserData отсутствует"));
                PresentationCpaErrorEvent?.Invoke(null, new OSI.Presentation.PresentationCpaEventArgs(pack));
                return;
            }

            PresentationCpaEvent?.Invoke(null, new OSI.Presentation.PresentationCpaEventArgs(pack));
            AcseDataReceived(pack.normalModeParameters.userData.GetEncodedData());
        }

        /// <summary>
        /// A presentation connect-reject ends processing at this layer, and no ACSE or MMS data is
        /// decoded from it.
        /// </summary>
        protected void PresentationCprPduReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Presentation.PpduCprType pack = new OSI.Presentation.PpduCprType();
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Presentation: {0}", errors));
                PresentationCprErrorEvent?.Invoke(null, new OSI.Presentation.PresentationCprEventArgs(pack));
                return;
            }

            PresentationCprEvent?.Invoke(null, new OSI.Presentation.PresentationCprEventArgs(pack));
        }

        /// <summary>
        /// Decodes a presentation data PDU and routes its payload by the presentation context
        /// identifier of the first fully encoded data item.
        /// </summary>
        protected void PresentationDataReceived(List<byte> data)
        {
            string errors = string.Empty;
            OSI.Presentation.PpduCpcType pack = new OSI.Presentation.PpduCpcType();

            if (!pack.Parse(ref errors, data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Presentation: {0}", errors));
                return;
            }

            // Context identifier 1 carries ACSE and 3 carries MMS; any other identifier, or user
            // data that is absent, drops the PDU without logging.
            if (pack.userData?.fullyEncodedData?.First()?.presentationContextIdentifier == 1)
            {
                AcseDataReceived(pack.userData.GetEncodedData());
            }
            else if (pack.userData?.fullyEncodedData?.First()?.presentationContextIdentifier == 3)
            {
                MmsDataReceived(pack.userData.GetEncodedData());
            }
        }
        #endregion

        #region ACSE (Owner packet receving handler)
        protected void AcseDataReceived(List<byte> data)
        {
            string errors = string.Empty;
            // Any text left in errors by the type lookup aborts ACSE processing, even if a type
            // value was returned.
            global::Connection.Protocols.OSI.ACSE.ApduAcseType type = OSI.ACSE.ApduAcse.GetType(ref errors, ref data);
            if (errors != string.Empty)
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - ACSE: {0}", errors));
                return;
            }

            switch (type)
            {
                case OSI.ACSE.ApduAcseType.aare:
                    OSI.ACSE.ApduAare pdu_aare = new OSI.ACSE.ApduAare();
                    // The AARE parse error is logged with a Session label, although the failure is
                    // in the ACSE layer.
                    if (!pdu_aare.Parse(ref errors, ref data))
                    {
                        LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - Session: {0}", errors));
                        break;
                    }

                    AcseAareEvent?.Invoke(null, new OSI.ACSE.AcseAareEventArgs(pdu_aare));
                    // The MMS initiate response travels in the first external of the AARE user
                    // information; when there is none, only the AARE event is raised.
                    var aareExternal = pdu_aare.userInformation?.externals?.FirstOrDefault();
                    if (aareExternal != null)
                        MmsDataReceived(aareExternal.encoding.encodingData);
                    break;
                case OSI.ACSE.ApduAcseType.rlre:
                    OSI.ACSE.ApduRlre pdu_rlre = new OSI.ACSE.ApduRlre();
                    // The release response event is raised with a newly created RLRE object,
                    // without parsing the received bytes into it.
                    ReleaseResponseEvent?.Invoke(null, new OSI.ACSE.AcseReleaseResponseEventArgs(pdu_rlre));
                    break;
                case OSI.ACSE.ApduAcseType.abrt:
                    OSI.ACSE.ApduAbrt pdu_abrt = new OSI.ACSE.ApduAbrt();
                    // As with the release response, the abort event carries a newly created ABRT
                    // object, without parsing the received bytes into it.
                    AbortEvent?.Invoke(null, new OSI.ACSE.AcseAbortEventArgs(pdu_abrt));
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region MMS (Owner packet receving handler)

        /// <summary>
        /// Обработчик получения [MMS]
        /// </summary>
        /// <param name="data"></param>
        protected void MmsDataReceived(List<byte> data)
        {
            string errors = string.Empty;
            // MmsPdu.GetType receives the list by reference; whatever it leaves in data is what
            // the confirmed response and error handlers parse.
            global::Connection.Protocols.MMS.MmsPduType type = MmsPdu.GetType(ref errors, ref data);

            // Only confirmed responses, confirmed errors, initiate responses and conclude
            // responses lead to any action; every other MMS PDU type is ignored without an event
            // or a log entry.
            switch (type)
            {
                case MmsPduType.confirmedRequestPDU:
                    break;
                case MmsPduType.confirmedResponsePDU:
                    MmsConfirmedResponseReceived(data);
                    break;
                case MmsPduType.confirmedErrorPDU:
                    MmsConfirmedErrorReceived(data);
                    break;
                case MmsPduType.unconfirmedPDU:
                    break;
                case MmsPduType.rejectPDU:
                    break;
                case MmsPduType.cancelRequestPDU:
                    break;
                case MmsPduType.cancelResponsePDU:
                    break;
                case MmsPduType.cancelErrorPDU:
                    break;
                case MmsPduType.initiateRequestPDU:
                    break;
                case MmsPduType.initiateResponsePDU:
                    // The initiate response event carries a newly created PDU object rather than
                    // one parsed from data.
                    InitiateResponsePdu initiateResponse = new InitiateResponsePdu();
                    InitiateResponseEvent?.Invoke(null, new InitiateResponseEventArgs(initiateResponse));
                    break;
                case MmsPduType.initiateErrorPDU:
                    break;
                case MmsPduType.concludeRequestPDU:
                    break;
                case MmsPduType.concludeResponsePDU:
                    // The conclude response event likewise carries a newly created PDU object
                    // rather than one parsed from data.
                    ConcludeResponsePdu concludeResponse = new ConcludeResponsePdu();
                    ConcludeResponseEvent?.Invoke(null, new ConcludeResponseEventArgs(concludeResponse));
                    break;
                case MmsPduType.concludeErrorPDU:
                    break;
                default:
                    break;
            }
        }

        protected void MmsConfirmedResponseReceived(List<byte> data)
        {
            string errors = string.Empty;
            ConfirmedResponsePdu pack = new ConfirmedResponsePdu();
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - MMS Confirmed-Response: {0}", errors));
                return;
            }

            // Responses are paired with LastRequest by invoke ID alone; for example, if
            // GetServerDirectory (ID 5) is followed by GetDataValues (ID 6) before any reply, the
            // reply with ID 5 is dropped.
            if (pack.invokeID == this.LastRequest.InvokeID)
            {
                // The generic response event fires for every matched response, before any
                // service-specific event below.
                ConfirmedResponseEvent?.Invoke(null, new global::Connection.Protocols.IEC61850.ConfirmedResponseEventArgs(pack));

                // The service-specific event depends on both the service type of the response and
                // the kind of request recorded in LastRequest.
                switch (pack.service.Type)
                {
                    case Protocols.MMS.ConfirmedServiceResponseType.status:
                    // status shares this branch with getNameList; the three directory kinds differ
                    // only in which request was sent, since all three use the GetNameList service.
                    case Protocols.MMS.ConfirmedServiceResponseType.getNameList:
                        if (this.LastRequest.Type == Iec61850RequestType.GetServerDirectory)
                            GetServerDirectoryResponseEvent?.Invoke(null, new GetNameListResponseEventArgs((global::Connection.Protocols.MMS.GetNameListResponse)pack.service));
                        else if (this.LastRequest.Type == Iec61850RequestType.GetLogicalDeviceDirectory)
                            GetLogicalDeviceDirectoryResponseEvent?.Invoke(null, new GetNameListResponseEventArgs((global::Connection.Protocols.MMS.GetNameListResponse)pack.service));
                        else if (this.LastRequest.Type == Iec61850RequestType.GetLogicalNodeDirectory)
                            GetLogicalNodeDirectoryResponseEvent?.Invoke(null, new GetNameListResponseEventArgs((global::Connection.Protocols.MMS.GetNameListResponse)pack.service));
                        break;
                    case Protocols.MMS.ConfirmedServiceResponseType.identify:
                    case Protocols.MMS.ConfirmedServiceResponseType.rename:
                    // identify and rename share this branch with read, and a read response is
                    // published only when the pending request was GetDataValues.
                    case Protocols.MMS.ConfirmedServiceResponseType.read:
                        if (this.LastRequest.Type == Iec61850RequestType.GetDataValues)
                            GetDataValuesResponseEvent?.Invoke(null, new ReadResponseEventArgs((global::Connection.Protocols.MMS.ReadResponse)pack.service));
                        break;
                    case Protocols.MMS.ConfirmedServiceResponseType.getVariableAccessAttributes:
                        // A variable access attributes response is published only when the pending
                        // request was GetDataDirectory.
                        if (this.LastRequest.Type == Iec61850RequestType.GetDataDirectory)
                            GetDataDirectoryResponseEvent?.Invoke(null, new GetVariableAccessAttributesResponseEventArgs((global::Connection.Protocols.MMS.GetVariableAccessAttributesResponse)pack.service));
                        break;
                    default:
                        break;
                }



            }
        }

        protected void MmsConfirmedErrorReceived(List<byte> data)
        {
            string errors = string.Empty;
            ConfirmedErrorPdu pack = new ConfirmedErrorPdu();
            if (!pack.Parse(ref errors, ref data))
            {
                LogEvent(ProtocolEventArgs.LogMessageStatus.BothLogAndStatus, ProtocolEventArgs.LogMessageType.Error, string.Format("Ошибка разбора пакета - MMS Confirmed-Error: {0}", errors));
                return;
            }

            // Confirmed errors are matched to LastRequest by invoke ID, in the same way as
            // responses; an error for any other ID is dropped.
            if (pack.invokeID.Value == this.LastRequest.InvokeID)
            {
                ConfirmedErrorEvent?.Invoke(null, new ConfirmedErrorEventArgs(pack));
            }
        }
        #endregion

        #region Pack Services

        /// <summary>
        /// Wraps each COTP DT packet in its own TPKT frame; the order of the segments is kept so
        /// the peer can reassemble them.
        /// </summary>
        private List<IPacket> PackDataTransfer(List<OSI.Transport.CotpDT> ListCotpDT)
        {
            List<IPacket> result = new List<IPacket>();
            foreach (var item in ListCotpDT)
            {
                result.Add(OSI.Transport.Tpkt.TpktPacket(item.GetBytes()));
            }
            return result;
        }

        public byte[] ConnectRequest()
        {
            // The reference is incremented before it is used, so each connect attempt gets a new
            // source reference that the connect confirm check expects to see echoed.
            this.cotpSourceReference = (ushort)(cotpSourceReference + 1);
            var cr = global::Connection.Protocols.OSI.Transport.Cotp.GetConnectRequest(cotpSourceReference, cotpTpduSize, srcTSAP, dstTSAP);
            var tpdu = OSI.Transport.Tpkt.TpktPacket(cr.GetBytes());
            // Unlike the other request builders, this one returns raw bytes, because a connect
            // request is a single TPKT frame that is never segmented.
            return tpdu.GetBytes();
        }

        /// <summary>
        /// Builds the association request from the inside out: MMS initiate request, then ACSE AARQ
        /// with the AP titles and AE qualifiers, then presentation CP, then session CONNECT, then
        /// COTP DT segments of cotpTpduSize, each in a TPKT frame.
        /// </summary>
        public List<IPacket> InitiateRequest()
        {
            List<IPacket> result = new List<IPacket>();
            var initiateRequestPdu = this.PackInitiateRequest();

            // Form2 selects the AP-title and AE-qualifier encoding; the called and calling values
            // come from the public properties set in the constructor.
            var apduAarq = global::Connection.Protocols.OSI.ACSE.ACSE.PackApduAarq(
                global::Connection.Protocols.OSI.ACSE.ApTitleAeQualifierForm.Form2, this.calledApTitle, this.calledAeQualifier,
                this.callingApTitle, this.callingAeQualifier, initiateRequestPdu.GetBytes());

            var ppdu = Protocols.OSI.Presentation.Presentation.PackPpduCpType(this.callingPresentationSelector,
                this.calledPresentationSelector, apduAarq.GetBytes());

            var spdu = Protocols.OSI.Session.Session.PackSpduConnect(this.callingSessionSelector,
                this.calledSessionSelector, ppdu.GetBytes());

            return PackDataTransfer(Protocols.OSI.Transport.Cotp.GetDataTransferPackets(
                cotpTpduSize, spdu.GetBytes()));
        }

        /// <summary>
        /// Shared wrapping for MMS confirmed requests: the PDU is placed in the mms presentation
        /// context, then in a session data transfer, then inside a give-tokens SPDU, and is finally
        /// segmented into TPKT-framed COTP DT packets.
        /// </summary>
        private List<IPacket> PackConfirmedRequestPdu(List<byte> data)
        {
            List<IPacket> result = new List<IPacket>();

            var ppdu = Protocols.OSI.Presentation.Presentation.PackPpduCpcType(
                Protocols.OSI.Presentation.PresentationContextIdentifierType.mms, data);

            var spduDataTransfer = new Protocols.OSI.Session.SpduDataTransfer(ppdu.GetBytes());
            var spdu = new Protocols.OSI.Session.SpduGiveTokens(spduDataTransfer.GetBytes());

            return PackDataTransfer(Protocols.OSI.Transport.Cotp.GetDataTransferPackets(
                 cotpTpduSize, spdu.GetBytes()));

        }

        /// <summary>
        /// Shortcut for a first page, with no continue-after name.
        /// </summary>
        private List<IPacket> GetNameListRequest(Protocols.MMS.BasicObjectClassType objectClassType, Protocols.MMS.ObjectScopeType objectScopeType)
        {
            return GetNameListRequest(objectClassType, objectScopeType, null);
        }

        /// <summary>
        /// Name list request with an object scope, such as VMD-specific.
        /// </summary>
        private List<IPacket> GetNameListRequest(Protocols.MMS.BasicObjectClassType objectClassType, Protocols.MMS.ObjectScopeType objectScopeType, Protocols.MMS.MmsIdentifier continueAfter)
        {
            var confirmedRequestPdu = PackGetNameListRequest(objectClassType, objectScopeType, continueAfter);
            return PackConfirmedRequestPdu(confirmedRequestPdu.GetBytes());
        }

        /// <summary>
        /// Name list request scoped to a single domain.
        /// </summary>
        private List<IPacket> GetNameListRequest(Protocols.MMS.BasicObjectClassType objectClassType, Protocols.MMS.MmsIdentifier domain, Protocols.MMS.MmsIdentifier continueAfter)
        {
            var confirmedRequestPdu = PackGetNameListRequest(objectClassType, domain, continueAfter);
            return PackConfirmedRequestPdu(confirmedRequestPdu.GetBytes());
        }


        public List<IPacket> GetServerDirectory()
        {
            return GetServerDirectory(null);
        }

        /// <summary>
        /// The invoke ID is incremented and LastRequest recorded before the packets are built, so a
        /// reply that arrives right after sending is already matched; pass the last received name
        /// as continueAfter to fetch the next page.
        /// </summary>
        public List<IPacket> GetServerDirectory(Protocols.MMS.MmsIdentifier continueAfter)
        {
            invokeID++;
            this.LastRequest = new Iec61850Request(invokeID, Iec61850RequestType.GetServerDirectory);
            // Server directory means the domain names in VMD-specific scope.
            return GetNameListRequest(Protocols.MMS.BasicObjectClassType.domain, Protocols.MMS.ObjectScopeType.vmdSpecific, continueAfter);
        }


        public List<IPacket> GetLogicalDeviceDirectory(Protocols.MMS.MmsIdentifier domain)
        {
            return GetLogicalDeviceDirectory(domain, null);
        }

        /// <summary>
        /// Asks for the named variables inside the given domain, as the logical device directory.
        /// </summary>
        public List<IPacket> GetLogicalDeviceDirectory(Protocols.MMS.MmsIdentifier domain, Protocols.MMS.MmsIdentifier continueAfter)
        {
            invokeID++;
            this.LastRequest = new Iec61850Request(invokeID, Iec61850RequestType.GetLogicalDeviceDirectory);
            return GetNameListRequest(Protocols.MMS.BasicObjectClassType.namedVariable, domain, continueAfter);
        }

        public List<IPacket> GetLogicalNodeDirectory(AcsiClass service, Protocols.MMS.MmsIdentifier domain)
        {
            return GetLogicalNodeDirectory(service, domain, null);
        }

        /// <summary>
        /// The ACSI class selects the MMS object class: DataSet gives namedVariableList, Log gives
        /// journal, and any other class gives namedVariable; the class is also stored in
        /// LastRequest.
        /// </summary>
        public List<IPacket> GetLogicalNodeDirectory(AcsiClass service, Protocols.MMS.MmsIdentifier domain, Protocols.MMS.MmsIdentifier continueAfter)
        {
            invokeID++;
            this.LastRequest = new Iec61850Request(invokeID, Iec61850RequestType.GetLogicalNodeDirectory, service);
            Protocols.MMS.BasicObjectClassType objectType = Protocols.MMS.BasicObjectClassType.namedVariable;
            if (service == AcsiClass.DataSet)
                objectType = Protocols.MMS.BasicObjectClassType.namedVariableList;
            else if (service == AcsiClass.Log)
                objectType = Protocols.MMS.BasicObjectClassType.journal;
            return GetNameListRequest(objectType, domain, continueAfter);
        }


        private List<IPacket> GetVariableAccessAttributes(Protocols.MMS.MmsIdentifier domain, Protocols.MMS.MmsIdentifier item)
        {
            var confirmedRequestPdu = PackGetVariableAccessAttributes(domain, item);
            return PackConfirmedRequestPdu(confirmedRequestPdu.GetBytes());
        }
        /// <summary>
        /// Asks for the variable access attributes of one item in a domain; the reply raises
        /// GetDataDirectoryResponseEvent.
        /// </summary>
        public List<IPacket> GetDataDirectory(Protocols.MMS.MmsIdentifier domain, Protocols.MMS.MmsIdentifier item)
        {
            this.invokeID++;
            this.LastRequest = new Iec61850Request(invokeID, Iec61850RequestType.GetDataDirectory);
            return GetVariableAccessAttributes(domain, item);
        }


        private List<IPacket> Read(Protocols.MMS.MmsIdentifier domain, List<Protocols.MMS.MmsIdentifier> items)
        {
            var confirmedRequestPdu = PackRead(domain, items);
            return PackConfirmedRequestPdu(confirmedRequestPdu.GetBytes());
        }

        /// <summary>
        /// Reads the listed items of a domain with one MMS Read; the reply raises
        /// GetDataValuesResponseEvent.
        /// </summary>
        public List<IPacket> GetDataValues(Protocols.MMS.MmsIdentifier domain, List<Protocols.MMS.MmsIdentifier> items)
        {
            this.invokeID++;
            this.LastRequest = new Iec61850Request(invokeID, Iec61850RequestType.GetDataValues);
            return Read(domain, items);
        }

        /// <summary>
        /// Wraps the conclude request in the same layers as a confirmed request, but the invoke ID
        /// and LastRequest are left unchanged.
        /// </summary>
        public List<IPacket> ConcludeRequest()
        {
            List<IPacket> result = new List<IPacket>();
            var concludeRequestPdu = new global::Connection.Protocols.MMS.ConcludeRequestPdu();

            var ppdu = Protocols.OSI.Presentation.Presentation.PackPpduCpcType(
                Protocols.OSI.Presentation.PresentationContextIdentifierType.mms, concludeRequestPdu.GetBytes());

            var spduDataTransfer = new Protocols.OSI.Session.SpduDataTransfer(ppdu.GetBytes());
            var spdu = new Protocols.OSI.Session.SpduGiveTokens(spduDataTransfer.GetBytes());

            return PackDataTransfer(Protocols.OSI.Transport.Cotp.GetDataTransferPackets(
                 cotpTpduSize, spdu.GetBytes()));
        }

        /// <summary>
        /// Ends the association: the ACSE RLRQ goes in the acse presentation context, inside a
        /// session FINISH SPDU instead of a data transfer.
        /// </summary>
        public List<IPacket> ReleaseRequest()
        {
            List<IPacket> result = new List<IPacket>();
            var apduRlrq = OSI.ACSE.ACSE.PackApduRlrq();
            var ppdu = Protocols.OSI.Presentation.Presentation.PackPpduCpcType(
                Protocols.OSI.Presentation.PresentationContextIdentifierType.acse, apduRlrq.GetBytes());

            var spduFinish = Protocols.OSI.Session.Session.PackSpduFinish(ppdu.GetBytes());

            return PackDataTransfer(Protocols.OSI.Transport.Cotp.GetDataTransferPackets(
                 cotpTpduSize, spduFinish.GetBytes()));
        }

        /// <summary>
        /// The ACSE abort is carried in a presentation ARU PPDU inside a session ABORT SPDU, then
        /// segmented and framed like the other requests.
        /// </summary>
        public List<IPacket> Abort()
        {
            List<IPacket> result = new List<IPacket>();
            var aruPdu = OSI.ACSE.ACSE.PackApduAbrt();
            var ppdu = Protocols.OSI.Presentation.Presentation.PackPpduAruType(aruPdu.GetBytes());

            var spdu = Protocols.OSI.Session.Session.PackSpduAbort(ppdu.GetBytes());

            return PackDataTransfer(Protocols.OSI.Transport.Cotp.GetDataTransferPackets(
                 cotpTpduSize, spdu.GetBytes()));
        }
        #endregion
    }
}
