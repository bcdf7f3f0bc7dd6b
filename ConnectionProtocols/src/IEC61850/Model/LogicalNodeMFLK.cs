/*
 * Declares the MFLK logical node's data-object names in the DEL, WYE, HDEL and HWYE lists that
 * override the LogicalNode base; the class only passes its name to the base constructor.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeMFLK : LogicalNode
    {
        #region Properties
        /// <summary>
        /// Each list is rebuilt on every access, so changes made to a returned list are not kept.
        /// </summary>
        protected override List<string> ListDEL => new List<string>()
        {
            "PPPst",
            "PPPlt",
            "PPPiMax",
            "PPPiLoFil",
            "PPPiRoot"
        };

        protected override List<string> ListWYE => new List<string>()
        {
            "PhPst",
            "PhPlt",
            "PhPiMax",
            "PhPiLoFil",
            "PhPiRoot"
        };

        protected override List<string> ListHDEL => new List<string>()
        {
            "PPPdmWav",
            "PPPdmSpec",

        };

        protected override List<string> ListHWYE => new List<string>()
        {
            "PhPdmWav",
            "PhPdmSpec",
        };
        #endregion

        #region Constructors
        public LogicalNodeMFLK(string name) : base(name)
        {

        }
        #endregion
    }
}
