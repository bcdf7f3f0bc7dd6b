using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class Encm3V5DeviceTests
    {
        // DevicesHelper gives the cached driver of the firmware number for both hardware ids
        // and for the short code 6; a driver's InitDriver takes code 6 from microprogram 1 on and
        // gives a fresh one. The flasher's length is the driver's, but hardware 5 has its own for
        // firmware 17 and 18.
        [Theory]
        [InlineData(1, 144412, 144412)]
        [InlineData(5, 170664, 170664)]
        [InlineData(6, 170656, 170656)]
        [InlineData(7, 691176, 691176)]
        [InlineData(14, 760468, 760468)]
        [InlineData(17, 760468, 209212)]
        [InlineData(18, 760488, 209232)]
        [InlineData(21, 760488, 760488)]
        public void Driver_and_configuration_length_follow_version_and_hardware(uint number, int hw6Length, int hw5Length)
        {
            var version = new DeviceVersion(6, 1, 11, number);
            var driver = Encm3V5Driver.GetDriver((Encm3V5Version)number);
            Assert.Equal((Encm3V5Version)number, driver.Version);
            foreach (var id in new[] { DevicesHelper.DeviceID_Encm3V5, DevicesHelper.DeviceID_Encm3V6, 0u })
                Assert.Same(driver, DevicesHelper.InitDriver(new DeviceInfo(version, id)));
            var fresh = driver.InitDriver(version);
            Assert.NotSame(driver, fresh);
            Assert.Equal(driver.GetType(), fresh.GetType());
            Assert.Null(driver.InitDriver(new DeviceVersion(6, 0, 11, number)));
            Assert.Null(Encm3V5Driver.GetDriver((Encm3V5Version)22));

            Assert.Equal(hw6Length, new Encm3V5Information(version) { deviceId = DevicesHelper.DeviceID_Encm3V6 }.GetConfigurationLength());
            Assert.Equal(hw5Length, new Encm3V5Information(version) { deviceId = DevicesHelper.DeviceID_Encm3V5 }.GetConfigurationLength());
        }

        // The model saved as JSON (the view model's GetJsonStream) opens as
        // DevicesConfigPanel.AddDeviceJson opens it: its device info picks the driver, which reads
        // the whole model back; the model opened writes the same settings image.
        [Theory]
        [InlineData(Encm3V5Version.V05)]
        [InlineData(Encm3V5Version.V16)]
        [InlineData(Encm3V5Version.V21)]
        public void Json_save_and_open_keep_the_model(Encm3V5Version version)
        {
            var driver = Encm3V5Driver.GetDriver(version);
            var hex = new HexFile(driver.CreateDefaultSetting().GetDefaultSetting());
            var model = (Encm3V5Model)driver.GetDeviceModel(hex.GetBytes());
            var image = driver.CreateSettingsSerializer().Serialize(model);
            var saved = Json(model);

            var info = (DeviceModel)new DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(new MemoryStream(saved));
            var opener = DevicesHelper.InitDriver(info.deviceInfo);
            Assert.Same(driver, opener);
            var opened = (Encm3V5Model)opener.GetDeviceModel(new MemoryStream(saved));
            Assert.Equal(Encoding.UTF8.GetString(saved), Encoding.UTF8.GetString(Json(opened)));
            Assert.Equal(image, driver.CreateSettingsSerializer().Serialize(opened));
        }

        private static byte[] Json(Encm3V5Model model)
        {
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(Encm3V5Model)).WriteObject(stream, model);
            return stream.ToArray();
        }

        // The identity the flasher shows: hardware 5 or 6 from the device id ("2/4" for
        // any other), the board variant that identification gives hardware 6 ("-" when none), and
        // IEC 61850 as active while bit 1 of the options is clear.
        [Theory]
        [InlineData(DevicesHelper.DeviceID_Encm3V5, "", 255, "5", "5", false)]
        [InlineData(DevicesHelper.DeviceID_Encm3V6, "", 0, "6", "-", true)]
        [InlineData(DevicesHelper.DeviceID_Encm3V6, "6.2", 2, "6", "6.2", false)]
        [InlineData(0u, "", 1, "2/4", "-", true)]
        public void Identity_gives_hardware_and_activated_options(uint deviceId, string board, byte options, string hw, string hardware, bool iec61850)
        {
            var info = new Encm3V5Information(new DeviceVersion(6, 1, 11, 18)) { deviceId = deviceId, encmHardwareVersion = board, activateOptions = options };
            Assert.Equal(hw, info.GetHwVersion());
            Assert.Equal(hardware, info.GetHardwareVersion());
            var rows = info.GetActivateOptions();
            Assert.Equal(4, rows.Count);
            Assert.EndsWith(" IEC61850", rows[0].name);
            Assert.Equal(iec61850, info.isActivateIec61850);
        }
    }
}
