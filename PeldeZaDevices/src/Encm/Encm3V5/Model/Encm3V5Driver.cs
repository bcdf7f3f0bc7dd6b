/*
 * Abstract base for drivers that handle one firmware version each of a device, turning raw setting
 * bytes, JSON streams or built-in defaults into a model and then a view model. A static dictionary
 * caches one driver per version: GetDriver builds it lazily through a switch that maps each
 * version value to its own subclass. Subclasses supply version-specific parts through factory
 * methods, and the base methods chain them: the binary serializer yields an Encm3V5Model, and the
 * parser turns that into a view model. InitDriver maps a reported device version record to a fresh
 * driver.
 */
using System;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.HexFormat;
using Es.Devices.Common;
using Es.Devices.Common.Network;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using static PeldeZa.DeviceDriver;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public abstract class Encm3V5Driver : DeviceDriver
    {
        /// <summary>
        /// Драйвер для зарегистрированных версий.
        /// </summary>
        private static Dictionary<Encm3V5Version, Encm3V5Driver> Drivers = new Dictionary<Encm3V5Version, Encm3V5Driver>();
        
        /// <summary>
        /// Both the normal and the Busy network type resolve to this driver.
        /// </summary>
        public override List<NetworkDeviceType> DeviceTypeId => new List<NetworkDeviceType>() {NetworkDeviceType.EncmV3_5, NetworkDeviceType.EncmV3_5_Busy};
        public override DevicesHelper.DeviceId DeviceType => DevicesHelper.DeviceId.ENKM3_5;
        public override string DeviceTypeName => Properties.OEM.Encm3;
        public override string DeviceName => Properties.OEM.Encm3_v5;
        public abstract Encm3V5Version Version { get; }
        /// <summary>
        /// Falls back to an empty string when the resource value is null.
        /// </summary>
        public override string ModificationDefault => Properties.OEM.Encm3 ?? "";

        /// <summary>
        /// The base methods below call these factories on every use rather than holding on to the
        /// returned objects.
        /// </summary>
        public abstract Encm3V5BinarySerializer CreateSettingsSerializer();
        public abstract Encm3V5Parser CreateSettingsParser();
        public abstract Encm3V5Initializer CreateSettingsInitializer();
        public abstract Encm3V5DefaultSetting CreateDefaultSetting();
        public abstract Encm3V5Checker CreateSettingsChecker();
        public abstract Encm3V5ErrorCodeTranslator CreateErrorCodeTranslator();
        public abstract Encm3V5Report CreateSettingsReport();

        /// <summary>
        /// Получить драйвер для ЭНКМ-3-5С заданной версии
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static Encm3V5Driver GetDriver(Encm3V5Version version)
        {
            // The first request for a version creates and stores the driver; later requests return
            // that same instance. For a version that CreateDriver does not list, null is stored
            // and returned.
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }
            return Drivers[version];
        }

        //-создать драйвер для указанной версии
        private static Encm3V5Driver CreateDriver(Encm3V5Version version)
        {
            // Each value from V01 to V21 maps to its own subclass; any other value, including a
            // number cast to the enum, falls to the default branch.
            switch (version)
            {
                case Encm3V5Version.V01:
                    return new Encm3V5v01Driver();
                case Encm3V5Version.V02:
                    return new Encm3V5v02Driver();
                case Encm3V5Version.V03:
                    return new Encm3V5v03Driver();
                case Encm3V5Version.V04:
                    return new Encm3V5v04Driver();
                case Encm3V5Version.V05:
                    return new Encm3V5v05Driver();
                case Encm3V5Version.V06:
                    return new Encm3V5v06Driver();
                case Encm3V5Version.V07:
                    return new Encm3V5v07Driver();
                case Encm3V5Version.V08:
                    return new Encm3V5v08Driver();
                case Encm3V5Version.V09:
                    return new Encm3V5v09Driver();
                case Encm3V5Version.V10:
                    return new Encm3V5v10Driver();
                case Encm3V5Version.V11:
                    return new Encm3V5v11Driver();
                case Encm3V5Version.V12:
                    return new Encm3V5v12Driver();
                case Encm3V5Version.V13:
                    return new Encm3V5v13Driver();
                case Encm3V5Version.V14:
                    return new Encm3V5v14Driver();
                case Encm3V5Version.V15:
                    return new Encm3V5v15Driver();
                case Encm3V5Version.V16:
                    return new Encm3V5v16Driver();
                case Encm3V5Version.V17:
                    return new Encm3V5v17Driver();
                case Encm3V5Version.V18:
                    return new Encm3V5v18Driver();
                case Encm3V5Version.V19:
                    return new Encm3V5v19Driver();
                case Encm3V5Version.V20:
                    return new Encm3V5v20Driver();
                case Encm3V5Version.V21:
                    return new Encm3V5v21Driver();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Создать сериализатор настроек для указанной версии.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static Encm3V5BinarySerializer CreateSerializer(Encm3V5Version version)
        {
            // Goes through the cache, so the driver is reused and only the serializer comes from a
            // new factory call.
            return GetDriver(version).CreateSettingsSerializer();
        }

        /// <summary>
        /// Получить объект модели устройства.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            // Uses the binary serializer of this instance's own version, so the same bytes can
            // give different models under different drivers.
            return CreateSettingsSerializer().Deserialize(bytes);
        }

        /// <summary>
        /// Получить объект модели устройства из потока.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            // Reads JSON rather than the device's binary layout; the cast requires the JSON to
            // describe an Encm3V5Model.
            var serializer = new DataContractJsonSerializer(typeof(Encm3V5Model));
            return (Encm3V5Model)serializer.ReadObject(stream);
        }

        /// <summary>
        /// Получить модель представления для настроек по умолчанию.
        /// </summary>
        /// <returns></returns>
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            // The defaults go through the hex parser into a HexFile and then through the same byte
            // deserializer as data read from a device, so both paths produce models the same way.
            var settings = CreateDefaultSetting().GetDefaultSetting();

            HexFile hex = new HexFile();
            string error = HexParser.Parse(ref hex.hexLines, settings);

            var model = GetDeviceModel(hex.GetBytes());
            return GetDeviceViewModel(model);
        }

        /// <summary>
        /// Создать объект модели представления из объекта модели устройства.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            // The cast throws if the model is not an Encm3V5Model; RefreshName runs after parsing
            // so the name matches the parsed settings.
            DeviceViewModel result = CreateSettingsParser().Parse((Encm3V5Model)model);
            result.RefreshName();
            return result;
        }

        /// <summary>
        /// Получить объект модели представления из объекта модели устройства.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                // Fills the given view model from the model. Any exception, including a failed
                // cast of either argument, is logged and turned into a null result rather than
                // thrown.
                var deviceViewModel = CreateSettingsParser().Parse((Encm3V5ViewModel)viewModel, (Encm3V5Model)model);
                deviceViewModel.RefreshName();
                return deviceViewModel;
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                return null;
            }
            
        }

        /// <summary>
        /// Проинициализировать драйвер для указанной версии.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            //- проверить что это версия соответствует ЭНКМ-3-5С
            if (version.id_device == 6 && version.ver_microprogramms >= 1)
            {
                // Unlike GetDriver, this builds a new instance and skips the cache. The numeric
                // firmware value is cast straight to the enum, so a value outside V01 to V21
                // yields null from CreateDriver.
                return CreateDriver((Encm3V5Version)version.ver_proshivka);
            }
            // Also reached for any other device id, or when ver_microprogramms is below 1.
            return null;
        }
        
    }
}
