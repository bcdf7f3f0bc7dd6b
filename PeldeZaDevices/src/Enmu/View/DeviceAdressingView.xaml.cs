/*
 * Drives a WPF grid that assigns addresses to device parameters per channel. Init binds the view
 * to the view model's channel addressing data and adds or removes grid columns so that one column
 * exists per configured channel after the four leading columns. A cell selection in the grid, or a
 * pick by parameter type or by group, is copied into the Select flag of each ChannelAddress, and
 * then a summary text and the start-address box are refreshed. Editing the start address renumbers
 * the selected parameters and re-validates all addressing. Two boolean flags keep the selection
 * and address handlers from running while the code itself changes the selection or rewrites the
 * address box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Interaction logic for DeviceAdressingView.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement")]
    public partial class DeviceAdressingView
    {
        private Enmu.ViewModel.EnmuViewModel _viewModel;
        /// <summary>
        /// Addressing data taken from the view model in Init; every handler reads it, so Init must
        /// run first.
        /// </summary>
        private ChannelsAdressing _channelAdressing;
        /// <summary>
        /// Records which combo box was used last; SelectionParametersChanged uses it to choose
        /// between picking by type and picking by group.
        /// </summary>
        private EncsParameterSelectType ParameterSelectType { get; set; }
        /// <summary>
        /// Bound from ParameterStackPanel, whose DataContext is this view; Init presets it to the
        /// first entry of ListParameterType.
        /// </summary>
        public EnumDescriptor ParameterType { get; set; }

        /// <summary>
        /// Each read of the property calls EnmuFeatures.GetListParameterType again.
        /// </summary>
        public List<EnumDescriptor> ListParameterType => EnmuFeatures.GetListParameterType();

        public Group Group { get; set; }

        /// <summary>
        /// Reads through _viewModel, so it is only usable after Init.
        /// </summary>
        public ObservableCollection<Group> ListGroups => _viewModel.GroupsSettings.Groups;

        /// <summary>
        /// Set while the code changes the selection itself, so
        /// AddressingDataGrid_SelectedCellsChanged returns at once instead of clearing the
        /// selection that was just made.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow;
        /// <summary>
        /// Set while CalculateParameterAddress rewrites StartAddressTextBox, so the resulting text
        /// change does not renumber parameters through SetAddressParameter.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow;
        private const int rtuAddressColumn = 3;
        /// <summary>
        /// Display index of the first channel column; the columns before it are fixed, and channel
        /// i sits at startChannelColumn + i.
        /// </summary>
        private const int startChannelColumn = 4;

        public DeviceAdressingView()
        {
            InitializeComponent();
        }

        public void Init(Enmu.ViewModel.EnmuViewModel encs3mViewModel)
        {
            _viewModel = encs3mViewModel;
            _channelAdressing = encs3mViewModel.ChannelsAdressing;

            DataContext = _channelAdressing;
            ParameterStackPanel.DataContext = this;
            // Preselects the first parameter type so that a pick by type has a value before the
            // user chooses one.
            ParameterType = ListParameterType.First();

            // Compares the number of channel columns present (all columns minus the fixed ones)
            // with the channel count. Example: 6 columns and 1 channel give 2 > 1, so the column
            // at index 5 is removed; 6 columns and 5 channels add columns for j = 2, 3 and 4.
            if ((AddressingDataGrid.Columns.Count - startChannelColumn) > encs3mViewModel.ChannelsSetting.Channels.Count)
            {
                // Removes columns from the end so the indices of the remaining columns do not
                // shift during deletion.
                for (int i = AddressingDataGrid.Columns.Count - 1; i >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; i--)
                {
                    AddressingDataGrid.Columns.RemoveAt(i);
                }
            }
            else
            {
                // j starts at the number of channel columns already present, so only the missing
                // channels get a column.
                for (int j = AddressingDataGrid.Columns.Count - startChannelColumn; j < encs3mViewModel.ChannelsSetting.Channels.Count; j++)
                {
                    // Each cell shows ChannelAddresses[j].AddressString of its row's parameter and
                    // cannot be edited in the grid.
                    var column = new DataGridTextColumn
                    {
                        MaxWidth = 75,
                        Binding = new System.Windows.Data.Binding($"ChannelAddresses[{j}].AddressString"),
                        IsReadOnly = true
                    };

                    // The style is built as XAML text because its binding paths need the channel
                    // index j inside them. string.Format turns each doubled brace into a single
                    // one, so lines without arguments also pass through it; a plain string would
                    // keep the braces doubled.
                    string headerStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>"); 
                    // The header has no row data, so its bindings climb to the DataGrid and read
                    // from the grid's DataContext.
                    headerStyle += string.Format("<Setter Property='ToolTip' Value='{{Binding DataContext.Channels[{0}].ToolTipText, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}'/>", j);
                    headerStyle += string.Format("<Setter Property='ContentTemplate'>");
                    headerStyle += string.Format("<Setter.Value>");
                    headerStyle += string.Format("<DataTemplate>");
                    headerStyle += string.Format("<StackPanel>");
                    headerStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", j);
                    headerStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", j);
                    headerStyle += string.Format("</StackPanel>");
                    headerStyle += string.Format("</DataTemplate>");
                    headerStyle += string.Format("</Setter.Value>");
                    headerStyle += string.Format("</Setter>");
                    headerStyle += string.Format("</Style>");

                    // Cell bindings resolve against the row's item, so paths such as
                    // ChannelAddresses[j] address the channel of that parameter.
                    string cellStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}'  BasedOn='{{StaticResource EncsDataGridCellStyle}}'>"); 
                    cellStyle += string.Format("<Setter Property='ContextMenu'>");
                    cellStyle += string.Format("<Setter.Value>");
                    // Menu items come from the channel's ChannelContextMenuItems. Each MenuItem
                    // runs the item's Command and passes the clicked cell (PlacementTarget) as the
                    // parameter.
                    cellStyle += string.Format("<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelAddresses[{0}].ChannelContextMenuItems}}'>", j);
                    cellStyle += string.Format("<ContextMenu.ItemTemplate>");
                    cellStyle += string.Format("<DataTemplate>");
                    cellStyle += string.Format("<TextBlock Text='{{Binding Name}}'/>");
                    cellStyle += string.Format("</DataTemplate>");
                    cellStyle += string.Format("</ContextMenu.ItemTemplate>");
                    cellStyle += string.Format("<ContextMenu.ItemContainerStyle>"); 
                    cellStyle += string.Format("<Style TargetType='MenuItem'>");
                    cellStyle += string.Format("<Setter Property='Command'          Value='{{Binding Path=Command}}'/>");
                    cellStyle += string.Format("<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>");
                    cellStyle += string.Format("</Style>");
                    cellStyle += string.Format("</ContextMenu.ItemContainerStyle>"); 
                    cellStyle += string.Format("</ContextMenu>");
                    cellStyle += string.Format("</Setter.Value>");
                    cellStyle += string.Format("</Setter>");

                    // When several style triggers match, the later one wins for a shared property.
                    // So the red UncorrectingAddress foreground overrides the Enable colours, a
                    // false ChannelEnabled overrides red, and the selected background overrides
                    // the even-row background.
                    cellStyle += string.Format("<Style.Triggers>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='false'>", j);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='true'>", j);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");

                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].UncorrectingAddress}}' Value='true'>", j);
                    cellStyle += string.Format("    <Setter Property='Foreground' Value='Red'/>");
                    cellStyle += string.Format("</DataTrigger>");

                    // Установка цвета фона, для четных строк
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>");
                    cellStyle += string.Format("<Setter Property='Background' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    cellStyle += string.Format("</DataTrigger>");

                    // Установка цвета фона, для выбранных парметров
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Select}}' Value='true'>", j);                    
                    cellStyle += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    cellStyle += string.Format("</DataTrigger>");

                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].ChannelEnabled}}' Value='false'>", j);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("</Style.Triggers>");

                    cellStyle += string.Format("</Style>");

                    using (var stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(cellStyle)))
                    {
                        // The as cast leaves CellStyle null if the parsed markup is not a Style.
                        column.CellStyle = System.Windows.Markup.XamlReader.Load(stream) as Style;
                    }

                    using (var stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(headerStyle)))
                    {
                        column.HeaderStyle = System.Windows.Markup.XamlReader.Load(stream) as Style;
                    }

                    // Appended after the existing columns, so channel j's column follows the fixed
                    // ones in order.
                    AddressingDataGrid.Columns.Add(column);
                }
            }

            DataContext = _channelAdressing;
        }

        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            // Flips Enable on every selected channel cell by majority. If no more cells are
            // enabled than disabled, all of them become enabled; otherwise all become disabled.
            // Example: 2 enabled and 2 disabled give true; 3 enabled and 1 disabled give false;
            // with nothing selected both counts are 0 and no cell changes.
            int enableCount = 0;
            int disableCount = 0;
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                enableCount += parameter.ChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count;
                disableCount += parameter.ChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count;
            }

            bool enable = enableCount <= disableCount;

            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                parameter.ChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);
            }

            // Validates the addressing once, after all Enable flags are set.
            _channelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Выбрать все ячейки типа type 
        /// </summary>
        private void SelectAllCells(ParameterTypeEnum type)
        {
            // Clears every channel selection first, so the result holds only the chosen type;
            // ParameterTypeEnum.All selects every channel of every parameter.
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                if (type == ParameterTypeEnum.All || parameter.ParameterType == type)
                {
                    foreach (var channel in parameter.ChannelAddresses)
                    {
                        channel.Select = true;
                    }
                }
            }
        }

        private void SelectAllCells(Group group)
        {
            // Uses the same clear-then-select pass as the type overload, matching parameters whose
            // Group equals the picked group.
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                if (parameter.Group == group)
                {
                    foreach (var channel in parameter.ChannelAddresses)
                    {
                        channel.Select = true;
                    }
                }
            }
        }

        private void TypeSelectParameterComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Records the mode before delegating, since SelectionParametersChanged picks its
            // branch from it.
            ParameterSelectType = EncsParameterSelectType.Parameter;
            SelectionParametersChanged(sender, e);
        }

        private void TypeSelectGroupComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ParameterSelectType = EncsParameterSelectType.Group;
            SelectionParametersChanged(sender, e);
        }

        /// <summary>
        /// Shared by both combo handlers; when no type or group is picked, it returns without
        /// touching the selection.
        /// </summary>
        private void SelectionParametersChanged(object sender, RoutedEventArgs e)
        {
            if (ParameterSelectType == EncsParameterSelectType.Parameter)
            {
                if (ParameterType == null)
                {
                    return;
                }

                // The descriptor's EnumIndex is taken directly as the ParameterTypeEnum value.
                SelectParametersFromType((ParameterTypeEnum)ParameterType.EnumIndex); 
            }
            else if (ParameterSelectType == EncsParameterSelectType.Group)
            {
                if (Group == null)
                {
                    return;
                }

                SelectParametersFromGroup(Group);
            }
        }

        /// <summary>
        /// Выбрать параметры типа
        /// </summary>
        /// <param name="type"></param>
        private void SelectParametersFromType(ParameterTypeEnum type)
        {
            // Keeps AddressingDataGrid_SelectedCellsChanged from wiping this selection while
            // Select flags change; the flag is reset at the end. The summary is computed after the
            // selection, and the start-address box is filled last, from the new selection.
            _isNotNeedEventSelectionChangedNow = true;

            SelectAllCells(type);
            CalculateParameterCount();
            CalculateParameterAddress();

            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Выбрать парметры в группе
        /// </summary>
        /// <param name="group"></param>
        private void SelectParametersFromGroup(Group group)
        {
            // Same guarded sequence as SelectParametersFromType, but selecting by group.
            _isNotNeedEventSelectionChangedNow = true;

            SelectAllCells(group);
            CalculateParameterCount();
            CalculateParameterAddress();

            _isNotNeedEventSelectionChangedNow = false;
        }

        private void StartAddressChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Renumbers the selected parameters from the typed start value, then rewrites the box
            // with the first resulting address.
            SetAddressParameter();

            CalculateParameterAddress();
        }

        private const int startAddress = 0;
        private const int startRtuRegister = 0;
        /// <summary>
        /// Returns the AddressRtu of the first selected parameter, in ParametersAdressing order,
        /// that is both in use and enabled. It returns 0 when none qualifies, including when
        /// nothing is selected.
        /// </summary>
        private ushort GetFirstAddress()
        {
            ushort minAddress = startAddress;

            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing.Where(p => p.Select))
            {
                if (parameter.IsUse 
                    && parameter.Enable)
                {
                    minAddress = parameter.AddressRtu;
                    break;
                }
            }
            return minAddress;
        }

        private void SetAddressParameter()
        {
            // Returns while CalculateParameterAddress writes the box, so text set by the code
            // causes no renumbering.
            if (_isNotNeedEventAddressChangedNow)
            {
                return;
            }

            // Turns off per-address checking during the bulk assignment; the single
            // CheckAllAddressing call at the end validates the final state.
            _channelAdressing.NotCheckAddresses = true;

            ushort startLogicAddress = startAddress;
            ushort startRtuRegisterLocal = startRtuRegister;
            ushort obbAddress = startAddress;

            // Text that does not parse as a ushort (empty, negative, above 65535 or not numeric)
            // is replaced with 0, and numbering starts at 0.
            if (!ushort.TryParse(StartAddressTextBox.Text, out startLogicAddress))
            {
                StartAddressTextBox.Text = startAddress.ToString();
                startLogicAddress = startAddress;
            }

            // Three counters start at the same value: one for Tu, one for Sp and one for all other
            // types. Each family is therefore numbered from the start on its own.
            obbAddress = startRtuRegisterLocal = startLogicAddress;

            var parameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();

            // Disabled parameters are skipped and take no address. Example: start 10 and selected
            // [Tu, Tu, Ti, Sp, Tu, Tu], all enabled. The first Tu pair both get 10, Ti gets 10, Sp
            // gets 10 and the second Tu pair gets 11.
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Enable)
                {
                    if (parameters[i].ParameterType == ParameterTypeEnum.Tu)
                    {
                        parameters[i].SetAddressWithoutCheck(startRtuRegisterLocal);

                        // A Tu parameter shares its register with the next selected parameter,
                        // which i++ then skips; the partner's type and Enable are not checked. A
                        // Tu that is last in the list gets its address, but the counter does not
                        // advance.
                        if (parameters.Count() > (i + 1))
                        {
                            parameters[i + 1].SetAddressWithoutCheck(startRtuRegisterLocal);
                            startRtuRegisterLocal++;
                            i++;
                        }
                    }
                    else if (parameters[i].ParameterType == ParameterTypeEnum.Sp)
                    {
                        // Post-increment: the parameter gets the current value, then the Sp
                        // counter moves on.
                        parameters[i].SetAddressWithoutCheck(obbAddress++);
                    }
                    else
                    {
                        parameters[i].SetAddressWithoutCheck(startLogicAddress++);
                    }
                }
            }

            _channelAdressing.NotCheckAddresses = false;

            _channelAdressing.CheckAllAddressing();
        }

        private void CalculateParameterCount()
        {
            ParameterTypeEnum type = ParameterTypeEnum.All;
            int count = 0;
            // The summary type is the first selected parameter's type while every selected
            // parameter matches it. It becomes All at the first mismatch and stays All after that.
            var selectedParameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();

            if (selectedParameters.Count > 0)
            {
                type = selectedParameters.First().ParameterType;
            }

            foreach (var parameter in selectedParameters)
            {
                if (type != ParameterTypeEnum.All)
                {
                    // Example: selected [Ti, Ti, Tu] keeps Ti twice, then falls to All, and the
                    // text shows the All description with (3).
                    type = type == parameter.ParameterType ? parameter.ParameterType : ParameterTypeEnum.All;
                }

                count++;
            }

            SelectTextBlock.Text = $"{(count == 0 ? Localization.NotChosen : type.GetDescription())} ({count})";
            // The start-address box is editable only while at least one parameter is selected.
            StartAddressTextBox.IsEnabled = count == 0 ? false : true; 
        }

        /// <summary>
        /// Вычислениее адреса добавляемых параметров
        /// </summary>
        private void CalculateParameterAddress()
        {
            // Guards the write below so the TextChanged it raises does not renumber through
            // SetAddressParameter.
            _isNotNeedEventAddressChangedNow = true;

            StartAddressTextBox.Text = GetFirstAddress().ToString();

            _isNotNeedEventAddressChangedNow = false;
        }

        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Ignored while the selection is being set from code.
            if (_isNotNeedEventSelectionChangedNow)
            {
                return;
            }

            // Rebuilds the channel selection from scratch out of the grid's currently selected
            // cells.
            foreach (ParameterAddress parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }

            // Cells are mapped to channels by display position: display index startChannelColumn +
            // i is channel i. For example, a cell in display column 6 marks ChannelAddresses[2] of
            // its row; cells in the fixed columns select nothing.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                foreach (var cells in AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex == startChannelColumn + i))
                {
                    // The cast expects every row item to be a ParameterAddress.
                    var item = (ParameterAddress) cells.Item;
                    item.ChannelAddresses[i].Select = true;
                }
            }

            CalculateParameterCount();
            CalculateParameterAddress();
        }
    }
}
