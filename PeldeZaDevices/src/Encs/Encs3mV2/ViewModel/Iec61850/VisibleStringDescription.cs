/*
 * Models an IEC 61850 VSD data object as a tree node. It holds visible-string value and
 * description attributes, a unicode description and extension attributes. Each constructor chains
 * to the five-argument one, which creates the attributes and then builds the child list.
 * UpdateEditionCurrentNode builds that list again.
 */
using System;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Value String Configuration, Description and Extension
    /// </summary>
    public class VisibleStringDescription : CDC
    {
        public override tCDCEnum cdc
        {
            get { return tCDCEnum.VSD; }
        }

        public DA_VISIBLE_STRING Value { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public VisibleStringDescription(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public VisibleStringDescription(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false, false)
        {
        }
        public VisibleStringDescription(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false)
        {
        }
        public VisibleStringDescription(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            IsExLN = isExLN;
            // Value, Description and UnicodeDescription carry the DC functional constraint, while
            // the two extension attributes carry EX.
            Value = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "val", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true);
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // dataNs is always created, but it appears among the children only for an extension
            // logical node.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The list is cleared first, so calling InitNodes again rebuilds the children instead
            // of adding duplicates. The order is val, d, dU, cdcName, then dataNs.
            Nodes.Clear();
            Nodes.Add(Value);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);

            Nodes.Add(cdcName);

            if (IsExLN == true)
            {
                Nodes.Add(dataNs);
            }
        }

        public void Init()

        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // A change of edition rebuilds the children using the IsExLN value stored at
            // construction.
            InitNodes();
        }
    }
}
