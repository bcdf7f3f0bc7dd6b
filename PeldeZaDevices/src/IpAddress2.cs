/*
 * Stores an IPv4 address as four bytes and exposes it as an editable dotted string with change
 * notifications. Parsing of that string is lenient, and missing or bad input falls back to zeros
 * or a default address instead of failing.
 */
using EnsCommon;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices
{
    [DataContract]
    public class IpAddress2 : NotifyPropertyChanged
    {
        [DataMember]
        public byte[] IP { get; set; }
        public string IPstring
        {
            get
            {
                if (IP.Length != 4)
                    return "0.0.0.0";
                return string.Format("{0}.{1}.{2}.{3}", IP[0], IP[1], IP[2], IP[3]);
            }
            set
            {
                var ip = value;
                IP = new byte[4];
                if (ip.Split('.').Length == 1 && ip.Split(',').Length > 1)
                {
                    ip = ip.Replace(',', '.');
                }
                for (int i = 0; i < 4; i++)
                {
                    var ipSplit = ip.Split('.');
                    if (i >= ipSplit.Length)
                        break;
                    // A part that does not parse or is above 255 leaves that byte at 0. Missing
                    // parts also stay 0, so "192.168.1" becomes 192.168.1.0.
                    byte.TryParse(ipSplit[i], out IP[i]);
                }
                OnPropertyChanged("IPstring");
                OnPropertyChanged("IP");
            }
        }
        private byte[] _defaultIP { get { return new Byte[] { 192, 168, 0, 10 }; } }
        public IpAddress2() : this(null) { }
        public IpAddress2(byte[] data)
        {
            // Input that is null or not exactly four bytes gets the default address. Otherwise a
            // copy of the input is stored.
            if (data == null || data.Length != 4)
            {
                IP = _defaultIP;
                return;
            }
            IP = data.Take(4).ToArray();
        }
        public byte[] GetBytes()
        {
            // Returns the stored array itself, so changes made by the caller affect this address.
            return IP;
        }
    }
}
