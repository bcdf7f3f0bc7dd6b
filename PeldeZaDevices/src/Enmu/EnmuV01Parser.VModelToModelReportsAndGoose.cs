/*
 * Copies the IEC 61850 report and GOOSE publisher settings from the view model into the device
 * model. VModelToModelIec61850 replaces _model.Iec61850 and then fills it section by section. The
 * report and publisher steps each build a new list with one model item per view-model entry.
 * Logical-device and dataset references become byte indexes into the view model's lists, and 0 is
 * used when the item is not found. CreateNodes rebuilds the view model's node tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
	public partial class EnmuV01Parser : EnmuParser
	{
		public virtual void VModelToModelIec61850Report(TIec61850SettingsReport reportM, ViewModel.Iec61850.Report reportVM)
		{
			//Ld
			int indexLd = reportVM.ListLd.IndexOf(reportVM.Ld);
			// IndexOf gives -1 when Ld is not in ListLd, and that is stored as 0: Ld at position 2
			// stores 2, a missing Ld stores 0.
			reportM.Ld = (byte)(indexLd < 0 ? 0 : indexLd);
			//Ln
			if (reportVM.Ln != null)
			{
				// Ln and Ln_i are only written when an Ln is chosen; otherwise the new model
				// object keeps its defaults.
				reportM.Ln = (byte)reportVM.Ln?.LnType;
				reportM.Ln_i = (byte)reportVM.Ln.InstanceID;
			}
			reportM.IsBuffered = reportVM.IsBuffered;
			reportM.Name = reportVM.Name;
			reportM.RptID = reportVM.RptID;
			//DataSet
			reportM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet));
			//OptFlds
			reportM.OptFlds = new TIec61850SettingsOptFlds();
			// OptFlds are copied in full first, so the unbuffered override below can win over the
			// copied values.
			VModelToModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
			// Entry IDs and buffer overflow apply only to buffered reports, so both are cleared
			// for unbuffered ones whatever the view model holds.
			if (!reportVM.IsBuffered)
			{
				reportM.OptFlds.entryID = false;
				reportM.OptFlds.buffer_overflow = false;
			}
			//TrgOps
			reportM.TrgOps = new TIec61850SettingsTrgOps();
			VModelToModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
			reportM.ConfRev = reportVM.ConfRev;
			reportM.IntgPd = reportVM.IntgPd;
		}
		public virtual void VModelToModelIec61850Reports()
		{
			// A new list is made on each call, so reports mapped by an earlier call are dropped
			// rather than duplicated.
			_model!.Iec61850!.Reports = new List<TIec61850SettingsReport>();
			foreach (var reportVM in _viewModel!.Iec61850Model!.Reports.ListReports)
			{
				var reportM = new TIec61850SettingsReport();
				VModelToModelIec61850Report(reportM, reportVM);
				_model!.Iec61850!.Reports.Add(reportM);
			}
		}
		public virtual void VModelToModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, ViewModel.Iec61850.VLAN_TCI vlanVM)
		{
			vlanM.VID = vlanVM.VID;
			vlanM.CFI = vlanVM.CFI;
			vlanM.User_priority = vlanVM.User_priority;
		}
		public virtual void VModelToModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, ViewModel.Iec61850.DstAddress dstAddressVM)
		{
			dstAddressM.Addr = new List<byte>();
			// Only Octet5 and Octet6 are stored, so Addr always holds exactly two bytes.
			dstAddressM.Addr.Add(dstAddressVM.Octet5);
			dstAddressM.Addr.Add(dstAddressVM.Octet6);
			dstAddressM.VLAN = new TIec61850SettingsVlanTci();
			VModelToModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
			dstAddressM.APPID = dstAddressVM.APPID;
		}
		public virtual void VModelToModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, ViewModel.Iec61850.GoosePublisher gooseVM)
		{
			// A missing Ethernet port maps to index 0. Convert.ToByte throws if the port index is
			// outside 0 to 255.
			gooseM.EthIndex= (byte)(gooseVM.EthPort != null ? Convert.ToByte(gooseVM.EthPort.Index) : 0);
			//Ld
			int indexLd = gooseVM.ListLd.IndexOf(gooseVM.Ld);
			gooseM.Ld = (byte)(indexLd < 0 ? 0 : indexLd);
			//Ln
			gooseM.Ln = 2;
			// Together with Ln = 2 above, every publisher gets the same logical node and instance
			// 0, unlike reports, which take theirs from the view model.
			gooseM.Ln_i = 0;
			gooseM.Enable = gooseVM.Enable;
			gooseM.Name = gooseVM.Name;
			gooseM.GoID = gooseVM.GoID;
			// Same dataset rule as for reports: a dataset that is not in ListDataSets is stored as
			// index 0.
			gooseM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet));
			gooseM.ConfRev = gooseVM.ConfRev;
			gooseM.DstAddress = new TIec61850SettingsDstAddress();
			VModelToModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
		}
		public virtual void VModelToModelIec61850GoosePublishers()
		{
			// The publisher block and its GoCBs list are recreated, and the four timers are copied
			// before the control blocks.
			_model!.Iec61850!.GoosePublishers = new TIec61850SettingsGooosePublishers();
			_model.Iec61850.GoosePublishers.TimerT0 = _viewModel!.Iec61850Model!.GoosePublishers.T0;
			_model.Iec61850.GoosePublishers.TimerT1 = _viewModel!.Iec61850Model!.GoosePublishers.T1;
			_model.Iec61850.GoosePublishers.TimerT2 = _viewModel!.Iec61850Model!.GoosePublishers.T2;
			_model.Iec61850.GoosePublishers.TimerT3 = _viewModel!.Iec61850Model!.GoosePublishers.T3;
			_model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
			foreach (var goosePublisherVM in _viewModel!.Iec61850Model!.GoosePublishers.ListGoosePublishers)
			{
				var goosePublisherM = new TIec61850SettingsGooosePublisher();
				VModelToModelIec61850GooosePublisher(goosePublisherM, goosePublisherVM);
				_model!.Iec61850!.GoosePublishers.GoCBs.Add(goosePublisherM);
			}
		}

		/// <summary>
		/// Iec61850 has to be created before the section steps, because each of them writes into
		/// it.
		/// </summary>
		public virtual void VModelToModelIec61850()
		{
			_model.Iec61850 = new TIec61850Settings();
			VModelToModelIec61850Common();
			VModelToModelIec61850Mms();
			VModelToModelIec61850Model();
			VModelToModelIec61850DataSets();
			VModelToModelIec61850Reports();
			VModelToModelIec61850GoosePublishers();
		}

		public override void CreateNodes()
		{
			// The nodes are cleared first, so calling this again rebuilds the tree instead of
			// appending a second copy.
			_viewModel!.Nodes.Clear();
			_viewModel!.CreateNodes_Common();
			_viewModel!.CreateNodes_Network();
			_viewModel!.CreateNodes_RS485();
			_viewModel!.CreateNodes_Groups();
			_viewModel!.CreateNodes_Devices();
			_viewModel!.CreateNodes_Channels();
			_viewModel!.CreateNodes_Iec61850();
		}
	}
}
