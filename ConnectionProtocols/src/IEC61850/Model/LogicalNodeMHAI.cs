/*
 * Declares the MHAI logical node's data-object names, split into the HWYE, HDEL, WYE and DEL lists
 * that override those of LogicalNode; the class adds no behaviour beyond passing its name to the
 * base constructor.
 */
using System.Collections.Generic;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalNodeMHAI : LogicalNode
    {
        #region Properties
        protected override List<string> ListHWYE => new List<string>()
        {
            "HA",
            "HPhV",
            "HW",
            "HVAr",
            "HVA"
        };

        protected override List<string> ListHDEL => new List<string>()
        {
            "HPPV"
        };

        /// <summary>
        /// Each of the four lists is created anew on every read, so adding a name means editing the
        /// literal here; the trailing comma in the DEL list adds no empty entry.
        /// </summary>
        protected override List<string> ListWYE => new List<string>()
        {
            "HRmsA",
            "HRmsPhV",
            "HTuW",
            "HTsW",
            "HATm",
            "HKf",
            "HTdf",
            "ThdA",
            "ThdOddA",
            "ThdEvnA",
            "TddA",
            "TddOddA",
            "TddEvnA",
            "ThdPhV",
            "ThdOddPhV",
            "ThdEvnPhV",
            "HCfPhV",
            "HCfA",
            "HTif"
        };

        protected override List<string> ListDEL => new List<string>()
        {
            "HRmsPPV",
            "ThdPPV",
            "ThdOddPPV",
            "ThdEvnPPV",
            "HCfPPV",

        };
        #endregion

        #region Constructors
        public LogicalNodeMHAI(string name) : base(name)
        {

        }
        #endregion
    }
}
