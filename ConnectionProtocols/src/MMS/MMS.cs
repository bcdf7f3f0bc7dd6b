/*
 * Builds MMS request PDUs (initiate, get-name-list, get-variable-access-attributes and read) over
 * a TCP/IP client connection, and works out the length of each incoming frame from its BER header.
 * Each request wraps its service object in a ConfirmedRequestPdu stamped with the shared invokeID,
 * except the initiate request, which carries no invoke ID. The public GetNameList overloads all
 * pass through one private builder that fills in the scope and the continuation point. Setting
 * MmsType also writes the static MmsFeatures.Type, which GetMaxIdentifier later reads, so the most
 * recently set type decides the identifier limit for the whole process.
 */
using System;
using System.Collections.Generic;

using Connection;
using Connection.ConnectionServices;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// MMS protocol endpoint over a TCP/IP client connection. It builds request PDUs, each stamped
    /// with the current invokeID.
    /// </summary>
    public class MMS : Protocol
    {
        /// <summary>
        /// Backing field for MmsType. It is written only through the setter, so the static copy in
        /// MmsFeatures stays in step with it.
        /// </summary>
        private MmsTypeEnum _mmsType;
        public MmsTypeEnum MmsType
        {
            get { return _mmsType; }
            // Setting the type also changes the static MmsFeatures.Type. This affects identifier
            // limits for every MMS instance in the process.
            set 
            { 
                _mmsType = value;
                MmsFeatures.Type = _mmsType;
            }
        }

        /// <summary>
        /// Every ConfirmedRequestPdu built by this class is stamped with this value. The
        /// constructor sets it to 0.
        /// </summary>
        protected UInt32 invokeID { get; set; }

        /// <summary>
        /// Each instance creates its own TCP/IP client connection service and hands it to the base
        /// Protocol.
        /// </summary>
        public MMS(MmsTypeEnum type) : base(new TcpIPClientConnectionService())
        {
            // This assigns through the property rather than the field, so constructing an instance
            // already updates MmsFeatures.Type.
            MmsType = type;
            invokeID = 0;
        }

        /// <summary>
        /// With no argument, the type is MmsTypeEnum.mms, which makes GetMaxIdentifier fall to its
        /// 32-character branch.
        /// </summary>
        public MMS() : this(MmsTypeEnum.mms) { }

        public override void Stop()
        {
        }
        protected override void Disconnected()
        {
        }

        /// <summary>
        /// The packet is always reported as starting at offset 0, whatever index is passed.
        /// </summary>
        public override int FindStartPacket(byte[] data, int index)
        {
            return 0;
        }

        /// <summary>
        /// The packet length is taken as the header plus the BER length starting at index 1, in
        /// short or long form. Data shorter than 2 bytes throws.
        /// </summary>
        public override PacketResult AnalyzePacket(byte[] data)
        {
            // In short form this byte is the content length itself. For example, 0x30 gives 48
            // content bytes after a 2-byte header.
            int length = data[1];
            int headerLength = 2;
            if ((length & 0x80) != 0)
            {
                // In long form the low 7 bits count the length bytes that follow. For example,
                // 0x82 0x01 0x2C gives count 2 and length 0x012C = 300.
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    // Each new byte shifts the earlier ones up by 8 bits, so the length bytes are
                    // read most significant first.
                    length = (length << 8) | data[2 + i];
                }
                headerLength += count;
            }
            // The total is header plus content, so 2 + 48 = 50 in short form, or 2 + 2 + 300 = 304
            // in the long-form example.
            return new PacketResult(AnalyzePacketResult.Full, headerLength + length); ;
        }

        protected override void PacketReceived(byte[] data)
        {
        }

        public InitiateRequestPdu PackInitiateRequest(int localDetailCalling, 
                                                            Int16 proposedMaxServOutstandingCalling, Int16 proposedMaxServOutstandingCalled, 
                                                            Byte proposedDataStructureNestingLevel, 
                                                            Int16 proposedVersionNumber,
                                                            List<ParameterSupportOptions> proposedParameterCBB,
                                                            List<ServiceSupportOptions> servicesSupportedCalling)
        {
            // The version, the parameter CBB list and the supported-services list go into the
            // nested detail part of the request.
            InitRequestDetail ird = new InitRequestDetail(proposedVersionNumber, proposedParameterCBB, servicesSupportedCalling);
            // The initiate request takes no invokeID, unlike the confirmed requests below.
            var isr = new InitiateRequestPdu(localDetailCalling, proposedMaxServOutstandingCalling, proposedMaxServOutstandingCalled, proposedDataStructureNestingLevel, ird);
            
            return isr;
        }

        /// <summary>
        /// Defaults: local detail 32000, one outstanding service each way, nesting level 6 and
        /// version 1. These are sent with the parameter and service lists below.
        /// </summary>
        public InitiateRequestPdu PackInitiateRequest()
        {
            var pcm = new List<ParameterSupportOptions>() { ParameterSupportOptions.str1Option, ParameterSupportOptions.str2Option, ParameterSupportOptions.vnamOption, ParameterSupportOptions.vlisOption};
            var sso = new List<ServiceSupportOptions>() { ServiceSupportOptions.status, ServiceSupportOptions.getNameList, 
                                                                ServiceSupportOptions.identify,ServiceSupportOptions.read,
                                                                ServiceSupportOptions.write, ServiceSupportOptions.getVariableAccessAttributes, 
                                                                ServiceSupportOptions.defineNamedVariableList, ServiceSupportOptions.getNamedVariableListAttributes, 
                                                                ServiceSupportOptions.deleteNamedVariableList, ServiceSupportOptions.initiateDownloadSequence, 
                                                                ServiceSupportOptions.downloadSegment, ServiceSupportOptions.terminateDownloadSequence, 
                                                                ServiceSupportOptions.getDomainAttributes, ServiceSupportOptions.getCapabilityList, 
                                                                ServiceSupportOptions.fileOpen, ServiceSupportOptions.fileClose, 
                                                                ServiceSupportOptions.fileDelete, ServiceSupportOptions.fileDirectory, 
                                                                ServiceSupportOptions.unsolicitedStatus, ServiceSupportOptions.informationReport, 
                                                                ServiceSupportOptions.conclude, ServiceSupportOptions.cancel};
            // The arguments map in order to local detail, the calling and called outstanding
            // counts, the nesting level and the version.
            return PackInitiateRequest(32000, 1, 1, 6, 1, pcm, sso);
        }

        public ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, ObjectScopeType objectScopeType)
        {
            // With no domain and no continuation point, a domainSpecific scope passed here ends up
            // with a null scope value.
            return PackGetNameListRequest(objectClassType, objectScopeType, null, null);
        }

        public ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, ObjectScopeType objectScopeType, MmsIdentifier continueAfter)
        {
            // The domain is null, so this overload fits only scopes that do not name a domain.
            return PackGetNameListRequest(objectClassType, objectScopeType, null, continueAfter);
        }

        public ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, string domain)
        {
            // The string is wrapped in a new MmsIdentifier, and the scope is forced to
            // domainSpecific.
            return PackGetNameListRequest(objectClassType, ObjectScopeType.domainSpecific, new MmsIdentifier(domain), null);
        }

        public ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, MmsIdentifier domain)
        {
            return PackGetNameListRequest(objectClassType, ObjectScopeType.domainSpecific, domain, null);
        }

        public ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, MmsIdentifier domain, MmsIdentifier continueAfter)
        {
            return PackGetNameListRequest(objectClassType, ObjectScopeType.domainSpecific, domain, continueAfter);
        }

        /// <summary>
        /// domain is applied only for domainSpecific scope. For other scopes it is ignored, even if
        /// it is set. A null continueAfter asks for the list from the start.
        /// </summary>
        private ConfirmedRequestPdu PackGetNameListRequest(BasicObjectClassType objectClassType, ObjectScopeType objectScopeType, MmsIdentifier domain, MmsIdentifier continueAfter)
        {
            MmsObjectClass mmsObjectClass = new MmsObjectClass(objectClassType);
            MmsObjectScope mmsObjectScope = new MmsObjectScope(objectScopeType);

            if (objectScopeType == ObjectScopeType.domainSpecific)
            {
                // The domain is stored even when it is null, since no null check is made.
                mmsObjectScope.Value = domain;
            }

            GetNameListRequest getNameListRequest = new GetNameListRequest(mmsObjectClass, mmsObjectScope, continueAfter);
            // The service request is wrapped with the current invokeID at the moment of the call.
            ConfirmedRequestPdu confirmedRequestPdu = new ConfirmedRequestPdu(invokeID, getNameListRequest);
            return confirmedRequestPdu;
        }

        public ConfirmedRequestPdu PackGetVariableAccessAttributes(MmsIdentifier domain, MmsIdentifier item )
        {
            // The variable is named by domain plus item name, which is the same nesting PackRead
            // uses for each item.
            MmsObjectNameDomainSpecific mmsObjectNameDomainSpecific = new MmsObjectNameDomainSpecific(domain, item);
            MmsObjectName mmsObjectName = new MmsObjectName(mmsObjectNameDomainSpecific);
            GetVariableAccessAttributesRequest getVariableAccessAttributesRequest = new GetVariableAccessAttributesRequest(mmsObjectName);
            ConfirmedRequestPdu confirmedRequestPdu = new ConfirmedRequestPdu(invokeID, getVariableAccessAttributesRequest);
            return confirmedRequestPdu;
        }

        public ConfirmedRequestPdu PackGetVariableAccessAttributes(string address)
        {
            // This overload names the variable by a string address rather than by a
            // domain-specific object name.
            MmsString mmsString = new MmsString(address);
            MmsAddress mmsAddress = new MmsAddress(mmsString);
            GetVariableAccessAttributesRequest getVariableAccessAttributesRequest = new GetVariableAccessAttributesRequest(mmsAddress);
            return new ConfirmedRequestPdu(invokeID, getVariableAccessAttributesRequest);
        }

        /// <summary>
        /// Every item is named inside the same domain. An empty items list produces a read with no
        /// variables.
        /// </summary>
        public ConfirmedRequestPdu PackRead(MmsIdentifier domain, List<MmsIdentifier> items)
        {
            var listOfAccesses = new List<MmsVariableAccessSpecificationVariable>();
            // A null items list throws NullReferenceException here. Duplicate identifiers are
            // added twice.
            foreach (var i in items)
            {
                MmsObjectNameDomainSpecific mmsObjectNameDomainSpecific = new MmsObjectNameDomainSpecific(domain, i);
                MmsObjectName mmsObjectName = new MmsObjectName(mmsObjectNameDomainSpecific);
                MmsVariableSpecification mmsVariableSpecification = new MmsVariableSpecification(mmsObjectName);
                MmsVariableAccessSpecificationVariable mmsVariableAccessSpecificationVariable = new MmsVariableAccessSpecificationVariable(mmsVariableSpecification);
                listOfAccesses.Add(mmsVariableAccessSpecificationVariable);
            }
            // All entries go into one list-of-variables access specification, in the order the
            // items were given.
            MmsVariableAccessSpecification mmsVariableAccessSpecification = new MmsVariableAccessSpecification(listOfAccesses);
            ReadRequest readRequest = new ReadRequest(mmsVariableAccessSpecification);
            ConfirmedRequestPdu confirmedRequestPdu = new ConfirmedRequestPdu(invokeID, readRequest);
            return confirmedRequestPdu;
        }
    }

    /// <summary>
    /// This holds process-wide state that the most recently set MMS.MmsType keeps up to date.
    /// </summary>
    public static class MmsFeatures
    {
        /// <summary>
        /// Written by the MMS.MmsType setter and read by GetMaxIdentifier.
        /// </summary>
        public static MmsTypeEnum Type { get; set; }

        /// <summary>
        /// Maximum identifier length: 64 for Edition 1, 128 for Edition 2, and 32 for any other
        /// type.
        /// </summary>
        public static int GetMaxIdentifier()
        {
            // Any type other than the two IEC 61850 editions, mms included, falls through to the
            // 32 limit.
            if(MmsFeatures.Type == MmsTypeEnum.iec61850ed1)
            {
                return 64;
            }
            else if (MmsFeatures.Type == MmsTypeEnum.iec61850ed2)
            {
                return 128;
            }
            else
            {
                return 32;
            }
        }
    }
}
