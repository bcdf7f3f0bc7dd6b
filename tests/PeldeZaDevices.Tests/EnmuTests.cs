using System;
using System.IO;
using PeldeZa.Devices;
using PeldeZa.Devices.Enmu;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class EnmuTests
    {
        private static byte[] DefaultBytes(EnmuDriver driver)
        {
            var hexFile = new HexFile(driver.CreateDefaultSetting().GetDefaultSetting());
            Assert.Equal(string.Empty, hexFile.Error);
            return hexFile.GetBytes();
        }

        // Job 1: the full device id and the short code 8 both lead to the driver of the version;
        // InitDriver takes id 8 from microprogram 1 on.
        [Theory]
        [InlineData(EnmuVersion.V01, typeof(EnmuV01Driver))]
        [InlineData(EnmuVersion.V02, typeof(EnmuV02Driver))]
        [InlineData(EnmuVersion.V03, typeof(EnmuV03Driver))]
        [InlineData(EnmuVersion.V04, typeof(EnmuV04Driver))]
        [InlineData(EnmuVersion.V05, typeof(EnmuV05Driver))]
        [InlineData(EnmuVersion.V06, typeof(EnmuV06Driver))]
        public void Driver_is_picked_by_version(EnmuVersion version, Type driverType)
        {
            var byId = DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(8, 1, 0, (uint)version), DevicesHelper.DeviceID_EnmuD));
            Assert.IsType(driverType, byId);
            Assert.Same(byId, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(8, 1, 0, (uint)version), 0)));
            Assert.Equal(version, ((EnmuDriver)byId).Version);
            Assert.IsType(driverType, ((EnmuDriver)byId).InitDriver(new DeviceVersion(8, 1, 0, (uint)version)));
            Assert.Null(((EnmuDriver)byId).InitDriver(new DeviceVersion(8, 0, 0, (uint)version)));
            Assert.Null(EnmuDriver.GetDriver((EnmuVersion)7));
        }

        // Job 2: the V01 default records read into the model the program starts from.
        [Fact]
        public void V01_default_settings_give_the_initial_model()
        {
            var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
            var model = (EnmuModel)driver.GetDeviceModel(DefaultBytes(driver));
            Assert.Equal(1u, model.deviceInfo.version.ver_proshivka);
            Assert.Equal(8u, model.deviceInfo.version.id_device);
            var initial = driver.CreateSettingsInitializer().Init();
            Assert.Equal(Json(model), Json(initial));
        }

        private static string Json(EnmuModel model)
        {
            var stream = new MemoryStream();
            new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnmuModel)).WriteObject(stream, model);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        // Job 3: the model saved as JSON (as the view model's GetJsonStream writes it) opens again
        // through the driver unchanged.
        [Fact]
        public void Json_save_and_open_keep_the_model()
        {
            var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
            var model = (EnmuModel)driver.GetDeviceModel(DefaultBytes(driver));
            var saved = Json(model);
            var opened = (EnmuModel)driver.GetDeviceModel(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(saved)));
            Assert.Equal(saved, Json(opened));
        }

        // Jobs 2 and 3: the default settings of each version give a model stamped with the
        // version; the model written back gives the same bytes, ConfigurationLength long.
        [Theory]
        [InlineData(EnmuVersion.V01)]
        [InlineData(EnmuVersion.V02)]
        [InlineData(EnmuVersion.V03)]
        [InlineData(EnmuVersion.V04)]
        [InlineData(EnmuVersion.V05)]
        [InlineData(EnmuVersion.V06)]
        public void Default_settings_give_a_model_that_writes_back_to_the_same_bytes(EnmuVersion version)
        {
            var driver = EnmuDriver.GetDriver(version);
            var bytes = DefaultBytes(driver);
            var model = (EnmuModel)driver.GetDeviceModel(bytes);
            Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
            Assert.Equal(8u, model.deviceInfo.version.id_device);

            var written = driver.CreateSettingsSerializer().Serialize(model);
            Assert.Equal(driver.ConfigurationLength, written.Length);
            Assert.Equal(bytes, written);
        }
    }
}
