using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection;
using Connection.Protocols.ASN_1;
using Connection.Protocols.IEC61850;
using Connection.Protocols.IEC61850.Model;
using Connection.Protocols.MMS;
using Connection.Protocols.OSI.ACSE;
using Connection.Protocols.OSI.Presentation;
using Connection.Protocols.OSI.Session;
using Connection.Protocols.OSI.Transport;
using Xunit;

namespace ConnectionProtocols.Tests
{
    public class OsiStackTests
    {
        private static byte[] Hex(string hex) => hex.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();

        // BER encode and decode, lengths and tag numbers of 31 and above.
        [Fact]
        public void Ber_encodes_and_decodes_lengths_and_high_tags()
        {
            Assert.Equal(Hex("02 02 01 2C"), new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.Integer, 300, 1).GetBytes());
            Assert.Equal(Hex("02 01 00"), new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.Integer, 0, 1).GetBytes());
            var longForm = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 4, new List<byte>(new byte[200])).GetBytes();
            Assert.Equal(Hex("04 81 C8"), longForm.Take(3).ToArray());

            Assert.Equal(Hex("BF 28 00"), new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 40, new List<byte>()).GetBytes());
            Assert.Equal(Hex("9F 82 2C 01 05"), new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 300, 5).GetBytes());
            var high = new BER(Hex("9F 82 2C 01 05 FF").ToList());
            Assert.Equal(300, high.Identifier.TagNumber);
            Assert.Equal(5, high.GetValueInt());
            Assert.Equal(5, high.Length);                          // the trailing byte is left over

            var parsed = new BER(longForm.ToList());
            Assert.False(parsed.InvalidStructure);
            Assert.Equal(200, parsed.Data.Count);
            Assert.True(new BER(Hex("04 05 01").ToList()).InvalidStructure);   // truncated content
            Assert.Equal("", BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, int.MaxValue,
                high.Identifier.Class, high.Identifier.Type, high.Identifier.TagNumber));
            Assert.Equal(Hex("06 80 40"), BerStatic.BitString(10, new List<byte> { 0, 9 }).ToArray());
        }

        // MMS requests and responses, encoded and parsed.
        [Fact]
        public void Mms_requests_and_responses_round_trip()
        {
            var mms = new MMS();
            Assert.Equal(Hex("A0 0E 02 01 00 A1 09 A0 03 80 01 09 A1 02 80 00"),
                mms.PackGetNameListRequest(BasicObjectClassType.domain, ObjectScopeType.vmdSpecific).GetBytes());
            var read = mms.PackRead(new MmsIdentifier("LD0"), new List<MmsIdentifier> { new MmsIdentifier("MMXU1$MX$A") }).GetBytes();
            Assert.Equal(Hex("A0 20 02 01 00 A4 1B A1 19 A0 17 30 15 A0 13 A1 11 1A 03 4C 44 30 1A 0A"), read.Take(24).ToArray());
            Assert.Equal(Hex("A8 2B 80 04 00 00 7D 00"), mms.PackInitiateRequest().GetBytes().Take(8).ToArray());

            var response = Hex("A1 0F 02 01 07 A1 0A A0 05 1A 03 4C 44 30 81 01 00");
            var encoded = new ConfirmedResponsePdu(7, new GetNameListResponse(new List<MmsIdentifier> { new MmsIdentifier("LD0") }, false)).GetBytes();
            Assert.Equal(response, encoded);

            string message = "";
            var data = response.ToList();
            var pdu = new ConfirmedResponsePdu();
            Assert.True(pdu.Parse(ref message, ref data), message);
            Assert.Equal(7u, pdu.invokeID);
            var names = (GetNameListResponse)pdu.service;
            Assert.Equal("LD0", names.listOfIdentifier.Single().Value);
            Assert.False(names.moreFollows.Value);

            data = Hex("A1 03 02 01").ToList();
            Assert.False(new ConfirmedResponsePdu().Parse(ref message, ref data));
            Assert.StartsWith("->ConfirmedResponsePdu", message.Substring(message.IndexOf("->")));
        }

        // Read results as a server sends them: failure [0] primitive, sign of
        // integers, empty string, floating point 08 + single; the client's read request parses back.
        [Fact]
        public void Mms_read_results_and_request_decode()
        {
            string message = "";
            var data = Hex("A1 12 02 01 05 A4 0D A1 0B 80 01 0A 85 01 FF 8A 00 83 01 01").ToList();
            var pdu = new ConfirmedResponsePdu();
            Assert.True(pdu.Parse(ref message, ref data), message);
            var results = ((ReadResponse)pdu.service).listOfAccessResult;
            Assert.Equal(MmsDataAccessError.objectNonExistent, results[0].failure);
            Assert.Equal(-1, results[1].success.integer.Value);
            Assert.Equal("", results[2].success.visibleString.Value);
            Assert.True(results[3].success.boolean.Value);

            var encoded = new ConfirmedResponsePdu(5, new ReadResponse(new List<MmsAccessResult> {
                new MmsAccessResult(MmsDataAccessError.objectNonExistent), new MmsAccessResult(new MmsData(new MmsInteger(200))),
                new MmsAccessResult(new MmsData(new MmsFloatingPoint(1.5))),
                new MmsAccessResult(new MmsData(MmsDataType.structure, new List<MmsData> { new MmsData(new MmsInteger(7)) })) })).GetBytes();
            Assert.Equal(Hex("80 01 0A 85 02 00 C8 87 05 08 3F C0 00 00 A2 03 85 01 07"), encoded.Skip(9).ToArray());
            Assert.True(pdu.Parse(ref message, ref encoded), message);
            results = ((ReadResponse)pdu.service).listOfAccessResult;
            Assert.Equal(MmsDataAccessError.objectNonExistent, results[0].failure);
            Assert.Equal(200, results[1].success.integer.Value);
            Assert.Equal(1.5, results[2].success.floatingPoint.Value);
            Assert.Equal(7, results[3].success.structure.Single().integer.Value);

            var read = new MMS().PackRead(new MmsIdentifier("LD0"), new List<MmsIdentifier> { new MmsIdentifier("LLN0$ST$Mod") }).GetBytes();
            var request = new ConfirmedRequestPdu();
            Assert.True(request.Parse(ref message, ref read), message);
            var name = ((ReadRequest)request.service).variableAccessSpecification.listOfVariable.Single().variableSpecification.name;
            Assert.Equal("LLN0$ST$Mod", name.domainSpecific.itemID.Value);
        }

        // A read request naming two variables parses back with both.
        [Fact]
        public void Mms_read_request_with_two_variables_decodes_both()
        {
            string message = "";
            var read = new MMS().PackRead(new MmsIdentifier("LD0"), new List<MmsIdentifier> { new MmsIdentifier("LLN0$ST$Mod"), new MmsIdentifier("LLN0$ST$Beh") }).GetBytes();
            var request = new ConfirmedRequestPdu();
            Assert.True(request.Parse(ref message, ref read), message);
            var names = ((ReadRequest)request.service).variableAccessSpecification.listOfVariable.Select(v => v.variableSpecification.name.domainSpecific.itemID.Value);
            Assert.Equal(new[] { "LLN0$ST$Mod", "LLN0$ST$Beh" }, names);
        }

        // Type descriptions and service errors.
        [Fact]
        public void Mms_type_description_and_service_error_decode()
        {
            Func<MmsTypeDescription, MmsTypeSpecification> spec = t => new MmsTypeSpecification { Type = MmsTypeSpecificationType.typeDescription, typeDescription = t };
            var structure = new MmsTypeDescription(new MmsTypeDescriptionStructure(new MmsBoolean(false), new List<MmsTypeDescriptionStructureComponent> {
                new MmsTypeDescriptionStructureComponent(new MmsIdentifier("stVal"), spec(new MmsTypeDescription(MmsTypeDescriptionType.integer, new MmsUnsigned8(8)))),
                new MmsTypeDescriptionStructureComponent(new MmsIdentifier("t"), spec(new MmsTypeDescription { Type = MmsTypeDescriptionType.utcTime })) }));
            var data = new ConfirmedResponsePdu(5, new GetVariableAccessAttributesResponse { mmsDeletable = new MmsBoolean(false), typeDescription = structure }).GetBytes();
            string message = "";
            var pdu = new ConfirmedResponsePdu();
            Assert.True(pdu.Parse(ref message, ref data), message);
            var components = ((GetVariableAccessAttributesResponse)pdu.service).typeDescription.structure.components;
            Assert.Equal(new[] { "stVal", "t" }, components.Select(c => c.componentName.Value));
            Assert.Equal(8, components[0].componentType.typeDescription.integer.Value);
            Assert.Equal(MmsTypeDescriptionType.utcTime, components[1].componentType.typeDescription.Type);

            var error = new ServiceError();
            data = Hex("A0 03 87 01 02").ToList();                      // access: object-non-existent
            Assert.True(error.Parse(ref message, ref data), message);
            Assert.Equal(AccessErrorClassParameters.objectNonExistent, ((AccessErrorClass)error.errorClass).Error);
            data = Hex("A0 03 8C 01 03").ToList();                      // others [12]: 3
            Assert.True(error.Parse(ref message, ref data), message);
            Assert.Equal(3, ((OthersErrorClass)error.errorClass).Error.Value);
        }

        // MMS PDUs written without a body still carry their own tag.
        [Fact]
        public void Mms_bodiless_pdus_encode_their_own_tag()
        {
            Assert.Equal(Hex("AD 00"), new ConcludeErrorPdu().GetBytes());
            Assert.Equal(Hex("AA 00"), new InitiateErrorPdu().GetBytes());
            Assert.Equal(Hex("A3 00"), new UnconfirmedPdu().GetBytes());
            Assert.Equal(Hex("A4 00"), new RejectPdu().GetBytes());
            Assert.Equal(Hex("85 00"), new CancelRequestPdu().GetBytes());
            Assert.Equal(Hex("86 00"), new CancelResponsePdu().GetBytes());
            Assert.Equal(Hex("A7 00"), new CancelErrorPdu().GetBytes());
        }

        // TPKT, COTP, session, presentation and ACSE encode and parse.
        [Fact]
        public void Osi_layers_encode_and_parse()
        {
            Assert.Equal(Hex("03 00 00 09 02 F0 80 01 02"), Tpkt.TpktPacket(new List<byte> { 2, 0xF0, 0x80, 1, 2 }).GetBytes());
            var cr = Cotp.GetConnectRequest(51, TpduSize.max8192, new List<byte> { 0, 1 }, new List<byte> { 0, 1 });
            Assert.Equal(Hex("11 E0 00 00 00 33 00 C0 01 0D C1 02 00 01 C2 02 00 01"), cr.GetBytes());

            var cc = new CotpCC(51, 7, new List<CotpVariablePart> { new TPDUsize(TpduSize.max1024) }).GetBytes();
            var parsedCc = new CotpCC();
            string message = "";
            Assert.True(parsedCc.Parse(ref message, ref cc), message);
            Assert.Equal(51, parsedCc.DestinationRefference);

            var dts = Cotp.GetDataTransferPackets(TpduSize.max128, Enumerable.Range(0, 300).Select(i => (byte)i).ToList());
            Assert.Equal(new[] { 125, 125, 50 }, dts.Select(d => d.UserData.Count));
            Assert.Equal(new[] { false, false, true }, dts.Select(d => d.Eot));
            var dt = new CotpDT();
            var dtBytes = dts[2].GetBytes();
            Assert.True(dt.Parse(ref message, ref dtBytes), message);
            Assert.True(dt.Eot);
            Assert.Equal(250, dt.UserData[0]);

            var connect = Session.PackSpduConnect(new List<byte> { 0, 1 }, new List<byte> { 0, 1 }, new List<byte> { 0x31 }).GetBytes();
            Assert.Equal(Hex("0D"), connect.Take(1).ToArray());
            Assert.Equal(SpduType.CONNECT, Spdu.GetType(ref message, connect));
            Assert.Equal(SpduType.invalid, Spdu.GetType(ref message, new List<byte>()));
            Assert.Equal(Hex("31 02 01 02"), new ReflectParameterValues(new List<byte> { 1, 2 }).GetBytes());

            var cpc = Presentation.PackPpduCpcType(PresentationContextIdentifierType.mms, new List<byte> { 0xA0, 0x00 }).GetBytes();
            Assert.Equal(0x61, cpc[0]);
            var parsedCpc = new PpduCpcType();
            Assert.True(parsedCpc.Parse(ref message, cpc), message);
            Assert.Equal(3, parsedCpc.userData.fullyEncodedData.First().presentationContextIdentifier);
            Assert.Equal(new List<byte> { 0xA0, 0x00 }, parsedCpc.userData.GetEncodedData());

            var aarq = ACSE.PackApduAarq(ApTitleAeQualifierForm.Form2, new List<byte> { 0x2B, 0xCE, 0x0F, 0x6A }, 0x21,
                new List<byte> { 0x2B, 0xCE, 0x0F, 0x6A }, 0x21, new List<byte> { 0xA8, 0x00 }).GetBytes();
            Assert.Equal(0x60, aarq[0]);
            Assert.Contains("06 05 28 CA 22 02 03", BitConverter.ToString(aarq.ToArray()).Replace('-', ' '));
            Assert.Equal(ApduAcseType.aarq, ApduAcse.GetType(ref message, ref aarq));
        }

        // Release and abort APDUs (primitive reason, source and diagnostic; release
        // response under application tag 3) and simply-encoded user data (primitive) parse what
        // they write.
        [Fact]
        public void Acse_release_abort_and_simple_user_data_parse_what_they_write()
        {
            string message = "";
            var rlrq = new ApduRlrq(ReleaseRequestReason.urgent).GetBytes();
            Assert.Equal(ApduAcseType.rlrq, ApduAcse.GetType(ref message, ref rlrq));
            var parsedRlrq = new ApduRlrq();
            Assert.True(parsedRlrq.Parse(ref message, ref rlrq), message);
            Assert.Equal(ReleaseRequestReason.urgent, parsedRlrq.reason);

            var rlre = new ApduRlre(ReleaseResponseReason.not_finished).GetBytes();
            Assert.Equal(ApduAcseType.rlre, ApduAcse.GetType(ref message, ref rlre));
            var parsedRlre = new ApduRlre();
            Assert.True(parsedRlre.Parse(ref message, ref rlre), message);
            Assert.Equal(ReleaseResponseReason.not_finished, parsedRlre.reason);

            var abrt = new ApduAbrt(AbortSource.acseServiceProvider, AbortDiagnostic.protocolError).GetBytes();
            Assert.Equal(ApduAcseType.abrt, ApduAcse.GetType(ref message, ref abrt));
            var parsedAbrt = new ApduAbrt();
            Assert.True(parsedAbrt.Parse(ref message, ref abrt), message);
            Assert.Equal(AbortSource.acseServiceProvider, parsedAbrt.abortSource);
            Assert.Equal(AbortDiagnostic.protocolError, parsedAbrt.abortDiagnostic);

            var simple = new Connection.Protocols.OSI.Presentation.UserData(new List<byte> { 1, 2 }).GetBytes();
            Assert.Equal(Hex("40 02 01 02"), simple);
            var parsedSimple = new Connection.Protocols.OSI.Presentation.UserData();
            Assert.True(parsedSimple.Parse(ref message, ref simple), message);
            Assert.Equal(new List<byte> { 1, 2 }, parsedSimple.GetEncodedData());
        }

        // The IEC 61850 client over MMS against a scripted server on 127.0.0.1.
        [Fact]
        public void Iec61850_client_talks_to_a_server()
        {
            using (var peer = new TcpPeer())
            {
                var requests = new BlockingCollection<List<byte>>();
                peer.Reply = chunk =>
                {
                    var tpdu = chunk.Skip(4).ToList();
                    if (tpdu[1] == 0xE0)                                   // CR: confirm it
                        return Tpkt.TpktPacket(new CotpCC((ushort)(tpdu[4] << 8 | tpdu[5]), 1,
                            new List<CotpVariablePart> { new TPDUsize(TpduSize.max1024) }).GetBytes()).GetBytes();
                    requests.Add(tpdu.Skip(3).ToList());                   // session data
                    return null;
                };
                var client = new IEC61850(Iec61850Edition.Edition2);
                var events = new BlockingCollection<object>();
                client.CotpConnectConfirmEvent += (o, e) => events.Add(e);
                client.GetServerDirectoryResponseEvent += (o, e) => events.Add(e.getNameListResponse);
                client.GetDataValuesResponseEvent += (o, e) => events.Add(e.readResponse);
                client.ConcludeResponseEvent += (o, e) => events.Add(e.concludeResponse);
                client.ReleaseResponseEvent += (o, e) => events.Add(e);
                client.connectionService.SetConnectionSettings(peer.Settings);

                client.Send(client.ConnectRequest());
                Assert.IsType<ConnectConfirmEventArgs>(Wait.For(events));

                foreach (var p in client.InitiateRequest()) client.Send(p);
                var initiate = Wait.For(requests);
                Assert.Equal((byte)SpduType.CONNECT, initiate[0]);
                Assert.Contains("A8 ", BitConverter.ToString(initiate.ToArray()).Replace('-', ' '));

                foreach (var p in client.GetServerDirectory()) client.Send(p);
                var asked = Mms(Wait.For(requests));
                var pdu = new ConfirmedRequestPdu();
                string message = "";
                Assert.True(pdu.Parse(ref message, ref asked), message);
                Assert.Equal(ConfirmedServiceRequestType.getNameList, pdu.service.Type);
                peer.Send(Answer(PresentationContextIdentifierType.mms, new ConfirmedResponsePdu(pdu.invokeID,
                    new GetNameListResponse(new List<MmsIdentifier> { new MmsIdentifier("LD0") }, false)).GetBytes()));
                Assert.Equal("LD0", ((GetNameListResponse)Wait.For(events)).listOfIdentifier.Single().Value);

                foreach (var p in client.GetDataValues(new MmsIdentifier("LD0"), new List<MmsIdentifier> { new MmsIdentifier("LLN0$ST$Mod$stVal") })) client.Send(p);
                var readPdu = new BER(Mms(Wait.For(requests)));
                var invoke = new BER(readPdu.Data);
                Assert.Equal(0xA4, readPdu.Data[invoke.Length]);             // read [4]
                peer.Send(Answer(PresentationContextIdentifierType.mms, new ConfirmedResponsePdu(invoke.GetValueUInt(),
                    new ReadResponse(new List<MmsAccessResult> { new MmsAccessResult(new MmsData(new MmsBoolean(true))) })).GetBytes()));
                Assert.True(((ReadResponse)Wait.For(events)).listOfAccessResult.Single().success.boolean.Value);

                foreach (var p in client.ConcludeRequest()) client.Send(p);
                Assert.Equal(0x8B, Mms(Wait.For(requests))[0]);           // conclude request [11]
                peer.Send(Answer(PresentationContextIdentifierType.mms, new List<byte> { 0x8C, 0x00 }));
                Assert.IsType<ConcludeResponsePdu>(Wait.For(events));

                foreach (var p in client.ReleaseRequest()) client.Send(p);
                Assert.Equal((byte)SpduType.FINISH, Wait.For(requests)[0]);
                var release = new SpduDisconnect(new List<PGI> { new Connection.Protocols.OSI.Session.UserData(
                    Presentation.PackPpduCpcType(PresentationContextIdentifierType.acse, new List<byte> { 0x63, 0x03, 0x80, 0x01, 0x00 }).GetBytes()) });
                peer.Send(Wrap(release.GetBytes()));
                Assert.IsType<AcseReleaseResponseEventArgs>(Wait.For(events));

                foreach (var p in client.Abort()) client.Send(p);
                Assert.Equal((byte)SpduType.ABORT, Wait.For(requests)[0]);
            }
        }

        /// <summary>The MMS PDU inside session give-tokens + data-transfer + presentation CPC.</summary>
        private static List<byte> Mms(List<byte> session)
        {
            var cpc = new PpduCpcType();
            string message = "";
            Assert.True(cpc.Parse(ref message, session.Skip(4).ToList()), message);
            return cpc.userData.GetEncodedData();
        }

        private static byte[] Answer(PresentationContextIdentifierType context, List<byte> pdu)
        {
            var ppdu = Presentation.PackPpduCpcType(context, pdu);
            return Wrap(new SpduGiveTokens(new SpduDataTransfer(ppdu.GetBytes()).GetBytes()).GetBytes());
        }

        private static byte[] Wrap(List<byte> spdu) =>
            Tpkt.TpktPacket(Cotp.GetDataTransferPackets(TpduSize.max1024, spdu).Single().GetBytes()).GetBytes();

        // The IEC 61850 data model built from MMS names.
        [Fact]
        public void Logical_device_builds_its_tree_from_names()
        {
            var device = new LogicalDevice("LD0");
            Assert.True(device.AddData("MMXU1$MX$A$phsA$cVal"));
            Assert.True(device.AddData("MMXU1$MX$A$phsB$cVal"));
            Assert.True(device.AddData("Q0XCBR01$ST$Pos$stVal"));
            Assert.True(device.AddData("LLN0$ST$Mod"));

            Assert.Equal(new[] { "MMXU1", "Q0XCBR1", "LLN0" }, device.LogicalNodes.Select(n => n.Name));
            var mmxu = Assert.IsType<LogicalNodeMMXU>(device.LogicalNodes[0]);
            var mx = mmxu.FunctionalConstraintObjects.Single();
            Assert.Equal("MX", mx.Name);
            Assert.Equal("A", mx.DataObjects.Single().Name);
            Assert.Equal(new[] { "phsA", "phsB" }, mx.DataObjects.Single().SubDataObjects.Select(d => d.Name));
            var xcbr = device.LogicalNodes[1];
            Assert.Equal("Q0", xcbr.Prefix);
            Assert.Equal("XCBR", xcbr.ClassName.Name);
            Assert.Equal(1, xcbr.InstanceID);
            Assert.False(xcbr.AddData("ZZ$Pos"));                          // no such functional constraint
            Assert.True(device.AddData("PDIF1$ST$Op"));
            Assert.Equal("PDIF1", Assert.IsType<LogicalNodePDIF>(device.LogicalNodes[3]).Name);
        }

        // A logical node type description (FC components holding the data objects) gives typed data objects.
        [Fact]
        public void Logical_node_builds_its_tree_from_a_type_description()
        {
            Func<string, MmsTypeDescription, MmsTypeDescriptionStructureComponent> part = (name, t) => new MmsTypeDescriptionStructureComponent(new MmsIdentifier(name),
                new MmsTypeSpecification { Type = MmsTypeSpecificationType.typeDescription, typeDescription = t });
            Func<MmsTypeDescriptionStructureComponent[], MmsTypeDescription> structure = c => new MmsTypeDescription(new MmsTypeDescriptionStructure(new MmsBoolean(false), c.ToList()));
            var mmxu = new LogicalNodeMMXU("MMXU1");
            Assert.True(mmxu.AddData(structure(new[] { part("MX", structure(new[] { part("A", structure(new[] { part("phsA", structure(new MmsTypeDescriptionStructureComponent[0])) })) })) })));
            var a = Assert.IsType<DataObjectWYE>(mmxu.FunctionalConstraintObjects.Single().DataObjects.Single());
            Assert.Equal("A", a.Name);
            Assert.Equal("phsA", a.SubDataObjects.Single().Name);
        }
    }
}
