using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// ctlModel attribute: the control models of DA_CtlModels_Value_Enum, shown as in the standard
    /// ("sbo-with-normal-security").
    /// </summary>
    public class DA_CtlModels : DA_ENUMERATED
    {
        public DA_CtlModels(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {
            ListValues = Enum.GetValues(typeof(DA_CtlModels_Value_Enum)).Cast<DA_CtlModels_Value_Enum>()
                .Select(v => new EnumDescriptor((byte)v, (int)v, (byte)v, v.ToString().Replace('_', '-'), v.ToString().Replace('_', '-'))).ToList();
        }
    }
}
