using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// A node of the IEC 61850 tree (logical device, logical node, data object, data attribute).
    /// Its children are Nodes; the view model is reached through the logical device at the top.
    /// </summary>
    public class ModelNode : NotifyPropertyChanged
    {
        public ModelNode(ModelNode parentNode, string name) : this(parentNode, TypeFunctionalConstrain.None, name, false)
        {
        }

        public ModelNode(ModelNode parentNode, string name, bool mandatory) : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public ModelNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public ModelNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
        {
            ParentNode = parentNode;
            _typeFC = fc;
            _name = name;
            _mandatory = mandatory;
            // A mandatory node is always in use.
            _enable = mandatory;
            Nodes = new ObservableCollection<ModelNode>();
        }

        public ObservableCollection<ModelNode> Nodes { get; set; }

        public ModelNode ParentNode { get; set; }

        private string _name;
        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateName();
            }
        }

        public virtual string DisplayName => Name;

        /// <summary>
        /// The reference of the node: LD/LN, or LD/LN$FC$DO$DA below the LN.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (ParentNode == null)
                    return Name;
                if (ParentNode.Type == TypeNode.LogicalDevice)
                    return $"{ParentNode.Name}/{Name}";
                // Below the LN: LD/LN$FC$DO$DA with the node's functional constraint.
                var names = new System.Collections.Generic.List<string>();
                ModelNode node = this;
                while (node.ParentNode != null && node.Type != TypeNode.LogicalNode)
                {
                    names.Insert(0, node.Name);
                    node = node.ParentNode;
                }
                return $"{node.FullPath}${TypeFC}${string.Join("$", names)}";
            }
        }

        /// <summary>
        /// The reference of the node that the model stores (an LN as "LD/LN").
        /// </summary>
        public string Path => FullPath;

        /// <summary>
        /// The logical device the node belongs to.
        /// </summary>
        public LogicalDevice GetLd()
        {
            ModelNode node = this;
            while (node != null && !(node is LogicalDevice))
                node = node.ParentNode;
            return node as LogicalDevice;
        }

        public virtual TypeNode Type => TypeNode.Iec61850DataObject;

        private readonly TypeFunctionalConstrain _typeFC;
        public virtual TypeFunctionalConstrain TypeFC => _typeFC;

        private bool _mandatory;
        public virtual bool Mandatory
        {
            get { return _mandatory; }
            set
            {
                _mandatory = value;
                if (_mandatory)
                    _enable = true;
                OnPropertyChanged(nameof(Mandatory));
                OnPropertyChanged(nameof(Enable));
                OnPropertyChanged(nameof(IsCheckable));
            }
        }

        /// <summary>
        /// A mandatory node can't be switched off in the tree.
        /// </summary>
        public virtual bool IsCheckable => !Mandatory;

        /// <summary>
        /// The object belongs to the common part of a logical node (COMMON).
        /// </summary>
        public bool IsCommon { get; set; }

        private bool _enable;
        /// <summary>
        /// Whether the node is in use (packed into the model and exported). The parent may refuse
        /// a change (IsAllowEnable); an enabled node switches its parent on, and the parent's
        /// dependent nodes follow (EnableDependentNodes).
        /// </summary>
        public bool Enable
        {
            get { return _enable || Mandatory; }
            set
            {
                if (value == Enable)
                    return;
                if (!value && Mandatory)
                    return;
                if (ParentNode != null && !ParentNode.IsAllowEnable(this, value))
                {
                    OnPropertyChanged(nameof(Enable));
                    return;
                }
                _enable = value;
                if (value && ParentNode != null && !ParentNode.Enable)
                    ParentNode.Enable = true;
                OnPropertyChanged(nameof(Enable));
                ParentNode?.EnableDependentNodes(this, value);
            }
        }

        /// <summary>
        /// Whether the child node may be switched on or off.
        /// </summary>
        public virtual bool IsAllowEnable(ModelNode node, bool value)
        {
            return true;
        }

        /// <summary>
        /// Called after a child was switched; nodes that go together follow it.
        /// </summary>
        public virtual void EnableDependentNodes(ModelNode node, bool value)
        {
        }

        private Visibility _contextMenuItemsVisibility = Visibility.Collapsed;
        public virtual Visibility ContextMenuItemsVisibility
        {
            get { return _contextMenuItemsVisibility; }
            set
            {
                _contextMenuItemsVisibility = value;
                OnPropertyChanged(nameof(ContextMenuItemsVisibility));
            }
        }

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        /// <summary>
        /// The device's view model, through the logical device that holds this node.
        /// </summary>
        protected virtual EnmuViewModel GetViewModel()
        {
            return GetLd()?.Model?.ViewModel;
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(FullPath));
        }
    }
}
