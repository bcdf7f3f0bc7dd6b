namespace SNMPDiagWPF
{
    /// <summary>
    /// OIDs for this device under 45031.7. The GPS and satellite constants mirror OidENCS, but
    /// under 7.4 instead of 4.2. Shared decoding works only if the prefix is taken from the
    /// matching class.
    /// </summary>
    public static class OidPMU
    {
        public static string oiddiagSerialNumers = "1.3.6.1.4.1.45031.7.1.1.0";
        public static string oiddiagFirmware = "1.3.6.1.4.1.45031.7.1.2.0";
        public static string oiddiag6Ccount = "1.3.6.1.4.1.45031.7.1.3.0";
        public static string oiddiag6Dcount = "1.3.6.1.4.1.45031.7.1.4.0";
        public static string oiddiag5Ccount = "1.3.6.1.4.1.45031.7.1.5.0";
        public static string oiddiag5Dcount = "1.3.6.1.4.1.45031.7.1.6.0";
        public static string oiddiag8FABcount = "1.3.6.1.4.1.45031.7.1.7.0";
        public static string oiddiag8FACcount = "1.3.6.1.4.1.45031.7.1.8.0";
        public static string oiddiag6Cerror = "1.3.6.1.4.1.45031.7.1.9.0";
        public static string oiddiag6Derror = "1.3.6.1.4.1.45031.7.1.10.0";
        public static string oiddiag5Cerror = "1.3.6.1.4.1.45031.7.1.11.0";
        public static string oiddiag5Derror = "1.3.6.1.4.1.45031.7.1.12.0";
        public static string oiddiag8FABerror = "1.3.6.1.4.1.45031.7.1.13.0";
        public static string oiddiag8FACerror = "1.3.6.1.4.1.45031.7.1.14.0";
        public static string oiddiagBKVsynh = "1.3.6.1.4.1.45031.7.1.15.0";
        public static string oiddiagFiltrNumber = "1.3.6.1.4.1.45031.7.1.16.0";
        //Электрические данные
        public static string oiddiagFiltrIndex = "1.3.6.1.4.1.45031.7.1.17.1.1.";
        public static string oiddiagFiltrDescr = "1.3.6.1.4.1.45031.7.1.17.1.2.";
        public static string oiddiagErrorFiltr = "1.3.6.1.4.1.45031.7.1.17.1.3.";
        //GPS
        public static string oidESgpsStatusLatitude = "1.3.6.1.4.1.45031.7.4.1.0";// gpsStatusLatitude.0 Latitude in decimal format
        public static string oidESgpsStatusLongitude = "1.3.6.1.4.1.45031.7.4.2.0";// gpsStatusLongitude.0 Longitude in decimal format
        public static string oidESgpsStatusAltitude = "1.3.6.1.4.1.45031.7.4.3.0";// gpsStatusAltitude.0 Altitude in centimeters
        public static string oidESgpsStatusPDOP = "1.3.6.1.4.1.45031.7.4.4.0";// gpsStatusPDOP.0  PDOP(Position Dilution of Precision)	0.01
        public static string oidESgpsStatusHDOP = "1.3.6.1.4.1.45031.7.4.5.0";// gpsStatusHDOP.0  HDOP(Horizontal Dilution of Precision)	0.01
        public static string oidESgpsStatusVDOP = "1.3.6.1.4.1.45031.7.4.6.0";// gpsStatusVDOP.0 VDOP(Vertical Dilution of Precision)	0.01
        public static string oidESgpsStatusTDOP = "1.3.6.1.4.1.45031.7.4.7.0";// gpsStatusTDOP.0 TDOP(Time Dilution of Precision)	0.01
        public static string oidESgpsStatusTemperature = "1.3.6.1.4.1.45031.7.4.8.0";// gpsStatusTemperature.0	receiver's temperature	0.01Celcium
        public static string oidESgpsDecodingStatus = "1.3.6.1.4.1.45031.7.4.9.0";// gpsDecodingStatus.0 Position Status report
        public static string oidESgpsGetTime = "1.3.6.1.4.1.45031.7.4.10.0";// gpsGetTime.0 GPS time(UTC)	only integer part[sec]
        public static string oidESgpsGetUTCinfo = "1.3.6.1.4.1.45031.7.4.11.0";// gpsGetUTCinfo.0	Applied UTC parameters
        public static string oidESgpsStatusNumSVsolution = "1.3.6.1.4.1.45031.7.4.12.0";// gpsStatusNumSVsolution.0 Number of satellites involved in the navigation solution
        public static string oidESgpsStatusNumTrackSV = "1.3.6.1.4.1.45031.7.4.13.0";// gpsStatusNumTrackSV.0 Number of tracked satellites
        //таблица спутники
        public static string oidESSatteliteidSat = "1.3.6.1.4.1.45031.7.4.14.1.1.";//O satellite id. Четыре цифры номер записи (0001-0012). Всегда.
        public static string oidESSatteliteSvPRN = "1.3.6.1.4.1.45031.7.4.14.1.2.";//O gpsSvPRN.((gps)satellite PRN number range 2-32&120-151). Битовое поле , где каждый бит определяет NMS статус оддного спутника: bit[0] – PRN номер известен (сопроводительная информация, которую излучает сам спутник), bit[1] – спутник отслеживается, bit[2] – SNR неизвестен или недоступен., bit[4] – спутник отслеживается, но не используется для определения координат , bit[5] – спутник не отслеживается, но в эфире, bit[6] 0 – действителен сигнал ионосферной модели, bit[7] 0 – действителен сигнал модели тропосферы.
        public static string oidESSatteliteSvChanel = "1.3.6.1.4.1.45031.7.4.14.1.3.";//C gpsSvChan.Canal. Значения с 0 по 11 и 255. 255 – спутник неактивен.
        public static string oidESSatteliteSvSignalLevel = "1.3.6.1.4.1.45031.7.4.14.1.4.";//C gpsSvSignalLevel(Качество сигнала спутника. Значение в дБ Гц.Диапазон 15.9999дБ - 74,9999дБ.),1<<8dBHz (when = 255, quality range is Not available) .
        public static string oidESSatteliteSvAzimuthAngle = "1.3.6.1.4.1.45031.7.4.14.1.5.";//C gpsSvAzimuthAngle. Азимут спутника угол в градусах. Отсчет от сервера.
        public static string oidESSatteliteSvElevationAngle = "1.3.6.1.4.1.45031.7.4.14.1.6.";//C gpsSvElevationAngle. Высота спутника в градусах.
        public static string oidESSatteliteSvType = "1.3.6.1.4.1.45031.7.4.14.1.7.";//C gpsSvType. Режим работы спутников. 0 – working; 1- In testing; 2- test mode
        public static string oidESSatteliteSvUsed = "1.3.6.1.4.1.45031.7.4.14.1.8.";//C gpsSvUsed. Спутник, который использован для определения координат. 1 – used; 0 – not used.
        public static string oidESSatteliteSvTimeFix = "1.3.6.1.4.1.45031.7.4.14.1.9.";//C gpsSvTimeFix. Указывает является ли время определенным. 1 – time Fixed; 0 – time Isn't fixed.
        public static string oidESSatteliteSvPosFix = "1.3.6.1.4.1.45031.7.4.14.1.10.";//C gpsSvPosFix. Указывает определены ли координаты. 1 – positions Fixed; 0 – cordinates 0 isn't fix.

        //измерения - только ENMU Auto
        //Новая таблица, настроено для времени, но с миллисекундами, с названием
        // enmuParameters
        public static string oidMeasNumAllTI = "1.3.6.1.4.1.45031.7.3.1.0";//B
        /// <summary>
        /// The measurement-table constants cover columns 1, 3, 4 and 5, and none covers column 2.
        /// Append the row index to read one measurement.
        /// </summary>
        public static string oidMeastiIndex = "1.3.6.1.4.1.45031.7.3.2.1.1.";//= INDEX{diagMeastiIndex}
        public static string oidMeastiParameter = "1.3.6.1.4.1.45031.7.3.2.1.3.";//OCTET
        public static string oidMeastiTime = "1.3.6.1.4.1.45031.7.3.2.1.4.";//String
        public static string oidMeasDescr = "1.3.6.1.4.1.45031.7.3.2.1.5.";//String
    }
}
