using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;
using Xunit;

namespace ConnectionProtocols.Tests
{
    /// <summary>
    /// A link with no wire: what the protocol writes goes to Written (and to Reply, the scripted peer);
    /// Push hands bytes to the protocol as if they came in.
    /// </summary>
    public class ScriptedLink : ConnectionService
    {
        private bool _open;
        public readonly BlockingCollection<byte[]> Written = new BlockingCollection<byte[]>();
        public Func<byte[], byte[]> Reply;

        public override event EventHandler<MessageEventArgs> EventConnected;
        public override event EventHandler<MessageEventArgs> EventConnectionFailed;
        public override event EventHandler<MessageEventArgs> EventDisconnected;
        public override event EventHandler<ConnectionServiceEventArgs> EventDataReceived;

        public override bool IsOpen => _open;

        public void Push(params byte[] data) => EventDataReceived?.Invoke(null, new ConnectionServiceEventArgs(data));

        public void Drop() => EventDisconnected?.Invoke(null, new MessageEventArgs("closed"));

        public byte[] Next(int ms = 3000)
        {
            Assert.True(Written.TryTake(out var data, ms), "nothing was written");
            return data;
        }

        protected override void DoSetConnectionSettings(IConnectionSettings connectionSettings) { }
        protected override void DoOpen() { _open = true; EventConnected?.Invoke(null, new MessageEventArgs("open")); }
        protected override void DoOpenAndWrite(byte[] bytes) { DoOpen(); DoWrite(bytes); }
        protected override void DoClose() { _open = false; }
        protected override byte[] DoRead(int count) => new byte[0];
        protected override byte[] DoRead() => new byte[0];

        protected override void DoWrite(byte[] bytes)
        {
            Written.Add(bytes);
            var answer = Reply?.Invoke(bytes);
            if (answer != null)
                ThreadPool.QueueUserWorkItem(_ => Push(answer));
        }
    }

    /// <summary>
    /// A TCP peer on 127.0.0.1 that accepts one client and answers what it reads through Reply.
    /// </summary>
    public sealed class TcpPeer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public Socket Client;
        public readonly BlockingCollection<byte[]> Received = new BlockingCollection<byte[]>();
        public Func<byte[], byte[]> Reply;

        public TcpPeer()
        {
            _listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public TcpIPClientConnection Settings => new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = Port };

        private void Run()
        {
            try
            {
                Client = _listener.AcceptSocket();
                var buffer = new byte[65536];
                int n;
                while ((n = Client.Receive(buffer)) > 0)
                {
                    var data = buffer.Take(n).ToArray();
                    Received.Add(data);
                    var answer = Reply?.Invoke(data);
                    if (answer != null)
                        Client.Send(answer);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        public byte[] Next(int ms = 5000)
        {
            Assert.True(Received.TryTake(out var data, ms), "the peer got nothing");
            return data;
        }

        public void Send(params byte[] data) => Client.Send(data);

        public void Dispose()
        {
            try { Client?.Close(); } catch { }
            _listener.Stop();
        }
    }

    public static class Wait
    {
        public static T For<T>(BlockingCollection<T> items, int ms = 5000)
        {
            Assert.True(items.TryTake(out var item, ms), "timed out");
            return item;
        }

        public static void Until(Func<bool> condition, int ms = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(10);
            }
        }
    }
}
