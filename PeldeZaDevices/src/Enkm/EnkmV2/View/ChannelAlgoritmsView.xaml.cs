/*
 * Builds one algorithm column per channel at runtime in a grid whose rows are groups, and lets a
 * button apply one algorithm set to all selected cells. Init binds the view to the groups settings
 * and removes every column except the first. For each channel index it then writes header, cell
 * style, display template and editing template as markup strings with that index baked into the
 * binding paths. It parses each string with XamlReader and attaches the results to a new template
 * column. The click handler maps a cell's column position back to the same index, so the columns
 * must stay in the order Init adds them.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public partial class ChannelAlgoritmsView : UserControl
    {
        /// <summary>
        /// The groups settings are kept here and are also the grid's DataContext. Row items are
        /// cast to Group when a set button is clicked.
        /// </summary>
        private GroupsSettings _groupsSettings;

        public ChannelAlgoritmsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init can be called again. It tears down the earlier channel columns and builds a fresh
        /// set from the current channel count.
        /// </summary>
        public void Init(EnkmV2ViewModel viewModel)
        {
            _groupsSettings = viewModel.Groups;
            DataContext = _groupsSettings;

            // Columns are removed from the last index down to 1, which keeps column 0 and stops
            // the indexes from shifting mid-loop. With 4 columns, indexes 3, 2 and 1 are removed.
            for (var i = AlgoritmsDataGrid.Columns.Count - 1; i > 0; i--)
            {
                AlgoritmsDataGrid.Columns.RemoveAt(i);
            }

            // Channel i gets the column at position i + 1. SetButton_Click undoes this offset with
            // DisplayIndex - 1.
            for (var i = 0; i < viewModel.Channels.ListChannels.Count; i++)
            {
                var dataGridColumn = new DataGridTemplateColumn { MaxWidth = 70 };
                var header         = string.Empty;
                // Doubled braces survive string.Format as the single braces of markup extensions.
                // The header is not a row, so its bindings climb to the DataGrid and read
                // ListChannelName[i] and the port description of ListChannels[i] from the grid's
                // DataContext.
                header += string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                header += string.Format("<Setter Property='ContentTemplate'>");
                header += string.Format("<Setter.Value>");
                header += string.Format("<DataTemplate>");
                header += string.Format("<StackPanel>");
                header += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}],            RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                header += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                header += string.Format("</StackPanel>");
                header += string.Format("</DataTemplate>");
                header += string.Format("</Setter.Value>");
                header += string.Format("</Setter>");

                // While channel i reports ChannelEven, its header takes the even-shade background
                // and border.
                header += string.Format("<Style.Triggers>");
                header += string.Format("<DataTrigger Binding='{{Binding Path=DataContext.ListChannels[{0}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>", i);
                header += string.Format("<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>");
                header += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                header += string.Format("</DataTrigger>");
                header += string.Format("</Style.Triggers>");
                header += string.Format("</Style>");


                var cellStyle = string.Empty;
                // Cell bindings resolve against the row's Group. While IsNotSupportAlgoritm is
                // false, the cell background is AlgoritmsSet[i].Color. While it is true, the
                // template becomes a grid with hidden content, so only the background shows. The
                // selection trigger comes last, so its background wins over the earlier setters
                // when both apply.
                cellStyle += string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                cellStyle += string.Format("<Style.Triggers>");
                cellStyle += string.Format("<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='false'>");
                cellStyle += string.Format("<Setter Property='Background' Value='{{Binding Path=AlgoritmsSet[{0}].Color}}'/>", i);
                cellStyle += string.Format("</DataTrigger>");
                cellStyle += string.Format("<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='true'>");
                cellStyle += string.Format("<Setter Property='Template'>");
                cellStyle += string.Format("<Setter.Value>");
                cellStyle += string.Format("<ControlTemplate TargetType='{{x:Type DataGridCell}}'>");
                cellStyle += string.Format("<Grid Background='{{TemplateBinding Background}}'>");
                cellStyle += string.Format("<ContentPresenter Visibility='Hidden'/>");
                cellStyle += string.Format("</Grid>");
                cellStyle += string.Format("</ControlTemplate>");
                cellStyle += string.Format("</Setter.Value>");
                cellStyle += string.Format("</Setter>");
                cellStyle += string.Format("</DataTrigger>");
                cellStyle += string.Format("<Trigger Property='IsSelected' Value='True'>");
                cellStyle += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                cellStyle += string.Format("</Trigger>");
                cellStyle += string.Format("</Style.Triggers>");
                cellStyle += string.Format("</Style>");

                // In read mode the cell shows the name of the row's i-th algorithm set.
                var cellTemplateDisplay = string.Empty;
                cellTemplateDisplay += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                cellTemplateDisplay += string.Format("<TextBlock Text='{{Binding Path=AlgoritmsSet[{0}].Name}}' Style='{{DynamicResource EncsDataGridTextBlockStyle}}'/>", i);
                cellTemplateDisplay += string.Format("</DataTemplate>");

                // The combo lists AlgoritmsSet[i].Sets and binds SelectedIndex to Index.
                // UpdateSourceTrigger=PropertyChanged writes each pick to the Group as soon as the
                // selection changes.
                var cellTemplateEditing = string.Empty;
                cellTemplateEditing += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                cellTemplateEditing += string.Format("<ComboBox ItemsSource='{{Binding Path=AlgoritmsSet[{0}].Sets}}' SelectedIndex='{{Binding Path=AlgoritmsSet[{0}].Index, UpdateSourceTrigger=PropertyChanged}}'/>", i);
                cellTemplateEditing += string.Format("</DataTemplate>");

                // Each markup string is turned into bytes and parsed at runtime. The localized
                // tooltip is added as a setter after parsing, so its text never has to be escaped
                // into the markup.
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellStyle)))
                {
                    dataGridColumn.CellStyle = XamlReader.Load(stream) as Style;
                    dataGridColumn.CellStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, Localization.UseChannelGroupAlgorihtm));
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(header)))
                {
                    dataGridColumn.HeaderStyle = XamlReader.Load(stream) as Style;
                    dataGridColumn.HeaderStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, Localization.UseChannelGroupAlgorihtm));
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellTemplateDisplay)))
                {
                    dataGridColumn.CellTemplate = XamlReader.Load(stream) as DataTemplate;
                }
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(cellTemplateEditing)))
                {
                    dataGridColumn.CellEditingTemplate = XamlReader.Load(stream) as DataTemplate;
                }

                AlgoritmsDataGrid.Columns.Add(dataGridColumn);
            }
        }

        /// <summary>
        /// The clicked button's DataContext is the chosen set. For every selected cell outside the
        /// first column, that set's Index is copied into the matching slot of the row's Group. For
        /// example, a cell whose column has DisplayIndex 3 updates AlgoritmsSet[2].
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            var Set = (EnumDescriptor)((Button)sender).DataContext;
            AlgoritmsDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > 0).ForEach(c =>
            {
                ((Group)c.Item).AlgoritmsSet[c.Column.DisplayIndex - 1].Index = Set.Index;
            });
        }
    }
}
