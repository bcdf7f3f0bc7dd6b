/*
 * Groups three CMV children named phsAB, phsBC and phsCA with an angle reference and the usual
 * description and namespace attributes. The child list does not depend on edition: InitNodes
 * always lists the same nine nodes in one order, and UpdateEditionCurrentNode leaves the list
 * unchanged. IsAllowEnable decides whether a child may change its Enable state. It refuses only to
 * switch off the last enabled child whose TypeFC is None.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DEL : CDC
    {
        #region CDC Свойства

        public override tCDCEnum cdc => tCDCEnum.DEL;

        public CMV phsAB { get; set; }
        public CMV phsBC { get; set; }
        public CMV phsCA { get; set; }
        public DA_DEL_angRef angRef { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion CDC Свойства

        #region CDC Конструктор

        public DEL(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public DEL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        public DEL(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Each phase is a full CMV built with the two-argument constructor, so it has its own
            // attributes and node list. Only phsAB is enabled here; the other two keep whatever
            // Enable the CMV constructor leaves them.
            phsAB = new CMV(this, "phsAB"); phsAB.Enable = true;
            phsBC = new CMV(this, "phsBC");
            phsCA = new CMV(this, "phsCA");
            angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef"); angRef.dchg = true;
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }

        #endregion  CDC Конструктор

        #region CDC Методы

        public override void InitNodes()
        {
            // Here the availability flags are set before Clear rather than after. Neither step
            // depends on the other, so the order makes no difference.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Clear();
            Nodes.Add(phsAB);
            Nodes.Add(phsBC);
            Nodes.Add(phsCA);
            Nodes.Add(angRef);
            Nodes.Add(Description);
            Nodes.Add(DescriptionUnicode);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
        }

        // Заказчика: "По условиям ГОСТ, даже одна фаза должна быть выведена"
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Counts the enabled children whose TypeFC is None. The attributes built here all
            // carry CF, DC or EX, so they never count; only children without a constraint can.
            var tmpl = Nodes.Where(n => n.Enable && n.TypeFC == TypeFunctionalConstrain.None).ToList();
            // Refusal needs all three conditions: exactly one counted child, that child being the
            // target, and a request to disable it. Example: if phsAB is the only counted child,
            // disabling phsAB returns false. With phsAB and phsBC counted, the count is 2 and it
            // returns true. A request with value true always returns true.
            if (tmpl.Count == 1 && tmpl.IndexOf(node) >= 0 && value == false)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
