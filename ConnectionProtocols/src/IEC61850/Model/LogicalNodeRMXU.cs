/*
 * Declares the RMXU logical node, which overrides only the WYE list, naming ALoc, and otherwise
 * behaves as LogicalNode.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeRMXU : LogicalNode
    {
        #region Properties
        protected override List<string> ListWYE => new List<string>()
        {
            "ALoc"
        };
        #endregion

        #region Constructors
        public LogicalNodeRMXU(string name) : base(name)
        {

        }
        #endregion
    }
}
