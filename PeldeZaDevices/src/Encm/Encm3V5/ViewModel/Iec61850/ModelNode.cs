using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Узел дерева модели МЭК 61850 (логическое устройство, логический узел, объект данных, атрибут).
    /// A node takes its edition, model and corporate profile from its parent up to the logical
    /// device; it is shown only when it is supported in the current edition and not marked unavailable.
    /// </summary>
    public class ModelNode : NotifyPropertyChanged
    {
        /// <summary>
        /// Узел есть только в первой редакции
        /// </summary>
        public static readonly List<EditionEnum> Edition1 = new List<EditionEnum> { EditionEnum.edition1 };

        /// <summary>
        /// Узел есть с редакции 2.0
        /// </summary>
        public static readonly List<EditionEnum> EditionSince2_0 = new List<EditionEnum> { EditionEnum.edition2_0 };

        private readonly TypeFunctionalConstrain _fc;

        public ModelNode(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public ModelNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
        {
            ParentNode = parentNode;
            _fc = fc;
            _name = name;
            _mandatory = mandatory;
            _enable = mandatory;
            Nodes = new ObservableCollection<ModelNode>();
        }

        #region Tree

        public ModelNode ParentNode { get; set; }

        public ObservableCollection<ModelNode> Nodes { get; set; }

        public virtual TypeNode Type => TypeNode.Iec61850DataObject;

        public virtual TypeFunctionalConstrain TypeFC => _fc;

        private string _name;
        public virtual string Name
        {
            get => _name;
            set
            {
                _name = value;
                UpdateName();
            }
        }

        public virtual string DisplayName => Name;

        /// <summary>
        /// LD/LN.DO.DA
        /// </summary>
        public string FullPath
        {
            get
            {
                if (ParentNode == null) return Name;
                if (ParentNode.Type == TypeNode.LogicalDevice) return ParentNode.FullPath + "/" + Name;
                return ParentNode.FullPath + "." + Name;
            }
        }

        /// <summary>
        /// Логическое устройство узла
        /// </summary>
        public LogicalDevice GetLd()
        {
            ModelNode node = this;
            while (node != null && !(node is LogicalDevice))
                node = node.ParentNode;
            return (LogicalDevice)node;
        }

        /// <summary>
        /// Путь узла (LD/LN...), по которому узел хранится в настройках
        /// </summary>
        public string Path => FullPath;

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(FullPath));
            foreach (var node in Nodes)
                node.UpdateName();
        }

        #endregion

        #region Model

        public virtual Iec61850Model Model => ParentNode?.Model;

        public Encm3V5ViewModel GetViewModel()
        {
            return Model?.ViewModel;
        }

        public virtual EditionEnum Edition => ParentNode != null ? ParentNode.Edition : EditionEnum.edition1;

        public virtual bool IsCorporateProfileEnable => ParentNode != null && ParentNode.IsCorporateProfileEnable;

        public bool IsSupportCorporateProfile
        {
            get
            {
                var viewModel = GetViewModel();
                return viewModel != null && viewModel.deviceInfo != null && Encm3V5Features.Iec61850_CorporateProfile_IsSupport(viewModel.deviceInfo.version);
            }
        }

        #endregion

        #region Support

        private bool _mandatory;
        public virtual bool Mandatory
        {
            get => _mandatory;
            set
            {
                _mandatory = value;
                OnPropertyChanged(nameof(Mandatory));
                OnPropertyChanged(nameof(IsCheckable));
            }
        }

        /// <summary>
        /// Общий объект логического узла
        /// </summary>
        public bool IsCommon { get; set; }

        /// <summary>
        /// Объект корпоративного профиля: есть только при включенном профиле
        /// </summary>
        public bool IsCorporateProfile { get; set; }

        /// <summary>
        /// Редакции, в которых есть узел (null - во всех)
        /// </summary>
        public List<EditionEnum> EditionSupportList { get; set; }

        private bool _isUnAvailable;
        /// <summary>
        /// Узел скрыт (например расширенные атрибуты без расширения)
        /// </summary>
        public bool IsUnAvailable
        {
            get => _isUnAvailable;
            set
            {
                _isUnAvailable = value;
                OnPropertyChanged(nameof(IsUnAvailable));
                OnPropertyChanged(nameof(Visibility));
            }
        }

        public bool IsSupported => (EditionSupportList == null || EditionSupportList.Contains(Edition))
                                   && (!IsCorporateProfile || IsCorporateProfileEnable);

        public Visibility Visibility => IsSupported && !IsUnAvailable ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Обновить поддержку узла: обязательный узел включен всегда, неподдерживаемый выключен
        /// </summary>
        public void UpdateSupport()
        {
            if (!IsSupported)
                _enable = false;
            else if (Mandatory)
                _enable = true;
            OnPropertyChanged(nameof(Enable));
            OnPropertyChanged(nameof(IsCheckable));
            OnPropertyChanged(nameof(Visibility));
        }

        /// <summary>
        /// Перестроить узлы под текущую редакцию
        /// </summary>
        public virtual void UpdateEditionCurrentNode()
        {
        }

        public void UpdateEdition()
        {
            UpdateEditionCurrentNode();
            foreach (var node in Nodes.ToList())
                node.UpdateEdition();
            UpdateSupport();
        }

        #endregion

        #region Enable

        public virtual bool IsCheckable => !Mandatory;

        private bool _enable;
        public bool Enable
        {
            get => _enable;
            set
            {
                if (_enable == value) return;
                if (ParentNode != null && !ParentNode.IsAllowEnable(this, value))
                {
                    OnPropertyChanged(nameof(Enable));
                    return;
                }
                _enable = value;
                // An enabled node needs its parents, a disabled one takes its children with it.
                if (value && ParentNode != null && !ParentNode.Enable)
                    ParentNode.Enable = true;
                if (!value)
                    foreach (var node in Nodes)
                        node.Enable = false;
                ParentNode?.EnableDependentNodes(this, value);
                OnPropertyChanged(nameof(Enable));
            }
        }

        /// <summary>
        /// Можно ли включить/выключить дочерний узел
        /// </summary>
        public virtual bool IsAllowEnable(ModelNode node, bool value)
        {
            return true;
        }

        /// <summary>
        /// Включить/выключить узлы, зависящие от дочернего узла
        /// </summary>
        public virtual void EnableDependentNodes(ModelNode node, bool value)
        {
        }

        #endregion

        #region Triggers

        public bool dchg { get; set; }
        public bool qchg { get; set; }
        public bool dupd { get; set; }

        #endregion

        #region ContextMenu

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        private Visibility _contextMenuItemsVisibility = Visibility.Collapsed;
        public virtual Visibility ContextMenuItemsVisibility
        {
            get => _contextMenuItemsVisibility;
            set
            {
                _contextMenuItemsVisibility = value;
                OnPropertyChanged(nameof(ContextMenuItemsVisibility));
            }
        }

        #endregion
    }
}
