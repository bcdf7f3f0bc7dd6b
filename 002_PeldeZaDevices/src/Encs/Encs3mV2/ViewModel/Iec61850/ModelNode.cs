using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ModelNode : NotifyPropertyChanged
    {
        public ModelNode(ModelNode parentNode, string name, bool mandatory)
        {
        }

        public ModelNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
        {
        }
    }
}
