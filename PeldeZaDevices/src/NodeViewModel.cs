using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>Файл, содержащий класс NodeViewModel. Базовый класс, определяющий функции обработки событий дерева устройства</summary>
namespace PeldeZa.Devices
{
    /// <summary>Класс, определяющий функции обработки событий дерева устройства</summary>
    public class NodeViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Base tree node. Every setter raises a change notification even when the value is
        /// unchanged. The name defaults to the localized Node text.
        /// </summary>
        private string _name = Localization.Node;
        /// <summary>Свойство, возвращающее имя ветви дерева устройства</summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private bool _isSelected;
        public bool IsSelected                      // Свойство, возвращающее, или устанавливающее выделена ли ветвь дерева устройства
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private bool _isExpanded;
        public bool IsExpanded                      // Свойство, возвращающее, или устанавливающее развернута ли ветвь на всю длину
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public Visibility ToolTipVisibility         // Свойство, возвращающее, или устанавливающее видимость всплывающей подсказки
        {
            get;
            set;
        }
        public bool isVisible { get; set; }

        public virtual Visibility ImageVisibility   // Свойство, возвращающее видимость
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Never assigned here, so it stays null unless a derived class sets it.
        /// </summary>
        public ImageSource Image                    // Свойство, возвращающее образец (изображение) ветви дерева устройства
        {
            get;
            private set;
        }

        public DeviceViewModel ParentDevice { get; set; }   // Свойство, возвращающее и устанавливающео родительское устройство

        public DeviceViewModel CurrentDevice { get; set; }  // Свойство, возвращающее и устанавливающее текущее устройство

        public UserControl Panel { get; set; }              // Свойство, возвращающее и устанавливающее панель устройства

        public ObservableCollection<NodeViewModel> Nodes { get; set; } /* Коллекция, возвращающая и устанавливающая 
            вложенные веьви в текущую ветвь */
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; } /* Коллекция, возвращающая и 
            устанавливающая вложенные контекстные меню в текущую ветвь дерева устройства*/

        public NodeViewModel(string name, DeviceViewModel parentDevice, DeviceViewModel currentDevice)
        {
            // This constructor does not chain to the parameterless one. Nodes and ContextMenuItems
            // stay null and isVisible stays false unless set afterwards.
            ToolTipVisibility = Visibility.Collapsed;
            Name = name;
            ParentDevice = parentDevice;
            CurrentDevice = currentDevice;
        }

        public NodeViewModel()
        {
            // Only this constructor makes a node visible and gives it an empty child collection.
            isVisible = true;
            ContextMenuItems = null;
            Nodes = new ObservableCollection<NodeViewModel>();
        }

        public virtual void Update()
        {
        }
    }
}
