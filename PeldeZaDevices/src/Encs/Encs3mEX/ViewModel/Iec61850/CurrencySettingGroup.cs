/*
 * Models a currency setting data object that reports CUG as its common data class. It builds one
 * DA_Currency named cur under each of the SP, SG and SE functional constraints, plus description
 * and extension-namespace strings, all with this node as parent. The four-argument constructor
 * creates every attribute and then calls Init. Init runs InitNodes, which sets the extension
 * strings' availability from IsExCDC and IsExData and rebuilds Nodes in a fixed order. The shorter
 * constructors pass false for the flags they leave out.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class CurrencySettingGroup : CDC
    {
        #region Property

        public override tCDCEnum cdc => tCDCEnum.CUG;

        /// <summary>
        /// The three cur properties share one attribute name and differ only by functional
        /// constraint, which is what tells them apart in Nodes.
        /// </summary>
        public DA_Currency SP_cur { get; set; }
        public DA_Currency SG_cur { get; set; }
        public DA_Currency SE_cur { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructors

        public CurrencySettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public CurrencySettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public CurrencySettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only the SP copy is created with dchg set; the SG and SE copies leave it at its
            // default.
            SP_cur = new DA_Currency(this, TypeFunctionalConstrain.SP, "cur") { dchg = true };
            SG_cur = new DA_Currency(this, TypeFunctionalConstrain.SG, "cur") ;
            SE_cur = new DA_Currency(this, TypeFunctionalConstrain.SE, "cur") ;
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must run after every property above is assigned, because InitNodes reads each
            // of them and would throw NullReferenceException on any still null.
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
            
            // Clearing first means a repeated InitNodes call rebuilds the list instead of
            // appending duplicates.
            Nodes.Clear();

            this.Nodes.Add(SP_cur);
            this.Nodes.Add(SG_cur);
            this.Nodes.Add(SE_cur);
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
