/*
 * Supplies the version-specific parts for one device family and turns stored settings into models
 * and view models. A static cache keeps one driver per firmware version. A switch maps each
 * version to its subclass, and each subclass answers the abstract Create methods with objects for
 * its own byte layout. Binary images go through the version's serializer and JSON streams through
 * a data-contract serializer. The resulting model then goes through the version's parser into a
 * view model, any attached GT module is added, and the name is refreshed. InitDriver picks a
 * driver from the version numbers a device reports.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Es.Devices.Common.Network;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.HexFormat;
using PeldeZa.Devices;
using Connection;
using PeldeZa.Devices.Encs.EncsGT.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public abstract class Encs3mV2Driver:DeviceDriver
    {
        /// <summary>
        /// Each subclass reports the single firmware version it handles, and the Create methods
        /// below return objects for that version's layout.
        /// </summary>
        public abstract Encs3mV2Version Version { get; }

        public abstract Encs3mV2BinarySerializer CreateSettingsSerializer();

        public abstract Encs3mV2Parser CreateSettingsParser();

        public abstract Encs3mV2DefaultSetting CreateDefaultSetting();

        public abstract Encs3mV2Checker CreateSettingsChecker();

        public abstract Encs3mV2Report CreateSettingsReport();

        /// <summary>
        /// The cache is shared by every subclass. GetDriver adds one entry per version on first
        /// request and nothing removes entries, so repeated lookups return the same instance.
        /// </summary>
        private static Dictionary<Encs3mV2Version, Encs3mV2Driver> Drivers=new Dictionary<Encs3mV2Version, Encs3mV2Driver>();

        public override List<NetworkDeviceType> DeviceTypeId
        {
            get
            {
                // A new list is built on each read, so a caller can change the returned list
                // without affecting later reads.
                return new List<NetworkDeviceType>()
                {
                    NetworkDeviceType.Encs31vsu3m_v2_2912,
                    NetworkDeviceType.Encs31vsu3m_v2_2928,
                    NetworkDeviceType.Encs31vsu3m_v2_1776,
                    NetworkDeviceType.ENCS31_648,
                };
            }
        }

        public override DevicesHelper.DeviceId DeviceType
        {
            get { return DevicesHelper.DeviceId.ENCS3_648; }
        }

        public override string DeviceTypeName
        {
            get { return Properties.OEM.Encs3m; }
        }

        public override string DeviceName
        {
            get { return Properties.OEM.Encs3m_v2; }
        }

        public override string ModificationDefault
        {
            // Falls back to an empty string when the resource value is null.
            get { return Properties.OEM.Encs3m??""; }
        }

        public static Encs3mV2Driver GetDriver(Encs3mV2Version version)
        {
            // On a miss the driver is built and stored. If CreateDriver gives null for a version
            // with no case, that null is stored too and returned on every later call.
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version,CreateDriver(version));
            }

            return Drivers[version];
        }

        private static Encs3mV2Driver CreateDriver(Encs3mV2Version version)
        {
            // Each listed version maps to its own subclass, and each call builds a new instance;
            // GetDriver is the path that returns the cached one.
            switch (version)
            {
                case Encs3mV2Version.V02:
                    return new Encs3mV2V2Driver();
                case Encs3mV2Version.V03:
                    return new Encs3mV2V3Driver();
                case Encs3mV2Version.V04:
                    return new Encs3mV2V4Driver();
                case Encs3mV2Version.V05:
                    return new Encs3mV2V5Driver();
                case Encs3mV2Version.V06:
                    return new Encs3mV2V6Driver();
                case Encs3mV2Version.V07:
                    return new Encs3mV2V7Driver();
                case Encs3mV2Version.V08:
                    return new Encs3mV2V8Driver();
                case Encs3mV2Version.V09:
                    return new Encs3mV2V9Driver();
                case Encs3mV2Version.V10:
                    return new Encs3mV2V10Driver();
                case Encs3mV2Version.V11:
                    return new Encs3mV2V11Driver();
                case Encs3mV2Version.V12:
                    return new Encs3mV2V12Driver();
                case Encs3mV2Version.V13:
                    return new Encs3mV2V13Driver();
                case Encs3mV2Version.V14:
                    return new Encs3mV2V14Driver();
                case Encs3mV2Version.V15:
                    return new Encs3mV2V15Driver();
                case Encs3mV2Version.V16:
                    return new Encs3mV2V16Driver();
                case Encs3mV2Version.V17:
                    return new Encs3mV2V17Driver();
                default:
                    return null;
            }
        }

        public static Encs3mV2BinarySerializer CreateSerializer(Encs3mV2Version version)
        {
            // Resolves the cached driver first, so a version without a driver ends in a
            // NullReferenceException here.
            return GetDriver(version).CreateSettingsSerializer();
        }

        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
                // Raw configuration bytes are decoded by this driver's own serializer, so they
                // must follow this version's layout.
                return CreateSettingsSerializer().Deserialize(bytes);
        }

        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            // JSON input is always read as Encs3mV2Model, whatever this driver's version is.
            var jsonser = new DataContractJsonSerializer(typeof(Encs3mV2Model));

            return (Encs3mV2Model) jsonser.ReadObject(stream);
        }

        public void GetDeviceGTViewModel(Encs3mV2ViewModel viewModel, DeviceModel model)
        {
            // Only models that carry a GT module get one added. The GT driver is chosen from that
            // module's own firmware number cast to EncsGTVersion, not from this driver's version,
            // and the module is added without becoming the selected one.
            if (((Encs3mV2Model)model).EncsGTModel != null)
            {
                EncsGTDriver driver = EncsGTDriver.GetDriver((EncsGTVersion)((Encs3mV2Model)model).EncsGTModel.deviceInformation.firmwareVersion.ver_proshivka);
                viewModel.AddModuleGTWithoutSelect(driver.CreateSettingsParser().Parse(((Encs3mV2Model)model).EncsGTModel));
            }
        }

        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            List<string> settings = CreateDefaultSetting().GetDefaultSetting();

            // The default settings are text lines that HexParser fills into the HexFile. The
            // file's bytes then take the same path as a binary image read from a device.
            HexFile testfile = new HexFile();
            string eror = HexParser.Parse(ref testfile.hexLines, settings);

            DeviceModel model = GetDeviceModel(testfile.GetBytes());

            return GetDeviceViewModel(model);
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            // The casts throw if model is not an Encs3mV2Model, and this overload does not catch
            // that.
            Encs3mV2ViewModel viewModel = CreateSettingsParser().Parse((Encs3mV2Model) model);

            GetDeviceGTViewModel(viewModel, model);

            viewModel.RefreshName();

            return viewModel;
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            // Unlike the one-argument overload, any failure here, including a wrong argument type
            // in the casts, is logged and turned into a null result, so callers must test for
            // null.
            try
            {
                Encs3mV2ViewModel res = CreateSettingsParser()
                    .Parse((Encs3mV2ViewModel) viewModel, (Encs3mV2Model) model);

                GetDeviceGTViewModel(res, model);

                res.RefreshName();

                return res;
            }
            catch (System.Exception ex)
            {
                AppServices.Log.Write(ex);
            }

            return null;
        }

        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            // Only device id 3 with microprogram version 10 or higher is handled. For example, id
            // 3 with microprogram 9 returns null.
            if (version.id_device == 3
                && version.ver_microprogramms >= 10)
            {
                // ver_proshivka is cast straight to Encs3mV2Version, so a number with no case in
                // CreateDriver yields null. CreateDriver is called directly, so a driver returned
                // here is a new instance outside the Drivers cache.
                return CreateDriver((Encs3mV2Version) version.ver_proshivka);
            }

            return null;
        }
    }
}
