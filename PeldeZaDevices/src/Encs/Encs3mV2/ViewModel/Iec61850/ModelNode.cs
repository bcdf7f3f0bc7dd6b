using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A node of the IEC 61850 data model tree (logical device, logical node, data object or data
    /// attribute): its name, functional constraint, children, whether it is used, and in which
    /// editions of the standard it exists.
    /// </summary>
    public class ModelNode : NotifyPropertyChanged
    {
        /// <summary>
        /// Editions a node exists in: from edition 1 on, or only from edition 2.0 on.
        /// </summary>
        public static readonly List<EditionEnum> Edition1 = new List<EditionEnum> { EditionEnum.edition1, EditionEnum.edition2_0 };
        public static readonly List<EditionEnum> EditionSince2_0 = new List<EditionEnum> { EditionEnum.edition2_0 };

        private string _name;
        private bool _enable;
        private bool _mandatory;
        private readonly TypeFunctionalConstrain _typeFC;

        public ModelNode(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, parentNode?.TypeFC ?? TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public ModelNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
        {
            ParentNode = parentNode;
            _typeFC = fc;
            _name = name;
            _mandatory = mandatory;
            // A mandatory node is always in the model.
            _enable = mandatory;
            Nodes = new ObservableCollection<ModelNode>();
            ContextMenuItems = new List<ContextMenuItem>();
            EditionSupportList = Edition1;
        }

        #region Tree

        public ModelNode ParentNode { get; set; }

        public ObservableCollection<ModelNode> Nodes { get; set; }

        public virtual Iec61850Model Model
        {
            get { return ParentNode?.Model; }
        }

        public Encs3mV2ViewModel GetViewModel()
        {
            return Model?.ViewModel;
        }

        public virtual TypeNode Type
        {
            get { return TypeNode.Iec61850DataAttribute; }
        }

        public virtual TypeFunctionalConstrain TypeFC
        {
            get { return _typeFC; }
        }

        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateName();
            }
        }

        public virtual string DisplayName
        {
            get { return Name; }
        }

        /// <summary>
        /// Object reference of the node, e.g. "LD0/LLN0.Mod.stVal".
        /// </summary>
        public string FullPath
        {
            get
            {
                if (ParentNode == null) return Name;
                string separator = ParentNode.Type == TypeNode.LogicalDevice ? "/" : ".";
                return ParentNode.FullPath + separator + Name;
            }
        }

        /// <summary>
        /// The logical device the node belongs to.
        /// </summary>
        public LogicalDevice GetLd()
        {
            ModelNode node = this;
            while (node != null && !(node is LogicalDevice))
            {
                node = node.ParentNode;
            }
            return node as LogicalDevice;
        }

        /// <summary>
        /// The node's object reference.
        /// </summary>
        public string Path
        {
            get { return FullPath; }
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(FullPath));
        }

        /// <summary>
        /// Position of the node among instances of the same name (e.g. Ind1, Ind2).
        /// </summary>
        public byte Index { get; set; }

        #endregion

        #region Use

        public virtual bool IsCheckable
        {
            get { return !Mandatory; }
        }

        public virtual bool Mandatory
        {
            get { return _mandatory; }
            set
            {
                _mandatory = value;
                if (value)
                {
                    _enable = true;
                }
                OnPropertyChanged(nameof(Mandatory));
                OnPropertyChanged(nameof(Enable));
                OnPropertyChanged(nameof(IsCheckable));
            }
        }

        /// <summary>
        /// Whether the node is in the model. The parent may refuse the change or switch dependent
        /// nodes with it.
        /// </summary>
        public bool Enable
        {
            get { return _enable; }
            set
            {
                if (ParentNode != null && !ParentNode.IsAllowEnable(this, value))
                {
                    OnPropertyChanged(nameof(Enable));
                    return;
                }
                _enable = value;
                OnPropertyChanged(nameof(Enable));
                ParentNode?.EnableDependentNodes(this, value);
            }
        }

        public virtual bool IsAllowEnable(ModelNode node, bool value)
        {
            return value || !node.Mandatory;
        }

        public virtual void EnableDependentNodes(ModelNode node, bool value)
        {
        }

        private bool _isUnAvailable;

        /// <summary>
        /// A node that the current edition or profile does not offer; it stays in Nodes, marked.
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

        /// <summary>
        /// One of the common data objects of every logical node (Mod, Beh, Health, NamPlt…).
        /// </summary>
        public bool IsCommon { get; set; }

        /// <summary>
        /// Trigger options of a data attribute: data change, data update, quality change.
        /// </summary>
        public bool dchg { get; set; }
        public bool dupd { get; set; }
        public bool qchg { get; set; }

        #endregion

        #region Edition and profile

        public List<EditionEnum> EditionSupportList { get; set; }

        public virtual EditionEnum Edition
        {
            get { return ParentNode?.Edition ?? EditionEnum.edition1; }
        }

        /// <summary>
        /// A node of the corporate profile, offered only when the profile is switched on.
        /// </summary>
        public bool IsCorporateProfile { get; set; }

        public bool IsSupportCorporateProfile
        {
            get
            {
                var viewModel = GetViewModel();
                return viewModel != null && Encs3mV2Features.Iec61850_CorporateProfile_IsAvailable(viewModel);
            }
        }

        public virtual bool IsCorporateProfileEnable
        {
            get { return ParentNode?.IsCorporateProfileEnable ?? false; }
        }

        /// <summary>
        /// Rebuilds the tree below this node for the current edition.
        /// </summary>
        public void UpdateEdition()
        {
            UpdateEditionCurrentNode();
            foreach (var node in Nodes.ToList())
            {
                node.UpdateEdition();
            }
            OnPropertyChanged(nameof(Edition));
        }

        /// <summary>
        /// Marks the node unavailable when the current edition or the corporate profile setting
        /// does not offer it.
        /// </summary>
        public void UpdateSupport()
        {
            IsUnAvailable = (EditionSupportList != null && !EditionSupportList.Contains(Edition))
                || (IsCorporateProfile && !IsCorporateProfileEnable);
        }

        public virtual void UpdateEditionCurrentNode()
        {
            IsUnAvailable = EditionSupportList != null && !EditionSupportList.Contains(Edition);
        }

        #endregion

        #region Menu

        public List<ContextMenuItem> ContextMenuItems { get; set; }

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

        #endregion
    }

    /// <summary>
    /// Names under which the callers compare Edition with the first edition of the standard.
    /// </summary>
    public static class tEdition
    {
        public const EditionEnum First = EditionEnum.edition1;
        public const EditionEnum Ed1 = EditionEnum.edition1;
    }

    public static class CdcEdition
    {
        public const EditionEnum Ed1 = EditionEnum.edition1;
    }

    public static class Iec61850EditionModel
    {
        public const EditionEnum Ed_1_0 = EditionEnum.edition1;
    }

    public static class EditionType
    {
        public const EditionEnum Edition_1 = EditionEnum.edition1;
        public const EditionEnum Edition_1_0 = EditionEnum.edition1;
    }

    public static class StandardEdition
    {
        public const EditionEnum EDITION_1 = EditionEnum.edition1;
    }

    /// <summary>
    /// The first edition under the names the harmonic and measured-value CDCs (HDEL, HMV, HWYE,
    /// MV) and the API request compare Edition with: their branch for it leaves out the attributes
    /// edition 2 adds, as the other CDCs' edition-1 branches do.
    /// </summary>
    public static class tCDCSDIEdition
    {
        public const EditionEnum OsmgCFd = EditionEnum.edition1;
    }

    public static class tAppProtocolEdition
    {
        public const EditionEnum Edition2To3 = EditionEnum.edition1;
    }

    public static class Iec61850Edition
    {
        public const EditionEnum Edition1 = EditionEnum.edition1;
        public const EditionEnum Edition_1_0 = EditionEnum.edition1;
    }
}
