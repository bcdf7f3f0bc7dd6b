using System;
using System.IO;
using System.Linq;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Log;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class CoreServicesTests
    {
        // The access block a unit reports tells why programming is refused, on which channel
        // and for how long; a short block means not refused.
        [Fact]
        public void DeviceAccess_tells_why_and_by_whom_programming_is_locked()
        {
            var access = new byte[20];
            access[0] = 0x0A;               // channel refused, locked by another channel
            access[1] = 0xFE;               // locked through UDP
            access[2] = 1;                  // by User-1
            access[3] = 2;                  // this connection is channel 3
            BitConverter.GetBytes(30u).CopyTo(access, 4);
            BitConverter.GetBytes(60u).CopyTo(access, 8);
            new byte[] { 10, 0, 0, 5 }.CopyTo(access, 12);
            new byte[] { 10, 0, 0, 7 }.CopyTo(access, 16);

            var deviceAccess = new DeviceAccess();
            deviceAccess.Parse(access);

            Assert.True(deviceAccess.accessDenied);
            Assert.Equal("UDP", deviceAccess.programmingChanel);
            Assert.Equal("User-1", deviceAccess.programmingUser);
            Assert.Contains("доступ для канала запрещён, подключение заблокировано другим каналом", deviceAccess.currentError);
            Assert.Contains("Канал-3, 10.0.0.7", deviceAccess.currentError);
            Assert.Contains("До разблокировки 30 сек.", deviceAccess.currentError);

            var shortBlock = new DeviceAccess();
            shortBlock.Parse(new byte[] { 0x0A });
            Assert.False(shortBlock.accessDenied);
        }

        // Every catch block logs through AppServices once the start has set it up; the
        // exception lands in the exception log beside the program.
        [Fact]
        public void Logged_exceptions_land_in_the_exception_log()
        {
            var main = new MainViewModel();
            AppServices.Init(main);
            var marker = "core test " + Guid.NewGuid();

            AppServices.Log.Write(new InvalidOperationException(marker));

            var root = Path.GetDirectoryName(main.Log.GetExceptionLogDirectoryPath());
            var logs = Directory.GetFiles(root, "*.exceptions.log", SearchOption.AllDirectories);
            Assert.Contains(logs, f => File.ReadAllText(f).Contains(marker));
        }

        // Settings entry: a meter address typed in hex (Mercury 20x devices hold 32-bit addresses)
        // is taken whole; bad hex text keeps the previous address, even one above 65535.
        [Fact]
        public void Hex_address_input_keeps_32_bit_values()
        {
            Assert.Equal(0x12345678u, PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32HexValid("0x12345678", 5));
            Assert.Equal(70000u, PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32HexValid("0xZZ", 70000));
        }
    }
}
