using System;
using System.Collections.Generic;
using System.Net;
using SNMPDiagWPF;
using Xunit;

public class ConnectionTests
{
    private static Connection Connect(SnmpPeer peer, List<Exception> errors, string community = "public")
    {
        var conn = new Connection(IPAddress.Loopback, community) { iep = peer.EndPoint };
        conn.OnError += (sender, e) => errors.Add((Exception)sender);
        conn.OnGetData += (sender, e) => { };
        return conn;
    }

    [Fact]
    public void GetDecodesEachValueType()
    {
        using (var peer = new SnmpPeer())
        {
            peer.Text("1.3.6.1.2.1.1.1.0", "ENKM 1234 6.2.0.3")
                .Set("1.3.6.1.2.1.2.1.0", 0x02, 0x01, 0x2C)
                .Set("1.3.6.1.2.1.2.2.0", 0x02, 0xFE)
                .Set("1.3.6.1.2.1.4.20.0", 0x40, 192, 0, 2, 7)
                .Set("1.3.6.1.2.1.2.2.1.10.1", 0x41, 0xFF, 0xFF, 0xFF, 0xFF)
                .Set("1.3.6.1.2.1.1.3.0", 0x43, 0x01, 0xE2, 0x40)
                .Set("1.3.6.1.2.1.2.2.1.6.1", 0x04, 0x00, 0x1A, 0x2B)
                .Set("1.3.6.1.2.1.2.2.1.7.1", 0x46, 0x01);
            var errors = new List<Exception>();
            var conn = Connect(peer, errors);

            Assert.Equal("ENKM 1234 6.2.0.3", conn.SNMPRequest("1.3.6.1.2.1.1.1.0", 1000, "get"));
            Assert.Equal(300, conn.SNMPRequest("1.3.6.1.2.1.2.1.0", 1000, "get"));
            Assert.Equal(-2, conn.SNMPRequest("1.3.6.1.2.1.2.2.0", 1000, "get"));
            Assert.Equal("192.0.2.7", conn.SNMPRequest("1.3.6.1.2.1.4.20.0", 1000, "get"));
            Assert.Equal(4294967295L, conn.SNMPRequest("1.3.6.1.2.1.2.2.1.10.1", 1000, "get"));
            Assert.Equal("20м 34,560с", conn.SNMPRequest("1.3.6.1.2.1.1.3.0", 1000, "get"));
            Assert.Equal("00:1A:2B", conn.SNMPRequest("1.3.6.1.2.1.2.2.1.6.1", true, 1000));
            Assert.Null(conn.SNMPRequest("1.3.6.1.2.1.2.2.1.7.1", 1000, "get"));
            Assert.Empty(errors);
        }
    }

    [Fact]
    public void OidWithTwoLargeArcsIsMatched()
    {
        // 45031 and 300 take three and two bytes: more bytes than the OID has arcs. 200 and
        // 51200 take two and three bytes too, with bit 7 set in a group that fits a byte.
        using (var peer = new SnmpPeer().Int("1.3.6.1.4.1.45031.300.1.0", 5).Int("1.3.6.1.2.1.2.2.1.10.200", 7).Int("1.3.6.1.4.1.51200.1.0", 9))
        {
            var conn = Connect(peer, new List<Exception>());
            Assert.Equal(5, conn.SNMPRequest("1.3.6.1.4.1.45031.300.1.0", 1000, "get"));
            Assert.Equal(7, conn.SNMPRequest("1.3.6.1.2.1.2.2.1.10.200", 1000, "get"));
            Assert.Equal(9, conn.SNMPRequest("1.3.6.1.4.1.51200.1.0", 1000, "get"));
        }
    }

    [Fact]
    public void LongRepliesAndOtherCommunitiesAreRead()
    {
        // A 200-character text makes every length but the OID's take the long form.
        var text = new string('x', 200);
        using (var peer = new SnmpPeer().Text("1.3.6.1.2.1.1.1.0", text).Int("1.3.6.1.2.1.2.1.0", 300))
        {
            var errors = new List<Exception>();
            var conn = Connect(peer, errors);
            var other = Connect(peer, errors, "private");

            Assert.Equal(text, conn.SNMPRequest("1.3.6.1.2.1.1.1.0", 1000, "get"));
            Assert.Equal(300, other.SNMPRequest("1.3.6.1.2.1.2.1.0", 1000, "get"));
            Assert.Empty(errors);
        }
    }

    [Fact]
    public void NoReplyTriesThreeTimesThenReportsTheError()
    {
        using (var peer = new SnmpPeer())
        {
            var errors = new List<Exception>();
            var conn = Connect(peer, errors);

            Assert.Null(conn.SNMPRequest("1.3.6.1.2.1.1.5.0", 100, "get"));

            Assert.Equal(3, peer.Requests);
            Assert.Equal(1, Pooling.CodeError);
            Assert.Collection(errors, e => Assert.IsAssignableFrom<System.Net.Sockets.SocketException>(e), e => Assert.IsType<TimeoutException>(e));
        }
    }
}
