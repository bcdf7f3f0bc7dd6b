/*
 * Gives an enumerated attribute a fixed three-entry list that the constructor builds. Each code is
 * one above its list index, so the codes run from 1 to 3.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Physical health choice, numbered the same way as DA_ENS_Health.
    /// </summary>
    public class DA_ENS_PhyHealth : DA_ENUMERATED
    {
        /// <summary>
        /// Called with three arguments, the attribute is created as not mandatory.
        /// </summary>
        public DA_ENS_PhyHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        /// <summary>
        /// The base constructor runs first, and only then is the list assigned.
        /// </summary>
        public DA_ENS_PhyHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Ok is coded 1 and Alarm 3.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "Ok","Ok"),
                    new EnumDescriptor(1, 2, 2, "Warning","Warning"),
                    new EnumDescriptor(2, 3, 3, "Alarm","Alarm"),
                };
        }
    }
 }
