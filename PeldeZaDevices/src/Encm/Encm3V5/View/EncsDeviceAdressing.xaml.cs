/*
 * A WPF control that shows a grid with one row per parameter and one column per channel. It lets
 * the user select cells by mouse, by parameter type or by group, and then renumbers the selected
 * parameters from a start address. Init must run before any handler, because every handler reads
 * the view models that Init stores. Each selection path clears and sets Select flags, then calls
 * CalculateParameterCount and CalculateParameterAddress to refresh the label and the start-address
 * box. Two boolean guards stop the grid-selection and text-changed handlers from reacting to
 * changes this code makes itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovex.Common;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using TextBlock = System.Windows.Controls.TextBlock;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
	/// <summary>
	/// Interaction logic for EncsDeviceAdressing.xaml
	/// </summary>
	public partial class EncsDeviceAdressing
	{
		#region PrivateField
		/// <summary>
		/// ViewModel родительского устройства
		/// </summary>
		private Encm3V5ViewModel _parentViewModel;

		/// <summary>
		/// Chooses which selection SelectionParametersChanged applies, by type or by group; the two
		/// combo-box mouse-down handlers set it just before calling that method.
		/// </summary>
		private EncsParameterSelectType ParameterSelectType { get; set; }

		/// <summary>
		/// ViewModel адресации параметров ENCM
		/// </summary>
		private Encm3V5ChannelsAdressing _encsChannelAdressing;

		/// <summary>
		/// Raised while cells are selected from code, so AddressingDataGrid_SelectedCellsChanged
		/// does not wipe that selection and rebuild it from the grid's own selected cells.
		/// </summary>
		private bool _isNotNeedEventSelectionChangedNow;
		/// <summary>
		/// Raised while CalculateParameterAddress writes the start-address box, so the resulting
		/// TextChanged does not renumber the parameters as if the user had typed.
		/// </summary>
		private bool _isNotNeedEventAddressChangedNow;

		#endregion

		#region PublicField

		/// <summary>
		/// Выбранный тип параметров
		/// </summary>
		public EnumDescriptor ParameterType { get; set; }
		/// <summary>
		/// Список типов параметров
		/// </summary>
		public List<EnumDescriptor> ListParameterType => Encm3V5Features.GetListParameterType();

		/// <summary>
		/// Выбранная группа
		/// </summary>
		public EncsGroup Group { get; set; }
		/// <summary>
		/// Список групп
		/// </summary>
		public ObservableCollection<EncsGroup> ListGroups => _parentViewModel.GroupsSettings.Groups;

		#endregion

		#region PublicMethod

		/// <summary>
		/// Конструктор
		/// </summary>
		public EncsDeviceAdressing()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Инициализация внешнего вида таблицы адресации
		/// </summary>
		/// <param name="encs3mViewModel">Объект класса основной ViewModel данного класса</param>
		public void Init(Encm3V5ViewModel encs3mViewModel)
		{
			// Both view models are kept in fields because every event handler below reads them.
			_parentViewModel = encs3mViewModel;
			_encsChannelAdressing = encs3mViewModel.ChannelsAdressing;

			// The grid binds to the channel-addressing view model, while the parameter panel binds
			// to this control so it can reach ParameterType, Group and their lists.
			DataContext = _encsChannelAdressing;
			ParameterStackPanel.DataContext = this;

			const int rtuAddressColumn = 2;
			// The first three grid columns are fixed; channel i occupies column 3 + i, the same
			// offset the cell-selection handler uses through DisplayIndex.
			const int startChannelColumn = 3;

			// Trims surplus channel columns from the end so the remaining indices stay valid.
			// Example: 5 columns and 1 channel gives 5 - 3 = 2 > 1, so only index 4 is removed.
			if (AddressingDataGrid.Columns.Count - startChannelColumn > encs3mViewModel.ChannelsSetting.Channels.Count)
			{
				for (int i = AddressingDataGrid.Columns.Count - 1; i >= encs3mViewModel.ChannelsSetting.Channels.Count + startChannelColumn; i--)
					AddressingDataGrid.Columns.RemoveAt(i);
			}
			else
			{
				// Adds columns starting from the channel count the grid already has. Example: 4
				// columns and 3 channels runs i = 1 and 2, adding columns for channels 1 and 2.
				for (int i = AddressingDataGrid.Columns.Count - startChannelColumn; i < encs3mViewModel.ChannelsSetting.Channels.Count; i++)
				{
					// Each row's cell shows AddressString of that parameter's channel i and cannot
					// be edited in place.
					var dataGridColumn = new DataGridTextColumn
					{
						MaxWidth = 75,
						Binding = new Binding($"EncsChannelAddresses[{i}].AddressString"),
						IsReadOnly = true
					};

					#region Стили

					// The header is built as XAML text so that index i can be embedded in the
					// binding paths. Doubled braces in the interpolated string produce literal
					// braces for the markup extensions. The two lines read the channel name and
					// port description through the DataGrid's DataContext.
					var headerStyleXml = $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  TargetType='DataGridColumnHeader'>";
					headerStyleXml += $"<Setter Property='ContentTemplate'>";
					headerStyleXml += $"<Setter.Value>";
					headerStyleXml += $"<DataTemplate>";
					headerStyleXml += $"<StackPanel>";
					headerStyleXml += $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.ListChannelName[{i}], RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
					headerStyleXml += $"<TextBlock Height='20' Margin='2' Text='{{Binding DataContext.Channels[{i}].InterfacePort.Description, RelativeSource={{RelativeSource AncestorType={{x:Type DataGrid}}}}}}' />";
					headerStyleXml += $"</StackPanel>";
					headerStyleXml += $"</DataTemplate>";
					headerStyleXml += $"</Setter.Value>";
					headerStyleXml += $"</Setter>";
					headerStyleXml += $"</Style>";

					// The cell style is also built as text so it can embed i. It refers to
					// EncsDataGridCellStyle by StaticResource and starts every cell with a
					// LightGray background and border.
					var cellStyleXml = $"<Style xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='{{x:Type DataGridCell}}'  BasedOn='{{StaticResource EncsDataGridCellStyle}}'>";
					cellStyleXml += $"<Setter Property='Background' Value='LightGray'/>";
					cellStyleXml += $"<Setter Property='BorderBrush' Value='LightGray'/>";
					cellStyleXml += $"<Setter Property='ContextMenu'>";
					cellStyleXml += $"<Setter.Value>";
					// Menu items come from channel i of the row. Each MenuItem binds to the item's
					// Command and passes the clicked cell (the menu's PlacementTarget) as the
					// command parameter.
					cellStyleXml += $"<ContextMenu x:Name='ChannelContextMenu' ItemsSource='{{Binding Path=EncsChannelAddresses[{i}].ChannelContextMenuItems}}'>";
					cellStyleXml += $"<ContextMenu.ItemTemplate>";
					cellStyleXml += $"<DataTemplate>";
					cellStyleXml += $"<TextBlock Text='{{Binding Name}}'/>";
					cellStyleXml += $"</DataTemplate>";
					cellStyleXml += $"</ContextMenu.ItemTemplate>";
					cellStyleXml += $"<ContextMenu.ItemContainerStyle>";
					cellStyleXml += $"<Style TargetType='MenuItem'>";
					cellStyleXml += $"<Setter Property='Command'          Value='{{Binding Path=Command}}'/>";
					cellStyleXml += $"<Setter Property='CommandParameter' Value='{{Binding RelativeSource={{RelativeSource AncestorType={{x:Type ContextMenu}}}}, Path=PlacementTarget}}'/>";
					cellStyleXml += $"</Style>";
					cellStyleXml += $"</ContextMenu.ItemContainerStyle>";
					cellStyleXml += $"</ContextMenu>";
					cellStyleXml += $"</Setter.Value>";
					cellStyleXml += $"</Setter>";
					// When several triggers match, later ones win for the same property. Select's
					// LightBlue overrides the IedEven shade, and ChannelEnabled false turns text
					// DarkGray even over the Red used for an incorrect address.
					cellStyleXml += $"<Style.Triggers>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{i}].Enable}}' Value='false'>";
					cellStyleXml += $"<Setter Property='Foreground' Value='DarkGray'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{i}].Enable}}' Value='true'>";
					cellStyleXml += $"<Setter Property='Foreground' Value='Black'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{i}].UncorrectingAddress}}' Value='true'>";
					cellStyleXml += $"<Setter Property='Foreground' Value='Red'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=IedEven}}' Value='true'>";
					cellStyleXml += $"<Setter Property='Background' Value='#FFE2E2E2'/>";
					cellStyleXml += $"<Setter Property='BorderBrush' Value='#FFE2E2E2'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{i}].Select}}' Value='true'>";
					cellStyleXml += $"<Setter Property='Background'  Value='LightBlue'/>";
					cellStyleXml += $"<Setter Property='BorderBrush' Value='LightBlue'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"<DataTrigger Binding='{{Binding Path=EncsChannelAddresses[{i}].ChannelEnabled}}' Value='false'>";
					cellStyleXml += $"<Setter Property='Foreground' Value='DarkGray'/>";
					cellStyleXml += $"</DataTrigger>";
					cellStyleXml += $"</Style.Triggers>";
					cellStyleXml += $"</Style>";

					// The markup is encoded as UTF-16 bytes and parsed by XamlReader; the "as
					// Style" cast yields null if the root element is not a Style.
					using (var reader = new MemoryStream(Encoding.Unicode.GetBytes(cellStyleXml)))
					{
						dataGridColumn.CellStyle = System.Windows.Markup.XamlReader.Load(reader) as Style;
					}

					using (var reader = new MemoryStream(Encoding.Unicode.GetBytes(headerStyleXml)))
					{
						dataGridColumn.HeaderStyle = System.Windows.Markup.XamlReader.Load(reader) as Style;
						// A tooltip setter is appended to the loaded header style before the
						// column is added to the grid.
						dataGridColumn.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, Localization.ParameterAddressInChannel));
					}

					#endregion

					AddressingDataGrid.Columns.Add(dataGridColumn);
				}
			}
			DataContext = _encsChannelAdressing;
		}

		/// <summary>
		/// Нажатие кнопки пометить все
		/// </summary>
		private void EnableButtonClick(object sender, RoutedEventArgs e)
		{
			// Counts the selected channel cells across all parameters, split into enabled and
			// disabled ones.
			var countEnabled = _encsChannelAdressing.ParametersAdressing.Sum(param => param.EncsChannelAddresses.Where(c => c.Select).Where(c => c.Enable).ToList().Count);
			var countDisabled = _encsChannelAdressing.ParametersAdressing.Sum(param => param.EncsChannelAddresses.Where(c => c.Select).Where(c => !c.Enable).ToList().Count);

			// The button toggles toward the minority state. Example: 2 enabled and 3 disabled
			// enables all; 3 and 3 also enables; 4 and 1 disables. With nothing selected the
			// result is 0 <= 0, but no cell changes.
			var enable = countEnabled <= countDisabled;

			foreach (var params2Dat in _encsChannelAdressing.ParametersAdressing)
				params2Dat.EncsChannelAddresses.Where(c => c.Select).ForEach(c => c.Enable = enable);

			// Addresses are rechecked after the enable flags change.
			_encsChannelAdressing.CheckAllAddressing();
		} // EnableButtonClick

		#endregion
		/// <summary>
		/// Выбор всех параметров определенного типа
		/// </summary>
		/// <param name="type">Тип параметра</param>
		private void SelectAllCells(EncsParameterType type)
		{
			// Clears every selection first, so only the chosen parameters end up selected.
			foreach (EncsParameterAddress t in _encsChannelAdressing.ParametersAdressing)
				foreach (EncsChannelAddress r in t.EncsChannelAddresses)
					r.Select = false;

			// && binds tighter than ||: a parameter matches its exact type, or, for All, any type
			// except NotStatus and Sp.
			foreach (EncsParameterAddress param in _encsChannelAdressing.ParametersAdressing)
				if (param.ParameterType == type || type == EncsParameterType.All && param.ParameterType != EncsParameterType.NotStatus && param.ParameterType != EncsParameterType.Sp)
					foreach (EncsChannelAddress address in param.EncsChannelAddresses)
						address.Select = true;
		} // SelectAllCells

		/// <summary>
		///Выбор всех параметров определенной группы
		/// </summary>
		/// <param name="group">Группа параметров</param>
		private void SelectAllCells(EncsGroup group)
		{
			foreach (EncsParameterAddress t in _encsChannelAdressing.ParametersAdressing)
				foreach (EncsChannelAddress r in t.EncsChannelAddresses)
					r.Select = false;

			foreach (EncsParameterAddress param in _encsChannelAdressing.ParametersAdressing)
				if (param.Group == group)
					foreach (EncsChannelAddress address in param.EncsChannelAddresses)
						address.Select = true;
		} // SelectAllCells


		/// <summary>
		/// Выбор текущих параметров перед их выбором в списке
		/// </summary>
		/// <param name="sender">Объект - источник события</param>
		/// <param name="e">Параметры события</param>
		private void TypeSelectParameterComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
		{
			// Clicking the type combo switches to type mode and at once reapplies the currently
			// chosen type.
			ParameterSelectType = EncsParameterSelectType.Parameter;
			SelectionParametersChanged(sender, e);
		}
		/// <summary>
		/// Выбор текущих параметров перед их выбором в списке
		/// </summary>
		/// <param name="sender">Объект - источник события</param>
		/// <param name="e">Параметры события</param>
		private void TypeSelectGroupComboBoxMouseLeftButtonDown(object sender, RoutedEventArgs e)
		{
			ParameterSelectType = EncsParameterSelectType.Group;
			SelectionParametersChanged(sender, e);
		}

		/// <summary>
		/// Выбор параметров из списка
		/// </summary>
		/// <param name="sender">Объект - источник события</param>
		/// <param name="e">Параметры события</param>
		private void SelectionParametersChanged(object sender, RoutedEventArgs e)
		{
			// Modes other than Parameter and Group do nothing. A null ParameterType or Group also
			// leaves the current selection untouched.
			switch (ParameterSelectType)
			{
				case EncsParameterSelectType.Parameter:
					if (ParameterType == null)
						return;
					// The descriptor's EnumIndex is cast directly to EncsParameterType.
					SelectParametersFromType((EncsParameterType)ParameterType.EnumIndex);
					break;
				case EncsParameterSelectType.Group:
					if (Group == null)
						return;
					SelectParametersFromGroup(Group);
					break;
			} // switch (ParameterSelectType)
		}

		private void SelectParametersFromType(EncsParameterType type)
		{
			// The guard keeps the grid's SelectedCellsChanged from overriding this selection; the
			// label and start address are refreshed before it is lowered.
			_isNotNeedEventSelectionChangedNow = true;
			SelectAllCells(type);
			CalculateParameterCount();
			CalculateParameterAddress();
			_isNotNeedEventSelectionChangedNow = false;
		}

		private void SelectParametersFromGroup(EncsGroup group)
		{
			_isNotNeedEventSelectionChangedNow = true;
			SelectAllCells(group);
			CalculateParameterCount();
			CalculateParameterAddress();
			_isNotNeedEventSelectionChangedNow = false;
		}


		/// <summary>
		/// Обработка события - изменения стартового адреса
		/// </summary>
		private void StartAddressChanged(object sender, TextChangedEventArgs e)
		{
			// Renumbers from the typed value, then writes back the first selected address.
			// Example: typing "007" assigns 7 and the box then shows "7".
			SetAddressParameter();
			CalculateParameterAddress();
		} // StartAddressChanged

		/// <summary>
		/// Получает первый выбранный адрес у выбранных параметров
		/// </summary>
		/// <returns>Первый выбранный адрес</returns>
		private ushort GetFirstAddress()
		{
			// Returns 0 when no selected parameter is both in use and enabled.
			ushort firstAddress = 0;
			foreach (var parameter in _encsChannelAdressing.ParametersAdressing.Where(p => p.Select))
			{
				if (!parameter.IsUse || !parameter.Enable)
					continue;
				firstAddress = parameter.Address;
				break;
			}
			return firstAddress;
		} // GetFirstAddress

		/// <summary>
		/// Установка введенного адреса у выбранных параметров
		/// </summary>
		private void SetAddressParameter()
		{
			if (_isNotNeedEventAddressChangedNow)
				return;

			// Raised around the bulk assignment, then followed by one CheckAllAddressing call once
			// all addresses are set.
			_encsChannelAdressing.NotCheckAddresses = true;

			ushort firstIndex = 0;
			// On invalid text, firstIndex is 0. Writing "0" raises TextChanged again, which
			// renumbers from 0 before this call goes on, also from 0.
			if (!ushort.TryParse(StartAddressTextBox.Text, out firstIndex))
				StartAddressTextBox.Text = "0";

			var paramsList = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select).ToList();

			// Assigns consecutive addresses in list order; disabled parameters are skipped without
			// using up a number. Example: start 10 with A enabled, B disabled and C enabled gives
			// A = 10 and C = 11. In an unchecked context, 65535 is assigned and then firstIndex
			// wraps to 0.
			foreach (var param in paramsList)
				if (param.Enable)
					param.SetAddressWithoutCheck(firstIndex++);

			_encsChannelAdressing.NotCheckAddresses = false;
			_encsChannelAdressing.CheckAllAddressing();
		} // SetAddressParameter

		/// <summary>
		/// Процедура отрисовки количества выбранных параметров
		/// </summary>
		private void CalculateParameterCount()
		{
			// All stands for "mixed types", and also for the empty case.
			var selectType = EncsParameterType.All;

			var parametersCount = 0;
			var paramList = _encsChannelAdressing.ParametersAdressing.Where(p => p.Select).ToList();

			if (paramList.Count > 0)
				selectType = paramList.First().ParameterType;

			foreach (var param in paramList)
			{
				// Once a different type appears the result stays All. Example: [Sp, Sp] gives Sp,
				// while [Sp, X] gives All. The label reads "description (count)", or NotChosen
				// with (0) when nothing is selected.
				if (selectType != EncsParameterType.All)
					selectType = selectType == param.ParameterType ? param.ParameterType : EncsParameterType.All;

				++parametersCount;
			}

			SelectTextBlock.Text = $"{(parametersCount == 0 ? Localization.NotChosen : selectType.GetDescription())} ({parametersCount})";
			// The start address cannot be typed while nothing is selected.
			StartAddressTextBox.IsEnabled = parametersCount != 0;
		} // CalculateParameterCount

		/// <summary>
		/// Процедура получения стартового адреса у выбранных параметров
		/// </summary>
		private void CalculateParameterAddress()
		{
			// The guard stops StartAddressChanged from treating this write as user input and
			// renumbering.
			_isNotNeedEventAddressChangedNow = true;
			StartAddressTextBox.Text = GetFirstAddress().ToString();
			_isNotNeedEventAddressChangedNow = false;
		} // CalculateParameterAddress

		/// <summary>
		/// Выбор ячеек таблицы адресации
		/// </summary>
		/// <param name="sender">Объект - источник события</param>
		/// <param name="e">Параметры события</param>
		private void AddressingDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
		{
			// Skipped while a type or group selection is being applied from code.
			if (_isNotNeedEventSelectionChangedNow)
				return;

			foreach (var param in _encsChannelAdressing.ParametersAdressing)
				foreach (var address in param.EncsChannelAddresses)
					address.Select = false;

			// Maps each selected cell to a channel by DisplayIndex 3 + i, so cells in the three
			// fixed columns select nothing. Example: a cell at display column 5 selects channel 2
			// of its row.
			for (int i = 0; i < _parentViewModel.ChannelsSetting.Channels.Count; i++)
				foreach (var cell in AddressingDataGrid.SelectedCells.Where(c => c.Column.DisplayIndex == 3 + i))
				{
					// Each grid row item is the parameter's EncsParameterAddress, so its channel
					// list is indexed by the column's channel number.
					var item = (EncsParameterAddress)cell.Item;
					item.EncsChannelAddresses[i].Select = true;
				}

			CalculateParameterCount();
			CalculateParameterAddress();
		} // AddressingDataGrid_SelectedCellsChanged
	}
}
