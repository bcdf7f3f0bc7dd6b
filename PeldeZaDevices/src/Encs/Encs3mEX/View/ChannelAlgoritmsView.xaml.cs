/*
 * Builds the algorithm table's channel columns at run time, one per channel, and lets a button
 * write one algorithm set into every selected cell. Init binds the control to the view model's
 * GroupsSettings, removes all columns but the first, then for each channel assembles four XAML
 * fragments (header style, cell style, display template, editing template), parses them with
 * XamlReader and adds the column. The column at display index k (k ≥ 1) binds to AlgoritmsSet[k-1]
 * of the row item, and SetButton_Click relies on this same offset to map a selected cell back to
 * its entry.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shapes;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>Логика взаимодействия для ChannelAlgoritmsView.xaml</summary>
    public partial class ChannelAlgoritmsView : UserControl
    {
        #region Private fields

        /// <summary>Ссылка на ViewModel</summary>
        private GroupsSettings _groupsSettings;


        #endregion


        #region Constructors

        /// <summary>Конструктор инициализирует новый экземпляр класса ChannelAlgoritmsView</summary>
        public ChannelAlgoritmsView()
        {
            InitializeComponent();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Safe to call again: existing channel columns are removed first, so repeated calls
        /// rebuild rather than duplicate them.
        /// </summary>
        public void Init(Encs3mEXViewModel viewModel)
        {
            _groupsSettings = viewModel.GroupsSettings;
            // If the grid inherits this DataContext, the header bindings
            // DataContext.ListChannelName[i] and DataContext.Channels[i] resolve against
            // GroupsSettings.
            DataContext = _groupsSettings;

            #region Init DataGrid Columns

            // Removes from the last column down to index 1, keeping column 0, which is not built
            // here; counting down keeps indices valid, e.g. with 5 columns it removes 4, 3, 2, 1.
            for (int i = (AlgoritmsDataGrid.Columns.Count - 1); i > 0; i--) { AlgoritmsDataGrid.Columns.RemoveAt(i); }

            // i is the channel index and is formatted into every binding path of the column, so
            // column i+1 shows channel i.
            for (int i = 0; i < viewModel.ChannelsSetting.Channels.Count; i++)
            {
                DataGridTemplateColumn dataGridTemplateColumn = new DataGridTemplateColumn
                {
                    MaxWidth = 75,
                };

                //Header
                string resourceHeaderStringXaml = string.Empty;
                // Doubled braces are needed because string.Format treats single braces as
                // placeholders; the xmlns declarations are needed because XamlReader parses each
                // fragment on its own.
                resourceHeaderStringXaml  = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                resourceHeaderStringXaml += string.Format("<Setter Property='ContentTemplate'>");
                resourceHeaderStringXaml += string.Format(  "<Setter.Value>");
                resourceHeaderStringXaml += string.Format(    "<DataTemplate>");
                resourceHeaderStringXaml += string.Format(      "<StackPanel>");
                // The header's own DataContext is not a row, so it climbs to the DataGrid to read
                // the channel name and its interface port description.
                resourceHeaderStringXaml += string.Format(          "<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}],            RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                resourceHeaderStringXaml += string.Format(          "<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                resourceHeaderStringXaml += string.Format(      "</StackPanel>");
                resourceHeaderStringXaml += string.Format(    "</DataTemplate>");
                resourceHeaderStringXaml += string.Format(  "</Setter.Value>");
                resourceHeaderStringXaml += string.Format("</Setter>");

                resourceHeaderStringXaml += string.Format("<Style.Triggers>");
                // Channels whose ChannelEven is true get the Theme.Background.Even header
                // background and border.
                resourceHeaderStringXaml += string.Format(    "<DataTrigger Binding='{{Binding Path=DataContext.Channels[{0}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>", i);
                resourceHeaderStringXaml += string.Format(      "<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>");
                resourceHeaderStringXaml += string.Format(      "<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                resourceHeaderStringXaml += string.Format(    "</DataTrigger>");
                resourceHeaderStringXaml += string.Format("</Style.Triggers>");
                resourceHeaderStringXaml += string.Format("</Style>");


                //CellStyle
                string resourceCellStyleStringXaml = string.Empty;
                resourceCellStyleStringXaml  = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");
                resourceCellStyleStringXaml += string.Format("<Style.Triggers>");
                // The row item's IsNotSupportAlgoritm picks the look: false colours the cell with
                // AlgoritmsSet[i].Color, true swaps in a template whose content is hidden, leaving
                // only the background.
                resourceCellStyleStringXaml += string.Format(  "<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='false'>");
                resourceCellStyleStringXaml += string.Format(    "<Setter Property='Background' Value='{{Binding Path=AlgoritmsSet[{0}].Color}}'/>", i);
                resourceCellStyleStringXaml += string.Format(  "</DataTrigger>");
                resourceCellStyleStringXaml += string.Format(  "<DataTrigger Binding='{{Binding IsNotSupportAlgoritm}}' Value='true'>");
                resourceCellStyleStringXaml += string.Format(    "<Setter Property='Template'>");
                resourceCellStyleStringXaml += string.Format(      "<Setter.Value>");
                resourceCellStyleStringXaml += string.Format(        "<ControlTemplate TargetType='{{x:Type DataGridCell}}'>");
                resourceCellStyleStringXaml += string.Format(          "<Grid Background='{{TemplateBinding Background}}'>");
                resourceCellStyleStringXaml += string.Format(            "<ContentPresenter Visibility='Hidden'/>");
                resourceCellStyleStringXaml += string.Format(          "</Grid>");
                resourceCellStyleStringXaml += string.Format(        "</ControlTemplate>");
                resourceCellStyleStringXaml += string.Format(      "</Setter.Value>");
                resourceCellStyleStringXaml += string.Format(    "</Setter>");
                resourceCellStyleStringXaml += string.Format(  "</DataTrigger>");
                // Declared after the data triggers, so when a cell is selected this background
                // wins over the algorithm colour.
                resourceCellStyleStringXaml += string.Format(  "<Trigger Property='IsSelected' Value='True'>");
                resourceCellStyleStringXaml += string.Format(    "<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                resourceCellStyleStringXaml += string.Format(    "<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                resourceCellStyleStringXaml += string.Format(  "</Trigger>");
                resourceCellStyleStringXaml += string.Format("</Style.Triggers>");
                resourceCellStyleStringXaml += string.Format("</Style>");


                //CellTemplate
                string resourceCellTemplateStringXaml = string.Empty;
                resourceCellTemplateStringXaml  = string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // In display mode the cell shows the Name of the channel's algorithm set.
                resourceCellTemplateStringXaml += string.Format("<TextBlock Text='{{Binding Path=AlgoritmsSet[{0}].Name}}' Style='{{DynamicResource EncsDataGridTextBlockStyle}}'/>", i);
                resourceCellTemplateStringXaml += string.Format("</DataTemplate>");


                //CellEditingTemplate
                string resourceCellEditingTemplateStringXaml = string.Empty;
                resourceCellEditingTemplateStringXaml  = string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // In edit mode a ComboBox lists AlgoritmsSet[i].Sets and writes the chosen
                // position back to AlgoritmsSet[i].Index.
                resourceCellEditingTemplateStringXaml += string.Format("<ComboBox ItemsSource='{{Binding Path=AlgoritmsSet[{0}].Sets}}' SelectedIndex='{{Binding Path=AlgoritmsSet[{0}].Index, UpdateSourceTrigger=PropertyChanged}}'/>", i);
                resourceCellEditingTemplateStringXaml += string.Format("</DataTemplate>");


                // Each fragment is passed to XamlReader as UTF-16 bytes in a MemoryStream that is
                // disposed once the object is loaded.
                using (var mStream = new MemoryStream(Encoding.Unicode.GetBytes(resourceCellStyleStringXaml)))
                {
                    // If the parsed root is not a Style, the cast gives null and the next line
                    // throws.
                    dataGridTemplateColumn.CellStyle = XamlReader.Load(mStream) as Style;
                    // The localized tooltip is added in code, before the column joins the grid;
                    // once a style is applied it is sealed and rejects new setters.
                    dataGridTemplateColumn.CellStyle.Setters.Add(new Setter(DataGridCell.ToolTipProperty, Properties.Localization.UseChannelGroupAlgorihtm));
                }

                using (var mStream = new MemoryStream(Encoding.Unicode.GetBytes(resourceHeaderStringXaml)))
                {
                    dataGridTemplateColumn.HeaderStyle  = XamlReader.Load(mStream) as Style;
                    // DataGridCell.ToolTipProperty is the inherited
                    // FrameworkElement.ToolTipProperty, so the same setter works on a column
                    // header.
                    dataGridTemplateColumn.HeaderStyle.Setters.Add(new Setter(DataGridCell.ToolTipProperty, Properties.Localization.UseChannelGroupAlgorihtm));
                }

                using (var mStream = new MemoryStream(Encoding.Unicode.GetBytes(resourceCellTemplateStringXaml)))
                {
                    dataGridTemplateColumn.CellTemplate  = XamlReader.Load(mStream) as DataTemplate;
                }

                using (var mStream = new MemoryStream(Encoding.Unicode.GetBytes(resourceCellEditingTemplateStringXaml)))
                {
                    dataGridTemplateColumn.CellEditingTemplate  = XamlReader.Load(mStream) as DataTemplate;
                }

                // Columns are appended in channel order, so display index i+1 matches channel i as
                // long as columns are not reordered.
                AlgoritmsDataGrid.Columns.Add(dataGridTemplateColumn);
            }

            #endregion
        }

        #endregion
       

        #region EventHandlers

        /// <summary>Обработчик события нажатия на кнопку набора алгоритмов устанавливает выбранный набор в выделенные ячейки</summary>
        /// <param name="sender">Ссылка на объкт создавший событие</param>
        /// <param name="e">RoutedEventArgs параметры события</param>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the EnumDescriptor it represents; its Index is
            // the value written into each cell.
            var Set = (sender as Button).DataContext as EnumDescriptor;

            // Skips column 0 and maps display index k to AlgoritmsSet[k-1], e.g. a selected cell
            // in display column 3 sets AlgoritmsSet[2].Index. Convert.ToByte throws
            // OverflowException if the index is outside 0–255.
            AlgoritmsDataGrid.SelectedCells
                .Where(c => c.Column.DisplayIndex >  0)
                .ForEach(c => (c.Item as Group).AlgoritmsSet[c.Column.DisplayIndex-1].Index = Convert.ToByte(Set.Index));
        }

        #endregion

    }
}
