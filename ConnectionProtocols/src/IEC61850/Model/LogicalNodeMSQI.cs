/*
 * Declares the MSQI logical node's data-object names in three lists, WYE, SEQ and DEL, overriding
 * those of LogicalNode; construction only forwards the name to the base.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeMSQI : LogicalNode
    {
        #region Properties
        protected override List<string> ListWYE => new List<string>()
        {
            "ImbA",
            "ImbV"
        };

        protected override List<string> ListSEQ => new List<string>()
        {
            "SeqA",
            "SeqV",
            "DQ0Seq"
        };

        protected override List<string> ListDEL => new List<string>()
        {
            "ImbPPV"
        };
        #endregion

        #region Constructors
        public LogicalNodeMSQI(string name) : base(name)
        {

        }
        #endregion
    }
}
