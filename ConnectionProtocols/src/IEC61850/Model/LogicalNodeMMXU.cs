/*
 * Declares the MMXU logical node's DEL and WYE data-object names and overrides ClassName to pick
 * the MMXU entry from the base class-name list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeMMXU : LogicalNode
    {
        #region Properties
        protected override List<string> ListDEL => new List<string>()
        {
            "PPV",
        };

        protected override List<string> ListWYE => new List<string>()
        {
            "PNV",
            "PhV",
            "A",
            "W",
            "VAr",
            "VA",
            "PF",
            "Z"
        };

        public override LogicalNodeClassName ClassName
        {
            get
            {
                // When several entries match, the first one wins; if none match, First throws
                // rather than returning null.
                var className = ListLogicalNodeClassName.Where(c => c.Type == LogicalNodeTypeEnum.MMXU);
                return className?.First();
            }
        }
        #endregion

        #region Constructors
        public LogicalNodeMMXU(string name) : base(name)
        {

        }
        #endregion
    }
}
