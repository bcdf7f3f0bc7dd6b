using System;
using System.Net;
using SNMPDiagWPF;
using Xunit;

public class DiscoveryTests
{
    [Fact]
    public void SuggestListsTheFoundDevicesOfTheChosenKind()
    {
        Environment.SetEnvironmentVariable("ES_NETWORK_DEVICES",
            "127.0.0.1,ENKM3,1234,KP-1;127.0.0.2,BKV,4294967295,BKV-2;127.0.0.3,ENKM3,,KP-3 BOOT ");
        try
        {
            GetDevices.Suggest(4);
            Assert.Equal(new[] { "127.0.0.1 (ENKM3 № 1234)", "127.0.0.3 BOOT" }, GetDevices.IPAddr);

            GetDevices.Suggest(1);
            Assert.Equal(new[] { "127.0.0.2 (BKV № n/a)" }, GetDevices.IPAddr);

            GetDevices.Suggest(0);
            Assert.Equal(3, GetDevices.IPAddr.Length);
            Assert.Equal("BKV-2", GetDevices.GetNetBiosName(IPAddress.Parse("127.0.0.2")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("ES_NETWORK_DEVICES", null);
        }
    }
}
