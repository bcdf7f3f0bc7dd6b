/*
 * Code-behind for an addressing grid with one row per parameter and one column per device channel,
 * plus a panel for picking parameters by type or group and giving them consecutive addresses. Init
 * must run first: it stores the view model, binds the grid to its channel addressing, and adds or
 * removes channel columns to match the channel count. Picking a type or group, or selecting cells
 * with the mouse, sets Select flags on channel addresses. It then refreshes the selection summary
 * and the start-address box. Two guard flags keep these handlers from re-running one another while
 * the code itself changes the selection or the box text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.IO;
using System.Text;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для DeviceAdressingView.xaml
    /// </summary>
    public partial class DeviceAdressingView
    {
        #region Fields

        /// <summary>
        /// Set by Init; every other method reads the parameter list and channel count through it,
        /// so none may run before Init.
        /// </summary>
        private Encs3mV2ViewModel _viewModel;
        private ChannelsAdressing _channelAdressing;
        /// <summary>
        /// While true, AddressingDataGrid_SelectedCellsChanged returns at once, so selecting by
        /// type or group is not wiped out by that handler's clearing pass.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow;
        /// <summary>
        /// While true, SetAddressParameter returns at once, so code writing StartAddressTextBox
        /// does not re-run address assignment.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow;

        private const int rtuAddressColumn = 3;
        /// <summary>
        /// Count of fixed leading grid columns; channel i is shown in the column at index
        /// startChannelColumn + i.
        /// </summary>
        private const int startChannelColumn = 4;

        #endregion

        #region Properties

        /// <summary>
        /// Chosen by the two combobox mouse-down handlers; SelectionParametersChanged acts only for
        /// the Parameter and Group values.
        /// </summary>
        private EncsParameterSelectType ParameterSelectType { get; set; }
        public EnumDescriptor ParameterType { get; set; }

        /// <summary>
        /// Evaluated on each read by calling Encs3mV2Features.GetListParameterType.
        /// </summary>
        public List<EnumDescriptor> ListParameterType => Encs3mV2Features.GetListParameterType();

        public Group Group { get; set; }

        /// <summary>
        /// Reads the view model's group collection, so it works only after Init has set _viewModel.
        /// </summary>
        public ObservableCollection<Group> ListGroups => _viewModel.GroupsSettings.Groups;

        #endregion

        #region Constructor

        public DeviceAdressingView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Besides storing the model, this rebuilds the channel columns from the channel count. The
        /// control can then show any number of channels, whatever number of channel columns the
        /// XAML declares.
        /// </summary>
        public void Init(Encs3mV2ViewModel encs3mViewModel)
        {
            _viewModel = encs3mViewModel;
            _channelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _channelAdressing;
            // The selection panel binds to the view itself for ParameterType, Group and their
            // lists, while the rest of the view binds to the channel addressing.
            ParameterStackPanel.DataContext = this;
            ParameterType = ListParameterType.First();

            // Example with 4 channels and 10 columns: 6 > 4, so indices 9 down to 8 are removed
            // and columns 0 to 7 stay. With 5 channels and 6 columns, the else branch adds i = 2,
            // 3, 4. If the counts already match, the else loop runs zero times.
            if ((AddressingDataGrid.Columns.Count - startChannelColumn) > encs3mViewModel.ChannelsSetting.Channels.Count)
            {
                // Removes from the end so the lower indices still to be visited do not shift.
                for (var i = AddressingDataGrid.Columns.Count - 1; i >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; i--)
                {
                    AddressingDataGrid.Columns.RemoveAt(i);
                }
            }
            else
            {
                for (var i = AddressingDataGrid.Columns.Count - startChannelColumn; i < encs3mViewModel.ChannelsSetting.Channels.Count; i++)
                {
                    // Each added column binds its text to the row's ChannelAddresses[i], so the
                    // row item must have at least as many channel addresses as there are channels.
                    var h = new DataGridTextColumn()
                    {
                        MaxWidth = 75,
                        Binding = new Binding($"ChannelAddresses[{i}].AddressString"),
                        IsReadOnly = true
                    };

                    // The styles are built as XAML text because each binding path must contain the
                    // channel index i. The header binds through the DataGrid's DataContext (the
                    // channel addressing) to that channel's name, port description and tooltip.
                    var headerStyle = $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>"; 
                    headerStyle += $"<Setter Property='ToolTip' Value='{{Binding DataContext.Channels[{i}].ToolTipText, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}'/>";
                    headerStyle += $"<Setter Property='ContentTemplate'>";
                    headerStyle +=     $"<Setter.Value>";
                    headerStyle +=         $"<DataTemplate>";
                    headerStyle +=             $"<StackPanel>";
                    headerStyle +=                  $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{i}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                    headerStyle +=                  $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{i}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                    headerStyle +=             $"</StackPanel>";
                    headerStyle +=         $"</DataTemplate>";
                    headerStyle +=     $"</Setter.Value>";
                    headerStyle += $"</Setter>";
                    headerStyle += $"</Style>";

                    // Cell bindings without RelativeSource resolve against the row item; the
                    // context menu lists that channel's ChannelContextMenuItems and passes the
                    // clicked cell (PlacementTarget) as the command parameter.
                    var cellStyle = $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>";
                    cellStyle += $"<Setter Property='ContextMenu'>";
                    cellStyle +=     $"<Setter.Value>";
                    cellStyle +=         $"<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelAddresses[{i}].ChannelContextMenuItems}}'>";
                    cellStyle +=             $"<ContextMenu.ItemTemplate>";
                    cellStyle +=                 $"<DataTemplate>";
                    cellStyle +=                     $"<TextBlock Text='{{Binding Name}}'/>";
                    cellStyle +=                 $"</DataTemplate>";
                    cellStyle +=             $"</ContextMenu.ItemTemplate>";
                    cellStyle +=             $"<ContextMenu.ItemContainerStyle>";
                    cellStyle +=                 $"<Style TargetType='MenuItem'>";
                    cellStyle +=                     $"<Setter Property='Command'          Value='{{Binding Path=Command}}'/>";
                    cellStyle +=                     $"<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>";
                    cellStyle +=                 $"</Style>";
                    cellStyle +=             $"</ContextMenu.ItemContainerStyle>";
                    cellStyle +=         $"</ContextMenu>";
                    cellStyle +=     $"</Setter.Value>";
                    cellStyle += $"</Setter>";
                    // When several triggers match, the later one wins. So a red incorrect-address
                    // foreground beats the Enable colours, but ChannelEnabled false greys it
                    // again. The Select background likewise beats the IedEven striping.
                    cellStyle +=  $"<Style.Triggers>"; 
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='false'>";
                    cellStyle +=        $"<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='true'>";
                    cellStyle +=        $"<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].UncorrectingAddress}}' Value='true'>";
                    cellStyle +=        $"<Setter Property='Foreground' Value='Red'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>";
                    cellStyle +=        $"<Setter Property='Background' Value='{{DynamicResource  Theme.Background.Even}}'/>";
                    cellStyle +=        $"<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Select}}' Value='true'>";
                    cellStyle +=        $"<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                    cellStyle +=        $"<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=    $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].ChannelEnabled}}' Value='false'>";
                    cellStyle +=        $"<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>";
                    cellStyle +=    $"</DataTrigger>";
                    cellStyle +=  $"</Style.Triggers>";
                    cellStyle += $"</Style>";
                    // XamlReader.Load takes a stream, so the text is encoded as UTF-16 into
                    // memory; a parse failure would throw here, and the as-cast yields null if the
                    // root were not a Style.
                    using (var myStream = new MemoryStream(Encoding.Unicode.GetBytes(cellStyle)))
                    {
                        h.CellStyle = XamlReader.Load(myStream) as Style;
                    }
                    using (var myStream = new MemoryStream(Encoding.Unicode.GetBytes(headerStyle)))
                    {
                        h.HeaderStyle = XamlReader.Load(myStream) as Style;
                    }

                    AddressingDataGrid.Columns.Add(h);
                }
            }
            DataContext = _channelAdressing;
        }

        /// <summary>
        /// Изменение состояния использования параметра
        /// </summary>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            // Counts only channel cells whose Select flag is set, summed across all parameter
            // rows.
            var countEnableChannels = 0;
            var countDisableChannels = 0;

            foreach (var adr in _channelAdressing.ParametersAdressing)
            {
                countEnableChannels += adr.ChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count;
                countDisableChannels += adr.ChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count;
            }

            // Majority vote with ties going to enable. For example, 2 enabled and 3 disabled gives
            // enable; 3 and 3 gives enable; 4 and 1 gives disable. All selected cells then end in
            // the same state.
            var enable = countEnableChannels <= countDisableChannels;

            foreach (var parameterChannelAdressing in _channelAdressing.ParametersAdressing)
            {
                parameterChannelAdressing.ChannelAddresses.Where(c => c.Select).ForEach(c => { c.Enable = enable; });
            }

            // Re-validates all addresses after the enable states change.
            _channelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Выделение всех выделенных параметров
        /// </summary>
        private void SelectAllCells(ParameterTypeEnum type)
        {
            // The first pass clears every channel's Select flag, so the result is exactly the
            // cells of matching rows rather than an addition to the earlier selection.
            foreach (var adressing in _channelAdressing.ParametersAdressing)
            {
                foreach (var channelAddressing in adressing.ChannelAddresses)
                {
                    channelAddressing.Select = false;
                }
            }
            foreach (var adressing in _channelAdressing.ParametersAdressing)
            {
                // ParameterTypeEnum.All selects every row.
                if (type == ParameterTypeEnum.All || adressing.ParameterType == type)
                {
                    foreach (var channelAddressing in adressing.ChannelAddresses)
                    {
                        channelAddressing.Select = true;
                    }
                }
            }
        }

        /// <summary>
        /// Выделение всех выделенных параметров
        /// </summary>
        private void SelectAllCells(Group group)
        {
            foreach (var adressing in _channelAdressing.ParametersAdressing)
            {
                foreach (var channelAddressing in adressing.ChannelAddresses)
                {
                    channelAddressing.Select = false;
                }
            }
            foreach (var adressing in _channelAdressing.ParametersAdressing)
            {
                // Rows are matched to the chosen group with ==.
                if (adressing.Group == group)
                {
                    foreach (var channelAddressing in adressing.ChannelAddresses)
                    {
                        channelAddressing.Select = true;
                    }
                }
            }
        }

        /// <summary>
        /// Переключение на выбор по типу параметра
        /// </summary>
        private void TypeSelectParameterComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Clicking a combobox switches the selection mode and applies the current choice right
            // away, not only when the choice changes.
            ParameterSelectType = EncsParameterSelectType.Parameter;
            SelectionParametersChanged(sender, e);
        }

        /// <summary>
        /// Переключение на выбор по группе параметра
        /// </summary>
        private void TypeSelectGroupComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ParameterSelectType = EncsParameterSelectType.Group;
            SelectionParametersChanged(sender, e);
        }

        /// <summary>
        /// Выбор параметра для выделения
        /// </summary>
        private void SelectionParametersChanged(object sender, RoutedEventArgs e)
        {
            // A null ParameterType or Group leaves the current selection untouched.
            if (ParameterSelectType == EncsParameterSelectType.Parameter)
            {
                if (ParameterType == null) return;
                // EnumIndex is cast directly to ParameterTypeEnum, so the descriptor list must use
                // that enum's values.
                SelectParametersFromType((ParameterTypeEnum)ParameterType.EnumIndex);
            }
            else if (ParameterSelectType == EncsParameterSelectType.Group)
            {
                if (Group == null) return;
                SelectParametersFromGroup(Group);
            }
        }

        /// <summary>
        /// Выбор параметра для выделения из комбобокса 
        /// </summary>
        private void SelectParametersFromType(ParameterTypeEnum type)
        {
            // The count is refreshed before the address box, and the flag is cleared only after
            // both are done.
            _isNotNeedEventSelectionChangedNow = true;
            SelectAllCells(type);
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Выбор параметра для выделения из комбобокса 
        /// </summary>
        private void SelectParametersFromGroup(Group group)
        {
            _isNotNeedEventSelectionChangedNow = true;
            SelectAllCells(group);
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Изменение адреса
        /// </summary>
        private void StartAddressChanged(object sender, TextChangedEventArgs e)
        {
            // After assigning addresses, the box is rewritten with the first real address of the
            // selection; that write is guarded, so it does not assign again.
            SetAddressParameter();
            CalculateParameterAddress();
        }

        /// <summary>
        /// Получить первый действующий адрес из выбранных
        /// </summary>
        private ushort GetFirstAddress()
        {
            // Returns the address of the first selected parameter that is both in use and enabled,
            // in list order; 0 when none qualifies.
            ushort result = 0;
            foreach (var p in _channelAdressing.ParametersAdressing.Where(p => p.Select))
            {
                if (p.IsUse && p.Enable)
                {
                    result = p.AddressRtu;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Выставить новые адреса параметрам
        /// </summary>
        private void SetAddressParameter()
        {
            if (_isNotNeedEventAddressChangedNow) return;

            // Set while addresses are written with SetAddressWithoutCheck and cleared before a
            // single CheckAllAddressing pass at the end.
            _channelAdressing.NotCheckAddresses = true;
            ushort addrValue = 0;
            ushort addrTuValue = 0;
            ushort addrSpValue = 0;

            // On a failed parse, TryParse leaves addrValue at 0, so numbering starts from 0 and
            // the box is reset to show 0.
            if (!ushort.TryParse(StartAddressTextBox.Text, out addrValue))
            {
                StartAddressTextBox.Text = @"0";
            }
            // Tu, Sp and all other types each keep their own counter from the same start. For
            // example, start 10 with selected [Sp, Ai, Sp] gives 10, 10, 11. Disabled parameters
            // are skipped and use up no address.
            addrTuValue = addrSpValue = addrValue;
            var adressingList = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            for (var i = 0; i < adressingList.Count; i++)
            {
                if (adressingList[i].Enable)
                {
                    // With double Tu, a Tu parameter and the next selected parameter, whatever its
                    // type, share one address. The pair's second item is then skipped via i++. For
                    // example, start 5 with [Tu, Tu, Tu, Tu] gives 5, 5, 6, 6. A lone Tu at the
                    // end of the list gets its address without advancing the counter.
                    if (adressingList[i].ParameterType == ParameterTypeEnum.Tu && Encs3mV2Features.DeviceParameterTuIsDouble(_viewModel))
                    {
                        adressingList[i].SetAddressWithoutCheck(addrTuValue);
                        if (adressingList.Count() > i + 1)
                        {
                            adressingList[i + 1].SetAddressWithoutCheck(addrTuValue);
                            addrTuValue++;
                            i++;
                        }
                    }
                    else if (adressingList[i].ParameterType == ParameterTypeEnum.Sp)
                    {
                        adressingList[i].SetAddressWithoutCheck(addrSpValue++);
                    }
                    else
                    {
                        adressingList[i].SetAddressWithoutCheck(addrValue++);
                    }
                }
            }
            _channelAdressing.NotCheckAddresses = false;
            _channelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Вычислить и вывести количество выделенных параметров
        /// </summary>
        private void CalculateParameterCount()
        {
            var typeValue = ParameterTypeEnum.All;
            var count = 0;

            // The label type starts as the first selected type and turns Unknown at the first
            // mismatch. For example, [Tu, Tu] shows Tu (2), [Tu, Sp] shows Unknown (2), and an
            // empty selection shows NotChosen (0).
            var selectedParameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            if (selectedParameters.Count > 0) typeValue = selectedParameters.First().ParameterType;
            foreach (var p in selectedParameters)
            {
                if (typeValue != ParameterTypeEnum.All) typeValue = (typeValue == p.ParameterType) ? p.ParameterType : ParameterTypeEnum.Unknown;
                count++;
            }
            SelectTextBlock.Text = $@"{(count == 0 ? Localization.NotChosen : typeValue.GetDescription())} ({count})";

            // With nothing selected, the start address cannot be edited, because there is nothing
            // to apply it to.
            StartAddressTextBox.IsEnabled = count != 0;
        }

        /// <summary>
        /// Перевычислить и вывести адрес выбранных параметров
        /// </summary>
        private void CalculateParameterAddress()
        {
            // Guarded so the TextChanged raised by this write does not call SetAddressParameter
            // and renumber the selection.
            _isNotNeedEventAddressChangedNow = true;
            StartAddressTextBox.Text = GetFirstAddress().ToString();
            _isNotNeedEventAddressChangedNow = false;
        }

        /// <summary>
        /// Выделение ячеек
        /// </summary>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Skipped while selection by type or group is in progress, so this grid-driven rebuild
            // does not overwrite it.
            if (_isNotNeedEventSelectionChangedNow) return;

            // Очищение выделения
            foreach (var adressing in _channelAdressing.ParametersAdressing)
            {
                foreach (var channelAddressing in adressing.ChannelAddresses)
                {
                    channelAddressing.Select = false;
                }
            }
            // обработка событий выделения
            for (var i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                // Cells are mapped to channels by their column's DisplayIndex, and cells in the
                // fixed leading columns are ignored. The row item must be a ParameterAddress, or
                // the cast throws.
                foreach (var selectItem in AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex == (startChannelColumn + i)))
                {
                    var encsParameterAdressing = (ParameterAddress)selectItem.Item;
                    encsParameterAdressing.ChannelAddresses[i].Select = true;
                }
            }

            // Обработка событий
            CalculateParameterCount();
            // Refreshes the summary and address box in the same order as selection by type or
            // group does.
            CalculateParameterAddress();
        }

        #endregion
    }
}
