/*
 * Keeps the logical nodes of one logical device and adds '$'-separated data paths to them. A node
 * is created the first time its name appears, and the rest of the path is passed down to
 * LogicalNode.AddData.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class LogicalDevice
    {
        public LogicalDevice(string name)
        {
            Name = name;
            LogicalNodes = new List<LogicalNode>();
        }

        public string Name { get; set; }

        public List<LogicalNode> LogicalNodes { get; set; }

        public bool AddData(string data)
        {
            List<string> sl = data.Split('$').ToList();
            if (sl.Count == 0) return false;

            string LnName = sl[0];
            // This is the path after the first '$', or empty when there is none. For example,
            // "MMXU1$MX$TotW" gives node "MMXU1" and rest "MX$TotW".
            string nextData = data.Substring(LnName.Length == data.Length ? LnName.Length : LnName.Length + 1);

            // The lookup compares against each node's rebuilt Name, not the text it was created
            // from.
            var lln = LogicalNodes.Where(n => n.Name == LnName).ToList();
            if (lln.Count > 0)
            {
                lln.First().AddData(nextData);
            }
            else
            {
                // A plain node is built first only to parse the class code out of the name. The
                // switch then swaps in a subclass for PDIF, MHAI, MHAN, MMXU and MSQI nodes, and
                // any other class stays a plain LogicalNode.
                var logicalNode = new LogicalNode(LnName);

                switch (logicalNode.ClassName?.Type)
                {
                    case LogicalNodeTypeEnum.PDIF: logicalNode = new LogicalNodePDIF(LnName); break;
                    case LogicalNodeTypeEnum.MHAI: logicalNode = new LogicalNodeMHAI(LnName); break;
                    case LogicalNodeTypeEnum.MHAN: logicalNode = new LogicalNodeMHAN(LnName); break;
                    case LogicalNodeTypeEnum.MMXU: logicalNode = new LogicalNodeMMXU(LnName); break;
                    case LogicalNodeTypeEnum.MSQI: logicalNode = new LogicalNodeMSQI(LnName); break;
                    default: logicalNode = new LogicalNode(LnName); break;
                }

                logicalNode.AddData(nextData);
                LogicalNodes.Add(logicalNode);
            }
            return true;
        }
    }
}
