using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.EncsGT.Model;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class EncsGTTests
    {
        // Job 3: a GT module's default model packs to the version's configuration length. The
        // image reads back with each command's next states up to the first end marker (answer 0
        // or 255), and the image a unit then holds reads and packs to the same bytes.
        [Theory]
        [InlineData(EncsGTVersion.V0)]
        [InlineData(EncsGTVersion.V1)]
        public void Default_model_round_trips_through_bytes_at_the_configuration_length(EncsGTVersion version)
        {
            var driver = EncsGTDriver.GetDriver(version);
            var defaults = driver.CreateSettingsInitializer().Init();
            var serializer = driver.CreateSettingsSerializer();
            var written = serializer.Serialize(defaults);

            Assert.Equal(driver.ConfigurationLength, written.Length);
            var read = (EncsGTModel)driver.GetDeviceModel(written);
            Assert.Equal((uint)version, read.deviceInfo.version.ver_proshivka);
            Assert.Equal(defaults.Commands.Select(c => c.command_send), read.Commands.Select(c => c.command_send));
            for (int i = 0; i < defaults.Commands.Count; i++)
            {
                var states = defaults.Commands[i].select_next_state;
                var kept = states.TakeWhile(s => s.num_answer != 0 && s.num_answer != 255).Count() + 1;
                Assert.Equal(states.Take(kept).Select(s => (s.num_answer, s.time_to_next_command, s.new_status)),
                    read.Commands[i].select_next_state.Select(s => (s.num_answer, s.time_to_next_command, s.new_status)));
            }

            var image = serializer.Serialize(read);
            Assert.Equal(driver.ConfigurationLength, image.Length);
            Assert.Equal(image, serializer.Serialize((EncsGTModel)driver.GetDeviceModel(image)));
        }

        // Job 3: a module saved as JSON (EncsGTViewModel.GetJsonStream's form) opens as
        // DevicesConfigPanel.AddDeviceJson opens it: id 26 in the saved device info picks the GT
        // driver of the module's version, which reads the whole model.
        [Fact]
        public void Json_file_opens_with_the_GT_driver_of_its_version()
        {
            var driver = EncsGTDriver.GetDriver(EncsGTVersion.V1);
            var saved = driver.CreateSettingsInitializer().Init();
            byte[] json;
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(EncsGTModel)).WriteObject(stream, saved);
                json = stream.ToArray();
            }

            var info = (DeviceModel)new DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(new MemoryStream(json));
            var opener = DevicesHelper.InitDriver(info.deviceInfo);
            var opened = (EncsGTModel)opener.GetDeviceModel(new MemoryStream(json));

            Assert.IsType<EncsGTV1Driver>(opener);
            Assert.Equal(driver.CreateSettingsSerializer().Serialize(saved), driver.CreateSettingsSerializer().Serialize(opened));
        }
    }
}
