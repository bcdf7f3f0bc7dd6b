using System;
using System.Linq;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// Header: Description
    /// Desc: MV - Measured value
    /// Measurement information that is derived from an instantaneous value 
    /// for example measured by an A/D converter.

    /// <summary>
    /// Class Name: MV
    /// Custom class of TYPE MV
    /// </summary> 
    public class MV : CDC
    {
        /// <summary>
        /// The enumeration value as an Enum.
        /// </summary>
        public override tCDCEnum cdc
        {
            get
            {
                // This value identifies the measured value class, which carries instMag, mag,
                // range, and substitution and blocking attributes.
                return tCDCEnum.MV;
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
        /// Name: mag
        /// Type: AnalogueValue_ST
        /// Condition: M
        /// </summary>                
        public AnalogueValue mag { get; set; }

        /// <summary>
        /// 
        /// Name: range
        /// Type: Enum_RANGE_KIND
        /// Condition: M
        /// </summary>                
        public DA_range range { get; set; }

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
        /// Name: subEna
        /// Type: BOOLEAN
        /// Condition: O
        /// </summary>                
        public DA_BOOLEAN subEna { get; set; }
        
        /// <summary>
        /// 
        /// Name: subMag
        /// Type: AnalogueValue_ST
        /// Condition: O
        /// </summary>                
        public AnalogueValue subMag { get; set; }

        /// <summary>
        /// 
        /// Name: subQ
        /// Type: PACKED_LIST
        /// Condition: O
        /// </summary>                
        public DA_Quality subQ { get; set; }
        
        /// <summary>
        /// 
        /// Name: subID
        /// Type: VISIBLE_STRING255
        /// Condition: O
        /// </summary>                
        public DA_VISIBLE_STRING subID { get; set; }
        
        /// <summary>
        /// 
        /// Name: blkEna
        /// Type: BOOLEAN
        /// Condition: BL
        /// </summary>                
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// 
        /// Name: units
        /// Type: Unit
        /// Condition: O
        /// </summary>                
        public Unit units { get; set; }
       
        /// <summary>
        /// 
        /// Name: db
        /// Type: INT32U
        /// Condition: O
        /// </summary>                
        public DA_INT32U db { get; set; }
       
        /// <summary>
        /// 
        /// Name: zeroDb
        /// Type: INT32U
        /// Condition: O
        /// </summary>                
        public DA_INT32U zeroDb { get; set; }

        /// <summary>
        /// 
        /// Name: sVC
        /// Type: ScaledValueConfig_ST
        /// Condition: O
        /// </summary>                
        public ScaledValueConfig sVC { get; set; }

        /// <summary>
        /// 
        /// Name: rangeC
        /// Type: RangeConfig_ST
        /// Condition: O
        /// </summary>                
        public RangeConfig rangeC { get; set; }

        /// <summary>
        /// 
        /// Name: smpRate
        /// Type: INT32U
        /// Condition: O
        /// </summary>                
        public DA_INT32U smpRate { get; set; }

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
        /// Constructor for MV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param> 
        /// <param name="name">CDC Name field</param>
        public MV(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }

        /// <summary>
        /// Constructor for MV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public MV(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }

        /// <summary>
        /// Constructor for MV
        /// </summary>
        /// <param name="parentNode">Parent node of this node</param>
        /// <param name="name">CDC Name field</param>
        /// <param name="mandatory">True if this item is mandatory</param>
        public MV(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // instMag is built without true, although its property comment lists condition M. mag
            // is the value built with true.
            this.instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag");
            // mag is flagged with both dchg and dupd, so it reports data changes and data updates.
            // It is the only attribute here with dupd.
            this.mag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mag", true) { dchg = true, dupd = true };
            this.range = new DA_range(this, TypeFunctionalConstrain.MX, "range") { dchg = true };
            // q carries qchg, so a change in quality is signalled separately from a value change.
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // The substitution attributes use the SV constraint and carry no trigger flags.
            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            this.subMag = new AnalogueValue(this, TypeFunctionalConstrain.SV, "subMag");
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            // blkEna uses the BL constraint, and InitNodes lists it only outside the OsmgCFd
            // edition.
            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            // All of these CF attributes carry dchg, so changes to deadbands, scaling and range
            // configuration are marked as data changes.
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            this.db = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
            this.zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb") { dchg = true };
            this.sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            this.rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC") { dchg = true };
            this.smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The EX attributes are always built, and InitNodes sets their availability from the
            // extension flags.
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must come after all the assignments, because InitNodes adds these instances as
            // children.
            this.Init();
        }

        #endregion

        /// <summary>
        /// Init the Node list
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first allows InitNodes to run again without duplicating children.
            this.Nodes.Clear();

            // Unlike the harmonic classes, MV lists q, t and units in both editions. The only
            // difference between the branches is blkEna, which is added only in the non-OsmgCFd
            // branch.
            if (Edition == tCDCSDIEdition.OsmgCFd)
            {
                // The extension attributes stay listed and are marked unavailable unless IsExCDC
                // or IsExData is set.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                // The Add order sets the child order: values first, then substitution, then
                // configuration and description.
                this.Nodes.Add(instMag);
                this.Nodes.Add(mag);
                this.Nodes.Add(range);
                this.Nodes.Add(q);
                this.Nodes.Add(t);

                this.Nodes.Add(subEna);
                this.Nodes.Add(subMag);
                this.Nodes.Add(subQ);
                this.Nodes.Add(subID);

                this.Nodes.Add(units);
                this.Nodes.Add(db);
                this.Nodes.Add(zeroDb);
                this.Nodes.Add(sVC);
                this.Nodes.Add(rangeC);
                this.Nodes.Add(smpRate);
                this.Nodes.Add(d);
                this.Nodes.Add(dU);
                this.Nodes.Add(cdcNs);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
            else
            {
                // This repeats the availability rule so that the flags are correct for this
                // edition too.
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                this.Nodes.Add(instMag);
                this.Nodes.Add(mag);
                this.Nodes.Add(range);
                this.Nodes.Add(q);
                this.Nodes.Add(t);

                this.Nodes.Add(subEna);
                this.Nodes.Add(subMag);
                this.Nodes.Add(subQ);
                this.Nodes.Add(subID);
                // blkEna appears only in this edition branch, between subID and units.
                this.Nodes.Add(blkEna);

                this.Nodes.Add(units);
                this.Nodes.Add(db);
                this.Nodes.Add(zeroDb);
                this.Nodes.Add(sVC);
                this.Nodes.Add(rangeC);
                this.Nodes.Add(smpRate);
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
        /// Rebuilding on an edition change adds or removes blkEna to match the current edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
