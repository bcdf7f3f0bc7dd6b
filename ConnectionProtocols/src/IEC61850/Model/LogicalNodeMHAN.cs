/*
 * Declares the MHAN logical node, whose only overridden list is HMV with five data-object names;
 * all other behaviour comes from LogicalNode.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeMHAN : LogicalNode
    {
        #region Properties
        protected override List<string> ListHMV => new List<string>()
        {
            "HaAmp",
            "HaVol",
            "HaWatt",
            "HaVolAmpr",
            "HaVolAmp"
        };
        #endregion

        #region Constructors
        public LogicalNodeMHAN(string name) : base(name)
        {

        }
        #endregion
    }
}
