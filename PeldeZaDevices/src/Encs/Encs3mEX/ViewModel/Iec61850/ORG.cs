/*
 * Models a data object that reports ORG as its common data class. It is made of six DA_INT32
 * settings under the SP constraint, a purpose string and description strings under DC, and three
 * extension-namespace strings under EX. The four-argument constructor builds them all with this
 * node as parent, and then Init calls InitNodes. InitNodes sets the availability of the EX strings
 * from IsExCDC and IsExData and rebuilds Nodes in declaration order. Unlike the setting-group
 * classes, there are no SG or SE copies, and the shorter constructors pass false for the flags
 * they leave out.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ORG : CDC
    {
        #region Property

        public override tCDCEnum cdc => tCDCEnum.ORG;

        public DA_INT32 setSrcRef { get; set; }
        public DA_INT32 setTstRef { get; set; }
        public DA_INT32 setSrcCB { get; set; }
        public DA_INT32 setTstCB { get; set; }
        public DA_INT32 intAddr { get; set; }
        public DA_INT32 tstEna { get; set; }
        public DA_VISIBLE_STRING purpose { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructors

        public ORG(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public ORG(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public ORG(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // All six SP attributes are created with dchg set, whereas the setting-group classes
            // set it only on their SP copy.
            setSrcRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcRef") { dchg = true };
            setTstRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstRef") { dchg = true };
            setSrcCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcCB") { dchg = true };
            setTstCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstCB") { dchg = true };
            intAddr = new DA_INT32(this, TypeFunctionalConstrain.SP, "intAddr") { dchg = true };
            tstEna = new DA_INT32(this, TypeFunctionalConstrain.SP, "tstEna") { dchg = true };
            // purpose sits under DC alongside d and dU, and it is added to Nodes with them after
            // the six settings.
            purpose = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "purpose");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // This must come after every assignment above, since InitNodes reads each property and
            // would throw on one still null.
            Init();
        }

        #endregion

        #region Init
        public override void InitNodes()
        {
            // cdcNs and cdcName both follow IsExCDC, while dataNs follows IsExData alone, so each
            // flag can be set independently.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            
            // Clearing before adding lets InitNodes run again without leaving duplicate children.
            Nodes.Clear();

            // Children appear in Nodes in this order: the six SP settings, then the DC strings,
            // then the EX strings.
            this.Nodes.Add(setSrcRef);
            this.Nodes.Add(setTstRef);
            this.Nodes.Add(setSrcCB);
            this.Nodes.Add(setTstCB);
            this.Nodes.Add(intAddr);
            this.Nodes.Add(tstEna);
            this.Nodes.Add(purpose);
            this.Nodes.Add(Description);
            this.Nodes.Add(UnicodeDescription);
            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }
        #endregion



        #region Service
        /// <summary>
        /// It is overridden with an empty body, so calling it on this object has no effect.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}
