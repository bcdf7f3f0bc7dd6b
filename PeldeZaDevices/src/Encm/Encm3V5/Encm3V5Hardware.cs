/*
 * Decodes a 32-bit hardware option word from a byte array into separate option fields and packs
 * them back into bytes, with a localized choice list for each field. Parse reads the word, unpacks
 * each bit field into its backing field and then raises property-change notifications itself,
 * because the public setters only store values. An optional second word holds a GSM board code,
 * which Parse turns into a dotted version string. GetValue packs the same option fields into four
 * bytes in the platform's byte order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    [DataContract]
    public class Encm3V5Hardware : DeviceHardware
    {
        /// <summary>
        /// Collapsed from construction until Parse receives at least four bytes, then Visible.
        /// </summary>
        private Visibility _isVisibility;
        [DataMember]
        public Visibility IsVisibility
        {
            get { return _isVisibility; }
            set { _isVisibility = value; }
        }
        private void UpdateIsVisibility() { OnPropertyChanged("IsVisibility"); }

        /// <summary>
        /// True only when the parsed word equals UInt32.MaxValue (all bits set); GetValue does not
        /// pack it.
        /// </summary>
        private bool _isEditing;
        [DataMember]
        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; }
        }
        private void UpdateIsEditing() { OnPropertyChanged("IsEditing"); }

        /// <summary>
        /// Read from bits 2–6, the same bits that hold DiState, CurrentState, CurrentType, DoState
        /// and RelayType, so it is those five flags taken as one number.
        /// </summary>
        private byte _hwType;
        [DataMember]
        public byte HwType
        {
            get { return _hwType; }
            set { _hwType = value; }
        }
        private void UpdateHwType() { OnPropertyChanged("HwType"); }

        /// <summary>
        /// Each option below pairs a label, a list of choice texts filled in the constructor, and a
        /// byte field that Parse unpacks.
        /// </summary>
        public string GpsStateDescription { get { return "GPS"; } }
        public List<string> ListGpsState { get; set; }
        private byte _gpsState;
        [DataMember]
        public byte GpsState
        {
            get { return _gpsState; }
            set { _gpsState = value; }
        }
        private void UpdateGpsState() { OnPropertyChanged("GpsState"); }

        public string GsmStateDescription { get { return Properties.Localization.GPRS_modem; } }
        public List<string> ListGsmState { get; set; }
        private byte _gsmState;
        [DataMember]
        public byte GsmState
        {
            get { return _gsmState; }
            set { _gsmState = value; }
        }
        private void UpdateGsmState() { OnPropertyChanged("GsmState"); }

        public string DiStateDescription { get { return Properties.Localization.Ts; } }
        public List<string> ListDiState { get; set; }
        private byte _diState;
        [DataMember]
        public byte DiState
        {
            get { return _diState; }
            set { _diState = value; }
        }
        private void UpdateDiState() { OnPropertyChanged("DiState"); }

        public string CurrentStateDescription { get { return Properties.Localization.Current; } }
        public List<string> ListCurrentState { get; set; }
        private byte _currentState;
        [DataMember]
        public byte CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }
        /// <summary>
        /// CurrentTypeVisibility is computed from CurrentState, so it has to be announced together
        /// with it for bindings to refresh.
        /// </summary>
        private void UpdateCurrentState() { OnPropertyChanged("CurrentState"); OnPropertyChanged("CurrentTypeVisibility"); }
        public Visibility CurrentTypeVisibility
        {
            get
            {
                // Collapsed only when CurrentState is 1; any other value, including the default 0,
                // shows the current type.
                if (CurrentState == 1)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public string CurrentTypeDescription { get { return Properties.Localization.Type; } }
        public List<string> ListCurrentType { get; set; }
        private byte _currentType;
        [DataMember]
        public byte CurrentType
        {
            get { return _currentType; }
            set { _currentType = value; }
        }
        private void UpdateCurrentType() { OnPropertyChanged("CurrentType"); }

        public string DoStateDescription { get { return Properties.Localization.Tu; } }
        public List<string> ListDoState { get; set; }
        private byte _doState;
        [DataMember]
        public byte DoState
        {
            get { return _doState; }
            set { _doState = value; }
        }
        /// <summary>
        /// RelayTypeVisibility depends on DoState in the same way, so both are announced together.
        /// </summary>
        private void UpdateDoState() { OnPropertyChanged("DoState"); OnPropertyChanged("RelayTypeVisibility"); }
        public Visibility RelayTypeVisibility
        {
            get
            {
                if (DoState == 1)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public string RelayTypeDescription { get { return Properties.Localization.Relay; } }
        public List<string> ListRelayType { get; set; }
        private byte _relayType;
        [DataMember]
        public byte RelayType
        {
            get { return _relayType; }
            set { _relayType = value; }
        }
        private void UpdateRelayType() { OnPropertyChanged("RelayType"); }

        public string PowerTypeDescription { get { return Properties.Localization.PowerWithValue; } }
        public List<string> ListPowerType { get; set; }
        /// <summary>
        /// Two-bit field in bits 7–8, so its value runs 0–3, which matches the four entries in
        /// ListPowerType.
        /// </summary>
        private byte _powerType;
        [DataMember]
        public byte PowerType
        {
            get { return (_powerType >= 0 ? _powerType : (byte)0); }
            set { _powerType = value; }
        }
        private void UpdatePowerType() { OnPropertyChanged("PowerType"); }

        /// <summary>
        /// Taken from bits 16–17. It has no DataMember attribute, so unlike PowerType it is left
        /// out of data-contract serialization.
        /// </summary>
        protected byte _powerTypeMode;
        public byte PowerTypeMode
        {
            get { return (_powerTypeMode >= 0 ? _powerTypeMode : (byte)0); }
            set { _powerTypeMode = value; }
        }
        private void UpdatePowerTypeMode() { OnPropertyChanged("PowerTypeMode"); }

        
        public List<string> ListInterfaceType { get; set; }
        /// <summary>
        /// Seven-bit field in bits 9–15, so values run 0–127, although ListInterfaceType offers two
        /// entries.
        /// </summary>
        private byte _interfaceType;
        [DataMember]
        public byte InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }
        private void UpdateInterfaceType() { OnPropertyChanged("InterfaceType"); }

        /// <summary>
        /// GSM board code. It is UInt32.MaxValue after construction, 5000 once Parse sees four
        /// bytes, and the word at offset 4 once Parse sees eight bytes.
        /// </summary>
        [DataMember]
        public UInt32 GsmHw { get; set; }

        [DataMember]
        public string GsmBoardVersion { get; set; }
        private void UpdateGsmBoardVersion() { OnPropertyChanged("GsmBoardVersion"); }

        /// <summary>
        /// Fills the choice lists with localized texts and sets GsmHw to UInt32.MaxValue to mark it
        /// as not yet read; all option bytes start at 0.
        /// </summary>
        public Encm3V5Hardware()
        {
            IsVisibility = Visibility.Collapsed;
            ListGpsState = new List<string> { Properties.Localization.Yes, Properties.Localization.No };
            ListGsmState = new List<string> { Properties.Localization.Yes, Properties.Localization.No };
            ListDiState = new List<string> { String.Format("4 {0}", Properties.Localization.Ts), Properties.Localization.No };
            ListCurrentState = new List<string> { Properties.Localization.Yes, Properties.Localization.No };
            ListCurrentType = new List<string> { "1 канал тока", Properties.Localization.TwoPolarCurrentChannel };
            ListDoState = new List<string> { Properties.Localization.Yes, Properties.Localization.No };
            ListRelayType = new List<string> { Properties.Localization.ThreeRelay, Properties.Localization.TwoRelay };
            ListPowerType = new List<string> { "110 V", "24 V", "12 V", "220 V" };
            ListInterfaceType = new List<string> { "A2B1E1", "A3E1" };
            GsmHw = UInt32.MaxValue;

        }

        /// <summary>
        /// Input shorter than four bytes changes nothing. Four to seven bytes decode only the
        /// option word. Eight or more bytes also decode the GSM board word at offset 4.
        /// </summary>
        public override void Parse(byte[] hardware)
        {
            if (hardware.Length >= 4)
            {
                // Default GSM code for input without a second word; in that case GsmBoardVersion
                // is not refreshed.
                GsmHw = 5000;
                UInt32 hw = BitConverter.ToUInt32(hardware, 0);

                IsVisibility = Visibility.Visible;
                if (hw == UInt32.MaxValue)
                    IsEditing = true;
                else
                    IsEditing = false;
                // Example: hw = 0x00010181 gives GpsState 1, PowerType 3 (0x180 >> 7),
                // PowerTypeMode 1 (bit 16), and 0 for every other field, including HwType.
                _hwType =           (byte)((hw & 0x0000007C) >> 2);
                _gpsState =         (byte)((hw & 0x00000001) >> 0);
                _gsmState =         (byte)((hw & 0x00000002) >> 1);
                _diState =          (byte)((hw & 0x00000004) >> 2);
                _currentState =     (byte)((hw & 0x00000008) >> 3);
                _currentType =      (byte)((hw & 0x00000010) >> 4);
                _doState =          (byte)((hw & 0x00000020) >> 5);
                _relayType =        (byte)((hw & 0x00000040) >> 6);
                _powerType =        (byte)((hw & 0x00000180) >> 7);
                _interfaceType =    (byte)((hw & 0x0000FE00) >> 9);
                _powerTypeMode =    (byte)((hw & 0x00030000) >> 16);


                // The fields were assigned directly, so each change is announced here;
                // UpdateCurrentState and UpdateDoState also announce the visibility properties
                // that depend on them.
                UpdateIsVisibility();
                UpdateIsEditing();
                UpdateHwType();
                UpdateGpsState(); 
                UpdateGsmState();
                UpdateDiState(); 
                UpdateCurrentState(); 
                UpdateCurrentType();
                UpdateDoState(); 
                UpdateRelayType();
                UpdatePowerType();
                UpdateInterfaceType();
                UpdatePowerTypeMode();
            }

            if (hardware.Length >= 8)
            {
                GsmHw = BitConverter.ToUInt32(hardware, 4);
                string generation = string.Empty;
                string boardVersion = string.Empty;
                // A code of 0 is shown as "?" with no generation suffix.
                if (GsmHw == 0)
                    boardVersion = "?";
                else
                {
                    // 5200 is labeled 3G and any code above 6000 is labeled 4G; other codes get no
                    // suffix.
                    if (GsmHw == 5200) generation = "3G";
                    if (GsmHw > 6000) generation = "4G";
                    // Trailing zeros are dropped and the remaining digits are joined with dots.
                    // 5200 becomes "52", then "5.2", shown as "5.2 (3G)"; 6100 gives "6.1 (4G)";
                    // 5020 gives "5.0.2".
                    var versionDigits = GsmHw.ToString().TrimEnd('0');
                    for (var i = 0; i < versionDigits.Length; i++)
                        boardVersion = i == 0 ? string.Format("{0}", versionDigits[i]) : string.Format("{0}.{1}", boardVersion, versionDigits[i]);
                }

                GsmBoardVersion = string.IsNullOrEmpty(generation) ? boardVersion : boardVersion + " (" + generation +")";
                UpdateGsmBoardVersion();
            }
        }

        /// <summary>
        /// Reverses the option-word unpacking in Parse by shifting each field back to its bit
        /// position and summing. Fields are added without masking, so each must fit its width
        /// (PowerType 0–3, InterfaceType 0–127) or it carries into the next field. HwType has no
        /// bits of its own. With all fields in range, bits 18–31 come back zero, so a parsed
        /// 0xFFFFFFFF returns as 0x0003FFFF.
        /// </summary>
        public override byte[] GetValue()
        {
            UInt32 hardware = 0;
            hardware += _gpsState;
            hardware += (UInt32)_gsmState << 1;
            hardware += (UInt32)_diState << 2;
            hardware += (UInt32)_currentState << 3;
            hardware += (UInt32)_currentType << 4;
            hardware += (UInt32)_doState << 5;
            hardware += (UInt32)_relayType << 6;
            hardware += (UInt32)_powerType << 7;
            hardware += (UInt32)_interfaceType << 9;
            hardware += (UInt32)_powerTypeMode << 16;

            return BitConverter.GetBytes(hardware);
        }
    }
}
