/*
 * Code-behind for a WPF grid that shows parameter rows against one address column per channel, and
 * lets the user select cells, renumber their addresses from a typed start value and switch them on
 * or off. Init must run first: it binds the control to the view model's ChannelsAdressing and fits
 * the grid to the channel count, building the missing channel columns from XAML strings. Selection
 * comes from dragging over grid cells or from the type and group combo boxes, and each path ends
 * by refreshing the summary label and the start address box. Two flags stop handlers from reacting
 * to changes the code makes itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Says which combo box last chose the selection: by parameter type or by group.
    /// </summary>
    public enum EncsParameterSelectType
    {
        Parameter,
        Group
    }

    /// <summary>
    ///     Interaction logic for EncsDeviceAdressing.xaml
    /// </summary>
    public partial class EncsDeviceAdressing : UserControl
    {
        #region Private member data

        /// <summary>
        /// Parent view model that supplies the channel list and the groups; it stays null until
        /// Init.
        /// </summary>
        private Encs3mV2ViewModel _parentViewModel;
        /// <summary>
        /// Addressing model whose ParametersAdressing rows are selected, renumbered and rechecked.
        /// </summary>
        private EncsChannelsAdressing _encsChannelAdressing;
        /// <summary>
        /// Set while the code rewrites Select flags, so AddressingDataGrid_SelectedCellsChanged
        /// returns at once instead of rebuilding the selection.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow;
        /// <summary>
        /// Set while the code writes StartAddressTextBox, so the resulting TextChanged does not
        /// renumber the parameters again.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow;

        #endregion

        #region Constructors

        public EncsDeviceAdressing()
        {
            InitializeComponent();
        }

        #endregion

        #region Public members

        /// <summary>
        /// Starts as Parameter, the enum's zero value, until a group combo box is clicked.
        /// </summary>
        private EncsParameterSelectType ParameterSelectType { get; set; }
        public EnumDescriptor ParameterType { get; set; }

        /// <summary>
        /// Built anew on each read from Encs3mV2Features.
        /// </summary>
        public List<EnumDescriptor> ListParameterType
            => Encs3mV2Features.GetListParameterType();

        public EncsGroup Group { get; set; }
        /// <summary>
        /// Only valid after Init has set _parentViewModel.
        /// </summary>
        public ObservableCollection<EncsGroup> ListGroups => _parentViewModel.GroupsSettings.Groups;

        /// <summary>
        /// The grid has three fixed leading columns followed by one column per channel, so the
        /// channel column count is Columns.Count - 3.
        /// </summary>
        public void Init(Encs3mV2ViewModel encs3mViewModel)
        {
            _parentViewModel = encs3mViewModel;
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;

            DataContext = _encsChannelAdressing;

            // Gives the selection panel this control as its context, so its combo boxes bind to
            // ParameterType, Group and the lists above.
            ParameterStackPanel.DataContext = this;

            // Example: 3 fixed plus 5 channel columns (8) and 2 channels gives 5 > 2, so indices
            // 7, 6 and 5 are removed, leaving 5 columns.
            if (AddressingDataGrid.Columns.Count - 3 > encs3mViewModel.ChannelsSetting.Channels.Count)
            {
                for (var i = AddressingDataGrid.Columns.Count - 1;
                    i >= encs3mViewModel.ChannelsSetting.Channels.Count + 3;
                    i--)
                    AddressingDataGrid.Columns.RemoveAt(i);
            }
            else
            {
                // Starts at the current channel column count, so existing columns are kept and
                // only the missing indices are added; with 3 columns and 4 channels, i runs 0 to
                // 3.
                for (var i = AddressingDataGrid.Columns.Count - 3;
                    i < encs3mViewModel.ChannelsSetting.Channels.Count;
                    i++)
                {
                    // Each cell shows the address of channel i in that row's EncsChannelAddresses;
                    // it is read-only, so values change only through the context menu and the
                    // buttons.
                    var column = new DataGridTextColumn
                    {
                        MaxWidth = 75,
                        Binding = new Binding(string.Format("EncsChannelAddresses[{0}].AddressString", i)),
                        IsReadOnly = true
                    };

                    // Built as a string because the binding paths carry the channel index; doubled
                    // braces are string.Format escapes for literal braces. The header shows the
                    // channel name and port description from the grid's DataContext.
                    var headerChannelRes = string.Format("<Style xmlns=" +
                                                         "'http://schemas.microsoft.com/winfx/2006/xaml/presentation'" +
                                                         " xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
                                                         " TargetType='DataGridColumnHeader'>");
                    headerChannelRes += string.Format("<Setter Property='ContentTemplate'>");
                    headerChannelRes += string.Format("<Setter.Value>");
                    headerChannelRes += string.Format("<DataTemplate>");
                    headerChannelRes += string.Format("<StackPanel>");
                    headerChannelRes +=
                        string.Format(
                            "<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], " +
                            "RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />",
                            i);
                    headerChannelRes +=
                        string.Format(
                            "<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, " +
                            "RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />",
                            i);
                    headerChannelRes += string.Format("</StackPanel>");
                    headerChannelRes += string.Format("</DataTemplate>");
                    headerChannelRes += string.Format("</Setter.Value>");
                    headerChannelRes += string.Format("</Setter>");
                    headerChannelRes += string.Format("</Style>");

                    // Cell style inherits the resource keyed EncsDataGridCellStyle and starts with
                    // a light gray background.
                    var cellChannelRes = string.Format("<Style xmlns='http://schemas.microsoft.com/" +
                                                       "winfx/2006/xaml/presentation'" +
                                                       " xmlns:x='http://schemas.microsoft.com/" +
                                                       "winfx/2006/xaml' " +
                                                       "TargetType='{{x:Type DataGridCell}}' " +
                                                       "BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                    cellChannelRes +=
                        string.Format("<Setter Property='Background' Value='LightGray'/>");
                    cellChannelRes +=
                        string.Format("<Setter Property='BorderBrush' Value='LightGray'/>");
                    // Menu items come from this channel's ChannelContextMenuItems; each item's
                    // Command receives the clicked cell, the menu's PlacementTarget, as its
                    // parameter.
                    cellChannelRes += string.Format("<Setter Property='ContextMenu'>");
                    cellChannelRes += string.Format("<Setter.Value>");
                    cellChannelRes += string.Format("<ContextMenu x:Name='ChannelContextMenu' " +
                                                    "ItemsSource='{{Binding Path=EncsChannelAddresses[{0}].ChannelContextMenuItems}}'>",
                        i);
                    cellChannelRes += string.Format("<ContextMenu.ItemTemplate>");
                    cellChannelRes += string.Format("<DataTemplate>");
                    cellChannelRes += string.Format("<TextBlock Text='{{Binding Name}}'/>");
                    cellChannelRes += string.Format("</DataTemplate>");
                    cellChannelRes += string.Format("</ContextMenu.ItemTemplate>");
                    cellChannelRes += string.Format("<ContextMenu.ItemContainerStyle>");
                    cellChannelRes += string.Format("<Style TargetType='MenuItem'>");
                    cellChannelRes += string.Format("<Setter Property='Command' "
                                                    +
                                                    "         Value='{{Binding Path=Command}}'/>");
                    cellChannelRes +=
                        string.Format("<Setter Property='CommandParameter' " +
                                      "Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>");
                    cellChannelRes += string.Format("</Style>");
                    cellChannelRes += string.Format("</ContextMenu.ItemContainerStyle>");
                    cellChannelRes += string.Format("</ContextMenu>");
                    cellChannelRes += string.Format("</Setter.Value>");
                    cellChannelRes += string.Format("</Setter>");
                    // When several triggers set the same property, the later one wins. A cell with
                    // a bad address is red unless its channel is disabled (DarkGray), and a
                    // selected cell is LightBlue even on an IedEven row.
                    cellChannelRes += string.Format("<Style.Triggers>");
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='false'>",
                            i);
                    cellChannelRes += string.Format("<Setter Property='Foreground' Value='DarkGray'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='true'>",
                            i);
                    cellChannelRes += string.Format("<Setter Property='Foreground' Value='Black'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].UncorrectingAddress}}' Value='true'>",
                            i);
                    cellChannelRes += string.Format("<Setter Property='Foreground' Value='Red'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    // Bound to the row item, not to a channel, so every cell of an IedEven row
                    // gets the darker background.
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>");
                    cellChannelRes +=
                        string.Format("<Setter Property='Background' Value='#FFE2E2E2'/>");
                    cellChannelRes +=
                        string.Format("<Setter Property='BorderBrush' Value='#FFE2E2E2'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Select}}' Value='true'>",
                            i);
                    cellChannelRes += string.Format("<Setter Property='Background' " +
                                                    " Value='LightBlue'/>");
                    cellChannelRes += string.Format("<Setter Property='BorderBrush' Value='LightBlue'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    cellChannelRes +=
                        string.Format(
                            "<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].ChannelEnabled}}' Value='false'>",
                            i);
                    cellChannelRes += string.Format("<Setter Property='Foreground' Value='DarkGray'/>");
                    cellChannelRes += string.Format("</DataTrigger>");
                    cellChannelRes += string.Format("</Style.Triggers>");
                    cellChannelRes += string.Format("</Style>");

                    // Parses the markup into a Style; the as cast yields null if the root is not a
                    // Style.
                    using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellChannelRes)))
                    {
                        column.CellStyle = XamlReader.Load(stream) as Style;
                    }
                    using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(headerChannelRes)))
                    {
                        column.HeaderStyle = XamlReader.Load(stream) as Style;
                        // The tooltip is added in code because its text comes from Localization
                        // rather than from the markup.
                        column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty,
                            Localization.ParameterAddressInChannel));
                    }
                    AddressingDataGrid.Columns.Add(column);
                }
            }

            DataContext = _encsChannelAdressing;
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Toggles the selected cells by majority: they are all enabled when enabled cells are no
        /// more than disabled ones. Example: 1 enabled and 2 disabled enables all three; 2 enabled
        /// and 1 disabled disables all. A tie enables; with nothing selected nothing changes.
        /// </summary>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            int enableCount = 0;
            int notEnableCount = 0;

            foreach (var selectedParam in _encsChannelAdressing.ParametersAdressing)
            {
                enableCount +=
                    selectedParam.EncsChannelAddresses.Where(
                        c => c.Select)
                        .Where(c => c.Enable)
                        .ToList()
                        .Count;

                notEnableCount +=
                    selectedParam.EncsChannelAddresses.Where(
                        c => c.Select)
                        .Where(c => !c.Enable)
                        .ToList()
                        .Count;
            }
            var enable = enableCount <= notEnableCount;

            foreach (var selectedParam in _encsChannelAdressing.ParametersAdressing)
            {
                selectedParam.EncsChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);
            }

            // Revalidates all addresses after the enable states change.
            _encsChannelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Clears every channel cell, then selects each cell of the rows of the given type; All
        /// selects every row except Eprom and Sp rows.
        /// </summary>
        private void SelectAllCells(EncsParameterType type)
        {
            foreach (var p in _encsChannelAdressing.ParametersAdressing)
            {
                foreach (var c in p.EncsChannelAddresses)
                {
                    c.Select = false;
                }
            }

            foreach (var p in _encsChannelAdressing.ParametersAdressing)
            {
                if (type == EncsParameterType.All)
                {
                    if (p.ParameterType == EncsParameterType.Eprom
                        || p.ParameterType == EncsParameterType.Sp)
                        continue;
                }
                else if (p.ParameterType != type) continue;

                foreach (var c in p.EncsChannelAddresses)
                {
                    c.Select = true;
                }
            }
        }

        /// <summary>
        /// Clears every channel cell, then selects the rows whose Group is this same instance; a
        /// different object with equal contents does not match.
        /// </summary>
        private void SelectAllCells(EncsGroup group)
        {
            foreach (var p in _encsChannelAdressing.ParametersAdressing)
            {
                foreach (var c in p.EncsChannelAddresses)
                {
                    c.Select = false;
                }
            }

            foreach (var p in _encsChannelAdressing.ParametersAdressing)
            {
                if (!ReferenceEquals(p.Group, group)) continue;

                foreach (var c in p.EncsChannelAddresses)
                {
                    c.Select = true;
                }
            }
        }

        /// <summary>
        /// Clicking a combo box switches the selection mode and reapplies that box's current choice
        /// at once.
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
        /// Does nothing when the active combo box has no choice; EnumIndex is cast straight to
        /// EncsParameterType.
        /// </summary>
        private void SelectionParametersChanged(object sender, RoutedEventArgs e)
        {
            if (ParameterSelectType == EncsParameterSelectType.Parameter)
            {
                if (ParameterType == null) return;
                SelectParametersFromType((EncsParameterType)ParameterType.EnumIndex);
            }
            else
            {
                if (Group == null) return;
                SelectParametersFromGroup(Group);
            }
        }

        /// <summary>
        /// The flag stays set across the Select changes and the label and address refresh, so the
        /// grid handler does not undo the selection just built.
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
        /// Renumbers the selected parameters from the typed value, then writes the resulting first
        /// address back into the box.
        /// </summary>
        private void StartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter();
            CalculateParameterAddress();
        }

        /// <summary>
        /// Returns the address of the first selected parameter that is both in use and enabled, or
        /// 0 when there is none.
        /// </summary>
        private ushort GetFirstAddress()
        {
            ushort address = 0;
            foreach (var p in _encsChannelAdressing.ParametersAdressing
                .Where(p => p.Select))
            {
                if (!p.IsUse || !p.Enable) continue;

                address = p.Address;
                break;
            }

            return address;
        }

        /// <summary>
        /// NotCheckAddresses suppresses per-item checks during the loop, so one CheckAllAddressing
        /// runs at the end. Example: start 100 with selected A enabled, B disabled and C enabled
        /// gives A=100 and C=101, and B keeps its address.
        /// </summary>
        private void SetAddressParameter()
        {
            if (_isNotNeedEventAddressChangedNow) return;

            _encsChannelAdressing.NotCheckAddresses = true;
            ushort address;
            // Text that does not parse, including values above 65535, leaves address at 0 and
            // resets the box to "0".
            if (!ushort.TryParse(StartAddressTextBox.Text, out address))
            {
                StartAddressTextBox.Text = "0";
            }
            var selectedParams = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select).ToList();

            foreach (var p in selectedParams)
            {
                if (p.Enable)
                    p.SetAddressWithoutCheck(address++);
            }

            _encsChannelAdressing.NotCheckAddresses = false;
            _encsChannelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Builds the label "type (count)" for the selected parameters: their common type, or Diff
        /// when types differ. Example: two Sp and one Eprom give Diff (3); none gives NotChosen (0)
        /// and disables the start box.
        /// </summary>
        private void CalculateParameterCount()
        {
            EncsParameterType selType = EncsParameterType.All;
            var paramCount = 0;
            var selectedParams = _encsChannelAdressing.ParametersAdressing
                .Where(p => p.Select).ToList();
            if (selectedParams.Count > 0)
                selType = selectedParams.First().ParameterType;

            foreach (var p in selectedParams)
            {
                if (selType != EncsParameterType.All)
                    selType = selType == p.ParameterType ? p.ParameterType : EncsParameterType.Diff;

                paramCount++;
            }

            SelectTextBlock.Text = string.Format("{0} ({1})",
                paramCount == 0
                    ? Localization.NotChosen
                    : selType.GetDescription(), paramCount);

            StartAddressTextBox.IsEnabled = paramCount != 0;
        }

        /// <summary>
        /// Guarded by the flag so this write does not trigger a renumbering through
        /// StartAddressChanged.
        /// </summary>
        private void CalculateParameterAddress()
        {
            _isNotNeedEventAddressChangedNow = true;
            StartAddressTextBox.Text = GetFirstAddress().ToString();
            _isNotNeedEventAddressChangedNow = false;
        }

        #endregion

        private const int rtuAddressColumn = 2;
        /// <summary>
        /// Display index of the first channel column, after the three fixed columns.
        /// </summary>
        private const int startChannelColumn = 3;

        /// <summary>
        /// Rebuilds the Select flags from the grid: a selected cell in the column displayed at
        /// index 3 + k marks channel k of that row. Cells in the fixed columns select nothing, and
        /// DisplayIndex follows the on-screen order.
        /// </summary>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (_isNotNeedEventSelectionChangedNow) return;

            foreach (var p in _encsChannelAdressing.ParametersAdressing)
            {
                foreach (var c in p.EncsChannelAddresses)
                {
                    c.Select = false;
                }
            }

            for (var k = 0;
                k < _parentViewModel.ChannelsSetting.Channels.Count;
                k++)
            {
                foreach (var cell in AddressingDataGrid.SelectedCells
                    .Where(c => c.Column.DisplayIndex == startChannelColumn + k))
                {
                    var param = (EncsParameterAddress)cell.Item;
                    param.EncsChannelAddresses[k].Select = true;
                }
            }

            CalculateParameterCount();
            CalculateParameterAddress();
        }
    }
}
