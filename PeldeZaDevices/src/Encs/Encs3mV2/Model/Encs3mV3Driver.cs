/*
 * Serves as the base for the version-specific drivers of this device family: subclasses supply the
 * version and factories for the serializer, parser, default setting, checker and report, and the
 * base combines them. A static cache hands out one driver per version, creating it through the
 * version switch on first request. Binary configuration goes through the version's serializer into
 * a model, while JSON goes straight through DataContractJsonSerializer. A model becomes a view
 * model through the version's parser; any embedded GT module is parsed by the GT driver matching
 * its own version, and the name is refreshed last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using Es.Devices.Common.Network;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Driver;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public abstract class Encs3mV3Driver : DeviceDriver
    {
        #region static
        /// <summary>
        /// Shared by every caller for the life of the process; entries are added on first request
        /// and never removed.
        /// </summary>
        private static Dictionary<Encs3mV2Version, Encs3mV3Driver> Drivers = new Dictionary<Encs3mV2Version, Encs3mV3Driver>();
        #endregion

        public abstract Encs3mV2Version Version { get; }

        public abstract Encs3mV2BinarySerializer CreateSettingsSerializer();

        public abstract Encs3mV2Parser CreateSettingsParser();

        public abstract Encs3mV2DefaultSetting CreateDefaultSetting();

        public abstract Encs3mV2Checker CreateSettingsChecker();

        public abstract Encs3mV2Report CreateSettingsReport();

        public override List<NetworkDeviceType> DeviceTypeId => new List<NetworkDeviceType>() { NetworkDeviceType.ENCS_3m_648, NetworkDeviceType.ENCS_3m_648_v2, NetworkDeviceType.ENCS_3m_648_v3 };

        public override DevicesHelper.DeviceId DeviceType => DevicesHelper.DeviceId.ENCS3_648;

        public override string DeviceTypeName => Properties.OEM.Encs3m;

        public override string DeviceName => Properties.OEM.Encs3m_v3;

        /// <summary>
        /// Falls back to an empty string when the OEM resource is null.
        /// </summary>
        public override string ModificationDefault => Properties.OEM.Encs3m ?? "";

        /// <summary>
        /// A version with no case in CreateDriver stores null, so later calls return that cached
        /// null without retrying, and CreateSerializer then has no driver to call.
        /// </summary>
        public static Encs3mV3Driver GetDriver(Encs3mV2Version version)
        {
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }
            return Drivers[version];
        }

        /// <summary>
        /// Each call builds a new instance; versions outside V16 through V32 fall to default and
        /// return null.
        /// </summary>
        protected static Encs3mV3Driver CreateDriver(Encs3mV2Version version)
        {
            switch (version)
            {
                case Encs3mV2Version.V16: return new Encs3mV3V16Driver();
                case Encs3mV2Version.V17: return new Encs3mV3V17Driver();
                case Encs3mV2Version.V18: return new Encs3mV3V18Driver();
                case Encs3mV2Version.V19: return new Encs3mV3V19Driver();
                case Encs3mV2Version.V20: return new Encs3mV3V20Driver();
                case Encs3mV2Version.V21: return new Encs3mV3V21Driver();
                case Encs3mV2Version.V22: return new Encs3mV3V22Driver();
                case Encs3mV2Version.V23: return new Encs3mV3V23Driver();
                case Encs3mV2Version.V24: return new Encs3mV3V24Driver();
                case Encs3mV2Version.V25: return new Encs3mV3V25Driver();
                case Encs3mV2Version.V26: return new Encs3mV3V26Driver();
                case Encs3mV2Version.V27: return new Encs3mV3V27Driver();
                case Encs3mV2Version.V28: return new Encs3mV3V28Driver();
                case Encs3mV2Version.V29: return new Encs3mV3V29Driver();
                case Encs3mV2Version.V30: return new Encs3mV3V30Driver();
                case Encs3mV2Version.V31: return new Encs3mV3V31Driver();
                case Encs3mV2Version.V32: return new Encs3mV3V32Driver();
                default: return null;
            }
        }

        public static Encs3mV2BinarySerializer CreateSerializer(Encs3mV2Version version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }

        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            return this.CreateSettingsSerializer().Deserialize(bytes);
        }

        /// <summary>
        /// JSON input bypasses the version-specific serializer, so every version reads it the same
        /// way into an Encs3mV2Model.
        /// </summary>
        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(Encs3mV2Model));
            Encs3mV2Model model = json.ReadObject(stream) as Encs3mV2Model;
            return model;
        }

        /// <summary>
        /// The GT driver is picked by casting the GT model's own ver_proshivka to EncsGTVersion,
        /// independent of this driver's version. The module is added without being selected, and
        /// nothing happens when no GT model is present.
        /// </summary>
        public void GetDeviceGTViewModel(Encs3mV2ViewModel viewModel, DeviceModel model)
        {
            if (((Encs3mV2Model)model).EncsGTModel != null)
            {
                var driver = EncsGTDriver.GetDriver((EncsGTVersion)((Encs3mV2Model)model).EncsGTModel.deviceInfo.version.ver_proshivka);
                var parser = driver.CreateSettingsParser();
                viewModel.AddModuleGTWithoutSelect(parser.Parse(((Encs3mV2Model)model).EncsGTModel));
            }
        }

        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            // Default settings arrive as text lines in hex-file form; HexParser fills
            // hexFile.hexLines, and the resulting bytes then take the same path as a binary
            // configuration.
            List<string> strings = CreateDefaultSetting().GetDefaultSetting();
            HexFile hexFile = new HexFile();
            var message = HexParser.Parse(ref hexFile.hexLines, strings);
            DeviceModel model = GetDeviceModel(hexFile.GetBytes());
            return GetDeviceViewModel(model);
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            Encs3mV2ViewModel viewModel = CreateSettingsParser().Parse((Encs3mV2Model)model);
            GetDeviceGTViewModel(viewModel, model);
            // RefreshName runs only after the GT module, if any, has been added to the view model.
            viewModel.RefreshName();
            return viewModel;
        }

        /// <summary>
        /// Unlike the overload above, failures here are logged and yield null instead of
        /// propagating, so callers must check the result.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                Encs3mV2ViewModel result = CreateSettingsParser().Parse((Encs3mV2ViewModel)viewModel, (Encs3mV2Model)model);
                GetDeviceGTViewModel(result, model);
                result.RefreshName();
                return result;
            }
            catch (Exception exc)
            {
                AppServices.Log.Write(exc);
            }
            return null;
        }

        /// <summary>
        /// Accepts only id_device 3 with ver_microprogramms of 30 or more and otherwise returns
        /// null. The numeric ver_proshivka is cast directly to Encs3mV2Version, and the driver
        /// returned is a fresh one from CreateDriver, not the instance cached by GetDriver.
        /// </summary>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            if (version.id_device == 3 && version.ver_microprogramms >= 30)
            {
                return CreateDriver((Encs3mV2Version)version.ver_proshivka);
            }
            return null;
        }
    }
}
