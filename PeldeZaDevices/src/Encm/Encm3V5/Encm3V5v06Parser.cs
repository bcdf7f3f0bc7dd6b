/*
 * Adds the ENLZ synchronization flag to both conversion directions and forces the TS polling
 * disable flag on for certain device types. The flag is read into Common after the inherited
 * common steps. It is written into a freshly created EnableDisable block between the time and main
 * steps.
 */
using System;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using Common = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Common;
using Device = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device;
using TypePollingDeviceEnum = PeldeZa.Devices.Encm.Encm3V5.ViewModel.TypePollingDeviceEnum;

namespace PeldeZa.Devices.Encm.Encm3V5
{
	public class Encm3V5v06Parser : Encm3V5v05Parser
	{
		public virtual void ModelToVModelCommonSyncENLZ()
		{
			_viewModel.Common.SyncENLZ = Convert.ToBoolean(_model.EnableDisable.ENABLE_Synh_ENLZ);
		}

		public override void ModelToVModelCommon()
		{
			if (reCreate)
			{
				_viewModel.Common = new ViewModel.Common(_viewModel);
			}
			ModelToVModelCommonInfo();
			ModelToVModelCommonPassword();
			ModelToVModelCommonTimeSource();
			ModelToVModelCommonCommonAskTime();
			ModelToVModelCommonSyncENLZ();
		}

		public virtual void VModelToModelGlobalEnableDisableSynch()
		{
			_model.EnableDisable.ENABLE_Synh_ENLZ = Convert.ToByte(_viewModel.Common.SyncENLZ);
		}


		/// <summary>
		/// A new block is created first, so any enable/disable values set before this call are
		/// discarded and must be filled by the three steps that follow.
		/// </summary>
		public override void VModelToModelGlobalEnableDisable()
		{
			_model.EnableDisable = new TGlobalEnableDisable();
			VModelToModelGlobalEnableDisableTime();
			VModelToModelGlobalEnableDisableSynch();
			VModelToModelGlobalEnableDisableMain();
		}

		/// <summary>
		/// A1700, A1700T and SyredorDevice always get TC_opr_disable = 1, whatever DisableTsOprosa
		/// holds. Other types store the flag as 1 or 0.
		/// </summary>
		public override void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
		{
			switch (device.Type)
			{
				case TypePollingDeviceEnum.A1700:
				case TypePollingDeviceEnum.A1700T:
				case TypePollingDeviceEnum.SyredorDevice:
					heading_device.port.TC_opr_disable = 1;
					break;
				default:
					heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
					break;
			}
		}
	}
}
