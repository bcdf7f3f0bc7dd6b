/*
 * Base driver for the Encs3mEX device family. It keeps one cached driver per firmware version. It
 * turns configuration data into models and view models through per-version serializer, parser and
 * default-setting objects, which subclasses create in abstract factory methods. Binary data goes
 * from bytes through the serializer to an Encs3mEXModel, then through the parser to an
 * Encs3mEXViewModel, while JSON is read straight into the model. A caller first gets a driver for
 * a version and then uses its instance methods.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.HexFormat;
using Es.Devices.Common.Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public abstract class Encs3mEXDriver : DeviceDriver
    {
        /// <summary>
        /// Shared by every subclass; it holds at most one driver per version and is filled only
        /// when GetDriver asks for a version.
        /// </summary>
        private static Dictionary<Encs3mEXVersion, Encs3mEXDriver> Drivers = new Dictionary<Encs3mEXVersion, Encs3mEXDriver>();

        public override List<NetworkDeviceType> DeviceTypeId { get => new List<NetworkDeviceType> { (NetworkDeviceType)854909710 }; }

        public override DevicesHelper.DeviceId DeviceType { get => DevicesHelper.DeviceId.ENCS3M_EX; }

        public override string DeviceTypeName { get => Properties.OEM.Encs3m; }

        public override string DeviceName { get => Properties.OEM.Encs3m_EX; }

        public override string ModificationDefault { get => Properties.OEM.Encs3m ?? ""; }

        public abstract Encs3mEXVersion Version { get; }

        /// <summary>
        /// Returns the cached instance, so two calls with V03 give the same object; the first call
        /// for a version creates and stores it.
        /// </summary>
        public static Encs3mEXDriver GetDriver(Encs3mEXVersion version)
        {
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }
            return Drivers[version];
        }

        /// <summary>
        /// Builds a new driver on each call; a version that matches none of the cases gives null.
        /// </summary>
        private static Encs3mEXDriver CreateDriver(Encs3mEXVersion version)
        {
            switch (version)
            {
                case Encs3mEXVersion.V01: return new Encs3mEXV01Driver();
                case Encs3mEXVersion.V02: return new Encs3mEXV02Driver();
                case Encs3mEXVersion.V03: return new Encs3mEXV03Driver();
                case Encs3mEXVersion.V04: return new Encs3mEXV04Driver();
                case Encs3mEXVersion.V05: return new Encs3mEXV05Driver();
                case Encs3mEXVersion.V06: return new Encs3mEXV06Driver();
                case Encs3mEXVersion.V07: return new Encs3mEXV07Driver();
                case Encs3mEXVersion.V08: return new Encs3mEXV08Driver();
                case Encs3mEXVersion.V09: return new Encs3mEXV09Driver();
                case Encs3mEXVersion.V10: return new Encs3mEXV10Driver();
                case Encs3mEXVersion.V11: return new Encs3mEXV11Driver();
                case Encs3mEXVersion.V12: return new Encs3mEXV12Driver();
                case Encs3mEXVersion.V13: return new Encs3mEXV13Driver();
                case Encs3mEXVersion.V14: return new Encs3mEXV14Driver();
                case Encs3mEXVersion.V15: return new Encs3mEXV15Driver();
                case Encs3mEXVersion.V16: return new Encs3mEXV16Driver();
                case Encs3mEXVersion.V17: return new Encs3mEXV17Driver();
                default: return null;
            }
        }

        /// <summary>
        /// Creates a new serializer on each call, even though the driver itself is cached.
        /// </summary>
        public static Encs3mEXSerializer CreateSerializer(Encs3mEXVersion version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }

        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            return this.CreateSettingsSerializer().Deserialize(bytes);
        }

        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            var serializer = new DataContractJsonSerializer(typeof(PeldeZa.Devices.Encs.Encs3mEX.Model.Encs3mEXModel));
            return (Encs3mEXModel)serializer.ReadObject(stream);
        }

        /// <summary>
        /// The default settings are parsed into hex lines and turned into bytes. The byte overload
        /// reads those bytes back as a model, which is then parsed into a view model.
        /// </summary>
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            var settings = CreateDefaultSetting().GetDefaultSetting();
            HexFile hexFile = new HexFile();
            var err = HexParser.Parse(ref hexFile.hexLines, settings);
            DeviceModel model = GetDeviceModel(hexFile.GetBytes());
            return this.GetDeviceViewModel(model);
        }

        /// <summary>
        /// The model must be an Encs3mEXModel or the cast throws; RefreshName runs before the view
        /// model is returned.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            var parsedViewModel = this.CreateSettingsParser().Parse((Encs3mEXModel)model);
            parsedViewModel.RefreshName();

            return parsedViewModel;
        }

        /// <summary>
        /// Unlike the one-argument overload, any exception here, a failed cast included, is logged
        /// and becomes a null result.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                var parsedViewModel = this.CreateSettingsParser().Parse((Encs3mEXViewModel)viewModel, (Encs3mEXModel)model);
                parsedViewModel.RefreshName();
                return parsedViewModel;
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
            }
            return null;
        }

        /// <summary>
        /// Each call returns a new object for this driver's version; a subclass overrides only the
        /// ones whose version differs from its parent.
        /// </summary>
        public abstract Encs3mEXSerializer CreateSettingsSerializer();
        public abstract Encs3mEXParser CreateSettingsParser();
        public abstract Encs3mEXInitializer CreateSettingsInitializer();
        public abstract Encs3mEXDefaultSetting CreateDefaultSetting();
        public abstract Encs3mEXChecker CreateSettingsChecker();
        public abstract Encs3mEXErrorCodeTranslator CreateErrorCodeTranslator();
        public abstract Encs3mEXReport CreateSettingsReport();

        /// <summary>
        /// Returns a new driver rather than the cached one, and only when id_device is 7 and
        /// ver_microprogramms is at least 1; a ver_proshivka value that matches no listed version
        /// also gives null.
        /// </summary>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            if (version.id_device == 7 && version.ver_microprogramms >= 1)
            {
                return CreateDriver((Encs3mEXVersion)version.ver_proshivka);
            }
            else
            {
                return null;
            }
        }
    }
}
