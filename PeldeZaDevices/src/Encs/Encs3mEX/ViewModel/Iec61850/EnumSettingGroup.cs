/*
 * Models a setting data object that reports ENG as its common data class. It holds one DA_INT32
 * setVal under each of the SP, SG and SE functional constraints, plus description and
 * extension-namespace strings, all with this node as parent. The four-argument constructor creates
 * the attributes and then calls Init. Init runs InitNodes, which sets the extension strings'
 * availability from IsExCDC and IsExData and rebuilds Nodes in a fixed order. The shorter
 * constructors pass false for the flags they leave out.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class EnumSettingGroup : CDC
    {
        #region Property

        public override tCDCEnum cdc => tCDCEnum.ENG;
        /// <summary>
        /// The setting value is a plain DA_INT32, with no enumeration list attached in this class.
        /// </summary>
        public DA_INT32 SP_setVal { get; set; }
        public DA_INT32 SG_setVal { get; set; }
        public DA_INT32 SE_setVal { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructors

        public EnumSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public EnumSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public EnumSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only the SP copy is created with dchg set.
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal") ;
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal") ;
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init has to follow all the assignments above, since InitNodes dereferences every
            // property.
            Init();
        }

        #endregion

        #region Init
        public override void InitNodes()
        {
            // cdcNs and cdcName both follow IsExCDC, while dataNs follows IsExData alone.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            
            // Clearing first keeps a second InitNodes call from appending duplicate children.
            Nodes.Clear();

            this.Nodes.Add(SP_setVal);
            this.Nodes.Add(SG_setVal);
            this.Nodes.Add(SE_setVal);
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
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}
