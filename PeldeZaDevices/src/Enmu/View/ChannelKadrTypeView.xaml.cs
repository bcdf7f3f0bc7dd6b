/*
 * Builds one DataGrid column per channel for choosing each channel group's frame type, mirroring
 * ChannelAlgoritmsView but working on KadrTypeSet and IsNotSupportKadrType. Init points the grid
 * at GroupsSettings, strips every column after the first, and for each channel parses four
 * generated XAML fragments into the header style, cell style, display template and editing
 * template. Each row is a Group; channel column k edits KadrTypeSet[k-1], and SetButton_Click uses
 * the same offset for bulk assignment.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelKadrTypeView : UserControl
    {
        /// <summary>
        /// Kept as the DataContext that header bindings reach through the DataGrid ancestor; cells
        /// bind to their Group row instead.
        /// </summary>
        private GroupsSettings _groupsSettings;

        public ChannelKadrTypeView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Can be called repeatedly: previous channel columns are dropped before new ones are built
        /// from the current channel count.
        /// </summary>
        public void Init(EnmuViewModel viewModel)
        {
            this._groupsSettings      = viewModel.GroupsSettings;
            this.DataContext          = this._groupsSettings;

            // Removes from the last index down and stops before 0, so the first column survives
            // and indices of columns not yet removed do not shift.
            for (int i = this.KadrTypeDataGrid.Columns.Count - 1; i > 0; i--)
            {
                this.KadrTypeDataGrid.Columns.RemoveAt(i);
            }

            // Example: 4 channels produce columns 1 to 4, and column 3 belongs to channel 2.
            for (int i = 0; i < viewModel.ChannelsSetting.Channels.Count; i++)
            {
                DataGridTemplateColumn column = new DataGridTemplateColumn();
                column.MaxWidth = 75;

                //--шапка-----------------------------------------
                String xfbCellg = string.Empty;

                // Doubled braces survive string.Format as single braces, so markup extensions stay
                // intact while {0} is replaced by the channel index.
                xfbCellg = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='DataGridColumnHeader' BasedOn='{{StaticResource EncsDataGridColumnHeaderStyle}}'>");
                xfbCellg += string.Format("<Setter Property='ContentTemplate'>");
                xfbCellg += string.Format("<Setter.Value>");
                xfbCellg += string.Format("<DataTemplate>");
                xfbCellg += string.Format("<StackPanel>");
                // For i = 0 the first TextBlock binds ListChannelName[0] and the second binds
                // Channels[0].InterfacePort.Description, both taken from the DataGrid's
                // DataContext.
                xfbCellg += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{0}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                xfbCellg += string.Format("<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{0}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />", i);
                xfbCellg += string.Format("</StackPanel>");
                xfbCellg += string.Format("</DataTemplate>");
                xfbCellg += string.Format("</Setter.Value>");
                xfbCellg += string.Format("</Setter>");

                xfbCellg += string.Format("<Style.Triggers>");
                // Channels with ChannelEven true get the even theme brush on header background and
                // border.
                xfbCellg += string.Format("<DataTrigger Binding='{{Binding Path=DataContext.Channels[{0}].ChannelEven, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' Value='true'>", i);
                xfbCellg += string.Format("<Setter Property='Background'  Value='{{DynamicResource  Theme.Background.Even}}'/>");
                xfbCellg += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource  Theme.Background.Even}}'/>");
                xfbCellg += string.Format("</DataTrigger>");
                xfbCellg += string.Format("</Style.Triggers>");
                xfbCellg += string.Format("</Style>");

                //--ячейка----------------------------------------
                String xfbCell = string.Empty;

                xfbCell = string.Format("<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}' BasedOn='{{StaticResource EncsDataGridCellStyle}}'>");

                xfbCell += string.Format("<Style.Triggers>");
                // When the row's IsNotSupportKadrType is false, the background comes from
                // KadrTypeSet[i].Color.
                xfbCell += string.Format("<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='false'>");
                xfbCell += string.Format("<Setter Property='Background' Value='{{Binding Path=KadrTypeSet[{0}].Color}}'/>", i); //надо указать явно, иначе будет передан тип класса Group
                xfbCell += string.Format("</DataTrigger>");

                // When the row does not support frame types, the template hides the
                // ContentPresenter, so only the background remains visible and the cell cannot
                // show an editor.
                xfbCell += string.Format("<DataTrigger Binding='{{Binding IsNotSupportKadrType}}' Value='true'>");
                xfbCell += string.Format("<Setter Property='Template'>");
                xfbCell += string.Format("<Setter.Value>");
                xfbCell += string.Format("<ControlTemplate TargetType='{{x:Type DataGridCell}}'>");
                xfbCell += string.Format("<Grid Background='{{TemplateBinding Background}}'>");
                xfbCell += string.Format("<ContentPresenter Visibility='Hidden'/>");
                xfbCell += string.Format("</Grid>");
                xfbCell += string.Format("</ControlTemplate>"); //x:Type DataGridCell
                xfbCell += string.Format("</Setter.Value>");
                xfbCell += string.Format("</Setter>");
                xfbCell += string.Format("</DataTrigger>");

                // Comes last among the triggers, so the selection brush overrides the set colour
                // on selected cells.
                xfbCell += string.Format("<Trigger Property='IsSelected' Value='True'>");
                xfbCell += string.Format("<Setter Property='Background'  Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                xfbCell += string.Format("<Setter Property='BorderBrush' Value='{{DynamicResource Theme.IsSelected.Background}}'/>");
                xfbCell += string.Format("</Trigger>");
                xfbCell += string.Format("</Style.Triggers>");
                xfbCell += string.Format("</Style>");

                //-readmode----------------------------------------
                String xfbReadModeCell = string.Empty;

                xfbReadModeCell += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // Read mode shows KadrTypeSet[i].Name.
                xfbReadModeCell += string.Format("<TextBlock Text='{{Binding Path=KadrTypeSet[{0}].Name}}' Style='{{DynamicResource EncsDataGridTextBlockStyle}}'/>", i);
                xfbReadModeCell += string.Format("</DataTemplate>");

                //-writemode---------------------------------------
                String xfbWriteModeCell = string.Empty;

                xfbWriteModeCell += string.Format("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
                // The ComboBox position is bound directly to KadrTypeSet[i].Index, and
                // PropertyChanged writes each change immediately. The Index therefore indexes
                // Sets.
                xfbWriteModeCell += string.Format("<ComboBox ItemsSource='{{Binding Path=KadrTypeSet[{0}].Sets}}' SelectedIndex='{{Binding Path=KadrTypeSet[{0}].Index, UpdateSourceTrigger=PropertyChanged}}'/>", i);
                xfbWriteModeCell += string.Format("</DataTemplate>");

                // XamlReader.Load takes a stream, so each markup string is turned into UTF-16
                // bytes first.
                using (MemoryStream streamSetterCell = new MemoryStream(Encoding.Unicode.GetBytes(xfbCell)))
                {
                    column.CellStyle = XamlReader.Load(streamSetterCell) as Style;
                    // The tooltip text comes from Localization, and the setter must be added
                    // before the style is sealed by use.
                    column.CellStyle.Setters.Add(new Setter(Control.ToolTipProperty, Localization.UseChannelGroupFrameType));
                }

                using (MemoryStream streamSetterCell = new MemoryStream(Encoding.Unicode.GetBytes(xfbCellg)))
                {
                    column.HeaderStyle = XamlReader.Load(streamSetterCell) as Style;
                    column.HeaderStyle.Setters.Add(new Setter(Control.ToolTipProperty, Localization.UseChannelGroupFrameType));
                }

                using (MemoryStream streamReadModeCell = new MemoryStream(Encoding.Unicode.GetBytes(xfbReadModeCell)))
                {
                    column.CellTemplate = XamlReader.Load(streamReadModeCell) as DataTemplate;
                }

                using (MemoryStream streamWriteModeCell = new MemoryStream(Encoding.Unicode.GetBytes(xfbWriteModeCell)))
                {
                    column.CellEditingTemplate = XamlReader.Load(streamWriteModeCell) as DataTemplate;
                }

                this.KadrTypeDataGrid.Columns.Add(column);
            }
        }

        /// <summary>
        /// Sets KadrTypeSet[DisplayIndex - 1].Index on the Group of each selected cell past the
        /// first column to the clicked button's EnumDescriptor.Index. Example: a selected cell at
        /// DisplayIndex 1 updates KadrTypeSet[0].
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            EnumDescriptor Set = (EnumDescriptor)((Button)sender).DataContext;
            // A negative Index such as -1 leaves every selected cell unchanged, so Convert.ToByte
            // only receives non-negative values.
            if(Set.Index >= 0)
            {
                this.KadrTypeDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex > 0).ForEach(c => ((Group)c.Item).KadrTypeSet[c.Column.DisplayIndex - 1].Index = Convert.ToByte(Set.Index));
            }
        }
    }
}
