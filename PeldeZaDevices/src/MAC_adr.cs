/*
 * Holds a six-byte MAC address and converts it to and from colon-separated hexadecimal text, with
 * all bytes 0xFF used for an absent or invalid address.
 */
using EnsCommon;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices
{
    [DataContract]
    public class MAC_adr : NotifyPropertyChanged
    {
        [DataMember]
        public byte[] MAC { get; set; }

        public virtual String MACstring
        {
            get
            {
                // Any length other than six shows as all FF; each byte prints as two uppercase hex
                // digits, e.g. 0x0A gives 0A.
                if (MAC.Length != 6)
                {
                    return "FF:FF:FF:FF:FF:FF";
                }
                return String.Format("{0}:{1}:{2}:{3}:{4}:{5}",
                    Convert.ToString(MAC[0], 16).PadLeft(2, '0'),
                    Convert.ToString(MAC[1], 16).PadLeft(2, '0'),
                    Convert.ToString(MAC[2], 16).PadLeft(2, '0'),
                    Convert.ToString(MAC[3], 16).PadLeft(2, '0'),
                    Convert.ToString(MAC[4], 16).PadLeft(2, '0'),
                    Convert.ToString(MAC[5], 16).PadLeft(2, '0')).ToUpper();
            }

            set
            {
                var mac = value;
                // Starts from all FF, so groups missing from the text stay 0xFF; text without ':'
                // but with '-' is read with '-' as the separator.
                MAC = new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                if (mac.Split(':').Length == 1 && mac.Split('-').Length > 1)    // если разделитель -, меняем на :
                {
                    mac = mac.Replace('-', ':');
                }

                for (int i = 0; i < 6; ++i)
                {
                    var mtemp = mac.Split(':');
                    if (i >= mtemp.Length)
                        break;
                    // Groups past the sixth are ignored, and a group that does not parse as hex
                    // becomes 0, because TryParse writes zero on failure. Example: "00-1A-zz"
                    // gives 00:1A:00:FF:FF:FF.
                    Byte.TryParse(mtemp[i], System.Globalization.NumberStyles.HexNumber, null, out MAC[i]);
                }
                OnPropertyChanged("MACstring");
            }
        }

        public MAC_adr()
            : this(new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF })
        {
        }
        public MAC_adr(Byte[] data)
        {
            // Null or wrong-length input falls back to all FF; otherwise a copy of the six bytes
            // is kept.
            if (data == null || data.Length != 6)
            {
                MAC = new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                return;
            }
            MAC = data.Take(6).ToArray();
        }

        // Выдает массив байт 
        public byte[] GetBytes()
        {
            // Returns the internal array itself, so changes made by the caller alter this address
            // without a property notification.
            return MAC;
        }
    }
}
