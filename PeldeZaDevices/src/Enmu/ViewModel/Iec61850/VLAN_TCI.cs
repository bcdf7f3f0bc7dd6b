/*
 * Holds the VLAN tag fields of a GOOSE destination. The VLAN ID can be edited as decimal or
 * hexadecimal text through VIDString, and the priority defaults to 4.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class VLAN_TCI : NotifyPropertyChanged
    {
        bool _vidIsHex = false;
        public string VidFormat
        {
            get
            {
                if (VidIdHex == false)
                {
                    return "DEC";
                }
                return "HEX";
            }
        }
        public bool VidIdHex
        {
            get
            {
                return _vidIsHex;
            }
            set
            {
                // Only the text changes; the stored VID is the same in either format.
                _vidIsHex = value;
                OnPropertyChanged("VidIdHex");
                OnPropertyChanged("VidFormat");
                OnPropertyChanged("VIDString");
            }
        }
        public ushort VID { get; set; }
        /// <summary>
        /// VID 100 reads as "100" or "64". The setter parses by the same flag and raises VID, not
        /// VIDString.
        /// </summary>
        public string VIDString
        {
            get
            {
                if (VidIdHex == false)
                {
                    return VID.ToString();
                }
                return VID.ToString("X");
            }
            set
            {
                if (VidIdHex == false)
                {
                    VID = InputValueValidator.ConvertToUint16Valid(value, VID);
                }
                else
                {
                    VID = InputValueValidator.ConvertToUint16HexValid(value, VID);
                }
                OnPropertyChanged("VID");
            }
        }
        public ushort CFI { get; set; }
        public ushort User_priority { get; set; }

        public VLAN_TCI()
        {
            User_priority = 4;
        }

        /// <summary>
        /// Copies the three values but not VidIdHex, so the target keeps its own display format.
        /// </summary>
        public void Copy(VLAN_TCI vlan)
        {
            VID = vlan.VID;
            CFI = vlan.CFI;
            User_priority = vlan.User_priority;
        }
    }
}
