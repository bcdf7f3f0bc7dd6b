/*
 * Models a CMV data object. The constructor builds one child object for each data attribute,
 * binding each to this node with a functional constraint and its short name, and then calls Init.
 * Init and UpdateEditionCurrentNode both run InitNodes, which empties Nodes and refills it from
 * those same objects according to Edition. The children are created once and only re-listed, so
 * the values they hold survive a change of edition. Attributes that a first-edition model leaves
 * out are simply not listed.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class CMV : CDC
    {
        #region CDC Свойства

        /// <summary>
        /// Fixed identifier returned for every instance. It does not depend on Edition or on which
        /// attributes are currently listed.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CMV;

        public Vector instCVal { get; set; }
        public Vector cVal { get; set; }
        public DA_range range { get; set; }
        public DA_range rangeAng { get; set; }
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp TimeStamp { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public Vector subCVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN blkEna { get; set; }
        public Unit units { get; set; }
        public DA_INT32U Deadband { get; set; }
        public DA_INT32U DeadbandAngle { get; set; }
        public DA_INT32U zeroDb { get; set; }
        public RangeConfig rangeC { get; set; }
        public RangeConfig rangeAngC { get; set; }
        public ScaledValueConfig magSVC { get; set; }
        public ScaledValueConfig angSVC { get; set; }
        public DA_CMV_angRef angRef { get; set; }
        public DA_INT32U smpRate { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion CDC Свойства

        #region CDC Конструктор

        public CMV(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public CMV(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// Every constructor overload ends here. The shorter ones fill the omitted flags with
        /// false.
        /// </summary>
        public CMV(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            instCVal = new Vector(this, TypeFunctionalConstrain.MX, "instCVal");
            // Each child is configured right after it is built. cVal gets both dchg and dupd, q
            // gets qchg, range, rangeAng and every CF attribute get dchg. instCVal, t and the SV,
            // BL, DC and EX attributes get no flags here.
            cVal = new Vector(this, TypeFunctionalConstrain.MX, "cVal", true); cVal.dchg = true; cVal.dupd = true;
            range = new DA_range(this, TypeFunctionalConstrain.MX, "range"); range.dchg = true;
            rangeAng = new DA_range(this, TypeFunctionalConstrain.MX, "rangeAng"); rangeAng.dchg = true;
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true); Quality.qchg = true;
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subCVal = new Vector(this, TypeFunctionalConstrain.SV, "subCVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            units = new Unit(this, TypeFunctionalConstrain.CF, "units"); units.dchg = true;
            Deadband = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db"); Deadband.dchg = true;
            DeadbandAngle = new DA_INT32U(this, TypeFunctionalConstrain.CF, "dbAng"); DeadbandAngle.dchg = true;
            zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb"); zeroDb.dchg = true;
            rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC"); rangeC.dchg = true;
            rangeAngC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeAngC"); rangeAngC.dchg = true;
            magSVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "magSVC"); magSVC.dchg = true;
            angSVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "angSVC"); angSVC.dchg = true;
            angRef = new DA_CMV_angRef(this, TypeFunctionalConstrain.CF, "angRef"); angRef.dchg = true;
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate"); smpRate.dchg = true;
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must run last. InitNodes dereferences cdcNs, cdcName and dataNs before adding
            // anything, so calling it before they are assigned would throw a
            // NullReferenceException.
            Init();
        }

        #endregion  CDC Конструктор

        #region CDC Методы

        public override void InitNodes()
        {
            // Clearing first makes the method repeatable: each call rebuilds the list instead of
            // appending a second copy of every attribute.
            Nodes.Clear();
            // Only tEdition.First takes this branch, and it lists 22 attributes. Any other edition
            // lists 26, adding rangeAng, blkEna, dbAng and rangeAngC.
            if (Edition == tEdition.First)
            {
                // The namespace attributes are listed in both branches. Their availability is
                // recomputed from IsExCDC and IsExData on every call, so a change to those flags
                // shows up the next time InitNodes runs.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(magSVC);
                Nodes.Add(angSVC);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // Nodes keeps the order of these calls. Both branches share the same relative
                // order: rangeAng follows range, blkEna follows subID, dbAng follows db, and
                // rangeAngC follows rangeC.
                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(rangeAng);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(DeadbandAngle);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(rangeAngC);
                Nodes.Add(magSVC);
                Nodes.Add(angSVC);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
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
            // An edition change is handled only by rebuilding the list. The child objects and
            // their values are kept, and only list membership and availability flags are
            // recomputed.
            InitNodes();
        }
        #endregion
    }
}
