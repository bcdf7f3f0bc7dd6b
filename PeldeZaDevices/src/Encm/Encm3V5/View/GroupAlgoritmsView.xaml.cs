namespace PeldeZa.Devices.Encm.Encm3V5.View
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	using ViewModel;

	/// <summary>
	/// Логика взаимодействия для GroupAlgoritmsView.xaml.
	/// </summary>
	public partial class GroupAlgoritmsView : UserControl
	{
		#region Fields

		/// <summary>
		/// The _type.
		/// </summary>
		private GroupTypeEnum _type;

		/// <summary>
		/// The _groups data grid.
		/// </summary>
		private DataGrid _groupsDataGrid;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupAlgoritmsView" /> class.
		/// </summary>
		public GroupAlgoritmsView()
		{
			this.InitializeComponent();

			this.thisViewModel = new EncsGroupMainViewModel();

			this.DataContext = this.thisViewModel;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the this view model.
		/// </summary>
		private EncsGroupMainViewModel thisViewModel { get; set; }

		/// <summary>
		/// Gets the selected items.
		/// </summary>
		private List<Group> SelectedItems => _groupsDataGrid.SelectedCells
															.Where(c => c.IsValid)
															.Select(delegate (DataGridCellInfo cell)
															{
																// Every valid selected cell is treated as a Group
																// row; a different item type would throw here.
																var item = cell.Item;
																return (Group)item;
															})
															.Distinct()
															.Where(g => g.IsTsOprosa == false)
															.ToList();

		#endregion Properties

		#region Methods

		/// <summary>
		/// Init
		/// </summary>
		/// <param name="type">Тип</param>
		/// <param name="GroupsDataGrid">Источник</param>
		public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
		{
			// Must run before any handler or SelectedItems is used, since they all read
			// _groupsDataGrid and _type.
			_type = type;
			_groupsDataGrid = GroupsDataGrid;
		}

		/// <summary>
		/// The algoritms data grid_ selected cells changed.
		/// </summary>
		/// <param name="SelectedItems">
		/// The selected items.
		/// </param>
		public void AlgoritmsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
		{
			//Проверяем, выбранны ли элементы принадлежащие к текущей группе
			var groupSelectedItems = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type)
												.ToList();

			// The first matching group feeds the view model; with no match it becomes null and
			// Name keeps its previous value.
			this.thisViewModel.Group = groupSelectedItems.Count > 0 ? groupSelectedItems.First() : null;

			//Если есть выбранный элемент
			if (this.thisViewModel.Group != null)
			{
				// Shows the type's short description and the count, e.g. three matching groups
				// give "<ShortDescription> 3".
				this.thisViewModel.Name = $"{this.thisViewModel.Group.GroupType.ShortDescription} {groupSelectedItems.Count}";
			}
		}

		/// <summary>
		/// The button_ click.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Selects every row whose group type matches this view's type, replacing the current
			// grid selection.
			_groupsDataGrid.SelectedItems.Clear();

			for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
			{
				var t = (GroupTypeEnum)((Group)_groupsDataGrid.Items[i]).GroupType.EnumIndex;

				if (t == _type)
				{
					// The row is added once per column; the same item is added repeatedly rather
					// than once per cell.
					for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
					{
						_groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
					}
				}
			}
		}

		/// <summary>
		/// Выбрали абсолютный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
		{
			// Applies the checkbox state to every selected group of this type; an indeterminate
			// checkbox counts as unchecked.
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked.GetValueOrDefault() ? true : false;
			}
		}

		/// <summary>
		/// Выбрали абсолютный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				// The raw text is passed through unparsed; conversion and validation are left to
				// the setting object.
				group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
			}
		}

		/// <summary>
		/// Выбрали Отностельный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked.GetValueOrDefault() ? true : false;
			}
		}

		/// <summary>
		/// Выбрали Относительный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
			}
		}

		/// <summary>
		/// Выбрали Лимитный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked.GetValueOrDefault() ? true : false;
			}
		}

		/// <summary>
		/// Выбрали Лимитный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				// Lower and upper bounds are written separately on each LostFocus, so no check
				// between them happens here.
				group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
			}
		}

		/// <summary>
		/// Выбрали Лимитный алгоритм
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
			}
		}

		/// <summary>
		/// Плановая передача
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				// Periodic transmission time for all selected groups of this type.
				group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
			}
		}

		/// <summary>
		/// Фоновая передача
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">Routedeventargs</param>
		private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			foreach (var group in this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
			{
				// This writes the same TimeTransmitString on the periodic setting as the scheduled
				// box does, so whichever box loses focus last sets the value.
				group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
			}
		}

		#endregion Methods
	}

}
