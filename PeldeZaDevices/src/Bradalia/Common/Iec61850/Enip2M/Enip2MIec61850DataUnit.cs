/*
 * A named data unit that is visible unless a subclass overrides Visible, and that reports whether
 * its name passes Enip2MFcdaName.IsFcda.
 */
using System.ComponentModel;
using Bradalia.Common.Iec61850.Cid;
using Belvovex.Common.Json;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850DataUnit
    {
        [Browsable(false)]
        [JsonIgnoreAttribute]
        public virtual bool Visible
        {
            get { return true; }
        }

        public virtual string Name { get; set; }

        public bool IsFcda
        {
            // Recomputed on every read, so it follows the current Name, including names that
            // subclasses compute.
            get { return Enip2MFcdaName.IsFcda(Name); }
        }

        public Enip2MIec61850DataUnit()
        {
        }

        public Enip2MIec61850DataUnit(string name)
        {
            Name = name;
        }
    }
}
