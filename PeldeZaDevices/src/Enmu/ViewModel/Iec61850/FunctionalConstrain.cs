using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// The functional constraints as list entries: EnumIndex is the TypeFunctionalConstrain
    /// value, ShortDescription its two-letter name ("MX", "ST", ...).
    /// </summary>
    public static class FunctionalConstrain
    {
        public static readonly List<EnumDescriptor> ListFunctionalConstrain = Enum.GetValues(typeof(TypeFunctionalConstrain))
            .Cast<TypeFunctionalConstrain>()
            .Select((fc, i) => new EnumDescriptor((byte)i, (int)fc, (byte)fc, fc.ToString(), fc.ToString()))
            .ToList();
    }
}
