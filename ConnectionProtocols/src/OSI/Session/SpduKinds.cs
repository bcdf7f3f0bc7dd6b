/*
 * Concrete SPDU kinds built on the Spdu base. Each sets its Type, and constructors pass PGI and PI
 * lists to the base, with parameterless forms supplying empty lists. Refuse and accept also
 * override which identifiers are allowed and where an incoming PI goes. A PI that belongs to their
 * enclosing group is added to that group, and any other PI goes to the SPDU's own list. Data
 * transfer and give-tokens carry only a raw user information field.
 */
using System;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Session
{
    public class SpduRefuse : Spdu
    {
        public override SpduType Type => SpduType.REFUSE;

        public SpduRefuse() : this(new List<PGI>(), new List<PI>())
        { }

        public SpduRefuse(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }

        protected override void AddPiUnit(PI piUnit)
        {
            // A PI that belongs inside the connection identifier group is added to the group
            // GetPGI returns; if that lookup yields null, the null-conditional operators drop the
            // PI without error.
            if (IsValidConnectionIdentifierPI(piUnit.identificator))
            {
                var ConnIdentifier = GetPGI(piUnit.identificator);
                ConnIdentifier?.PiUnits?.Add(piUnit);
            }
            else
            {
                PiUnits.Add(piUnit);
            }
        }

        protected override bool IsValidPgiPi(SpduPiPgi identificator)
        {
            // Refuse accepts only these identifiers: the connection identifier group and the
            // transport disconnect, session requirements, version number, enclosure item and
            // reason code PIs. Anything else returns false.
            if (identificator == SpduPiPgi.PGI_ConnectionIdentifier)
            {
                return true;
            }
            
            if (identificator == SpduPiPgi.PI_TransportDisconnect)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_SessionRequirements)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_VersionNumber)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_EnclosureItem)
            {
                return true;
            }

            if(identificator == SpduPiPgi.PI_ReasonCode)
            {
                return true;
            }
            return false;
        }

        public List<byte> GetData()
        {
            // Returns the bytes stored after the reason code, or null when the refuse carries no
            // reason code PI.
            ReasonCode reasonCode = (ReasonCode)GetPI(SpduPiPgi.PI_ReasonCode);
            return reasonCode?.Data;
        }
    }

    public class SpduAccept : Spdu
    {
        public override SpduType Type => SpduType.ACCEPT;

        public SpduAccept() : this(new List<PGI>(), new List<PI>())
        { }

        public SpduAccept(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }

        protected override void AddPiUnit(PI piUnit)
        {
            if (IsValidConnectOrAcceptItemPI(piUnit.identificator))
            {
                // Same routing as refuse, but into the connect-or-accept item group.
                var ConnectOrAcceptItem = GetPGI(piUnit.identificator);
                ConnectOrAcceptItem?.PiUnits?.Add(piUnit);
            }
            else
            {
                PiUnits.Add(piUnit);
            }
        }

        protected override bool IsValidPgiPi(SpduPiPgi identificator)
        {
            // Accept allows the connect-or-accept item and user data groups, plus the token item,
            // session requirements, enclosure item and both session selector PIs.
            if (identificator == SpduPiPgi.PGI_ConnectOrAcceptItem)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_TokenItem)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_SessionRequirements)
            {
                return true;
            }
            
            if (identificator == SpduPiPgi.PI_EnclosureItem)
            {
                return true;
            }
            
            if (identificator == SpduPiPgi.PI_CallingSessionSelector)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PI_CalledRespondingSessionSelector)
            {
                return true;
            }

            if (identificator == SpduPiPgi.PGI_UserData)
            {
                return true;
            }
            return false;
        }
    }

    public class SpduDisconnect : Spdu
    {
        public override SpduType Type => SpduType.DISCONNECT;

        public SpduDisconnect() : this(new List<PGI>(), new List<PI>())
        { }

        /// <summary>
        /// Overloads taking only PGI units rely on the single-argument base constructor for the PI
        /// side.
        /// </summary>
        public SpduDisconnect(List<PGI> pgiUnits) : base(pgiUnits)
        { }

        public SpduDisconnect(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }
    }

    public class SpduAbort : Spdu
    {
        public override SpduType Type => SpduType.ABORT;

        public SpduAbort() : this(new List<PGI>(), new List<PI>())
        { }

        public SpduAbort(List<PGI> pgiUnits) : base(pgiUnits)
        { }

        public SpduAbort(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }
    }

    public class SpduFinish : Spdu
    {
        public override SpduType Type => SpduType.FINISH;

        public SpduFinish() : this(new List<PGI>(), new List<PI>())
        { }

        public SpduFinish(List<PGI> pgiUnits) : base(pgiUnits)
        { }

        public SpduFinish(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }
    }

    public class SpduDataTransfer : Spdu
    {
        public override SpduType Type => SpduType.DATA_TRANSFER;
        public SpduDataTransfer(List<byte> data)
        {
            // No PGI or PI lists are passed; the payload goes straight into UserInformationField.
            UserInformationField = data;
        }
    }

    public class SpduGiveTokens : SpduDataTransfer
    {
        /// <summary>
        /// Reports the same DATA_TRANSFER type as its base.
        /// </summary>
        public override SpduType Type => SpduType.DATA_TRANSFER;

        public SpduGiveTokens(List<byte> data) : base(data)
        { }
    }

    public class SpduConnect : Spdu
    {
        public override SpduType Type => SpduType.CONNECT;

        public SpduConnect(List<PGI> pgiUnits, List<PI> piUnits) : base(pgiUnits, piUnits)
        { }
    }
}
