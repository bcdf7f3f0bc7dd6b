using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices;
using PeldeZa.Devices.Bkv;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class HexTests
    {
        // Settings bytes become Intel HEX records (64 KB pages, end record) and the text of
        // those records reads back to the same bytes; a record with a wrong checksum is refused.
        [Fact]
        public void Intel_hex_text_reads_back_to_the_bytes_and_a_bad_checksum_is_refused()
        {
            var bytes = new byte[70000];
            new Random(7).NextBytes(bytes);
            var lines = new List<HexLine>();
            HexParser.Parse(ref lines, bytes, true);
            var text = lines.Select(l => l.ToString()).ToList();

            Assert.Equal(":020000040000FA", text.First());
            Assert.Equal(":00000001FF", text.Last());
            var file = new HexFile(text);
            Assert.Equal(string.Empty, file.Error);
            Assert.Equal(bytes, file.GetBytes());

            var bad = new HexFile(new[] { ":10000000E2F4F0110E5E1401C0A8000AC0A8000BB4" });
            Assert.NotEqual(string.Empty, bad.Error);
        }

        // A HEX configuration names its device in its head (version and date), which picks
        // the driver that turns the bytes into the model, as opening a .hex file does.
        [Fact]
        public void Opening_a_hex_configuration_gives_the_model_of_its_driver()
        {
            var hexFile = new HexFile();
            var error = HexParser.Parse(ref hexFile.hexLines, new BkvV02DefaultSetting().GetDefaultSetting());
            Assert.Equal(string.Empty, error);

            var deviceInfo = hexFile.GetDeviceInfo();
            var driver = DevicesHelper.InitDriver(deviceInfo);
            var model = driver.GetDeviceModel(hexFile.GetBytes());

            Assert.Equal(28u, deviceInfo.version.id_device);
            Assert.Equal(DevicesHelper.DeviceId.BKV, driver.DeviceType);
            Assert.Equal(deviceInfo.version.GetVersion(), model.deviceInfo.version.GetVersion());
            Assert.Equal(deviceInfo.Date.ToString(), model.deviceInfo.Date.ToString());
        }
    }
}
