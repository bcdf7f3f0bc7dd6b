using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// A node of the IEC 61850 tree (logical device, logical node, data object, data attribute).
    /// Its children are Nodes; the edition and the corporate profile come down from the logical
    /// device, and a node is offered only in the editions of its EditionSupportList.
    /// </summary>
    public class ModelNode : NotifyPropertyChanged
    {
        /// <summary>
        /// Support lists for EditionSupportList.
        /// </summary>
        public static readonly List<EditionEnum> Edition1 = new List<EditionEnum> { EditionEnum.edition1 };
        public static readonly List<EditionEnum> EditionSince2_0 = new List<EditionEnum> { EditionEnum.edition2_0 };

        public ModelNode(ModelNode parentNode, string name) : this(parentNode, TypeFunctionalConstrain.None, name, false)
        {
        }

        public ModelNode(ModelNode parentNode, string name, bool mandatory) : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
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

        public virtual TypeNode Type => TypeNode.Iec61850DataObject;

        private TypeFunctionalConstrain _typeFC;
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

        private bool _enable;
        /// <summary>
        /// Whether the node is in use (exported to the model and the CID). The parent may refuse a
        /// change (IsAllowEnable) and switches the nodes that depend on this one with it.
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
                    return;
                _enable = value;
                OnPropertyChanged(nameof(Enable));
                ParentNode?.EnableDependentNodes(this, value);
            }
        }

        private bool _isUnAvailable;
        /// <summary>
        /// The node stays in the tree but can't be used (e.g. an extension attribute while the
        /// extension is off).
        /// </summary>
        public bool IsUnAvailable
        {
            get { return _isUnAvailable; }
            set
            {
                _isUnAvailable = value;
                OnPropertyChanged(nameof(IsUnAvailable));
            }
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
        /// The IEC 61850 settings the tree belongs to; the logical device holds it.
        /// </summary>
        public virtual Iec61850Model Model => ParentNode?.Model;

        public virtual EditionEnum Edition => ParentNode != null ? ParentNode.Edition : EditionEnum.edition1;

        public virtual bool IsCorporateProfileEnable => ParentNode != null && ParentNode.IsCorporateProfileEnable;

        /// <summary>
        /// The firmware of the device knows the corporate profile.
        /// </summary>
        public bool IsSupportCorporateProfile
        {
            get
            {
                var viewModel = GetViewModel();
                return viewModel?.deviceInformation?.settingsVersion != null && Encs3mEXFeatures.Iec61850_CorporateProfile_IsSupport(viewModel.deviceInformation.settingsVersion);
            }
        }

        /// <summary>
        /// The node belongs to the corporate profile and is offered only while the profile is on.
        /// </summary>
        public bool IsCorporateProfile { get; set; }

        /// <summary>
        /// Editions in which the node exists; null means every edition.
        /// </summary>
        public List<EditionEnum> EditionSupportList { get; set; }

        /// <summary>
        /// Whether the node exists in the current edition and profile.
        /// </summary>
        public bool IsSupported => (EditionSupportList == null || EditionSupportList.Contains(Edition)) && (!IsCorporateProfile || IsCorporateProfileEnable);

        /// <summary>
        /// Instance number of numbered objects (AnIn1, AnIn2, ...).
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The object belongs to the common part of a logical node (COMMON).
        /// </summary>
        public bool IsCommon { get; set; }

        /// <summary>
        /// Trigger options of a data attribute: data change, quality change, data update.
        /// </summary>
        public bool dchg { get; set; }
        public bool qchg { get; set; }
        public bool dupd { get; set; }

        /// <summary>
        /// The logical device the node belongs to.
        /// </summary>
        public LogicalDevice GetLd()
        {
            var node = this;
            while (node != null && !(node is LogicalDevice))
                node = node.ParentNode;
            return (LogicalDevice)node;
        }

        /// <summary>
        /// Reference of the node: "LD/LN" for a logical node, "LD/LN.DO.DA" below it.
        /// </summary>
        public string Path
        {
            get
            {
                if (this is LogicalDevice)
                    return Name;
                var names = new List<string>();
                var node = this;
                while (node != null && !(node is LogicalDevice))
                {
                    names.Insert(0, node.Name);
                    node = node.ParentNode;
                }
                return $"{node?.Name}/{string.Join(".", names)}";
            }
        }

        public Encs3mEXViewModel GetViewModel()
        {
            return Model?.ViewModel;
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DisplayName));
        }

        /// <summary>
        /// Refreshes the node after its Mandatory flag, the edition or the profile changed.
        /// </summary>
        public void UpdateSupport()
        {
            OnPropertyChanged(nameof(Mandatory));
            OnPropertyChanged(nameof(Enable));
            OnPropertyChanged(nameof(IsCheckable));
            OnPropertyChanged(nameof(IsSupported));
        }

        /// <summary>
        /// Rebuilds the node for the current edition; by default the children do it.
        /// </summary>
        public virtual void UpdateEditionCurrentNode()
        {
            foreach (var node in Nodes.ToList())
                node.UpdateEditionCurrentNode();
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
    }
}
