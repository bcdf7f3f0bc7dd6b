/*
 * Lets the user drag a row from the parameters grid onto a row of the model mapping grid, which
 * binds that mapping attribute to the dragged parameter. Both the drag start and the drop find
 * their row by hit-testing each generated row container against the pointer. The data context must
 * be a ModelClass.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
	public partial class Iec61850ModelMappingView
	{
		/// <summary>
		/// Index of the parameter row under the pointer when the last drag started, or -1 if there
		/// was none.
		/// </summary>
		private int rowIndex = -1;

		public Iec61850ModelMappingView()
		{
			InitializeComponent();
		}

		private void ModelMappingDataGrid_Drop(object sender, DragEventArgs e)
		{
			var index = GetCurrentRowIndex(ModelMappingDataGrid, args => e.GetPosition(args));

			if (index < 0)
			{
				return;
			}

			ModelMappingDataGrid.SelectedItem = ModelMappingDataGrid.Items[index];

			// Uses the grid row index directly into ListModelAttributes, so both must list the
			// attributes in the same order.
			var mappingNode = ((ModelClass)DataContext).ListModelAttributes[index];

			// Reads the first offered data format as a ParameterAddress, which is what
			// ParametersDataGrid_MouseMove passes to DoDragDrop.
			var parameterAddress =
				(ParameterAddress)e.Data.GetData(e.Data.GetFormats()[0]);

			// The attribute changes only if its source list has an entry with EnumIndex 2; that
			// entry becomes the source.
			if (mappingNode.ListSource.Where(s => s.EnumIndex == 2).ToList().Count > 0)
			{
				mappingNode.Source = mappingNode.ListSource.Where(s => s.EnumIndex == 2).FirstOrDefault();
				mappingNode.DeviceRef = parameterAddress.ParentDevice;
				mappingNode.ValueRef = parameterAddress;
			}
		}

		private void ParametersDataGrid_MouseMove(object sender, MouseEventArgs e)
		{
			DataGrid dataGrid = ParametersDataGrid;

			if (e.LeftButton == MouseButtonState.Pressed)
			{
				rowIndex = GetCurrentRowIndex(dataGrid, args => e.GetPosition(args));

				if (rowIndex < 0)
				{
					return;
				}

				var dataGridRow = dataGrid.Items[rowIndex] as ParameterAddress;

				if (dataGridRow == null)
				{
					return;
				}

				try
				{
					DragDropEffects dragdropeffects = DragDropEffects.Move;

					// DoDragDrop blocks until the drop ends, and the row is selected only if a
					// target accepted it.
					if (DragDrop.DoDragDrop(dataGrid, dataGridRow, dragdropeffects)
												   != DragDropEffects.None)
					{
						dataGrid.SelectedItem = dataGridRow;
					}
				}
				catch (Exception err)
				{
					AppServices.Log.Write(err);
				}
			}
		}

		private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
		{
			// Both the bounds and the pointer position are relative to the row, so Contains tells
			// whether the pointer is inside it.
			Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
			Point point = position((IInputElement)theTarget);

			return rect.Contains(point);
		}

		private DataGridRow GetRowItem(DataGrid grid, int index)
		{
			// Returns null until the containers are generated, which makes GetCurrentRowIndex
			// return -1.
			if (grid.ItemContainerGenerator.Status
									!= GeneratorStatus.ContainersGenerated)
			{
				return null;
			}

			return grid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
		}

		private int GetCurrentRowIndex(DataGrid grid, GetPosition pos)
		{
			var curIndex = -1;

			// Rows with no container are skipped, and the first row containing the pointer wins.
			for (int i = 0; i < grid.Items.Count; i++)
			{
				DataGridRow dgRow = GetRowItem(grid, i);

				if (dgRow != null && GetMouseTargetRow(dgRow, pos))
				{
					curIndex = i;

					break;
				}
			}

			return curIndex;
		}

		private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
		{
			((ModelClass)DataContext).UpdateListModelAttributes();
		}
		private void ParameterFilterButton_Click(object sender, RoutedEventArgs e)
		{
			((ModelClass)DataContext).UpdateListParameters();
		}

		/// <summary>
		/// Lets both MouseEventArgs and DragEventArgs supply their GetPosition method.
		/// </summary>
		public delegate Point GetPosition(IInputElement element);
	}
}
