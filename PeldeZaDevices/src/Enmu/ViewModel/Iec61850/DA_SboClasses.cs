/*
 * Offers select-before-operate class choices for an enumerated attribute, but the constructor
 * trims its two-entry list down to those with EnumIndex 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_SboClasses : DA_ENUMERATED
    {
        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode,fc, name, false)
        {

        }

        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0,"operate_once","operate_once"),
                new EnumDescriptor(1, 1, 1,"operate_many","operate_many")
            };

            // Both entries carry equal numbers, 0 or 1. The filter therefore keeps operate_once
            // and drops operate_many, so one choice remains.
            ListValues = ListValues.Where(x => x.EnumIndex == 0).ToList();

        }


    }
}
