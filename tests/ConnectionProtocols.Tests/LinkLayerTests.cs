using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Connection.ConnectionServices;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Xunit;

namespace ConnectionProtocols.Tests
{
    public class LinkLayerTests
    {
        private static readonly byte[] Link = { 1 };

        // FT1.2 fixed and variable frames, checksum, FCB/FCV.
        [Fact]
        public void Ft12_frames_encode_parse_and_toggle_the_frame_count_bit()
        {
            var master = new IEC101(new AsduSettings());
            Assert.Equal(new byte[] { 0x10, 0x49, 0x01, 0x4A, 0x16 }, master.GetPacket(9, Link).GetBytes());
            var variable = master.GetPacket(3, Link, new byte[] { 0x67, 0x01, 0x06, 0x01 }).GetBytes();
            Assert.Equal(new byte[] { 0x68, 0x06, 0x06, 0x68, 0x73, 0x01, 0x67, 0x01, 0x06, 0x01, 0xE3, 0x16 }, variable);

            var parsed = new FT12Packet(1, variable);
            Assert.Equal(3, parsed.controlByte.FunctionCode);
            Assert.Equal(new byte[] { 0x67, 0x01, 0x06, 0x01 }, parsed.userData);
            var corrupt = (byte[])variable.Clone();
            corrupt[10] ^= 0xFF;                                    // bad checksum
            Assert.Null(new FT12Packet(1, corrupt).userData);

            Assert.Equal(Connection.Protocols.AnalyzePacketResult.Part, FT12Packet.AnalyzePacket(1, variable.Take(7).ToArray()).result);
            var over = FT12Packet.AnalyzePacket(1, variable.Concat(new byte[] { 0x10 }).ToArray());
            Assert.Equal(Connection.Protocols.AnalyzePacketResult.Over, over.result);
            Assert.Equal(12, over.count);
            Assert.Equal(2, FT12Packet.AnalyzeStartPacket(new byte[] { 0, 0, 0x68 }, 0));

            var first = master.GetNextControlByte(null, 3);
            Assert.True(first.FCB && first.FCV);
            var second = master.GetNextControlByte(first, 3);
            Assert.False(second.FCB);
            Assert.False(master.GetNextControlByte(second, 9).FCV);   // only 3, 10 and 11 count frames
        }

        // A variable frame with a length field of 250 or more is longer than 255 bytes.
        [Fact]
        public void Ft12_counts_a_variable_frame_longer_than_255_bytes()
        {
            var frame = new IEC101(new AsduSettings()).GetPacket(3, Link, new byte[248]).GetBytes();
            Assert.Equal(256, frame.Length);
            var over = FT12Packet.AnalyzePacket(1, frame.Concat(new byte[] { 0x10 }).ToArray());
            Assert.Equal(Connection.Protocols.AnalyzePacketResult.Over, over.result);
            Assert.Equal(256, over.count);
        }

        // The IEC 101 ASDU codec with CP56Time2a and information objects.
        [Fact]
        public void Asdu_encodes_a_time_sync_and_decodes_information_objects()
        {
            var settings = new AsduSettings();
            var time = new DateTime(2020, 1, 2, 3, 4, 5, 678);
            var sync = new Asdu(settings, Asdu.TypeIdentification.SynchronizationCommand,
                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), new Timestamp56Bit(time).GetBytes());
            var bytes = sync.GetBytes();
            Assert.Equal(new byte[] { 0x67, 0x01, 0x06, 0x01, 0x00, 0x00, 0x2E, 0x16, 0x04, 0x03, 0x82, 0x01, 0x14 }, bytes);

            var back = new Asdu(settings, bytes);
            Assert.Equal(Asdu.TypeIdentification.SynchronizationCommand, back.TypeId);
            Assert.Equal(Asdu.CaseOfTransmitionEnum.Activation, back.COT.COT);
            Assert.Equal(time, new Timestamp56Bit(back.Data).DateTime);

            // A two-byte cause (IEC 104) keeps the negative bit of a refused command.
            var refused = new Asdu(new AsduSettings { COTLength = 2 }, Asdu.TypeIdentification.SynchronizationCommand,
                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm, true), new Timestamp56Bit(time).GetBytes());
            Assert.True(new Asdu(new AsduSettings { COTLength = 2 }, refused.GetBytes()).COT.Negative);

            // Two single points, spontaneous: IOA 5 = ON, IOA 6 = OFF and invalid.
            var points = new Asdu(settings, new byte[] { 0x01, 0x02, 0x03, 0x01, 0x05, 0x00, 0x01, 0x06, 0x00, 0x80 });
            Assert.Equal(2, points.Information.Count);
            Assert.Equal(5u, points.Information[0].Address);
            Assert.Equal("ON", points.Information[0].ValueString);
            Assert.Equal("ok", points.Information[0].ValidString);
            Assert.Equal("OFF", points.Information[1].ValueString);
            Assert.Equal("IV", points.Information[1].ValidString);
        }

        // Objects in sequence (SQ set) carry no time tag; a step position is a 7-bit
        // two's-complement value (0x7F is -1).
        [Fact]
        public void Asdu_decodes_objects_in_sequence_and_negative_step_positions()
        {
            var points = new Asdu(new AsduSettings(), new byte[] { 0x01, 0x82, 0x03, 0x01, 0x05, 0x00, 0x01, 0x80 });
            Assert.Equal(new[] { 5u, 6u }, points.Information.Select(o => o.Address));
            Assert.Equal(new[] { "ON", "OFF" }, points.Information.Select(o => o.ValueString));
            var steps = new Asdu(new AsduSettings(), new byte[] { 0x05, 0x81, 0x03, 0x01, 0x07, 0x00, 0x7F, 0x00 });
            Assert.Equal("-1", steps.Information.Single().ValueString);
        }

        // The IEC 101 master drains old data, resends on silence, sends the queued sync and
        // reports its confirmation (a refused one, cause 7 with the negative bit, as an error), against
        // a scripted secondary station.
        [Theory]
        [InlineData(false, IEC101ReceivedType.TimeSynchSuccess)]
        [InlineData(true, IEC101ReceivedType.TimeSynchError)]
        public void Iec101_master_synchronizes_through_the_poll_cycle(bool refused, IEC101ReceivedType result)
        {
            var settings = new AsduSettings();
            var link = new ScriptedLink();
            var master = new IEC101(settings);
            master.SetConnectionService(link);
            var received = new BlockingCollection<IEC101PacketEventArgs>();
            master.Received += (o, e) => received.Add(e);

            int polls = 0;
            bool synced = false;
            link.Reply = frame =>
            {
                var control = new ControlByte(frame[0] == 0x10 ? frame[1] : frame[4]);
                switch (control.FunctionCode)
                {
                    case 11 when ++polls == 1:
                        return null;                                                        // silent once: resent
                    case 11 when !synced:
                        return new FT12Packet(new ControlByte(false, 9), 1, Link).GetBytes();  // no data
                    case 3:
                        synced = true;
                        return new FT12Packet(new ControlByte(false, 0), 1, Link).GetBytes();  // ACK
                    case 11:
                        var confirm = new Asdu(settings, Asdu.TypeIdentification.SynchronizationCommand,
                            new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm, refused),
                            new Timestamp56Bit(new DateTime(2021, 5, 6, 7, 8, 9)).GetBytes());
                        return new FT12Packet(new ControlByte(false, 8), 1, Link, confirm.GetBytes()).GetBytes();
                }
                return null;
            };

            master.Synchronization();
            var poll = link.Next();
            Assert.Equal(poll, link.Next());                    // the same poll again after 1.5 s
            Assert.Equal(0x67, link.Next()[6]);                  // then the queued sync ASDU
            Assert.Equal(IEC101ReceivedType.None, Wait.For(received).Type);   // its ACK

            master.GetUserData();
            var answer = Wait.For(received);
            Assert.Equal(result, answer.Type);
            Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 9), answer.Object);
            master.Stop();
        }

        // The IEC 104 client starts data transfer before its first I frame, acknowledges every
        // W frames and dispatches received ASDUs by type, against a 104 peer on 127.0.0.1.
        [Fact]
        public void Iec104_client_starts_sends_acknowledges_and_dispatches()
        {
            var settings = new AsduSettings();
            var frames = new BlockingCollection<byte[]>();
            using (var peer = new TcpPeer())
            {
                ushort ns = 0;
                peer.Reply = chunk =>
                {
                    var answer = new List<byte>();
                    foreach (var frame in Split(chunk))
                    {
                        frames.Add(frame);
                        if (frame[2] == 0x07)                             // STARTDT act
                            answer.AddRange(new ApciPacket(ApciUFormatType.STARTDTcon).GetBytes());
                        else if ((frame[2] & 0x01) == 0)                  // an I frame: answer with two
                        {
                            var point = new Asdu(settings, Asdu.TypeIdentification.SingleIndication,
                                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Sporadic), 5, new byte[] { 1 });
                            var confirm = new Asdu(settings, Asdu.TypeIdentification.SynchronizationCommand,
                                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm), new byte[7]);
                            answer.AddRange(new ApciPacket(ns++, 1, point.GetBytes()).GetBytes());
                            answer.AddRange(new ApciPacket(ns++, 1, confirm.GetBytes()).GetBytes());
                        }
                    }
                    return answer.Count > 0 ? answer.ToArray() : null;
                };

                var client = new IEC104(settings, new Iec104Settings(12, 2, 15, 10, 20));
                var measured = new BlockingCollection<IEC101PacketEventArgs>();
                var synced = new BlockingCollection<IEC101PacketEventArgs>();
                client.MeasuredReceivedEvent += (o, e) => measured.Add(e);
                client.SynchronizationCommandReceivedEvent += (o, e) => synced.Add(e);
                client.connectionService.SetConnectionSettings(peer.Settings);

                client.SendAsdu(new Asdu(settings, Asdu.TypeIdentification.SynchronizationCommand,
                    new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), new byte[7]));

                Assert.Equal(new byte[] { 0x68, 0x04, 0x07, 0x00, 0x00, 0x00 }, Wait.For(frames));   // STARTDT act first
                var first = new ApciIPacket(Wait.For(frames));
                Assert.Equal(0, first.Ns);
                Assert.Equal(0x67, first.Data[0]);
                Assert.Equal(Asdu.TypeIdentification.SingleIndication, ((Asdu)Wait.For(measured).Object).TypeId);
                Assert.Equal(IEC101ReceivedType.TimeSynchSuccess, Wait.For(synced).Type);
                Assert.Equal(new byte[] { 0x68, 0x04, 0x01, 0x00, 0x04, 0x00 }, Wait.For(frames));   // S frame, Nr = W = 2

                client.SendAsdu(new Asdu(settings, Asdu.TypeIdentification.SynchronizationCommand,
                    new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.Activation), new byte[7]));
                var second = new ApciIPacket(Wait.For(frames));       // started: no second STARTDT
                Assert.Equal(1, second.Ns);
                Assert.Equal(2, second.Nr);
                client.Close();
            }
        }

        private static IEnumerable<byte[]> Split(byte[] chunk)
        {
            for (int i = 0; i + 1 < chunk.Length; i += chunk[i + 1] + 2)
                yield return chunk.Skip(i).Take(chunk[i + 1] + 2).ToArray();
        }
    }
}
