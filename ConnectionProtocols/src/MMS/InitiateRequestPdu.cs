/*
 * Builds the initiate request by encoding five parameters as context-specific elements tagged 0
 * through 4, joining them in that order, and wrapping the result in a constructed element tagged
 * with the PDU type. The properties must be set, through the constructor or setters, before
 * GetBytes is called.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class InitiateRequestPdu : MmsPdu
    {
        public override MmsPduType Type
        {
            get
            {
                return MmsPduType.initiateRequestPDU;
            }
        }

        public int localDetailCalling { get; set; }
        public short proposedMaxServOutstandingCalling { get; set; }
        public short proposedMaxServOutstandingCalled { get; set; }
        public byte proposedDataStructureNestingLevel { get; set; }
        public InitRequestDetail initRequestDetail { get; set; }

        public InitiateRequestPdu()
        { }

        public InitiateRequestPdu(int _localDetailCalling, short _proposedMaxServOutstandingCalling, short _proposedMaxServOutstandingCalled, byte _proposedDataStructureNestingLevel, InitRequestDetail _initRequestDetail)
        {
            localDetailCalling = _localDetailCalling;
            proposedMaxServOutstandingCalling = _proposedMaxServOutstandingCalling;
            proposedMaxServOutstandingCalled = _proposedMaxServOutstandingCalled;
            proposedDataStructureNestingLevel = _proposedDataStructureNestingLevel;
            initRequestDetail = _initRequestDetail;
        }

        public List<byte> localDetailCallingGetBytes()
        {
            // BitConverter gives host byte order, so reversing yields big-endian on a
            // little-endian host; the content is always four bytes, so 1 encodes as 00 00 00 01
            // with no leading zeros trimmed.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, BitConverter.GetBytes(localDetailCalling).Reverse().ToList());
            return ber.GetBytes();
        }
        public List<byte> proposedMaxServOutstandingCallingGetBytes()
        {
            // Same pattern for a short: always two bytes, so 5 becomes 00 05.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, BitConverter.GetBytes(proposedMaxServOutstandingCalling).Reverse().ToList());
            return ber.GetBytes();
        }
        public List<byte> proposedMaxServOutstandingCalledGetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, BitConverter.GetBytes(proposedMaxServOutstandingCalled).Reverse().ToList());
            return ber.GetBytes();
        }
        public List<byte> proposedDataStructureNestingLevelGetBytes()
        {
            // BitConverter.GetBytes has no byte overload, so the byte widens to short and the
            // content is two bytes, for example 3 gives 00 03.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 3, BitConverter.GetBytes(proposedDataStructureNestingLevel).Reverse().ToList());
            return ber.GetBytes();
        }
        public List<byte> initRequestDetailGetBytes()
        {
            // Constructed because the content is the detail's own encoding; a null
            // initRequestDetail throws here.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 4, initRequestDetail.GetBytes());
            return ber.GetBytes();
        }
        public List<byte> GetBytes()
        {
            List<byte> berBytes = new List<byte>();
            berBytes.AddRange(localDetailCallingGetBytes());
            berBytes.AddRange(proposedMaxServOutstandingCallingGetBytes());
            berBytes.AddRange(proposedMaxServOutstandingCalledGetBytes());
            berBytes.AddRange(proposedDataStructureNestingLevelGetBytes());
            berBytes.AddRange(initRequestDetailGetBytes());
            // The combined length of the five children becomes this outer element's length, and
            // its tag comes from Type, the initiate request value.
            return new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, berBytes).GetBytes();
        }
    }
}
