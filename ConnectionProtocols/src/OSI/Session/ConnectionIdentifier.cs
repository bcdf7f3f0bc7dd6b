/*
 * Declares the connection identifier parameter group; its content is its PI units, which stay null
 * after the parameterless constructor.
 */
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Session
{
    public class ConnectionIdentifier : PGI
    {
        public override SpduPiPgi identificator => SpduPiPgi.PGI_ConnectionIdentifier;

        public ConnectionIdentifier()
        { }

        public ConnectionIdentifier(List<PI> piList)
        {
            PiUnits = piList;
        }
    }
}
