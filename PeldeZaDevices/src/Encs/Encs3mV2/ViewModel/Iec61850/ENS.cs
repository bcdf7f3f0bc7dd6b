/*
 * Builds the attribute tree of an ENS data object, whose status and substitution values are
 * enumeration attributes. The constructor gets stVal and subVal from GetENUMERATED, which picks an
 * enumeration subtype from this node's own Name, creates the remaining attributes and then calls
 * Init, which runs InitNodes to fill Nodes. InitNodes selects the attribute set by Edition,
 * omitting blkEna under ed1, and recomputes the availability of the extension attributes;
 * UpdateEditionCurrentNode repeats that rebuild.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Базовая нода ENS
    /// </summary>    
    public class ENS : CDC
    {
        /// <inheritdoc/>
        public override tCDCEnum cdc
        {
            // Fixed CDC kind reported by every instance, whatever Edition holds.
            get
            {
                return tCDCEnum.ENS;
            }
        }

        /// <summary>
        /// stVal - 5.4. 7.2.3.1
        /// </summary>       
        public DA_ENUMERATED stVal { get; set; }

        /// <summary>
        /// q - 5.4. 7.2.3.1
        /// </summary>       
        public DA_Quality q { get; set; }

        /// <summary>
        /// t - 5.4. 7.2.3.1
        /// </summary>       
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// subEna - 5.4. 7.2.3.2
        /// </summary>       
        public DA_BOOLEAN subEna { get; set; }

        /// <summary>
        /// subVal - 5.4. 7.2.3.2
        /// </summary>       
        public DA_ENUMERATED subVal { get; set; }

        /// <summary>
        /// subQ - 5.4. 7.2.3.2
        /// </summary>       
        public DA_Quality subQ { get; set; }

        /// <summary>
        /// subID - 5.4. 7.2.3.2
        /// </summary>       
        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// blkEna - 5.4. 7.2.3.2
        /// </summary>       
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// d - 5.7. 7.6.2.1
        /// </summary>        
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU - 5.7. 7.6.2.1
        /// </summary>       
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// cdcNs - 5.7. 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING cdcNs { get; set; }

        /// <summary>
        /// cdcName - 5.7. 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs - 5.7. 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        public ENS(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        public ENS(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        /// <param name="isExLN">ExLN</param>
        public ENS(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // GetENUMERATED is given this, so the enumeration type depends on this ENS node's Name
            // rather than its parent's. For example, an ENS whose Name is "Mod" gets DA_ENS_Mod
            // for both stVal and subVal.
            this.stVal = GetENUMERATED(this, TypeFunctionalConstrain.ST, "stVal", true);
            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            // subVal gets the same subtype and the same dchg and dupd flags as stVal, but it is
            // placed under SV and omits the mandatory argument, which therefore defaults to false.
            this.subVal = GetENUMERATED(this, TypeFunctionalConstrain.SV, "subVal");
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs last because InitNodes reads cdcNs, cdcName and dataNs and adds every
            // attribute to Nodes; any earlier, these would still be null.
            this.Init();
        }

        /// <summary>
        /// Maps a data object Name to the matching enumeration attribute type. The string switch is
        /// exact and case-sensitive, and a Name with no matching case, including null, falls to
        /// default and gets a plain DA_ENUMERATED. Every branch sets dchg and dupd, so the flags
        /// never depend on the Name. For example, "Beh" yields DA_ENS_Beh, while "beh" yields
        /// DA_ENUMERATED.
        /// </summary>
        private DA_ENUMERATED GetENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
        {
            DA_ENUMERATED res;
            switch (parentNode.Name)
            {
                case "AdjSt":
                    res = new DA_ENS_AdjSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "AutoRecSt":
                    res = new DA_ENS_AutoRecSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "Beh":
                    res = new DA_ENS_Beh(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "CBOpCap":
                    res = new DA_ENS_CBOpCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "EEHealth":
                    res = new DA_ENS_EEHealth(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "GnSt":
                    res = new DA_ENS_GnSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "Health":
                    res = new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                // RAMHealth, ROMHealth and TmpHealth share DA_ENS_Health with Health, so all four
                // names get the same enumeration type.
                case "RAMHealth":
                    res = new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "ROMHealth":
                    res = new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "TmpHealth":
                    res = new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "Mod":
                    res = new DA_ENS_Mod(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "PhyHealth":
                    res = new DA_ENS_PhyHealth(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "POWCap":
                    res = new DA_ENS_POWCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "SwOpCap":
                    res = new DA_ENS_SwOpCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
                case "SwTyp":
                    res = new DA_ENS_SwTyp(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;

                // Any name without its own case lands here, so supporting another specific
                // enumeration means adding a case above this branch.
                default:
                    res = new DA_ENUMERATED(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
                    break;
            }
            // res is assigned on every path, since default covers every name not listed.
            return res;
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            // Clearing first lets Init and UpdateEditionCurrentNode both call this method without
            // duplicating entries.
            this.Nodes.Clear();
            // ed1 gives twelve entries without blkEna, and any other edition takes default and
            // adds blkEna after subID, for thirteen in all. The order of the Add calls is the
            // order of Nodes.
            switch (Edition)
            {
                case EditionEnum.ed1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. The flags are
                    // recomputed on each call, and the three attributes stay listed regardless.
                    this.cdcNs.IsUnAvailable = !this.IsExCDC;
                    this.cdcName.IsUnAvailable = !this.IsExCDC;
                    this.dataNs.IsUnAvailable = !this.IsExData;
                    this.Nodes.Add(this.stVal);
                    this.Nodes.Add(this.q);
                    this.Nodes.Add(this.t);
                    this.Nodes.Add(this.subEna);
                    this.Nodes.Add(this.subVal);
                    this.Nodes.Add(this.subQ);
                    this.Nodes.Add(this.subID);
                    this.Nodes.Add(this.d);
                    this.Nodes.Add(this.dU);
                    this.Nodes.Add(this.cdcNs);
                    this.Nodes.Add(this.cdcName);
                    this.Nodes.Add(this.dataNs);
                    break;
                default:
                    this.cdcNs.IsUnAvailable = !this.IsExCDC;
                    this.cdcName.IsUnAvailable = !this.IsExCDC;
                    this.dataNs.IsUnAvailable = !this.IsExData;
                    this.Nodes.Add(this.stVal);
                    this.Nodes.Add(this.q);
                    this.Nodes.Add(this.t);
                    this.Nodes.Add(this.subEna);
                    this.Nodes.Add(this.subVal);
                    this.Nodes.Add(this.subQ);
                    this.Nodes.Add(this.subID);
                    this.Nodes.Add(this.blkEna);
                    this.Nodes.Add(this.d);
                    this.Nodes.Add(this.dU);
                    this.Nodes.Add(this.cdcNs);
                    this.Nodes.Add(this.cdcName);
                    this.Nodes.Add(this.dataNs);
                    break;

            }
        }

        /// <summary>
        /// Инициализация объекта
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// Rebuilds Nodes for the current Edition; for example, leaving ed1 brings blkEna into the
        /// list.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
