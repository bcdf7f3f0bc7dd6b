using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Класс реализующий работу с устройством через SNMP соединение, используя заданную конфигурацию
    /// </summary>
    public class Connection
    {
        #region Fields
        //Host адрес шлюза
        private IPAddress _host;
        //Community - для SNMP аутентификации без шифрования
        private string _community;
        //Версия SNMP
        private byte _versionSNMP;
        //Длина Community
        private int commlength;
        //Длина OID
        private int miblength;
        //Длина возвращаемого запросом значения
        private int datalength;
        //Начало запрашиваемого значения
        private int datastart;
        //Длина ответа
        private int responseLength;
        private string LastMibString = string.Empty;

        private byte[] response = new byte[1024];

        private SocketException se = new SocketException();
        #endregion


        #region Events
        public event ViewModel.EventMethod OnError;
        public event ViewModel.EventMethod OnGetData;
        #endregion

        /// <summary>
        /// Конструктор класса соединения
        /// </summary>
        /// <param name="host">IP-адрес удаленного устройства</param>
        /// <param name="community">Пароль для SNMP аутентификации</param>
        /// <param name="versionSNMP">Версия протокола SNMP</param>
        public Connection(IPAddress host, string community = "public", byte versionSNMP = 0)
        {
            _host = host;
            _community = community;
            // Written as is into the version field, where 0 is SNMPv1 and 1 is SNMPv2c.
            _versionSNMP = versionSNMP;
            // 161 is the standard SNMP agent port.
            iep = new IPEndPoint(_host, 161);
        }

        public IPEndPoint iep = null;

        private void ParseOID(string[] oid, ref byte[] mib)
        {
            var miblength = oid.Length;
            var charpos = miblength;


            //Нумеруем каждый байт OID, первые два обязательно. Остальные с 2 по {oid.Length}
            var k = 0;
            // Arcs 0 and 1 are not encoded here. GetPacket writes them as the single byte 43.
            for (int i, j = 2; j < charpos; j++)
            {
                i = Convert.ToInt32(oid[j]);
                // Values above 127 go out in base 128, high groups first, with bit 7 set on all
                // but the last. For 300, the low group is 300&127 = 44 and the next is 2|128 =
                // 130, written as 130, 44.
                if (i > 127)
                {
                    var quo = new List<byte>();
                    var q = i >> 7;
                    quo.Add(Convert.ToByte(i & 255 & 127));
                    while (q > 0)
                    {
                        int num = (q & 127) + 128;
                        quo.Add(Convert.ToByte(num));
                        q >>= 7;
                    }

                    for (int a = 0; a < quo.Count; a++)
                    {
                        mib[k + a] = quo[quo.Count - 1 - a];
                        miblength++;
                    }

                    k += quo.Count;
                }
                else
                {
                    mib[k] = Convert.ToByte(i);
                    k++;
                }
            }

            //Задаем размерность массиву с исходным массивом OID
            System.Array.Resize(ref mib, k);
        }

        private void GetPacket(string request, string mibstring, ref byte[] packet, ref int snmplen)
        {
            byte[] mib = new byte[1024];
            //Длина Community
            int commlength = _community.Length;
            string[] oid = mibstring.Split('.');
            //Текущий байт пакета
            int packetpos = 0;

            ParseOID(oid, ref mib);
            //Определение размерности пакета по длине Community и OID
            int miblength = mib.Length;
            // The packet is 28 fixed framing bytes plus the community and the encoded OID tail.
            // For "public" and 1.3.6.1.2.1.1.3.0 the tail is 6,1,2,1,1,3,0 (7 bytes), so the
            // packet is 41 bytes with an outer length byte of 39.
            snmplen = 29 + commlength + miblength - 1;

            //Формирование пакета
            //Команда SEQUENCE OID | Указание длины SNMP пакета | INTEGER | Длина версии SNMP SNMP v1 | Тип данных: версия SNMP
            packet[packetpos++] = 48;
            // Every length here is a single byte. Convert.ToByte throws OverflowException once a
            // value exceeds 255.
            packet[packetpos++] = Convert.ToByte(snmplen - 2);
            packet[packetpos++] = 2;
            packet[packetpos++] = 1;
            packet[packetpos++] = _versionSNMP;
            //Команда OctetString C community | Указание длины community | запись байт community
            packet[packetpos++] = 4;
            packet[packetpos++] = Convert.ToByte(commlength);
            var data = Encoding.ASCII.GetBytes(_community);
            Array.Copy(data, 0, packet, packetpos, data.Length);
            packetpos += data.Length;
            //Запись типа команды в зависимости от request | Указание длины пакета
            packet[packetpos++] = (request.Equals("get")) ? (byte)160 : (byte)161;
            // PDU content is 19 fixed bytes plus the OID tail, so 26 in the example above.
            packet[packetpos++] = Convert.ToByte(20 + miblength - 1);
            //Фиксированные параметры пакета в соответствии с SNMP
            packet[packetpos++] = 2;
            // The request id, error status and error index are always 0, so a reply is matched to
            // its request only by OID in IsOidEquals.
            packet[packetpos++] = 2;
            packet[packetpos++] = 0;
            packet[packetpos++] = 0;
            packet[packetpos++] = 2;
            packet[packetpos++] = 1;
            packet[packetpos++] = 0;
            packet[packetpos++] = 2;
            packet[packetpos++] = 1;
            packet[packetpos++] = 0;
            packet[packetpos++] = 48;
            // The varbind list holds one varbind of 7 plus tail bytes.
            packet[packetpos++] = Convert.ToByte(6 + miblength + 1);
            packet[packetpos++] = 48;
            packet[packetpos++] = Convert.ToByte(6 + miblength - 1);
            packet[packetpos++] = 6;
            // The OID length counts the byte 43, which stands for the arcs 1.3 (40*1+3 under BER).
            packet[packetpos++] = Convert.ToByte(mib.Length + 1);
            packet[packetpos++] = 43;
            //Запись байт OID
            Array.Copy(mib, 0, packet, packetpos, mib.Length);
            packetpos += mib.Length;
            // A NULL value placeholder, as a get varbind carries no value.
            packet[packetpos++] = 5;
            packet[packetpos++] = 0;
            //Формирование размерности массива в соответствии с пакетом
            Array.Resize(ref packet, snmplen);
        }

        /// <summary>
        /// Создание UDP соединения и последующей отправки и получения ответа UDP пакетом
        /// </summary>
        /// <param name="request">Тип SNMP запроса: get, getnext, set</param>
        /// <param name="mibstring">SNMP OID</param>
        /// <param name="timeoutRecieve">Ожидание ответа</param>
        /// <returns>Возвращает массив байт с ответом или null при ошибки</returns>
        public byte[] get(string request, string mibstring, int timeoutRecieve)
        {
            int len = 0;
            byte[] packet = new byte[1024];
            byte[] result_packet = new byte[1024];
            GetPacket(request, mibstring, ref packet, ref len);//Получение пакета в зависимости от SNMP запроса и OID, 
                                                               //пакет записывается в массив байт packet, len - длина пакета

            Socket udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeoutRecieve);

            Pooling.CodeError = 0;
            EndPoint ep = iep;

            // Up to three send/receive tries. A SocketException, including the receive timeout
            // given in milliseconds, waits 100 ms before the next try.
            for (int i = 0; i < 3; i++)
            {

                try
                {
                    udpSocket.SendTo(packet, len, SocketFlags.None, iep);//Отправка пакета (адрес шлюза задается заранее)

                    udpSocket.ReceiveFrom(result_packet, SocketFlags.None, ref ep);//Ожидание ответа и запись в массив байт result_packet

                    // The buffer is fresh for each call, so bytes past the reply are zero.
                    // SNMPRequest trims it using the length byte.
                    return result_packet;
                }
                catch (SocketException ex)
                {
                    se = ex;
                    Thread.Sleep(100);
                }
                catch (Exception oops)
                {
                    OnError(oops, null);
                    // 0xFF in the first byte is the marker SNMPRequest treats as failure. A
                    // well-formed reply starts with 48.
                    result_packet[0] = 0xFF;
                }

            }
            // CodeError is reset to 0 on each call and set to 1 only after all three tries fail.
            Pooling.CodeError = 1;
            OnError(se, null);
            return null;
        }

        //Основная точка взиамодействия с данным классом. Предоставляет методы по обработке SNMP запроса с обработкой ошибок и исключений. Предоставляет возвращаемое значение исходя из заданного типа
        public object SNMPRequest(string mibstring, int timeoutRecieve = 1000, string request = "get")
        {
            //В зависимости от типа запроса остаются эквивалентные переменные с разной логикой работы
            object communication = "";
            int tcode = -1;
            LastMibString = mibstring;
            response = get(request, mibstring, timeoutRecieve);
            if (response == null || response[0] == 0xFF)
            {
                OnError(new TimeoutException(), null);
                return null;
            }
            else OnGetData(null, new EventArgs());

            //Если ответ не 0, то есть Код Ошибки пакета равен 0 (OK) и ответ существует, и OID ответа = OID запроса, то достаем данные из различ. мест, иначе null
            if ((IsOidEquals(mibstring, response) && response[0] != 0xFF) && response != null && response[0] != 0x00)
            {
                // The total is the outer length plus the tag and the length bytes (more than one
                // in the long form that a reply over 127 bytes takes).
                int lengthEnd = 1;
                responseLength = BerLength(response, ref lengthEnd);
                responseLength += lengthEnd;
                //Длина общего пакета
                int a = response[14];
                System.Array.Resize(ref response, responseLength);
                if (response.Length < 7)
                {
                    OnError(new IndexOutOfRangeException(), null);
                    return null;
                }
                //Длина Community
                // The shift of the OID length byte from its index 23 under an empty community,
                // found by walking the fields, whose lengths may differ in size.
                commlength = OidTagIndex(response) - 22;//Номер байт для размера пакета
                if (response.Length < 24 + commlength)
                {
                    OnError(new IndexOutOfRangeException(), null);
                    return null;
                }
                //Длина OID
                miblength = Convert.ToInt16(response[23 + commlength]);//В зависимости от длины community
                //Processing exception datalength and tcode
                if (response.Length < 26 + commlength + miblength)
                {
                    OnError(new IndexOutOfRangeException(), null);
                    return null;
                }
                //Код характерный для типа данных, iso.org.dod.internet.private.enterprises - все что может предоставить устройство; где-то OID предоставляет тип данных, где-то на код-символ типа надо смотреть в прописанную для этого мибу data_packet - документация
                tcode = Convert.ToInt16(response[24 + commlength + miblength]);
                //Длина данных запроса (в байтах)
                datastart = 25 + commlength + miblength;
                datalength = BerLength(response, ref datastart);
                if (datastart + datalength > response.Length)
                {
                    OnError(new IndexOutOfRangeException(), null);
                    return null;
                }
            }

            // datalength is a field, so after a mismatched OID it still holds the value from the
            // previous reply.
            if (datalength == 0)
                return null;

            //Обработка запроса: код символ типа, характерный для функции MIB типа обработки информации, по нему конвертируется давольно сложно упаковываемая информация в пакте-формате. Можно просто взять материал и вставить в свой пакет-формат открытие, используя примерно то-же
            switch (tcode)
            {
                case 2:
                    communication = ParseIntegerRequest();
                    break;

                case 4:
                    communication = ParseStringRequest();
                    break;

                case 5:
                    communication = ParseIntegerRequest();
                    break;

                case 64:
                    communication = ParseIpAddress();
                    break;

                case 65:
                    communication = ParseUnsigned32Request();
                    break;

                case 67:
                    communication = ParseDateTimeRequest();
                    break;

                default:
                    communication = null;
                    break;
            }
            return communication;
        }

        /// <summary>
        /// Сравнение исходного запроса и массива байт ответа
        /// </summary>
        /// <param name="mibstring">SNMP запрос</param>
        /// <param name="response">Массив байт с ответом</param>
        /// <returns>true, если OID запроса равно OID ответа</returns>
        bool IsOidEquals(string mibstring, byte[] response)
        {
            string[] oid = mibstring.Split('.');
            // Arcs above 255 take several bytes, so the buffer is sized as in GetPacket.
            var mib = new byte[1024];
            ParseOID(oid, ref mib);

            var oldmib = new byte[mib.Length];
            // The OID bytes after the leading 43 follow the OID tag and its length byte.
            Array.Copy(response, OidTagIndex(response) + 3, oldmib, 0, oldmib.Length);
            for (var i = 0; i < mib.Length; i++)
                if (mib[i] != oldmib[i]) return false;

            return true;
        }

        /// <summary>
        /// Reads the BER length at pos and moves pos past it: one byte below 128, else 0x80 plus
        /// the count of the big-endian bytes that follow.
        /// </summary>
        static int BerLength(byte[] data, ref int pos)
        {
            int length = data[pos++];
            if (length < 0x80) return length;
            int count = length & 0x7F;
            length = 0;
            while (count-- > 0) length = (length << 8) | data[pos++];
            return length;
        }

        /// <summary>
        /// Index of the OID tag (6) of the first varbind in a reply: message, version, community,
        /// PDU, request id, error status and index, varbind list and varbind come before it.
        /// </summary>
        static int OidTagIndex(byte[] data)
        {
            int pos = 1;
            BerLength(data, ref pos);
            for (int i = 0; i < 8; i++)
            {
                pos++;
                int length = BerLength(data, ref pos);
                // The PDU (2), the varbind list (6) and the varbind (7) are entered, the others
                // skipped.
                if (i != 2 && i < 6) pos += length;
            }
            return pos;
        }

        /// <summary>
        /// Получение ответа на SNMP запрос, преобразованный в соответствии с запрашиваемым типом значения
        /// </summary>
        /// <param name="mibstring">SNMP запрос</param>
        /// <param name="raw">Если запрашиваемое значение тип STRING, то задать true</param>
        /// <param name="timeoutRecieve">Ожидание ответа</param>
        /// <returns></returns>
        public object SNMPRequest(string mibstring, bool raw, int timeoutRecieve = 3000)
        {
            //Если хотим получить сырые данные ответа
            var value = SNMPRequest(mibstring, timeoutRecieve);
            // Relies on response, datastart and datalength left by the call above, and requests on
            // one instance share these fields. A null value or the value "0" gives "n/a".
            if (value == null || value.ToString().Equals("0")) return "n/a";
            if (response == null || datastart < 0 || datastart + datalength > response.Length) return "n/a";

            byte[] sd = new byte[datalength];
            Array.Copy(response, datastart, sd, 0, datalength);
            string hex = String.Empty;

            for (var i = 0; i < sd.Length; i++)
            {
                // Hex bytes are joined by colons, so 0x00 0x1A gives "00:1A".
                hex += sd[i].ToString("X2") + ":";
            }
            hex = (hex.Length > 0) ? hex.Remove(hex.Length - 1, 1) : "n/a";

            return hex;
        }

        /// <summary>
        /// Конвертация данных от 1-го до 4-х байт в UInt32
        /// </summary>
        /// <param name="sign">true, если исходный массив байт данных имеет отрицательное знаковое значение</param>
        /// <returns></returns>
        uint ByteToLong(bool sign)
        {
            uint ret = 0;
            bool signByte = false;       // Для отрицательных чисел

            if (null != response && response.Length > datastart)
            {
                if (response[datastart] > 128)
                {
                    signByte = true;
                }
            }

            for (int j = datalength - 1; j >= 0 && null != response && datastart < response.Length; j--)
            {
                // Big-endian: bytes 0x01 0x2C with datalength 2 give 300. Each read advances the
                // datastart field.
                ret += (uint)(response[datastart++] << (8 * j));
            }

            return (uint)((signByte && sign) ? ret ^ 0xFFFFFFFFFFFFFF00 : ret);
        }

        /// <summary>
        /// Конвертация данных от 1-го до 4-х байт в integer
        /// </summary>
        /// <param name="sign">true, если исходный массив байт данных имеет отрицательное знаковое значение</param>
        /// <returns></returns>
        int ByteToInt(bool sign)
        {
            // Index 0 (four 0xFF bytes) is picked only when sign is set and the first byte is
            // negative as sbyte. Otherwise the padding is zeros.
            var signByteArray = new[] { BitConverter.GetBytes(-1), new byte[] { 0, 0, 0, 0 }, new byte[] { 0, 0, 0, 0 } };

            // Takes up to four bytes from datastart, reverses them to little-endian, pads to four
            // bytes and ORs them together. A single byte 0xFE that ends the reply gives -2 with
            // sign and 254 without.
            return
                Enumerable.Take(
                    Enumerable.Concat(
                        Enumerable.Reverse(
                            Enumerable.Take(
                                Enumerable.Skip(response, datastart), 4)), signByteArray[sign ? Math.Sign(unchecked((sbyte)
                                    Enumerable.ElementAtOrDefault(
                                        response, datastart))) + 1 : 1]), 4)
                                .Select((b, i) => b << i * 8)
                                .Aggregate((v, x) => v | x);
        }

        /// <summary>
        /// Парсер для OctetString
        /// </summary>
        /// <returns>ASCII строка</returns>
        public string ParseStringRequest()
        {
            if (datastart + datalength > response.Length) return string.Empty;
            return Encoding.ASCII.GetString(response, datastart, datalength);
        }

        /// <summary>
        /// Парсер для Int32
        /// </summary>
        /// <returns></returns>
        public int ParseIntegerRequest()
        {
            return ByteToInt(true);
        }

        /// <summary>
        /// Парсер для UInt32
        /// </summary>
        /// <returns></returns>
        public long ParseUnsigned32Request()
        {
            return ByteToLong(false);
        }

        /// <summary>
        /// Парсер для DateTime
        /// </summary>
        /// <returns></returns>
        public string ParseDateTimeRequest()
        {
            long uptime = ByteToInt(false);
            // TimeTicks count hundredths of a second, hence the factor of 10 for milliseconds.
            // 123456 gives "20м 34,560с", 8640000 gives "1д " and zero gives an empty string.
            DateTime span_t = new DateTime(0).AddMilliseconds(uptime * 10);

            int d = (int)(span_t.Ticks / TimeSpan.TicksPerDay);
            string dy = (d > 0) ? String.Format("{0}д ", d) : "";

            int hh = span_t.Hour;
            int mm = span_t.Minute;
            int ss = span_t.Second;

            string hhh = (hh > 0) ? string.Format("{0}ч ", hh) : "";
            string mmm = (mm > 0) ? string.Format("{0}м ", mm) : "";
            // Milliseconds appear only when the seconds part is non-zero.
            string sss = (ss > 0) ? string.Format("{0},{1}с", ss, span_t.Millisecond) : "";
            return dy + hhh + mmm + sss;
        }

        /// <summary>
        /// Композитор для IpAddress
        /// </summary>
        /// <returns>203.0.113.10</returns>
        public string ParseIpAddress()
        {
            if (response == null || datastart + 4 > response.Length) return string.Empty;
            // Reads exactly four bytes regardless of datalength and advances datastart by four.
            return string.Format("{0}.{1}.{2}.{3}", response[datastart++], response[datastart++], response[datastart++], response[datastart++]);
        }
    }

    /// <summary>
    /// В случае неверного интервала разграничения пакета ответа на OID и data данный exception вызывает
    /// </summary>
    public class DataLengthZeroException : Exception
    {
        public DataLengthZeroException()
            : base()
        {
        }
    }

}
