/*
 * Models a DNP3 polled device for the configuration view. The device holds an ordered list of Ts
 * and Ti requests, and each request owns a list of ParameterAddress entries. That list is sized
 * from the request's parameter count and named from its start address. Changing a request's count
 * or start address resizes or renames its entries, then calls back into the device. The device's
 * UpdateParameters then rebuilds the device-wide Parameters collection from all requests and
 * recomputes NumTs and NumTi. Add and remove commands renumber requests by position and re-query
 * their CanExecute state, and copying recreates each source request on this device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	/// <summary>
	/// One poll request of a DNP3 device. It keeps back-references to its owning device and view
	/// model, and every change to its count or start address is pushed back through the device so
	/// the device-wide parameter list stays in step.
	/// </summary>
	public class Dnp3Request : NotifyPropertyChanged
	{
		private Encs3mV2ViewModel _viewModel;
		private Dnp3Device _device;
		private int _index;
		private Dnp3RequestTypeEnum _type;
		private byte _parametersCount;
		private ushort _startAddress;

		#region Номер отрпавшитель

		/// <summary>
		/// Номер отрпавшитель
		/// </summary>
		public int Index
		{
			// The stored value is the zero-based position in the device's RequestList, shown
			// one-based; SetIndex keeps it current after adds and removals.
			get { return _index + 1; }
		}

		#endregion

		#region Тип запроса

		/// <summary>
		/// Тип запроса
		/// </summary>
		public Dnp3RequestTypeEnum Type
		{
			get { return _type; }
		}

		#endregion

		#region Тип параметров

		/// <summary>
		/// Тип параметров
		/// </summary>
		public ParameterTypeEnum BaseType
		{
			get
			{
				// Any type other than Ti falls back to Ts, so exactly one of IsDI and IsAI below
				// is true.
				switch (Type)
				{
					case Dnp3RequestTypeEnum.Ts:
						return ParameterTypeEnum.Ts;
					case Dnp3RequestTypeEnum.Ti:
						return ParameterTypeEnum.Ti;
				}

				return ParameterTypeEnum.Ts;
			}
		}

		#endregion

		#region Является ли запросом дискретных состояний

		/// <summary>
		/// Является ли запросом дискретных состояний
		/// </summary>
		public bool IsDI
		{
			get { return BaseType == ParameterTypeEnum.Ts; }
		}

		#endregion

		#region Является ли запросом аналоговых значений

		/// <summary>
		/// Является ли запросом аналоговых значений
		/// </summary>
		public bool IsAI
		{
			get { return BaseType == ParameterTypeEnum.Ti; }
		}

		#endregion

		#region Имя запроса

		/// <summary>
		/// Имя запроса
		/// </summary>
		public string Name
		{
			get
			{
				switch (Type)
				{
					case Dnp3RequestTypeEnum.Ts:
						return Localization.Ts;
					case Dnp3RequestTypeEnum.Ti:
						return Localization.Ti;
				}

				return Localization.Ts;
			}
		}

		#endregion

		#region Количество параметров запроса

		/// <summary>
		/// Количество параметров запроса
		/// </summary>
		public byte ParametersCount
		{
			// A stored count of zero reads as 1, so when the setter's limit leaves no room the
			// request still builds one entry.
			get { return _parametersCount >= 1 ? _parametersCount : (byte)1; }
			// Order matters here: the taken count reads the device Parameters and this request's
			// current list before UpdateParametersCount resizes either of them.
			set
			{
				//обрезка ввода поля > 16
				var clampedCount = value > 16 ? (byte)16 : value;

				#region Если превышен лимит параметров заменить на вввод

				//Расчет сколько занято кроме этого устройства
				var taked = _device.Parameters.Where(p => p.ParameterType == BaseType).Count() - ParametersList.Count;
				//Присвоение нового значения параметрам устройства
				_parametersCount = clampedCount;

				//Если ввод превышен позволеленый, меняем на разницу между вводом и занятыми
				if (taked + clampedCount > 64)
				{
					// Clamps so this device's parameters of this base type total at most 64.
					// Example: 60 taken elsewhere and clampedCount = 16 gives 4. Taken subtracts the entries
					// this request holds from the device total, so it counts the other requests only.
					_parametersCount = (byte)Math.Max(0, 64 - taked);
				}

				#endregion

				// Resizes ParametersList to the getter's value and rebuilds the device Parameters.
				UpdateParametersCount();

				// The Ts/Ti totals checked by the add commands may have changed, so their
				// availability is re-evaluated.
				_device.UpdateRequestContextMenu();
			}
		}

		/// <summary>
		/// Количество параметров запроса (строковое)
		/// </summary>
		public virtual string ParametersCountString
		{
			get { return ParametersCount.ToString(); }
			set
			{
				// Input that fails to convert keeps the current count, and the value goes through
				// the full setter with both limits applied.
				ParametersCount = InputValueValidator.ConvertToByteValid(value, ParametersCount);
				UpdateParametersCount();
			}
		}

		public void UpdateParametersCount()
		{
			// Uses the ParametersCount getter rather than the field, so a zero field still yields
			// one entry.
			UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);

            // Must follow the resize, because the device rebuild copies entries out of every
            // request's ParametersList.
            _device.UpdateParameters();
			OnPropertyChanged("ParametersCount");
			OnPropertyChanged("ParametersCountString");
		}

		/// <summary>
		/// Вызывается системой при копировании
		/// </summary>
		/// <param name="val"></param>
		public void SetParametersCountWithoutUpdate(byte val)
		{
			// The limit depends on the type: 4096 for Ts and 2048 for Ti. It is checked against
			// entries of other devices across the whole view model's addressing. Only the field is
			// set; the list, the device and the bindings are not touched here.
			int num;
			switch (Type)
			{
				case Dnp3RequestTypeEnum.Ts:
					num = 256 * 16;
					break;
				case Dnp3RequestTypeEnum.Ti:
					num = 64 * 16 * 2;
					break;
				default:
					num = 256 * 16;
					break;
			}
			//обрезка ввода поля
			var clampedCount = val > num ? (byte)num : val;

			#region Если превышен лимит параметров заменить на вввод

			//Расчет сколько занято кроме этого устройства
			var taked = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice != _device).Where(p => p.ParameterType == BaseType).Count();
			//Присвоение нового значения параметрам устройства
			if (taked + clampedCount > num)
			{
				_parametersCount = (byte)(num - taked);
			}
			else
			{
				_parametersCount = clampedCount;
			}

			//Если ввод превышен позволеленый, меняем на разницу между вводом и занятыми

			#endregion
		}

		/// <summary>
		/// Назввание по индексу
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetParameterName(int index)
		{
			// Worked example: StartAddress 1 and index 2 give address 3, named Name + " 03
			// (0x03)"; address 26 gives "26 (0x1A)". Names depend on position, so they are
			// regenerated whenever the start address changes.
			var StartAddressString = (StartAddress + index).ToString().PadLeft(2, '0');
			var AddressString = string.Format("0x{0}", Convert.ToString((StartAddress + index), 16).PadLeft(2, '0').ToUpper());
			return Name + " " + StartAddressString + " (" + AddressString + ")";
		}

		/// <summary>
		/// Функция обновления динамщических параметров
		/// </summary>
		/// <param name="List"></param>
		/// <param name="num"></param>
		/// <param name="type"></param>
		/// <param name="baseType"></param>
		public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, Dnp3RequestTypeEnum type, ParameterTypeEnum baseType)
		{
			// Resizes the list in place to num entries. Growth appends at the end and shrinkage
			// drops from the end, so surviving entries remain the same instances at the same
			// positions. An equal count changes nothing.
			var count = List.Count;
			//Если адаптеров больше чем параметров
			if (num > count)
			{
				//Сколько добавлять
				var add = num - count;

				for (var i = 0; i < add; i++)
				{
					// Named by its final position count + i and initialised through the device
					// before joining the list.
					var newParameter = new ParameterAddress(GetParameterName(count + i), baseType, _device, _viewModel);
					_device.ParameterInit(newParameter);
					List.Add(newParameter);
				}
				return;
			}

			if (num < count)
			{
				//Сколько удалять
				var remove = count - num;

				for (var i = 0; i < remove; i++)
				{
					if ((count - remove) < List.Count)
					{
						// count - remove equals num, so each pass removes the entry at position
						// num until the list is num long. Example: 5 entries and num 3 remove at
						// position 3 twice, leaving positions 0 to 2.
						List.RemoveAt(count - remove);
					}
					else
					{
						List.RemoveAt(List.Count - 1);
					}
				}
				return;
			}
		}

		#endregion

		#region Начальный адрес устройства

		/// <summary>
		/// Начальный адрес устройства
		/// </summary>
		public ushort StartAddress
		{
			get { return _startAddress; }
			set
			{
				_startAddress = value;
				// Existing entries are renamed rather than rebuilt, so their other state is kept.
				UpdateStartAddress();
			}
		}

		/// <summary>
		/// Начальный адрес устройства (строковое)
		/// </summary>
		public virtual string StartAddressString
		{
			get { return StartAddress.ToString(); }
			set
			{
				StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
			}
		}

		/// <summary>
		/// Обновление начального адреса
		/// </summary>
		public void UpdateStartAddress()
		{
			OnPropertyChanged("StartAddress");
			OnPropertyChanged("StartAddressString");
			UpdateParametersName();
		}
		#endregion


		#region Список групп полный

		/// <summary>
		/// The full table of supported groups, built in the constructor; GroupList picks from it by
		/// EnumIndex according to the request type.
		/// </summary>
		private List<EnumDescriptor> _allSupportGroupList;
		public List<EnumDescriptor> AllSupportGroupList
		{
			get { return _allSupportGroupList; }
			set
			{
				_allSupportGroupList = value;
			}
		}

		#endregion
		#region Список групп

		private List<EnumDescriptor> _groupList;
		public List<EnumDescriptor> GroupList
		{
			get { return _groupList; }
			set { _groupList = value; }
		}

		#endregion
		#region Группа устройства по умполчанию

		/// <summary>
		/// Группа устройства по умполчанию
		/// </summary>
		private EnumDescriptor _group;
		public EnumDescriptor Group
		{
			get { return _group; }
			set
			{
				_group = value;
				UpdateGroup();
			}
		}

		/// <summary>
		/// Обновление группы
		/// </summary>
		public void UpdateGroup()
		{
			OnPropertyChanged("Group");

			int num;
			// num depends on the group's EnumIndex. Example: group 21 gives 13 entries. A null
			// group or an unlisted index gives a single entry. Variation itself is not reset here.
			switch (Group?.EnumIndex)
			{
				case 1:
					num = 3;
					break;
				case 3:
					num = 3;
					break;
				case 20:
					num = 7 + 2;
					break;
				case 21:
					num = 9 + 4;
					break;
				case 30:
					num = 5 + 2;
					break;
				case 31:
					num = 7 + 2;
					break;
				default:
					num = 1;
					break;
			}
			
			// Clearing and refilling keeps the same ObservableCollection instance, so bound views
			// see the change.
			VariationList.Clear();
			for (var i = 0; i < num; i++)
			{
				// Entries are the strings "0" through num - 1.
				VariationList.Add(i.ToString());
			}
		}

		#endregion

		#region Список разновидностей

		private ObservableCollection<string> _variationList;
		public ObservableCollection<string> VariationList
		{
			get { return _variationList; }
			set { _variationList = value; }
		}

		#endregion
		#region Разновидность по умолчанию
		private byte _variation;
		/// <summary>
		/// Stored as given, without change notification.
		/// </summary>
		public byte Variation
		{
			get { return _variation; }
			set { _variation = value; }
		}
		#endregion
		#region Адаптация параметров по запросам

		private List<ParameterAddress> _parametersList;
		public List<ParameterAddress> ParametersList
		{
			get { return _parametersList; }
			set { _parametersList = value; }
		}

		#endregion

		#region Конструктор

		public Dnp3Request(int index, Dnp3RequestTypeEnum type, Dnp3Device device, Encs3mV2ViewModel viewModel)
		{
			_index = index;
			_viewModel = viewModel;
			_device = device;
			_type = type;
			_parametersList = new List<ParameterAddress>();
			// ParametersList is assigned above because this setter renames entries; the list is
			// still empty, so nothing is renamed yet.
			StartAddress = 1;
			// Must exist before Group is assigned below, because UpdateGroup clears and refills
			// it.
			VariationList = new ObservableCollection<string>();

			_allSupportGroupList = new List<EnumDescriptor>()
			{
				new EnumDescriptor(0, 0, 1, "1", "1"),
				new EnumDescriptor(1, 1, 3, "3", "3"),
				new EnumDescriptor(2, 2, 20, "20", "20"),
				new EnumDescriptor(3, 3, 21, "21", "21"),
				new EnumDescriptor(4, 4, 30, "30", "30"),
				new EnumDescriptor(5, 5, 31, "31", "31")
			};

			// Ts requests offer groups 1 and 3 and start on 1; Ti requests offer 20, 21, 30 and 31
			// and start on 21 (GroupList[1]). Any other type leaves GroupList and Group null.
			if (type == Dnp3RequestTypeEnum.Ts)
			{
				GroupList = new List<EnumDescriptor>();
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 1));
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 3));

				Group = GroupList[0];
			}

			if (type == Dnp3RequestTypeEnum.Ti)
			{
				GroupList = new List<EnumDescriptor>();
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 20));
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 21));
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 30));
				GroupList.Add(_allSupportGroupList.First(x => x.EnumIndex == 31));

				Group = GroupList[1];
			}
		}

		#endregion

		/// <summary>
		/// Gives every entry its positional name and refreshes it; runs whenever StartAddress
		/// changes.
		/// </summary>
		public void UpdateParametersName()
		{
			for (int i = 0; i < ParametersList.Count; i++)
			{
				ParametersList[i].SetAddressName(GetParameterName(i));
				ParametersList[i].UpdateAddressName();
			}
		}

		/// <summary>
		/// Установка индекса
		/// </summary>
		public void SetIndex(int index)
		{
			_index = index;
			OnPropertyChanged("Index");
		}

		/// <summary>
		/// Runs before the new request joins RequestList, so the device rebuild triggered by the
		/// ParametersCount setter does not yet include this request's entries; the caller's final
		/// UpdateParameters adds them. The group is matched by Index within this request's own
		/// GroupList and becomes null if no match exists.
		/// </summary>
		public void Copy(Dnp3Request request)
		{
			ParametersCount = request.ParametersCount;
			StartAddress = request.StartAddress;
			Group = GroupList.FirstOrDefault(x => x.Index == request.Group?.Index);
			Variation = request.Variation;
		}
	}

	/// <summary>
	/// A DNP3 polled device with fixed protocol and capability overrides, a Tu count capped at
	/// 2048, and request management through commands and a context menu.
	/// </summary>
	public class Dnp3Device : Device
	{
		#region Поля и свойства

		private byte _dnp3ControlType;

		#endregion

		#region Общие

		public override TypePollingDeviceEnum Type
		{
			get { return TypePollingDeviceEnum.Dnp3; }
		}

		public override TypePollingProtocolEnum Protocol
		{
			get { return TypePollingProtocolEnum.DNP3; }
		}

		public override Visibility TimeoutAfterReceiveVisibility
		{
			get { return Visibility.Collapsed; }
		}

		public override bool IsHasGroups
		{
			get { return true; }
		}

		public override bool CanSetTuAddress
		{
			get { return true; }
		}

		public override bool TuAddressCommentAvailable
		{
			get { return true; }
		}

		public override bool IsDnp3SettingsAvailable
		{
			// Availability depends on the view model's feature set, not on this device's state.
			get { return Encs3mV2Features.Device_Dnp3_IsSupportSettings(_viewModel); }
		}

		#endregion

		#region Адрес источника

		public string SourceAddressDecription
		{
			get { return "SourceAddress"; }
		}

		public string SourceAddressToolTip
		{
			get { return SourceAddressDecription; }
		}

		#endregion

		#region Тип управления

		public override bool Dnp3ControlType_IsAvailable
		{
			get { return true; }
		}

		public string Dnp3ControlTypeDescription
		{
			get { return Localization.TuType; }
		}

		public string Dnp3ControlTypeToolTip
		{
			get { return Dnp3ControlTypeDescription; }
		}

		#endregion

		#region Тип управления

		public List<string> Dnp3ControlTypeList { get; set; }

		public byte Dnp3ControlType
		{
			get { return _dnp3ControlType; }
			set
			{
				_dnp3ControlType = value;
				OnPropertyChanged("Dnp3ControlType");
			}
		}

		#endregion

		#region Коллекция типов запросов устройства
		/// <summary>
		/// Коллекция типов запросов устройства
		/// </summary>
		public ObservableCollection<Dnp3Request> RequestList { get; set; }
		#endregion

		#region Контекстное меню добавления типов запросов устройства

		/// <summary>
		/// Контекстное меню добавления типов запросов устройства
		/// </summary>
		public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
		#endregion

		#region Количество параметров запроса

		public override Visibility NumTuVisibility
		{
			get { return Visibility.Visible; }
		}

		#endregion

		#region Общее количество ТУ
		/// <summary>
		/// Количество параметров управления
		/// </summary>
		public override ushort NumTu
		{
			get { return _numTU; }
			// Values above 2048 are cut to 2048 and stored through the base helper; the Tu entries
			// are then resized to the stored _numTU.
			set
			{
				#region Если превышен лимит параметров заменить на вввод

				//Присвоение нового значения параметрам устройства
				if (value > 256 * 8)
				{
					value = 256 * 8;
				}

				SetNumTuWithoutUpdate(value);

				UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);

				OnPropertyChanged("NumTu");
				OnPropertyChanged("NumTuString");

				#endregion
			}
		}

		#endregion

		#region Конструктор

		public Dnp3Device(Encs3mV2ViewModel viewModel)
			: base(viewModel)
		{
			RequestList = new ObservableCollection<Dnp3Request>();

			#region Команды добавления запросов Ts

			AddRequestTsCommand = new DelegateCommand(
				a =>
				{
					// The index passed is the position the request will take; AddRequest renumbers
					// all requests anyway.
					AddRequestFunction(new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ts, this, viewModel));
				},
				p => CanAddRequestTs());

			#endregion

			#region Команды добавления запросов Ti

			AddRequestTiCommand = new DelegateCommand(
				a =>
				{
					AddRequestFunction(new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ti, this, viewModel));
				},
				p => CanAddRequestTi());

			#endregion
			
			#region Команда удаления запросов

			RemoveRequestCommand = new DelegateCommand(
				a =>
				{
					RemoveRequestFunction();
				},
				p => CanRemoveRequestDevices());

			#endregion

			#region Контекстное меню добавления запросов

			// The commands are created above because these menu items wrap them.
			RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
			var submenu = new ContextMenuItem(Localization.Add);

			submenu.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
			submenu.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));

			RequestContextMenuItems.Add(submenu);

			RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));

			#endregion

			#region Тип управления

			Dnp3ControlTypeList = new List<string>
			{
				"Direct Operate",
				"Direct Operate No Ack",
				"Select/Operate",
			};

			#endregion

			#region Адаптация параметров

			// Starts with one TsOprosa entry; since it is neither Ts nor Ti, UpdateParameters
			// keeps it after the request entries.
			Parameters = new ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
			};

			#endregion

			Init();
		}

		#endregion

		#region Методы взаимодействия с группами запросов

		/// <summary>
		/// Makes all three commands re-query CanExecute, so the menu items match the current
		/// request totals.
		/// </summary>
		public void UpdateRequestContextMenu()
		{
			AddRequestTsCommand.RaiseCanExecuteChanged();
			AddRequestTiCommand.RaiseCanExecuteChanged();
			RemoveRequestCommand.RaiseCanExecuteChanged();
		}

		#region Добавление запросов ТС

		public DelegateCommand AddRequestTsCommand { get; set; }

		public bool CanAddRequestTs()
		{
			// Counts the entries across all Ts requests; adding stays enabled while the total is
			// below 4096.
			var count = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList().Count;

			return count < 256 * 16;
		}

		#endregion

		#region Добавление запросов TI

		public DelegateCommand AddRequestTiCommand { get; set; }

		public bool CanAddRequestTi()
		{
			// The same check for Ti requests, with a limit of 2048.
			var count = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count;

			return count < 64 * 16 * 2;
		}

		#endregion

		private void AddRequest(Dnp3Request request)
		{
			RequestList.Add(request);

			// Renumbers every request by position, so Index stays consecutive from 1.
			foreach (var dnp3Request in RequestList)
			{
				dnp3Request.SetIndex(RequestList.IndexOf(dnp3Request));
			}
		}

		private void AddRequestFunction(Dnp3Request request)
		{
			AddRequest(request);
			// A new request has a stored count of zero, which reads as 1, so this creates one
			// entry; with the default StartAddress 1 it is named Name + " 01 (0x01)".
			request.UpdateParametersCount();
			UpdateParameters();
			UpdateRequestContextMenu();
		}


		#region Удаление запросов групп

		public DelegateCommand RemoveRequestCommand { get; set; }

		private bool CanRemoveRequestDevices()
		{
			return RequestList.Count >= 1;
		}

		private List<Dnp3Request> SortSelectRequestList(List<Dnp3Request> requestTsList)
		{
			// Returns the selected requests in RequestList order, dropping any that are not in it.
			return RequestList.Where(d => requestTsList.Contains(d)).ToList();
		}

		private List<Dnp3Request> _removeRequestList;
		private void RemoveRequestFunction()
		{
			// The command's sender is expected to be a list of selected items. Anything that is
			// not an IList ends the removal with no change, and Cast throws if the list holds
			// items that are not Dnp3Request.
			var itemsSelected = RemoveRequestCommand.sender as System.Collections.IList;

			if (itemsSelected == null)
			{
				return;
			}

			_removeRequestList = SortSelectRequestList(itemsSelected.Cast<Dnp3Request>().ToList());

			// The removed requests' entries leave the device only through the UpdateParameters
			// rebuild below.
			foreach (var request in _removeRequestList)
			{
				RequestList.Remove(request);
			}

			foreach (var dnp3Request in RequestList)
			{
				dnp3Request.SetIndex(RequestList.IndexOf(dnp3Request));
			}

			UpdateParameters();
			UpdateRequestContextMenu();
		}

		#endregion

		#endregion

		#region Обновление параметров из копирования

		public override void UpdateVersion()
		{
			OnPropertyChanged("EnableSynchVisibility");

			OnPropertyChanged("AsduVisibility");
			UpdatePort();
		}

		public override void CopyNumParameters(Device device)
		{
			// Only the Tu count is copied here; Ts and Ti counts come from the requests recreated
			// in CopySpecific.
			SetNumTuWithoutUpdate(device.NumTu);
		}

		public override void CopySpecific(Device device)
		{
			// The cast throws if the source is not a Dnp3Device. Copied requests are appended to
			// those already present rather than replacing them.
			var copyDev = (Dnp3Device)device;

			Dnp3ControlType = copyDev.Dnp3ControlType;

			foreach (var request in copyDev.RequestList)
			{
				// BaseType is either Ts or Ti, so exactly one of these branches runs for each
				// source request, recreating it with the matching type.
				if (request.IsDI)
				{
					var newRequest = new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ts, this, _viewModel);
					newRequest.Copy(request);
					AddRequest(newRequest);
				}

				if (request.IsAI)
				{
					var newRequest = new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ti, this, _viewModel);
					newRequest.Copy(request);
					AddRequest(newRequest);
				}
			}

			UpdateParameters();
			UpdateRequestContextMenu();
		}
		#endregion

		#region Обновление параметров

        public override void UpdateParameters()
        {
            // Keeps entries that are neither Ts nor Ti, such as the TsOprosa entry. The collection
            // is then rebuilt in a fixed order: all Ts request entries in request order, then all
            // Ti entries, then the kept ones.
            var otherParameters = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti).ToList();

            // Clearing keeps the same collection instance for bindings.
            Parameters.Clear();

            var tsParameters = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var tiParameters = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();

            foreach (var parameterAddress in tsParameters)
            {
                Parameters.Add(parameterAddress);
            }

            foreach (var parameterAddress in tiParameters)
            {
                Parameters.Add(parameterAddress);
            }

            foreach (var parameterAddress in otherParameters)
            {
                Parameters.Add(parameterAddress);
            }

            Init();

            // NumTs and NumTi mirror the rebuilt totals, so they follow the requests rather than
            // being set on their own.
            NumTs = (ushort)tsParameters.Count;
            NumTi = (ushort)tiParameters.Count;

            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
        }
        #endregion
    }
}
