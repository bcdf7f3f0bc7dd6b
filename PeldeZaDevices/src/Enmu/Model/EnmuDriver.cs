/*
 * Maps an Enmu version to a driver and turns raw configuration bytes, JSON streams or built-in
 * defaults into device models and view models. GetDriver keeps one lazily created driver per
 * version in a static dictionary shared by all callers, while InitDriver builds a fresh, uncached
 * one. The default path runs default setting strings through HexParser into a HexFile, its bytes
 * through the version's serializer, and the resulting model through its parser and RefreshName.
 * Subclasses supply the version-specific helpers through the abstract factory methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using PeldeZa.HexFormat;
using PeldeZa.Properties;
using Es.Devices.Common.Network;

namespace PeldeZa.Devices.Enmu.Model
{
    public abstract class EnmuDriver : DeviceDriver
    {
        /// <summary>
        /// Only GetDriver adds entries, and an entry, once added, is reused for the life of the
        /// process.
        /// </summary>
        private static Dictionary<EnmuVersion, EnmuDriver> Drivers;
        /// <summary>
        /// A new list is built on each read, so a caller that changes it does not affect later
        /// reads.
        /// </summary>
        public override List<NetworkDeviceType> DeviceTypeId => new List<NetworkDeviceType> { unchecked((NetworkDeviceType)0xED010001) };
        public override DevicesHelper.DeviceId DeviceType => DevicesHelper.DeviceId.ENMU_D;

        public override string DeviceTypeName => OEM.Enmu;
        public override string DeviceName => OEM.EnmuD;
        public override string ModificationDefault => OEM.EnmuD ?? "";

        public abstract EnmuVersion Version { get; }

        static EnmuDriver()
        {
            Drivers = new Dictionary<EnmuVersion, EnmuDriver>();
        }

        /// <summary>
        /// A version that CreateDriver does not handle is cached as null. This call and every later
        /// one for that version then return null, and CreateSerializer throws
        /// NullReferenceException.
        /// </summary>
        public static EnmuDriver GetDriver(EnmuVersion version)
        {
            if (Drivers.ContainsKey(version) == false)
            {
                Drivers.Add(version, CreateDriver(version));
            }

            return Drivers[version];
        }

        private static EnmuDriver CreateDriver(EnmuVersion version)
        {
            switch (version)
            {
                case EnmuVersion.V01: return new EnmuV01Driver();
                case EnmuVersion.V02: return new EnmuV02Driver();
                case EnmuVersion.V03: return new EnmuV03Driver();
                case EnmuVersion.V04: return new EnmuV04Driver();
                case EnmuVersion.V05: return new EnmuV05Driver();
                case EnmuVersion.V06: return new EnmuV06Driver();
            }

            return null;
        }

        public static EnmuSerializer CreateSerializer(EnmuVersion version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }
        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            return CreateSettingsSerializer().Deserialize(bytes);
        }
        /// <summary>
        /// Reads the JSON as EnmuModel from the stream's current position; unlike the byte
        /// overload, no version-specific serializer is involved.
        /// </summary>
        public override DeviceModel GetDeviceModel(System.IO.MemoryStream stream)
        {
            var jsonSerializer = new DataContractJsonSerializer(typeof(EnmuModel));
            return (EnmuModel)jsonSerializer.ReadObject(stream);
        }
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            var strings = CreateDefaultSetting().GetDefaultSetting();
            var hexfile = new HexFile();
            // Fills hexfile.hexLines from the default strings; GetBytes then yields the byte image
            // that GetDeviceModel hands to the serializer.
            var result = HexParser.Parse(ref hexfile.hexLines, strings);
            var deviceModel = GetDeviceModel(hexfile.GetBytes());
            return GetDeviceViewModel(deviceModel);
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            var deviceViewModel = CreateSettingsParser().Parse((EnmuModel)model);
            deviceViewModel.RefreshName();
            return deviceViewModel;
        }

        /// <summary>
        /// Any failure, including a view model or model of the wrong type, is logged and turned
        /// into a null result that callers must check.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                var deviceViewModel = CreateSettingsParser().Parse((PeldeZa.Devices.Enmu.ViewModel.EnmuViewModel)viewModel, (EnmuModel)model);
                deviceViewModel.RefreshName();
                return deviceViewModel;
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }
            return null;
        }

        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            // Accepts only device id 8 with microprogram version 1 or above. ver_proshivka is cast
            // straight to EnmuVersion, so a value CreateDriver does not match also gives null.
            if (version.id_device == 8 && version.ver_microprogramms >= 1)
            {
                return EnmuDriver.CreateDriver((EnmuVersion)version.ver_proshivka);
            }
            return null;
        }

        /// <summary>
        /// The base methods call these factories on every conversion, and the shown subclasses
        /// return a new object each time, so no helper state carries over between calls.
        /// </summary>
        public abstract EnmuSerializer CreateSettingsSerializer();

        public abstract EnmuParser CreateSettingsParser();

        public abstract EnmuInitializer CreateSettingsInitializer();

        public abstract EnmuDefaultSetting CreateDefaultSetting();

        public abstract EnmuChecker CreateSettingsChecker();

        public abstract EnmuErrorCodeTranslator CreateErrorCodeTranslator();

        public abstract EnmuReport CreateSettingsReport();
    }
}
