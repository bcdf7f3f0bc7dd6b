/*
 * An enumerated attribute that offers the five control models and then narrows the list by the
 * name of its parent node and, for Pos, of the grandparent. Mod keeps status-only and
 * direct-with-normal-security. Pos under a name containing XCBR or XSWI keeps status-only alone,
 * while any other Pos keeps all five.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_CtlModels : DA_ENUMERATED
    {
        /// <summary>
        /// ParentNode is read without a null check, so this needs a parent, and for Pos a
        /// grandparent too.
        /// </summary>
        public DA_CtlModels(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "status-only", Text="status-only" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "direct-with-normal-security", Text="direct-with-normal-security" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 2, Name = "sbo-with-normal-security", Text="sbo-with-normal-security" },
                new EnumDescriptor { Index=3, Value=3, EnumIndex = 3, Name = "direct_with-enhanced-security", Text="direct_with-enhanced-security" },
                new EnumDescriptor { Index=4, Value=4, EnumIndex = 4, Name = "sbo-with-enhanced-security", Text="sbo-with-enhanced-security" },
            };

            // Checks run in order, so an exact Mod or Pos name never reaches the last branch.
            if (ParentNode.Name == "Mod")
            {
                ListValues = ListValues.Where(v => v.EnumIndex == 0 || v.EnumIndex == 1).ToList();
            }
            else if (ParentNode.Name == "Pos")
            {
                if(ParentNode.ParentNode.Name.Contains("XCBR") || ParentNode.ParentNode.Name.Contains("XSWI"))
                {
                    ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
                }
            }
            else if(!ParentNode.Name.Contains("Pos") && !ParentNode.Name.Contains("DPCSO") && !ParentNode.Name.Contains("SPCSO"))
            {
                ListValues = ListValues.Where(v => v.EnumIndex == 0).ToList();
            }
        }
    }
}
