using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Data object (DO) node of a logical node.
    /// </summary>
    public class Iec61850DataObject : ModelNode
    {
        public Iec61850DataObject(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, string name, bool mandatory) : base(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        /// <summary>
        /// A constructed attribute (e.g. AnalogueValue, Unit) that sits under a functional
        /// constraint of its data object.
        /// </summary>
        public Iec61850DataObject(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }

        public override TypeNode Type
        {
            get { return TypeNode.Iec61850DataObject; }
        }

        /// <summary>
        /// The name without its instance number, e.g. "Ind" for "Ind12".
        /// </summary>
        public string BaseName
        {
            get { return Name?.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'); }
        }
    }
}
