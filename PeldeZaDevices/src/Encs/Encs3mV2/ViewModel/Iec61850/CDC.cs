using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A data object of a common data class (SPS, MV, SPC…): the class builds its attributes in
    /// InitNodes and rebuilds them when the edition changes.
    /// </summary>
    public abstract class CDC : Iec61850DataObject
    {
        protected CDC(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
        }

        public abstract tCDCEnum cdc { get; }

        public abstract void InitNodes();

        /// <summary>
        /// Builds the attribute list once the attributes exist.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            base.UpdateEditionCurrentNode();
        }

        /// <summary>
        /// The data object is of an extended (non-standard) class: its cdcNs and cdcName are
        /// offered.
        /// </summary>
        public bool IsExCDC { get; set; }

        /// <summary>
        /// The data object is an extension of its logical node: its dataNs is offered.
        /// </summary>
        public bool IsExData { get; set; }

        /// <summary>
        /// The data object belongs to an extended logical node.
        /// </summary>
        public bool IsExLN { get; set; }
    }
}
