/*
 * Abstract base for the per-version ENKM v2 drivers: each subclass supplies factories for its
 * serializer, parser, initializer, default settings, checker and report, and the base class chains
 * them. Raw bytes go through the serializer into an EnkmV2Model, and the parser turns that model
 * into a view model. Default settings start as hex text, are parsed into bytes and then follow the
 * same path. One driver per version is created lazily and shared through a static cache.
 */
using Es.Devices.Common.Network;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    public abstract class EnkmV2Driver : DeviceDriver
    {
        /// <summary>
        /// Per-version cache that GetDriver fills on first request; later calls reuse the same
        /// instance.
        /// </summary>
        private static Dictionary<EnkmV2Version, EnkmV2Driver> Drivers;
        public abstract EnkmV2Version Version { get; }
        public abstract EnkmV2BinarySerializer CreateSettingsSerializer();
        public abstract EnkmV2Parser CreateSettingsParser();
        public abstract EnkmV2Initializer CreateSettingsInitializer();
        public abstract EnkmV2DefaultSetting CreateDefaultSetting();
        public abstract EnkmV2Checker CreateSettingsChecker();
        public abstract EnkmV2Report CreateSettingsReport();
        public override List<NetworkDeviceType> DeviceTypeId => new List<NetworkDeviceType> { NetworkDeviceType.ENKM3_2 };
        public override DevicesHelper.DeviceId DeviceType => DevicesHelper.DeviceId.ENKM3_2;
        public override string DeviceTypeName => Properties.OEM.Encm3;
        public override string DeviceName => Properties.OEM.Encm3_v2;
        public override string ModificationDefault => Properties.OEM.Encm3 ?? "";

        protected EnkmV2Driver()
        {
        }

        static EnkmV2Driver()
        {
            Drivers = new Dictionary<EnkmV2Version, EnkmV2Driver>();
        }

        /// <summary>
        /// When CreateDriver returns null for an unlisted version, that null is stored and returned
        /// again on later calls.
        /// </summary>
        public static EnkmV2Driver GetDriver(EnkmV2Version version)
        {
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }

            return Drivers[version];
        }

        private static EnkmV2Driver CreateDriver(EnkmV2Version version)
        {
            switch (version)
            {
                case EnkmV2Version.V02: return new EnkmV2V02Driver();
                case EnkmV2Version.V03: return new EnkmV2V03Driver();
                default: return null;
            }
        }

        /// <summary>
        /// Goes through the cached driver, so each call gets a new serializer from the same shared
        /// driver.
        /// </summary>
        public static EnkmV2BinarySerializer CreateSerializer(EnkmV2Version version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }

        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            return CreateSettingsSerializer().Deserialize(bytes);
        }

        /// <summary>
        /// Reads JSON, not the binary layout, starting from the stream's current position.
        /// </summary>
        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            DataContractJsonSerializer serialize = new DataContractJsonSerializer(typeof(EnkmV2Model));
            return (EnkmV2Model)serialize.ReadObject(stream);
        }

        /// <summary>
        /// The parse error result is not checked; whatever bytes the hex file holds are
        /// deserialized.
        /// </summary>
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            var defaultHex = CreateDefaultSetting().GetDefaultSetting();
            var hexFile = new HexFormat.HexFile();
            var error = HexFormat.HexParser.Parse(ref hexFile.hexLines, defaultHex);
            DeviceModel model = GetDeviceModel(hexFile.GetBytes());
            return GetDeviceViewModel(model);
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            DeviceViewModel viewModel = CreateSettingsParser().Parse((EnkmV2Model)model);
            viewModel.RefreshName();
            return viewModel;
        }

        /// <summary>
        /// Any exception, including a failed cast of either argument, is logged and turns into a
        /// null return.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                EnkmV2ViewModel viewModel1 = CreateSettingsParser().Parse((EnkmV2ViewModel)viewModel, (EnkmV2Model)model);
                viewModel1.RefreshName();
                return viewModel1;
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
            }
            return null;
        }

        /// <summary>
        /// Requires device id 25 and microprogram version 2 or higher; version 1 returns null. The
        /// firmware number is cast to EnkmV2Version, and a new driver is built here rather than
        /// taken from the cache.
        /// </summary>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            if (version.id_device == 25 && version.ver_microprogramms >= 2)
            {
                return CreateDriver((EnkmV2Version)version.ver_proshivka);
            }
            return null;
        }
    }
}
