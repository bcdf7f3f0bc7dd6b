/*
 * Models one diagnostic channel row read from a device and turns its raw values into display text.
 * The raw strings and numbers sit behind properties, most of which raise change notifications. The
 * read-only ...String properties rebuild their labels on every read: DiagChannelArray[0] becomes
 * an interface name, DiagChannelArray[1] a protocol name, and DiagChannelState a name from
 * ChannelState. DevType chooses the interface rule, so set it before reading those labels.
 * DiagChannelArray must be assigned before any derived property or ToString is used.
 */
using System;
using System.Linq;

namespace SNMPDiagWPF
{
    public class Channel : NotifyPropertyChanged
    {
        /// <summary>
        /// Device type code. SupportParseNameLAN picks the two-argument interface rule only when it
        /// equals 8.
        /// </summary>
        public int DevType;

        private int diagChannelIndex;
        /// <summary>
        /// Raw parts of the channel text. Element 0 is read as the interface name and element 1,
        /// when present, as the protocol.
        /// </summary>
        private string[] diagChannelArray;
        private string diagChannelInOctets;
        private string diagChannelOutOctets;
        private string diagChannelLocalIP;
        private string diagChannelLocalPort;
        private string diagChannelRemoteIP;
        private string diagChannelRemotePort;
        private int diagChannelState;

        /// <summary>
        /// State names indexed by value minus one: state 1 reads "closed", state 5 "established"
        /// and state 12 "deleteTCB".
        /// </summary>
        public string[] ChannelState =
        {
            "closed",
            "listen",
            "synSent",
            "synReceived",
            "established",
            "finWait1",
            "finWait2",
            "closeWait",
            "closing",
            "lastAck",
            "timeWait",
            "deleteTCB"
        };

        public int DiagChannelIndex
        {
            get { return diagChannelIndex; }
            set { diagChannelIndex = value; OnPropertyChanged("DiagChannelIndex"); }
        }

        public string[] DiagChannelArray
        {
            get { return diagChannelArray; }
            set { diagChannelArray = value; OnPropertyChanged("DiagChannelArray"); }
        }

        public string DiagChannelInOctets
        {
            get { return diagChannelInOctets; }
            set { diagChannelInOctets = value;OnPropertyChanged("DiagChannelInOctets"); }
        }

        public string DiagChannelOutOctets
        {
            get { return diagChannelOutOctets; }
            set { diagChannelOutOctets = value; OnPropertyChanged("DiagChannelOutOctets"); }
        }

        public string DiagChannelLocalIP
        {
            get { return diagChannelLocalIP; }
            set { diagChannelLocalIP = value; OnPropertyChanged("DiagChannelLocalIP"); }
        }

        public string DiagChannelLocalPort
        {
            get { return diagChannelLocalPort; }
            set { diagChannelLocalPort = value; OnPropertyChanged("DiagChannelLocalPort"); }
        }

        public string DiagChannelRemoteIP
        {
            get { return diagChannelRemoteIP; }
            set { diagChannelRemoteIP = value; OnPropertyChanged("DiagChannelRemoteIP"); }
        }

        public string DiagChannelRemotePort
        {
            get { return diagChannelRemotePort; }
            set { diagChannelRemotePort = value; OnPropertyChanged("DiagChannelRemotePort"); }
        }

        public int DiagChannelState
        {
            get { return diagChannelState; }
            set { diagChannelState = value;}
        }

        /// <summary>
        /// Обработанная строка - Протокол для отображения на UI
        /// </summary>
        public string DiagChannelProtocolTypeString
        {
            get {
                // An array holding only the interface part gives an empty protocol label.
                if (DiagChannelArray.Length <= 1)
                    return "";
                else
                    return ParseProtocol(DiagChannelArray[1]);
            }
        }

        /// <summary>
        /// Применяет Функцию ParseInterface, в зависимости от устройства применяет нужное правило преобразования
        /// </summary>
        public string DiagChannelProtocolString
        {
            // Any device type other than 8 uses the one-argument rule, which adds one to the eth
            // number. Type 8 uses the two-argument rule.
            get
            {
                // Преобразование для всех моделей (корректно для моделей Lora, GSM и т.д.)
                if (!SupportParseNameLAN)
                    return ParseInterface(DiagChannelArray[0]);
                // Преобразование для моделей Ethernet
                else
                    return ParseInterface(DiagChannelArray[0], DevType);
            }
        }

        public string DiagChannelStateString
        {
            get 
            {
                // Zero or a negative value means no state was reported, and it shows "n/a".
                if (DiagChannelState <= 0)
                    return "n/a";
                // The shift by one is needed because values start at 1. For example, 5 maps to
                // index 4, "established".
                return ChannelState[DiagChannelState - 1];
            }
        }

        /// <summary>
        /// Проверка - необходимо ли очистить наименование интерфейса
        /// </summary>
        private bool SupportParseNameLAN
        {
            get { return DevType == 8; }
        }

        private string ParseProtocol(string protocol) 
        {
            // The token is trimmed first so that padded tokens still match a case. Unknown tokens
            // come back trimmed but otherwise unchanged.
            protocol = protocol.Trim();

            switch (protocol)
            {
                // Each case matches the whole token, so Replace swaps the entire string for its
                // display name. For example, "104_up" gives "IEC104".
                case "101_up": return protocol = protocol.Replace("101_up", "IEC101");
                case "104_up": return protocol = protocol.Replace("104_up", "IEC104");
                case "TCPmodbus_up": return protocol = protocol.Replace("TCPmodbus_up", "Modbus TCP");
                case "transparent channel": return protocol = protocol.Replace("transparent channel", "RS-TCP");
                case "modbus_up": return protocol = protocol.Replace("modbus_up", "Modbus RTU");
                default: break;
            }

            return protocol;
        }

        /// <summary>
        /// Парсинг/Переработка наименования интерфейса для моделей отличных от Ethernet
        /// </summary>
        public string ParseInterface(string itr) 
        {
            // Works on DiagChannelArray[0]. The part before the first '/' is split on '-'.
            string[] iData = DiagChannelArray[0].Trim(' ').Split('/');
            string[] wan = iData[0].Split('-');

            // Only a dashed name containing "eth" is rewritten. int.Parse throws when the part
            // after the dash is not a number.
            if (wan.Length >= 2)
                if (wan[0].Contains("eth"))
                {
                    wan[0] = wan[0].Replace("eth", "lan");
                    // The numbering shifts up by one, so "eth-0" becomes "lan-1".
                    wan[1] = (int.Parse(wan[1]) + 1).ToString();
                }

            // Only the first two dash parts and the last '/' segment survive. For example,
            // "eth-0/a/b" gives "lan-1/b", and a name with no '/' gets no suffix.
            return (wan.Length > 1 ? wan[0] + "-" + wan[1] : wan[0]) + (iData.Length > 1 ? "/" + iData[iData.Length - 1] : "");
        }

        /// <summary>
        /// Парсинг/Переработка наименования интерфейса для моделей Ethernet
        /// </summary>
        public string ParseInterface(string itr, int DevId)
        {
            // Same split as the other overload, but the number after the dash is not shifted.
            string[] iData = DiagChannelArray[0].Trim(' ').Split('/');
            string[] wan = iData[0].Split('-');

            if (wan.Length >= 2)
                if (wan[0].Contains("eth"))
                {
                    wan[0] = wan[0].Replace("eth", "lan");
                    wan[1] = int.Parse(wan[1]).ToString();
                }

            // After the dash come the last '/' segment and "2" instead of the number, and the
            // result is upper-cased. So "eth-0/x" gives "LAN-X2", "eth-0" gives "LAN-2", and a
            // name with no dash is only upper-cased.
            return (wan.Length > 1 ? wan[0] + "-" + (iData.Length > 1 ? iData[iData.Length - 1] : String.Empty) + "2" : wan[0]).ToUpper();
        }

        public override string ToString()
        {
            // Builds a space-separated dump of the raw values, ending with the numeric state
            // rather than its name.
            string protocol = DiagChannelArray[0] + ' ' + (DiagChannelArray.Length > 1 ? DiagChannelArray[1] : string.Empty);
            return string.Format("{0} ", DiagChannelIndex)  + protocol + ' ' + DiagChannelInOctets + ' ' + DiagChannelOutOctets + ' ' + 
                                        DiagChannelLocalIP + ' ' + DiagChannelLocalPort + ' ' + 
                                        DiagChannelRemoteIP + ' ' + DiagChannelRemotePort + ' ' + 
                                        string.Format("{0}", DiagChannelState);
        }
    }
}
