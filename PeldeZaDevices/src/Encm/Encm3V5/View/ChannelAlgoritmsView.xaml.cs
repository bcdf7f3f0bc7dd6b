/*
 * Builds the channel columns of the algorithm grid at run time, and applies a chosen algorithm to
 * the selected cells. Init makes the view model's group settings the data context and removes
 * every column after the first. It then adds one template column per channel, parsing that
 * column's header style, cell style, display template and edit template from XAML text with the
 * channel index written into each binding path. Cells bind to the row's AlgoritmsSet entry at that
 * index. SetButton_Click writes through the same index, which it takes as the column's display
 * position minus one.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelAlgoritmsView.xaml
    /// </summary>
    public partial class ChannelAlgoritmsView : UserControl
    {
        /// <summary>
        /// Taken from the view model in Init and set as the data context, so header bindings that
        /// read the grid's DataContext resolve against it.
        /// </summary>
        private GroupsSettings _groupsSettings;
        public ChannelAlgoritmsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The number of columns added equals Channels.Count at the time of the call. Calling this
        /// again rebuilds the channel columns instead of appending more.
        /// </summary>
        public void Init(Encm3V5ViewModel viewModel)
        {
            _groupsSettings = viewModel.GroupsSettings;

            this.DataContext = _groupsSettings;
            
            // Removes columns from the end down to index 1, so the remaining indices stay valid
            // and column 0, which is not built here, is kept. Example: with four columns, 3, 2 and
            // 1 are removed, so a repeated Init does not duplicate channel columns.
            for (int i = AlgoritmsDataGrid.Columns.Count - 1; i > 0; i--)
                AlgoritmsDataGrid.Columns.RemoveAt(i);

            for (int i = 0; i < viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var column = new DataGridTemplateColumn() { MaxWidth = 75 };
                var xamlHeaderCellStyleString = string.Empty;

                // Doubled braces are string.Format escapes that become the literal braces of XAML
                // markup extensions, so for i = 2 the text '[{0}]' becomes '[2]'. The namespace
                // declarations are needed because each string is parsed on its own.
                xamlHeaderCellStyleString = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");

                xamlHeaderCellStyleString += string.Format("<Setter Property='ContentTemplate'>");
                xamlHeaderCellStyleString += string.Format("<Setter.Value>");
                xamlHeaderCellStyleString += string.Format("<DataTemplate>");
                xamlHeaderCellStyleString += string.Format("<StackPanel>");
                // The header shows the channel name and the interface port description. Both
                // bindings climb to the DataGrid and read its DataContext, because these values
                // are not on the header's own context.
                xamlHeaderCellStyleString += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}],            RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                xamlHeaderCellStyleString += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                xamlHeaderCellStyleString += string.Format("</StackPanel>");
                xamlHeaderCellStyleString += string.Format("</DataTemplate>");
                xamlHeaderCellStyleString += string.Format("</Setter.Value>");
                xamlHeaderCellStyleString += string.Format("</Setter>");

                xamlHeaderCellStyleString += string.Format("<Style.Triggers>");
                xamlHeaderCellStyleString += string.Format("<DataTrigger Binding='{{Binding Path=DataContext.Channels[{0}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>",i);
                xamlHeaderCellStyleString += string.Format("<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>");
                xamlHeaderCellStyleString += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                xamlHeaderCellStyleString += string.Format("</DataTrigger>");
                xamlHeaderCellStyleString += string.Format("</Style.Triggers>");

                xamlHeaderCellStyleString += string.Format("</Style>");


                var xamlCellStyleString = string.Empty;

                xamlCellStyleString = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                
                xamlCellStyleString += string.Format("<Style.Triggers>");
                // The cell triggers read the row item. When the group supports algorithms, the
                // cell takes the colour of this channel's algorithm set.
                xamlCellStyleString += string.Format("<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='false'>");
                xamlCellStyleString += string.Format("<Setter Property='Background' Value='{{Binding Path=AlgoritmsSet[{0}].Color}}'/>", i);
                xamlCellStyleString += string.Format("</DataTrigger>");

                // When the group does not support algorithms, the cell template becomes an empty
                // grid with a hidden presenter, so the background stays but no text shows.
                xamlCellStyleString += string.Format("<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='true'>");
                xamlCellStyleString += string.Format("<Setter Property='Template'>");
                xamlCellStyleString += string.Format("<Setter.Value>");
                xamlCellStyleString += string.Format("<ControlTemplate TargetType='{{x:Type DataGridCell}}'>");
                xamlCellStyleString += string.Format("<Grid Background='{{TemplateBinding Background}}'>");
                xamlCellStyleString += string.Format("<ContentPresenter Visibility='Hidden'/>");
                xamlCellStyleString += string.Format("</Grid>");
                xamlCellStyleString += string.Format("</ControlTemplate>");
                xamlCellStyleString += string.Format("</Setter.Value>");
                xamlCellStyleString += string.Format("</Setter>");
                xamlCellStyleString += string.Format("</DataTrigger>");

                // This trigger comes after the data triggers because a later trigger wins when
                // several set Background. As a result, a selected cell shows the selection brush
                // over the algorithm colour.
                xamlCellStyleString += string.Format("<Trigger Property='IsSelected' Value='True'>");
                xamlCellStyleString += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                xamlCellStyleString += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                xamlCellStyleString += string.Format("</Trigger>");
                xamlCellStyleString += string.Format("</Style.Triggers>");
                xamlCellStyleString += string.Format("</Style>");


                var xamlCellTemplateString = string.Empty;

                xamlCellTemplateString  = string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                xamlCellTemplateString += string.Format("<TextBlock Text='{{Binding Path=AlgoritmsSet[{0}].Name}}'/>", i);
                xamlCellTemplateString += string.Format("</DataTemplate>");

                var xamlCellEditTemplateString = string.Empty;

                xamlCellEditTemplateString  = string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // The combo box lists this channel's available sets. SelectedIndex writes back to
                // Index as soon as the selection changes.
                xamlCellEditTemplateString += string.Format("<ComboBox ItemsSource='{{Binding Path=AlgoritmsSet[{0}].Sets}}' SelectedIndex='{{Binding Path=AlgoritmsSet[{0}].Index, UpdateSourceTrigger=PropertyChanged}}'/>", i);
                xamlCellEditTemplateString += string.Format("</DataTemplate>");

                // Each string is encoded to bytes and parsed by XamlReader. The localized tooltip
                // is added as a setter after parsing, which keeps that text out of the XAML.
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xamlCellStyleString)))
                {
                    column.CellStyle = XamlReader.Load(stream) as Style;
                    column.CellStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupAlgorihtm));
                }

                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xamlHeaderCellStyleString)))
                {
                    column.HeaderStyle = XamlReader.Load(stream) as Style;
                    column.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupAlgorihtm));
                }

                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xamlCellTemplateString)))
                    column.CellTemplate = XamlReader.Load(stream) as DataTemplate;

                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xamlCellEditTemplateString)))
                    column.CellEditingTemplate = XamlReader.Load(stream) as DataTemplate;
                
                AlgoritmsDataGrid.Columns.Add(column);
            }
        }

        /// <summary>
        /// The button's DataContext is one algorithm choice, and a click sets its Index on every
        /// selected cell outside the first column. Example: a selected cell at display position 3
        /// belongs to channel 2, so the row group's AlgoritmsSet[2].Index is set. This relies on
        /// display positions still matching the order in which Init added the columns.
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            EnumDescriptor Set = (EnumDescriptor)((Button)sender).DataContext;

            AlgoritmsDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > 0).ForEach(c =>
            {
                ((Group)c.Item).AlgoritmsSet[c.Column.DisplayIndex - 1].Index = (byte)Set.Index;
            });
        }
    }
}
