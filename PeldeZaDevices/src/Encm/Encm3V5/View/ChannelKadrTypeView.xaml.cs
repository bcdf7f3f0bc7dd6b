/*
 * Builds, at runtime, a grid of frame-type choices with one row per group and one column per
 * channel. Init binds the view to the view model's GroupsSettings, removes every grid column after
 * the first, then adds one template column per channel. Each column's header style, cell style,
 * display template and editing template is XAML text parsed with XamlReader. Each generated
 * column's index ties its bindings to the same index in the row's KadrTypeSet and in the data
 * context's ListChannelName and Channels lists. SetButton_Click writes a chosen set index into all
 * selected channel cells. Calling Init again rebuilds the channel columns.
 */
#region Using directives

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using PeldeZa.Properties;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Interaction logic for ChannelKadrTypeView.xaml
    /// </summary>
    public partial class ChannelKadrTypeView
    {
        #region Private fields

        /// <summary>
        /// Group settings taken from the view model in Init and also used as the view's
        /// DataContext; null until Init runs.
        /// </summary>
        private GroupsSettings _groupsSettings;

        #endregion

        #region .ctor
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ChannelKadrTypeView"/> класса.
        /// </summary>
        public ChannelKadrTypeView()
        {
            this.InitializeComponent();
        }

        public void Init(Encm3V5ViewModel viewModel)
        {
            _groupsSettings = viewModel.GroupsSettings;
            // The header bindings find the ancestor DataGrid and read its DataContext, so they
            // resolve against these settings through this assignment.
            this.DataContext = _groupsSettings;

            // Counts down and stops at 1, so index 0 (the fixed first column) stays and each
            // removal shifts no column still to be visited; with 4 columns it removes 3, 2, then
            // 1.
            for(int c = KadrTypeDataGrid.Columns.Count-1; c > 0; c-- )
            {
                KadrTypeDataGrid.Columns.RemoveAt(c);
            }

            // Channel colIndex becomes grid column colIndex + 1 because of the fixed first column,
            // and SetButton_Click relies on that offset.
            for(int colIndex=0; colIndex< viewModel.ChannelsSetting.Channels.Count; colIndex++)
            { 
                DataGridTemplateColumn col = new DataGridTemplateColumn();

                col.MaxWidth = 75;

                // string.Format turns doubled braces into single ones, so markup extensions reach
                // the parser intact, and {0} becomes the channel index; for colIndex 2 the header
                // binds ListChannelName[2] and Channels[2].
                string header = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                header += string.Format("<Setter Property='ContentTemplate'>");
                header += string.Format("<Setter.Value>");
                header += string.Format("<DataTemplate>");
                header += string.Format("<StackPanel>");
                header += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", colIndex);
                header += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", colIndex);
                header += string.Format("</StackPanel>");
                header += string.Format("</DataTemplate>");
                header += string.Format("</Setter.Value>");
                header += string.Format("</Setter>");
                header += string.Format("<Style.Triggers>");
                // When the channel's ChannelEven is true, the header switches its background and
                // border to the even-channel theme brush.
                header += string.Format("<DataTrigger Binding='{{Binding Path=DataContext.Channels[{0}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>", colIndex);
                header += string.Format("<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>");
                header += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                header += string.Format("</DataTrigger>");
                header += string.Format("</Style.Triggers>");
                header += string.Format("</Style>");

                string cellStyle = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");

                cellStyle += string.Format("<Style.Triggers>");
                // When the row supports frame types, the cell takes its colour from that channel's
                // KadrTypeSet entry. Otherwise, the replacement template keeps only the background
                // and hides the content.
                cellStyle += string.Format("<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='false'>");
                cellStyle += string.Format("<Setter Property='Background' Value='{{Binding Path=KadrTypeSet[{0}].Color}}'/>", colIndex);
                cellStyle += string.Format("</DataTrigger>");
                cellStyle += string.Format("<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='true'>");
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

                // Declared after the data triggers, so while a cell is selected this trigger's
                // brush wins over the KadrTypeSet colour for the same Background property.
                cellStyle += string.Format("<Trigger Property='IsSelected' Value='True'>");
                cellStyle += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                cellStyle += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                cellStyle += string.Format("</Trigger>");
                cellStyle += string.Format("</Style.Triggers>");
                cellStyle += string.Format("</Style>");

                string cellTemplate = string.Empty;

                cellTemplate += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                cellTemplate += string.Format("<TextBlock Text='{{Binding Path=KadrTypeSet[{0}].Name}}' Style='{{DynamicResource EncsDataGridTextBlockStyle}}'/>", colIndex);
                cellTemplate += string.Format("</DataTemplate>");

                string cellEditingTemplate = string.Empty;

                cellEditingTemplate += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // The combo lists the entry's Sets, and its SelectedIndex writes back to Index as
                // soon as the selection changes.
                cellEditingTemplate += string.Format("<ComboBox ItemsSource='{{Binding Path=KadrTypeSet[{0}].Sets}}' SelectedIndex='{{Binding Path=KadrTypeSet[{0}].Index, UpdateSourceTrigger=PropertyChanged}}'/>", colIndex);
                cellEditingTemplate += string.Format("</DataTemplate>");

                // Each markup string is parsed from an in-memory stream of its UTF-16 bytes, and
                // the stream is disposed once the object is loaded.
                using (MemoryStream mem = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(cellStyle)))
                {
                    col.CellStyle = XamlReader.Load(mem) as Style;
                    // The localized tooltip is added in code after parsing, while the style is not
                    // yet in use.
                    col.CellStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupFrameType));
                }

                using (MemoryStream mem = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(header)))
                {
                    col.HeaderStyle = XamlReader.Load(mem) as Style;
                    col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.UseChannelGroupFrameType));
                }

                using (MemoryStream mem = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(cellTemplate)))
                {
                    col.CellTemplate = XamlReader.Load(mem) as DataTemplate;
                }

                using (MemoryStream mem = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(cellEditingTemplate)))
                {
                    col.CellEditingTemplate = XamlReader.Load(mem) as DataTemplate;
                }

                // The column is added only after its styles and both templates are set.
                KadrTypeDataGrid.Columns.Add(col);
            }
        }

        /// <summary>
        /// The clicked button's DataContext is the EnumDescriptor for one set, and a negative Index
        /// is ignored. Every selected cell outside the first column gets that index as a byte in
        /// the row Group's KadrTypeSet at DisplayIndex - 1; for example, a cell in display column 3
        /// sets KadrTypeSet[2].
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            EnumDescriptor Set = (sender as Button).DataContext as EnumDescriptor;

            if (Set.Index >= 0)
            {
                KadrTypeDataGrid.SelectedCells
                .Where(c => c.Column.DisplayIndex > 0)
                .ForEach((c) =>
                {
                    (c.Item as Group).KadrTypeSet[c.Column.DisplayIndex - 1].Index = (byte)Set.Index;
                });
            }
        }
        #endregion
    }
}
