using System;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// SAV - Sampled Analogue value
    /// </summary>
    public class SAV : CDC
    {
        public override tCDCEnum cdc
        {
            get
            {
                // This value identifies the sampled analogue value class. Its attribute set does
                // not depend on the edition.
                return tCDCEnum.SAV;
            }
        }

        /// <summary>
        /// 
        /// Name: instMag
        /// Type: AnalogueValue_ST
        /// Condition: M
        /// </summary>                
        public AnalogueValue instMag { get; set; }

        /// <summary>
        /// 
        /// Name: q
        /// Type: PACKED_LIST
        /// Condition: M
        /// </summary>                
        public DA_Quality q { get; set; }

        /// <summary>
        /// 
        /// Name: t
        /// Type: Timestamp
        /// Condition: M
        /// </summary>                
        public DA_TimeStamp t { get; set; }
        
        /// <summary>
        /// Name: units
        /// Type: Unit
        /// Condition: O
        /// </summary>
        public Unit units { get; set; }

        /// <summary>
        /// 
        /// Name: sVC
        /// Type: ScaledValueConfig_ST
        /// Condition: O
        /// </summary>                
        public ScaledValueConfig sVC { get; set; }
        
        /// <summary>
        /// 
        /// Name: min
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>                
        public AnalogueValue min { get; set; }

        /// <summary>
        /// 
        /// Name: max
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>                
        public AnalogueValue max { get; set; }

        /// <summary>
        /// Name: d
        /// Type: VISIBLE_STRING255
        /// Condition: O
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// Name: dU
        /// Type: UNICODE_STRING255
        /// Condition: O
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// 
        /// Name: cdcNs
        /// Type: VISIBLE_STRING255
        /// Condition: EX
        /// </summary>                
        public DA_VISIBLE_STRING cdcNs { get; set; }
       
        /// <summary>
        /// 
        /// Name: cdcName
        /// Type: VISIBLE_STRING255
        /// Condition: EX
        /// </summary>                
        public DA_VISIBLE_STRING cdcName { get; set; }
       
        /// <summary>
        /// 
        /// Name: dataNs
        /// Type: VISIBLE_STRING255
        /// Condition: EX
        /// </summary>                
        public DA_VISIBLE_STRING dataNs { get; set; }

        #region "CLASS CONSTRUCTORS"

        /// <summary>
        /// Constructor for SAV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param> 
        /// <param name="name">CDC Name field</param>
        public SAV(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }

        /// <summary>
        /// Constructor for SAV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public SAV(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }

        /// <summary>
        /// Constructor for SAV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public SAV(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // instMag is built with true, matching its M condition. Here q is also flagged qchg.
            this.instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag", true);
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            // t is built without true, although its property comment lists condition M.
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t");
            // units, sVC, min and max are CF values flagged dchg, so changes to them are marked as
            // data changes.
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            this.sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            this.min = new AnalogueValue(this, TypeFunctionalConstrain.CF, "min") { dchg = true };
            this.max = new AnalogueValue(this, TypeFunctionalConstrain.CF, "max") { dchg = true };
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The EX attributes are always built, and their availability is set in InitNodes.
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs last, so every listed attribute already exists.
            this.Init();
        }

        #endregion

        /// <summary>
        /// Init the Node list
        /// </summary>
        public override void InitNodes()
        {
            // There is no edition branch here: the availability is set once, before the single
            // child list is built.
            this.cdcNs.IsUnAvailable = !this.IsExCDC;
            this.cdcName.IsUnAvailable = !this.IsExCDC;
            this.dataNs.IsUnAvailable = !this.IsExData;

            // Clearing first keeps repeated calls from duplicating children.
            this.Nodes.Clear();

            // Every attribute is always listed, in this order, whatever the edition.
            this.Nodes.Add(instMag);
            this.Nodes.Add(q);
            this.Nodes.Add(t);

            this.Nodes.Add(units);
            this.Nodes.Add(sVC);
            this.Nodes.Add(min);
            this.Nodes.Add(max);

            this.Nodes.Add(d);
            this.Nodes.Add(dU);

            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }

        /// <summary>
        /// This is the constructor's entry point for building the child list.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// This override does nothing, so an edition change leaves the existing child list as it
        /// is.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
