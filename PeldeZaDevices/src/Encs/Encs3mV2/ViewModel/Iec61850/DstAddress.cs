/*
 * Holds the editable destination of a published GOOSE message: a multicast MAC address whose first
 * four octets are fixed, a VLAN tag and an APPID. Only the last two MAC octets and the APPID are
 * stored. Each has a numeric property plus a string property that shows and parses it in decimal
 * or hex, as chosen by MacIsHex or AppidIdHex. Setters raise change notices for the properties
 * derived from the value they change, so bound views refresh the string forms and the full address
 * together.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DstAddress : NotifyPropertyChanged
    {
        /// <summary>
        /// Display switch only; flipping it never changes the stored octets.
        /// </summary>
        private bool _macIsHex;
        private byte _octet5;
        private byte _octet6;

        private bool _appidIsHex;
        private ushort _appid;

        public bool MacIsHex
        {
            get
            {
                return _macIsHex;
            }
            set
            {
                // Re-notifies the two octet strings so they redraw in the new base.
                // FullAddressString is not raised because it always uses two-digit hex.
                _macIsHex = value;
                OnPropertyChanged(nameof(MacIsHex));
                OnPropertyChanged(nameof(MacFormat));
                OnPropertyChanged(nameof(Octet5String));
                OnPropertyChanged(nameof(Octet6String));
            }
        }

        public string MacFormat
        {
            get
            {
                if (!MacIsHex)
                {
                    return "DEC";
                }
                else
                {
                    return "HEX";
                }
            }
        }

        public byte Octet5
        {
            get
            {
                return _octet5;
            }
            set
            {
                _octet5 = value;
                OnPropertyChanged(nameof(Octet5));
                OnPropertyChanged(nameof(Octet5String));
                OnPropertyChanged(nameof(FullAddressString));
            }
        }

        public string Octet5String
        {
            get
            {
                if (!MacIsHex)
                {
                    return Octet5.ToString();
                }
                else
                {
                    // Hex display uses X without padding, so octet 0x0A shows as A here but as 0A
                    // in FullAddressString.
                    return Octet5.ToString("X");
                }
            }
            set
            {
                // Parses the typed text in the base currently shown, with the current octet passed
                // as the second argument. The result goes through the Octet5 setter, so
                // Octet5String is re-notified as well.
                Octet5 = (MacIsHex) ? (InputValueValidator.ConvertToByteHexValid(value, Octet5)) : (InputValueValidator.ConvertToByteValid(value, Octet5));
                OnPropertyChanged(nameof(Octet5));
                OnPropertyChanged(nameof(FullAddressString));
            }
        }


        public byte Octet6
        {
            get
            {
                return _octet6;
            }
            set
            {
                _octet6 = value;
                OnPropertyChanged(nameof(Octet6));
                OnPropertyChanged(nameof(Octet6String));
                OnPropertyChanged(nameof(FullAddressString));
            }
        }

        public string Octet6String
        {
            get
            {
                if (!MacIsHex)
                {
                    return Octet6.ToString();
                }
                else
                {
                    return Octet6.ToString("X");
                }
            }
            set
            {
                Octet6 = (MacIsHex) ? (InputValueValidator.ConvertToByteHexValid(value, Octet6)) : (InputValueValidator.ConvertToByteValid(value, Octet6));
                OnPropertyChanged(nameof(Octet6));
                OnPropertyChanged(nameof(FullAddressString));
            }
        }
        public string FullAddressString
        {
            get
            {
                // Always hex with two digits per octet, whatever MacIsHex says. With the
                // constructor defaults, Octet5 0 and Octet6 1, this gives 01:0C:CD:01:00:01.
                return $"01:0C:CD:01:{Octet5.ToString("X2")}:{Octet6.ToString("X2")}";
            }
        }

        /// <summary>
        /// Has a public setter, but Copy calls VLAN.Copy, so a null here makes Copy throw. The
        /// constructor creates one.
        /// </summary>
        public VLAN_TCI VLAN { get; set; }

        public bool AppidIdHex
        {
            get
            {
                return _appidIsHex;
            }
            set
            {
                _appidIsHex = value;
                OnPropertyChanged(nameof(AppidIdHex));
                OnPropertyChanged(nameof(AppidFormat));
                OnPropertyChanged(nameof(AppidString));
            }
        }
        public string AppidFormat
        {
            get
            {
                if (!AppidIdHex)
                {
                    return "DEC";
                }
                else
                {
                    return "HEX";
                }
            }
        }


        public ushort APPID
        {
            get
            {
                return _appid;
            }
            set
            {
                _appid = value;
                OnPropertyChanged(nameof(APPID));
                OnPropertyChanged(nameof(AppidString));
            }
        }

        public string AppidString
        {
            get
            {
                if (!AppidIdHex)
                {
                    return APPID.ToString();
                }
                else
                {
                    return APPID.ToString("X");
                }
            }
            set
            {
                // Parses in the base currently chosen for the APPID, with the stored value passed
                // alongside. The result is a ushort, so it lies between 0 and 65535.
                APPID = (AppidIdHex) ? (InputValueValidator.ConvertToUint16HexValid(value, _appid)) : (InputValueValidator.ConvertToUint16Valid(value, _appid)); ;
                OnPropertyChanged(nameof(APPID));
            }
        }

        /// <summary>
        /// Starts with last octets 00 and 01 and a fresh VLAN tag. APPID keeps its default of 0,
        /// and both formats start as decimal.
        /// </summary>
        public DstAddress()
        {
            Octet5 = 0x00;
            Octet6 = 0x01;
            VLAN = new VLAN_TCI();
        }

        /// <summary>
        /// Copies the octets, APPID and VLAN contents from another instance. The MacIsHex and
        /// AppidIdHex display choices and the VLAN object itself stay as they are. A null argument
        /// throws when its first property is read.
        /// </summary>
        public void Copy(DstAddress address)
        {
            Octet5 = address.Octet5;
            Octet6 = address.Octet6;
            VLAN.Copy(address.VLAN);
            APPID = address.APPID;
        }
    }
}
