/*
 * Defines the DEL common data class: three CMV children, one per phase pair, plus angRef and
 * description attributes, with EX extras when isExLN is set. IsAllowEnable overrides the base
 * check so that the last enabled child without a functional constraint cannot be switched off.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DEL : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.DEL;

        public DEL(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public DEL(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }
        public DEL(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            // phsAB is the only phase whose Enable is set at construction, through an object
            // initializer that runs after the CMV constructor.
            Nodes.Add(new CMV(this, "phsAB") { Enable = true });
            Nodes.Add(new CMV(this, "phsBC"));
            Nodes.Add(new CMV(this, "phsCA"));
            Nodes.Add(new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }

        /// <summary>
        /// Example: with only phsAB enabled and its TypeFC None, disabling phsAB yields a list of
        /// one that contains it, so the result is false. If phsAB and phsBC both count, the list
        /// has 2 entries, so the result is true. Enabling (value true) is never refused.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            var nodes = Nodes.Where(n => n.Enable && n.TypeFC == TypeFunctionalConstrain.None).ToList();
            if (nodes.Count == 1 && nodes.IndexOf(node) >= 0 && !value)
                return false;
            return true;
        }
    }
}
