/*
 * Shows one read-only address column per channel in the addressing grid, after two fixed leading
 * columns. Init binds the view to the channel-addressing object and trims or extends the channel
 * columns to match the current channel count. Each new column gets a header and a cell style
 * written as markup strings with the channel index baked in and parsed with XamlReader. Through
 * the cell style, a context menu per channel offers commands. Triggers colour each cell by enable
 * state, address validity, row parity and selection.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public partial class DeviceAdressingView : UserControl
    {
        /// <summary>
        /// Kept so that ListGroups can reach the groups after Init.
        /// </summary>
        private EnkmV2ViewModel _viewModel;
        /// <summary>
        /// The addressing object is the grid's DataContext. Header bindings read channel names and
        /// ports from it.
        /// </summary>
        private ChannelsAdressing _channelAdressing;
        /// <summary>
        /// This is the number of fixed columns that come before the per-channel columns.
        /// </summary>
        private const int startChannelColumn = 2;

        private EnkmV2ParameterSelectType ParameterSelectType { get; set; }
        public EnumDescriptor ParameterType { get; set; }
        public Group Group { get; set; }

        /// <summary>
        /// This reads through the stored view model, so it is usable only after Init has run.
        /// </summary>
        public ObservableCollection<Group> ListGroups
        {
            get { return this._viewModel.Groups.ListGroups; }
        }

        public DeviceAdressingView()
        {
            InitializeComponent();
        }

        public void Init(EnkmV2ViewModel encs3mViewModel)
        {
            this._viewModel = encs3mViewModel;
            this._channelAdressing = encs3mViewModel.ChannelsAdressing;
            this.DataContext = this._channelAdressing;
            // Two leading columns are fixed, so Count - 2 is the current number of channel
            // columns. With 8 columns and 4 channels, 6 is greater than 4, so indexes 7 and 6 are
            // removed and 2 + 4 columns remain.
            if (this.AddressingDataGrid.Columns.Count - 2 > encs3mViewModel.Channels.ListChannels.Count)
            {
                for (int i = this.AddressingDataGrid.Columns.Count - 1; i >= (encs3mViewModel.Channels.ListChannels.Count + 2); i--)
                {
                    this.AddressingDataGrid.Columns.RemoveAt(i);
                }
            }
            else
            {
                // Columns are added starting at the first missing channel. With 3 columns and 4
                // channels, i runs 1 to 3 and adds three columns. When the counts already match,
                // nothing is added.
                for (int i = this.AddressingDataGrid.Columns.Count - 2; i < encs3mViewModel.Channels.ListChannels.Count; i++)
                {
                    DataGridTextColumn dataGridColumn = new DataGridTextColumn();
                    dataGridColumn.MaxWidth = 75;

                    // Each cell shows the row's ChannelsAddresses[i].AddressString. The column is
                    // read-only, so cells cannot be edited in place.
                    dataGridColumn.Binding = new Binding(string.Format("ChannelsAddresses[{0}].AddressString", i));
                    dataGridColumn.IsReadOnly = true;

                    // The header is not a row, so its bindings climb to the DataGrid and take the
                    // channel name and the port description of Channels[i] from the addressing
                    // object.
                    string cellHeaderStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                    cellHeaderStyle += string.Format("<Setter Property='ContentTemplate'>");
                    cellHeaderStyle += string.Format("<Setter.Value>");
                    cellHeaderStyle += string.Format("<DataTemplate>");
                    cellHeaderStyle += string.Format("<StackPanel>");
                    cellHeaderStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                    cellHeaderStyle += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                    cellHeaderStyle += string.Format("</StackPanel>");
                    cellHeaderStyle += string.Format("</DataTemplate>");
                    cellHeaderStyle += string.Format("</Setter.Value>");
                    cellHeaderStyle += string.Format("</Setter>");
                    cellHeaderStyle += string.Format("</Style>");

                    // The context menu is filled from channel i's ChannelContextMenuItems. Each
                    // item runs its own Command with the menu's PlacementTarget as parameter,
                    // which is the cell that opened the menu, so the command knows the clicked
                    // cell.
                    string str = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}'  BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                    str += string.Format("<Setter Property='ContextMenu'>");
                    str += string.Format("<Setter.Value>");
                    str += string.Format("<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=ChannelsAddresses[{0}].ChannelContextMenuItems}}'>", i);
                    str += string.Format("<ContextMenu.ItemTemplate>");
                    str += string.Format("<DataTemplate>");
                    str += string.Format("<TextBlock Text='{{Binding Name}}'/>");
                    str += string.Format("</DataTemplate>");
                    str += string.Format("</ContextMenu.ItemTemplate>");
                    str += string.Format("<ContextMenu.ItemContainerStyle>");
                    str += string.Format("<Style TargetType='MenuItem'>");
                    str += string.Format("<Setter Property='Command'          Value='{{Binding Path=Command}}'/>");
                    str += string.Format("<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>");
                    str += string.Format("</Style>");
                    str += string.Format("</ContextMenu.ItemContainerStyle>");
                    str += string.Format("</ContextMenu>");
                    str += string.Format("</Setter.Value>");
                    str += string.Format("</Setter>");
                    // When several triggers apply, later ones win. A red foreground for an
                    // incorrect address overrides the enable colours, a disabled channel declared
                    // last turns even that red grey, and selection overrides the even-row
                    // background.
                    str += string.Format("<Style.Triggers>");
                    str += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='false'>", i);
                    str += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    str += string.Format("</DataTrigger>");
                    str += string.Format("<DataTrigger Binding='{{Binding Path=ChannelAddresses[{0}].Enable}}' Value='true'>", i);
                    str += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.Foreground}}'/>");
                    str += string.Format("</DataTrigger>");
                    str += string.Format("<DataTrigger Binding='{{Binding Path=ChannelsAddresses[{0}].UncorrectingAddress}}' Value='true'>", i);
                    str += string.Format("<Setter Property='Foreground' Value='Red'/>");
                    str += string.Format("</DataTrigger>");
                    str += string.Format("<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>");
                    str += string.Format("<Setter Property='Background' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    str += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                    str += string.Format("</DataTrigger>");
                    str += string.Format("<Trigger Property='IsSelected' Value='True'>");
                    str += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    str += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                    str += string.Format("</Trigger>");
                    str += string.Format("<DataTrigger Binding='{{Binding Path=ChannelsAddresses[{0}].ChannelEnabled}}' Value='false'>", i);
                    str += string.Format("<Setter Property='Foreground' Value='{{DynamicResource Theme.IsDisabled.Foreground}}'/>");
                    str += string.Format("</DataTrigger>");
                    str += string.Format("</Style.Triggers>");
                    str += string.Format("</Style>");

                    // The parsed cell style is attached first. The header style then gets the
                    // localized tooltip as a setter added after parsing.
                    using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(str)))
                    {
                        dataGridColumn.CellStyle = XamlReader.Load(stream) as Style;
                    }

                    using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(cellHeaderStyle)))
                    {
                        dataGridColumn.HeaderStyle = XamlReader.Load(stream) as Style;
                        dataGridColumn.HeaderStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, Properties.Localization.ParameterAddressInChannel));
                    }

                    this.AddressingDataGrid.Columns.Add(dataGridColumn);
                }
            }

            this.DataContext = _channelAdressing;
        }
    }
}
