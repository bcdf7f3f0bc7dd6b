using System;
using PeldeZa.Devices;
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class DeviceIdentityTests
    {
        // The driver comes from the full device id when it is known, else from the short
        // code in the version; an unknown device has none.
        [Fact]
        public void InitDriver_picks_the_family_from_the_device_id_or_the_short_code()
        {
            Assert.IsAssignableFrom<Encs3mEXDriver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(7, 1, 0, 7), DevicesHelper.DeviceID_Encs3mEX)));
            Assert.IsAssignableFrom<BkvDriver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(28, 1, 8, 2), 0)));
            Assert.Null(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(99, 1, 0, 1), 0)));
        }

        // Versions travel as one decimal-packed little-endian word.
        [Fact]
        public void DeviceVersion_unpacks_and_packs_the_decimal_fields()
        {
            var version = new DeviceVersion(2803004012);
            Assert.Equal("28.30.4.12", version.ToString());
            Assert.Equal(2803004012u, new DeviceVersion(version.GetBytes()).GetVersion());
        }
    }
}
