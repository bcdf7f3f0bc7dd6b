/*
 * Converts the device configuration between the raw model and the editable view model, adding SNMP
 * trap settings to the inherited section steps. ModelToVModel and VModelToModel each run a fixed
 * sequence of section converters over the shared _model and _viewModel fields. The trap converters
 * copy each trap field by field in both directions. The reCreate flag decides whether
 * model-to-view-model steps build new view-model objects or refill the ones already there.
 */
using System;
using System.Collections.ObjectModel;
using Device = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using SnmpTrap = PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap;
using SnmpTrapSequence = PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrapSequence;

namespace PeldeZa.Devices.Encm.Encm3V5
{
	public class Encm3V5v05Parser : Encm3V5v04Parser
	{
		/// <summary>
		/// Each step reads _model and writes _viewModel, so both fields must be set first. Only the
		/// AVR step takes the passed view model, and the SNMP trap step runs last.
		/// </summary>
		public override void ModelToVModel(Encm3V5ViewModel viewModel)
		{
			ModelToVModelInfo();
			ModelToVModelGroups();
			ModelToVModelCommon();
			ModelToVModelNetWork();
			ModelToVModelUarts();
			ModelToVModelUdp();
			ModelToVModelNtp();
			ModelToVModelIec104();
			ModelToVModelChannels();
			ModelToVModelClients();
			ModelToVModelDevices();
			ModelToVModelDeviceParameters();
			ModelToVModelAvr(viewModel);
			ModelToVModelGprs();
			ModelToVModelSnmpTraps();
		}

		/// <summary>
		/// Rebuilds the model from _viewModel in this order. The SNMP trap step runs last and
		/// replaces the model's whole trap list.
		/// </summary>
		public override void VModelToModel(Encm3V5ViewModel viewModel)
		{
			VModelToModelVersion();			
			VModelToModelMyIP();
			VModelToModelGlobalEnableDisable();
			VModelToModelPassword();
			VModelToModelInfoString();
			VModelToModelEthernetDefine();
			VModelToModelRouting();
			VModelToModelIec104();
			VModelToModelTuWaitRingModem();
			VModelToModelEphemeralPort();			
			VModelToModelChannels();
			VModelToModelUarts();
			VModelToModelUdp();
			VModelToModelCommonAskTime();
			VModelToModelDevices();
			VModelToModelGroupTsOprosa();
			VModelToModelNtp();			
			VModelToModelParameters();
			VModelToModelGroups();
			VModelToModelAvr();
			VModelToModelCoeff();
			VModelToModelGprs();
			VModelToModelSnmpTraps();
		}

		#region SnmpTrap

		/// <summary>
		/// Model IP slot 0 is the Ethernet address and slot 1 is the 3G address, so the model list
		/// needs two entries. Without reCreate, the existing view-model address objects are
		/// refilled.
		/// </summary>
		public virtual void ModelToVModelSnmpTrap_Ip(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			if(reCreate)
				trapVM.IpEthernet = new IpAddress2();
			trapVM.IpEthernet.IPstring = trapM.IP[0].IPstring;
			if(reCreate)
				trapVM.Ip3g = new IpAddress2();
			trapVM.Ip3g.IPstring = trapM.IP[1].IPstring;
		}

		public virtual void ModelToVModelSnmpTrap_Broadcast(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			// A nonzero broadcast byte becomes true, and zero becomes false.
			trapVM.Broadcast = Convert.ToBoolean(trapM.broadcast);
		}

		public virtual void ModelToVModelSnmpTrap_Community(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapVM.Community = trapM.community;
		}

		public virtual void ModelToVModelSnmpTrap_SpecialCode(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapVM.SpecialCode = trapM.special_kod;
		}

		/// <summary>
		/// Joins the first id_len OID components with dots; for example, id_len 3 over 1, 3, 6
		/// gives "1.3.6". An id_len of 0 leaves an empty string.
		/// </summary>
		public virtual void ModelToVModelSnmpTrap_MibId(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapVM.MibId = string.Empty;
			for (var i = 0; i < trapM.enterprise_oid.id_len; i++)
			{
				trapVM.MibId += trapM.enterprise_oid.mib_id[i];
				if (i + 1 < trapM.enterprise_oid.id_len)
					trapVM.MibId += ".";
			}
		}

		/// <summary>
		/// The list is cleared even when reused, and parts whose object count is zero are dropped,
		/// so parts (5, 10) and (0, 0) yield one sequence.
		/// </summary>
		public virtual void ModelToVModelSnmpTrap_Sequences(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			if (reCreate)
				trapVM.ListSequences = new ObservableCollection<SnmpTrapSequence>();
			trapVM.ListSequences.Clear();
			for (var i = 0; i < trapM.Part_of_trap.Count; i++)
			{
				var seq = new SnmpTrapSequence();
				seq.Count = trapM.Part_of_trap[i].obj_count;
				seq.Seconds = trapM.Part_of_trap[i].second;
				if (seq.Count != 0)
					trapVM.ListSequences.Add(seq);
			}
		}

		public virtual void ModelToVModelSnmpTrap(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			ModelToVModelSnmpTrap_Ip(trapM, trapVM);
			ModelToVModelSnmpTrap_Broadcast(trapM, trapVM);
			ModelToVModelSnmpTrap_Community(trapM, trapVM);
			ModelToVModelSnmpTrap_SpecialCode(trapM, trapVM);
			ModelToVModelSnmpTrap_MibId(trapM, trapVM);
			ModelToVModelSnmpTrap_Sequences(trapM, trapVM);
		}

		/// <summary>
		/// The settings and list are built anew on reCreate or when missing. The list is then
		/// refilled with one view-model trap per model trap, numbered from 1.
		/// </summary>
		public virtual void ModelToVModelSnmpTraps()
		{
			if(reCreate || _viewModel.SnmpTrapsSettings == null)
			{
				_viewModel.SnmpTrapsSettings = new SnmpTrapsSettings();
				_viewModel.SnmpTrapsSettings.ListTrap = new ObservableCollection<SnmpTrap>();
			}
			_viewModel.SnmpTrapsSettings.ListTrap.Clear();
			for (var i = 0; i < _model.pnt_snmp_trap.Count; i++)
			{
				var trapVM = new PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap(i + 1);
				ModelToVModelSnmpTrap(_model.pnt_snmp_trap[i], trapVM);
				_viewModel.SnmpTrapsSettings.ListTrap.Add(trapVM);
			}
		}		

		/// <summary>
		/// Writes exactly two addresses, Ethernet first and 3G second, matching the layout read in
		/// ModelToVModelSnmpTrap_Ip.
		/// </summary>
		public virtual void VModelToModelSnmpTrap_Ip(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapM.IP = new System.Collections.Generic.List<IpAddress2>();
			trapM.IP.Add(new IpAddress2());
			trapM.IP.Add(new IpAddress2());
			trapM.IP[0].IPstring = trapVM.IpEthernet.IPstring;
			trapM.IP[1].IPstring = trapVM.Ip3g.IPstring;
		}

		public virtual void VModelToModelSnmpTrap_Broadcast(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			// true is stored as 1 and false as 0.
			trapM.broadcast = Convert.ToByte(trapVM.Broadcast);
		}

		public virtual void VModelToModelSnmpTrap_Community(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapM.community = trapVM.Community;
		}

		public virtual void VModelToModelSnmpTrap_SpecialCode(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapM.special_kod = trapVM.SpecialCode;
		}

		/// <summary>
		/// Splits the dotted OID, keeps at most 16 components, cuts each to its first five
		/// characters and stores the number masked to 16 bits. For example, "123456" becomes 12345,
		/// and "99999" becomes 99999 &amp; 0xFFFF = 34463. An empty or non-numeric component makes
		/// Convert.ToUInt32 throw a FormatException, while a null or empty MibId gives id_len 0.
		/// </summary>
		public virtual void VModelToModelSnmpTrap_MibId(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			var parts = new string[0];
			if (!String.IsNullOrEmpty(trapVM.MibId))
				parts = trapVM.MibId.Split('.');
			trapM.enterprise_oid = new TMIB_ID();
			trapM.enterprise_oid.id_len = parts.Length < 16 ? parts.Length : 16;
			trapM.enterprise_oid.mib_id = new System.Collections.Generic.List<ushort>();
			for(var i = 0; i < trapM.enterprise_oid.id_len; i++)
			{
				if (parts[i].Length > 5)
					parts[i] = parts[i].Substring(0, 5);
				trapM.enterprise_oid.mib_id.Add(Convert.ToUInt16(Convert.ToUInt32(parts[i]) & 0xFFFF));
			}
		}

		/// <summary>
		/// Copies every sequence, including those with zero counts; only the model-to-view-model
		/// direction drops them.
		/// </summary>
		public virtual void VModelToModelSnmpTrap_Sequences(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			trapM.Part_of_trap = new System.Collections.Generic.List<TPart_of_trap>();
			for (var i = 0; i < trapVM.ListSequences.Count; i++)
			{
				var partM = new TPart_of_trap();
				partM.obj_count = trapVM.ListSequences[i].Count;
				partM.second = trapVM.ListSequences[i].Seconds;
				trapM.Part_of_trap.Add(partM);
			}
		}


		public virtual void VModelToModelSnmpTrap(TSNMP_trap trapM, PeldeZa.Devices.Encm.Encm3V5.ViewModel.SnmpTrap trapVM)
		{
			VModelToModelSnmpTrap_Ip(trapM, trapVM);
			VModelToModelSnmpTrap_Broadcast(trapM, trapVM);
			VModelToModelSnmpTrap_Community(trapM, trapVM);
			VModelToModelSnmpTrap_SpecialCode(trapM, trapVM);
			VModelToModelSnmpTrap_MibId(trapM, trapVM);
			VModelToModelSnmpTrap_Sequences(trapM, trapVM);
		}

		/// <summary>
		/// Replaces the model's trap list. When the view model has no trap settings, a default set
		/// with one trap numbered 1 is created, so the model still gets one trap.
		/// </summary>
		public virtual void VModelToModelSnmpTraps()
		{
			_model.pnt_snmp_trap = new System.Collections.Generic.List<TSNMP_trap>();
			if(_viewModel.SnmpTrapsSettings == null)
			{
				_viewModel.SnmpTrapsSettings = new SnmpTrapsSettings();
				_viewModel.SnmpTrapsSettings.ListTrap.Add(new SnmpTrap(1));
			}
			for(var i = 0; i < _viewModel.SnmpTrapsSettings.ListTrap.Count; i++)
			{
				var trapM = new TSNMP_trap();
				VModelToModelSnmpTrap(trapM, _viewModel.SnmpTrapsSettings.ListTrap[i]);
				_model.pnt_snmp_trap.Add(trapM);
			}
		}

		#endregion
	}
}
