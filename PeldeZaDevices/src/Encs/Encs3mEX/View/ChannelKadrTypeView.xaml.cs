/*
 * Builds the frame type grid at runtime with one column per channel, so the column count follows
 * the view model instead of the markup. Init makes the view model's GroupsSettings the DataContext
 * and drops every column but the first. It then writes four XAML fragments per channel, each with
 * the channel index c baked into its binding paths, and parses them with XamlReader.
 * SetButton_Click assumes this layout and maps a column's display position back to a channel
 * index. Init must therefore run before any click.
 */
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Interaction logic for ChannelKadrTypeView.xaml
    /// </summary>
    public partial class ChannelKadrTypeView
    {
        public ChannelKadrTypeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same GroupsSettings instance that Init sets as DataContext, so the generated
        /// bindings and this field refer to one object.
        /// </summary>
        private GroupsSettings _groupsSettings;
        public void Init(Encs3mEXViewModel viewModel)
        {
            _groupsSettings = viewModel.GroupsSettings;
            DataContext = _groupsSettings;

            #region DataGridKadrType
            // The loop walks down from the last column and stops before index 0, keeping the fixed
            // first column. Removing from the end means later indexes never shift, so four columns
            // lose 3, 2 and 1 in turn. Because of this, calling Init again rebuilds the columns
            // instead of adding duplicates.
            for (int i = KadrTypeDataGrid.Columns.Count - 1; i > 0; i--)
            {
                KadrTypeDataGrid.Columns.RemoveAt(i);
            }

            // Each channel gets one column, and its position c is the index every generated
            // binding uses for Channels, ListChannelName and KadrTypeSet.
            for (var c = 0; c < viewModel.ChannelsSetting.Channels.Count; c++)
            {
                var column = new DataGridTemplateColumn();
                column.MaxWidth = 75;

                #region HeaderStyle

                // The doubled braces in these interpolated strings come out as literal XAML
                // braces. The xmlns declarations are needed because each fragment is parsed on its
                // own.
                var headerStyle =
                    $@"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>";
                headerStyle += $@"<Setter Property='ContentTemplate'>";
                headerStyle += $@"<Setter.Value>";
                headerStyle += $@"<DataTemplate>";
                headerStyle += $@"<StackPanel>";
                // For c = 2 this binds to DataContext.ListChannelName[2]. The RelativeSource walk
                // reaches the DataGrid, whose DataContext is the GroupsSettings set in Init.
                headerStyle += $@"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{c}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                headerStyle += $@"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{c}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
                headerStyle += $@"</StackPanel>";
                headerStyle += $@"</DataTemplate>";
                headerStyle += $@"</Setter.Value>";
                headerStyle += $@"</Setter>";

                headerStyle += $@"<Style.Triggers>";
                // When channel c reports ChannelEven as true, the header takes the
                // Theme.Background.Even brush for both background and border.
                headerStyle += $@"<DataTrigger Binding='{{Binding Path=DataContext.Channels[{c}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>";
                headerStyle += $@"<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>";
                headerStyle += $@"<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>";
                headerStyle += $@"</DataTrigger>";
                headerStyle += $@"</Style.Triggers>";
                headerStyle += $@"</Style>";

                #endregion

                #region BodyStyle

                var bodyStyle =
                    $@"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>";
                bodyStyle += $@"<Style.Triggers>";
                // Cell bindings resolve against the row item, a Group. When the row supports frame
                // types, the cell is painted with KadrTypeSet[c].Color.
                bodyStyle += $@"<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='false'>";
                bodyStyle += $@"<Setter Property='Background' Value='{{Binding Path=KadrTypeSet[{c}].Color}}'/>";
                bodyStyle += $@"</DataTrigger>";
                // When the row does not support frame types, the template is swapped for one that
                // hides the content but keeps the background.
                bodyStyle += $@"<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='true'>";
                bodyStyle += $@"<Setter Property='Template'>";
                bodyStyle += $@"<Setter.Value>";
                bodyStyle += $@"<ControlTemplate TargetType='{{x:Type DataGridCell}}'>";
                bodyStyle += $@"<Grid Background='{{TemplateBinding Background}}'>";
                bodyStyle += $@"<ContentPresenter Visibility='Hidden'/>";
                bodyStyle += $@"</Grid>";
                bodyStyle += $@"</ControlTemplate>";
                bodyStyle += $@"</Setter.Value>";
                bodyStyle += $@"</Setter>";
                bodyStyle += $@"</DataTrigger>";
                // This trigger comes after the data triggers, so a selected cell shows the
                // selection brush instead of the frame type color.
                bodyStyle += $@"<Trigger Property='IsSelected' Value='True'>";
                bodyStyle += $@"<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                bodyStyle += $@"<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>";
                bodyStyle += $@"</Trigger>";
                bodyStyle += $@"</Style.Triggers>";
                bodyStyle += $@"</Style>";

                #endregion

                #region CellTemplate

                var cellTemplate = string.Empty;
                cellTemplate += $@"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>";
                // Outside edit mode the cell shows only KadrTypeSet[c].Name.
                cellTemplate += $@"<TextBlock Text='{{Binding Path=KadrTypeSet[{c}].Name}}' Style='{{DynamicResource EncsDataGridTextBlockStyle}}'/>";
                cellTemplate += $@"</DataTemplate>";
                #endregion

                #region CellEditingTemplate

                var cellEditingTemplate = string.Empty;
                cellEditingTemplate += $@"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>";
                // With UpdateSourceTrigger=PropertyChanged, picking an item writes
                // KadrTypeSet[c].Index at once rather than waiting for the cell edit to commit.
                cellEditingTemplate += $@"<ComboBox ItemsSource='{{Binding Path=KadrTypeSet[{c}].Sets}}' SelectedIndex='{{Binding Path=KadrTypeSet[{c}].Index, UpdateSourceTrigger=PropertyChanged}}'/>";
                cellEditingTemplate += $@"</DataTemplate>";
                #endregion

                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(bodyStyle)))
                {
                    column.CellStyle = XamlReader.Load(stream) as Style;
                    // The tooltip setter is added in code after parsing, so it carries the
                    // localized text, which the XAML strings cannot contain.
                    column.CellStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupFrameType));
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(headerStyle)))
                {
                    column.HeaderStyle = XamlReader.Load(stream) as Style;
                    column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupFrameType));
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellTemplate)))
                {
                    column.CellTemplate = XamlReader.Load(stream) as DataTemplate;
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellEditingTemplate)))
                {
                    column.CellEditingTemplate = XamlReader.Load(stream) as DataTemplate;
                }
                
                // Columns are appended after the fixed first column, so channel c ends up at
                // display position c + 1.
                KadrTypeDataGrid.Columns.Add(column);
            }

            #endregion
        }

        /// <summary>
        /// Applies the option behind the clicked button to every selected channel cell. The
        /// button's DataContext is the EnumDescriptor for that option.
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            var Set = (EnumDescriptor)((Button)sender).DataContext;
            // A negative Index is taken as no option, and nothing is changed.
            if (Set.Index >= 0)
            {
                // The first column is skipped, and DisplayIndex - 1 turns a position back into a
                // channel index, so display 3 writes KadrTypeSet[2]. Convert.ToByte throws an
                // OverflowException if Index is above 255.
                KadrTypeDataGrid.SelectedCells
                    .Where(c => c.Column.DisplayIndex > 0)
                    .ForEach(
                        c =>
                        {
                            ((Group)c.Item).KadrTypeSet[c.Column.DisplayIndex - 1].Index = System.Convert.ToByte(Set.Index);
                        });
            }
        }
    }
}
