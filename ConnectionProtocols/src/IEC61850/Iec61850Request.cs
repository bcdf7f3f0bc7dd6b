/*
 * Pairs a request's invoke ID with its request type and, when built with the three-argument
 * constructor, an AcsiClass node service; the two-argument constructor leaves NodeService null
 * until it is set.
 */
using System;
using Connection.Protocols.IEC61850.Model;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850
{
    public class Iec61850Request
    {
        public uint InvokeID { get; set; }
        public Iec61850RequestType Type { get; set; }
        public AcsiClass NodeService { get; set; }

        public Iec61850Request(uint invokeID, Iec61850RequestType type)
        {
            this.InvokeID = invokeID;
            this.Type = type;
        }

        public Iec61850Request(uint invokeID, Iec61850RequestType type, AcsiClass nodeService)
        {
            this.InvokeID = invokeID;
            this.Type = type;
            this.NodeService = nodeService;
        }
    }
}
