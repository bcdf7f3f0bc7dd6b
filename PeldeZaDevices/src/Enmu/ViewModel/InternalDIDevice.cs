/*
 * Describes the internal DI device by returning fixed type, protocol and visibility values and by
 * building, in the constructor, a fixed ordered Parameters list plus a separate list of ten DO
 * entries. The constructor fills both collections, calls Init() once they are complete, and then
 * sets DisableTsOprosa. Only one block of the list depends on the view model: two recording
 * entries are added when an EnmuFeatures check passes, which shifts every later entry by two
 * positions.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    // Внутреннеее устройство типа DI
    public class InternalDIDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.InternalDIDevice; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.None; } }
        /// <summary>
        /// Only these two settings are hidden here; reserving visibility is not overridden, so it
        /// comes from Device, unlike BmrzDevice, which hides it.
        /// </summary>
        public override Visibility DisableTsOprosaVisibility { get { return Visibility.Collapsed; } }
        public override Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }

        /// <summary>
        /// Of the three device classes in these files, only this one overrides this visibility, and
        /// it shows it for every instance.
        /// </summary>
        public override Visibility InternalDIVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        ///     Коллекция параметров из DO
        /// </summary>
        public ObservableCollection<InternalDeviceDO> ListParametersDO_DI { get; set; }

        public InternalDIDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // A new list for each instance; every entry below is appended in order, so an entry's
            // index is its position in the order written here.
            Parameters = new ObservableCollection<ParameterAddress>();

            // Index 0 is the state entry of type TsOprosa; the sixteen DI inputs follow at indexes
            // 1 to 16, e.g. DI 01 at 1 and DI 16 at 16.
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            // Only the DI inputs use InternalDIDeviceParameterAddressTs; every other Ts entry in
            // this list is a plain ParameterAddress.
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 01", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 02", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 03", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 04", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 05", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 06", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 07", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 08", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 09", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 10", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 11", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 12", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 13", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 14", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 15", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new InternalDIDeviceParameterAddressTs(Localization.DI + " 16", ParameterTypeEnum.Ts, this, viewModel));

            // Index 17; the six entries below pair each of three LAN names with one of the two OEM
            // suffixes, three per suffix, at indexes 18 to 23.
            Parameters.Add(new ParameterAddress(Localization.EnmuError, ParameterTypeEnum.Ts, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-A1 " + OEM.EnmuA, ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-B1 " + OEM.EnmuA, ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-1 " + OEM.EnmuA, ParameterTypeEnum.Ts, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-A2 " + OEM.EnmuD, ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-B2 " + OEM.EnmuD, ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Dis + " LAN-2 " + OEM.EnmuD, ParameterTypeEnum.Ts, this, viewModel));

            // Indexes 24 and 25, the last entries whose position never depends on the feature
            // check below.
            Parameters.Add(new ParameterAddress(Localization.SyncTimeError, ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.SvError, ParameterTypeEnum.Ts, this, viewModel));

            // Более новая ПО ЭНМУ поумеет выдавать информацию о наличии исправном состоянии SD карты и о записи РАА.
            // Если оставить сигналы, то они не будут опрашиваться и будут показываться устаревшие данны.
            // Будем создавать только для ЭНМУ с соответствующей версией ПО.
            // 25.10.2021 
            if (EnmuFeatures.Device_InternalDIDevice_SdCardParametersAvailabilityForDevice(viewModel))
            {
                // With these two present, the virtual DO block starts at index 28 instead of 26,
                // and the list ends with 64 entries instead of 62.
                Parameters.Add(new ParameterAddress(Localization.RecordingStarted, ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.RecordingSaving, ParameterTypeEnum.Ts, this, viewModel));
            }

            // Ten Ts entries with two-digit suffixes 01 to 10; the suffixes are literal text, not
            // computed from a counter.
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 01", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 02", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 03", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 04", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 05", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 06", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 07", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 08", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 09", ParameterTypeEnum.Ts, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VirtualDO + " 10", ParameterTypeEnum.Ts, this, viewModel));

            // Sixteen Ti entries, one per DI input in the same 01 to 16 order; these are the only
            // Ti entries this device has.
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 01", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 02", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 03", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 04", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 05", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 06", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 07", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 08", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 09", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 10", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 11", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 12", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 13", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 14", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 15", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Voltage + " " + Localization.Ts + " 16", ParameterTypeEnum.Ti, this, viewModel));

            // The ten Tu entries come last and use ParameterAddressTuDouble, whose constructor
            // takes no ParameterTypeEnum argument.
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 01", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 02", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 03", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 04", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 05", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 06", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 07", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 08", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 09", this, viewModel));
            Parameters.Add(new ParameterAddressTuDouble(Localization.Tu + " 10", this, viewModel));

            // Kept apart from Parameters, so these ten DO entries are not among the 62 or 64
            // parameter positions; their names are fixed strings, not built from Localization.
            ListParametersDO_DI = new ObservableCollection<InternalDeviceDO>
            {
                new InternalDeviceDO("DO 01", this, viewModel),
                new InternalDeviceDO("DO 02", this, viewModel),
                new InternalDeviceDO("DO 03", this, viewModel),
                new InternalDeviceDO("DO 04", this, viewModel),
                new InternalDeviceDO("DO 05", this, viewModel),
                new InternalDeviceDO("DO 06", this, viewModel),
                new InternalDeviceDO("DO 07", this, viewModel),
                new InternalDeviceDO("DO 08", this, viewModel),
                new InternalDeviceDO("DO 09", this, viewModel),
                new InternalDeviceDO("DO 10", this, viewModel)
            };

            // Runs only after both collections are complete, so Init sees the final Parameters
            // list, including the optional recording entries.
            Init();
            // Assigned after Init, so true is the value in place when construction ends, whatever
            // Init does with this property.
            DisableTsOprosa = true;
        }
    }
}
