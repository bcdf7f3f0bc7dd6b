using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// One member of a data set: a node of the tree under a functional constraint. Name is its
    /// reference below the logical device, "MMXU1$MX$A$phsA"; FullName puts the LD in front,
    /// "LD0/MMXU1$MX$A$phsA".
    /// </summary>
    public class DataSetParameter
    {
        public DataSetParameter(ModelNode node, TypeFunctionalConstrain fc)
        {
            Node = node;
            TypeFC = fc;
        }

        public ModelNode Node { get; }

        public TypeFunctionalConstrain TypeFC { get; }

        /// <summary>
        /// Параметр входит в набор (выключенные не сохраняются)
        /// </summary>
        public bool Enable { get; set; } = true;

        public string Name
        {
            get
            {
                var names = new List<string>();
                ModelNode node = Node;
                while (node != null && node.Type != TypeNode.LogicalNode && node.Type != TypeNode.LogicalDevice)
                {
                    names.Insert(0, node.Name);
                    node = node.ParentNode;
                }
                string ln = node != null && node.Type == TypeNode.LogicalNode ? node.Name : string.Empty;
                return names.Count > 0 ? $"{ln}${TypeFC}${string.Join("$", names)}" : ln;
            }
        }

        public string FullName
        {
            get
            {
                ModelNode node = Node;
                while (node != null && node.Type != TypeNode.LogicalDevice)
                    node = node.ParentNode;
                return node != null ? $"{node.Name}/{Name}" : Name;
            }
        }
    }
}
