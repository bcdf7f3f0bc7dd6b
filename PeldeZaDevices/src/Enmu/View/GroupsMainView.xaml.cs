namespace PeldeZa.Devices.Enmu.View;

using PeldeZa.Devices.Enmu.ViewModel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// Interaction logic for GroupsMainView.xaml
/// </summary>
public partial class GroupsMainView : UserControl
{
	/// <summary>
	/// загруженная модель представления.
	/// </summary>
	EnmuViewModel? _ViewModel;

	/// <summary>
	/// Index of the row where the drag started, or -1 when the press was outside every row; the
	/// drop handler reads it.
	/// </summary>
	private int rowIndex = -1;

	/// <summary>
	/// Конструктор класса <see cref="GroupsMainView"/>.
	/// </summary>
	public GroupsMainView()
	{
		InitializeComponent();

		TsSelectedGroup.Init(GroupTypeEnum.Ts, GroupsDataGrid);
		DoubleTsSelectedGroup.Init(GroupTypeEnum.DoubleTs, GroupsDataGrid);
		DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, GroupsDataGrid);
		TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, GroupsDataGrid);
		TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, GroupsDataGrid);
		BitStringSelectedGroup.Init(GroupTypeEnum.Bitstring32, GroupsDataGrid);
	}

	/// <summary>
	/// Загружает модель представления в представление.
	/// </summary>
	/// <param name="ViewModel">Загружаемая модель представления.</param>
	public void Init(EnmuViewModel ViewModel) => _ViewModel = ViewModel;

	private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
	{
		var SelectedItems = new List<Group>();

		// Only valid cells are used, pinned IsTsOprosa groups are left out, and Distinct turns
		// several selected cells of one row into a single group.
		SelectedItems = GroupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (Group)cell.Item).Where(g => !g.IsTsOprosa).Distinct().ToList();

		// Every panel gets the same list, so each one filters it for its own group type.
		TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
		DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
		DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
		TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
		TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
		BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(SelectedItems);
	}

	private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		TsSelectedGroup.TypeComboBox_SelectionChanged();
		DoubleTsSelectedGroup.TypeComboBox_SelectionChanged();
		DiSelectedGroup.TypeComboBox_SelectionChanged();
		TiSelectedGroup.TypeComboBox_SelectionChanged();
		TiiSelectedGroup.TypeComboBox_SelectionChanged();
		BitStringSelectedGroup.TypeComboBox_SelectionChanged();
	}

	private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
	{
		if (sender is not DataGridCell cell)
		{
			return;
		}

		// Получаем объект ячейки
		// Если инициировано редактирование, ничего не делаем
		if (cell.IsEditing)
		{
			return;
		}

		// Переводим ячейку в режим редактирования при вводе текста
		cell.Focus();
		GroupsDataGrid.BeginEdit();
	}

	/// <summary>Вспомогательный метод для получения координат курсора</summary>
	/// <param name="element">Свойство элемента интерфейса</param>
	/// <return>Точка расположения курсора мыши</return>
	public delegate Point GetPosition(IInputElement element);

	private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
	{
		// A drop with no recorded source row, such as one coming from another control, is ignored.
		if (rowIndex < 0)
		{
			return;
		}

		var row_index = GetCurrentRowIndex(e.GetPosition);

		if (row_index < 0)
		{
			return;
		}

		// Dropping a row onto itself would leave the order as it was, so nothing is refreshed.
		if (row_index == rowIndex)
		{
			return;
		}

		// Removing first and then inserting at the target index moves the row, so a row moved down
		// lands at the drop position. For example, moving index 1 to index 3 gives A C D B from A
		// B C D.
		var group = _ViewModel.GroupsSettings.Groups[rowIndex];
		_ViewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
		_ViewModel.GroupsSettings.Groups.Insert(row_index, group);

		// Device names depend on the order of the groups, so they are rebuilt after every move.
		foreach (var device in _ViewModel.Devices.ListDevices)
		{
			device.RefreshName();
		}

		_ViewModel.ChannelsAdressing?.UpdateParameters();
	}

	private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e)
	{
		if (e.LeftButton == MouseButtonState.Pressed)
		{
			rowIndex = GetCurrentRowIndex(e.GetPosition);

			if (rowIndex < 0)
			{
				return;
			}

			// A drag starts only from the row that is already selected, so moving the mouse to
			// select rows does not start one.
			if (GroupsDataGrid.SelectedIndex != rowIndex)
			{
				return;
			}

			if (GroupsDataGrid.Items[rowIndex] is not Group group)
			{
				return;
			}

			try
			{
				var dragdropeffects = DragDropEffects.Move;
				// DoDragDrop blocks until the drop finishes, and GroupsDataGrid_Drop has reordered
				// the list by the time it returns.
				if (DragDrop.DoDragDrop(GroupsDataGrid, group, dragdropeffects) != DragDropEffects.None)
				{
					// The moved group is selected again at its new position.
					GroupsDataGrid.SelectedItem = group;
				}
			}
			catch (Exception ex)
			{
				AppServices.Log.Write(ex);
			}
		}
	}

	/// <summary>
	/// Определяет координаты строки мыши
	/// </summary>
	/// <param name="theTarget">Объект, на который наведен курсор</param>
	/// <param name="position">Метод GetPosition</param>
	/// <returns>Разместить курсор внутри строки или нет</returns>
	private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
	{
		var rect = VisualTreeHelper.GetDescendantBounds(theTarget);
		var point = position((IInputElement)theTarget);
		return rect.Contains(point);
	}

	/// <summary> Получение строки таблицы по заданному Index</summary>
	private DataGridRow GetRowItem(int index)
	{
		// Until the containers are generated, ContainerFromIndex cannot be relied on, so no row is
		// returned.
		if (GroupsDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
		{
			return null;
		}

		return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
	}

	/// <summary>
	/// Определяет в какой строке таблицы находится курсор
	/// </summary>
	/// <param name="pos">Метод GetPosition</param>
	/// <returns>Индекс строки, в которой находится курсор</returns>
	private int GetCurrentRowIndex(GetPosition pos)
	{
		var curIndex = -1;

		// Rows without a container, such as ones scrolled out of view, are skipped. The first row
		// whose bounds contain the point wins.
		for (var i = 0; i < GroupsDataGrid.Items.Count; i++)
		{
			var itm = GetRowItem(i);

			if (itm is not null && GetMouseTargetRow(itm, pos))
			{
				curIndex = i;
				break;
			}
		}
		return curIndex;
	}


}
