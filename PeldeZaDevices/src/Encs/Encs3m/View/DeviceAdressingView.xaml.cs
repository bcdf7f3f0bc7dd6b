/*
 * A WPF control that edits channel addressing for a set of parameter rows. The grid has fixed
 * columns up to the RTU address column, plus one column per channel. Init must run before anything
 * else: it binds the control to the view model's ChannelsAdressing object and builds each channel
 * column from XAML text parsed at run time. The All, Ts and Ti buttons each step through a cycle
 * that selects every row, then the enabled rows, then the user's last selection; after each step
 * the buttons show counts and the start-address boxes are refilled. Typing in a start-address box
 * renumbers the selected enabled rows in order. Two flags stop the selection and text handlers
 * from reacting to changes the code makes itself.
 */
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// Логика взаимодействия для DeviceAdressingView.xaml
    /// </summary>
    public partial class DeviceAdressingView : UserControl
    {
        #region Fields
        //Ссылка на адресацию каналов
        ChannelsAdressing _encsChannelAdressing;
        //Состояния выбора Всех
        EncsParameterSelectState _allSelectState = EncsParameterSelectState.All;
        //Состояния выбора ТС
        EncsParameterSelectState _diSelectState = EncsParameterSelectState.All;
        //Состояния выбора ТИ
        EncsParameterSelectState _tiSelectState = EncsParameterSelectState.All;
        //Было ли выбрана ячейка и нужно устанавливать новые параметры для ячеек или отключить событие
        bool _isNotNeedEventSelectionChangedNow = false;
        //Нужно ли отключить проверку коректности адресов при устанвоки Rtu
        bool _isNotNeedEventAddressChangedNow = false;
        //Параметр, выбранные ячейки адресов в прошлый раз
        List<DataGridCellInfo> _lastSelectCells = new List<DataGridCellInfo>();
        //Колонка Rtu Адреса
        const int rtuAddressColumn = 3;
        //Первая колонка с адресами
        const int startChannelColumn = 4;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public DeviceAdressingView()
        {
            // Only the columns declared in markup exist after this call; Init adds the per-channel
            // columns later.
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Инициализировать
        /// </summary>
        /// <param name="encs3mViewModel"></param>
        public void Init(Encs3mViewModel encs3mViewModel)
        {
            // Kept for the handlers below, which call CheckAllAddressing and toggle
            // NotCheckAddresses on it, so none of them may run before Init.
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;
            // Set before columns are built so the header templates can reach ListChannelName and
            // ListChannelInterfaceName through the DataGrid's DataContext.
            this.DataContext = _encsChannelAdressing;
            // Column i is appended after the fixed columns, so channel i ends up at display index
            // startChannelColumn + i (channel 0 at 4, channel 1 at 5). EnableButtonClick relies on
            // that mapping when it subtracts startChannelColumn.
            for (int i = 0; i < encs3mViewModel.Channels.Count; i++)
            {
                var column = new DataGridTextColumn();
                column.MaxWidth = 70;
                // Each row shows the address text of its own channel i, so one column is one
                // channel across all rows.
                column.Binding = new System.Windows.Data.Binding($"ChannelAddresses[{i}].AddressString");
                // Cells cannot be edited in place; addresses change through the context menu
                // command and the start-address boxes.
                column.IsReadOnly = true;

                // The style is built as text so the channel index i can be written into the
                // binding paths, which a single shared style declared in markup could not carry.
                string columnHeaderStyleString =
                    $"<Style " +
                      $"xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  " +
                      $"TargetType='DataGridColumnHeader' " +
                      $"BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>";
                columnHeaderStyleString +=
                        $"<Setter Property='ContentTemplate'>";
                columnHeaderStyleString +=
                            $"<Setter.Value>";
                columnHeaderStyleString +=
                                $"<DataTemplate>";
                columnHeaderStyleString +=
                                    $"<StackPanel>";
                // The header shows two lines: the channel name and the interface name, both read
                // at index i from the grid's DataContext lists.
                columnHeaderStyleString +=
                                        $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{i}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                columnHeaderStyleString +=
                                        $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelInterfaceName[{i}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                columnHeaderStyleString +=
                                    $"</StackPanel>";
                columnHeaderStyleString +=
                                $"</DataTemplate>";
                columnHeaderStyleString +=
                            $"</Setter.Value>";
                columnHeaderStyleString +=
                        $"</Setter>";
                columnHeaderStyleString +=
                    $"</Style>";
                // The res prefix maps to the namespace and assembly of Localization, so the parsed
                // XAML can use x:Static to reach its strings.
                string cellStyleString =
                    $"<Style " +
                      $"xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
                      $"xmlns:res='clr-namespace:{typeof(Localization).Namespace};assembly={typeof(Localization).Assembly.GetName().Name}' " +
                      $"TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>";
                cellStyleString +=
                        $"<Setter Property='ContextMenu'>";
                cellStyleString +=
                            $"<Setter.Value>";
                // The menu lists the items exposed by channel i of the clicked row; each item is
                // shown with the same localized text.
                cellStyleString +=
                                $"<ContextMenu " +
                                  $"x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelAddresses[{i}].ChannelContextMenuItems}}'>";
                cellStyleString +=
                                    $"<ContextMenu.ItemTemplate>";
                cellStyleString +=
                                        $"<DataTemplate>";
                cellStyleString +=
                                            $"<TextBlock Text='{{x:Static res:Localization.SetOffsetAddresses}}'/>";
                cellStyleString +=
                                        $"</DataTemplate>";
                cellStyleString +=
                                    $"</ContextMenu.ItemTemplate>";
                cellStyleString +=
                                    $"<ContextMenu.ItemContainerStyle>";
                cellStyleString +=
                                        $"<Style TargetType='MenuItem'>";
                cellStyleString +=
                                            $"<Setter Property='Command' " +
                                                  $"         Value='{{Binding Path=Command}}'/>";
                // The command receives the menu's PlacementTarget, which is the cell that opened
                // the menu, so it knows which row and channel were clicked.
                cellStyleString +=
                                            $"<Setter Property='CommandParameter' " +
                                                  $"Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>";
                cellStyleString +=
                                        $"</Style>";
                cellStyleString +=
                                    $"</ContextMenu.ItemContainerStyle>";
                cellStyleString +=
                                $"</ContextMenu>";
                cellStyleString +=
                            $"</Setter.Value>";
                cellStyleString +=
                        $"</Setter>";
                cellStyleString +=
                        $"<Style.Triggers>";
                // Rows of type Tu are disabled in every channel column, matching the selection and
                // renumbering code, which skips Tu rows.
                cellStyleString +=
                            $"<DataTrigger Binding='{{Binding ParameterType}}' Value='Tu'>";
                cellStyleString +=
                                $"<Setter Property='IsEnabled' Value='False'/>";
                cellStyleString +=
                            $"</DataTrigger>";
                // A disabled channel gets the theme's disabled foreground, and an enabled one gets
                // the normal foreground.
                cellStyleString +=
                            $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='false'>";
                cellStyleString +=
                                $"<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>";
                cellStyleString +=
                            $"</DataTrigger>";
                cellStyleString +=
                            $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].Enable}}' Value='true'>";
                cellStyleString +=
                                $"<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>";
                cellStyleString +=
                            $"</DataTrigger>";
                // This trigger comes after the Enable triggers, so when an address is marked
                // incorrect the red foreground wins, because later triggers override earlier ones
                // for the same property.
                cellStyleString +=
                            $"<DataTrigger Binding='{{Binding Path=ChannelAddresses[{i}].UncorrectingAddress}}' Value='true'>";
                cellStyleString +=
                                $"<Setter Property='Foreground' Value='Red'/>";
                cellStyleString +=
                            $"</DataTrigger>";
                // Rows flagged IedEven get the alternate background, and the border is set to
                // match so the grid lines blend in.
                cellStyleString +=
                            $"<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>";
                cellStyleString +=
                                $"<Setter Property='Background' Value='{{DynamicResource Theme.Background.Even}}'/>";
                cellStyleString +=
                                $"<Setter Property='BorderBrush' Value='{{DynamicResource Theme.Background.Even}}'/>";
                cellStyleString +=
                            $"</DataTrigger>";
                // Placed last so the selection colour overrides the even-row background on
                // selected cells.
                cellStyleString +=
                            $"<Trigger Property='IsSelected' Value='True'>";
                cellStyleString +=
                                $"<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Foreground}}'/>";
                cellStyleString +=
                                $"<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Foreground}}'/>";
                cellStyleString +=
                            $"</Trigger>";
                cellStyleString +=
                        $"</Style.Triggers>";
                cellStyleString +=
                    $"</Style>";
                // The XAML string is turned into bytes and parsed into a Style. The tooltip setter
                // is added in code because its text comes from a Localization property and not
                // from markup.
                using (Stream stream = new MemoryStream(Encoding.Unicode.GetBytes(cellStyleString)))
                {
                    column.CellStyle = XamlReader.Load(stream) as Style;
                    column.CellStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
                };
                // The header style is parsed the same way and gets the same localized tooltip.
                using (Stream stream = new MemoryStream(Encoding.Unicode.GetBytes(columnHeaderStyleString)))
                {
                    column.HeaderStyle = XamlReader.Load(stream) as Style;
                    column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
                };
                // The column is added only after both styles are attached.
                AddressingDataGrid.Columns.Add(column);
            }
            this.DataContext = _encsChannelAdressing;
        }
        /// <summary>
        /// Нажат элемент управления EnableButton
        /// </summary>
        /// <param name="sender">Источник событий</param>
        /// <param name="e">Данные о событии</param>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            // Counts the selected channel cells, meaning those right of the RTU column, whose
            // channel is enabled. The channel is found as DisplayIndex - startChannelColumn, so a
            // cell at display index 6 refers to channel 2.
            int trueCount =
                     AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > rtuAddressColumn)
                    .Where(c => ((ParameterAddress)c.Item).ChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable).ToList().Count;
            // Does the same count for channel cells whose channel is disabled.
            int falseCount =
                AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > rtuAddressColumn)
                    .Where(c => !((ParameterAddress)c.Item).ChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable).ToList().Count;
            // A majority rule: if enabled cells do not outnumber disabled ones, all selected
            // channels are enabled; otherwise they are disabled. For example, 2 enabled and 3
            // disabled gives enable = true, 3 and 2 gives false, and a 2-2 tie gives true.
            bool enable = (trueCount <= falseCount);
            // Applies the decision to every selected channel cell.
            AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > rtuAddressColumn).ForEach(
                    c => ((ParameterAddress)c.Item).ChannelAddresses[c.Column.DisplayIndex - startChannelColumn].Enable = enable);
            // Collects the rows that have at least one selected cell in the fixed columns, up to
            // and including the RTU column. A row appears once for each such cell.
            List<ParameterAddress> FullParameter =
                AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex <= rtuAddressColumn)
                    .Select(c => c.Item).Cast<ParameterAddress>().ToList();
            // When no channel cells are selected, the majority rule is applied to the row-level
            // Enable flags of those rows instead. For example, 1 enabled row and 2 disabled rows
            // give enable = true.
            if (trueCount == 0 && falseCount == 0)
            {
                int count = FullParameter.Where(c => c.Enable).ToList().Count;
                int countFalse = FullParameter.Where(c => !c.Enable).ToList().Count;
                enable = (count <= countFalse);
            }
            // Every channel of each collected row is set to the same decision, so selecting a
            // row's fixed cells toggles all of its channels. A row reached through several
            // selected cells is simply set again with the same value.
            AddressingDataGrid.SelectedCells.Where(c => FullParameter.Contains(((ParameterAddress)c.Item)))
                                            .Select(c => ((ParameterAddress)c.Item).ChannelAddresses)
                                            .ForEach(c => { c.ForEach(ch => { ch.Enable = enable; }); });
            // Runs the full address check once, after all enable flags have changed.
            _encsChannelAdressing.CheckAllAddressing();
        }
        /// <summary>
        /// Выделить всю строку 
        /// </summary>
        private void SelectAllCells()
        {
            // The type argument is ignored here because all is true.
            SelectAllCells(ParameterTypeEnum.Tu, true);
        }
        /// <summary>
        /// Выделить все выбранное
        /// </summary>
        /// <param name="type">тип</param>
        private void SelectAllCells(ParameterTypeEnum type)
        {
            SelectAllCells(type, false);
        }
        /// <summary>
        /// Выделить все выбранное
        /// </summary>
        /// <param name="type">тип</param>
        /// <param name="all">Если true, type игнорируется</param>
        private void SelectAllCells(ParameterTypeEnum type, bool all)
        {
            // Replaces the selection: the old one is cleared first, then every column of each
            // matching row is added. Tu rows are always skipped.
            AddressingDataGrid.SelectedCells.Clear();
            for (int i = 0; i < AddressingDataGrid.Items.Count; i++)
            {
                ParameterAddress parameterAddress = (ParameterAddress)AddressingDataGrid.Items[i];
                if (parameterAddress.ParameterType == ParameterTypeEnum.Tu) { continue; }
                if (all || parameterAddress.ParameterType == type)
                {
                    for (int j = 0; j < AddressingDataGrid.Columns.Count; j++)
                    {
                        AddressingDataGrid.SelectedCells.Add(new DataGridCellInfo(AddressingDataGrid.Items[i], AddressingDataGrid.Columns[j]));
                    }
                }
            }
        }
        /// <summary>
        /// Выделить все включенные строки
        /// </summary>
        private void SelectEnableCells()
        {
            // The type argument is ignored here because all is true.
            SelectEnableCells(ParameterTypeEnum.Tu, true);
        }
        /// <summary>
        /// Выделить все выбранное и включенные строки
        /// </summary>
        /// <param name="type">тип</param>
        private void SelectEnableCells(ParameterTypeEnum type)
        {
            SelectEnableCells(type, false);
        }
        /// <summary>
        /// Выделить все выбранное и включенные строки
        /// </summary>
        /// <param name="type">тип</param>
        /// <param name="all">Если true, type игнорируется</param>
        private void SelectEnableCells(ParameterTypeEnum type, bool all)
        {
            // Clears the selection, then selects whole rows whose Enable flag is set, skipping Tu
            // rows.
            AddressingDataGrid.SelectedCells.Clear();
            for (int i = 0; i < AddressingDataGrid.Items.Count; i++)
            {
                ParameterAddress parameterAddress = (ParameterAddress)AddressingDataGrid.Items[i];
                if (parameterAddress.ParameterType == ParameterTypeEnum.Tu) { continue; }
                if (all || parameterAddress.ParameterType == type)
                {
                    // The test reads the row's own Enable flag and not anything about column j, so
                    // the first pass decides the outcome. An enabled row gets all its cells
                    // selected and the loop breaks; a disabled row fails the same test for every
                    // remaining column and gets nothing. If the grid has two columns or fewer, no
                    // row is selected.
                    for (int j = 2; j < AddressingDataGrid.Columns.Count; j++)
                    {
                        DataGridCellInfo cellInfo = new DataGridCellInfo(AddressingDataGrid.Items[i], AddressingDataGrid.Columns[j]);
                        if (((ParameterAddress)cellInfo.Item).Enable)
                        {
                            for (int k = 0; k < AddressingDataGrid.Columns.Count; k++)
                            {
                                AddressingDataGrid.SelectedCells.Add(new DataGridCellInfo(AddressingDataGrid.Items[i], AddressingDataGrid.Columns[k]));
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Выделить старая выборка
        /// </summary>
        private void SelectOldCells()
        {
            // Restores the snapshot taken in AddressingDataGrid_SelectedCellsChanged, which is the
            // last selection the user made by hand.
            AddressingDataGrid.SelectedCells.Clear();
            foreach (DataGridCellInfo cell in _lastSelectCells)
            {
                AddressingDataGrid.SelectedCells.Add(cell);
            }
        }
        /// <summary>
        /// Нажата Все выборка
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void SelectAllButtonClick(object sender, RoutedEventArgs e)
        {
            // Raised first so that SelectedCellsChanged events caused by the selection code below
            // neither reset the cycles nor overwrite _lastSelectCells.
            _isNotNeedEventSelectionChangedNow = true;
            // Resets the other two buttons' cycles, so switching to another button starts that
            // cycle from All.
            _diSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;
            // Each click moves one step: All selects every non-Tu row and moves to Enable, Enable
            // selects the enabled rows and moves to Old, and Old restores the user's selection and
            // returns to All.
            if (_allSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells();
                _allSelectState = EncsParameterSelectState.Enable;
            }
            else
                if (_allSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells();
                _allSelectState = EncsParameterSelectState.Old;
            }
            else
                    if (_allSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _allSelectState = EncsParameterSelectState.All;
            }
            // Counts are refreshed before the address boxes, because CalculateParameterCount also
            // enables or disables those boxes. The flag is cleared only after both calls.
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }
        /// <summary>
        /// Нажата ТС выборка
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void SelectDiButtonClick(object sender, RoutedEventArgs e)
        {
            // Same cycle as SelectAllButtonClick, limited to Ts rows; the All and Ti cycles are
            // reset.
            _isNotNeedEventSelectionChangedNow = true;
            _allSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;
            if (_diSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells(ParameterTypeEnum.Ts);
                _diSelectState = EncsParameterSelectState.Enable;
            }
            else
                if (_diSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells(ParameterTypeEnum.Ts);
                _diSelectState = EncsParameterSelectState.Old;
            }
            else
                    if (_diSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _diSelectState = EncsParameterSelectState.All;
            }
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }
        /// <summary>
        /// Нажата ТИ выборка
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void SelectTiButtonClick(object sender, RoutedEventArgs e)
        {
            // Same cycle as SelectAllButtonClick, limited to Ti rows; the All and Ts cycles are
            // reset.
            _isNotNeedEventSelectionChangedNow = true;
            _allSelectState = EncsParameterSelectState.All;
            _diSelectState = EncsParameterSelectState.All;
            if (_tiSelectState == EncsParameterSelectState.All)
            {
                SelectAllCells(ParameterTypeEnum.Ti);
                _tiSelectState = EncsParameterSelectState.Enable;
            }
            else
                if (_tiSelectState == EncsParameterSelectState.Enable)
            {
                SelectEnableCells(ParameterTypeEnum.Ti);
                _tiSelectState = EncsParameterSelectState.Old;
            }
            else
                    if (_tiSelectState == EncsParameterSelectState.Old)
            {
                SelectOldCells();
                _tiSelectState = EncsParameterSelectState.All;
            }
            CalculateParameterCount();
            CalculateParameterAddress();
            _isNotNeedEventSelectionChangedNow = false;
        }
        /// <summary>
        /// Получить первый выбранный адрес
        /// </summary>
        private ushort GetFirstAddress()
        {
            // The type argument is ignored here because all is true.
            return GetFirstAddress(ParameterTypeEnum.Tu, true);
        }
        /// <summary>
        /// Получить первый выбранный адрес
        /// </summary>
        /// <param name="type">тип</param>
        private ushort GetFirstAddress(ParameterTypeEnum type)
        {
            return GetFirstAddress(type, false);
        }
        /// <summary>
        /// Получить первый выбранный адрес
        /// </summary>
        /// <param name="type">тип</param>
        /// <param name="all">Если true, type игнорируется</param>
        private ushort GetFirstAddress(ParameterTypeEnum type, bool all)
        {
            // Walks the selected cells in selection order and returns the RTU address of the first
            // row that is not Tu and matches the type, or any non-Tu row when all is true. If
            // nothing matches, it returns 0, which looks the same as a real address of 0.
            ushort address = 0;
            foreach (DataGridCellInfo cell in AddressingDataGrid.SelectedCells)
            {
                ParameterAddress parameterAddress = (ParameterAddress)cell.Item;
                if (parameterAddress.ParameterType == ParameterTypeEnum.Tu) { continue; }
                if (all || parameterAddress.ParameterType == type)
                {
                    address = parameterAddress.AddressRtu; break;
                }
            }
            return address;
        }
        /// <summary>
        /// Установить адреса в выбранные параметры
        /// </summary>
        private void SetAddressParameter()
        {
            SetAddressParameter(ParameterTypeEnum.Tu, true);
        }
        /// <summary>
        /// Установить адреса в выбранные параметры
        /// </summary>
        /// <param name="type">тип</param>
        private void SetAddressParameter(ParameterTypeEnum type)
        {
            SetAddressParameter(type, false);
        }
        /// <summary>
        /// Установить адреса в выбранные параметры
        /// </summary>
        /// <param name="type">тип</param>
        /// <param name="all">Если true, type игнорируется</param>
        private void SetAddressParameter(ParameterTypeEnum type, bool all)
        {
            // Returns at once while CalculateParameterAddress is refilling the boxes; otherwise
            // refilling a box would trigger renumbering.
            if (_isNotNeedEventAddressChangedNow) { return; }
            //отключить проверку адресов деваис 
            _encsChannelAdressing.NotCheckAddresses = true;
            // If parsing fails, TryParse leaves address at 0 and the box is rewritten to "0", so
            // numbering then starts from 0.
            ushort address = 0;
            if (all)
            {
                if (!ushort.TryParse(AllStartAddressTextBox.Text, out address)) { AllStartAddressTextBox.Text = "0"; }
            }
            else
            {
                if (type == ParameterTypeEnum.Ts)
                {
                    if (!ushort.TryParse(DiStartAddressTextBox.Text, out address)) { DiStartAddressTextBox.Text = "0"; }
                }
                else
                {
                    if (type == ParameterTypeEnum.Ti)
                    {
                        if (!ushort.TryParse(TiStartAddressTextBox.Text, out address)) { TiStartAddressTextBox.Text = "0"; }
                    }
                }
            }
            // Reduces the selected cells to distinct rows in selection order, so each row is
            // numbered once however many of its cells are selected.
            List<object> parameterAddress =
                            AddressingDataGrid.SelectedCells.Select(cell => { return cell.Item; })
                                                                  .Distinct()
                                                                  .ToList();
            foreach (ParameterAddress parameter in parameterAddress)
            {
                if (parameter.ParameterType == ParameterTypeEnum.Tu) { continue; }
                if (parameter.Enable)
                {
                    if (all || parameter.ParameterType == type)
                    {
                        // The post-increment gives the start value to the first row. For example,
                        // a start of 10 with three enabled Ts rows gives 10, 11 and 12. Disabled
                        // and Tu rows are skipped without using up a number. Going past 65535
                        // wraps to 0 in the default unchecked context.
                        parameter.AddressRtu = address++;
                    }
                }
            }
            //включить проверку адресов деваис 
            _encsChannelAdressing.NotCheckAddresses = false;
            // NotCheckAddresses stays set for the whole loop, and a single full check runs once
            // the numbering is finished.
            _encsChannelAdressing.CheckAllAddressing();
        }
        /// <summary>
        /// Адрес для всех параметров изменили
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void AllStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            // Renumbers all selected non-Tu rows, then refills the three boxes from the new first
            // addresses.
            SetAddressParameter(ParameterTypeEnum.Tu, true);
            CalculateParameterAddress();
        }
        /// <summary>
        /// Адрес для ТС параметров изменили
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void DiStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            // Renumbers only the selected Ts rows, then refills the boxes.
            SetAddressParameter(ParameterTypeEnum.Ts);
            CalculateParameterAddress();
        }
        /// <summary>
        /// Адрес для ТИ параметров изменили
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void TiStartAddressChanged(object sender, TextChangedEventArgs e)
        {
            // Renumbers only the selected Ti rows, then refills the boxes.
            SetAddressParameter(ParameterTypeEnum.Ti);
            CalculateParameterAddress();
        }
        /// <summary>
        /// Посчитать количество параметров в выборах
        /// </summary>
        private void CalculateParameterCount()
        {
            int allCount = 0;
            int diCount = 0;
            int tiCount = 0;
            // Counts distinct selected rows by type. For example, 2 Ts rows, 1 Ti row and 1 Tu row
            // give All (3), Ts (2) and Ti (1); the Tu row counts toward none of them.
            List<object> parameterAddress =
                            AddressingDataGrid.SelectedCells.Select(cell => { return cell.Item; })
                                                        .Distinct()
                                                        .ToList();
            foreach (ParameterAddress parameter in parameterAddress)
            {
                if (parameter.ParameterType != ParameterTypeEnum.Tu)
                {
                    allCount++;
                }
                if (parameter.ParameterType == ParameterTypeEnum.Ts)
                {
                    diCount++;
                }
                if (parameter.ParameterType == ParameterTypeEnum.Ti)
                {
                    tiCount++;
                }
            }
            SelectAllButton.Content = $"{Localization.All} ({allCount})";
            SelectDiButton.Content = $"{Localization.Ts} ({diCount})";
            SelectTiButton.Content = $"{Localization.Ti} ({tiCount})";
            // A start-address box can be edited only when its group has at least one selected row,
            // so renumbering is never started for an empty group.
            AllStartAddressTextBox.IsEnabled = allCount != 0;
            DiStartAddressTextBox.IsEnabled = diCount != 0;
            TiStartAddressTextBox.IsEnabled = tiCount != 0;
        }
        /// <summary>
        /// Посчитать адрес
        /// </summary>
        private void CalculateParameterAddress()
        {
            // The flag makes the three Text assignments pass through SetAddressParameter without
            // renumbering, and it is cleared once all three are written.
            _isNotNeedEventAddressChangedNow = true;
            AllStartAddressTextBox.Text = GetFirstAddress().ToString();
            DiStartAddressTextBox.Text = GetFirstAddress(ParameterTypeEnum.Ts).ToString();
            TiStartAddressTextBox.Text = GetFirstAddress(ParameterTypeEnum.Ti).ToString();
            _isNotNeedEventAddressChangedNow = false;
        }
        /// <summary>
        /// Выделены ячейки
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Ignored while a selection button is changing the selection; only changes made by the
            // user go past this point.
            if (_isNotNeedEventSelectionChangedNow) { return; }
            // A manual selection restarts all three cycles at All and becomes the snapshot that
            // the Old step restores.
            _allSelectState = EncsParameterSelectState.All;
            _diSelectState = EncsParameterSelectState.All;
            _tiSelectState = EncsParameterSelectState.All;
            _lastSelectCells.Clear();
            _lastSelectCells.AddRange(AddressingDataGrid.SelectedCells);
            CalculateParameterCount();
            CalculateParameterAddress();
        }
        /// <summary>
        /// Нажата кнопка проверки адреса
        /// </summary>
        /// <param name="sender">Объект оповестивший событие</param>
        /// <param name="e">Аргументы события</param>
        private void CheckAddressingButtonClick(object sender, RoutedEventArgs e)
        {
            // The check runs first so that the UncorrectingAddress flags are current; the button
            // then shows how many parameters are still flagged.
            _encsChannelAdressing.CheckAllAddressing();
            CheckAddressingButton.Content =
                $"{Localization.CheckAddressing} ({Localization.invalidAddresses} - " +
                $"{_encsChannelAdressing.ParametersAdressing.Where(a => { return a.UncorrectingAddress; }).ToArray().Length})";
        }
        #endregion

    }
}
