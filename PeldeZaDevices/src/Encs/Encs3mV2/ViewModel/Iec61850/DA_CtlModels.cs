/*
 * Creates the five control model choices for an attribute, then trims them by its parent node's
 * name. The tests run in a fixed order, and the first two return as soon as they match.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_CtlModels : DA_ENUMERATED
    {
        public DA_CtlModels(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {  

            ListValues = new List<EnumDescriptor>()
                {
                     new EnumDescriptor(0, 0, 0, "status-only","status-only"),
                     new EnumDescriptor(1, 1, 1, "direct-with-normal-security","direct-with-normal-security"),
                     new EnumDescriptor(2, 2, 2, "sbo-with-normal-security","sbo-with-normal-security"),
                     new EnumDescriptor(3, 3, 3, "direct-with-enhanced-security","direct-with-enhanced-security"),
                     new EnumDescriptor(4, 4, 4, "sbo-with-enhanced-security","sbo-with-enhanced-security"),
                };

            // Mod, Sim and LocSta must match exactly and keep entries 0 and 1. This test comes
            // first because the prefix test below would cut them to status-only.
            if (ParentNode.Name=="Mod" || ParentNode.Name == "Sim" || ParentNode.Name=="LocSta")
            {
                ListValues = ListValues.Where(v => v.EnumIndex == 0 || v.EnumIndex ==1).ToList();
                return;
            }

            if (ParentNode.Name == "Pos")
            {
                // A node named exactly Pos, under a parent whose name contains XCBR or XSWI, keeps
                // only status-only. Other Pos nodes fall through and keep all five.
                if (ParentNode.ParentNode.Name.Contains("XCBR") || ParentNode.ParentNode.Name.Contains("XSWI"))
                {
                    ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
                    
                    return;
                }
            }

            // Remaining names keep all five only with the prefix Pos, DPCSO or SPCSO, such as
            // SPCSO1. Any other name, such as Health, keeps only status-only.
            if (!ParentNode.Name.StartsWith("Pos") && !ParentNode.Name.StartsWith("DPCSO") && !ParentNode.Name.StartsWith("SPCSO") )
            {
                ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
            }
        }
    }        
}
