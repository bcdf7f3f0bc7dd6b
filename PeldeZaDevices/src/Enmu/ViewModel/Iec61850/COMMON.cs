/*
 * Builds the data objects every logical node of this kind carries. The constructor fills Nodes
 * with ten data objects, each flagged IsCommon, and then swaps the stVal attribute of Mod for a
 * DA_Mod_stVal. Subclasses get this set by calling one of the two constructors, and the second one
 * does the work.
 */
using System;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class COMMON : LogicalNode
    {
        public override bool Mandatory
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Unknown
        /// </summary>
        public override LogicalNodeType LnType
        {
            get
            {
                return LogicalNodeType.None;
            }
        }

        public COMMON(LogicalDevice parentNode,
                      string name)
            : this(parentNode, name, false)
        { }

        public COMMON(LogicalDevice parentNode,
                      string name,
                      Boolean mandatory)
            : base(parentNode, name, false)
        {
            Nodes.Add(new INC(this, "Mod", true)
            {
                IsCommon = true
            });
            Nodes.Add(new IntegerStatus(this, "Beh", true)
            {
                IsCommon = true
            });
            Nodes.Add(new IntegerStatus(this, "Health", true)
            {
                IsCommon = true
            });
            // LnType is virtual, so this comparison uses the override of the class actually being
            // built, even while the base constructor is still running. Only a node reporting LLN0
            // passes true here.
            Nodes.Add(new LPL(this, "NamPlt", true, LnType == LogicalNodeType.LLN0)
            {
                IsCommon = true
            });
            Nodes.Add(new SinglePointStatus(this, "Loc") 
            { 
                IsCommon = true 
            });
            Nodes.Add(new IntegerStatus(this, "EEHealth")
            {
                IsCommon = true
            });
            Nodes.Add(new DPL(this, "EEName")
            {
                IsCommon = true
            });
            Nodes.Add(new INC(this, "OpCntRs")
            {
                IsCommon = true
            });
            Nodes.Add(new IntegerStatus(this, "OpCnt")
            {
                IsCommon = true
            });
            Nodes.Add(new IntegerStatus(this, "OpTmh")
            {
                IsCommon = true
            });

            // Relies on INC having created a child named stVal under Mod. If it had not, IndexOf
            // would return -1 and the indexer assignment would throw. The replacement keeps the
            // same position in the Mod child list.
            var modNodes = Nodes.Where(n => n.Name == "Mod")
                .FirstOrDefault().Nodes;

            var modDoToChange = modNodes.Where(n => n.Name == "stVal")
                .FirstOrDefault();

            int idx = modNodes.IndexOf(modDoToChange);

            modNodes[idx] = new DA_Mod_stVal(Nodes.Where(n => n.Name == "Mod")
                .FirstOrDefault(), TypeFunctionalConstrain.ST, "stVal", true);
        }
    }
}
