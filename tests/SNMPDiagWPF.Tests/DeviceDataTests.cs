using System.Collections.ObjectModel;
using SNMPDiagWPF;
using Xunit;

public class DeviceDataTests
{
    [Fact]
    public void IdentityTextsOfTheDevice()
    {
        var common = new CommonSNMP { Name = "ENKM", SerialNumber = "4294967295", Hardware = "6.2.0.3", NetBiosName = " KP-1 " };

        Assert.Equal("n/a", common.SerialNumber);
        Assert.Equal("2.0.3", common.HardwareShort);
        Assert.Equal("ENKM n/a KP-1", common.FullName);
    }

    [Fact]
    public void GsmSignalIsShownInDbm()
    {
        var gsm = new GsmSNMP { GsmMobileCSQ = 0, GsmFirmware3G = "REV 12.001" };
        Assert.Equal("-113", gsm.GsmMobileASU);
        gsm.GsmMobileCSQ = 31;
        Assert.Equal("-51", gsm.GsmMobileASU);
        gsm.GsmMobileCSQ = 99;
        Assert.Equal("n/a", gsm.GsmMobileASU);
        Assert.Equal("12.001", gsm.GsmFirmware3G);
    }

    [Fact]
    public void GpsCountsUsedSatellitesPerSystemAndReadsThePosition()
    {
        var gps = new GpsSNMP
        {
            GpsStatusLatitude = "53.9",
            GpsStatusLongitude = "27.56",
            gpsStatusAltitude = "220",
            GpsBkvSyncStatus = "GPS out of sync",
            SatList = new ObservableCollection<SatteliteInfo>
            {
                new SatteliteInfo { SvType = "GPS", SvUsed = "Да" },
                new SatteliteInfo { SvType = "GPS", SvUsed = "Нет" },
                new SatteliteInfo { SvType = "GLONASS", SvUsed = "Да" },
            },
        };

        Assert.True(gps.IsPosition);
        Assert.Equal(53.9, gps.Position.Lat, 3);
        Assert.Equal(27.56, gps.Position.Lng, 3);
        Assert.Equal(1, gps.GPSUsedCount);
        Assert.Equal(2, gps.GPSCount);
        Assert.Equal(1, gps.GlonnassUsedCount);
        Assert.False(gps.GpsBkvSyncStatusBool);
        Assert.Equal("GPS не синхронизирован (GPS out of sync)", gps.GpsBkvSyncStatus);
    }

    [Fact]
    public void ChannelAndEncs2TextsOfTheTables()
    {
        var channel = new Channel { DiagChannelArray = new[] { " eth-0/x/wan ", " 104_up" }, DiagChannelState = 5 };

        Assert.Equal("lan-1/wan", channel.DiagChannelProtocolString);
        Assert.Equal("IEC104", channel.DiagChannelProtocolTypeString);
        Assert.Equal("established", channel.DiagChannelStateString);
        channel.DiagChannelState = 0;
        Assert.Equal("n/a", channel.DiagChannelStateString);

        var encs2 = new ENCS2Diag();
        Assert.Equal("n/a", encs2.UTCTime);
        encs2.DebugSnmpSecondUTCsec = 86400L;
        Assert.Equal(new System.DateTime(1970, 1, 2).ToString(), encs2.UTCTime);
    }
}
