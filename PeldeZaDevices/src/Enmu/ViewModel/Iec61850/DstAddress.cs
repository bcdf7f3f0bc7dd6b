/*
 * Holds a GOOSE destination: a multicast MAC address whose first four octets are fixed and whose
 * last two can be edited, plus a VLAN tag and an APPID. The octets and the APPID each have a
 * numeric property and a string property for the view, and a flag switches the string between
 * decimal and hexadecimal text. Setters raise change notifications for every property derived from
 * the value they change, so bound text boxes and the full address refresh together.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DstAddress : NotifyPropertyChanged
    {
        bool _macIsHex = false;
        byte _octet5 = new byte();
        byte _octet6 = new byte();
        /// <summary>
        /// Changing the format flag only changes how the octets are shown and parsed. The stored
        /// bytes stay the same, so both octet strings are raised again.
        /// </summary>
        public bool MacIsHex
        {
            get { return _macIsHex; }
            set
            {
                _macIsHex = value;
                OnPropertyChanged("MacIsHex");
                OnPropertyChanged("MacFormat");
                OnPropertyChanged("Octet5String");
                OnPropertyChanged("Octet6String");
            }
        }
        public string MacFormat
        {
            get
            {
                if (MacIsHex == false)
                {
                    return "DEC";
                }
                return "HEX";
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
                OnPropertyChanged("Octet5");
                OnPropertyChanged("Octet5String");
                OnPropertyChanged("FullAddressString");
            }
        }
        public string Octet5String
        {
            get
            {
                if (MacIsHex == false)
                {
                    return Octet5.ToString();
                }
                // Hex text has no padding: 10 shows as "A" here but as "0A" in FullAddressString.
                return Octet5.ToString("X");
            }
            set
            {
                // Parsing follows the current format, and the validator is given the current octet
                // as its second argument.
                if (MacIsHex == false)
                {
                    Octet5 = InputValueValidator.ConvertToByteValid(value, Octet5);
                }
                else
                {
                    Octet5 = InputValueValidator.ConvertToByteHexValid(value, Octet5);
                }

                OnPropertyChanged("Octet5");
                OnPropertyChanged("FullAddressString");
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
                OnPropertyChanged("Octet6");
                OnPropertyChanged("Octet6String");
                OnPropertyChanged("FullAddressString");
            }
        }
        public string Octet6String
        {
            get
            {
                if (MacIsHex == false)
                {
                    return Octet6.ToString();
                }
                return Octet6.ToString("X");
            }
            set
            {
                if (MacIsHex == false)
                {
                    Octet6 = InputValueValidator.ConvertToByteValid(value, Octet6);
                }
                else
                {
                    Octet6 = InputValueValidator.ConvertToByteHexValid(value, Octet6);
                }

                OnPropertyChanged("Octet6");
                OnPropertyChanged("FullAddressString");
            }
        }
        public string FullAddressString
        {
            get
            {
                // Always uses two-digit hex, whatever MacIsHex says. With the constructor defaults
                // Octet5 0 and Octet6 1 it gives 01:0C:CD:01:00:01.
                return "01:0C:CD:01:" + Octet5.ToString("X2") + ":" + Octet6.ToString("X2");
            }
        }
        public VLAN_TCI VLAN { get; set; }
        /// <summary>
        /// Display format of the APPID string, kept apart from the MAC format flag.
        /// </summary>
        bool _appidIsHex = false;
        public bool AppidIdHex
        {
            get { return _appidIsHex; }
            set
            {
                _appidIsHex = value;
                OnPropertyChanged("AppidIdHex");
                OnPropertyChanged("AppidFormat");
                OnPropertyChanged("AppidString");
            }
        }
        public string AppidFormat
        {
            get
            {
                if (AppidIdHex == false)
                {
                    return "DEC";
                }
                return "HEX";
            }
        }
        ushort _appid = new ushort();
        public ushort APPID
        {
            get
            {
                return _appid;
            }
            set
            {
                _appid = value;
                OnPropertyChanged("APPID");
                OnPropertyChanged("AppidString");
            }
        }
        public string AppidString
        {
            get
            {
                if (AppidIdHex == false)
                {
                    return APPID.ToString();
                }
                return APPID.ToString("X");
            }
            set
            {
                if (AppidIdHex == false)
                {
                    // Parses as decimal or hex according to AppidIdHex, with the current APPID
                    // given to the validator as its second argument.
                    APPID = InputValueValidator.ConvertToUint16Valid(value, _appid);
                }
                else
                {
                    APPID = InputValueValidator.ConvertToUint16HexValid(value, _appid);
                }
                OnPropertyChanged("APPID");
            }
        }

        /// <summary>
        /// VLAN is created here because Copy calls VLAN.Copy and would throw if VLAN were null.
        /// </summary>
        public DstAddress()
        {
            Octet5 = 0x00;
            Octet6 = 0x01;
            VLAN = new VLAN_TCI();
        }

        /// <summary>
        /// Copies values, not references: the VLAN is updated in place, so this method never makes
        /// two addresses share one VLAN object. The format flags MacIsHex and AppidIdHex are not
        /// copied, so the target keeps its own display format.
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
