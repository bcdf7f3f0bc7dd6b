using System;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// HWYE - Harmonic Wye value.
    /// It contains harmonic arrays of physical quantities, 
    /// such as phase currents, phase to phase voltages and so on
    /// </summary>
    public class HWYE : CDC
    {
        /// <summary>
        /// This value identifies the harmonic wye class and must stay consistent with the per-phase
        /// arrays below.
        /// </summary>
        public override tCDCEnum cdc
        {
            get
            {
                return tCDCEnum.HWYE;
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
        /// Name: phsAHar
        /// Type: AnalogueValue_ST
        /// Condition: M
        /// </summary>
        public ARRAY phsAHar { get; set; }
        
        /// <summary>
        /// Name: phsBHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY phsBHar { get; set; }

        /// <summary>
        /// Name: phsCHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY phsCHar { get; set; }

        /// <summary>
        /// Name: neutHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY neutHar { get; set; }
    
        /// <summary>
        /// Name: netHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY netHar { get; set; }
    
        /// <summary>
        /// Name: resHar
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>
        public ARRAY resHar { get; set; }
       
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
        public DA_WYE_angRef angRef { get; set; }
       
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
        /// The node defaults to not mandatory and isExLN = false.
        /// </summary>
        public HWYE(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }

        public HWYE(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }

        /// <summary>
        /// The attribute objects must exist before Init, because InitNodes adds these instances
        /// directly as children.
        /// </summary>
        public HWYE(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // Only phsAHar is built with true. The other arrays are built with false, matching
            // their O conditions.
            this.phsAHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsAHar", true);
            this.phsBHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBHar", false);
            this.phsCHar = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCHar", false);
            // neutHar, netHar and resHar are constructed here, but InitNodes adds none of them to
            // Nodes in either edition.
            this.neutHar = new ARRAY(this, TypeFunctionalConstrain.MX, "neutHar", false);
            this.netHar = new ARRAY(this, TypeFunctionalConstrain.MX, "netHar", false);
            this.resHar = new ARRAY(this, TypeFunctionalConstrain.MX, "resHar", false);
            // The CF values are flagged dchg so that configuration changes are marked as data
            // changes. units is built without the flag.
            this.numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            this.numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            this.evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units");
            // angRef uses the wye-specific angle-reference type, not the delta type that HDEL
            // uses.
            this.angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            this.smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
            this.frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true) { dchg = true };
            this.hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef") { dchg = true };
            this.rmsCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The EX attributes are always constructed. Their usability is set in InitNodes from
            // the extension flags.
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs last, so every attribute that InitNodes lists already exists.
            this.Init();
        }

        /// <summary>
        /// Init the Node list
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first keeps the list free of duplicates when InitNodes runs again after an
            // edition change.
            this.Nodes.Clear();

            // The OsmgCFd edition adds q, t and units. The other edition drops these three and
            // keeps the rest in the same order.
            if (Edition == tCDCSDIEdition.OsmgCFd)
            {
                // The extension attributes stay in the list either way, and are only marked
                // unavailable when the node is not an extension.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                // The Add order defines the order of the children in the tree.
                this.Nodes.Add(q);
                this.Nodes.Add(t);
                this.Nodes.Add(phsAHar);
                this.Nodes.Add(phsBHar);
                this.Nodes.Add(phsCHar);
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
                // This repeats the availability rule so that the flags are current in either
                // edition.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                this.Nodes.Add(phsAHar);
                this.Nodes.Add(phsBHar);
                this.Nodes.Add(phsCHar);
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
        /// This is the constructor's entry point for building the child list.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// The children are rebuilt so that the edition-specific attribute set takes effect
        /// immediately.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
   }
}
