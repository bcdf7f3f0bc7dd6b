using System;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// HDEL builds harmonic arrays for the three phase-to-phase pairs, plus their shared
    /// configuration attributes. Only the attributes added in InitNodes appear as child nodes, and
    /// which ones appear depends on Edition.
    /// </summary>
    public class HDEL : CDC
    {
        /// <summary>
        /// The enumeration value as an Enum.
        /// </summary>
        public override tCDCEnum cdc
        {
            get
            {
                // This value identifies the data class, so it must stay in step with the class
                // name and its attribute set.
                return tCDCEnum.HDEL;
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
        /// Name: phsABHar
        /// Type: AnalogueValue_ST
        /// Condition: M
        /// </summary>
        public ARRAY phsABHar { get; set; }

        /// <summary>
        /// Name: phsBCHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY phsBCHar { get; set; }

        /// <summary>
        /// Name: phsCAHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY phsCAHar { get; set; }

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
        /// Name: units
        /// Type: Unit
        /// Condition: O
        /// </summary>
        public Unit units { get; set; }
        
        /// <summary>
        /// 
        /// Name: angRef
        /// Type: Tanggref_ENUM
        /// Condition: O
        /// </summary>                
        public DA_DEL_angRef angRef { get; set; }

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

        /// <summary>
        /// Uses the defaults mandatory = false and isExLN = false, so the node is optional unless a
        /// caller says otherwise.
        /// </summary>
        public HDEL(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }

        public HDEL(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }

        /// <summary>
        /// Every attribute object is created here before Init runs. InitNodes adds these properties
        /// by reference, so any attribute not created before Init would be added to Nodes as null.
        /// </summary>
        public HDEL(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // Quality and timestamp are always built, but InitNodes lists them only for the
            // OsmgCFd edition.
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // phsABHar is the one array built with true. The other two pairs are built with false,
            // matching the M and O conditions in the property comments.
            this.phsABHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsABHar", true);
            this.phsBCHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBCHar", false);
            this.phsCAHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCAHar", false);
            // The configuration values are flagged with dchg = true, so a change to any of them is
            // marked as a data change. units is the exception here and is built without the flag.
            this.numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            this.numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            this.evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units");
            this.angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            this.smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
            this.frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true) { dchg = true };
            this.hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef") { dchg = true };
            this.rmsCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            // d and dU are description texts under the DC constraint. They are listed in both
            // edition branches.
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The three EX attributes are always created, but InitNodes decides whether they are
            // usable, based on IsExCDC and IsExData.
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // The base constructor has already run at this point, so InitNodes sees the Edition
            // and extension flags the base sets up.
            this.Init();
        }

        /// <summary>
        /// Init the Node list
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first lets InitNodes be called again, on edition change, without adding
            // duplicate children.
            this.Nodes.Clear();

            // The OsmgCFd edition lists q, t and units. The other edition leaves these three out
            // but keeps the rest in the same relative order.
            if (Edition == tCDCSDIEdition.OsmgCFd)
            {
                // Availability is set in both branches, so the extension attributes stay in the
                // list and are only greyed out when the node is not an extension. cdcNs and
                // cdcName follow IsExCDC; dataNs follows IsExData.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                // The order of these Add calls is the order of the children in the tree.
                this.Nodes.Add(q);
                this.Nodes.Add(t);
                this.Nodes.Add(phsABHar);
                this.Nodes.Add(phsBCHar);
                this.Nodes.Add(phsCAHar);
                this.Nodes.Add(numHar);
                this.Nodes.Add(numCyc);
                this.Nodes.Add(evalTm);
                this.Nodes.Add(units);
                this.Nodes.Add(angRef);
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
                // This is the same availability rule as in the OsmgCFd branch. It is repeated so
                // that either edition leaves the flags current.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                this.Nodes.Add(phsABHar);
                this.Nodes.Add(phsBCHar);
                this.Nodes.Add(phsCAHar);
                this.Nodes.Add(numHar);
                this.Nodes.Add(numCyc);
                this.Nodes.Add(evalTm);
                this.Nodes.Add(angRef);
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
        /// Init is a separate entry point for building the child list, and the constructor calls it
        /// last.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// When the edition changes, the child list is rebuilt so that it matches the attribute set
        /// of the new edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
