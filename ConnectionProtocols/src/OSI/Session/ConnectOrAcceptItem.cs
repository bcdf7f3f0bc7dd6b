/*
 * Declares the connect-or-accept item parameter group, which takes its PI units either as a
 * supplied list or leaves them unset.
 */
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Session//8.3 1->0 слой
{
    public class ConnectOrAcceptItem : PGI//8.3.5
    {
        public override SpduPiPgi identificator => SpduPiPgi.PGI_ConnectOrAcceptItem;

        public ConnectOrAcceptItem()
        { }

        public ConnectOrAcceptItem(List<PI> piList)
        {
            PiUnits = piList;
        }
    }
}
