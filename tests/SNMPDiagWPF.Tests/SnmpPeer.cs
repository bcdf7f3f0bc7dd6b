using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// An SNMPv1 agent on 127.0.0.1 for the tests: answers a GET with the value set for its OID
/// (tag and bytes) and leaves an OID it does not know unanswered.
/// </summary>
internal sealed class SnmpPeer : IDisposable
{
    private readonly UdpClient _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
    private readonly Dictionary<string, Tuple<byte, byte[]>> _values = new Dictionary<string, Tuple<byte, byte[]>>();
    private int _requests;

    public SnmpPeer()
    {
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public IPEndPoint EndPoint => (IPEndPoint)_udp.Client.LocalEndPoint;

    public int Requests => _requests;

    public SnmpPeer Set(string oid, byte tag, params byte[] value)
    {
        lock (_values) _values[oid] = Tuple.Create(tag, value);
        return this;
    }

    public SnmpPeer Int(string oid, int value)
    {
        var bytes = BitConverter.GetBytes(value).Reverse().SkipWhile((b, i) => i < 3 && b == 0).ToArray();
        return Set(oid, 0x02, bytes);
    }

    public SnmpPeer Text(string oid, string value) => Set(oid, 0x04, Encoding.ASCII.GetBytes(value));

    private void Serve()
    {
        try
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                var request = _udp.Receive(ref from);
                Interlocked.Increment(ref _requests);
                // 30 L 02 01 v 04 cl community A0 L 02 02 00 00 02 01 00 02 01 00 30 L 30 L 06 ol oid 05 00
                int p = 7 + request[6] + 16;
                var oid = request.Skip(p + 2).Take(request[p + 1]).ToArray();
                Tuple<byte, byte[]> value;
                lock (_values)
                    if (!_values.TryGetValue(Decode(oid), out value)) continue;
                var reply = Reply(request.Skip(7).Take(request[6]).ToArray(), oid, value.Item1, value.Item2);
                _udp.Send(reply, reply.Length, from);
            }
        }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
    }

    private static string Decode(byte[] oid)
    {
        var arcs = new List<string> { "1", "3" };
        long arc = 0;
        foreach (var b in oid.Skip(1))
        {
            arc = (arc << 7) | (uint)(b & 0x7F);
            if ((b & 0x80) == 0) { arcs.Add(arc.ToString()); arc = 0; }
        }
        return string.Join(".", arcs);
    }

    private static byte[] Tlv(byte tag, params byte[][] parts)
    {
        var content = parts.SelectMany(x => x).ToArray();
        var length = content.Length < 128 ? new[] { (byte)content.Length } : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
        return new[] { tag }.Concat(length).Concat(content).ToArray();
    }

    private static byte[] Reply(byte[] community, byte[] oid, byte tag, byte[] value)
    {
        var varbind = Tlv(0x30, Tlv(0x06, oid), Tlv(tag, value));
        var pdu = Tlv(0xA2, Tlv(0x02, new byte[] { 0 }), Tlv(0x02, new byte[] { 0 }), Tlv(0x02, new byte[] { 0 }), Tlv(0x30, varbind));
        return Tlv(0x30, Tlv(0x02, new byte[] { 0 }), Tlv(0x04, community), pdu);
    }

    public void Dispose()
    {
        _udp.Close();
    }
}
