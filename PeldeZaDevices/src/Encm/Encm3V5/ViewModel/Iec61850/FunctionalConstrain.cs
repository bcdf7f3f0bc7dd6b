using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Функциональные ограничения для выбора: краткое описание - код (ST, MX, ...), индекс -
    /// значение TypeFunctionalConstrain
    /// </summary>
    public static class FunctionalConstrain
    {
        public static readonly List<EnumDescriptor> ListFunctionalConstrain = Enum.GetValues(typeof(TypeFunctionalConstrain))
            .Cast<TypeFunctionalConstrain>()
            .Select((fc, i) => new EnumDescriptor((byte)i, (int)fc, (byte)fc, fc.ToString(), fc.ToString()))
            .ToList();
    }
}
