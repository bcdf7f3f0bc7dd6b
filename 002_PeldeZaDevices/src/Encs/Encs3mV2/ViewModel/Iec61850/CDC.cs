using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public abstract class CDC : Iec61850DataObject
    {
        protected CDC(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
        }
    }
}
