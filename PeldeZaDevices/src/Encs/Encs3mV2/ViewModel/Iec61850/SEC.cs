/*
 * Builds the attribute tree of a SEC data object. The constructor creates the ST attributes cnt,
 * sev, t, addr and addInfo plus the description and extension attributes, then calls Init, which
 * runs InitNodes to fill Nodes. InitNodes lists the same ten attributes for every Edition and only
 * recomputes the availability of cdcNs, cdcName and dataNs, so UpdateEditionCurrentNode has
 * nothing to rebuild.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Базовая нода SEC
    /// </summary>    
    public class SEC : CDC
    {
        /// <inheritdoc/>
        public override tCDCEnum cdc
        {
            // Fixed CDC kind reported by every instance, whatever Edition holds.
            get
            {
                return tCDCEnum.SEC;
            }
        }

        /// <summary>
        /// cnt - 5.5. 7.2.2.1
        /// </summary>       
        public DA_INT32U cnt { get; set; }

        /// <summary>
        /// sev - 5.5. 7.2.2.1
        /// </summary>       
        public DA_sev sev { get; set; }

        /// <summary>
        /// t - 5.5. 7.2.2.1
        /// </summary>       
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// addr - 5.5. 7.2.2.1
        /// </summary>       
        public DA_OCTET_STRING addr { get; set; }

        /// <summary>
        /// addInfo - 5.5. 7.2.2.1
        /// </summary>       
        public DA_VISIBLE_STRING addInfo { get; set; }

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
        public SEC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        public SEC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        /// <param name="isExLN">ExLN</param>
        public SEC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only cnt carries a trigger flag, dchg; sev, t, addr and addInfo are created without
            // one.
            this.cnt = new DA_INT32U(this, TypeFunctionalConstrain.ST, "cnt", true) { dchg = true };
            this.sev = new DA_sev(this, TypeFunctionalConstrain.ST, "sev", true);
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            this.addr = new DA_OCTET_STRING(this, TypeFunctionalConstrain.ST, "addr");
            this.addInfo = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "addInfo");
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs last because InitNodes dereferences cdcNs, cdcName and dataNs and adds
            // every attribute to Nodes; any earlier, these would still be null.
            this.Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. The flags are
            // recomputed on each call, and all three stay listed whatever their value.
            this.cdcNs.IsUnAvailable = !this.IsExCDC;
            this.cdcName.IsUnAvailable = !this.IsExCDC;
            this.dataNs.IsUnAvailable = !this.IsExData;
            // Clearing first keeps repeated calls from duplicating the ten entries.
            this.Nodes.Clear();
            this.Nodes.Add(this.cnt);
            this.Nodes.Add(this.sev);
            this.Nodes.Add(this.t);
            this.Nodes.Add(this.addr);
            this.Nodes.Add(this.addInfo);
            this.Nodes.Add(this.d);
            this.Nodes.Add(this.dU);
            this.Nodes.Add(this.cdcNs);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }

        /// <summary>
        /// Инициализация объекта
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// Left empty because the attribute list does not depend on Edition. A change to IsExCDC or
        /// IsExData is applied by InitNodes, not here.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
