/*
 * Builds the attribute tree of a BCR data object for the configuration view. The constructor
 * creates every data attribute object once, each tagged with a functional constraint and some with
 * trigger flags, and then calls Init, which runs InitNodes to fill Nodes. InitNodes chooses which
 * of those objects appear in Nodes according to Edition, using 32-bit counter values under ed1 and
 * 64-bit ones otherwise, and it recomputes the availability of the extension attributes.
 * UpdateEditionCurrentNode repeats that rebuild, and EnableDependentNodes keeps the frVal, frTm,
 * frEna, strTm, frPd and frRs group enabled or disabled together.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    using System.Collections.Generic;
    using System.Linq;
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Базовая нода BCR
    /// </summary>    
    public class BCR : CDC
    {
        /// <inheritdoc/>
        public override tCDCEnum cdc
        {
            // Fixed CDC kind reported by every instance, whatever Edition holds.
            get
            {
                return tCDCEnum.BCR;
            }
        }

        /// <summary>
        /// actVal - 5.3. 7.2.2.1
        /// </summary>       
        public DA_INT32 actVal { get; set; }

        /// <summary>
        /// actVal_ed2_0 - 5.3. 7.2.2.1
        /// </summary>       
        public DA_INT64 actVal_ed2_0 { get; set; }

        /// <summary>
        /// frVal - 5.3. 7.2.2.1
        /// </summary>       
        public DA_INT32 frVal { get; set; }

        /// <summary>
        /// frVal_ed2_0 - 5.3. 7.2.2.1
        /// </summary>       
        public DA_INT64 frVal_ed2_0 { get; set; }

        /// <summary>
        /// frTm - 5.3. 7.2.2.1
        /// </summary>       
        public DA_TimeStamp frTm { get; set; }

        /// <summary>
        /// q - 5.3. 7.2.2.1
        /// </summary>       
        public DA_Quality q { get; set; }

        /// <summary>
        /// t - 5.3. 7.2.2.1
        /// </summary>       
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// units - 5.3. 7.2.2.1
        /// </summary>       
        public Unit units { get; set; }        

        /// <summary>
        /// pulsQty - 5.4. 7.2.3.1
        /// </summary>       
        public DA_FLOAT32 pulsQty { get; set; }

        /// <summary>
        /// frEna - 5.6. 7.3.2.1
        /// </summary>       
        public DA_BOOLEAN frEna { get; set; }

        /// <summary>
        /// strTm - 5.6. 7.3.2.1
        /// </summary>       
        public DA_TimeStamp strTm { get; set; }

        /// <summary>
        /// frPd - 5.6. 7.3.2.1
        /// </summary>       
        public DA_INT32 frPd { get; set; }

        /// <summary>
        /// frRs - 5.6. 7.3.2.1
        /// </summary>       
        public DA_BOOLEAN frRs { get; set; }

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
        public BCR(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        public BCR(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode">Родительскаякомпонента</param>
        /// <param name="name">Имя</param>
        /// <param name="mandatory">является ли обязательным</param>
        /// <param name="isExLN">ExLN</param>
        public BCR(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Both actVal and actVal_ed2_0 carry the name "actVal", and both frVal objects carry
            // "frVal". All of them are created up front, so InitNodes can switch between the INT32
            // and INT64 forms without rebuilding, and only one of each pair is ever placed in
            // Nodes.
            this.actVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "actVal", true) { dchg = true };
            this.actVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "actVal", true) { dchg = true };
            this.frVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "frVal");
            this.frVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "frVal") { dupd = true };
            this.frTm = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "frTm");
            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            this.pulsQty = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "pulsQty", true) { dchg = true };
            this.frEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frEna") { dchg = true };
            this.strTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "strTm") { dchg = true };
            this.frPd = new DA_INT32(this, TypeFunctionalConstrain.CF, "frPd") { dchg = true };
            this.frRs = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frRs") { dchg = true };
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must run after all the assignments because InitNodes dereferences cdcNs,
            // cdcName and dataNs and adds every attribute to Nodes; called any earlier, it would
            // meet null references.
            this.Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            // Clearing first makes InitNodes repeatable, so each call from Init or
            // UpdateEditionCurrentNode leaves one entry per chosen attribute instead of appending
            // duplicates.
            this.Nodes.Clear();
            // ed1 lists the INT32 actVal and frVal, and any other Edition value falls to default
            // and lists the INT64 variants instead. Apart from that swap, both branches add the
            // same sixteen attributes in the same order, and that order becomes the order of
            // Nodes.
            switch (Edition)
            {
                case EditionEnum.ed1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. These flags
                    // are recomputed on every rebuild, so they reflect the values current at the
                    // last InitNodes call, and the three attributes stay in Nodes either way.
                    this.cdcNs.IsUnAvailable = !this.IsExCDC;
                    this.cdcName.IsUnAvailable = !this.IsExCDC;
                    this.dataNs.IsUnAvailable = !this.IsExData;
                    this.Nodes.Add(this.actVal);
                    this.Nodes.Add(this.frVal);
                    this.Nodes.Add(this.frTm);
                    this.Nodes.Add(this.q);
                    this.Nodes.Add(this.t);
                    this.Nodes.Add(this.units);
                    this.Nodes.Add(this.pulsQty);
                    this.Nodes.Add(this.frEna);
                    this.Nodes.Add(this.strTm);
                    this.Nodes.Add(this.frPd);
                    this.Nodes.Add(this.frRs);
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
                    this.Nodes.Add(this.actVal_ed2_0);
                    this.Nodes.Add(this.frVal_ed2_0);
                    this.Nodes.Add(this.frTm);
                    this.Nodes.Add(this.q);
                    this.Nodes.Add(this.t);
                    this.Nodes.Add(this.units);
                    this.Nodes.Add(this.pulsQty);
                    this.Nodes.Add(this.frEna);
                    this.Nodes.Add(this.strTm);
                    this.Nodes.Add(this.frPd);
                    this.Nodes.Add(this.frRs);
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
        /// Re-runs InitNodes so that Nodes and the availability flags match the current Edition and
        /// extension flags; for example, moving from ed1 to another edition replaces the INT32
        /// actVal entry with actVal_ed2_0.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }

        /// <summary>
        /// Keeps the frVal, frTm, frEna, strTm, frPd and frRs group in step: when node is one of
        /// them, every other group member present in Nodes whose Enable differs from value is set
        /// to value. Matching is by Name, so it works with either frVal variant. For example, node
        /// frEna with value false disables frVal, frTm, strTm, frPd and frRs, while a node named q
        /// changes nothing.
        /// </summary>
        public override void EnableDependentNodes(ModelNode node, bool value)
        {
            List<ModelNode> dependencies = Nodes.Where(n => n.Name == "frVal" || n.Name == "frTm" || n.Name == "frEna" || n.Name == "strTm" || n.Name == "frPd" || n.Name == "frRs").ToList();

            // Only entries already in Nodes are touched, and node itself is left as it is because
            // the assignment skips entries that share its name.
            if (dependencies.Where(n => n.Name == node.Name).ToList().Count > 0 && dependencies.Count > 0)
                dependencies.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => n.Enable = value);
        }
    }
}
