/*
 * Code-behind for a WPF view that shows a grid with one row per parameter and one column per
 * channel address, and lets the user select cells, switch them on or off and number them from a
 * start address. Init must run first: it stores the view models, sets the data contexts and makes
 * the number of channel columns match the channel count, building each new column's styles from
 * XAML text. Selection comes from three places: grid cell selection, a parameter-type picker and a
 * group picker. Each one sets the Select flags on the channel addresses and then refreshes the
 * summary text and the start-address box. Two guard flags keep handlers that code triggers from
 * feeding changes back into the selection or the addresses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class EncsDeviceAdressing
    {
        /// <summary>
        /// Set in Init; ListGroups and the channel count used in the selection handler read through
        /// it, so neither works before Init.
        /// </summary>
        Encs3mEXViewModel _parentViewModel;
        EncsChannelsAdressing _encsChannelAdressing;

        /// <summary>
        /// Raised while code sets the selection by type or group, so
        /// AddressingDataGrid_SelectedCellsChanged returns early instead of rebuilding the Select
        /// flags from the grid's own cell selection.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow;
        /// <summary>
        /// Raised while CalculateParameterAddress writes StartAddressTextBox, so
        /// SetAddressParameter returns early and the shown first address is not written back over
        /// every selected parameter.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow;

        private const int rtuAddressColumn = 2;
        /// <summary>
        /// Columns before this index are fixed; channel i is shown at column startChannelColumn +
        /// i, both when columns are built and when selected cells are mapped back to channels.
        /// </summary>
        private const int startChannelColumn = 3;

        /// <summary>
        /// Records which picker was clicked last; SelectionParametersChanged switches on it.
        /// </summary>
        private EncsParameterSelectType ParameterSelectType { get; set; }
        public EnumDescriptor ParameterType { get; set; }
        /// <summary>
        /// Rebuilt on every read through Encs3mEXFeatures rather than cached.
        /// </summary>
        public List<EnumDescriptor> ListParameterType { get { return Encs3mEXFeatures.GetListParameterType(); } }
        public EncsGroup Group { get; set; }
        public ObservableCollection<EncsGroup> ListGroups { get { return _parentViewModel.GroupsSettings.Groups; } }

        public EncsDeviceAdressing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trims or adds channel columns so that there are exactly startChannelColumn +
        /// Channels.Count columns. For example, 8 columns and 3 channels removes indexes 7 and 6,
        /// leaving 3 fixed and 3 channel columns. With 3 columns and 4 channels it adds columns for
        /// i = 0 to 3.
        /// </summary>
        public void Init(Encs3mEXViewModel encs3mViewModel)
        {
            _parentViewModel = encs3mViewModel;
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _encsChannelAdressing;
            // The picker panel binds to this view itself (ParameterType, Group and their lists),
            // while the rest of the view binds to the channels addressing object.
            ParameterStackPanel.DataContext = this;

            // When the counts already match, the else branch runs its loop zero times.
            if (AddressingDataGrid.Columns.Count - startChannelColumn > encs3mViewModel.ChannelsSetting.Channels.Count)
            {
                for (int i = AddressingDataGrid.Columns.Count - 1; i >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; i--)
                {
                    AddressingDataGrid.Columns.RemoveAt(i);
                }
            }
            else
            {
                for (int i = AddressingDataGrid.Columns.Count - startChannelColumn; i < encs3mViewModel.ChannelsSetting.Channels.Count; i++)
                {

                    // The cell shows the row's address for channel i and is read-only; addresses
                    // are changed through the start-address box or the context menu.
                    var column = new DataGridTextColumn
                    {
                        MaxWidth = 75,
                        Binding = new System.Windows.Data.Binding(String.Format("EncsChannelAddresses[{0}].AddressString", i)),
                        IsReadOnly = true
                    };

                    //Header template
                    var eHeaderStyle = String.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'");
                    // The styles are built as XAML text so that the channel index i can sit inside
                    // the binding paths; doubled braces are the String.Format escape for literal
                    // braces. The header reads ListChannelName[i] and
                    // Channels[i].InterfacePort.Description from the DataGrid's DataContext.
                    eHeaderStyle += String.Format(" TargetType='DataGridColumnHeader'>");
                    eHeaderStyle += String.Format("<Setter Property='ContentTemplate'>");
                    eHeaderStyle += String.Format("<Setter.Value>");
                    eHeaderStyle += String.Format("<DataTemplate>");
                    eHeaderStyle += String.Format("<StackPanel>");
                    eHeaderStyle += String.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                    eHeaderStyle += String.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                    eHeaderStyle += String.Format("</StackPanel>");
                    eHeaderStyle += String.Format("</DataTemplate>");
                    eHeaderStyle += String.Format("</Setter.Value>");
                    eHeaderStyle += String.Format("</Setter>");
                    eHeaderStyle += String.Format("</Style>");

                    //Cell template
                    string eCellStyle = String.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'");

                    // Gray is the base look; the triggers below change it per channel address.
                    eCellStyle += String.Format(" TargetType='{{x:Type DataGridCell}}'  BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                    eCellStyle += String.Format("<Setter Property='Background' Value='LightGray'/>");
                    eCellStyle += String.Format("<Setter Property='BorderBrush' Value='LightGray'/>");

                    //Меню
                    eCellStyle += String.Format("<Setter Property='ContextMenu'>");
                    eCellStyle += String.Format("<Setter.Value>");
                    // Menu items come from the channel address of this row and column, and each
                    // MenuItem's CommandParameter is the menu's PlacementTarget, which is the
                    // clicked cell.
                    eCellStyle += String.Format("<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=EncsChannelAddresses[{0}].ChannelContextMenuItems}}'>", i);
                    eCellStyle += String.Format("<ContextMenu.ItemTemplate>");
                    eCellStyle += String.Format("<DataTemplate>");
                    eCellStyle += String.Format("<TextBlock Text='{{Binding Name}}'/>");
                    eCellStyle += String.Format("</DataTemplate>");
                    eCellStyle += String.Format("</ContextMenu.ItemTemplate>");
                    eCellStyle += String.Format("<ContextMenu.ItemContainerStyle>");
                    eCellStyle += String.Format("<Style TargetType='MenuItem'>");
                    eCellStyle += String.Format("<Setter Property='Command'          Value='{{Binding Path=Command}}'/>");
                    eCellStyle += String.Format("<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>");
                    eCellStyle += String.Format("</Style>");
                    eCellStyle += String.Format("</ContextMenu.ItemContainerStyle>");
                    eCellStyle += String.Format("</ContextMenu>");
                    eCellStyle += String.Format("</Setter.Value>");
                    eCellStyle += String.Format("</Setter>");


                    // When several triggers set the same property, the later one in the list wins.
                    // So Red for a bad address beats the enable colors, ChannelEnabled false turns
                    // the text back to DarkGray, and the LightBlue selection background beats the
                    // IedEven shading.
                    eCellStyle += String.Format("<Style.Triggers>");
                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='false'>", i);
                    eCellStyle += String.Format("<Setter Property='Foreground' Value='DarkGray'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='true'>", i);
                    eCellStyle += String.Format("<Setter Property='Foreground' Value='Black'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].UncorrectingAddress}}' Value='true'>", i);
                    eCellStyle += String.Format("<Setter Property='Foreground' Value='Red'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>");
                    eCellStyle += String.Format("<Setter Property='Background' Value='#FFE2E2E2'/>");
                    eCellStyle += String.Format("<Setter Property='BorderBrush' Value='#FFE2E2E2'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Select}}' Value='true'>", i);
                    eCellStyle += String.Format("<Setter Property='Background'  Value='LightBlue'/>");
                    eCellStyle += String.Format("<Setter Property='BorderBrush' Value='LightBlue'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].ChannelEnabled}}' Value='false'>", i);
                    eCellStyle += String.Format("<Setter Property='Foreground' Value='DarkGray'/>");
                    eCellStyle += String.Format("</DataTrigger>");

                    eCellStyle += String.Format("</Style.Triggers>");
                    eCellStyle += String.Format("</Style>");
                    // The text is encoded as UTF-16 bytes and parsed into a Style; "as Style"
                    // gives null if the parsed root is something else.
                    using (var reader = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(eCellStyle)))
                    {
                        column.CellStyle = XamlReader.Load(reader) as Style;
                    }

                    using (var reader = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(eHeaderStyle)))
                    {
                        column.HeaderStyle = XamlReader.Load(reader) as Style;
                        // The tooltip is added in code after parsing, because it comes from the
                        // localized resources and not from the XAML text.
                        column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
                    }

                    AddressingDataGrid.Columns.Add(column);
                }
            }

            DataContext = _encsChannelAdressing;
        }

        /// <summary>
        /// Switches the selected cells toward the minority state. If the enabled count is less than
        /// or equal to the disabled count, all selected cells are enabled, otherwise all are
        /// disabled. For example, 2 enabled and 3 disabled gives enable = true, and all 5 end up
        /// enabled; a 2 and 2 tie also enables. With nothing selected, 0 &lt;= 0 holds but no cell
        /// changes. Addresses are then checked again.
        /// </summary>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            var countSelectAndEnable = 0;
            var countSelectAndNotEnable = 0;
            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                countSelectAndEnable += row.EncsChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count;
                countSelectAndNotEnable += row.EncsChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count;
            }

            bool enable = countSelectAndEnable <= countSelectAndNotEnable;

            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                row.EncsChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);
            }

            _encsChannelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Clears every Select flag, then selects every channel cell of the rows whose
        /// ParameterType matches. The type All selects every row except Undefined and Sp rows.
        /// </summary>
        private void SelectAllCells(EncsParameterType type)
        {
            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                foreach (var channelAddress in row.EncsChannelAddresses)
                {
                    channelAddress.Select = false;
                }
            }

            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                if (type != EncsParameterType.All)
                {
                    if (row.ParameterType != type)
                        continue;
                }
                else
                {
                    if (row.ParameterType == EncsParameterType.Undefined || row.ParameterType == EncsParameterType.Sp)
                        continue;
                }

                foreach (var channelAddress in row.EncsChannelAddresses)
                {
                    channelAddress.Select = true;
                }
            }
        }

        /// <summary>
        /// Same clear-then-select pass, but it picks the rows whose Group is == the chosen group.
        /// </summary>
        private void SelectAllCells(EncsGroup group)
        {
            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                foreach (var channelAddress in row.EncsChannelAddresses)
                {
                    channelAddress.Select = false;
                }
            }

            foreach (var row in _encsChannelAdressing.ParametersAdressing)
            {
                if (row.Group == group)
                {
                    foreach (var channelAddress in row.EncsChannelAddresses)
                    {
                        channelAddress.Select = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a picker switches the mode and applies its current value at once, so going back
        /// to a picker whose choice has not changed still reselects by it.
        /// </summary>
        private void TypeSelectParameterComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ParameterSelectType = EncsParameterSelectType.Parameter;
            SelectionParametersChanged(sender, e);
        }

        private void TypeSelectGroupComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ParameterSelectType = EncsParameterSelectType.Group;
            SelectionParametersChanged(sender, e);
        }

        /// <summary>
        /// Returns without touching the selection when the active picker has no value.
        /// ParameterType.EnumIndex is cast straight to EncsParameterType.
        /// </summary>
        private void SelectionParametersChanged(object sender, RoutedEventArgs e)
        {
            switch (ParameterSelectType)
            {
                case EncsParameterSelectType.Parameter:
                    {
                        if (ParameterType == null) return;

                        SelectParametersFromType((EncsParameterType)ParameterType.EnumIndex);
                        break;
                    }

                case EncsParameterSelectType.Group:
                    {
                        if (Group == null) return;

                        SelectParametersFromGroup(Group);
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs under the selection guard so that grid events raised meanwhile do not overwrite the
        /// Select flags. The summary text is refreshed first, then the first address of the new
        /// selection.
        /// </summary>
        private void SelectParametersFromType(EncsParameterType type)
        {
            _isNotNeedEventSelectionChangedNow = true;
            SelectAllCells(type);
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }

        private void SelectParametersFromGroup(EncsGroup group)
        {
            _isNotNeedEventSelectionChangedNow = true;
            SelectAllCells(group);
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Renumbers the selection from the typed start (skipped while the guard is up), then
        /// rewrites the box with the first address found by GetFirstAddress.
        /// </summary>
        private void StartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter();
            CalculateParameterAddress();
        }

        /// <summary>
        /// Takes the first selected row in collection order that is both IsUse and Enable; returns
        /// 0 when no row qualifies.
        /// </summary>
        private ushort GetFirstAddress()
        {
            ushort firstAddress = 0;
            var selectedParameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select);
            foreach (var selectedParameter in selectedParameters)
            {
                if (selectedParameter.IsUse && selectedParameter.Enable)
                {
                    firstAddress = selectedParameter.Address;
                    break;
                }
            }
            return firstAddress;
        }

        /// <summary>
        /// Gives enabled selected rows consecutive addresses from the typed start, in collection
        /// order. Disabled rows are skipped and use no number: start 10 with rows A enabled, B
        /// disabled and C enabled gives A = 10 and C = 11. Text that does not parse as a ushort
        /// leaves firstAddress at 0 and sets the box to "0". Per-row checks are switched off during
        /// the loop, and a single CheckAllAddressing runs at the end.
        /// </summary>
        private void SetAddressParameter()
        {
            if (_isNotNeedEventAddressChangedNow)
                return;

            _encsChannelAdressing.NotCheckAddresses = true;
            ushort firstAddress = 0;
            if (!ushort.TryParse(StartAddressTextBox.Text, out firstAddress))
            {
                StartAddressTextBox.Text = "0";
            }
            var list = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            foreach (var selectedParameter in list)
            {
                if (selectedParameter.Enable)
                    selectedParameter.SetAddressWithoutCheck(firstAddress++);
            }
            _encsChannelAdressing.NotCheckAddresses = false;

            //Проверяем все
            _encsChannelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Builds the summary "type (count)" from the selected rows. The type starts as the first
        /// row's type and becomes Several as soon as a row differs, then stays Several because no
        /// row matches it. If the first row's type is All, it never changes. With no selection it
        /// shows NotChosen (0) and disables the start-address box.
        /// </summary>
        private void CalculateParameterCount()
        {
            EncsParameterType type = EncsParameterType.All;
            var count = 0;
            var selectedParameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            if (selectedParameters.Count > 0)
            {
                type = selectedParameters.First().ParameterType;
            }

            foreach (var selectedParameter in selectedParameters)
            {
                if (type != EncsParameterType.All)
                {
                    type = type == selectedParameter.ParameterType ? selectedParameter.ParameterType : EncsParameterType.Several;
                }
                count++;
            }

            SelectTextBlock.Text = $"{(count == 0 ? Localization.NotChosen : type.GetDescription())} ({count})";

            StartAddressTextBox.IsEnabled = count != 0;
        }

        /// <summary>
        /// The guard stops the TextChanged raised by this write from renumbering the selected
        /// parameters.
        /// </summary>
        private void CalculateParameterAddress()
        {
            _isNotNeedEventAddressChangedNow = true;
            StartAddressTextBox.Text = GetFirstAddress().ToString();
            _isNotNeedEventAddressChangedNow = false;
        }

        /// <summary>
        /// Rebuilds the Select flags from the grid: clears them all, then, for each channel i,
        /// marks EncsChannelAddresses[i] of every row that has a selected cell whose DisplayIndex
        /// is startChannelColumn + i. Because DisplayIndex is used, the mapping follows column
        /// display position. Cells in the fixed columns mark nothing.
        /// </summary>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (_isNotNeedEventSelectionChangedNow) return;

            foreach (var row in _encsChannelAdressing.ParametersAdressing)
                foreach (var channelAddress in row.EncsChannelAddresses)
                {
                    channelAddress.Select = false;
                }

            for (int i = 0; i < _parentViewModel.ChannelsSetting.Channels.Count; i++)
            {
                foreach (var dataCellInfo in AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex == (startChannelColumn + i)))
                {
                    var parameter = (EncsParameterAddress)dataCellInfo.Item;
                    parameter.EncsChannelAddresses[i].Select = true;
                }
            }

            CalculateParameterCount();
            CalculateParameterAddress();
        }
    }
}
