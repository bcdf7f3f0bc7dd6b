/*
 * Declares the PDIF logical node, which overrides only the WYE list with DifAClc and RstA and
 * otherwise behaves as LogicalNode.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodePDIF : LogicalNode
    {
        #region Properties
        protected override List<string> ListWYE => new List<string>()
        {
            "DifAClc",
            "RstA"
        };
        #endregion

        #region Constructors
        public LogicalNodePDIF(string name) : base(name)
        {

        }
        #endregion
    }
}
