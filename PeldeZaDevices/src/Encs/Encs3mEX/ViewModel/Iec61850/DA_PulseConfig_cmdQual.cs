/*
 * Enumerated attribute whose constructor replaces ListValues with a fixed two-entry list, "pulse"
 * and "persistent", which become the choices offered for this attribute.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_PulseConfig_cmdQual : DA_ENUMERATED
    {
        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Assigned after the base constructor has run, so this list replaces whatever
            // ListValues the bases set.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0,0,0,"pulse","pulse"),
                new EnumDescriptor(1,1,1,"persistent","persistent")
            };
        }
    }
}
