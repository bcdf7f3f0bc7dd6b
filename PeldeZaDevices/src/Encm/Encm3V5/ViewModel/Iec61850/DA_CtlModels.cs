/*
 * Builds the control-model enumeration from five models, then trims the list by the parent node's
 * name and, for a node named Pos, by its grandparent's name.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_CtlModels : DA_ENUMERATED {
        public DA_CtlModels(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
          : base(parentNode, fc, name, mandatory) {
            // The full list is built first because every branch below filters it by EnumIndex; all
            // three numbers are equal here, so index 0 is status-only and 1 is
            // direct-with-normal-security.
            ListValues = new List<EnumDescriptor> {
                new EnumDescriptor(0, 0, 0, "status-only", "status-only"),
                new EnumDescriptor(1, 1, 1, "direct-with-normal-security", "direct-with-normal-security"),
                new EnumDescriptor(2, 2, 2, "sbo-with-normal-security", "sbo-with-normal-security"),
                new EnumDescriptor(3, 3, 3, "direct-with-enhanced-security", "direct-with-enhanced-security"),
                new EnumDescriptor(4, 4, 4, "sbo-with-enhanced-security", "sbo-with-enhanced-security")
            };
            // A parent named exactly Mod, Sim or LocSta keeps only status-only and
            // direct-with-normal-security; the comparisons are case-sensitive and a null parent
            // would throw here.
            if (ParentNode.Name == "Mod" || ParentNode.Name == "Sim" || ParentNode.Name == "LocSta") {
                ListValues = ListValues.Where(v => v.EnumIndex == 0 || v.EnumIndex == 1).ToList();
            }
            else if (ParentNode.Name == "Pos") {
                // A Pos parent whose grandparent name contains XCBR or XSWI offers only
                // status-only; any other Pos parent keeps all five models.
                if (ParentNode.ParentNode.Name.Contains("XCBR") || ParentNode.ParentNode.Name.Contains("XSWI")) {
                    ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
                }
            }
            else if (!ParentNode.Name.StartsWith("Pos") && !ParentNode.Name.StartsWith("DPCSO") && !ParentNode.Name.StartsWith("SPCSO")) {
                // Any other parent whose name does not start with Pos, DPCSO or SPCSO is cut to
                // status-only, so for example Pos2 or SPCSO1 keeps all five.
                ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
            }
        }
    }
}
