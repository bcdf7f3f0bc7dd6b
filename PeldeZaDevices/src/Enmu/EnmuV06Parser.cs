/*
 * Converts polling-device settings between the heading-device model and its view models, adding
 * the internal device's test-mode flag to the inherited conversions. Model to view model runs the
 * base conversion first, then, for internal devices, copies the port's enableTestMode into
 * InternalTuType. View model to model picks one type-specific writer by device type. It then
 * writes the common parameters for every type except AdamIdmDevice.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;

namespace PeldeZa.Devices.Enmu
{
	public class EnmuV06Parser : EnmuV05Parser
	{
		#region Модели - Модели представлений

		//------------------------------------------------------------
		// Модель ====> Модель представления
		//------------------------------------------------------------
		public virtual void ModelToVModelDeviceInternal(ViewModel.InternalDevice device, Model.Theading_device heading_device)
		{
			// Needs heading_device.port to be non-null. VModelToModelDeviceInternal writes the
			// same field back, so a round trip keeps the flag unchanged.
			device.InternalTuType = heading_device.port.enableTestMode;
		}

		public override void ModelToVModelDeviceSpecific(Device device, Model.Theading_device heading_device)
		{
			// The base runs first, so the internal-device step below is applied after whatever the
			// base writes.
			base.ModelToVModelDeviceSpecific(device, heading_device);

			if (device.Type == TypePollingDeviceEnum.InternalDevice)
			{
				// The cast depends on Type matching the runtime class; a mismatch throws
				// InvalidCastException.
				ModelToVModelDeviceInternal((InternalDevice) device, heading_device);
			}
		}

		//------------------------------------------------------------
		// Модель представления ====> Модель
		//------------------------------------------------------------
		public virtual void VModelToModelDeviceInternal(Model.Theading_device heading_device, ViewModel.InternalDevice device)
		{
			heading_device.port.enableTestMode = device.InternalTuType;
		}

		public virtual void VModelToModelDeviceSpecificBase(Model.Theading_device heading_device, Device device)
		{
			// Only one branch runs per device. A type with no branch gets no type-specific write,
			// but VModelToModelDeviceSpecific still writes its parameters.
			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				// Goose devices need two writes: the subscriber settings and then its external
				// parameters.
				VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice) device);
				VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.ModbusIed)
			{
				VModelToModelDeviceModbusIed(heading_device, (ModbusDevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.A1800)
			{
				VModelToModelDeviceA1800(heading_device, (A1800Device) device);
			}
			else if (device.Type == TypePollingDeviceEnum.Sirius)
			{
				VModelToModelDeviceSirius(heading_device, (SiriusDevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
			{
				VModelToModelDevice_Iec101(heading_device, (Iec101Device) device);
			}
			else if (device.Type == TypePollingDeviceEnum.LogicDO)
			{
				VModelToModelDeviceLogicDO(heading_device, (LogicDODevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
			{
				VModelToModelDeviceIec103(heading_device, (Iec103Device) device);
			}
			else if (device.Type == TypePollingDeviceEnum.SumInternal)
			{
				VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.Ce6850m)
			{
				VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice) device);
			}
			else if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
			{
				VModelToModelDeviceInternalDI(heading_device, (InternalDIDevice) device);
			}
            else if (device.Type == TypePollingDeviceEnum.InternalDevice)
            {
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            }
		}

		public override void VModelToModelDeviceSpecific(Model.Theading_device heading_device, Device device)
		{
			VModelToModelDeviceSpecificBase(heading_device, device);
			// AdamIdmDevice is the only type whose common parameters are not written.
			if (device.Type != TypePollingDeviceEnum.AdamIdmDevice)
			{
				VModelToModelDeviceParameters(heading_device, device);
			}
		}

		#endregion
	}
}
