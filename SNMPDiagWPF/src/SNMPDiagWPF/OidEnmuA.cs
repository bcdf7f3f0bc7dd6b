namespace SNMPDiagWPF
{
    /// <summary>
    /// PTP diagnostic OIDs, all under 45031.8.2. Scalars end in ".0". Table constants end in ".1."
    /// and need a column number and then a row index appended.
    /// </summary>
    public static class OidEnmuA
    {
        //A
        public static string enablePTP = "1.3.6.1.4.1.45031.8.2.1.0";
        public static string secondKSZ8463 = "1.3.6.1.4.1.45031.8.2.2.0";
        public static string millisecond = "1.3.6.1.4.1.45031.8.2.3.0";
        public static string internalSecond = "1.3.6.1.4.1.45031.8.2.4.0";
        public static string millisecondPPS = "1.3.6.1.4.1.45031.8.2.5.0";

        public static string numOfInterfaces = "1.3.6.1.4.1.45031.8.2.6.0";
        /// <summary>
        /// Append the column and then the interface index. For example, the average for interface 1
        /// is 1.3.6.1.4.1.45031.8.2.7.1.2.1.
        /// </summary>
        public static string ptpStasticTable = "1.3.6.1.4.1.45031.8.2.7.1.";//1 индекс интерфейса 2 среднее , 5 средний ретранзит за 5 мин, 6 время крайнего ретранзита
        public static string ptpSynh = "1.3.6.1.4.1.45031.8.2.8.0";
        public static string ptpSyntonize = "1.3.6.1.4.1.45031.8.2.9.0";
        public static string ptpSynhronize = "1.3.6.1.4.1.45031.8.2.10.0";
        public static string ptpHeader = "1.3.6.1.4.1.45031.8.2.11.0";
        public static string ptpAnnounce = "1.3.6.1.4.1.45031.8.2.12.0";
        public static string ptpSync = "1.3.6.1.4.1.45031.8.2.13.0";
        public static string ptpDelay = "1.3.6.1.4.1.45031.8.2.14.0";

        //таблица мастеров (список запросов)
        public static string ptpPdelReqTable = "1.3.6.1.4.1.45031.8.2.15.1.";//1 порт 2 состояние 3 md5 мастера
        /// <summary>
        /// This table uses the same column-then-index addressing as the statistic table above.
        /// </summary>
        public static string ptpProfileTable = "1.3.6.1.4.1.45031.8.2.16.1.";// 1 индекс интерфейса 2 состояние 3 суммарное количество сообщений синхронизации 4 кол-во неверных crc 5 кол-во неверных полей 6 признак двухстадийности

        public static string indexEmptyForeignMasterDS = "1.3.6.1.4.1.45031.8.2.17.0";//индекс пустой записи в PTPForeignMasterDS либо 0
        public static string indexMasterDS = "1.3.6.1.4.1.45031.8.2.18.0"; //индекс записи в PTPForeignMasterDS, соответствующей мастеру либо 0
        /// <summary>
        /// Rows whose index is 0 hold no entry, so skip them before display.
        /// </summary>
        public static string ptpMastersTable = "1.3.6.1.4.1.45031.8.2.19.1.";//1 Индекс 2 Порт 3 MAC адрес мастера (если индекс = 0, то нет соединения 4 Приоритет 1 5 Класс часов 6 Точность 7 Permited variance 8 Приоритет 2 *если индекс =0 то нет записи	
        public static string indexEmptyNonQualifiedDS = "1.3.6.1.4.1.45031.8.2.20.0";//индекс пустой записи в PTPNonQualifiedDS ли 
        public static string indexNonQualifiedDS = "1.3.6.1.4.1.45031.8.2.21.0"; //индекс записи в PTPNonQualifiedDS, соответствующей мастеру либо 0. 
        public static string ptpNonQualifiedTable = "1.3.6.1.4.1.45031.8.2.22.1.";//1 Индекс 2 Порт 3 MAC адрес мастера (если=0, то МАС отсутствует 4 Приоритет 1 5 Класс часов 6 Точность 7 Permited variance 8 Приоритет 2	
        /// <summary>
        /// This count plus the empty count always totals 32. Either value can therefore be derived
        /// from the other, or the pair can be used to check a poll.
        /// </summary>
        public static string ptpNumClockMaster = "1.3.6.1.4.1.45031.8.2.23.0";// кол-во записей в списке запросов (PTPForeignMasterDS) 
        public static string ptpNnumEmptyClockMaster = "1.3.6.1.4.1.45031.8.2.24.0";//кол-во пустых записей в PTPForeignMasterDS (PTPNumForeignMaster + PTPNumEmptyForeignMasterDS = 32) 
        public static string ptpNumClockNotQual = "1.3.6.1.4.1.45031.8.2.25.0";//PTPNumNonQualifiedDS-кол-во записей в списке недостоверных мастеров PTPNonQualifiedDS 
        public static string ptpNumEmptyClockNotQual = "1.3.6.1.4.1.45031.8.2.26.0";//кол-во пустых записей в PTPNonQualifiedDS (PTPNumNonQualifiedDS + PTPNumEmptyNonQualifiedDS = 32) 
        // 3 МАС адреса устройств из списка 0 если отсутствует
        //1-2 индекс интерфейса  в проде 15 19
        public static string ptpErrorPTPspisok = "1.3.6.1.4.1.45031.8.2.27.0";

        public static string ptpCountInitNewMaster = "1.3.6.1.4.1.45031.8.2.28.0";//»Счетчик-количество переходов в режим PreMaster с момента запуска PTP
        public static string ptpCountPTPinit = "1.3.6.1.4.1.45031.8.2.29.0";//» Счетчик-количество переводов PTP с момента запуска PTP в состояние INITIALIZING 
        public static string ptpStatisticSignDelta = "1.3.6.1.4.1.45031.8.2.30.0";//Основная статистика PTP - знаковая дельта
        public static string ptpStatisticDeltaNsec = "1.3.6.1.4.1.45031.8.2.31.0";//Основная статистика PTP - дельта в наносекундах (TPTdelta)
        public static string msReadTimePTP = "1.3.6.1.4.1.45031.8.2.32.0";//Time последнего считывания таймера PTP

        public static string ptpWaitDelayResp = "1.3.6.1.4.1.45031.8.2.33.0";//PTPwaitDelayResp-признак ожидания получения Delay_Resp	
        public static string ptpWaitDelayRespOnPort = "1.3.6.1.4.1.45031.8.2.34.0";//PTPwaitDelayRespOnPort-признак отправки Delay_Req на текущий момент
        public static string ptpWaitCorrectMS = "1.3.6.1.4.1.45031.8.2.35.0";//PTPwaitCorrectMS-признак ожидания корректирующих секунд от мастера
        /// <summary>
        /// The correction comes as a separate sign and magnitude. Combine the two to get a signed
        /// value, and read both in one request so they describe the same moment.
        /// </summary>
        public static string signAdjClock = "1.3.6.1.4.1.45031.8.2.36.0";//знак корректирующей милисекунды
        public static string nsAdjClock = "1.3.6.1.4.1.45031.8.2.37.0";//модуль корректирующей милисекунды
        public static string ptpStartSyntonize = "1.3.6.1.4.1.45031.8.2.38.0";//PTP_Start_Syntonize	
        public static string ptpDelayMeshPath = "1.3.6.1.4.1.45031.8.2.39.0";//наносекундная задержка перед передачей Delay_req	
        public static string ptpDelayMeshPathEth0 = "1.3.6.1.4.1.45031.8.2.40.0";//Delay_mesh_path0 наносекундная задержка перед передачей Delay_req на eth0
        public static string ptpDelayMeshPathEth1 = "1.3.6.1.4.1.45031.8.2.41.0";// Delay_mesh_path1	наносекундная задержка перед передачей Delay_req на eth1
        public static string ptpStartSendInterval = "1.3.6.1.4.1.45031.8.2.42.0";//PTP_Start_SendInterval	
        public static string ptpStartRxInterval = "1.3.6.1.4.1.45031.8.2.43.0";//PTP_Start_RxInterval-«100000…40000000
        public static string ptpTriggerTime = "1.3.6.1.4.1.45031.8.2.44.0";// PTP_TriggerTime «0…999999999
        /// <summary>
        /// The rate correction is split the same way: this sign pairs with the magnitude at 8.2.46.
        /// </summary>
        public static string signPTPsnsRATEbuffered = "1.3.6.1.4.1.45031.8.2.45.0";// Знак корректировки скорости тактового генератора 80 mHz
        public static string ptpPTPsnsRATEbuffered = "1.3.6.1.4.1.45031.8.2.46.0";//PTPsnsRATEbuffered	
        public static string ptpPTPclkCTLbuffered = "1.3.6.1.4.1.45031.8.2.47.0";//clkCTLbuffered-переменная состояния тактового генератора
        public static string ptpSendXDelayReqMsEth0 = "1.3.6.1.4.1.45031.8.2.48.0";//SendXDelayReqMsEth0	
        public static string ptpSendxDelayReqMsEth1 = "1.3.6.1.4.1.45031.8.2.49.0";//SendxDelayReqMsEth1-	
        public static string ptpDelayRespCount = "1.3.6.1.4.1.45031.8.2.50.0";//Delay_resp_count-счетчик	
    }
}
