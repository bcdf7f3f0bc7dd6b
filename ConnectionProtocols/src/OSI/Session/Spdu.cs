/*
 * Represents one session protocol data unit: a type byte, a list of PGI group units, a list of PI
 * parameter units and a trailing user information field. GetBytes writes the type, then a length
 * field covering the merged and sorted units, then the units, then the user information field
 * outside that length. Parse reverses this: it reads type and length, separates the counted body
 * from the trailing bytes, and ParsePgiPi walks the body by identifier byte, calling helpers that
 * append units. Virtual hooks such as IsValidPgiPi and AddPiUnit let subclasses narrow or redirect
 * parsing, and error text accumulates in the by-reference message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Session
{
    public class Spdu
    {
        /// <summary>
        /// Subclasses may override the getter. Parse sets the base value through the private
        /// setter, and GetBytes writes whatever the getter returns as the first byte.
        /// </summary>
        virtual public SpduType Type { get; private set; }
        public List<PGI> PgiUnits { get; set; }
        public List<PI> PiUnits { get; set; }
        public List<byte> UserInformationField { get; set; }

        /// <summary>
        /// Each shorter constructor fills the omitted parts with new empty lists, so those
        /// collections start out empty rather than null.
        /// </summary>
        public Spdu() : this(new List<PGI>(), new List<PI>(), new List<byte>()) { }

        public Spdu(List<PGI> pgiUnits) : this(pgiUnits, new List<PI>(), new List<byte>()) { }

        public Spdu(List<PI> piUnits) : this(new List<PGI>(), piUnits, new List<byte>()) { }

        public Spdu(List<byte> userInformationField) : this(new List<PGI>(), new List<PI>(), userInformationField) { }

        public Spdu(List<PGI> pgiUnits, List<PI> piUnits) : this(pgiUnits, piUnits, new List<byte>()) { }

        public Spdu(List<PGI> pgiUnits, List<PI> piUnits, List<byte> userInformationField)
        {
            PgiUnits = pgiUnits;
            PiUnits = piUnits;
            UserInformationField = userInformationField;
        }

        /// <summary>
        /// Peeks at the first byte as the SPDU type without consuming it. Returns SpduType.invalid
        /// and adds an error note when the list is empty.
        /// </summary>
        public static SpduType GetType(ref string message, List<byte> data)
        {
            if (data.Count == 0)
            {
                message = string.Format("{0}: Не возможно разобрать тип (отсутствует)", message);
                return SpduType.invalid;
            }
            return (SpduType)data[0];
        }

        /// <summary>
        /// Returns the content bytes of the first User Data group, or an empty list when there is
        /// none.
        /// </summary>
        public List<byte> GetUserInformation()
        {
            List<UserData> userData = (from p in PgiUnits where p.identificator == SpduPiPgi.PGI_UserData select (UserData)p).ToList();
            if (userData.Count > 0)
            {
                return userData.First().GetContentBytes();
            }
            else
            {
                return new List<byte>();
            }
        }

        /// <summary>
        /// GetPGI and GetPI return the first unit with the given identifier, or null when none
        /// matches; later units with the same identifier are never reached.
        /// </summary>
        protected PGI GetPGI(SpduPiPgi identificator)
        {
            List<PGI> pgi = PgiUnits.Where(p => p.identificator == identificator).ToList();
            return pgi.Count > 0 ? pgi.First() : null;
        }

        protected PI GetPI(SpduPiPgi identificator)
        {
            List<PI> pi = PiUnits.Where(p => p.identificator == identificator).ToList();
            return pi.Count > 0 ? pi.First() : null;
        }

        /// <summary>
        /// These accessors look up the group and return null if it is absent; otherwise they ask
        /// the group for its PI of the given kind. ParsePgiConnectionIdentifierPI only validates
        /// and skips the PIs inside this group and does not store them in any list.
        /// </summary>
        public CalledSSuserRef connectionIdentifierCalledSSuserRef
        {
            get { return (ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier) == null ? null : (CalledSSuserRef)((ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier)).GetPI(SpduPiPgi.PI_CalledSSuserRef); }
        }

        public CommonReference connectionIdentifierCommonReference
        {
            get { return (ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier) == null ? null : (CommonReference)((ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier)).GetPI(SpduPiPgi.PI_CommonReference); }
        }

        public AdditionalRefInfo connectionIdentifierAdditionalRefInfo
        {
            get { return (ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier) == null ? null : (AdditionalRefInfo)((ConnectionIdentifier)GetPGI(SpduPiPgi.PGI_ConnectionIdentifier)).GetPI(SpduPiPgi.PI_AdditionalRefInfo); }
        }

        /// <summary>
        /// ParsePgiConnectOrAcceptItemPI places the Protocol Options and Version Number PIs it
        /// parses into this group's own PiUnits.
        /// </summary>
        public ProtocolOptions connectOrAcceptItemProtocolOptions
        {
            get { return (ConnectOrAcceptItem)GetPGI(SpduPiPgi.PGI_ConnectOrAcceptItem) == null ? null : (ProtocolOptions)((ConnectOrAcceptItem)GetPGI(SpduPiPgi.PGI_ConnectOrAcceptItem)).GetPI(SpduPiPgi.PI_ProtocolOptions); }
        }

        public VersionNumber connectOrAcceptItemCommonReference
        {
            get { return (ConnectOrAcceptItem)GetPGI(SpduPiPgi.PGI_ConnectOrAcceptItem) == null ? null : (VersionNumber)((ConnectOrAcceptItem)GetPGI(SpduPiPgi.PGI_ConnectOrAcceptItem)).GetPI(SpduPiPgi.PI_VersionNumber); }
        }

        /// <summary>
        /// These accessors search only the top-level PiUnits, so the same PI kinds nested inside a
        /// group are not found here.
        /// </summary>
        public TransportDisconnect transportDisconnect { get { return (TransportDisconnect)GetPI(SpduPiPgi.PI_TransportDisconnect); } }

        public SessionUserRequirements sessionRequirements { get { return (SessionUserRequirements)GetPI(SpduPiPgi.PI_SessionRequirements); } }

        public VersionNumber versionNumber { get { return (VersionNumber)GetPI(SpduPiPgi.PI_VersionNumber); } }

        public EnclosureItem enclosureItem { get { return (EnclosureItem)GetPI(SpduPiPgi.PI_EnclosureItem); } }

        public ReasonCode reasonCode { get { return (ReasonCode)GetPI(SpduPiPgi.PI_ReasonCode); } }

        /// <summary>
        /// Example: a single unit encoding to 4 bytes yields the type byte, 04, those 4 bytes, then
        /// the user information field. A 300-byte body would get the three-byte length FF 01 2C
        /// instead.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> content = new List<byte>();
            List<byte> value = new List<byte>();
            content.Add((byte)Type);
            //объеденеие единица сериализации PGI и PI, и сортировка по identificator
            List<IPiPgi> Pi = new List<IPiPgi>();
            foreach (PGI item in PgiUnits)
            {
                Pi.Add(item);
            }
            foreach (PI item in PiUnits)
            {
                Pi.Add(item);
            }
            // Wire order depends only on identifier values, not on the order of PgiUnits or
            // PiUnits. OrderBy is stable, so units with equal identifiers keep their list order.
            Pi = Pi.OrderBy(u => u.identificator).ToList();
            foreach (var item in Pi)
            {
                value.AddRange(item.GetBytes());
            }
            // The length counts only the unit bytes. UserInformationField is appended after it and
            // lies outside the declared length, which is how Parse separates the two.
            content.AddRange(Session.SetLength((ushort)value.Count));
            content.AddRange(value);
            content.AddRange(UserInformationField);
            return content;
        }

        /// <summary>
        /// The top-level PI parse helpers add through this hook, so a subclass can override it to
        /// store or filter PIs differently. PIs nested in Connect/Accept Item bypass it.
        /// </summary>
        protected virtual void AddPiUnit(PI piUnit)
        {
            PiUnits.Add(piUnit);
        }
        //метод нужен, что-бы обработать приходящие pgi/pi которые не поддерживаются 
        protected void UnPackUnSupportPgiPi(ref List<byte> data)
        {
            // Skips one unit (identifier byte, length field and value) without interpreting it.
            // For example, an identifier followed by 02 AA BB removes four bytes. A declared
            // length past the end empties the list, which ends any loop over it.
            byte count = 0;
            UInt16 length = Session.GetLength(ref count, data.Skip(1).ToList());
            data = data.Skip(1 + count + length).ToList();
        }

        /// <summary>
        /// Accepts every identifier; subclasses override this to reject units not allowed in their
        /// SPDU type.
        /// </summary>
        protected virtual bool IsValidPgiPi(SpduPiPgi identificator)
        {
            return true;
        }

        /// <summary>
        /// Only these three PIs may appear inside a Connection Identifier group; any other
        /// identifier makes ParsePgiConnectionIdentifierPI fail.
        /// </summary>
        protected virtual bool IsValidConnectionIdentifierPI(SpduPiPgi identificator)
        {
            if (identificator == SpduPiPgi.PI_CalledSSuserRef) return true;
            if (identificator == SpduPiPgi.PI_CommonReference) return true;
            if (identificator == SpduPiPgi.PI_AdditionalRefInfo) return true;
            return false;
        }

        /// <summary>
        /// ConnectionIdentifier.Parse consumes the group from data, and the group is added to
        /// PgiUnits only when that succeeds.
        /// </summary>
        protected bool ParseConnectionIdentifier(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PGI Connection Identifier", message);
            ConnectionIdentifier pgi = new ConnectionIdentifier();
            if (!pgi.Parse(ref message, ref data))
            {
                return false;
            }
            PgiUnits.Add(pgi);
            return true;
        }

        protected virtual bool ParsePgiConnectionIdentifierPI(ref string message, ref List<byte> data)
        {
            if (!ParseConnectionIdentifier(ref message, ref data))
            {
                return false;
            }
            // Walks the group's value bytes PI by PI, skipping each allowed PI by its length, so
            // none is kept. Reassigning buffer produces new lists and leaves the group's Value as
            // it was.
            List<byte> buffer = PgiUnits.Last().Value;
            while (buffer.Count > 0)
            {
                SpduPiPgi spduPiPgiType = (SpduPiPgi)buffer[0];
                if (!IsValidConnectionIdentifierPI(spduPiPgiType))
                {
                    message = string.Format("{0}: Найден недопустимый PI - '{1}', в PGI 'Connection Identifier'", message, spduPiPgiType);
                    return false;
                }

                switch (spduPiPgiType)
                {
                    case SpduPiPgi.PI_CalledSSuserRef:
                        UnPackUnSupportPgiPi(ref buffer);
                        break;
                    case SpduPiPgi.PI_CommonReference:
                        UnPackUnSupportPgiPi(ref buffer);
                        break;
                    case SpduPiPgi.PI_AdditionalRefInfo:
                        UnPackUnSupportPgiPi(ref buffer);
                        break;
                    default:
                        UnPackUnSupportPgiPi(ref buffer);
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Of these five PIs, only Protocol Options and Version Number are decoded; the other three
        /// are skipped by length.
        /// </summary>
        protected virtual bool IsValidConnectOrAcceptItemPI(SpduPiPgi identificator)
        {
            if (identificator == SpduPiPgi.PI_ProtocolOptions) return true;
            if (identificator == SpduPiPgi.PI_TSDU_MaximumSize) return true;
            if (identificator == SpduPiPgi.PI_VersionNumber) return true;
            if (identificator == SpduPiPgi.PI_InitialSerialNumber) return true;
            if (identificator == SpduPiPgi.PI_TokenSettingItem) return true;
            return false;
        }

        protected bool ParseConnectOrAcceptItem(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PGI Connect/Accept Item", message);
            ConnectOrAcceptItem pgi = new ConnectOrAcceptItem();
            if (!pgi.Parse(ref message, ref data))
            {
                return false;
            }
            PgiUnits.Add(pgi);
            return true;
        }

        /// <summary>
        /// Like the other single-unit helpers below, this appends a breadcrumb, parses one PI from
        /// the front of data and keeps it only on success.
        /// </summary>
        protected bool ParseProtocolOptions(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Protocol Options", message);
            ProtocolOptions pi = new ProtocolOptions();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected bool ParseVersionNumber(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Version Number", message);
            VersionNumber pi = new VersionNumber();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected virtual bool ParsePgiConnectOrAcceptItemPI(ref string message, ref List<byte> data)
        {
            if (!ParseConnectOrAcceptItem(ref message, ref data))
            {
                return false;
            }
            // Unlike Connection Identifier, the Protocol Options and Version Number PIs found here
            // go into the group's own PI list, so GetBytes writes them once, inside the group.
            List<byte> buffer = PgiUnits.Last().Value;
            // Any PiUnits the group held after its own Parse are replaced by this fresh list,
            // which groupPiUnits also refers to.
            List<PI> groupPiUnits = PgiUnits.Last().PiUnits = new List<PI>();
            while (buffer.Count > 0)
            {
                SpduPiPgi spduPiPgiType = (SpduPiPgi)buffer[0];
                if (!IsValidConnectOrAcceptItemPI(spduPiPgiType))
                {
                    message = string.Format("{0}: Найден недопустимый PI - '{1}', в PGI 'Connect/Accept Item'", message, spduPiPgiType);
                    return false;
                }

                switch (spduPiPgiType)
                {
                    case SpduPiPgi.PI_ProtocolOptions:
                        message = string.Format("{0}->PI Protocol Options", message);
                        ProtocolOptions protocolOptions = new ProtocolOptions();
                        if (!protocolOptions.Parse(ref message, ref buffer))
                        {
                            return false;
                        }
                        groupPiUnits.Add(protocolOptions);
                        break;
                    case SpduPiPgi.PI_VersionNumber:
                        message = string.Format("{0}->PI Version Number", message);
                        VersionNumber versionNumber = new VersionNumber();
                        if (!versionNumber.Parse(ref message, ref buffer))
                        {
                            return false;
                        }
                        groupPiUnits.Add(versionNumber);
                        break;
                    default:
                        UnPackUnSupportPgiPi(ref buffer);
                        break;
                }
            }
            return true;
        }

        protected bool ParsePiTransportDisconnect(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Transport Disconnect", message);
            TransportDisconnect pi = new TransportDisconnect();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        /// <summary>
        /// The parameterless constructor leaves the list empty, so after parsing it holds only the
        /// bits actually set, not the five defaults.
        /// </summary>
        protected bool ParsePiSessionRequirements(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Session Requirements", message);
            SessionUserRequirements pi = new SessionUserRequirements();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected bool ParsePiVersionNumber(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Version Number", message);
            VersionNumber pi = new VersionNumber();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected bool ParsePiReflectParameterValues(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI ReflectParameterValues", message);
            ReflectParameterValues pi = new ReflectParameterValues();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected bool ParsePiReasonCode(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PI Reason Code", message);
            ReasonCode pi = new ReasonCode();
            if (!pi.Parse(ref message, ref data))
            {
                return false;
            }
            AddPiUnit(pi);
            return true;
        }

        protected bool ParsePgiUserData(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->PGI UserData", message);
            UserData pgi = new UserData();
            if (!pgi.Parse(ref message, ref data))
            {
                return false;
            }
            PgiUnits.Add(pgi);
            return true;
        }

        virtual protected bool ParsePgiPi(ref string message, ref List<byte> data)
        {
            //сохраняем значение message без приписки для имен блоков
            //далее с другим именем блока, message снова будет считываться из начального состояния
            //таким образом будет избегнуто множество вложенных имен PGI/PI
            string mem = message;
            while (data.Count > 0)
            {
                message = mem;
                // Each branch must remove its unit from the front of data; otherwise the loop
                // would read the same identifier again. Unknown identifiers fall through to the
                // default branch and are skipped by length.
                SpduPiPgi spduPiPgiType = (SpduPiPgi)data[0];
                if (!IsValidPgiPi(spduPiPgiType))
                {
                    message = string.Format("{0}: Найден недопустимый PGI/PI - {1}", message, spduPiPgiType);
                    return false;
                }

                switch (spduPiPgiType)
                {
                    //Group
                    case SpduPiPgi.PGI_ConnectionIdentifier:
                        if (!ParsePgiConnectionIdentifierPI(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PGI_ConnectOrAcceptItem:
                        if (!ParsePgiConnectOrAcceptItemPI(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    //Parameter
                    case SpduPiPgi.PI_TransportDisconnect:
                        if (!ParsePiTransportDisconnect(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PI_SessionRequirements:
                        if (!ParsePiSessionRequirements(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PI_VersionNumber:
                        if (!ParsePiVersionNumber(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PI_ReflectParameterValues:
                        if (!ParsePiReflectParameterValues(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PI_ReasonCode:
                        if (!ParsePiReasonCode(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    case SpduPiPgi.PGI_UserData:
                        if (!ParsePgiUserData(ref message, ref data))
                        {
                            return false;
                        }
                        break;
                    default:
                        UnPackUnSupportPgiPi(ref data);
                        break;
                }
            }
            return true;
        }

        virtual public bool Parse(ref string message, ref List<byte> data)
        {
            //чтение типа
            //проверяем наличие байта типа
            if (data == null || data.Count == 0)
            {
                message = string.Format("{0}: Не возможно разобрать тип (отсутствует)", message);
                return false;
            }
            // The type is taken from the first byte before the length field is read.
            Type = (SpduType)data[0];
            //чтение длины только одного SPDU
            byte count = 0;
            // Example: bytes T 03 x y z u v give count 1 and length 3, so the body is x y z, and u
            // v become UserInformationField. A length larger than what remains simply yields a
            // shorter body, without an error.
            UInt16 length = Session.GetLength(ref count, data.Skip(1).ToList());
            // From here on, the caller's data holds everything past the type and length field,
            // including the body.
            data = data.Skip(1 + count).ToList();
            UserInformationField = data.Skip(length).ToList();
            List<byte> buffer = data.Take(length).ToList();
            // Units are appended to the existing lists, so parsing into an instance that already
            // has units keeps those units too.
            if (!ParsePgiPi(ref message, ref buffer))
            {
                return false;
            }
            return true;
        }
    }
}
