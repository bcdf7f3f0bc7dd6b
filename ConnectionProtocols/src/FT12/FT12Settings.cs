/*
 * Holds the FT1.2 link address and the number of bytes it takes, and turns them into the address
 * bytes placed in frames and into localized header text for display. Setters raise change
 * notifications for derived properties as well as their own. The constructors write the fields
 * directly and notify nothing.
 */
using Connection.Properties;
using System;
using static System.BitConverter;

namespace Connection.Protocols.FT12
{
    public class FT12Settings : NotifyPropertyChanged
    {
        private byte _addressChannelLevelLength;
        private byte _addressChannelLevel;

        public byte AddressChannelLevelLength
        {
            get { return _addressChannelLevelLength; }
            set
            {
                if (value > 255) { _addressChannelLevelLength = 255; }
                else { _addressChannelLevelLength = value; }

                OnPropertyChanged("AddressChannelLevelLength");
                // The address array's size depends on the length, and Header embeds both values,
                // so both are announced along with the length itself.
                OnPropertyChanged("AddressChannelLevelArray");
                OnPropertyChanged("Header");
            }
        }

        public byte AddressChannelLevel
        {
            get { return _addressChannelLevel; }
            set
            {
                if (value > 255) { _addressChannelLevel = 255; }
                else { _addressChannelLevel = value; }

                OnPropertyChanged("AddressChannelLevel");
                OnPropertyChanged("Header");
            }
        }

        public byte[] AddressChannelLevelArray
        {
            get
            {
                // A length of 1 gives one byte. Any other length gives two bytes from BitConverter
                // in the machine's byte order, so address 5 with length 2 becomes {5, 0} on a
                // little-endian machine.
                if (AddressChannelLevelLength == 1) return (new byte[] { AddressChannelLevel });
                else return GetBytes((ushort)AddressChannelLevel);
            }
        }

        public string AddressChannelLevelHeader
        {
            get { return string.Format("{0} - {1}", Localization.LinkAddress, AddressChannelLevel); }
        }

        public string AddressChannelLevelLengthHeader
        {
            get { return string.Format("{0} - {1}", Localization.Iec101ChannelLevelAddressLength, AddressChannelLevelLength); }
        }

        public string Header
        {
            get { return string.Format("{0}: {1} {2}", Localization.ProtocolChannelLevelSettings, AddressChannelLevelHeader, AddressChannelLevelLengthHeader); }
        }

        /// <summary>
        /// The fields are assigned without going through the setters, so no change notifications
        /// are raised during construction.
        /// </summary>
        public FT12Settings(byte addressChannelLevel, byte addressChannelLevelLength)
        {
            _addressChannelLevel = addressChannelLevel;
            _addressChannelLevelLength = addressChannelLevelLength;
        }

        /// <summary>
        /// The default is link address 1, one byte wide.
        /// </summary>
        public FT12Settings() : this(1, 1) { }
    }
}
