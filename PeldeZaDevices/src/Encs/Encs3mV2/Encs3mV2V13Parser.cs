/*
 * Adds V13 device conversions for the IEC 101 group-100 settings, the Sirius register order, and
 * the IEC 103 ASDU tables for discrete (Ts) and analog (Ti) points. ModelToVModelDeviceMain drives
 * the read direction step by step and finishes with UpdateParameters. VModelToModelDeviceSpecific
 * dispatches the type-specific write steps. The IEC 103 tables are stored as fixed 64-slot arrays
 * with a count. Ti points are stored as a 64-entry mask, which the read path turns back into
 * 1-based bit numbers.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
	public class Encs3mV2V13Parser : Encs3mV2V12Parser
	{
		public virtual void ModelToVModelDeviceIec101(Iec101Device Device, Theading_device heading_device)
		{
			Device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
			// The group is stored zero-based and shown one-based, so a stored 0 appears as group
			// 1.
			Device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
		}

		public virtual void ModelToVModelDeviceSirius(SiriusDevice Device, Theading_device heading_device)
		{
			// RegisterOrder has no field of its own and is kept in the port's ignorVLAN field,
			// which the write path fills back.
			Device.RegisterOrder = heading_device.port.ignorVLAN;
		}

		public virtual void ModelToVModelDeviceIec103AsduTsSetting(Iec103Device Device, Theading_device heading_device)
		{
			// The reCreate flag chooses between a fresh collection and clearing the existing one
			// in place.
			if (reCreate)
			{
				Device.ListAsduTs = new System.Collections.ObjectModel.ObservableCollection<Iec103AsduTs>();
			}
			else
			{
				Device.ListAsduTs.Clear();
			}
			// With no IEC 103 block, the null-conditional makes the comparison false and the list
			// stays empty. num_ASDU12 bounds the loop, so it must not exceed the number of entries
			// in ASDU103_1_2.
			for (int i = 0; i < heading_device.Iec103Device?.asduTsSettings.num_ASDU12; i++)
			{
				Iec103AsduTs asdu = new Iec103AsduTs(Device, _viewModel);
				asdu.AsduId = heading_device.Iec103Device.asduTsSettings.ASDU103_1_2[i].ASDU;
				asdu.Address = heading_device.Iec103Device.asduTsSettings.ASDU103_1_2[i].Adr_element;
				Device.ListAsduTs.Add(asdu);
			}
		}

		public virtual void ModelToVModelDeviceIec103AsduTiSetting(Iec103Device Device, Theading_device heading_device)
		{
			if (reCreate)
			{
				Device.ListAsduTi = new System.Collections.ObjectModel.ObservableCollection<Iec103AsduTi>();
			}
			else
			{
				Device.ListAsduTi.Clear();
			}
			for (int i = 0; i < heading_device.Iec103Device?.asduTiSettings.num_ASDU39; i++)
			{
				Iec103AsduTi asdu = new Iec103AsduTi(Device, _viewModel);
				TASDU_103_3_9 ti = heading_device.Iec103Device.asduTiSettings.ASDU103_3_9[i];
				asdu.AsduId = ti.ASDU;
				asdu.Address = ti.Adr_element;
				asdu.NumTi = ti.num_TI;
				// j holds the mask position found for an entry and is not reset between entries.
				byte j = 0;
				// For the l-th Ti entry, the mask is scanned for the l-th byte equal to 1, and
				// that position plus one becomes the bit number. For example, a mask with 1 at
				// positions 2 and 5 gives bits 3 and 6. If the mask has fewer such bytes than
				// there are entries, an entry repeats the previous bit, or gets 1 when none was
				// found yet.
				for (int l = 0; l < asdu.ListTi.Count; l++)
				{
					byte k = 0;
					for (byte m = 0; m < ti.mask.Count; m++)
					{
						if (ti.mask[m] == 1)
						{
							if (k == l)
							{
								j = m;
								break;
							}
							k++;
						}
					}
					asdu.ListTi[l].Bit = (byte)(j + 1);
				}
				Device.ListAsduTi.Add(asdu);
			}
		}

		public virtual void ModelToVModelDeviceIec103(Iec103Device device, Theading_device heading_device)
		{
			ModelToVModelDeviceIec103AsduTsSetting(device, heading_device);
			ModelToVModelDeviceIec103AsduTiSetting(device, heading_device);
		}

		/// <summary>
		/// The order matters: description and port fields come first, then type-specific data.
		/// UpdateParameters runs last so that it sees every field set.
		/// </summary>
		public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
		{
			ModelToVModelDeviceDescription(device, heading_device);
			ModelToVModelDevicePort(device, heading_device);
			ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
			ModelToVModelDeviceDisablePoll(device, heading_device);
			ModelToVModelDeviceEnable101(device, heading_device);
			ModelToVModelDeviceSynch(device, heading_device);
			ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
			ModelToVModelDeviceDisableTsOprosa(device, heading_device);
			// Here the call passes the general Device type; the cast in the Iec101 branch below
			// selects the Iec101Device overload declared in this class.
			ModelToVModelDeviceIec101(device, heading_device);
			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				ModelToVModelDeviceGooseSubscriber((GooseDevice)(object)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.ModbusIed)
			{
				ModelToVModelDeviceModbusIed((ModbusDevice)(object)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.A1800)
			{
				ModelToVModelDeviceA1800((A1800Device)(object)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Sirius)
			{
				ModelToVModelDeviceSirius((SiriusDevice)(object)device, heading_device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec101)
			{
				ModelToVModelDeviceIec101((Iec101Device)(object)device, heading_device);
			}
			ModelToVModelDeviceReserve(device, heading_device);
			// Parameter counts are read only for these four device types.
			if (device.Type == TypePollingDeviceEnum.Iec101 || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.ModbusIed || device.Type == TypePollingDeviceEnum.Goose)
			{
				ModelToVModelDeviceNumParameters(device, heading_device);
			}
			ModelToVModelDeviceStartAdrParameters(device, heading_device);
			// GOOSE devices take no IP address.
			if (device.Type != TypePollingDeviceEnum.Goose)
			{
				ModelToVModelDeviceIP(device, heading_device);
			}
			ModelToVModelDevicePassword(device, heading_device);
			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)(object)device, heading_device);
			}
			if (device.Type == TypePollingDeviceEnum.Iec103Ied)
			{
				ModelToVModelDeviceIec103((Iec103Device)(object)device, heading_device);
			}
			device.UpdateParameters();
		}

		public virtual void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
		{
			heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
			// Converts back to zero-based. A group number of 0 gives -1, which Convert.ToByte
			// rejects with OverflowException.
			heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
		}

		public virtual void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice Device)
		{
			heading_device.port.ignorVLAN = Device.RegisterOrder;
		}

		public virtual void VModelToModelDeviceIec103AsduTsSetting(Iec103Device device, Theading_device heading_device)
		{
			if (heading_device.Iec103Device == null)
			{
				heading_device.Iec103Device = new TIec103Device();
			}
			// The settings are rebuilt on each write, with fixed header and identifier values.
			heading_device.Iec103Device.asduTsSettings = new TASDU_103TC();
			heading_device.Iec103Device.asduTsSettings.zagolovok = 1380;
			heading_device.Iec103Device.asduTsSettings.identifikator = 5;
			// The count records the full list size, cast to byte.
			heading_device.Iec103Device.asduTsSettings.num_ASDU12 = (byte)device.ListAsduTs.Count;
			heading_device.Iec103Device.asduTsSettings.ASDU103_1_2 = new List<TASDU_103_1_2>();
			// The table always has 64 slots: list entries fill the first ones, the rest stay
			// default, and entries past the 64th are not written.
			for (int i = 0; i < 64; i++)
			{
				TASDU_103_1_2 asdu = new TASDU_103_1_2();
				if (i < device.ListAsduTs.Count)
				{
					Iec103AsduTs asduTs = device.ListAsduTs[i];
					asdu.ASDU = asduTs.AsduId;
					asdu.Adr_element = asduTs.Address;
				}
				heading_device.Iec103Device.asduTsSettings.ASDU103_1_2.Add(asdu);
			}
		}

		public virtual void VModelToModelDeviceIec103AsduTiSetting(Iec103Device device, Theading_device heading_device)
		{
			if (heading_device.Iec103Device == null)
			{
				heading_device.Iec103Device = new TIec103Device();
			}
			// Uses the same layout and fixed header values as the Ts table.
			heading_device.Iec103Device.asduTiSettings = new TASDU_103TI();
			heading_device.Iec103Device.asduTiSettings.zagolovok = 1380;
			heading_device.Iec103Device.asduTiSettings.identifikator = 5;
			heading_device.Iec103Device.asduTiSettings.num_ASDU39 = (byte)device.ListAsduTi.Count;
			heading_device.Iec103Device.asduTiSettings.ASDU103_3_9 = new List<TASDU_103_3_9>();
			for (int i = 0; i < 64; i++)
			{
				TASDU_103_3_9 asdu = new TASDU_103_3_9();
				if (i < device.ListAsduTi.Count)
				{
					Iec103AsduTi asduTs = device.ListAsduTi[i];
					asdu.ASDU = asduTs.AsduId;
					asdu.num_TI = (byte)asduTs.ListTi.Count;
					asdu.Adr_element = asduTs.Address;
					// Each used slot gets a 64-byte mask with a 1 at every chosen bit, the inverse
					// of the read path, so bits 3 and 6 set mask[2] and mask[5]. A Bit of 0 or
					// above 64 indexes outside the mask and throws ArgumentOutOfRangeException.
					asdu.mask = new List<byte>();
					for (int l = 0; l < 64; l++)
					{
						asdu.mask.Add(0);
					}
					for (int j = 0; j < asduTs.ListTi.Count; j++)
					{
						asdu.mask[asduTs.ListTi[j].Bit - 1] = 1;
					}
				}
				heading_device.Iec103Device.asduTiSettings.ASDU103_3_9.Add(asdu);
			}
		}

		public virtual void VModelToModelDeviceIec103(Theading_device heading_device, Iec103Device device)
		{
			VModelToModelDeviceIec103AsduTsSetting(device, heading_device);
			VModelToModelDeviceIec103AsduTiSetting(device, heading_device);
		}

		/// <summary>
		/// For GOOSE, the subscriber block is written before its external parameters, because the
		/// external-parameter step returns early without that block.
		/// </summary>
		public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
		{
			if (device.Type == TypePollingDeviceEnum.Goose)
			{
				VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)(object)device);
				VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)(object)device);
			}
			else if (device.Type == TypePollingDeviceEnum.ModbusIed)
			{
				VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)(object)device);
			}
			else if (device.Type == TypePollingDeviceEnum.A1800)
			{
				VModelToModelDeviceA1800(heading_device, (A1800Device)(object)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Sirius)
			{
				VModelToModelDeviceSirius(heading_device, (SiriusDevice)(object)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec101)
			{
				VModelToModelDevice_Iec101(heading_device, (Iec101Device)(object)device);
			}
			else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
			{
				VModelToModelDeviceIec103(heading_device, (Iec103Device)(object)device);
			}
			// The general parameter list is written for every type except IEC 101.
			if (device.Type != TypePollingDeviceEnum.Iec101)
			{
				VModelToModelDeviceParameters(heading_device, device);
			}
		}
	}
}
