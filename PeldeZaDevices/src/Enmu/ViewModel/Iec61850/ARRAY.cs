/*
 * Models an array data object whose constructor seeds Nodes with one element, named by its index
 * in brackets. Add takes a count but its body is empty, so the array holds only that first
 * element.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using System.Collections.ObjectModel;
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// ARRAY类型
    /// </summary>
    public class ARRAY : Iec61850DataObject
    {
        /// <summary>
        /// 数组成员
        /// </summary>
        private ObservableCollection<ModelNode>array { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public ARRAY(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public ARRAY(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, name, mandatory)
        {
            // The element name comes from Nodes.Count at the moment of this call, so if the base
            // constructor left Nodes empty the element is named "[0]". The element is a plain
            // ModelNode rather than one of the typed attribute classes.
            Nodes.Add(new ModelNode(this, $"[{Nodes.Count}]", true));
        }

        /// <summary>
        /// 添加成员
        /// </summary>
        public void Add(int count)
        {
        }
    }
}
