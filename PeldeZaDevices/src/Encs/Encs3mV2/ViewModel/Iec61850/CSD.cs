/*
 * Defines the CSD data object as a fixed set of DC-constrained attributes plus the EX namespace
 * attributes, all created once in the constructor. After construction, and again on each edition
 * change, InitNodes empties Nodes and re-adds a subset chosen by Edition. First edition gets the x
 * and y units and descriptions, numPts, crvPts and the object's own descriptions. Later editions
 * add the Unicode x and y descriptions and the whole z group. Children are never recreated, so
 * their values persist when the edition changes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class CSD : CDC
    {
        #region CDC Свойства

        public override tCDCEnum cdc => tCDCEnum.CSD;

        public Unit xUnit { get; set; }
        public DA_VISIBLE_STRING XDescription { get; set; }
        public DA_UNICODE_STRING XDescriptionUnicode { get; set; }
        public Unit yUnit { get; set; }
        public DA_VISIBLE_STRING YDescription { get; set; }
        public DA_UNICODE_STRING YDescriptionUnicode { get; set; }
        public Unit zUnit { get; set; }
        public DA_VISIBLE_STRING ZDescription { get; set; }
        public DA_UNICODE_STRING ZDescriptionUnicode { get; set; }
        public DA_INT16U numPts { get; set; }
        public ARRAY crvPts { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion CDC Свойства

        #region CDC Конструктор

        public CSD(ModelNode parentNode, string name) : this(parentNode, name, false) { }

        public CSD(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false, false) { }

        public CSD(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false) { }

        /// <summary>
        /// Every shorter overload chains here, filling the omitted flags with false.
        /// </summary>
        public CSD(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Every attribute except cdcNs, cdcName and dataNs carries DC. Only the four Unicode
            // descriptions, cdcNs and cdcName are built without the extra true argument, and no
            // dchg flags are set in this class.
            xUnit = new Unit(this, TypeFunctionalConstrain.DC, "xUnit", true);
            XDescription = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xD", true);
            XDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "xDU");
            yUnit = new Unit(this, TypeFunctionalConstrain.DC, "yUnit", true);
            YDescription = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yD", true);
            YDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "yDU");
            zUnit = new Unit(this, TypeFunctionalConstrain.DC, "zUnit", true);
            ZDescription = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "zD", true);
            ZDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "zDU");
            numPts = new DA_INT16U(this, TypeFunctionalConstrain.DC, "numPts", true);
            crvPts = new ARRAY(this, TypeFunctionalConstrain.DC, "crvPts", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true);
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Called after every child exists, because InitNodes reads cdcNs, cdcName and dataNs
            // and would throw on a null.
            Init();
        }

        #endregion  CDC Конструктор

        #region CDC Методы

        public override void InitNodes()
        {
            // Clear makes a rebuild replace the list rather than extend it.
            Nodes.Clear();
            // Only tEdition.First takes this branch, with 11 attributes. The else branch lists 16,
            // adding XDescriptionUnicode, YDescriptionUnicode and the three z attributes.
            if (Edition == tEdition.First)
            {
                // Availability of the namespace attributes is recomputed on each call, so toggling
                // IsExCDC or IsExData takes effect at the next InitNodes.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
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

                // Nodes keeps the order of these calls, so each axis's unit, description and
                // Unicode description stay grouped ahead of numPts and crvPts.
                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(XDescriptionUnicode);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(YDescriptionUnicode);
                Nodes.Add(zUnit);
                Nodes.Add(ZDescription);
                Nodes.Add(ZDescriptionUnicode);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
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
            // Rebuilding is the whole response to an edition change. The same child objects are
            // re-added, so their values survive.
            InitNodes();
        }

        #endregion
    }
}
