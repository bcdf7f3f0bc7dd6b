/*
 * Copies settings from the view model into the device model. It fills the survey-group descriptor,
 * the two NTP entries and the address-conversion tables for Ts, TsOprosa, Ti, Tu and Sp
 * parameters. The Init methods must run before the per-device methods. They build the Tu and Sp
 * tables and the group and reserve lists pre-sized and filled with 255 or 65535 "unused" markers.
 * The per-device methods do not append to those tables; they overwrite slots indexed by a
 * parameter's RTU addresses, and out-of-range slots are skipped. Ts, TsOprosa and Ti parameters
 * are the exception: they are appended to their mask tables in parameter order. All methods share
 * state only through _model and _viewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Collections.ObjectModel;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
	public partial class Encs3mEXV01Parser : Encs3mEXParser
	{
		/// <summary>
		/// Takes the first group flagged IsTsOprosa; First throws if no group is flagged. Builds
		/// two periodic-algorithm entries, each with a 16-byte mask. Mask byte j is 1 when the j-th
		/// set item belongs to that algorithm. Example: set indexes [1, 2, 0] give algorithm 0 the
		/// mask 1,0,0,… and algorithm 1 the mask 0,1,0,…
		/// </summary>
		public virtual void VModelToModelGroupTsOprosa() {
			// Требуется найти только одну группу, которая помечена как ТС опроса
			var group = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList().First();

			_model.TC_opr_descriptor = new TTC_opr_descriptor();
			
			// Заполнение данных периодических алгоритмов
			_model.TC_opr_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();
			// Both entries are always added, even when fewer settings exist.
			for (int i = 0; i < 2; i++) {
				var periodicAlgoritm = new Tperiodic_algoritm();

				// If there is no setting for this algorithm, the entry is added with its default
				// time and mask.
				if (i < group.PeriodicAlgoritmSettings.Count) {
					periodicAlgoritm.time_transmit = group.PeriodicAlgoritmSettings[i].TimeTransmit;

					periodicAlgoritm.mask = new List<byte>();
					for (int j = 0; j < 16; j++) {
						// Masks are padded with zeros to exactly 16 bytes.
						if (j < group.PeriodicAlgoritmSet.Count) {
							// Если номер периодического алгоритма совпадает с индексом, то записываем 1 в маску
							periodicAlgoritm.mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[j].Index == i + 1));
						}
						else {
							periodicAlgoritm.mask.Add(0);
						}
					}
				}

				_model.TC_opr_descriptor.periodic_algoritm.Add(periodicAlgoritm);
			}

			// Заполнение данных для адаптивного и 100 алгоритмов
			_model.TC_opr_descriptor.mask_adaptive.Clear();
			_model.TC_opr_descriptor.mask100.Clear();
			// Both lists end with exactly 16 bytes. The adaptive mask stores 1 or 0, while mask100
			// stores the item's Index value itself, not a flag.
			for (int i = 0; i < 16; i++) {
				if (i < group.AdaptiveAlgoritmSet.Count) {
					_model.TC_opr_descriptor.mask_adaptive.Add(group.AdaptiveAlgoritmSet[i].Index > 0 ? (byte)1 : (byte)0);
				}
				else {
					_model.TC_opr_descriptor.mask_adaptive.Add(0);
				}

				if (i < group.Command100AlgoritmSet.Count) {
					_model.TC_opr_descriptor.mask100.Add(group.Command100AlgoritmSet[i].Index);
				}
				else {
					_model.TC_opr_descriptor.mask100.Add(0);
				}
			}
		}

		/// <summary>
		/// Always creates two NTP entries. Entries beyond the number of configured NTP settings
		/// stay at their defaults.
		/// </summary>
		public virtual void VModelToModelNtp() {
			_model.NTPs_adj = new List<NtpAdjustment>();
			for (int index = 0; index < 2; index++) {
				_model.NTPs_adj.Add(new NtpAdjustment());
				if (index < _viewModel.NtpSettings.Count) {
					_model.NTPs_adj[index].NTPEnableDisable = new TNTPEnableDisable();
					_model.NTPs_adj[index].NTPEnableDisable.Send_time_request = Convert.ToByte(_viewModel.NtpSettings[index].SendTimeRequest);
					_model.NTPs_adj[index].NTPEnableDisable.Receive_multicast_NTP_time = Convert.ToByte(_viewModel.NtpSettings[index].ReceiveMulticastNtpTime);
					// With no Ethernet port selected, the null index converts to 0.
					_model.NTPs_adj[index].NTPEnableDisable.Ethernet1Enabled = Convert.ToByte(_viewModel.NtpSettings[index].EthPort?.Index);
					// The custom-port flag is forced to 1, so the device uses NtpPort below
					// instead of its default port.
					_model.NTPs_adj[index].NTPEnableDisable.Overwrite_default_NTP_port = 1;
					// The same UTC shift from the common settings is written to both entries.
					_model.NTPs_adj[index].NTPEnableDisable.shift_from_UTC = _viewModel.Common.ShiftFromUtc;

					_model.NTPs_adj[index].NTP_multicast = new IpAddress2();
					_model.NTPs_adj[index].NTP_multicast.IPstring = _viewModel.NtpSettings[index].IpMulticast.IPstring;

					_model.NTPs_adj[index].MAC_multicast = new MAC_adr();
					_model.NTPs_adj[index].MAC_multicast.MACstring = _viewModel.NtpSettings[index].MacMulticast.MACstring;

					_model.NTPs_adj[index].time_to_send_time_request = _viewModel.NtpSettings[index].IntervalToSendTimeRequest;

					_model.NTPs_adj[index].NTP_server = new IpAddress2();
					_model.NTPs_adj[index].NTP_server.IPstring = _viewModel.NtpSettings[index].IpNtpServer.IPstring;

					_model.NTPs_adj[index].Overwrite_NTP_port = _viewModel.NtpSettings[index].NtpPort;
				}
			}
		}

		/// <summary>
		/// Appends one mask entry to convert_table. Each entry holds the parameter's first RTU
		/// address and a per-channel enable mask of channel_number bytes, with missing channels set
		/// to 0. AddressesRtu must have at least one element.
		/// </summary>
		public virtual void VModelToModelDeviceParameterMain(ParameterAddress parameter, Tconvert_table convert_table) {
			Tconvert_adress_mask convert_adress_mask = new Tconvert_adress_mask();
			//Индексы адресов у PeldeZa начинаются с 1, но у прибора 0. Т. е. адрес 0001 попадет в качестве 0 адреса в Encs
			convert_adress_mask.adress = parameter.AddressesRtu[0];
			convert_adress_mask.Mask.Clear();
			for (int index = 0; index < Encs3mEXConstants.channel_number; index++) {
				if (index < parameter.ChannelAddresses.Count) {
					convert_adress_mask.Mask.Add(Convert.ToByte(parameter.ChannelAddresses[index].Enable));
				}
				else {
					convert_adress_mask.Mask.Add(0);
				}
			}

			// Если все каналы на не используются, то указывается 65535 в качестве адреса
			if (convert_adress_mask.Mask.Where(a => a == 1).ToList().Count == 0) {
				convert_adress_mask.adress = 65535;
			}

			convert_table.convert_adress_mask.Add(convert_adress_mask);
		}

		/// <summary>
		/// The first RTU address is the slot in the reserve table, and the second RTU address is
		/// the value stored there. Example: AddressesRtu [5, 40] sets reserveTable[5] = 40, and [5]
		/// alone sets reserveTable[5] = 65535.
		/// </summary>
		public virtual void VModelToModelDeviceParameterAddressSecondSpecific(ParameterAddress parameter, List<ushort> reserveTable) {
			if (parameter.AddressesRtu[0] == 65535) {
				return;
			}

			// Таблица не рассчитана на определенный номер в таблице
			if (parameter.AddressesRtu[0] >= reserveTable.Count) {
				return;
			}

			reserveTable[parameter.AddressesRtu[0]] = parameter.AddressesRtu.Count > 1 ? parameter.AddressesRtu[1] : (ushort)65535;
		}
		
		/// <summary>
		/// Only Ts, TsOprosa and Ti parameters have reserve tables; other types are ignored.
		/// reserv_adress_TC is created by VModelToModelParametersInitAdditionalAddressingTs, which
		/// must run first.
		/// </summary>
		public virtual void VModelToModelDeviceParameterAddressSecond(ParameterAddress parameter) {
			switch (parameter.ParameterType) {
				case ParameterTypeEnum.Ts:
					VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC);
					return;

				case ParameterTypeEnum.TsOprosa:
					VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
					return;

				case ParameterTypeEnum.Ti:
					VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TI);
					return;
			}
		}

		/// <summary>
		/// The second step reads the parameter's own first RTU address, not the 65535 that the main
		/// step may have written into the table entry.
		/// </summary>
		public virtual void VModelToModelDeviceParameter(ParameterAddress parameter, Tconvert_table convert_table) {
			VModelToModelDeviceParameterMain(parameter, convert_table);
			VModelToModelDeviceParameterAddressSecond(parameter);
		}

		public virtual void VModelToModelDeviceParameters(Device device, ParameterTypeEnum type, Tconvert_table convert_table) {
			// Entries are appended in the order of device.Parameters, and only parameters marked
			// IsUse are included.
			var parameters = device.Parameters.Where(p => p.ParameterType == type).Where(p => p.IsUse).ToList();

			foreach (ParameterAddress parameter in parameters) {
				VModelToModelDeviceParameter(parameter, convert_table);
			}
		}

		/// <summary>
		/// Sends only the first used TsOprosa parameter to the main table, and none when the device
		/// disables TsOprosa. VModelToModelDeviceParametersAdditionalTsOprosa handles the rest.
		/// </summary>
		public virtual void VModelToModelDeviceParametersTsOprosa(Device device, Tconvert_table convert_table) {
			if (device.DisableTsOprosa) {
				return;
			}

			var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
			if (parameters.Count > 0) {
				VModelToModelDeviceParameter(parameters[0], convert_table);
			}
		}

		public virtual void VModelToModelDeviceParametersAdditionalTsOprosa(Device device, Tconvert_table convert_table) {
			var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
			if (parameters.Count > 0) {
				// Complements the method above. Example: with three used parameters, an enabled
				// device sends parameters 2 and 3 here, and a disabled device sends all three.
				foreach (ParameterAddress parameter in parameters.Skip(device.DisableTsOprosa ? 0 : 1)) {
					VModelToModelDeviceParameter(parameter, convert_table);
				}
			}
		}

		/// <summary>
		/// Writes the device index and parameter address into the slot at the first RTU address.
		/// Slots marked 65535 or past the table's end are left unchanged.
		/// </summary>
		public virtual void VModelToModelDeviceParametersTuParameterMain(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_TU> convert_adress) {
			if (parameter.AddressesRtu[0] == 65535) {
				return;
			}

			// Таблица не рассчитана на определенный номер в таблице
			if (parameter.AddressesRtu[0] >= convert_adress.Count) {
				return;
			}

			var convert_adress_TU = convert_adress[parameter.AddressesRtu[0]];
			convert_adress_TU.lokal_adr = device.DeviceIndex;
			convert_adress_TU.adress_TU = parameter.Address;
		}
		
		/// <summary>
		/// Does the same as the main step but with the second RTU address. It does nothing when the
		/// parameter has only one address.
		/// </summary>
		public virtual void VModelToModelDeviceParametersTuParameterAddressSecond(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_TU> convert_adress) {
			if (parameter.AddressesRtu.Count > 1) {
				if (parameter.AddressesRtu[1] == 65535) {
					return;
				}

				// Таблица не рассчитана на определенный номер в таблице
				if (parameter.AddressesRtu[1] >= convert_adress.Count) {
					return;
				}

				var convert_adress_TU = convert_adress[parameter.AddressesRtu[1]];
				convert_adress_TU.lokal_adr = device.DeviceIndex;
				convert_adress_TU.adress_TU = parameter.Address;
			}
		}
		
		public virtual void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddress parameter,
			ObservableCollection<Tconvert_adress_TU> convert_adress, ObservableCollection<Tconvert_adress_TU> reserve_convert_adress) {
			VModelToModelDeviceParametersTuParameterMain(device, parameter, convert_adress);
			VModelToModelDeviceParametersTuParameterAddressSecond(device, parameter, reserve_convert_adress);
		}

		/// <summary>
		/// table_index chooses which RTU address to use: 0 for the main table, 1 for the reserve
		/// table. If convert_adress is empty, Count - 1 is -1, so the bounds test fails and nothing
		/// is written.
		/// </summary>
		public virtual void VModelToModelDeviceParametersTuParameterAny(Device device, ParameterAddressTu parameter, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, byte table_index) {
			if (parameter.AddressesRtu.Count > table_index && parameter.AddressesRtu[table_index] <= convert_adress.Count - 1) {
				var addressRtu = parameter.AddressesRtu[table_index];
				if (addressRtu == 65535) {
					return;
				}

				var convert_adress_TU = convert_adress[addressRtu];
				// Overwrites the 255/65535 markers that
				// VModelToModelParametersInitBaseAddressingTu placed in this slot. Inverted is set
				// from the parameter as 0 or 1.
				convert_adress_TU.lokal_adr = (byte)device.DeviceIndex;
				convert_adress_TU.Time = parameter.Time;
				convert_adress_TU.Inverted = Convert.ToByte(parameter.Inverse);
				convert_adress_TU.adress_TU = parameter.Address;
			}
		}

		public virtual void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddressTu parameter,
			ObservableCollection<Tconvert_adress_TU_V2> convert_adress, ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress) {
			VModelToModelDeviceParametersTuParameterAny(device, parameter, convert_adress, 0);
			VModelToModelDeviceParametersTuParameterAny(device, parameter, reserve_convert_adress, 1);
		}

		/// <summary>
		/// Every Tu parameter is cast to ParameterAddressTuDouble; a different type throws. Unlike
		/// the Ts and Ti paths, IsUse is not checked. ListTu[0] fills the ON tables and ListTu[1]
		/// fills the OFF tables, each with its main and reserve table.
		/// </summary>
		public virtual void VModelToModelDeviceParametersTu(Device device) {
			var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
			foreach (ParameterAddressTuDouble parameter in parameters) {
				VModelToModelDeviceParametersTuParameter(device, parameter.ListTu[0],
					_model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
				VModelToModelDeviceParametersTuParameter(device, parameter.ListTu[1],
					_model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
			}
		}

		/// <summary>
		/// Uses the same slot rule as the Tu main step: the first RTU address picks the slot, and
		/// 65535 or out-of-range addresses are skipped.
		/// </summary>
		public virtual void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress) {
			if (parameter.AddressesRtu[0] == 65535) {
				return;
			}

			// Таблица не рассчитана на определенный номер в таблице
			if (parameter.AddressesRtu[0] >= convert_adress.Count) {
				return;
			}

			var convert_adress_SP = convert_adress[parameter.AddressesRtu[0]];
			convert_adress_SP.lokal_adr = device.DeviceIndex;
			convert_adress_SP.adress_TU = parameter.Address;
		}
		
		/// <summary>
		/// Writes the second RTU address into the reserve table when there is one.
		/// </summary>
		public virtual void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress) {
			if (parameter.AddressesRtu.Count > 1) {
				if (parameter.AddressesRtu[1] == 65535) {
					return;
				}

				// Таблица не рассчитана на определенный номер в таблице
				if (parameter.AddressesRtu[1] >= convert_adress.Count) {
					return;
				}

				var convert_adress_SP = convert_adress[parameter.AddressesRtu[1]];
				convert_adress_SP.lokal_adr = device.DeviceIndex;
				convert_adress_SP.adress_TU = parameter.Address;
			}
		}
		
		public virtual void VModelToModelDeviceParametersSpParameter(Device device, ParameterAddress parameter,
			ObservableCollection<Tconvert_adress_SP> convert_adress, ObservableCollection<Tconvert_adress_SP> reserve_convert_adress) {
			VModelToModelDeviceParametersSpParameterMain(device, parameter, convert_adress);
			VModelToModelDeviceParametersSpParameterAddressSecond(device, parameter, reserve_convert_adress);
		}

		/// <summary>
		/// Every Sp parameter is processed without an IsUse check. The reserve table comes from
		/// _model.convert_adress_table, which must already exist.
		/// </summary>
		public virtual void VModelToModelDeviceParametersSp(Device device, Tconvert_table_SP convert_table) {
			var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
			foreach (ParameterAddress parameter in parameters) {
				VModelToModelDeviceParametersSpParameter(device, parameter, convert_table.convert_adress_SP, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP);
			}
		}

		/// <summary>
		/// Stores a 1-based group number in each used parameter's slot. Example: a parameter in the
		/// third group with first RTU address 12 sets groups[12] = 3. A group missing from the list
		/// gives IndexOf -1, which is stored as 0. Slots that are never written keep the 255 set at
		/// init.
		/// </summary>
		public virtual void VModelToModelDeviceParameterGroup(Device device, ParameterTypeEnum type, List<byte> groups) {
			var parameters = device.Parameters.Where(p => p.ParameterType == type)
				.Where(p => p.IsUse)
				.ToList();

			foreach (ParameterAddress parameter in parameters) {
				if (parameter.AddressesRtu[0] != 65535 && parameter.AddressesRtu[0] < groups.Count) {
					// +1 т. к. индексы в PeldeZa начинаются с 0, а в Encs с 1
					groups[parameter.AddressesRtu[0]] = (byte)(_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) + 1);
				}
			}
		}
		
		/// <summary>
		/// Starts with an empty mask table. The group list is pre-sized to max_TC_parameters so
		/// that VModelToModelDeviceParameterGroup can write any slot by RTU address.
		/// </summary>
		public virtual void VModelToModelParametersInitBaseAddressingTs() {
			_model.convert_table_TC = new Tconvert_table();
			_model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();
			_model.groupTC_parameters = new List<byte>();
			for (int index = 0; index < Encs3mEXConstants.max_TC_parameters; index++) {
				// 255 - признак отключенного параметра
				_model.groupTC_parameters.Add(255);
			}
		}
		
		/// <summary>
		/// TsOprosa gets only a mask table; it has no group list.
		/// </summary>
		public virtual void VModelToModelParametersInitBaseAddressingTsOprosa() {
			_model.convert_table_TC_opr = new Tconvert_table();
			_model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
		}

		public virtual void VModelToModelParametersInitBaseAddressingTi() {
			_model.convert_table_TI = new Tconvert_table();
			_model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();
			_model.groupTI_parameters = new List<byte>();
			for (int index = 0; index < Encs3mEXConstants.max_TI_parameters; index++) {
				// 255 - признак отключенного параметра
				_model.groupTI_parameters.Add(255);
			}
		}

		/// <summary>
		/// Two separate loops create distinct slot objects for ON and OFF, so filling a slot in one
		/// table does not change the other. Inverted is left at its default here.
		/// </summary>
		public virtual void VModelToModelParametersInitBaseAddressingTu() {
			// Таблица должна содержать 2048 элементов
			// Таблица должна быть заполнена несуществующими адресами (65535)
			_model.convert_table_TU_ON = new Tconvert_table_TU_V2();
			_model.convert_table_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
			_model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
			_model.convert_table_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
			for (int index = 0; index < Encs3mEXConstants.max_TU_parameters; index++) {
				var convert_adress_TU = new Tconvert_adress_TU_V2();
				// 255 - признак отключенного параметра
				convert_adress_TU.lokal_adr = 255;
				convert_adress_TU.Time = 255;
				convert_adress_TU.adress_TU = 65535;
				_model.convert_table_TU_ON.convert_adress_TU.Add(convert_adress_TU);
			}
			for (int index = 0; index < Encs3mEXConstants.max_TU_parameters; index++) {
				var convert_adress_TU = new Tconvert_adress_TU_V2();
				// 255 - признак отключенного параметра
				convert_adress_TU.lokal_adr = 255;
				convert_adress_TU.Time = 255;
				convert_adress_TU.adress_TU = 65535;
				_model.convert_table_TU_OFF.convert_adress_TU.Add(convert_adress_TU);
			}
		}

		public virtual void VModelToModelParametersInitBaseAddressingSp() {
			// Таблица должна содержать 256 элементов
			// Таблица должна быть заполнена несуществующими адресами (65535)
			_model.convert_table_SP = new Tconvert_table_SP();
			_model.convert_table_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
			for (int index = 0; index < Encs3mEXConstants.max_SP_parameters; index++) {
				var convert_adress_SP = new Tconvert_adress_SP();
				// Sp marks an unused local address with 65535, where Tu uses 255.
				convert_adress_SP.lokal_adr = 65535;
				convert_adress_SP.adress_TU = 65535;
				_model.convert_table_SP.convert_adress_SP.Add(convert_adress_SP);
			}
		}

		/// <summary>
		/// Replaces all five base tables, discarding any data filled earlier, so it must run before
		/// the per-device methods.
		/// </summary>
		public virtual void VModelToModelParametersInitBaseAddressing() {
			VModelToModelParametersInitBaseAddressingTs();
			VModelToModelParametersInitBaseAddressingTsOprosa();
			VModelToModelParametersInitBaseAddressingTi();
			VModelToModelParametersInitBaseAddressingTu();
			VModelToModelParametersInitBaseAddressingSp();
		}

		/// <summary>
		/// Keeps an existing convert_adress_table so its other reserve tables survive. Only
		/// reserv_adress_TC is rebuilt, with max_TC_parameters entries of 65535, before
		/// VModelToModelDeviceParameterAddressSecondSpecific writes into it.
		/// </summary>
		public virtual void VModelToModelParametersInitAdditionalAddressingTs() {
			if (_model.convert_adress_table == null) {
				_model.convert_adress_table = new Tconvert_adress_table();
			}
			
			// Таблица должна быть заполнена несуществующими адресами (65535)
			_model.convert_adress_table.reserv_adress_TC = new List<ushort>();
			for (int index = 0; index < Encs3mEXConstants.max_TC_parameters; index++) {
				_model.convert_adress_table.reserv_adress_TC.Add(65535);
			}
		}
	}
}
