namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Class Name: HMV
    /// Custom class of TYPE HMV
    /// </summary> 
    public class HMV : CDC
    {
        /// Header: Description
        /// Desc: HMV - Harmonic value
        /// Component is an Harmonic. It contains physical quantity, such as phase current, 
        /// phase to phase voltage and so on

        /// <summary>
        /// The enumeration value as an Enum.
        /// </summary>
        public override tCDCEnum cdc
        {
            // The returned value marks this node as a harmonic value class, so it must stay tHMV
            // consistent with the single har array below.
            get
            {
                return tCDCEnum.HMV;
            }
        }
       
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
        /// 
        /// Name: har
        /// Type: AnalogueValue_ST
        /// Condition: M
        /// </summary>                
        public ARRAY har { get; set; }
       
        /// <summary>
        /// 
        /// Name: numHar
        /// Type: INT16U
        /// Condition: M
        /// </summary>                
        public DA_INT16U numHar { get; set; }

        /// <summary>
        /// 
        /// Name: numCyc
        /// Type: INT16U
        /// Condition: M
        /// </summary>                
        public DA_INT16U numCyc { get; set; }

        /// <summary>
        /// 
        /// Name: evalTm
        /// Type: INT16U
        /// Condition: M
        /// </summary>                
        public DA_INT16U evalTm { get; set; }

        /// <summary>
        /// 
        /// Name: units
        /// Type: Unit
        /// Condition: O
        /// </summary>                
        public Unit units { get; set; }

        /// <summary>
        /// 
        /// Name: smpRate
        /// Type: INT32U
        /// Condition: O
        /// </summary>                
        public DA_INT32U smpRate { get; set; }

        /// <summary>
        /// 
        /// Name: frequency
        /// Type: FLOAT32
        /// Condition: M
        /// </summary>                
        public DA_FLOAT32 frequency { get; set; }

        /// <summary>
        /// 
        /// Name: hvRef
        /// Type: BOOLEAN
        /// Condition: O
        /// </summary>                
        public DA_hvRef hvRef { get; set; }

        /// <summary>
        /// 
        /// Name: rmsCyc
        /// Type: INT16U
        /// Condition: O
        /// </summary>                
        public DA_INT16U rmsCyc { get; set; }

        /// <summary>
        /// 
        /// Name: d
        /// Type: VISIBLE_STRING255
        /// Condition: O
        /// </summary>                
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// 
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
        /// Constructor for HMV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param> 
        /// <param name="name">CDC Name field</param>
        public HMV(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }

        /// <summary>
        /// Constructor for HMV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public HMV(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }

        /// <summary>
        /// Constructor for HMV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public HMV(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // All attributes are created before Init runs, because InitNodes adds these exact
            // instances to Nodes. An attribute left unassigned here would end up as a null child.
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // har is the single harmonic array of this class and is built with true, as its M
            // condition says.
            this.har = new ARRAY(this, TypeFunctionalConstrain.MX, "har", true);
            // numHar, numCyc and evalTm are configuration values under CF. Each is flagged dchg,
            // so a change to it is marked as a data change.
            this.numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            this.numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            this.evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            // Unlike HDEL and HWYE, units here is also flagged dchg.
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            this.smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
            // frequency is built with true, matching its M condition. Its neighbours smpRate,
            // hvRef and rmsCyc are optional and built without it.
            this.frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true) { dchg = true };
            this.hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef") { dchg = true };
            this.rmsCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The extension attributes are always built. Whether they can be used is decided in
            // InitNodes.
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Calling Init last means the child list only ever sees attributes that have been
            // fully constructed.
            this.Init();
        }

        #endregion

        /// <summary>
        /// Init the Node list
        /// </summary>
        public override void InitNodes()
        {
            // Clearing makes repeated calls idempotent, so rebuilding on an edition change
            // replaces the children instead of appending to them.
            this.Nodes.Clear();

            // Only the OsmgCFd edition lists q, t and units. In the other edition, the list starts
            // at har.
            if (Edition == tCDCSDIEdition.OsmgCFd)
            {
                // Availability follows the extension flags: cdcNs and cdcName follow IsExCDC, and
                // dataNs follows IsExData. These attributes stay listed and are only marked
                // unavailable.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                // The Add order sets the order of the children shown in the tree.
                this.Nodes.Add(q);
                this.Nodes.Add(t);
                this.Nodes.Add(har);
                this.Nodes.Add(numHar);
                this.Nodes.Add(numCyc);
                this.Nodes.Add(evalTm);
                this.Nodes.Add(units);
                this.Nodes.Add(smpRate);
                this.Nodes.Add(frequency);
                this.Nodes.Add(hvRef);
                this.Nodes.Add(rmsCyc);
                this.Nodes.Add(d);
                this.Nodes.Add(dU);
                this.Nodes.Add(cdcNs);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
            else
            {
                // The flags are set again here so that the availability is correct whichever
                // edition is active.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                // This branch has the same order as the OsmgCFd branch, with q, t and units
                // removed.
                this.Nodes.Add(har);
                this.Nodes.Add(numHar);
                this.Nodes.Add(numCyc);
                this.Nodes.Add(evalTm);
                this.Nodes.Add(smpRate);
                this.Nodes.Add(frequency);
                this.Nodes.Add(hvRef);
                this.Nodes.Add(rmsCyc);
                this.Nodes.Add(d);
                this.Nodes.Add(dU);
                this.Nodes.Add(cdcNs);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// This is the constructor's entry point for building the child list.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// An edition change triggers a full rebuild, so the visible attributes always match the
        /// current edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
