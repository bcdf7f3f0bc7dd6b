/*
 * Describes a Bkv-family unit for display by turning the shared DeviceInformation fields and the
 * BkvHardware object into a modification suffix, labeled quartz, power and antenna-power values,
 * and a PTP support row taken from the activation bits. GetAdditionalProperties builds the
 * hardware rows and then appends GetActivateOptions. That call also rewrites isActivatePTP, so the
 * flag reflects activateOptions only after it has run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Bkv;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    [DataContract]
    public class BkvInformation : DeviceInformation
    {
        /// <summary>
        /// Serialized with the contract. Both constructors set it to true until GetActivateOptions
        /// recomputes it.
        /// </summary>
        [DataMember]
        public bool isActivatePTP { get; set; }

        public BkvInformation()
        {
            isActivatePTP = true;
        }

        public BkvInformation(DeviceVersion version) : base(version)
        {
            isActivatePTP = true;
        }

        #region Overrides of DeviceInformation

        public override string GetHwVersion()
        {
            uint value = deviceId;

            return string.Empty;
        }

        public override int GetConfigurationLength()
        {
            // Treats the firmware's ver_proshivka number as a BkvVersion and asks the matching Bkv
            // driver for its settings length, instead of using the base class's generic driver
            // lookup.
            return BkvDriver.GetDriver((BkvVersion)(int)firmwareVersion.ver_proshivka).ConfigurationLength;
        }

        public override string GetModificationName()
        {
            var hw = (BkvHardware)hardware;
            // A QuarzType of 0x01 gives the suffix "T"; any other value gives an empty name.
            var pci = hw.QuarzType == 0x01 ? "T" : string.Empty;

            return $"{pci}";
        }

        public override List<DeviceProperty> GetAdditionalProperties()
        {
            var hw = (BkvHardware)hardware;
            List<DeviceProperty> listProperties = new List<DeviceProperty>();
            if (hw != null)
            {
                // Init is called before QuarzList and the other lists are indexed below.
                hw.Init();
                // Each stored index picks its label from the matching list. An index at or beyond
                // the list's count shows a placeholder instead, so Quarz 3 with a two-item
                // QuarzList shows "-".
                listProperties.Add(new DeviceProperty(Localization.Quartz,
                    hw.Quarz < hw.QuarzList.Count ? hw.QuarzList[hw.Quarz] : "-"));
                listProperties.Add(new DeviceProperty(Localization.Power,
                    hw.PowerSupply < hw.PowerSupplyList.Count ? hw.PowerSupplyList[hw.PowerSupply] : "-"));
                listProperties.Add(
                    new DeviceProperty(Localization.AntennaPowerGlonassGps,
                        hw.AerialPower < hw.AerialPowerList.Count ? hw.AerialPowerList[hw.AerialPower] : "?=-"));
            }

            // These rows are added even when hardware is null, so the PTP rows are always present.
            listProperties.AddRange(GetActivateOptions());

            return listProperties;
        }

        public override string GetAdditionInformation()
        {
            // A missing hardware object gives an empty string; a non-Bkv hardware object throws.
            var hw = (BkvHardware)hardware;
            if (hw == null)
                return string.Empty;

            string _quartz = hw.Quarz < hw.QuarzList.Count ? hw.QuarzList[hw.Quarz] : "-";
            string quartz = $"{Localization.Quartz} - {_quartz}";

            string _power = hw.PowerSupply < hw.PowerSupplyList.Count ? hw.PowerSupplyList[hw.PowerSupply] : "-";
            string power = $"{Localization.Power} - {_power}";

            string _antennaPower = hw.AerialPower < hw.AerialPowerList.Count ? hw.AerialPowerList[hw.AerialPower] : "-";
            string antennaPower = $"{Localization.AntennaPowerGlonassGps} - {_antennaPower}";

            return $"{quartz}, {power}, {antennaPower}";
        }

        public override List<DeviceProperty> GetActivateOptions()
        {
            var list = new List<DeviceProperty>();
            // Bit 0 of activateOptions works inverted: a clear bit means PTP is supported. A value
            // of 0x00 gives Yes and 0x01 gives No, and the other bits are ignored.
            isActivatePTP = (activateOptions & 0x01) == 0x00;

            list.Add(new DeviceProperty($"{Localization.Support} IEEE 1588 PTPv2",
                isActivatePTP ? Localization.Yes : Localization.No));
            // Three blank properties follow, so the returned list always has four entries.
            list.Add(new DeviceProperty(string.Empty, string.Empty));
            list.Add(new DeviceProperty(string.Empty, string.Empty));
            list.Add(new DeviceProperty(string.Empty, string.Empty));

            return list;
        }
        #endregion
    }
}
