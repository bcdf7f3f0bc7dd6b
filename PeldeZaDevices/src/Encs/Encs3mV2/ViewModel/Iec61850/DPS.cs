/*
 * Builds the attribute tree of a DPS data object. The constructor creates thirteen data attribute
 * objects under the ST, SV, BL, DC and EX functional constraints and calls Init, which runs
 * InitNodes to fill Nodes. InitNodes picks the attribute set for the current Edition, leaving
 * blkEna out under ed1, and recomputes the availability of the extension attributes;
 * UpdateEditionCurrentNode repeats that rebuild.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Базовая нода DPS
    /// </summary>    
    public class DPS : CDC
    {
        /// <inheritdoc/>
        public override tCDCEnum cdc
        {
            // Fixed CDC kind reported by every instance, whatever Edition holds.
            get
            {
                return tCDCEnum.DPS;
            }
        }

        /// <summary>
        /// stVal - 5.2, 7.2.2.1
        /// </summary>       
        public DA_Dbpos stVal { get; set; }

        /// <summary>
        /// q - 5.2, 7.2.2.1
        /// </summary>       
        public DA_Quality q { get; set; }

        /// <summary>
        /// t - 5.2, 7.2.2.1
        /// </summary>       
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// subEna - 5.2, 7.2.2.2
        /// </summary>       
        public DA_BOOLEAN subEna { get; set; }

        /// <summary>
        /// subVal - 5.2, 7.2.2.2
        /// </summary>       
        public DA_Dbpos subVal { get; set; }

        /// <summary>
        /// subQ - 5.2, 7.2.2.2
        /// </summary>       
        public DA_Quality subQ { get; set; }

        /// <summary>
        /// subID - 5.2, 7.2.2.2
        /// </summary>       
        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// blkEna - 5.2, 7.2.2.3
        /// </summary>       
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// d - 5.7, 7.6.2.1
        /// </summary>        
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU - 5.7, 7.6.2.1
        /// </summary>       
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// cdcNs - 5.7, 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING cdcNs { get; set; }

        /// <summary>
        /// cdcName - 5.7, 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs - 5.7, 7.6.2.1
        /// </summary>       
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        public DPS(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        public DPS(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        /// <param name="isExLN">ExLN</param>
        public DPS(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal carries the dchg trigger flag and q carries qchg, while t has no flag. The SV
            // attributes subEna, subVal, subQ and subID are created without flags and without the
            // trailing true argument.
            this.stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            this.subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal");
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            // blkEna is built for every edition but placed in Nodes only outside ed1, so the
            // object exists even while it is not listed.
            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs after every assignment because InitNodes reads cdcNs, cdcName and dataNs
            // and adds each attribute to Nodes; any earlier, these would still be null.
            this.Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            // Clearing first means repeated calls rebuild the list instead of duplicating its
            // entries.
            this.Nodes.Clear();
            // ed1 yields twelve entries without blkEna, and any other edition takes default and
            // yields thirteen, with blkEna inserted after subID. The order of the Add calls is the
            // order of Nodes.
            switch (Edition)
            {
                case EditionEnum.ed1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. They are
                    // recomputed on each call, and all three stay in Nodes whatever the flags say.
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
        /// Rebuilds Nodes for the current Edition; for example, switching from ed1 to another
        /// edition adds blkEna back after subID.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
