/*
 * Defines the LPL data object, whose node list depends on Edition and on the IsLLN0 and IsExLN
 * flags. The constructor stores those flags, builds every attribute once, then calls Init. Init,
 * like UpdateEditionCurrentNode, runs InitNodes to clear and refill Nodes. First edition lists 10
 * attributes; other editions add the ST-constrained paramRev and valRev, for 12 in all.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class LPL : CDC
    {
        /// <summary>
        /// True (LLN0.LPL), False (LN.LPL)
        /// </summary>
        public bool IsLLN0 { get;  set; }

        #region CDC Свойства

        public override tCDCEnum cdc => tCDCEnum.LPL;

        public DA_VISIBLE_STRING vendor { get; set; }
        public DA_VISIBLE_STRING swRev { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING configRev { get; set; }
        public DA_INT32 paramRev { get; set; }
        public DA_INT32 valRev { get; set; }
        public DA_VISIBLE_STRING ldNs { get; set; }
        public DA_VISIBLE_STRING lnNs { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion CDC Свойства

        #region CDC Конструктор

        public LPL(ModelNode parentNode, string name) : this(parentNode, name, false) { }

        public LPL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false, false) { }

        public LPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false) { }

        /// <summary>
        /// Every overload ends here. The two- and three-argument ones pass false for both isLLN0
        /// and isExLN, and the four-argument one passes false for isExLN.
        /// </summary>
        public LPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // These are stored before Init, because InitNodes reads IsLLN0 and IsExLN to decide
            // whether ldNs and lnNs are available.
            IsLLN0 = isLLN0;
            IsExLN = isExLN;

            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true);
            swRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true);
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // configRev's extra argument equals isLLN0 and is fixed at construction. Setting
            // IsLLN0 later changes ldNs availability at the next InitNodes, but not how configRev
            // was built.
            configRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "configRev", isLLN0 ? true : false);
            // paramRev and valRev are the only ST attributes and the only ones given dchg. They
            // are listed only outside first edition.
            paramRev = new DA_INT32(this, TypeFunctionalConstrain.ST, "paramRev"); paramRev.dchg = true;
            valRev = new DA_INT32(this, TypeFunctionalConstrain.ST, "valRev"); valRev.dchg = true;
            ldNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "ldNs", true);
            lnNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "lnNs");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }

        #endregion  CDC Конструктор

        #region CDC Методы

        public override void InitNodes()
        {
            // Clearing first lets UpdateEditionCurrentNode call this repeatedly without
            // duplicating entries.
            Nodes.Clear();
            if (Edition == tEdition.First)
            {
                // ldNs stays in the list but is marked unavailable unless this is LLN0. lnNs
                // follows IsExLN, set from the constructor argument.
                ldNs.IsUnAvailable = !IsLLN0;
                lnNs.IsUnAvailable = !IsExLN;
                // cdcNs, cdcName and dataNs follow the inherited IsExCDC and IsExData flags, which
                // are re-read on each call.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(swRev);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(configRev);
                Nodes.Add(ldNs);
                Nodes.Add(lnNs);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                ldNs.IsUnAvailable = !IsLLN0;
                lnNs.IsUnAvailable = !IsExLN;
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(swRev);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(configRev);
                // Outside first edition, paramRev and valRev sit between configRev and ldNs. Apart
                // from this insertion, the order matches the first-edition list.
                Nodes.Add(paramRev);
                Nodes.Add(valRev);
                Nodes.Add(ldNs);
                Nodes.Add(lnNs);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // Rebuilds from the same objects, so their values survive an edition change.
            InitNodes();
        }

        #endregion
    }
}
