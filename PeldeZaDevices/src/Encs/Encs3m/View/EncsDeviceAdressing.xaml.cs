/*
 * Code-behind for a WPF grid where each row is an EncsParameterAddress and each channel gets a
 * generated column showing that parameter's address in the channel. Init must run first: it stores
 * the addressing view model and builds the channel columns from XAML text. The buttons then switch
 * channel cells on or off, cycle the selection through preset sets, and renumber the selected rows
 * from a start address typed into a text box. The selection-cycle states, the saved user selection
 * and two suppression flags are shared across the handlers, so a change made by code is not
 * mistaken for user input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using PeldeZa.UserControls.GraghicView;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    ///     Логика взаимодействия для EncsDeviceAdressing.xaml
    /// </summary>
    public partial class EncsDeviceAdressing
    {
        /// <summary>
        /// Addressing view model taken from the device view model in Init; every handler below
        /// assumes it is set.
        /// </summary>
        private EncsChannelsAdressing _encsChannelAdressing;

        /// <summary>
        /// Each select button cycles All, then Enable, then Old, then All; clicking one button
        /// resets the other two to All, so every cycle restarts from its first step.
        /// </summary>
        private EncsParameterSelectState _allSelectState = EncsParameterSelectState.All;
        private EncsParameterSelectState _diSelectState = EncsParameterSelectState.All;
        private EncsParameterSelectState _tiSelectState = EncsParameterSelectState.All;

        /// <summary>
        /// Set while the buttons change the selection, so the SelectedCellsChanged handler leaves
        /// the saved selection and cycle states as they are.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow;
        /// <summary>
        /// Set while CalculateParameterAddress writes the start-address boxes, so
        /// SetAddressParameter returns at once and does not renumber rows.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow;

        /// <summary>
        /// Cells with a display index above this are channel cells; cells at indices 0 to 2 stand
        /// for the whole parameter row.
        /// </summary>
        private const int rtuAddressColumn = 2;
        /// <summary>
        /// Channel i sits at display index i + 3, so a cell at display index 5 maps to
        /// EncsChannelAddresses[2].
        /// </summary>
        private const int startChannelColumn = rtuAddressColumn + 1;

        /// <summary>
        ///     Конструктор.
        /// </summary>
        public EncsDeviceAdressing()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Инициализация
        /// </summary>
        /// <param name="encs3mViewModel">ViewMode прибора</param>
        public void Init(Encs3mViewModel encs3mViewModel)
        {
            // The grid's header templates and cell triggers bind through this DataContext, by
            // paths such as ListChannelName and EncsChannelAddresses.
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _encsChannelAdressing;

            // One column per device channel is added after the columns already in the grid, which
            // gives the display-index offset used by startChannelColumn.
            for (int i = 0; i < encs3mViewModel.Channels.Count; i++)
            {
                // Read-only because addresses change only through the start-address boxes; the
                // binding index i ties the column to the i-th channel address of each row.
                var column = new DataGridTextColumn
                {
                    MaxWidth = 70,
                    Binding = new System.Windows.Data.Binding(String.Format("EncsChannelAddresses[{0}].AddressString", i)),
                    IsReadOnly = true
                };

                // Placeholder {0} is the channel index and {1} and {2} name the namespace and
                // assembly of Localization for the x:Static lookup; the doubled braces survive
                // string.Format as single braces in the XAML. Triggers later in the list win when
                // several match, so a row with an invalid address shows red text even while
                // enabled, and a selected cell stays light blue on even rows.
                string cellStyle = string.Format(
                    @"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
                    @"xmlns:res='clr-namespace:{1};assembly={2}' " +
                    @"TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>" +
                    @"<Setter Property='Background' Value='LightGray'/>" +
                    @"<Setter Property='BorderBrush' Value='LightGray'/>" +
                    @"<Setter Property='ContextMenu'>" +
                    @"<Setter.Value>" +
                    @"<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=EncsChannelAddresses[{0}].ChannelContextMenuItems}}'>" +
                    @"<ContextMenu.ItemTemplate>" +
                    @"<DataTemplate>" +
                    @"<TextBlock Text='{{x:Static res:Localization.SetOffsetAddresses}}'/>" +
                    @"</DataTemplate>" +
                    @"</ContextMenu.ItemTemplate>" +
                    @"<ContextMenu.ItemContainerStyle>" +
                    @"<Style TargetType='MenuItem'>" +
                    @"<Setter Property='Command'          Value='{{Binding Path=Command}}'/>" +
                    @"<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>" +
                    @"</Style>" +
                    @"</ContextMenu.ItemContainerStyle>" +
                    @"</ContextMenu>" +
                    @"</Setter.Value>" +
                    @"</Setter>" +

                    @"<Style.Triggers>" +
                    @"<DataTrigger Binding='{{Binding ParameterType}}' Value='Tu'>" +
                    @"<Setter Property='IsEnabled' Value='False'/>" +
                    @"</DataTrigger>" +
                    @"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='false'>" +
                    @"<Setter Property='Foreground' Value='DarkGray'/>" +
                    @"</DataTrigger>" +

                    @"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].Enable}}' Value='true'>" +
                    @"<Setter Property='Foreground' Value='Black'/>" +
                    @"</DataTrigger>" +

                    @"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{0}].UncorrectingAddress}}' Value='true'>" +
                    @"<Setter Property='Foreground' Value='Red'/>" +
                    @"</DataTrigger>" +

                    @"<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>" +
                    @"<Setter Property='Background' Value='#FFE2E2E2'/>" +
                    @"<Setter Property='BorderBrush' Value='#FFE2E2E2'/>" +
                    @"</DataTrigger>" +

                    @"<Trigger Property='IsSelected' Value='True'>" +
                    @"<Setter Property='Background'  Value='LightBlue'/>" +
                    @"<Setter Property='BorderBrush' Value='LightBlue'/>" +
                    @"</Trigger>" +

                    @"</Style.Triggers>" +
                    @"</Style>", i, typeof(Localization).Namespace, typeof(Localization).Assembly.GetName().Name);

                // Header shows two lines, the channel name and its interface name, read from the
                // DataGrid's DataContext at index i.
                string columnStyle = string.Format(
                    @"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
                    @" TargetType='DataGridColumnHeader'>" +
                    @"<Setter Property='ContentTemplate'>" +
                    @"<Setter.Value>" +
                    @"<DataTemplate>" +
                    @"<StackPanel>" +
                    @"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />" +
                    @"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelInterfaceName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />" +
                    @"</StackPanel>" +
                    @"</DataTemplate>" +
                    @"</Setter.Value>" +
                    @"</Setter>" +
                    @"</Style>", i);
                // The XAML text is parsed into a live Style; the bytes are UTF-16 from
                // Encoding.Unicode, matching the encoding the string was written in.
                using (Stream stream = new MemoryStream(Encoding.Unicode.GetBytes(cellStyle)))
                {
                    column.CellStyle = XamlReader.Load(stream) as Style;
                    // The tooltip is added after parsing because it is a localized runtime value
                    // rather than part of the XAML text.
                    column.CellStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
                }
                using (Stream stream = new MemoryStream(Encoding.Unicode.GetBytes(columnStyle)))
                {
                    column.HeaderStyle = XamlReader.Load(stream) as Style;
                    column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
                }
                AddressingDataGrid.Columns.Add(column);
            }
            // DataContext is assigned again after the columns exist; it is the same object set
            // before the loop.
            DataContext = _encsChannelAdressing;
        }

        /// <summary>
        /// Toggles Enable on the selected channel cells by majority: with 2 enabled and 3 disabled
        /// cells all five become enabled, and a tie also enables. Rows with a selected cell in the
        /// first three columns then get all their channels set to the same value.
        /// </summary>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            // Counts selected channel cells that are now enabled, the ones a disable would affect;
            // enableCount below counts those now disabled.
            var disableCount =
                AddressingDataGrid.SelectedCells
                                  .Where(c => c.Column.DisplayIndex > rtuAddressColumn)
                                  .Where(c => ((EncsParameterAddress)c.Item)
                                      .EncsChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable).ToList()
                                  .Count;
            var enableCount =
                AddressingDataGrid.SelectedCells
                                  .Where(c => c.Column.DisplayIndex > rtuAddressColumn)
                                  .Where(c => !((EncsParameterAddress)c.Item)
                                      .EncsChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable).ToList()
                                  .Count;
            // Enable unless enabled cells outnumber disabled ones.
            bool enable = (disableCount <= enableCount);
            AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > rtuAddressColumn)
                              .ForEach(c => ((EncsParameterAddress)c.Item)
                                  .EncsChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable = enable);

            // Rows picked through their leading columns; a row appears once per selected leading
            // cell, which only repeats the same assignment below.
            var FullParameter = AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex <= rtuAddressColumn)
                                                           .Select(c => c.Item).Cast<EncsParameterAddress>().ToList();

            // With no channel cells selected both counts are 0, so the row-level Enable flags
            // decide instead, with the same tie rule: 2 enabled and 2 disabled rows give enable =
            // true.
            if (disableCount == 0 && enableCount == 0)
            {
                int enableParameterCount = FullParameter.Where(c => c.Enable).ToList().Count;
                int disableParameterCount = FullParameter.Where(c => !c.Enable).ToList().Count;
                enable = (enableParameterCount <= disableParameterCount);
            }

            // Every channel of each such row is set, not only the selected cells, so a row click
            // switches the whole parameter.
            AddressingDataGrid.SelectedCells.Where(c => FullParameter.Contains((EncsParameterAddress)c.Item))
                                             .Select(c => ((EncsParameterAddress)c.Item).EncsChannelAddresses)
                                             .ForEach(c => c.ForEach(ch => ch.Enable = enable));
            // Revalidates addresses after the enable changes.
            _encsChannelAdressing.CheckAllAddressing();
        }
        private void SelectAllCells()
        {
            SelectAllCells(EncsParameterType.Tu, true);
        }
        private void SelectAllCells(EncsParameterType type)
        {
            SelectAllCells(type, false);
        }
        /// <summary>
        /// Replaces the selection with every column of each row whose type matches, or of every row
        /// when all is true; Tu rows are always left out. The parameterless overload passes Tu only
        /// as a placeholder, since all is true.
        /// </summary>
        private void SelectAllCells(EncsParameterType type, bool all)
        {
            AddressingDataGrid.SelectedCells.Clear();
            for (int r = 0; r < AddressingDataGrid.Items.Count; r++)
            {
                var parameterAddress = (EncsParameterAddress)AddressingDataGrid.Items[r];
                EncsParameterType parameterType = parameterAddress.ParameterType;
                // Tu rows are never selected, in line with the cell style that disables them.
                if (parameterType == EncsParameterType.Tu)
                    continue;
                if (all || parameterType == type)
                {
                    // Full rows are selected, including the leading columns, so the row counts in
                    // CalculateParameterCount and the renumbering see each row.
                    for (int c = 0; c < AddressingDataGrid.Columns.Count; c++)
                    {
                        AddressingDataGrid.SelectedCells.Add(new DataGridCellInfo(AddressingDataGrid.Items[r], AddressingDataGrid.Columns[c]));
                    }
                }
            }
        }
        private void SelectEnableCells()
        {
            SelectEnableCells(EncsParameterType.Tu, true);
        }
        private void SelectEnableCells(EncsParameterType type)
        {
            SelectEnableCells(type, false);
        }
        /// <summary>
        /// Like SelectAllCells, but keeps only rows whose Enable flag is true.
        /// </summary>
        private void SelectEnableCells(EncsParameterType type, bool all)
        {
            AddressingDataGrid.SelectedCells.Clear();
            for (int i = 0; i < AddressingDataGrid.Items.Count; i++)
            {
                var parameterAddress = (EncsParameterAddress)AddressingDataGrid.Items[i];
                EncsParameterType parameterType = parameterAddress.ParameterType;
                if (parameterType == EncsParameterType.Tu)
                    continue;
                if (all || parameterType == type)
                {
                    // Every cell in this loop points at the same row item, so the test reads the
                    // row's Enable flag, not a channel's flag.
                    for (int j = rtuAddressColumn; j < AddressingDataGrid.Columns.Count; j++)
                    {
                        var cellInfo = new DataGridCellInfo(AddressingDataGrid.Items[i], AddressingDataGrid.Columns[j]);
                        var cellParameter = (EncsParameterAddress)cellInfo.Item;
                        // On the first true test the full row is added and the loop ends, so each
                        // row is added at most once.
                        if (cellParameter.Enable)
                        {
                            for (int c = 0; c < AddressingDataGrid.Columns.Count; c++)
                            {
                                AddressingDataGrid.SelectedCells.Add(new DataGridCellInfo(AddressingDataGrid.Items[i], AddressingDataGrid.Columns[c]));
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores the user's last own selection, saved by
        /// AddressingDataGrid_SelectedCellsChanged.
        /// </summary>
        private void SelectOldCells()
        {
            AddressingDataGrid.SelectedCells.Clear();
            foreach (DataGridCellInfo cellInfo in _lastSelectCells)
            {
                AddressingDataGrid.SelectedCells.Add(cellInfo);
            }
        }

        /// <summary>
        /// Each click moves one step: all non-Tu rows, then enabled rows only, then the saved user
        /// selection, then back to all.
        /// </summary>
        private void SelectAllButtonClick(object sender, RoutedEventArgs e)
        {
            // Suppression has to cover the selection change and the recount, and is lifted only at
            // the end.
            _isNotNeedEventSelectionChangedNow = true;
            _diSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;

            // The state is advanced after selecting, so it names what the next click will do.
            if (_allSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells();
                _allSelectState = EncsParameterSelectState.Enable;
            }
            else if (_allSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells();
                _allSelectState = EncsParameterSelectState.Old;
            }
            else if (_allSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _allSelectState = EncsParameterSelectState.All;
            }
            // Counts come first so the text boxes are enabled or disabled before the start
            // addresses are written into them.
            CalculateParameterCount();
            CalculateParameterAddress();

            // From here on, selection changes are treated as the user's own again.
            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Same cycle as SelectAllButtonClick, limited to Ts rows, which this button labels as Ts.
        /// </summary>
        private void SelectDiButtonClick(object sender, RoutedEventArgs e)
        {
            _isNotNeedEventSelectionChangedNow = true;
            _allSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;

            if (_diSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells(EncsParameterType.Ts);
                _diSelectState = EncsParameterSelectState.Enable;
            }
            else if (_diSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells(EncsParameterType.Ts);
                _diSelectState = EncsParameterSelectState.Old;
            }
            else if (_diSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _diSelectState = EncsParameterSelectState.All;
            }
            CalculateParameterCount();
            CalculateParameterAddress();

            _isNotNeedEventSelectionChangedNow = false;
        }

        /// <summary>
        /// Same cycle as SelectAllButtonClick, limited to Ti rows.
        /// </summary>
        private void SelectTiButtonClick(object sender, RoutedEventArgs e)
        {
            _isNotNeedEventSelectionChangedNow = true;
            _allSelectState = EncsParameterSelectState.All;
            _diSelectState = EncsParameterSelectState.All;

            if (_tiSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells(EncsParameterType.Ti);
                _tiSelectState = EncsParameterSelectState.Enable;
            }
            else if (_tiSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells(EncsParameterType.Ti);
                _tiSelectState = EncsParameterSelectState.Old;
            }
            else if (_tiSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _tiSelectState = EncsParameterSelectState.All;
            }
            CalculateParameterCount();
            CalculateParameterAddress();

            _isNotNeedEventSelectionChangedNow = false;
        }

        private ushort GetFirstAddress()
        {
            return GetFirstAddress(EncsParameterType.Tu, true);
        }
        private ushort GetFirstAddress(EncsParameterType type)
        {
            return GetFirstAddress(type, false);
        }
        /// <summary>
        /// Returns the Address of the first matching non-Tu row in SelectedCells order, or 0 when
        /// no selected row matches, so an empty selection shows 0.
        /// </summary>
        private ushort GetFirstAddress(EncsParameterType type, bool all)
        {
            // 0 stays the result when nothing matches.
            ushort firstAddress = 0;
            // SelectedCells order, not grid order, decides which row counts as first.
            foreach (DataGridCellInfo cellInfo in AddressingDataGrid.SelectedCells)
            {
                var par = (EncsParameterAddress)cellInfo.Item;
                EncsParameterType parameterType = par.ParameterType;
                if (parameterType == EncsParameterType.Tu)
                    continue;
                if (all || parameterType == type)
                {
                    firstAddress = par.Address;
                    break;
                }
            }
            return firstAddress;
        }

        private void SetAddressParameter()
        {
            SetAddressParameter(EncsParameterType.Tu, true);
        }
        private void SetAddressParameter(EncsParameterType type)
        {
            SetAddressParameter(type, false);
        }
        /// <summary>
        /// Renumbers the selected enabled rows of the given type, or of all non-Tu types, one after
        /// another from the number in the matching text box. With start 10 and three such rows,
        /// they get 10, 11 and 12 in the order they first appear in the selection.
        /// </summary>
        private void SetAddressParameter(EncsParameterType type, bool all)
        {
            // The box was written by CalculateParameterAddress rather than edited, so nothing is
            // renumbered.
            if (_isNotNeedEventAddressChangedNow)
                return;
            // Per-address checks are held off during the bulk update; CheckAllAddressing at the
            // end validates everything at once.
            _encsChannelAdressing.NotCheckAddresses = true;
            ushort address = 0;
            if (all)
            {
                // Text that is not a number from 0 to 65535, such as "abc" or "70000", resets the
                // box to "0", and address stays 0 because TryParse yields 0 on failure.
                if (!ushort.TryParse(AllStartAddressTextBox.Text, out address))
                    AllStartAddressTextBox.Text = "0";
            }
            else if (type == EncsParameterType.Ts)
            {
                if (!ushort.TryParse(DiStartAddressTextBox.Text, out address))
                    DiStartAddressTextBox.Text = "0";
            }
            else if (type == EncsParameterType.Ti)
            {
                if (!ushort.TryParse(TiStartAddressTextBox.Text, out address))
                    TiStartAddressTextBox.Text = "0";
            }

            // Distinct turns several selected cells of one row into one row, so each row gets a
            // single address.
            var cells = AddressingDataGrid.SelectedCells.Select(DataGridCellInfo => DataGridCellInfo.Item).Distinct().ToList();
            foreach (EncsParameterAddress par in cells)
            {
                EncsParameterType parameterType = par.ParameterType;
                // Tu rows and disabled rows keep their addresses and use no number.
                if (parameterType == EncsParameterType.Tu || !par.Enable)
                    continue;
                if (all || parameterType == type)
                {
                    par.Address = address;
                    // The ushort counter wraps from 65535 to 0 unless overflow checking is
                    // switched on.
                    address++;
                }
            }
            // The check must be switched back on before CheckAllAddressing, or later edits would
            // go unchecked.
            _encsChannelAdressing.NotCheckAddresses = false;
            _encsChannelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// After renumbering, the three boxes are refreshed so each shows the first address of its
        /// own type in the new selection.
        /// </summary>
        private void AllStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter(EncsParameterType.Tu, true);
            CalculateParameterAddress();
        }
        private void DiStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter(EncsParameterType.Ts);
            CalculateParameterAddress();
        }
        private void TiStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter(EncsParameterType.Ti);
            CalculateParameterAddress();
        }
        /// <summary>
        /// Counts distinct selected rows: all non-Tu, Ts and Ti, shown as, for example, "All (5)"
        /// on the buttons.
        /// </summary>
        private void CalculateParameterCount()
        {
            int countAll = 0;
            int countDi = 0;
            int countTi = 0;
            // Rows are deduplicated, so a row with ten selected cells counts once.
            var cells = AddressingDataGrid.SelectedCells.Select(DataGridCellInfo => DataGridCellInfo.Item).Distinct().ToList();
            foreach (EncsParameterAddress par in cells)
            {
                if (par.ParameterType != EncsParameterType.Tu)
                    countAll++;
                if (par.ParameterType == EncsParameterType.Ts)
                    countDi++;
                if (par.ParameterType == EncsParameterType.Ti)
                    countTi++;
            }
            SelectAllButton.Content = string.Format("{0} ({1})", Localization.All, countAll);
            SelectDiButton.Content = string.Format("{0} ({1})", Localization.Ts, countDi);
            SelectTiButton.Content = string.Format("{0} ({1})", Localization.Ti, countTi);
            // A box with no matching selected rows is disabled, because a start address there
            // would renumber nothing.
            AllStartAddressTextBox.IsEnabled = countAll != 0;
            DiStartAddressTextBox.IsEnabled = countDi != 0;
            TiStartAddressTextBox.IsEnabled = countTi != 0;
        }
        /// <summary>
        /// Writes the first selected address of each kind into its box, with renumbering held off
        /// by the flag.
        /// </summary>
        private void CalculateParameterAddress()
        {
            // Without the flag, writing a box could feed straight back into SetAddressParameter
            // and renumber rows.
            _isNotNeedEventAddressChangedNow = true;
            AllStartAddressTextBox.Text = GetFirstAddress().ToString("");
            DiStartAddressTextBox.Text = GetFirstAddress(EncsParameterType.Ts).ToString("");
            TiStartAddressTextBox.Text = GetFirstAddress(EncsParameterType.Ti).ToString("");
            _isNotNeedEventAddressChangedNow = false;
        }

        /// <summary>
        /// The last selection made by the user rather than by the select buttons; the Old step of
        /// each cycle restores it.
        /// </summary>
        private List<DataGridCellInfo> _lastSelectCells = new List<DataGridCellInfo>(); // ячейки ранее выбранные

        /// <summary>
        /// A selection change by the user restarts all three cycles and saves the new selection for
        /// the Old step.
        /// </summary>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Changes made by the select buttons are ignored here so the saved selection and
            // states are kept.
            if (_isNotNeedEventSelectionChangedNow)
                return;
            _allSelectState = EncsParameterSelectState.All;
            _diSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;
            // A copy of the cells is kept, so later changes to SelectedCells do not alter the
            // saved selection.
            _lastSelectCells.Clear();
            _lastSelectCells.AddRange(AddressingDataGrid.SelectedCells);
            CalculateParameterCount();
            CalculateParameterAddress();
        }
        /// <summary>
        /// Runs a full check, then shows on the button how many parameters have UncorrectingAddress
        /// set, for example "label (label - 3)".
        /// </summary>
        private void CheckAddressingButtonClick(object sender, RoutedEventArgs e)
        {
            _encsChannelAdressing.CheckAllAddressing();
            // The count is taken after CheckAllAddressing so it reflects the check just made.
            CheckAddressingButton.Content = string.Format("{0} ({1} - {2})",
                                                          Localization.CheckAddressing, Localization.invalidAddresses,
                                                          _encsChannelAdressing.ParametersAdressing
                                                                               .Where(a => a.UncorrectingAddress).ToArray()
                                                                               .Length);
        }
    }
}
