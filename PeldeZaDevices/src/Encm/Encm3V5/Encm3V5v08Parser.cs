/*
 * Converts a device between its settings record (Theading_device) and its editor object (Device),
 * in both directions, and adds Ethernet and Mercury20x handling on top of the v07 conversions.
 * When reading from the record, the Ethernet fields are applied to every Ethernet-port device
 * first. A type-specific reader is then chosen by device.Type. When writing,
 * VModelToModelDeviceMain builds a fresh port record and runs a fixed sequence of steps that fill
 * it, ending with the Ethernet and type-specific steps. The TCP port has no field of its own and
 * is carried in bytes 6 and 7 of the password list in both directions.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
	using System;
	using System.Linq;
	using System.Windows;
	using PeldeZa.Devices.Encm.Encm3V5.Model;
	using Devices.Encm.Encm3V5.ViewModel;

	public class Encm3V5v08Parser : Encm3V5v07Parser
	{
		#region Модель->вьюмодель
		public virtual void ModelToVModelDeviceEthernet(Device device, Theading_device heading_device)
		{
			// The IP is only overwritten when the record has one, so a device without an Ethernet
			// block keeps its current IP.
			if (heading_device.EthernetDevice?.IP?.IPstring != null)
			{
				device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
			}

			// The port is read as a UInt16 from password bytes 6 and 7, the same pair
			// VModelToModelDeviceEthernet writes with BitConverter.GetBytes. Both sides use the
			// machine byte order, so the value round-trips. With a list shorter than eight entries
			// the port keeps its current value.
			if (heading_device.password.Count >= 8)
			{
				device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
			}

			device.TcpRole = heading_device.port.server;
			// Any nonzero enableFastIP byte reads as true.
			device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);
		}

		public virtual void ModelToVModelDeviceMercurySinglePhase(Mercury20xDevice device, Theading_device heading_device)
		{
			// The meter address travels in the ConfRev field of the GOOSE subscriber block,
			// matching VModelToModelDeviceMercurySinglePhase.
			device.Address = heading_device.GooseSubscriber.ConfRev;
		}

		public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
		{
			// The Ethernet step runs before the type dispatch and applies to every type. The
			// dispatch below casts on device.Type, so the Type value must match the object's
			// runtime class. Types not listed here, SumInternal among them, get no specific
			// reading from this method.
			if (device.IsEthernetPort)
			{
				ModelToVModelDeviceEthernet(device, heading_device);
			}

			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
				ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.ModbusIed)
			{
				ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.A1800)
			{
				ModelToVModelDeviceA1800((A1800Device)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Sirius)
			{
				ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec101)
			{
				ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Internal)
			{
				ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
			{
				ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Ce6850m)
			{
				ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Mercury20x)
			{
				ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
			}
		}
		#endregion Модель->вьюмодель

		#region Вью модель->модель
		public virtual void VModelToModelDeviceEthernet(Theading_device heading_device, Device device)
		{
			if (heading_device.EthernetDevice == null)
			{
				heading_device.EthernetDevice = new TEthernetDevice();
			}
			// A new IpAddress2 is created on every call, so no earlier IP object in the record is
			// modified.
			heading_device.EthernetDevice.IP = new IpAddress2();
			heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

			heading_device.port.server = device.TcpRole;
			// The flag is always set to 1, whatever the device type.
			heading_device.port.overwrite_default_port = 1;
			heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);

			// Writing password[6] and [7] needs the list to have at least eight entries. On a
			// little-endian machine, port 502 (0x01F6) is stored as 0xF6 at index 6 and 0x01 at
			// index 7.
			if (device.IsEthernetPort)
			{
				heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
				heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
			}
		}

		public virtual void VModelToModelDeviceMercurySinglePhase(Theading_device heading_device, Mercury20xDevice device)
		{
			if (heading_device.GooseSubscriber == null)
			{
				heading_device.GooseSubscriber = new TGooseSubscriber();
			}

			heading_device.GooseSubscriber.ConfRev = device.Address;
		}

		public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
		{
			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
				VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.ModbusIed)
			{
				VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.A1800)
			{
				VModelToModelDeviceA1800(heading_device, (A1800Device)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Sirius)
			{
				VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec101)
			{
				VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Internal)
			{
				VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
			{
				VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
			}
			else if (device.Type == TypePollingDeviceEnum.SumInternal)
			{
				VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Ce6850m)
			{
				VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Mercury20x)
			{
				VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
			}

			// Every type except Iec101 has its parameters written after the type-specific step.
			if (device.Type !=  TypePollingDeviceEnum.Iec101)
			{
				VModelToModelDeviceParameters(heading_device, device);
			}
		}

		public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
		{
			// The port record is replaced here, so later steps such as Ethernet and Internal write
			// into this new TDevice and no earlier port settings carry over.
			heading_device.port = new TDevice();

			VModelToModelDeviceDescription(heading_device, device);
			VModelToModelDevicePort(heading_device, device);
			VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
			VModelToModelDeviceDisablePoll(heading_device, device);
			VModelToModelDeviceEnable101(heading_device, device);
			VModelToModelDeviceSynch(heading_device, device);
			VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
			VModelToModelDeviceDisableTsOprosa(heading_device, device);
			VModelToModelDeviceType(heading_device, device);
			VModelToModelDeviceIec101(heading_device, device);

			var viewModel = device;
			VModelToModelDeviceReserve(heading_device, device, viewModel);
			VModelToModelDeviceStartAdrParameters(heading_device, device, viewModel);
			VModelToModelDeviceNumParameters(heading_device, device, viewModel);
			// The password step comes before the Ethernet step, which writes the TCP port into
			// password indices 6 and 7.
			VModelToModelDevicePassword(heading_device, device);
			VModelToModelDeviceEthernet(heading_device, device);
			// The type-specific step runs last, after the common fields and the parameter ranges
			// have been set.
			VModelToModelDeviceSpecific(heading_device, device);
		}
		#endregion Вью модель->модель
	}
}
