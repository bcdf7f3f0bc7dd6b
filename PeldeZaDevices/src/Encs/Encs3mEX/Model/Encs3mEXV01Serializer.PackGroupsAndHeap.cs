/*
 * Serialises the device model into the byte image `_bytes`. Most sections are fixed-size tables:
 * present entries are written in order and missing slots are filled with 0xFF, so each section
 * keeps its length whatever the model holds. Variable-length GOOSE records are added to
 * `_heapClass` and referred to by 16-bit values. `PackHeap` later copies that heap into `_bytes`,
 * so those records must be added before it runs. IEC 61850 strings go into a separate
 * `Iec61850.Heap`, and only their start positions are written into `_bytes` or the model heap.
 */
using System;
using PeldeZa.Devices.Bradalia.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using PeldeZa.Extensions;
using Es.Devices.Common;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;


namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{

	public partial class Encs3mEXV01Serializer: Encs3mEXSerializer
	{
		/// <summary>
		/// Writes exactly `max_TU_parameters` slots. Entries past that count are ignored. Each slot
		/// with no entry becomes four 0xFF bytes, which keeps later sections at fixed offsets.
		/// </summary>
		virtual public void PackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
		{
			for (int i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
			{
				if (convert_table_TU.convert_adress_TU.Count > i)
				{
					PackParameterTu(convert_table_TU.convert_adress_TU[i]);
				}
				else
				{
					_bytes.AddRangeMask(4, 0xff);
				}
			}
		}
		/// <summary>
		/// The ON table is written before the OFF table, and a reader relies on that order.
		/// </summary>
		virtual public void PackParametersTu()
		{
			DebugByteWriter(_bytes.Count, "PackParametersTu");
			PackParametersTu(_model.convert_table_TU_ON);
			PackParametersTu(_model.convert_table_TU_OFF);
		}

		/// <summary>
		/// A `lokal_adr` of 0xFFFF is written unchanged as a marker. Any other value is first
		/// converted by `PackLokalAdr`. The `adress_TU` bytes follow it.
		/// </summary>
		virtual public void PackParameterSp(Tconvert_adress_SP convert_adress)
		{
			_bytes.AddRange(BitConverter.GetBytes(convert_adress.lokal_adr == 0xffff ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr)));
			_bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
		}
		/// <summary>
		/// Same slot scheme as the TU tables: `max_SP_parameters` slots, with four 0xFF bytes for
		/// each slot that has no entry.
		/// </summary>
		virtual public void PackParametersSp(Tconvert_table_SP convert_table)
		{
			for (int i = 0; i < Encs3mEXConstants.max_SP_parameters; i++)
			{
				if (convert_table.convert_adress_SP.Count > i)
				{
					PackParameterSp(convert_table.convert_adress_SP[i]);
				}
				else
				{
					_bytes.AddRangeMask(4, 0xff);
				}
			}
		}
		virtual public void PackParametersSp()
		{
			DebugByteWriter(_bytes.Count, "PackParametersSp");
			PackParametersSp(_model.convert_table_SP);
		}

		/// <summary>
		/// Folds the first 16 entries of `Mask` into one 16-bit word, with entry i landing at bit
		/// i. For example, {1,0,1,0,…} gives 5. A list shorter than 16 throws at the indexer, and
		/// each entry is expected to be 0 or 1.
		/// </summary>
		virtual public void PackChannelMask(List<byte> Mask)
		{
			UInt16 mask = 0;
			for (int i = 0; i < 16; i++)
				mask += Convert.ToUInt16(Mask[i] << i);
			_bytes.AddRange(BitConverter.GetBytes(mask));
		}

		/// <summary>
		/// Writes one byte per TI slot up to `max_TI_parameters`, and 0xFF where the model list is
		/// shorter.
		/// </summary>
		virtual public void PackGroupTiParameters()
		{
			DebugByteWriter(_bytes.Count, "PackGroupTiParameters");
			for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
			{
				if (_model.groupTI_parameters.Count > i)
				{
					_bytes.Add(_model.groupTI_parameters[i]);
				}
				else
				{
					_bytes.AddRangeMask(1, 0xff);
				}
			}
		}
		/// <summary>
		/// Despite the Ts name, this method reads the TC list and uses the TC slot count.
		/// </summary>
		virtual public void PackGroupTsParameters()
		{
			DebugByteWriter(_bytes.Count, "PackGroupTsParameters");
			for (int i = 0; i < Encs3mEXConstants.max_TC_parameters; i++)
			{
				if (_model.groupTC_parameters.Count > i)
				{
					_bytes.Add(_model.groupTC_parameters[i]);
				}
				else
				{
					_bytes.AddRangeMask(1, 0xff);
				}
			}
		}

		virtual public void PackGroupFloatForEveryoneParam(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.float_for_everyone_param << 7);
		}
		virtual public void PackGroupFloat(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.float_ << 8);
		}
		/// <summary>
		/// Builds the first descriptor word bit by bit: type at bit 0, sign at 2,
		/// use_float_to_transmit at 3, not_copmress_algoritm at 4, use_2bit_TC at 5, gruop_in_use
		/// at 6, float_for_everyone_param at 7 and float_ at 8. The parts are joined by addition,
		/// not OR, so each field must stay inside its own bits. Otherwise it carries into the next
		/// field.
		/// </summary>
		virtual public void PackGroupFirstUshort(TGroup_descriptor group_descriptor)
		{
			ushort value = 0;

			PackGroupType(group_descriptor, ref value);
			PackGroupSign(group_descriptor, ref value);
			PackGroupUseFloatToTransmit(group_descriptor, ref value);
			PackGroupNotCopmressAlgoritm(group_descriptor, ref value);
			PackGroupUse2BitTs(group_descriptor, ref value);
			PackGroupGroupInUse(group_descriptor, ref value);
			PackGroupFloatForEveryoneParam(group_descriptor, ref value);
			PackGroupFloat(group_descriptor, ref value);

			_bytes.AddRange(BitConverter.GetBytes(value));
		}
		virtual public void PackGroupType(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.type);
		}
		virtual public void PackGroupSign(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.sign << 2);
		}
		virtual public void PackGroupUseFloatToTransmit(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.use_float_to_transmit << 3);
		}
		virtual public void PackGroupNotCopmressAlgoritm(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.not_copmress_algoritm << 4);
		}
		virtual public void PackGroupUse2BitTs(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.use_2bit_TC << 5);
		}
		virtual public void PackGroupGroupInUse(TGroup_descriptor group_descriptor, ref ushort value)
		{
			value += Convert.ToUInt16(group_descriptor.gruop_in_use << 6);
		}

		/// <summary>
		/// Same 16-entry folding as `PackChannelMask`. It is used for every mask inside a group
		/// descriptor.
		/// </summary>
		virtual public void PackGroupMask(List<byte> Mask)
		{
			UInt16 mask = 0;
			for (int i = 0; i < 16; i++)
				mask += Convert.ToUInt16(Mask[i] << i);
			_bytes.AddRange(BitConverter.GetBytes(mask));
		}

		/// <summary>
		/// Packs three flags into one byte: absolute at bit 0, relative at bit 1 and limit at bit
		/// 2. All three set gives 7.
		/// </summary>
		virtual public void PackGroupAdaptiveAlgoritmFirstByte(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			byte @byte = 0;
			@byte += Convert.ToByte(adaptive.absolut_adaptiv_algoritm);
			@byte += Convert.ToByte(adaptive.relative_adaptiv_algoritm << 1);
			@byte += Convert.ToByte(adaptive.limit_adaptiv_algoritm << 2);
			_bytes.Add(@byte);
		}
		/// <summary>
		/// When `float_` is 0 the `_l` value is written, and any other value picks `_f`. The three
		/// methods below make the same choice, so all four thresholds of one algorithm share a
		/// representation.
		/// </summary>
		virtual public void PackGroupAdaptiveAlgoritmDeltaAbsolute(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			if (group_descriptor.float_ == 0)
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_l));
			}
			else
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_f));
			}
		}
		virtual public void PackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			if (group_descriptor.float_ == 0)
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_l));
			}
			else
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_f));
			}
		}
		virtual public void PackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			if (group_descriptor.float_ == 0)
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_l));
			}
			else
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_f));
			}
		}
		virtual public void PackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			if (group_descriptor.float_ == 0)
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_l));
			}
			else
			{
				_bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_f));
			}
		}
		/// <summary>
		/// Writes one block: flag byte, three zero pad bytes, four thresholds, a 2-byte mask and
		/// two zero pad bytes. The pad bytes keep the block's fixed length and must stay in place.
		/// </summary>
		virtual public void PackGroupAdaptiveAlgoritm(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
		{
			PackGroupAdaptiveAlgoritmFirstByte(group_descriptor, adaptive);
			_bytes.AddRangeMask(3, 0x00);
			PackGroupAdaptiveAlgoritmDeltaAbsolute(group_descriptor, adaptive);
			PackGroupAdaptiveAlgoritmDeltaRelative(group_descriptor, adaptive);
			PackGroupAdaptiveAlgoritmUpperBound(group_descriptor, adaptive);
			PackGroupAdaptiveAlgoritmLowerBound(group_descriptor, adaptive);
			PackGroupMask(adaptive.mask);
			_bytes.AddRangeMask(2, 0x00);
		}
		/// <summary>
		/// Always writes two blocks, so `adaptive_algoritm` needs at least two entries.
		/// </summary>
		virtual public void PackGroupAdaptiveAlgoritms(TGroup_descriptor group_descriptor)
		{
			for (int i = 0; i < 2; i++)
			{
				PackGroupAdaptiveAlgoritm(group_descriptor, group_descriptor.adaptive_algoritm[i]);
			}
		}
		/// <summary>
		/// Writes two periodic entries, each a `time_transmit` value followed by its 2-byte mask.
		/// </summary>
		virtual public void PackGroupPeriodicAlgoritms(TGroup_descriptor group_descriptor)
		{
			for (int i = 0; i < 2; i++)
			{
				_bytes.AddRange(BitConverter.GetBytes(group_descriptor.periodic_algoritm[i].time_transmit));
				PackGroupMask(group_descriptor.periodic_algoritm[i].mask);
			}
		}

		/// <summary>
		/// Always writes 5 bytes. When the group type is 0 they are all zero and `TI` is never
		/// indexed, so the list may then be shorter than 5.
		/// </summary>
		virtual public void PackGroupTIArray(TGroup_descriptor group_descriptor, List<byte> TI)
		{
			for (int i = 0; i < 5; i++)
			{
				_bytes.Add((group_descriptor.type == 0) ? (byte)0x00 : TI[i]);
			}
		}
		/// <summary>
		/// Each of the two channels takes 8 bytes: 5 TI bytes, one zero pad byte and a 2-byte mask.
		/// </summary>
		virtual public void PackGroupChannelTI(TGroup_descriptor group)
		{
			for (int i = 0; i < 2; i++)
			{
				PackGroupTIArray(group, group.chanel_TI[i].TelemetryInfo);
				_bytes.AddRangeMask(1, 0x00);
				PackGroupMask(group.chanel_TI[i].Mask);
			}
		}
		virtual public void PackGroupTI(TGroup_descriptor group_descriptor)
		{
			PackGroupTIArray(group_descriptor, group_descriptor.InformationIndices);
		}
		virtual public void PackGroupK(TGroup_descriptor group_descriptor)
		{
			_bytes.AddRange(BitConverter.GetBytes(group_descriptor.Coefficient));
		}

		virtual public void PackGroupStringGroupDescriptor(TGroup_descriptor group_descriptor)
		{
			_bytes.AddRange(StringHelper.GetBytes(group_descriptor.string_group_descriptor, 16));
		}
		/// <summary>
		/// The call order here is the on-device field layout. Reordering or resizing any step
		/// shifts every later field of the descriptor.
		/// </summary>
		virtual public void PackGroup(TGroup_descriptor group_descriptor)
		{
			PackGroupFirstUshort(group_descriptor);
			// Two zero bytes pad the first word out to four bytes.
			_bytes.AddRangeMask(2, 0x00);

			PackGroupAdaptiveAlgoritms(group_descriptor);
			PackGroupPeriodicAlgoritms(group_descriptor);
			PackGroupChannelTI(group_descriptor);
			PackGroupTI(group_descriptor);

			_bytes.AddRangeMask(1, 0x00);

			PackGroupMask(group_descriptor.mask_background);
			PackGroupMask(group_descriptor.mask100);
			PackGroupMask(group_descriptor.mask101);
			PackGroupK(group_descriptor);
			PackGroupStringGroupDescriptor(group_descriptor);
		}

		/// <summary>
		/// Always writes 128 group slots, and descriptors past the 128th are not written. An empty
		/// slot is `TGroup_descriptor_length(Version)` bytes of 0xFF, so a packed group is expected
		/// to take that same length for later slots to line up.
		/// </summary>
		virtual public void PackGroups()
		{
			DebugByteWriter(_bytes.Count, "PackGroups");
			for (int i = 0; i < 128; i++)
			{
				if (i < _model.Group_descriptor.Count)
				{
					PackGroup(_model.Group_descriptor[i]);
				}
				else
				{
					_bytes.AddRangeMask(Encs3mEXConstants.TGroup_descriptor_length(Version), 0xff);
				}
			}
		}

		/// <summary>
		/// Writes `max` two-byte addresses, using 0xFFFF for each index past the end of the list.
		/// The debug marker is logged on every call, so it appears once per table.
		/// </summary>
		virtual public void PackReserveParametersAdressing(Int16 max, List<UInt16> reserv_adress)
		{
			DebugByteWriter(_bytes.Count, "PackReserveParametersAdressing");
			for (int i = 0; i < max; i++)
			{
				if (reserv_adress.Count > i)
				{
					_bytes.AddRange(BitConverter.GetBytes(reserv_adress[i]));
				}
				else
				{
					_bytes.AddRangeMask(2, 0xff);
				}
			}
		}
		virtual public void PackReserveParametersAdressingTu()
		{
			PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
			PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
		}
		virtual public void PackReserveParametersAdressingSp()
		{
			PackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
		}
		/// <summary>
		/// The table order is TI (8192), TC (4096), TC_opr (1024), then the reserve TU ON/OFF and
		/// SP tables. The TU and SP tables reuse the main packers, so their slot counts match the
		/// primary tables.
		/// </summary>
		virtual public void PackReserveParametersAdressing()
		{
			PackReserveParametersAdressing(8192, _model.convert_adress_table.reserv_adress_TI);
			PackReserveParametersAdressing(4096, _model.convert_adress_table.reserv_adress_TC);
			PackReserveParametersAdressing(1024, _model.convert_adress_table.reserv_adress_TC_opr);
			PackReserveParametersAdressingTu();
			PackReserveParametersAdressingSp();
		}

		/// <summary>
		/// First writes one coefficient index byte per TI slot, padded with 0xFF.
		/// </summary>
		virtual public void PackCoeff()
		{
			DebugByteWriter(_bytes.Count, "PackCoeff");
			for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
			{
				if (i < _model.indexKoeff_TI_parameters.Count)
				{
					_bytes.Add(_model.indexKoeff_TI_parameters[i]);
				}
				else
				{
					_bytes.AddRangeMask(1, 0xff);
				}
			}
			// Then writes `koeffCount` coefficient slots, each four 0xFF bytes when no value
			// exists.
			for (int i = 0; i < Encs3mEXConstants.koeffCount; i++)
			{
				if (i < _model.Koeff.Count)
				{
					_bytes.AddRange(BitConverter.GetBytes(_model.Koeff[i]));
				}
				else
				{
					_bytes.AddRangeMask(4, 0xff);
				}
			}
		}

		/// <summary>
		/// Creates a GOOSE string record holding the Windows-1251 bytes plus a terminating zero. A
		/// null or empty string becomes a single zero byte. It returns the 16-bit value that
		/// `AddHeap` gives for the record.
		/// </summary>
		virtual public UInt16 PackHeapGooseString(string str)
		{
			HeapStructure heapGooseString = new HeapStructure((byte)GooseSubscriberId.GooseString);
			heapGooseString.data.AddRange(Encoding.GetEncoding(1251).GetBytes(string.IsNullOrEmpty(str) ? "" : str));
			heapGooseString.data.Add(0);
			return _heapClass.AddHeap(heapGooseString);
		}

		/// <summary>
		/// Writes five 16-bit string references in a fixed order, for 10 bytes in all. Each string
		/// is added to the heap while this runs, so the strings enter the heap before the
		/// subscriber record that points at them.
		/// </summary>
		virtual public void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
		{
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.IedName)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.LogicalDeviceName)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GooseId)));
		}
		/// <summary>
		/// The subscriber record is handed to `AddHeap` only after its data is complete, including
		/// the string references.
		/// </summary>
		virtual public UInt16 PackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
		{
			HeapStructure heapGooseSubscriber = new HeapStructure((byte)GooseSubscriberId.GooseSubscriber);
			PackGooseSubscriber(heapGooseSubscriber, gooseSubscriber);
			return _heapClass.AddHeap(heapGooseSubscriber);
		}

		/// <summary>
		/// An SPS entry carries only the structure index, followed by two zero bytes to fill the
		/// three-byte payload.
		/// </summary>
		virtual public List<byte> PackGooseSubscriberExternalDI_SPS(TExternalParameter extDI)
		{
			List<byte> bytes = new List<byte>();
			bytes.Add(extDI.Structure_DataSetParameterIndex);
			bytes.Add(0x00);
			bytes.Add(0x00);
			return bytes;
		}

		virtual public List<byte> PackGooseSubscriberExternalDI_DPC(TExternalParameter extDI)
		{
			List<byte> bytes = new List<byte>();
			bytes.Add(extDI.Structure_DataSetParameterIndex);
			bytes.Add(0x00);
			bytes.Add(0x00);
			return bytes;
		}

		/// <summary>
		/// Sqt fills all three payload bytes with the stVal, q and t dataset indices, in that
		/// order.
		/// </summary>
		virtual public List<byte> PackGooseSubscriberExternalDI_Sqt(TExternalParameter extDI)
		{
			List<byte> bytes = new List<byte>();
			bytes.Add(extDI.StVal_DataSetParameterIndex);
			bytes.Add(extDI.q_DataSetParameterIndex);
			bytes.Add(extDI.t_DataSetParameterIndex);
			return bytes;
		}

		/// <summary>
		/// Every entry is 4 bytes: the Id byte plus a 3-byte payload chosen by that Id.
		/// </summary>
		virtual public List<byte> PackGooseSubscriberExternalDI(TExternalParameter extDI)
		{
			List<byte> bytes = new List<byte>();
			bytes.Add(extDI.Id);
			switch ((IdExternalParameter)extDI.Id)
			{
				case IdExternalParameter.idExtDi_SPS:
					bytes.AddRange(PackGooseSubscriberExternalDI_SPS(extDI));
					break;
				case IdExternalParameter.idExtDi_DPC:
					bytes.AddRange(PackGooseSubscriberExternalDI_DPC(extDI));
					break;
				case IdExternalParameter.idExtDi_Sqt:
					bytes.AddRange(PackGooseSubscriberExternalDI_Sqt(extDI));
					break;
				// An unrecognised Id still gets three 0xFF bytes, so the entry keeps its 4-byte
				// size.
				default:
					bytes.AddRangeMask(3, 0xff);
					break;
			}
			return bytes;
		}


		/// <summary>
		/// Concatenates one 4-byte entry per external DI into a single record. An empty list yields
		/// a record with no data bytes.
		/// </summary>
		virtual public UInt16 PackHeapGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber)
		{
			HeapStructure heapGooseSubscriberDI = new HeapStructure((byte)GooseSubscriberId.ExternalParameter);
			foreach (var item in gooseSubscriber.ExternalDI)
			{
				heapGooseSubscriberDI.data.AddRange(PackGooseSubscriberExternalDI(item));
			}
			return _heapClass.AddHeap(heapGooseSubscriberDI);
		}

		/// <summary>
		/// Appends each device description directly to `_model.heap`, after the records copied from
		/// `_heapClass`.
		/// </summary>
		virtual public void PackHeapDeviceDescriptions()
		{
			foreach (var item in _model.heading_devices)
			{
				if (string.IsNullOrEmpty(item.Description))
				{
					_model.heap.Add(0x00);
				}
				else
				{
					// Descriptions are cut to 16 encoded bytes. Windows-1251 uses one byte per
					// character, so `Length` matches the byte count.
					_model.heap.AddRange(Encoding.GetEncoding(1251).GetBytes(item.Description).Take(16));
					// The terminating zero is added only for descriptions under 16 characters. For
					// example, "Pump" takes 5 bytes, while a 20-character text takes exactly 16
					// bytes with no zero.
					if (item.Description.Length < 16)
					{
						_model.heap.Add(0x00);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the heap from scratch and places it at `HeapOffset`. If `_bytes` already
		/// extends past `HeapOffset`, nothing is padded and the heap starts at the current end.
		/// </summary>
		virtual public void PackHeap()
		{
			// Clearing first lets repeated calls start from an empty heap.
			_model.heap.Clear();
			_model.heap.AddRange(_heapClass.GetBytes());
			PackHeapDeviceDescriptions();
			// The heap is written at HeapOffset; the space up to it is reserved (0xFF).
			if (_bytes.Count < HeapOffset)
				_bytes.AddRangeMask(HeapOffset - _bytes.Count, 0xff);
			// A shorter heap is written whole and then padded with 0xFF to exactly
			// `max_heap_length(Version)`, so the image size does not depend on the heap's content.
			if (_model.heap.Count < Encs3mEXConstants.max_heap_length(Version))
			{
				_bytes.AddRange(_model.heap.ToArray());
				_bytes.AddRangeMask((Encs3mEXConstants.max_heap_length(Version) - _model.heap.Count), 0xff);
			}
			else
			{
				// An oversized heap is cut to the maximum length and a warning says that not all
				// settings fit. A heap of exactly the maximum length also takes this branch.
				_bytes.AddRange(_model.heap.Take(Encs3mEXConstants.max_heap_length(Version)).ToArray());
				MessageBox.Show("Не все настройки влезают, часть из них будут утеряны.");
			}
		}

		/// <summary>
		/// Measures how many bytes were packed since `startCount`, then drops them. `_bytes` is
		/// replaced with a new list holding only the first `startCount` bytes.
		/// </summary>
		virtual public int GetSettingsLength(int startCount)
		{
			int lengthSettings = _bytes.Count - startCount;
			_bytes = _bytes.Take(startCount).ToList();
			return lengthSettings;
		}

		/// <summary>
		/// Appends a zero-terminated Windows-1251 string to the IEC 61850 heap, creating the heap
		/// on first use. It returns where the string starts: a heap of 10 bytes given "AB" returns
		/// 10 and grows to 13. A position above 65535 wraps in the cast.
		/// </summary>
		virtual public UInt16 SetStringToHeapIec61850(string str)
		{
			if (_model.Iec61850.Heap == null)
			{
				_model.Iec61850.Heap = new List<byte>();
			}
			if (string.IsNullOrEmpty(str)) str = string.Empty;
			byte[] hw = Encoding.GetEncoding(1251).GetBytes(str);
			int heapPos = _model.Iec61850.Heap.Count;

			DebugByteReaderHeap(_iec61850heapStartOffset, heapPos, "SetStringToHeapIec61850 - " + str);

			_model.Iec61850.Heap.AddRange(Encoding.GetEncoding(1251).GetBytes(str));
			_model.Iec61850.Heap.Add(0x00);
			return (UInt16)heapPos;
		}

		virtual public void PackIec61850CommonIedName()
		{
			_bytes.AddRange(BitConverter.GetBytes(
				SetStringToHeapIec61850(_model.Iec61850.Common.IedName)
				));
		}

		virtual public void PackIec61850CommonApName()
		{
			_bytes.AddRange(BitConverter.GetBytes(
				SetStringToHeapIec61850(_model.Iec61850.Common.ApName)
				));
		}

		virtual public void PackIec61850CommonMode()
		{
			_bytes.Add(_model.Iec61850.Common.Mode);
		}

		/// <summary>
		/// Writes an 8-byte block: the IedName reference, the ApName reference, the Mode byte and
		/// three reserved zero bytes.
		/// </summary>
		virtual public void PackIec61850Common()
		{
			// The logged position is offset by `IEC61850_MAX_HEAP` for the firmware version read
			// from `deviceInfo`.
			DebugByteWriter(Encs3mEXConstants.IEC61850_MAX_HEAP((Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka) + _bytes.Count, "PackIec61850Common");
			PackIec61850CommonIedName();
			PackIec61850CommonApName();
			PackIec61850CommonMode();
			_bytes.AddRangeMask(3, 0x00); //Резерв
		}

		virtual public void PackIec61850MmsPSelector()
		{
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.P_Selector));
		}

		virtual public void PackIec61850MmsSSelector()
		{
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.S_Selector));
		}

		virtual public void PackIec61850MmsTSelector()
		{
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.T_Selector));
		}

		virtual public void PackIec61850MmsAPTitle()
		{
			_bytes.AddRange(BitConverter.GetBytes(
				SetStringToHeapIec61850(_model.Iec61850.Mms.AP_Title)
				));
		}

		virtual public void PackIec61850MmsAEQualifer()
		{
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.AE_Qualifer));
		}

		/// <summary>
		/// The order is P, S and T selectors, the AP_Title heap reference, then the AE qualifier.
		/// Only AP_Title goes through the string heap.
		/// </summary>
		virtual public void PackIec61850Mms()
		{
			DebugByteWriter(Encs3mEXConstants.IEC61850_MAX_HEAP((Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka) + _bytes.Count, "PackIec61850Mms");
			PackIec61850MmsPSelector();
			PackIec61850MmsSSelector();
			PackIec61850MmsTSelector();
			PackIec61850MmsAPTitle();
			PackIec61850MmsAEQualifer();
		}

		/// <summary>
		/// Writes LN type, LN index and a fixed 6-byte prefix field.
		/// </summary>
		virtual public void PackIec61850ModelHeapLnNodeBase(TIec61850ModelCDC_NodeLN ln)
		{
			_model.Iec61850.Model.ModelHeap.Add(ln.LN_Type);
			_model.Iec61850.Model.ModelHeap.Add(ln.LN_Index);

			var arbytes = Encoding.GetEncoding(1251).GetBytes(ln.Prefix);
			// A prefix longer than 6 bytes is cut with no terminator. A shorter one is
			// zero-padded, so "AB" becomes A, B, 0, 0, 0, 0. A null prefix throws in `GetBytes`.
			if (arbytes.Length > 6)
			{
				_model.Iec61850.Model.ModelHeap.AddRange(arbytes.Take(6));
			}
			else
			{
				// An empty prefix becomes one zero byte followed by five padding zeros, still 6
				// bytes in all.
				if (arbytes.Length == 0) arbytes = new byte[1] { 0x00 };
				_model.Iec61850.Model.ModelHeap.AddRange(arbytes);
				_model.Iec61850.Model.ModelHeap.AddRangeMask(6 - arbytes.Length, 0x00);
			}
		}

		virtual public void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
		{
			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count, "node.Value.Value " + node.Value.Value);
			_model.Iec61850.Model.ModelHeap.AddRange(node.Value.Value);
		}

		virtual public void PackIec61850ModelHeapNodeValueRef(TIec61850ModelCDC_NodeDA node)
		{
			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count, "node.Value.Index " + node.Value.Index);
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));
		}

		virtual public void PackIec61850ModelHeapNodeValue2Ref(TIec61850ModelCDC_NodeDA node)
		{
			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count, "node.Value.Index2 " + node.Value.Index2);
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index2));
		}

		/// <summary>
		/// Writes a settings byte, then a payload chosen by the source. Value writes the raw value
		/// bytes and ValueRef writes the index. Internal and any unknown source write nothing after
		/// the settings byte.
		/// </summary>
		virtual public void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
		{
			// Source fills the low four bits and Type is shifted into the high four. For example,
			// Source 1 and Type 2 give 0x21, so each is expected to fit in four bits.
			byte settings = node.Settings.Source;
			settings +=
						Convert.ToByte(node.Settings.Type << 4);
			_model.Iec61850.Model.ModelHeap.Add(settings);

			switch ((MappingValueTypeEnum)node.Settings.Source)
			{
				case MappingValueTypeEnum.Value:
					PackIec61850ModelHeapNodeValue(node);
					break;
				case MappingValueTypeEnum.ValueRef:
					PackIec61850ModelHeapNodeValueRef(node);
					// Only DA nodes whose parent is a DPC or DPS settings node get a second index
					// after the first.
					if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
					{
						PackIec61850ModelHeapNodeValue2Ref(node);
					}
					break;
				case MappingValueTypeEnum.Internal:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The two LN names are stored in the IEC 61850 string heap, while their start positions
		/// and `ValueIndex` are written into the model heap.
		/// </summary>
		virtual public void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.InterlockingLnName)));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.SwitchingLnName)));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
		}

		/// <summary>
		/// Writes the node's `Parameters` bitmask, then packs each child whose bit is set, in child
		/// order. DO children recurse and DA children are written as leaf values. For example,
		/// 0b101 packs children 0 and 2.
		/// </summary>
		virtual public void PackIec61850ModelHeapNodeParameters(TIec61850ModelCDC_Node node)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Parameters));

			for (int i = 0; i < node.Nodes.Count; i++)
			{
				if (Convert.ToBoolean((node.Parameters >> i) & 0x01))
				{
					if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
						PackIec61850ModelHeapNodeParameters(node.Nodes[i]);
					else if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
						PackIec61850ModelHeapNode((TIec61850ModelCDC_NodeDA)node.Nodes[i], node);
				}
			}
		}

		/// <summary>
		/// Unlike the DO-node version, only DO children are packed here. A DA child is skipped even
		/// when its bit is set. For a uint, C# masks the shift count to five bits, so from index 32
		/// onward bit i−32 is tested.
		/// </summary>
		virtual public void PackIec61850ModelHeapLnNodeParametersFunction(uint parameters, List<TIec61850ModelCDC_Node> Nodes)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));

			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Convert.ToBoolean((parameters >> i) & 0x01))
				{
					if (Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
						PackIec61850ModelHeapNodeParameters(Nodes[i]);
				}
			}
		}

		/// <summary>
		/// Same selection as the function variant, except that a DO whose name starts with "Pos"
		/// first gets the CSWI position block and then its parameters.
		/// </summary>
		virtual public void PackIec61850ModelHeapLnNodeCSWI_Parameters(uint parameters, List<TIec61850ModelCDC_Node> Nodes)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));

			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Convert.ToBoolean((parameters >> i) & 0x01))
				{
					if (Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
					{
						// The cast requires such a node to be a DPC settings node; any other type
						// throws `InvalidCastException`.
						if (Nodes[i].Name.StartsWith("Pos"))
						{
							PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)Nodes[i]);
						}

						PackIec61850ModelHeapNodeParameters(Nodes[i]);
					}
				}
			}
		}

	}

}
