/*
 * Holds the ASDU layout used when frames are built and parsed: the common address and the byte
 * lengths of that address, of the cause of transmission and of the information object address.
 * Each setter clamps its value into range and then raises change notification for its own property
 * and for Header, so a view bound to Header refreshes when any field changes. Header joins the
 * four localized sub-headers, and the sub-header properties raise no notification of their own.
 * The constructors store values as given, without clamping or notification.
 */
using Connection.Properties;

namespace Connection.Protocols.IEC101
{
    public class AsduSettings : NotifyPropertyChanged
    {
        private ushort _addressASDU = 1;
        private int _a = 1;
        private int _b = 1;
        private int _c = 2;

        public ushort AddressASDU
        {
            get => _addressASDU;
            set
            {
                if (value > 65535)
                {
                    _addressASDU = 65535;
                }
                else
                {
                    _addressASDU = value;
                }

                OnPropertyChanged("AddressASDU");
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Range 1 to 2: for example, 5 is stored as 2 and 0 is stored as 1.
        /// </summary>
        public int AddressLength
        {
            get => _a;
            set
            {
                if (value > 2)
                {
                    _a = 2;
                }
                else if (value < 1)
                {
                    _a = 1;
                }
                else
                {
                    _a = value;
                }

                OnPropertyChanged("AddressLength");
                OnPropertyChanged("Header");
            }
        }

        public int COTLength
        {
            get => _b;
            set
            {
                if (value > 2)
                {
                    _b = 2;
                }
                else if (value < 1)
                {
                    _b = 1;
                }
                else
                {
                    _b = value;
                }
                OnPropertyChanged("COTLength");
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Range 1 to 3: for example, 4 is stored as 3 and 0 is stored as 1.
        /// </summary>
        public int InfoObjAddressLength
        {
            get => _c;
            set
            {
                if (value > 3)
                {
                    _c = 3;
                }
                else if (value < 1)
                {
                    _c = 1;
                }
                else
                {
                    _c = value;
                }
                OnPropertyChanged("InfoObjAddressLength");
                OnPropertyChanged("Header");
            }
        }

        public string AddressASDUHeader
        {
            get => $"{Localization.AsduAddress} - {AddressASDU}";
        }

        public string AddressLengthHeader
        {
            get => $"{Localization.Iec101AsduAddressLength} - {AddressLength}";
        }

        public string COTLengthHeader
        {
            get => $"{Localization.Iec101CotLength} - {COTLength}";
        }

        public string InfoObjAddressLengthHeader
        {
            get => $"{Localization.Iec101IoaLength} - {InfoObjAddressLength}";
        }

        /// <summary>
        /// With the defaults this reads as the localized title followed by address 1, address
        /// length 1, cause length 1 and object address length 2.
        /// </summary>
        public string Header
        {
            get => $"{Localization.AsduSettings}: {AddressASDUHeader}, {AddressLengthHeader}, {COTLengthHeader}, {InfoObjAddressLengthHeader}";
        }

        /// <summary>
        /// Fields are written directly, so values outside the setter ranges are kept as given.
        /// </summary>
        public AsduSettings(ushort addressASDU, int a, int b, int c)
        {
            _addressASDU = addressASDU;
            _a = a;
            _b = b;
            _c = c;
        }

        public AsduSettings() : this(1, 1, 1, 2)
        {

        }
    }
}
