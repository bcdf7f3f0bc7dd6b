/*
 * Fills the enumerated base class's choice list once, in the constructor, with four fixed entries.
 * Each entry's second and third numbers are its list index plus one, so code 0 matches no entry.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Operating capability whose list puts Close before Open.
    /// </summary>
    public class DA_ENS_POWCap : DA_ENUMERATED
    {
        /// <summary>
        /// Forwarding with false makes the attribute optional by default.
        /// </summary>
        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        /// <summary>
        /// ListValues is assigned after the base constructor returns, so this four-entry list
        /// replaces any value the base set there.
        /// </summary>
        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Close is coded 2 and Open 3, the reverse of DA_ENS_SwOpCap.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "None","None"),
                    new EnumDescriptor(1, 2, 2, "Close","Close"),
                    new EnumDescriptor(2, 3, 3, "Open","Open"),
                    new EnumDescriptor(3, 4, 4, "Close and Open","Close and Open"),
                };
        }
    }
 }
