using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using EnsCommon;
using PeldeZa.Devices;

namespace PeldeZa
{
    /// <summary>
    /// The panel the toolbar shows below the options: the device tree, production or diagnostics.
    /// </summary>
    public enum PanelType
    {
        Configuration,
        Production,
        Diagnostic
    }

    /// <summary>
    /// The configurator's state that the panels share: the devices in the tree and the selection,
    /// the tree and its menu, the connection options and the current panel.
    /// </summary>
    public class ConfiguratorModel : NotifyPropertyChanged
    {
        /// <summary>
        /// The tree's look, which its XAML leaves out: nodes with their children, names, expansion,
        /// selection and context menus; menu items with their header, command and sub-items.
        /// </summary>
        private const string MenuItemStyleXaml =
            "<Style TargetType='MenuItem' xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" +
            "<Setter Property='Header' Value='{Binding Header}'/><Setter Property='Command' Value='{Binding Command}'/>" +
            "<Setter Property='ItemsSource' Value='{Binding Items}'/></Style>";

        private const string NodeTemplateXaml =
            "<HierarchicalDataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ItemsSource='{Binding Nodes}'>" +
            "<TextBlock Text='{Binding Name}'><TextBlock.ContextMenu><ContextMenu ItemsSource='{Binding ContextMenuItems}'>" +
            "<ContextMenu.ItemContainerStyle>" + MenuItemStyleXaml + "</ContextMenu.ItemContainerStyle>" +
            "</ContextMenu></TextBlock.ContextMenu></TextBlock></HierarchicalDataTemplate>";

        private const string NodeStyleXaml =
            "<Style TargetType='TreeViewItem' xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" +
            "<Setter Property='IsExpanded' Value='{Binding IsExpanded, Mode=TwoWay}'/>" +
            "<Setter Property='IsSelected' Value='{Binding IsSelected, Mode=TwoWay}'/></Style>";

        private TreeView _mainTreeView;
        private DeviceViewModel _selectedDeviceViewModel;
        private NodeViewModel _selectedNodeViewModel;
        private DeviceOption _devicesOptions;
        private PanelType _currentPanelType;
        private UserControl _currentPanel;

        public ObservableCollection<DeviceViewModel> ListDeviceViewModel { get; } = new ObservableCollection<DeviceViewModel>();

        /// <summary>
        /// The menu of the tree's empty area ("Create IED", open a file).
        /// </summary>
        public ObservableCollection<ContextMenuItem> MainContextMenuItems { get; } = new ObservableCollection<ContextMenuItem>();

        /// <summary>
        /// The device tree: setting it shows ListDeviceViewModel in it with the templates above,
        /// MainContextMenuItems as its menu, and the Delete key removing the selected device.
        /// </summary>
        public TreeView MainTreeView
        {
            get => _mainTreeView;
            set
            {
                _mainTreeView = value;
                if (_mainTreeView != null)
                {
                    _mainTreeView.ItemTemplate = (System.Windows.DataTemplate)XamlReader.Parse(NodeTemplateXaml);
                    _mainTreeView.ItemContainerStyle = (System.Windows.Style)XamlReader.Parse(NodeStyleXaml);
                    _mainTreeView.ItemsSource = ListDeviceViewModel;
                    _mainTreeView.ContextMenu = new ContextMenu
                    {
                        ItemsSource = MainContextMenuItems,
                        ItemContainerStyle = (System.Windows.Style)XamlReader.Parse(MenuItemStyleXaml)
                    };
                    _mainTreeView.KeyDown += (o, e) =>
                    {
                        if (e.Key == Key.Delete && SelectedDeviceViewModel != null)
                            SelectedDeviceViewModel.DeleteKeyCommand.Execute(null);
                    };
                }
                OnPropertyChanged();
            }
        }

        public DeviceViewModel SelectedDeviceViewModel
        {
            get => _selectedDeviceViewModel;
            set
            {
                _selectedDeviceViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The tree node whose editor (Panel) is shown.
        /// </summary>
        public NodeViewModel SelectedNodeViewModel
        {
            get => _selectedNodeViewModel;
            set
            {
                _selectedNodeViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The root of the connection choice: the family options.
        /// </summary>
        public DeviceOption DevicesOptions
        {
            get => _devicesOptions;
            set
            {
                _devicesOptions = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The chosen way to reach the chosen family.
        /// </summary>
        public DeviceMainOption DeviceMainOption => DevicesOptions?.GetDeviceMainOption();

        public PanelType CurrentPanelType
        {
            get => _currentPanelType;
            set
            {
                _currentPanelType = value;
                OnPropertyChanged();
            }
        }

        public UserControl CurrentPanel
        {
            get => _currentPanel;
            set
            {
                _currentPanel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Adds a device to the tree and selects it; a file that gave no device adds nothing.
        /// </summary>
        public void AddDevice(DeviceViewModel viewModel)
        {
            if (viewModel == null)
                return;

            viewModel.ConfiguratorSettings = this;
            ListDeviceViewModel.Add(viewModel);
            SelectTreeViewItem(viewModel);
        }

        public DeviceViewModel FoundDevice(uint idDevice, uint serialNumber)
        {
            return ListDeviceViewModel.FirstOrDefault(x => x.deviceInfo?.version?.id_device == idDevice && x.deviceInformation?.serialNumber == serialNumber);
        }

        /// <summary>
        /// Selects the device's item in the tree, which in turn sets SelectedDeviceViewModel.
        /// </summary>
        public void SelectTreeViewItem(DeviceViewModel viewModel)
        {
            SelectedDeviceViewModel = viewModel;
            if (viewModel != null)
                viewModel.IsSelected = true;
        }

        public DeviceViewModel GetCurrentSelectedDeviceViewModel()
        {
            return SelectedDeviceViewModel;
        }

        /// <summary>
        /// The family option one of whose connections serves this unit's firmware.
        /// </summary>
        public DeviceOption FindDeviceMainOption(DeviceInformation deviceInformation)
        {
            return DevicesOptions?.Options.FirstOrDefault(family =>
                family.Options.Any(option => option.GetDeviceMainOption()?.DeviceEquals(deviceInformation.firmwareVersion) == true));
        }
    }
}
