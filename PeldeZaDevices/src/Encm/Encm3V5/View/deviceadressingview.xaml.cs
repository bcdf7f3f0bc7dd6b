/*
 * Code-behind for a WPF grid that shows parameters as rows and device channels as columns, lets
 * the user select cells, and assigns sequential addresses to the selected parameters. Init binds
 * the grid to the view model's channel addressing object. It then trims or adds one generated
 * column per channel, building each column's cell and header styles from XAML text. A selection
 * reaches the model through the Select flag on each channel address, set either from the grid's
 * selected cells or in bulk by parameter type or group. Each selection change refreshes the
 * summary text and the start address box, and editing that box renumbers the selected parameters;
 * two guard flags stop these handlers from re-triggering each other.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.View;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Extensions;
using ViewModel;

public partial class DeviceAdressingView
{
    private Encm3V5ViewModel _viewModel;
    private ChannelsAdressing _channelAdressing;
    /// <summary>
    /// While true, the grid's SelectedCellsChanged handler returns at once, so a bulk selection by
    /// type or group is not replaced by the grid's own selected cells.
    /// </summary>
    private bool _isNotNeedEventSelectionChangedNow;
    /// <summary>
    /// While true, SetAddressParameter returns at once; it is raised while the start address box is
    /// filled by code, so that write does not renumber parameters.
    /// </summary>
    private bool _isNotNeedEventAddressChangedNow;

    private const int rtuAddressColumn = 3;
    /// <summary>
    /// Columns 0 to 3 are fixed; channel i is shown in column startChannelColumn + i, so channel 0
    /// sits at index 4.
    /// </summary>
    private const int startChannelColumn = 4;
     
    private EncsParameterSelectType ParameterSelectType { get; set; } // Режим выбора параметра
    public EnumDescriptor ParameterType { get; set; }

    /// <summary>
    /// Built anew on every read; Init takes its first entry as the default parameter type.
    /// </summary>
    public List<EnumDescriptor> ListParameterType => Encm3V5Features.GetListParameterType();


    public Group Group { get; set; }
    public ObservableCollection<Group> ListGroups => _viewModel.GroupsSettings.Groups;


    public DeviceAdressingView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Must run before any handler fires, since every handler reads _viewModel and
    /// _channelAdressing, which stay null until they are set here.
    /// </summary>
    public void Init(Encm3V5ViewModel encs3mViewModel)
    {
        _viewModel = encs3mViewModel;
        _channelAdressing = encs3mViewModel.ChannelsAdressing;

        this.DataContext = _channelAdressing;
        // Bindings inside the parameter panel resolve against this view's own properties, such as
        // ParameterType and Group, rather than against the addressing model.
        ParameterStackPanel.DataContext = this;
        ParameterType = ListParameterType.First();


        // Если каналов больше, чем ячеек, добавляем 
        // Если меньше - удаляме
        if (AddressingDataGrid.Columns.Count - startChannelColumn > encs3mViewModel.ChannelsSetting.Channels.Count)
        {
            // Removes trailing channel columns from the end down to index Channels.Count + 4; for
            // example, 10 columns and 4 channels leave columns 0 to 7.
            for (var i = AddressingDataGrid.Columns.Count - 1; i >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; i--)
            {
                AddressingDataGrid.Columns.RemoveAt(i);
            }
        }
        else
        {
            // Starts at the first channel index that has no column; with 4 fixed columns, 2
            // channel columns and 5 channels, i runs 2, 3 and 4.
            for (int i = AddressingDataGrid.Columns.Count - startChannelColumn; i < encs3mViewModel.ChannelsSetting.Channels.Count; i++)
            {
                var newDataGridTextColumn = new DataGridTextColumn();
                newDataGridTextColumn.MaxWidth = 75;
                // The row item is a parameter, and index i picks this channel's address within
                // that row; IsReadOnly keeps the cell from being edited.
                newDataGridTextColumn.Binding = new Binding($"ChannelAddresses[{i}].AddressString");
                newDataGridTextColumn.IsReadOnly = true;

                // The header shows the channel name and its interface port, both bound through a
                // RelativeSource to the DataGrid, so they read the grid's DataContext at channel
                // index i; braces are doubled to survive string interpolation.
                var style =
                    $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' " +
                    $"xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  " +
                    $"TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>";

                style += $"<Setter Property='ToolTip' Value='{{Binding DataContext.Channels[{i}].ToolTipText, " +
                         $"RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}'/>";

                style += $"<Setter Property='ContentTemplate'>";
                style += $"<Setter.Value>";
                style += $"<DataTemplate>";
                style += $"<StackPanel>";
                style += $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{i}], " +
                         $"RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                style += $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{i}].InterfacePort.Description, " +
                         $"RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                style += $"</StackPanel>";
                style += $"</DataTemplate>";
                style += $"</Setter.Value>";
                style += $"</Setter>";

                style += $"</Style>";

                // The cell's context menu lists this channel's menu items and passes the clicked
                // cell, the menu's PlacementTarget, as the command parameter.
                var styleCell = $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' " +
                                $"xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
                                $"TargetType='{{x:Type DataGridCell}}'  BasedOn='{{StaticResource EncsDataGridCellStyle}}'>";
                styleCell += $"<Setter Property='ContextMenu'>";
                styleCell += $"<Setter.Value>";
                styleCell += $"<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelAddresses[{i}].ChannelContextMenuItems}}'>";
                styleCell += $"<ContextMenu.ItemTemplate>";
                styleCell += $"<DataTemplate>";
                styleCell += $"<TextBlock Text='{{Binding Name}}'/>";
                styleCell += $"</DataTemplate>";
                styleCell += $"</ContextMenu.ItemTemplate>";
                styleCell += $"<ContextMenu.ItemContainerStyle>";
                styleCell += $"<Style TargetType='MenuItem'>";
                styleCell += $"<Setter Property='Command'          Value='{{Binding Path=Command}}'/>";
                styleCell += $"<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>";
                styleCell += $"</Style>";
                styleCell += $"</ContextMenu.ItemContainerStyle>";
                styleCell += $"</ContextMenu>";
                styleCell += $"</Setter.Value>";
                styleCell += $"</Setter>";

                // When several matching triggers set the same property, WPF applies the last one.
                // So ChannelEnabled false greys a cell even when its address is flagged red, and
                // the selection background overrides the even-row background.
                styleCell += $"<Style.Triggers>";
                styleCell += $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='false'>";
                styleCell += $"<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>";
                styleCell += $"</DataTrigger>";
                styleCell += $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='true'>";
                styleCell += $"<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>";
                styleCell += $"</DataTrigger>";

                styleCell += $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].UncorrectingAddress}}' Value='true'>";
                styleCell += $"<Setter Property='Foreground' Value='Red'/>";
                styleCell += $"</DataTrigger>";

                styleCell += $"<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>";
                styleCell += $"<Setter Property='Background' Value='{{DynamicResource  Theme.Background.Even}}'/>";
                styleCell += $"<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>";
                styleCell += $"</DataTrigger>";

                styleCell += $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Select}}' Value='true'>";
                styleCell += $"<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                styleCell += $"<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                styleCell += $"</DataTrigger>";

                styleCell += $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].ChannelEnabled}}' Value='false'>";
                styleCell += $"<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>";
                styleCell += $"</DataTrigger>";

                styleCell += $"</Style.Triggers>";

                styleCell += $"</Style>";


                // The XAML text is encoded as UTF-16 bytes and parsed into a Style; the as-cast
                // yields null if the parsed root is not a Style.
                using (var styleReader = new MemoryStream(Encoding.Unicode.GetBytes(styleCell)))
                {
                    newDataGridTextColumn.CellStyle = XamlReader.Load(styleReader) as Style;
                }


                using (var styleReader = new MemoryStream(Encoding.Unicode.GetBytes(style)))
                {
                    newDataGridTextColumn.HeaderStyle = XamlReader.Load(styleReader) as Style;
                }

                AddressingDataGrid.Columns.Add(newDataGridTextColumn);
            }
        }

        this.DataContext = _channelAdressing;
    }

    private void EnableButtonClick(object sender, RoutedEventArgs e)
    {
        // Counts the selected cells across every parameter row, split by their current Enable
        // state.
        int notSelectedCount = 0;
        int selectedCount = 0;
        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            notSelectedCount += parameter.ChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count;
            selectedCount += parameter.ChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count;
        }

        // Enables all selected cells when disabled ones are at least as many as enabled ones,
        // otherwise disables them all. Example: 3 disabled and 2 enabled enables all five; 1
        // disabled and 4 enabled disables all five; a 2–2 tie enables.
        var enable = (notSelectedCount >= selectedCount);
        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            parameter.ChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);
        }

        // Re-validates all addresses once, after the bulk change.
        _channelAdressing.CheckAllAddressing();
    }

    /// <summary>
    /// Выделить ВСЕ ячейки заданного параметра
    /// </summary>
    private void SelectAllCells(ParameterTypeEnum type)
    {
        // Очищаем выделение
        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            foreach (var channelAddress in parameter.ChannelAddresses)
            {
                channelAddress.Select = false;
            }
        }

        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            // ParameterTypeEnum.All matches every row, so it selects every channel cell of every
            // parameter.
            if (type == ParameterTypeEnum.All || parameter.ParameterType == type)
            {
                foreach (var channelAddress in parameter.ChannelAddresses)
                {
                    channelAddress.Select = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Выделить ВСЕ ячейки в параметрах заданной группы
    /// </summary>
    private void SelectAllCells(Group group)
    {
        // Очищаем выделение
        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            foreach (var channelAddress in parameter.ChannelAddresses)
            {
                channelAddress.Select = false;
            }
        }

        foreach (var parameter in _channelAdressing.ParametersAdressing)
        {
            // Rows are matched on their Group compared by ==; rows with another group or none stay
            // cleared.
            if (parameter.Group == group)
            {
                foreach (var channelAddress in parameter.ChannelAddresses)
                {
                    channelAddress.Select = true;
                }
            }
        }
    }

    /// <summary>
    /// Switches the selection mode to by-type and reapplies the selection at once with the current
    /// ParameterType.
    /// </summary>
    private void TypeSelectParameterComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
    {
        ParameterSelectType = EncsParameterSelectType.Parameter;
        SelectionParametersChanged(sender, e);
    }

    /// <summary>
    /// Switches the selection mode to by-group and reapplies the selection at once with the current
    /// Group.
    /// </summary>
    private void TypeSelectGroupComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
    {
        ParameterSelectType = EncsParameterSelectType.Group;
        SelectionParametersChanged(sender, e);
    }


    /// <summary>
    /// Dispatches on the current mode; it does nothing while the chosen type or group is null,
    /// which leaves the previous selection in place.
    /// </summary>
    private void SelectionParametersChanged(object sender, RoutedEventArgs e)
    {
        if (ParameterSelectType == EncsParameterSelectType.Parameter)
        {
            if (ParameterType == null)
                return;
            // EnumIndex is cast directly to ParameterTypeEnum, so the descriptor indices must
            // match the enum's numeric values.
            SelectParametersFromType((ParameterTypeEnum)ParameterType.EnumIndex);
        }
        else if (ParameterSelectType == EncsParameterSelectType.Group)
        {
            if (Group == null)
                return;
            SelectParametersFromGroup(Group);
        }
    }

    private void SelectParametersFromType(ParameterTypeEnum type)
    {
        // The guard keeps the grid's selection handler from clearing the Select flags set here;
        // the count and start address are refreshed before the guard is lowered.
        _isNotNeedEventSelectionChangedNow = true;
        SelectAllCells(type);
        CalculateParameterCount();
        CalculateParameterAddress();
        _isNotNeedEventSelectionChangedNow = false;
    }

    private void SelectParametersFromGroup(Group group)
    {
        _isNotNeedEventSelectionChangedNow = true;
        SelectAllCells(group);
        CalculateParameterCount();
        CalculateParameterAddress();
        _isNotNeedEventSelectionChangedNow = false;
    }


    /// <summary>
    /// Runs on every text change, including changes made by code. CalculateParameterAddress then
    /// rewrites the box with the first enabled address under its guard, so the new text does not
    /// start another renumbering.
    /// </summary>
    private void StartAddressChanged(object sender, TextChangedEventArgs e)
    {
        SetAddressParameter();
        CalculateParameterAddress();
    }


    /// <summary>
    /// Returns the AddressRtu of the first selected parameter, in collection order, that is both in
    /// use and enabled, or 0 when none qualifies.
    /// </summary>
    private ushort GetFirstAddress()
    {
        ushort address = 0;
        foreach (var parameter in _channelAdressing.ParametersAdressing.Where(p => p.Select))
        {
            if (parameter.IsUse && parameter.Enable)
            {
                address = parameter.AddressRtu;
                break;
            }
        }
        return address;
    }

    private void SetAddressParameter()
    {
        if (_isNotNeedEventAddressChangedNow)
            return;
            
        // Per-address checks are suspended while parameters are renumbered one by one; a single
        // CheckAllAddressing runs at the end.
        _channelAdressing.NotCheckAddresses = true;
        ushort currentAnalogAddress = 0;
        ushort currentAnalogAddressTu = 0;
        ushort currentDiscreteAddress = 0;
            
        // Text that is not a number from 0 to 65535 resets the box to "0". That write raises
        // TextChanged, so this method runs once more, nested, with 0, while the outer run
        // continues with the 0 that TryParse leaves on failure.
        if (!ushort.TryParse(StartAddressTextBox.Text, out currentAnalogAddress))
            StartAddressTextBox.Text = 0.ToString();

        // All three counters start from the same value, so Tu, Sp and the remaining types are each
        // numbered from the start address independently.
        currentAnalogAddressTu = currentDiscreteAddress = currentAnalogAddress;

        var parameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
        for (var i = 0; i < parameters.Count; i++)
        {
            // Disabled parameters keep their current address and use up no number.
            if (parameters[i].Enable)
            {
                // When Tu is double, a Tu parameter and the next selected parameter share one
                // address, whatever the next one's type or Enable state, and the next one is
                // skipped. A Tu in last position takes the address without advancing the counter.
                // Example: start 10 with Tu, Tu, Sp, Tu, Tu selected gives the Tu pairs 10 and 11
                // and the Sp 10.
                if (parameters[i].ParameterType == ParameterTypeEnum.Tu && Encm3V5Features.DeviceParameterTuIsDouble(_viewModel))
                {
                    parameters[i].SetAddressWithoutCheck(currentAnalogAddressTu);
                    if (parameters.Count() > i + 1)
                    {
                        parameters[i + 1].SetAddressWithoutCheck(currentAnalogAddressTu);
                        currentAnalogAddressTu++;
                        i++;
                    }
                }
                else if (parameters[i].ParameterType == ParameterTypeEnum.Sp)
                {
                    parameters[i].SetAddressWithoutCheck(currentDiscreteAddress++);
                }
                else
                {
                    // The postfix increment assigns the current value and then advances; past
                    // 65535 a ushort wraps to 0 in an unchecked context.
                    parameters[i].SetAddressWithoutCheck(currentAnalogAddress++);
                }
            }
        }

        _channelAdressing.NotCheckAddresses = false;
        _channelAdressing.CheckAllAddressing();
    }

    /// <summary>
    /// The type stays that of the first selected parameter while all of them match, and becomes All
    /// once one differs. Example: Tu, Tu shows Tu's description (2); Tu, Sp shows All's description
    /// (2); nothing selected shows NotChosen (0) and disables the start address box.
    /// </summary>
    private void CalculateParameterCount()
    {
        var type = ParameterTypeEnum.All;
        int count = 0;

        var parameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
        if (parameters.Count > 0)
            type = parameters.First().ParameterType;

        foreach (var parameter in parameters)
        {
            if (type != ParameterTypeEnum.All)
                type = type == parameter.ParameterType ? parameter.ParameterType : ParameterTypeEnum.All;
            count++;
        }

        SelectTextBlock.Text = $"{(count == 0 ? PeldeZa.Properties.Localization.NotChosen : type.GetDescription())} ({count})";
        StartAddressTextBox.IsEnabled = count != 0;
    }

    private void CalculateParameterAddress()
    {
        // The guard keeps StartAddressChanged from renumbering parameters when this write raises
        // TextChanged.
        _isNotNeedEventAddressChangedNow = true;
        StartAddressTextBox.Text = GetFirstAddress().ToString();
        _isNotNeedEventAddressChangedNow = false;
    }

    private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
        // Rebuilds the model's Select flags from the grid's selected cells. Cells in the fixed
        // columns are ignored, and a cell in display column 4 + i marks channel i of its row's
        // parameter.
        if (_isNotNeedEventSelectionChangedNow)
            return;
        
        // Очищаем выделение
        foreach (var parameter in _channelAdressing.ParametersAdressing)
            foreach (var channelAddress in parameter.ChannelAddresses)
                channelAddress.Select = false;

        // Выделить нужные ячейки
        for (var i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            foreach (var channelParameter in AddressingDataGrid.SelectedCells
                     .Where(c => c.Column.DisplayIndex == (startChannelColumn + i)))
            {
                // The row item is cast directly, so every selected row must hold a
                // ParameterAddress.
                var parameter = (ParameterAddress)channelParameter.Item;
                parameter.ChannelAddresses[i].Select = true;
            }


        CalculateParameterCount();
        CalculateParameterAddress();
    }
}
