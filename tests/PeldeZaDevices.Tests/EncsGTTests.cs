using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs;
using PeldeZa.Devices.Encs.EncsGT.Model;
using Xunit;

namespace PeldeZaDevices.Tests
{
    // The USB tests wait on pseudo-terminals from threads of their own; they run alone, after the
    // tests that use sockets.
    [CollectionDefinition("USB", DisableParallelization = true)]
    public class UsbCollection { }

    [Collection("USB")]
    public class EncsGTTests
    {
        // A GT module's default model packs to the version's configuration length. The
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

        // A location description, password or answer longer than its field is cut to the field,
        // so the image keeps the version's length and the sections after it stay in place.
        [Fact]
        public void Long_location_description_is_cut_to_its_field()
        {
            var driver = EncsGTDriver.GetDriver(EncsGTVersion.V1);
            var model = driver.CreateSettingsInitializer().Init();
            model.string_of_location = new string('a', 200);
            model.password_string = new string('p', 130);
            model.Answers[0].answer_rec = new string('r', 60);

            var image = driver.CreateSettingsSerializer().Serialize(model);

            Assert.Equal(driver.ConfigurationLength, image.Length);
            var read = (EncsGTModel)driver.GetDeviceModel(image);
            Assert.Equal(new string('a', 128), read.string_of_location);
            Assert.Equal(new string('r', 50), read.Answers[0].answer_rec);
            Assert.Equal(model.Commands.Select(c => c.command_send), read.Commands.Select(c => c.command_send));
        }

        // A module saved as JSON (EncsGTViewModel.GetJsonStream's form) opens as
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

        // A GT module on USB: the controller's UsbDevice opens the terminal end of a raw
        // pseudo-terminal, and the module serves its master end.
        private sealed class UsbModule : IDisposable
        {
            [DllImport("libc")] private static extern int grantpt(int fd);
            [DllImport("libc")] private static extern int unlockpt(int fd);
            [DllImport("libc")] private static extern IntPtr ptsname(int fd);
            [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
            [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
            [DllImport("libc")] private static extern int tcsetattr(int fd, int when, byte[] termios);

            private readonly FileStream _master = new FileStream("/dev/ptmx", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            public readonly string Path;

            public UsbModule(Action<Stream> serve)
            {
                var fd = (int)_master.SafeFileHandle.DangerousGetHandle();
                var termios = new byte[256];
                grantpt(fd);
                unlockpt(fd);
                tcgetattr(fd, termios);
                cfmakeraw(termios);
                tcsetattr(fd, 0, termios);
                Path = Marshal.PtrToStringAnsi(ptsname(fd));
                new Thread(() => serve(_master)) { IsBackground = true }.Start();
            }

            public void Dispose() => _master.Dispose();
        }

        // Device I/O over the USB option: the controller as DevicesFlasherView builds enkm, pointed
        // at the module as Encs3mUsbOptions does, identifies a GT module (26.1.1.1) by the GT
        // driver and reads its settings into a GT model. It goes on after identifying with
        // NextCommand, as Continue does without a view model.
        [Fact]
        public void Usb_option_identifies_a_GT_module_and_reads_its_settings()
        {
            var driver = EncsGTDriver.GetDriver(EncsGTVersion.V1);
            var serializer = driver.CreateSettingsSerializer();
            var image = serializer.Serialize(driver.CreateSettingsInitializer().Init());
            var flash = image.Concat(BitConverter.GetBytes(EnkmStatic.flash_CRC(image.ToList()))).Concat(new byte[128]).ToArray();
            var unit = EnkmV2Tests.FlashUnit(flash, new DeviceVersion(26, 1, 1, 1).GetVersion());
            using (var module = new UsbModule(master => EnkmV2Tests.EnkmPeer.Serve(master, unit)))
            {
                var controller = new EncmController(new EnkmProtocol(new UsbConnectionService()));
                controller.SetConnection(new UsbConnection { Path = module.Path });
                DeviceInformation info = null;
                byte[] read = null;
                controller.ReadSerialNumberEvent += (o, e) => { info = (DeviceInformation)e.Object; controller.NextCommand(); };
                controller.ReadSettingsEvent += (o, e) => read = (byte[])e.Object;
                controller.ReadSettings();

                Assert.True(SpinWait.SpinUntil(() => read != null, TimeSpan.FromSeconds(10)));
                Assert.Equal((uint)driver.ConfigurationLength, controller.deviceLength);
                var model = (EncsGTModel)DevicesHelper.InitDriver(new DeviceInfo(info.firmwareVersion, info.deviceId)).GetDeviceModel(read);
                Assert.Equal(image, read.Take(image.Length));
                Assert.Equal(serializer.Serialize((EncsGTModel)driver.GetDeviceModel(image)), serializer.Serialize(model));
            }
        }

        // The module's modem terminal on the USB option: each AT command reaches the module once
        // while the link's read thread is reading (a short one went out twice), and the answer
        // comes back. Each run starts the wiring afresh, as the doubling came on a fresh link.
        [Fact]
        public void Usb_option_terminal_sends_each_command_once()
        {
            for (int run = 0; run < 20; run++)
            {
                var heard = new StringBuilder();
                var module = new UsbModule(master =>
                {
                    // Answers each chunk until the last command, then stops reading, so that
                    // closing the module hangs up the link's end at once.
                    var chunk = new byte[64];
                    int count;
                    try
                    {
                        do
                        {
                            count = master.Read(chunk, 0, chunk.Length);
                            lock (heard)
                                heard.Append(Encoding.ASCII.GetString(chunk, 0, count));
                            master.Write(Encoding.ASCII.GetBytes("OK\r\n"), 0, 4);
                            master.Flush();
                        }
                        while (count > 0 && !heard.ToString().EndsWith("ATZZ\r\n"));
                    }
                    catch (IOException) { }
                    catch (ObjectDisposedException) { }
                });
                var controller = new EncmController(new EnkmProtocol(new UsbConnectionService()));
                try
                {
                    controller.SetConnection(new UsbConnection { Path = module.Path });
                    int answers = 0;
                    controller.Terminal.Controller.ReadPacket += (o, e) => Interlocked.Add(ref answers, ((byte[])e.Object).Length);
                    foreach (var command in new[] { "AT+CSQ\r\n", "ATZZ\r\n" })
                    {
                        var expected = answers + 4;
                        controller.Terminal.Controller.SendCommand(Encoding.ASCII.GetBytes(command));
                        Assert.True(SpinWait.SpinUntil(() => answers >= expected, TimeSpan.FromSeconds(5)));
                    }
                }
                finally
                {
                    // The link closes while its read thread waits in a read; the module, which has
                    // stopped reading, then hangs up and that read ends.
                    controller.Terminal.Controller.DisConnect();
                    module.Dispose();
                }
                lock (heard)
                    Assert.Equal("AT+CSQ\r\nATZZ\r\n", heard.ToString());
            }
        }
    }
}
