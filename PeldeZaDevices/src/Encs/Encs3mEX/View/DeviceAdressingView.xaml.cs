/*
 * Lets the user assign addresses to device parameters across channels in a grid. Init binds the
 * control to the view model's channel addressing and grows or trims the grid so there is one
 * channel column per configured channel after four fixed columns. Selection is kept in the Select
 * flags of each parameter's per-channel addresses, set either from the grid's selected cells or
 * from a parameter-type or group choice. After any selection change the summary text and the
 * start-address box are refreshed; editing that box renumbers the selected enabled parameters and
 * rechecks all addresses. Two boolean guards stop the handlers from reacting to changes the code
 * itself makes.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class DeviceAdressingView : UserControl
    {
        #region Properties
        /// <summary>
        /// View model passed to Init; it is null until then, and most members depend on it.
        /// </summary>
        private Encs3mEXViewModel _viewModel;
        /// <summary>
        /// The view model's channel addressing model, also the control's DataContext; its
        /// ParametersAdressing rows hold per-channel ChannelAddresses whose Select flags carry the
        /// current selection.
        /// </summary>
        private ChannelsAdressing _channelAdressing;
        /// <summary>
        /// Chooses which of the two selection sources SelectionParametersChanged applies; set by
        /// the two combo box click handlers before they call it.
        /// </summary>
        private EncsParameterSelectType ParameterSelectType { get; set; }
        public EnumDescriptor ParameterType { get; set; }
        /// <summary>
        /// Rebuilt from Encs3mEXFeatures on every read rather than cached.
        /// </summary>
        public List<EnumDescriptor> ListParameterType { get { return Encs3mEXFeatures.GetListParameterType(); } }
        public Group Group { get; set; }
        /// <summary>
        /// Reads through _viewModel, so it is only usable after Init.
        /// </summary>
        public ObservableCollection<Group> ListGroups { get { return _viewModel.GroupsSettings.Groups; } }
        /// <summary>
        /// Set while selection is rewritten in code so AddressingDataGrid_SelectedCellsChanged
        /// returns early instead of rebuilding selection from the grid's cells.
        /// </summary>
        private bool _isNotNeedEventSelectionChangedNow = false;
        /// <summary>
        /// Set while CalculateParameterAddress writes StartAddressTextBox, so the resulting text
        /// change does not renumber parameters through SetAddressParameter.
        /// </summary>
        private bool _isNotNeedEventAddressChangedNow = false;
        private const int rtuAddressColumn = 3;
        /// <summary>
        /// Columns 0 to 3 are fixed; channel ch is shown in column startChannelColumn + ch.
        /// </summary>
        private const int startChannelColumn = 4;
        #endregion
        #region Constructor     
        public DeviceAdressingView()
        {
            InitializeComponent();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Must be called before the control is used. Points the control at the channel addressing
        /// model, binds the parameter panel to this control for ParameterType and Group, defaults
        /// ParameterType to the first listed type (First throws if the list is empty), then makes
        /// the grid's channel column count match the configured channels.
        /// </summary>
        public void Init(Encs3mEXViewModel encs3mViewModel)
        {
            _viewModel = encs3mViewModel;
            _channelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _channelAdressing;            
            ParameterStackPanel.DataContext = this;
            ParameterType = ListParameterType.First();

            // Example: with 9 columns and 3 channels, 5 channel columns exceed 3, so columns 8 and
            // 7 are removed, leaving 4 + 3. When the counts are equal the else loop runs zero
            // times.
            if ((AddressingDataGrid.Columns.Count - startChannelColumn) > encs3mViewModel.ChannelsSetting.Channels.Count)
            {
                for (int column = AddressingDataGrid.Columns.Count - 1; column >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; column--)
                {
                    AddressingDataGrid.Columns.RemoveAt(column);
                }
            }
            else
            {
                // Example: with 6 columns and 3 channels, ch starts at 2 and one column is added
                // for channel index 2. Added columns go at the end, so their position matches
                // startChannelColumn + ch.
                for (int ch = AddressingDataGrid.Columns.Count - startChannelColumn; ch < encs3mViewModel.ChannelsSetting.Channels.Count; ch++)
                {                    
                    DataGridTextColumn channelColumn = new DataGridTextColumn();
                    channelColumn.MaxWidth = 75;                    
                    // Each cell shows the row's ChannelAddresses[ch]; the column is read only, so
                    // addresses change through the start address box and the context menu commands
                    // rather than by editing cells.
                    channelColumn.Binding = new Binding(string.Format("ChannelAddresses[{0}].AddressString", ch));
                    channelColumn.IsReadOnly = true;
                    
                    // Header and cell styles are built as XAML text because the channel index has
                    // to be embedded in every binding path. Each piece goes through string.Format,
                    // so doubled braces become the single braces of markup extensions; a piece
                    // with doubled braces appended without string.Format would produce invalid
                    // XAML.
                    string headerStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                    // Tooltip and header texts bind through the DataGrid's DataContext, the
                    // channel addressing model, not through the header's own context.
                    headerStyle += string.Format("<Setter Property='ToolTip' Value='{{Binding DataContext.Channels[{0}].ToolTipText, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}'/>", ch);
                    headerStyle += string.Format("<Setter Property='ContentTemplate'>");
                    headerStyle += string.Format("<Setter.Value>");
                    headerStyle += string.Format("<DataTemplate>");
                    headerStyle += string.Format("<StackPanel>");
                    headerStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", ch);
                    headerStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", ch);
                    headerStyle += string.Format("</StackPanel>");
                    headerStyle += string.Format("</DataTemplate>");
                    headerStyle += string.Format("</Setter.Value>");
                    headerStyle += string.Format("</Setter>");
                    headerStyle += string.Format("</Style>");

                    string cellStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                    cellStyle += string.Format("<Setter Property='ContextMenu'>");
                    cellStyle += string.Format("<Setter.Value>");
                    // The menu items come from the cell's channel address; each MenuItem runs the
                    // item's Command with the cell, the menu's PlacementTarget, as parameter.
                    cellStyle += string.Format("<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelAddresses[{0}].ChannelContextMenuItems}}'>", ch);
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
                    // When several WPF style triggers match, later ones win: a disabled channel
                    // (ChannelEnabled false) greys the text even over the red UncorrectingAddress
                    // colour, and the selection background overrides the even-row background.
                    cellStyle += string.Format("<Style.Triggers>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='false'>", ch);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='true'>", ch);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");                    
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].UncorrectingAddress}}' Value='true'>", ch);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='Red'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>");
                    cellStyle += string.Format("<Setter Property='Background' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Select}}' Value='true'>", ch);
                    cellStyle += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].ChannelEnabled}}' Value='false'>", ch);
                    cellStyle += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    cellStyle += string.Format("</DataTrigger>");
                    cellStyle += string.Format("</Style.Triggers>");
                    cellStyle += string.Format("</Style>");

                    // The XAML is parsed from a UTF-16 byte stream; the result is cast with as, so
                    // a fragment that is not a Style leaves the style null.
                    using (MemoryStream memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(cellStyle)))
                    {
                        channelColumn.CellStyle = XamlReader.Load(memoryStream) as Style;
                    }

                    using (MemoryStream memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(headerStyle)))
                    {
                        channelColumn.HeaderStyle = XamlReader.Load(memoryStream) as Style;
                    }

                    AddressingDataGrid.Columns.Add(channelColumn);
                }
            }
            DataContext = _channelAdressing;
        }

        /// <summary>
        /// Toggles the selected channel cells by majority: if at least as many selected cells are
        /// disabled as enabled, all selected cells are enabled, otherwise all are disabled.
        /// Example: 2 enabled and 3 disabled gives enable true; 3 and 2 gives false; a tie enables.
        /// With nothing selected no cell changes. All addresses are rechecked afterwards.
        /// </summary>
        private void EnableButtonClick(object sender, RoutedEventArgs e)
        {
            int countEnable = 0;
            int countDisable = 0;
            foreach (var parameter in _channelAdressing.ParametersAdressing)
            {                
                countEnable += parameter.ChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count;
                countDisable += parameter.ChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count;
            }

            bool enable = countEnable <= countDisable;

            foreach (var parameter in _channelAdressing.ParametersAdressing)
            {                               
                    parameter.ChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);                    
            }
            _channelAdressing.CheckAllAddressing();
        }

        /// <summary>
        /// Replaces the selection with every channel cell of parameters of the given type, or of
        /// every parameter for ParameterTypeEnum.All. The first clearing pass keeps cells from an
        /// earlier selection from staying selected.
        /// </summary>
        private void SelectAllCells(ParameterTypeEnum type)
        {
            foreach (var parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }
            foreach (var parameter in _channelAdressing.ParametersAdressing)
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

        /// <summary>
        /// Same as the type overload, but matches parameters whose Group is == to the given group.
        /// </summary>
        private void SelectAllCells(Group group)
        {
            foreach (var parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }
            foreach (var parameter in _channelAdressing.ParametersAdressing)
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

        #region Events
        /// <summary>
        /// Both combo box handlers switch the selection source and reapply it at once, so clicking
        /// a combo box selects by its current value even before a new item is picked.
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
        /// Applies the value of whichever combo box was used last; does nothing while that value is
        /// null.
        /// </summary>
        private void SelectionParametersChanged(object sender, RoutedEventArgs e)
        {
            switch (ParameterSelectType)
            {
                case EncsParameterSelectType.Parameter:
                    {
                        if (ParameterType == null) return;
                        // The descriptor's EnumIndex is cast straight to ParameterTypeEnum, so the
                        // descriptor list must index the enum's values.
                        SelectParametersFromType((ParameterTypeEnum)ParameterType.EnumIndex);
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
        /// Writes the selection into the model under the selection guard, then refreshes the
        /// summary text and the start address box from the new selection.
        /// </summary>
        private void SelectParametersFromType(ParameterTypeEnum type)
        {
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
        /// Renumbers from the typed start address, then rewrites the box with the first selected
        /// parameter's address; the address guard makes the text change caused by that rewrite
        /// return early in SetAddressParameter.
        /// </summary>
        private void StartAddressChanged(object sender, TextChangedEventArgs e)
        {
            SetAddressParameter();
            CalculateParameterAddress();
        }

        /// <summary>
        /// Returns the AddressRtu of the first selected parameter that is both in use and enabled,
        /// in ParametersAdressing order; returns 0 when there is none, which cannot be told apart
        /// from a real address 0.
        /// </summary>
        private UInt16 GetFirstAddress()
        {
            UInt16 firstAddress = 0;
            foreach (var parameter in _channelAdressing.ParametersAdressing.Where(p=>p.Select))
            {
                if (parameter.IsUse&&parameter.Enable)
                {
                    firstAddress = parameter.AddressRtu;
                    break;
                }
            }
            return firstAddress;
        }

        /// <summary>
        /// Address checking is switched off while the selected parameters are renumbered and run
        /// once at the end, so intermediate duplicates are not flagged. Tu, Sp and all other types
        /// each count up on their own from the same start value; disabled parameters keep their
        /// address and use no number.
        /// </summary>
        private void SetAddressParameter()
        {
            if (_isNotNeedEventAddressChangedNow)
                return;
            _channelAdressing.NotCheckAddresses = true;
            UInt16 addressTu = 0;
            UInt16 addressTs = 0;
            UInt16 addressSp = 0;
            // A failed parse leaves addressTu at 0 and resets the box to "0"; text outside the
            // UInt16 range 0 to 65535 fails the same way.
            if (!UInt16.TryParse(StartAddressTextBox.Text, out addressTu))
                StartAddressTextBox.Text = "0";

            addressTs = addressSp = addressTu;
            List<ParameterAddress> parameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Enable)
                {
                    if (parameters[i].ParameterType == ParameterTypeEnum.Tu)
                    {
                        // A Tu parameter and the next selected parameter share one address,
                        // whatever that next one's type or Enable flag, and the loop then skips
                        // it. Example: start 10 with selected Tu, Tu, Sp and one of another type
                        // gives 10, 10, 10, 10; a following Tu pair would get 11. A Tu that is
                        // last in the list gets the address without advancing the counter.
                        parameters[i].SetAddressWithoutCheck(addressTs);
                        if (parameters.Count() > i + 1)
                        {
                            //Для двойного контроля и быстрого выполнения программных блокировок управления ТУ передается сдвоенная (прямая и инверсная) команда (Рек МЭК 60870-5-101 п.7.2.2)
                            parameters[i + 1].SetAddressWithoutCheck(addressTs);
                            addressTs++;
                            i++;
                        }
                    }
                    else if (parameters[i].ParameterType == ParameterTypeEnum.Sp)
                    {
                        parameters[i].SetAddressWithoutCheck(addressSp++);
                    }
                    else
                    {
                        parameters[i].SetAddressWithoutCheck(addressTu++);
                    }
                }
            }
            _channelAdressing.NotCheckAddresses = false;
            _channelAdressing.CheckAllAddressing();
        }       

        /// <summary>
        /// Shows the common type of the selected parameters and their count: two selected Sp rows
        /// give the Sp description and (2), while mixed types fall back to the description of All,
        /// which then stays once set. The start address box is enabled only when something is
        /// selected.
        /// </summary>
        private void CalculateParameterCount()
        {
            var type = ParameterTypeEnum.All;
            int count = 0;
            var selectedParameters = _channelAdressing.ParametersAdressing.Where(p => p.Select).ToList();
            if (selectedParameters.Count > 0)
                type = selectedParameters.First().ParameterType;
            foreach (var parameter in selectedParameters)
            {
                if (type != ParameterTypeEnum.All)
                    type = type == parameter.ParameterType ? parameter.ParameterType : ParameterTypeEnum.All;
                count++;
            }
            SelectTextBlock.Text = String.Format("{0} ({1})", count == 0 ? PeldeZa.Properties.Localization.NotChosen : type.GetDescription(), count);
            StartAddressTextBox.IsEnabled = count != 0;
        }

        /// <summary>
        /// Wrapped in the address guard so writing the box does not renumber parameters through
        /// StartAddressChanged.
        /// </summary>
        private void CalculateParameterAddress()
        {
            _isNotNeedEventAddressChangedNow = true;
            StartAddressTextBox.Text = GetFirstAddress().ToString();
            _isNotNeedEventAddressChangedNow = false;
        }
 
        /// <summary>
        /// Rebuilds the model selection from the grid when the user selects cells: all Select flags
        /// are cleared, then each selected cell in a channel column marks that row's address for
        /// the channel. Cells in the four fixed columns are ignored. Matching uses DisplayIndex, so
        /// the mapping follows the column's on-screen position.
        /// </summary>
        private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (_isNotNeedEventSelectionChangedNow)
                return;
            foreach (var parameter in _channelAdressing.ParametersAdressing)
            {
                foreach (var channel in parameter.ChannelAddresses)
                {
                    channel.Select = false;
                }
            }
            for (int ch = 0; ch < _viewModel.ChannelsSetting.Channels.Count; ch++)
            {
                foreach (var dataRow in AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex == startChannelColumn + ch))
                {
                    // The grid's row items are the ParameterAddress entries of
                    // ParametersAdressing.
                    var parameter = (ParameterAddress)dataRow.Item;
                    parameter.ChannelAddresses[ch].Select=true;
                }
            }
            CalculateParameterCount();
            CalculateParameterAddress();
        }
#endregion
#endregion
    }
}
