/*
 * Holds a VLAN tag control field: VID, CFI and user priority. The VID can be edited as text in
 * either decimal or hexadecimal, and the VidIdHex flag selects which format is used for both
 * display and parsing.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class VLAN_TCI : NotifyPropertyChanged
    {
        private bool _vidIsHex = false;

        public string VidFormat
        {
            get { return VidIdHex == false ? "DEC" : "HEX"; }
        }

        public bool VidIdHex
        {
            get { return _vidIsHex; }
            // VidFormat and VIDString both derive from this flag, so all three notify together.
            set { _vidIsHex = value; OnPropertyChanged(nameof(VidIdHex)); OnPropertyChanged(nameof(VidFormat)); OnPropertyChanged(nameof(VIDString)); }
        }

        public ushort VID { get; set; }
        public string VIDString
        {
            // For example, a VID of 255 displays as "255" in decimal mode and "FF" in hex mode.
            get { return VidIdHex == false ? VID.ToString() : VID.ToString("X"); }
            // Parses text with the converter for the current mode and passes the existing VID as
            // the second argument.
            set { VID = VidIdHex ? InputValueValidator.ConvertToUint16HexValid(value, VID) : InputValueValidator.ConvertToUint16Valid(value, VID); OnPropertyChanged(nameof(VID)); }
        }

        public ushort CFI { get; set; }
        public ushort User_priority { get; set; }

        public VLAN_TCI()
        {
            // A new tag starts with user priority 4; VID and CFI start at 0.
            User_priority = 4;
        }

        /// <summary>
        /// Copies the three field values but not the hex display flag, and raises no change
        /// notifications.
        /// </summary>
        public void Copy(VLAN_TCI vlan)
        {
            VID = vlan.VID;
            CFI = vlan.CFI;
            User_priority = vlan.User_priority;
        }
    }
}
