namespace SNMPDiagWPF
{
    /// <summary>
    /// OID strings polled from the device. Constants ending in ".0" are scalars and can be
    /// requested as they are. Constants ending in "." are column prefixes that need a row index
    /// appended.
    /// </summary>
    public static class OidENCS
    {
        // oid для опроса 1
        public static string oidCommonIMEI = "1.3.6.1.4.1.30140.6.4.0"; // публичный Строка

        // oid для опроса 2
        public static string oidESGsmFirmware3G = "1.3.6.1.4.1.45031.6.1.2.0"; // приватный строка
        /// <summary>
        /// Although the names carry the ES prefix, this OID and the following mobile OIDs sit under
        /// enterprise 30140, not 45031.
        /// </summary>
        public static string oidESGsmMobilePLMN = "1.3.6.1.4.1.30140.4.2.0"; // публичный Строка - operator name
        public static string oidESmobileUptime = "1.3.6.1.4.1.30140.4.16.0"; // публичный Целое - время захвата текущей соты
        public static string oidESmobileCSQ = "1.3.6.1.4.1.30140.4.27.0"; // публичный Целое - ,уровень сот 0-5)

        public static string oidESGsmMobileStatus = "1.3.6.1.4.1.30140.4.1.0"; // публичный Комплексный строка код состояния модема (1 у транков период пинга 7, 2 PIN код вуведен, 3 PIN код запрошен)
        public static string oidESGsmMobileChannel = "1.3.6.1.4.1.30140.4.4.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevel = "1.3.6.1.4.1.30140.4.5.0"; // публичный Целое -UMTS level dBm

        /// <summary>
        /// The neighbour pairs follow the layout of the serving pair at 4.4 and 4.5. Pair k has its
        /// channel at arc 4+2k and its level at 5+2k, so N1 is 6/7 and N5 is 14/15.
        /// </summary>
        public static string oidESGsmMobileChannelN1 = "1.3.6.1.4.1.30140.4.6.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevelN1 = "1.3.6.1.4.1.30140.4.7.0"; // публичнй Целое -UMTS level dBm

        public static string oidESGsmMobileChannelN2 = "1.3.6.1.4.1.30140.4.8.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevelN2 = "1.3.6.1.4.1.30140.4.9.0"; // публичный Целое

        public static string oidESGsmMobileChannelN3 = "1.3.6.1.4.1.30140.4.10.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevelN3 = "1.3.6.1.4.1.30140.4.11.0"; // публичный Целое

        public static string oidESGsmMobileChannelN4 = "1.3.6.1.4.1.30140.4.12.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevelN4 = "1.3.6.1.4.1.30140.4.13.0"; // публичный Целое

        public static string oidESGsmMobileChannelN5 = "1.3.6.1.4.1.30140.4.14.0"; // публичный Целое -UMTS guessed channel
        public static string oidESGsmMobileLevelN5 = "1.3.6.1.4.1.30140.4.15.0"; // публичный Целое

        /// <summary>
        /// Latitude and longitude arrive as integers in millionths of a degree, so 55751244 reads
        /// as 55.751244.
        /// </summary>
        public static string oidESgpsStatusLatitude = "1.3.6.1.4.1.45031.4.2.1.0";// gpsStatusLatitude.0 Latitude in decimal format	15.7654*E-6
        public static string oidESgpsStatusLongitude = "1.3.6.1.4.1.45031.4.2.2.0";// gpsStatusLongitude.0 Longitude in decimal format	12.76543*E-6
        /// <summary>
        /// Altitude is in centimetres, so 15230 means 152.30 m.
        /// </summary>
        public static string oidESgpsStatusAltitude = "1.3.6.1.4.1.45031.4.2.3.0";// gpsStatusAltitude.0 Altitude in centimeters
        /// <summary>
        /// The four DOP values are in hundredths, so a raw 150 is a DOP of 1.50.
        /// </summary>
        public static string oidESgpsStatusPDOP = "1.3.6.1.4.1.45031.4.2.4.0";// gpsStatusPDOP.0  PDOP(Position Dilution of Precision)	0.01
        public static string oidESgpsStatusHDOP = "1.3.6.1.4.1.45031.4.2.5.0";// gpsStatusHDOP.0  HDOP(Horizontal Dilution of Precision)	0.01
        public static string oidESgpsStatusVDOP = "1.3.6.1.4.1.45031.4.2.6.0";// gpsStatusVDOP.0 VDOP(Vertical Dilution of Precision)	0.01
        public static string oidESgpsStatusTDOP = "1.3.6.1.4.1.45031.4.2.7.0";// gpsStatusTDOP.0 TDOP(Time Dilution of Precision)	0.01
        /// <summary>
        /// Temperature is in hundredths of a degree Celsius, so 2345 means 23.45.
        /// </summary>
        public static string oidESgpsStatusTemperature = "1.3.6.1.4.1.45031.4.2.8.0";// gpsStatusTemperature.0	receiver's temperature	0.01Celcium
        public static string oidESgpsDecodingStatus = "1.3.6.1.4.1.45031.4.2.9.0";// gpsDecodingStatus.0 Position Status report
        /// <summary>
        /// Only whole seconds are available here; there is no fractional part to read.
        /// </summary>
        public static string oidESgpsGetTime = "1.3.6.1.4.1.45031.4.2.10.0";// gpsGetTime.0 GPS time(UTC)	only integer part[sec]
        public static string oidESgpsGetUTCinfo = "1.3.6.1.4.1.45031.4.2.11.0";// gpsGetUTCinfo.0	Applied UTC parameters
        public static string oidESgpsStatusNumSVsolution = "1.3.6.1.4.1.45031.4.2.12.0";// gpsStatusNumSVsolution.0 Number of satellites involved in the navigation solution
        public static string oidESgpsStatusNumTrackSV = "1.3.6.1.4.1.45031.4.2.13.0";// gpsStatusNumTrackSV.0 Number of tracked satellites
        /// <summary>
        /// This holds the same OID as oidESgpsGetTime, so both constants read the same variable.
        /// Editing one does not change the other.
        /// </summary>
        public static string oidESgpsGetTimeFromSV = "1.3.6.1.4.1.45031.4.2.10.0";

        public static string oidESgpsBkvSyncStatus = "1.3.6.1.4.1.45031.4.1.15.0";//Byte - состояние синхронизации бесплатформенного инерциального модуля.0 в норме

        public static string oidESdiag103Synch = "1.3.6.1.4.1.45031.3.1.6.0";//от 103-го протокола	 1 есть.
        public static string oidESdiagNTPSynch = "1.3.6.1.4.1.45031.3.1.7.0";//	1=завершена синхронизация по NTP.
        public static string oidESdiagGPSSynch = "1.3.6.1.4.1.45031.3.1.3.0";//1=GPS шлет синхоронизацию. Приходят корректные сообщения о синхронизации от приёмника.0.


        //таблица спутники oidESgpsSatelliteTable
        public static string oidESSatteliteidSat = "1.3.6.1.4.1.45031.4.2.14.1.1.";//O satellite id. Четыре цифры номер записи (0001-0012). Всегда.
        /// <summary>
        /// All satellite-table constants are column prefixes, and the row index is appended. For
        /// example, column 2 of row 3 is 1.3.6.1.4.1.45031.4.2.14.1.2.3.
        /// </summary>
        public static string oidESSatteliteSvPRN = "1.3.6.1.4.1.45031.4.2.14.1.2.";//O gpsSvPRN.((gps)satellite PRN number range 2-32&120-151). Битовое поле , где каждый бит определяет NMS статус оддного спутника: bit[0] – PRN номер известен (сопроводительная информация, которую излучает сам спутник), bit[1] – спутник отслеживается, bit[2] – SNR неизвестен или недоступен., bit[4] – спутник отслеживается, но не используется для определения координат , bit[5] – спутник не отслеживается, но в эфире, bit[6] 0 – действителен сигнал ионосферной модели, bit[7] 0 – действителен сигнал модели тропосферы.
        /// <summary>
        /// 255 is a sentinel, not a channel. Check for it before treating the value as a channel in
        /// the range 0-11.
        /// </summary>
        public static string oidESSatteliteSvChanel = "1.3.6.1.4.1.45031.4.2.14.1.3.";//C gpsSvChan.Canal. Значения с 0 по 11 и 255. 255 – спутник неактивен.
        /// <summary>
        /// 255 marks an unavailable level rather than a strength in dB-Hz, so it must not be
        /// averaged or plotted as a reading.
        /// </summary>
        public static string oidESSatteliteSvSignalLevel = "1.3.6.1.4.1.45031.4.2.14.1.4.";//C gpsSvSignalLevel(Качество сигнала спутника. Значение в дБ Гц.Диапазон 15.9999дБ - 74,9999дБ.),1<<8dBHz (when = 255, quality range is Not available) .
        public static string oidESSatteliteSvAzimuthAngle = "1.3.6.1.4.1.45031.4.2.14.1.5.";//C gpsSvAzimuthAngle. Азимут спутника угол в градусах. Отсчет от сервера.
        public static string oidESSatteliteSvElevationAngle = "1.3.6.1.4.1.45031.4.2.14.1.6.";//C gpsSvElevationAngle. Высота спутника в градусах.
        public static string oidESSatteliteSvType = "1.3.6.1.4.1.45031.4.2.14.1.7.";//C gpsSvType. Режим работы спутников. 0 – working; 1- In testing; 2- test mode
        public static string oidESSatteliteSvUsed = "1.3.6.1.4.1.45031.4.2.14.1.8.";//C gpsSvUsed. Спутник, который использован для определения координат. 1 – used; 0 – not used.
        public static string oidESSatteliteSvTimeFix = "1.3.6.1.4.1.45031.4.2.14.1.9.";//C gpsSvTimeFix. Указывает является ли время определенным. 1 – time Fixed; 0 – time Isn't fixed.
        public static string oidESSatteliteSvPosFix = "1.3.6.1.4.1.45031.4.2.14.1.10.";//C gpsSvPosFix. Указывает определены ли координаты. 1 – positions Fixed; 0 – cordinates 0 isn't fix.

        /// <summary>
        /// The TCP socket table has columns 1 to 12, and each needs the row number appended, the
        /// same as the satellite table.
        /// </summary>
        public static string oidES_TCPSocketTable_TCPsocketsIndex = "1.3.6.1.4.1.45031.3.1.9.1.1.";//номер по-порядку
        public static string oidES_TCPSocketTable_TCPsocketsString = "1.3.6.1.4.1.45031.3.1.9.1.2.";
        public static string oidES_TCPSocketTable_InOctetsInSession = "1.3.6.1.4.1.45031.3.1.9.1.3.";
        public static string oidES_TCPSocketTable_OutOctetsInSession = "1.3.6.1.4.1.45031.3.1.9.1.4.";
        public static string oidES_TCPSocketTable_LocalIP = "1.3.6.1.4.1.45031.3.1.9.1.5.";
        public static string oidES_TCPSocketTable_LocalPort = "1.3.6.1.4.1.45031.3.1.9.1.6.";
        public static string oidES_TCPSocketTable_RemoteIP = "1.3.6.1.4.1.45031.3.1.9.1.7.";
        public static string oidES_TCPSocketTable_RemotePort = "1.3.6.1.4.1.45031.3.1.9.1.8.";
        public static string oidES_TCPSocketTable_TCPsocketsState = "1.3.6.1.4.1.45031.3.1.9.1.9.";
        public static string oidES_TCPSocketTable_ReOpenCount = "1.3.6.1.4.1.45031.3.1.9.1.10.";
        public static string oidES_TCPSocketTable_InOctets = "1.3.6.1.4.1.45031.3.1.9.1.11.";
        public static string oidES_TCPSocketTable_OutOctets = "1.3.6.1.4.1.45031.3.1.9.1.12.";
        public static string oidESENKMdiagFreeFastMem = "1.3.6.1.4.1.45031.3.1.10.0";
        public static string oidESENKMdiagFastMemoryInUse = "1.3.6.1.4.1.45031.3.1.11.0";
        public static string oidESENKMdiagFreeSlowMem = "1.3.6.1.4.1.45031.3.1.12.0";
        public static string oidESENKMdiagSlowMemoryInUse = "1.3.6.1.4.1.45031.3.1.13.0";
        //sysMibESGsmModem 
        public static string oidESGsmConnectionStatus = "1.3.6.1.4.1.45031.6.1.3.0";
        public static string oidESGsmConnectionLastSendCommand = "1.3.6.1.4.1.45031.6.1.4.0";
        public static string oidESGsmConnectionCountRepeatCommand = "1.3.6.1.4.1.45031.6.1.5.0";
        public static string oidESGsmLastTimeInPPPstate = "1.3.6.1.4.1.45031.6.1.6.0";
        public static string oidESGsmLastTimeInRINGstate = "1.3.6.1.4.1.45031.6.1.7.0";
        public static string oidESGsmStartTimeOfRINGstate = "1.3.6.1.4.1.45031.6.1.8.0";
        public static string oidESGsmTimeSinceModemReset = "1.3.6.1.4.1.45031.6.1.9.0";
        public static string oidESGsmModemState = "1.3.6.1.4.1.45031.6.1.10.0";
        public static string oidESGsmMyIP = "1.3.6.1.4.1.45031.6.1.11.0";
        //ESGsmModem ASC0
        public static string oidESGsmModemStateASC0 = "1.3.6.1.4.1.45031.6.1.12.0";
        public static string oidESGsmstateTimerASC0 = "1.3.6.1.4.1.45031.6.1.13.0";
        public static string oidESGsmStateUSB = "1.3.6.1.4.1.45031.6.1.14.0";
        public static string oidESGsmPingStateTimer = "1.3.6.1.4.1.45031.6.1.15.0";
        public static string oidESGsmCountUnrequitedPing = "1.3.6.1.4.1.45031.6.1.16.0";
        public static string oidESGsmSuccessfulPing = "1.3.6.1.4.1.45031.6.1.17.0";
        public static string oidESGsmUnsuccessfulPing = "1.3.6.1.4.1.45031.6.1.18.0";
        public static string oidESGsmPingClosePPP = "1.3.6.1.4.1.45031.6.1.19.0";

        //sysMibESMobileModem
        public static string oidESGsmMobileCell = "1.3.6.1.4.1.30140.4.3.0";




        //таблицы каналов - NAME (LocalIP_RemoteIP_LocalPort_RemotePort)
        public static string oidESchanneldiagChannelIndex = "1.3.6.1.4.1.45031.3.1.5.1.";// O "1.0 ОТКРЫТ ПАССИВНЫЙ (TCP)
        //2.0 ОТКРЫТ АКТИВНЫЙ (TCP)
        //3.0 ОТКРЫТ ПАССИВНЫЙ (UDP)
        //4.0 ОТКРЫТ АКТИВНЫЙ (UDP)
        //5.0 ОТКРЫТ NTP СОКЕТ
        //6.0 ЗАКРЫТ

        //строчки с Соотвествием
        public static string oidESchanneldiagChannelArray = "1.3.6.1.4.1.45031.3.1.5.1.";// O Массив индексов свободных для открытия каналов N = Индекс PPP – 2 
        //AA AA – 0, 3, 5, 8
        //BB BB – 19, 20, 21, 22

        public static string oidESchanneldiagChannelState = "1.3.6.1.4.1.45031.3.1.5.1.";// O состояния,у каждого сокета. для PPP_
        //-1 NOT USED		
        //0 CLOSED		
        //1 PASSIVE_OPEN		
        //2 ACTIVE_OPEN		
        //3 ESTABLISHED		
        //4 CLOSE_WAIT		
        //5 LAST_ACK		
        //6 FIN_WAIT_1		
        //7 FIN_WAIT_2		
        //8 CLOSING		
        //9 TIME_WAIT		
        //10 SYNC_UPDATING(SNTP)		
        //11 ESTABLISHED_W(I)FI
        public static string oidESchanneliagChannelInOctets = "1.3.6.1.4.1.45031.3.1.5.1.";// O Входящий суммарный поток на канале. только для PPP + LCP
        /// <summary>
        /// Every channel-table constant holds the same entry prefix. The column number and the row
        /// index must both be appended, because the constant's name alone does not select a column.
        /// </summary>
        public static string oidESchanneldiagChannelOutOctets = "1.3.6.1.4.1.45031.3.1.5.1.";// O Исходящий суммарный поток на канале
        public static string oidESchanneldiagChannelLocalIP = "1.3.6.1.4.1.45031.3.1.5.1.";// Локальный IP адрес
        public static string oidESchanneldiagChannelLocalPort = "1.3.6.1.4.1.45031.3.1.5.1.";// Локальный порт	
        public static string oidESchanneldiagChannelRemoteIP = "1.3.6.1.4.1.45031.3.1.5.1.";// Удаленный IP адрес
        public static string oidESchanneldiagChannelRemotePort = "1.3.6.1.4.1.45031.3.1.5.1.";// Удаленный порт



        //если ENKM
        //if-mib
        public static string oidifNumber = "1.3.6.1.2.1.2.1.0";// только интерфейсов
        /// <summary>
        /// This is the IF-MIB ifEntry prefix, and all five ifTable constants are equal. Append the
        /// column (ifIndex 1, ifDescr 2, ifPhysAddress 6, ifInOctets 10, ifOutOctets 16) and then
        /// the interface index. For example, ifDescr of interface 2 is 1.3.6.1.2.1.2.2.1.2.2.
        /// </summary>
        public static string oidifIndex = "1.3.6.1.2.1.2.2.1.";
        public static string oidifDescr = "1.3.6.1.2.1.2.2.1.";// строчка
        public static string oidifPhysAddress = "1.3.6.1.2.1.2.2.1.";//маска или MAC
        /// <summary>
        /// In IF-MIB, ifInOctets and ifOutOctets are 32-bit counters that wrap to 0 after
        /// 4294967295. Traffic computed from two polls must allow for that wrap.
        /// </summary>
        public static string oidifInOctets = "1.3.6.1.2.1.2.2.1.";// суммарный поток байт
        public static string oidifOutOctets = "1.3.6.1.2.1.2.2.1.";
        public static string oid_ENCS2_DebugEnableSynhInternalSekunds = "1.3.6.1.4.1.45031.4.3.1.0";// O
        public static string oid_ENCS2_DebugSnmpDeltaT = "1.3.6.1.4.1.45031.4.3.2.0";// O
        public static string oid_ENCS2_DebugCountOfBadPPS = "1.3.6.1.4.1.45031.4.3.3.0";// O
        public static string oid_ENCS2_DebugEnableSynhEnks = "1.3.6.1.4.1.45031.4.3.4.0";// O
        public static string oid_ENCS2_DebugEnableTransmitTimeToEnks = "1.3.6.1.4.1.45031.4.3.5.0";// O
        public static string oid_ENCS2_DebugSnmpMsAtPPS = "1.3.6.1.4.1.45031.4.3.6.0";// O
        public static string oid_ENCS2_DebugSnmpMillisecond = "1.3.6.1.4.1.45031.4.3.7.0";// O
        public static string oid_ENCS2_DebugSnmpMytimeMsCapture8FAB = "1.3.6.1.4.1.45031.4.3.8.0";// O
        public static string oid_ENCS2_DebugSnmpMytimeMsCapture8FAC = "1.3.6.1.4.1.45031.4.3.9.0";// O
        public static string oid_ENCS2_DebugSnmpIgnoreGPSsecond = "1.3.6.1.4.1.45031.4.3.10.0";// O
        public static string oid_ENCS2_DebugSnmpSecondUTCsec = "1.3.6.1.4.1.45031.4.3.11.0";// O
        public static string oid_ENCS2_DebugSnmpLocalSecond = "1.3.6.1.4.1.45031.4.3.12.0";// O
        public static string oid_ENCS2_DebugSnmpTSIPstatisticSecTSIPkadr = "1.3.6.1.4.1.45031.4.3.13.0";// O
        public static string oid_ENCS2_DebugSnmpMytimeTFnoUTCinfo = "1.3.6.1.4.1.45031.4.3.14.0";// O 
        public static string oid_ENCS2_DebugSnmpDeltaTbad = "1.3.6.1.4.1.45031.4.3.15.0";// O 
        public static string oid_ENCS2_DebugSnmpPredDeltaBad = "1.3.6.1.4.1.45031.4.3.16.0";// O 

        public static string oid_ENCS2_IndexDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.1.0";// O - текущий индекс в циклическом буфере размера - 5 минутный размер измерений 600, 1 час 3600 раз
        public static string oid_ENCS2_CurrentDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.2.0";//O пример 52258576 current GPSPTPdelta
        public static string oid_ENCS2_MaxMinuteDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.3.0";//O  74370567 minute
        public static string oid_ENCS2_MinMinuteDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.4.0";//   O 70910888 minute
        public static string oid_ENCS2_AverageMinuteDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.5.0";//  O 72576682 средняя за минуту
        /// <summary>
        /// The hour window contains the current minute. So the hour maximum is never below the
        /// minute maximum and the hour minimum never above the minute minimum, which is why the
        /// example values match.
        /// </summary>
        public static string oid_ENCS2_MaxHourDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.6.0";//  O 74370567 максимальная за час
        public static string oid_ENCS2_MinHourDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.7.0";//  O 70910888 минимальная за час
        public static string oid_ENCS2_AverageHourDeltaGPSPTP = "  1.3.6.1.4.1.45031.4.4.8.0";  // O 72514230 средняя за час
    }
}
