/*
 * A data unit that carries a name and a list of child units. The list starts empty and can only be
 * replaced from inside the class.
 */
using System.Collections.Generic;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850DataUnitGroup : Enip2MIec61850DataUnit
    {
        public List<Enip2MIec61850DataUnit> Items { get; private set; }

        public Enip2MIec61850DataUnitGroup(string name)
            : base(name)
        {
            Items = new List<Enip2MIec61850DataUnit>();
        }
    }
}
