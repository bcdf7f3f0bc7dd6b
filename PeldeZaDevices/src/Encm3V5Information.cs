/*
 * Describes an Encm3 V5 device for display and configuration. It maps the device id to hardware
 * version labels and picks the configuration size by device id and firmware number. It also builds
 * a modification code and extra property rows from the Encm3V5Hardware block held in the inherited
 * hardware field. GetActivateOptions both reports and overwrites isActivateIec61850 from the
 * inherited activateOptions bits, so calling GetAdditionalProperties refreshes that flag as a side
 * effect.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Enkm.Encm3V5.Production;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    [DataContract]
    public class Encm3V5Information : DeviceInformation
    {
        [DataMember]
        public bool isUartCom { get; set; }

        [DataMember]
        public bool isActivateIec61850 { get; set; }

        [DataMember]
        public string encmHardwareVersion { get; set; }

        [DataMember]
        public int simCount { get; set; }

        [DataMember]
        public string cpuVersion { get; set; }

        [DataMember]
        public string gsmType { get; set; }

        [DataMember]
        public string modemType { get; set; }

        /// <summary>
        /// Typed view of the inherited hardware object; the cast yields null when hardware is null
        /// and throws when it holds another type.
        /// </summary>
        public Encm3V5Hardware hw => (Encm3V5Hardware) hardware;

        /// <summary>
        /// Both flags start true only for constructed objects; a data-contract serializer does not
        /// run constructors, so deserialized instances keep the stored values.
        /// </summary>
        public Encm3V5Information()
        {
            isUartCom = true;
            isActivateIec61850 = true;
        }

        public Encm3V5Information(DeviceVersion version) : base(version)
        {
            isUartCom = true;
            isActivateIec61850 = true;
        }

        /// <summary>
        /// Возвращает аппаратную версию
        /// </summary>
        /// <returns></returns>
        public override string GetHwVersion()
        {
            // Any id other than the two listed, including an unset one, falls to the combined
            // "2/4" label.
            switch (deviceId)
            {
                case 0xF427EC35:
                    return "5";
                case 0xF427EC36:
                    return "6";
                default:
                    return "2/4";
            }
        }

        /// <summary>
        /// Возвращает версию аппаратной части
        /// </summary>
        /// <returns></returns>
        public override string GetHardwareVersion()
        {
            // Only id 0xF427EC35 defers to the base class; every other id reports the stored
            // encmHardwareVersion, or "-" when it is null or empty.
            if (deviceId == 0xF427EC35)
                return base.GetHardwareVersion();

            return string.IsNullOrEmpty(encmHardwareVersion) ? "-" : encmHardwareVersion;
        }

        /// <summary>
        /// Возвращает длину конфигурации
        /// </summary>
        /// <returns></returns>
        public override int GetConfigurationLength()
        {
            switch (deviceId)
            {
                case 0xF427EC35:
                    // For id 0xF427EC35 the length is fixed per firmware number: 17 gives 209212,
                    // 18 gives 209232, and any other number falls back to the base length.
                    switch (firmwareVersion.ver_proshivka)
                    {
                        case 17:
                            return 209212;
                        case 18:
                            return 209232;
                        default:
                            return base.GetConfigurationLength();
                    }
                case 0xF427EC36:
                    // For id 0xF427EC36 the firmware number is cast to Encm3V5Version and the
                    // matching driver supplies the length; all other ids use the base length.
                    return Encm3V5Driver.GetDriver((Encm3V5Version) firmwareVersion.ver_proshivka).ConfigurationLength;
            }
            return base.GetConfigurationLength();
        }

        /// <summary>
        /// Builds "-{power}-{interface}{G}{T}-{cpu}{fw}{bd}": PowerType V24 with PowerTypeMode 1,
        /// interface A3E1, GSM and GPS present and HwType 16 give "-24C-A3E1GT-421".
        /// </summary>
        public override string GetModificationName()
        {
            var hw = (Encm3V5Hardware) hardware;

            // GPS или ГЛОНАСС
            var satellites = string.Empty;
            // Any GPS or GSM state other than Yes leaves its letter empty, since both strings
            // start empty.
            switch ((Encm3v5HardwareGpsState) hw.GpsState)
            {
                case Encm3v5HardwareGpsState.Yes:
                    satellites = "T";
                    break;
                case Encm3v5HardwareGpsState.No:
                    satellites = "";
                    break;
            }

            var communications = string.Empty;
            switch ((Encm3v5HardwareGsmState) hw.GsmState)
            {
                case Encm3v5HardwareGsmState.Yes:
                    communications = "G";
                    break;
                case Encm3v5HardwareGsmState.No:
                    communications = "";
                    break;
            }

            #region ЦПУ (контроллер)

            // The digits stay "X" when HwType matches no case, so an unknown type shows as "XXX";
            // some types share a digit set, such as 2 and 6.
            string cpu = "X";
            string fw = "X";
            string bd = "X";
            switch (hw.HwType)
            {
                case 0:
                    cpu = "6";
                    fw = "4";
                    bd = "0";
                    break;
                case 1:
                    cpu = "6";
                    fw = "1";
                    bd = "2";
                    break;
                case 2:
                case 6:
                    cpu = "4";
                    fw = "3";
                    bd = "0";
                    break;
                case 10:
                case 30:
                    cpu = "4";
                    fw = "0";
                    bd = "0";
                    break;
                case 11:
                case 31:
                    cpu = "0";
                    fw = "0";
                    bd = "0";
                    break;
                case 14:
                    cpu = "8";
                    fw = "0";
                    bd = "0";
                    break;
                case 16:
                    cpu = "4";
                    fw = "2";
                    bd = "1";
                    break;
                case 20:
                    cpu = "4";
                    fw = "2";
                    bd = "2";
                    break;
                case 27:
                    cpu = "7";
                    fw = "2";
                    bd = "0";
                    break;
            }

            #endregion

            // An unrecognised power type leaves this part empty, so the code starts with "--".
            var power = string.Empty;
            switch ((Encm3v5HardwarePowerType) hw.PowerType)
            {
                case Encm3v5HardwarePowerType.V110:
                    power = "110";
                    break;
                case Encm3v5HardwarePowerType.V24:
                    power = "24";
                    break;
                case Encm3v5HardwarePowerType.V12:
                    power = "12";
                    break;
                case Encm3v5HardwarePowerType.V220:
                    power = "220";
                    break;
            }
            // PowerTypeMode 1 appends "C", turning "24" into "24C"; it is appended even when the
            // voltage part is empty.
            if (hw.PowerTypeMode == 1)
                power += "C";

            string iface;
            // Any interface type other than A3E1 is reported as A2B1E1.
            switch ((Encm3v5HardwareInterfaceType) hw.InterfaceType)
            {
                case Encm3v5HardwareInterfaceType.A2B1E1:
                    iface = "A2B1E1";
                    break;
                case Encm3v5HardwareInterfaceType.A3E1:
                    iface = "A3E1";
                    break;
                default:
                    iface = "A2B1E1";
                    break;
            }

            return $"-{power}-{iface}{communications}{satellites}-{cpu}{fw}{bd}";
        }

        public override List<DeviceProperty> GetAdditionalProperties()
        {
            //Информация о типе GSM модема устройств Encm3
            var encsHardware = (Encm3V5Hardware) hardware;
            var bps = new List<DeviceProperty>();
            // The modem row appears only when hardware is present and no encmHardwareVersion is
            // stored; the activation rows are appended in every case.
            if (encsHardware != null && string.IsNullOrEmpty(encmHardwareVersion))
            {
                bps.Add(new DeviceProperty(Localization.Modem,
                    string.IsNullOrEmpty(encsHardware.GsmBoardVersion) ? "-" : encsHardware.GsmBoardVersion));
            }
            bps.AddRange(GetActivateOptions());
            return bps;
        }

        public override string GetAdditionInformation()
        {
            // The null-conditional access makes a missing hardware block report "-" instead of
            // throwing.
            var encsHardware = (Encm3V5Hardware) hardware;
            //Информация о типе GSM модема устройств Encm3
            string gsmModem = string.IsNullOrEmpty(encsHardware?.GsmBoardVersion) ? "-" : encsHardware.GsmBoardVersion;
            return "GSM " + Localization.Modem + " - " + gsmModem;
        }

        public override List<DeviceProperty> GetActivateOptions()
        {
            var options = new List<DeviceProperty>();
            // A set bit 1 means IEC61850 is unsupported: activateOptions = 2 gives (2 >> 1) & 1 =
            // 1, so the flag becomes false; the shift binds tighter than the bitwise and.
            isActivateIec61850 = (activateOptions >> 1 & 1) == 0;
            options.Add(new DeviceProperty(Localization.Support + " IEC61850",
                isActivateIec61850 ? Localization.Yes : Localization.No));
            // Three empty rows follow, so the list always has four entries.
            options.Add(new DeviceProperty(string.Empty, string.Empty));
            options.Add(new DeviceProperty(string.Empty, string.Empty));
            options.Add(new DeviceProperty(string.Empty, string.Empty));
            return options;
        }
    }
}
