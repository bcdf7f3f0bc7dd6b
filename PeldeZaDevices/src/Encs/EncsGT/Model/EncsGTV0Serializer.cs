/*
 * Reads and writes the V0 GT configuration layout as a fixed sequence of blocks. DeserializeList
 * and SerializeList call the UnPack and Pack steps in the same order, and the byte layout depends
 * on the two orders matching exactly. Deserialize stores the reader and a new model in the
 * inherited fields. Serialize stores the writer and model, collects all output in _bytes and then
 * writes it in one call. Strings use code page 1251 and are zero padded within fixed slots. Unused
 * table slots are written as 0xFF filler and skipped on read by their slot size, and the counts
 * read in UnPackCommon decide which slots are parsed.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
	public class EncsGTV0Serializer : EncsGTBinarySerializer
	{
		protected override EncsGTVersion Version => EncsGTVersion.V0;

		public override EncsGTModel Deserialize(ByteReader reader)
		{
			_reader = reader;
			_model = new EncsGTModel();
			DeserializeList();
			return _model;
		}

		/// <summary>
		/// Virtual so that a later version can insert blocks; any change here needs the same change
		/// in SerializeList.
		/// </summary>
		public virtual void DeserializeList()
		{
			UnPackDeviceInfo();
			UnResetTimeout();
			UnPackCsdGprs();
			UnPackInfoString();
			UnPackAuthorization();
			UnPackCommon();
			UnPackRingTimeout();
			UnPackWismo();
			UnPackAnswers();
			UnPackCommands();
			UnPackMessages();
		}

		public override void Serialize(ByteWriter writer, EncsGTModel model)
		{
			_writer = writer;
			_model = model;
			_bytes = new List<byte>();
			// Each Pack step appends to _bytes in sequence, so nothing reaches the writer until
			// the whole list has been built.
			SerializeList();
			_writer.Write(_bytes.ToArray());
		}

		public virtual void SerializeList()
		{
			PackDeviceInfo();
			PackResetTimeout();
			PackCsdGprs();
			PackInfoString();
			PackAuthorization();
			PackCommon();
			PackRingTimeout();
			PackWismo();
			PackAnswers();
			PackCommands();
			PackMessages();
		}

		public virtual void UnPackDeviceInfo()
		{
			// Two 32-bit values in order: version first, then date.
			_model.deviceInfo = new DeviceInfo(new DeviceVersion(_reader.ReadUInt32()),
				new DeviceDate(_reader.ReadUInt32()));
		}

		public virtual void UnResetTimeout()
		{
			_model.TCP_without_receive_Timeout = _reader.ReadUInt32();
		}

		public virtual void UnPackCsdGprs()
		{
			// Only bits 0, 3, 4 and 5 are used, and the other bits are ignored. For example, 0x19
			// (bits 0, 3 and 4) sets the first three flags and leaves enable_log_IPppp_packets
			// false.
			var csd_gsmSelect = _reader.ReadByte();
			_model.csd_gprs = new Tcsd_gprs();
			_model.csd_gprs.select0506_skvoznoi = Convert.ToBoolean(csd_gsmSelect & 0b00000001);
			_model.csd_gprs.enable_directGSM_485 = Convert.ToBoolean(csd_gsmSelect & 0b00001000);
			_model.csd_gprs.enable_log_ppp_packets = Convert.ToBoolean(csd_gsmSelect & 0b00010000);
			_model.csd_gprs.enable_log_IPppp_packets = Convert.ToBoolean(csd_gsmSelect & 0b00100000);
			// Skips the filler byte that PackCsdGprs writes after the flags.
			_reader.ReadByte();
		}

		public virtual void UnPackInfoString()
		{
			// The whole fixed slot is read so the reader stays aligned, then only the bytes before
			// the first zero are decoded. A slot with no zero decodes in full.
			_model.string_of_location = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.maxlength_string_of_location).TakeWhile(x => x != 0x00).ToArray());
		}

		public virtual void UnPackAuthorization()
		{
			_model.user_name_string = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.maxlength_user_name_string).TakeWhile(x => x != 0x00).ToArray());
			_model.password_string = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.maxlength_password_string).TakeWhile(x => x != 0x00).ToArray());
			// Skips the two filler bytes written after the password slot.
			_reader.ReadUInt16();
		}

		public virtual void UnPackCommon()
		{
			_model.repeat_answer = _reader.ReadByte();
			_model.reset_command = _reader.ReadByte();
			// Skips the two filler bytes between reset_command and BaudRateGSM.
			_reader.ReadUInt16();
			_model.BaudRateGSM = _reader.ReadUInt32();
			_model.TIMEOUT_TCP_MODBUS = _reader.ReadUInt32();
			// These three counts decide how many answer, command and message slots are parsed
			// rather than skipped, so this block must be read before those tables.
			_model.numb_of_answer = _reader.ReadUInt16();
			_model.numb_of_command = _reader.ReadUInt16();
			_model.numb_of_message = _reader.ReadUInt16();
			_model.shift_from_UTC = _reader.ReadInt16();
		}

		public virtual void UnPackRingTimeout()
		{
			_model.RING_timeout = _reader.ReadByte();
			_model.NO_CARRIER_answer = _reader.ReadByte();
		}

		public virtual void UnPackWismo()
		{
			_model.programming_Wismo = new Tprogramming_Wismo();
			_model.programming_Wismo.command_doing = new ObservableCollection<byte>();
			_model.programming_Wismo.PPP_state = _reader.ReadByte();
			_model.programming_Wismo.RING_state = _reader.ReadByte();
			_model.programming_Wismo.close_soket = _reader.ReadByte();
			_model.programming_Wismo.wait_Ring_state = _reader.ReadByte();
			_model.programming_Wismo.timeout_min = _reader.ReadUInt16();
			// Reads exactly max_state_of_soket bytes, which is the count PackWismo writes.
			for (int i = 0; i < EncsGTConstants.max_state_of_soket; i++)
			{
				_model.programming_Wismo.command_doing.Add(_reader.ReadByte());
			}
		}

		public virtual void UnPackAnswers()
		{
			_model.Answers = new ObservableCollection<TAnswer>();
			// Every one of the max_answer slots is consumed whatever the count. A filled slot is a
			// length byte plus max_len_of_answer text bytes. An unused slot is skipped as 51
			// bytes, which must equal that filled size for the reader to stay aligned.
			for (int i = 0; i < EncsGTConstants.max_answer; i++)
			{
				if (i < _model.numb_of_answer)
				{
					TAnswer answer = new TAnswer();
					var count = _reader.ReadByte();
					// Take(count) cuts the text at the stored length and TakeWhile also stops at a
					// zero. For example, a count of 3 over the bytes of "ATE0" yields "ATE".
					answer.answer_rec = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.max_len_of_answer).Take(count).TakeWhile(x => x != 0x00).ToArray());
					_model.Answers.Add(answer);
				}
				else
					_reader.ReadBytes(51);
			}
		}

		public virtual void UnPackCommands()
		{
			_model.Commands = new ObservableCollection<TCommand>();
			for (int i = 0; i < EncsGTConstants.max_command; i++)
			{
				if (i < _model.numb_of_command)
				{
					TCommand command = new TCommand();
					var count = _reader.ReadByte();
					command.command_send = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.max_len_of_command).Take(count).TakeWhile(x => x != 0x00).ToArray());
					command.count_to_reset = _reader.ReadByte();
					_reader.ReadByte();
					command.command_timeout = _reader.ReadUInt16();
					command.select_next_state = new ObservableCollection<Tselect_state_sokets>();
					bool isEnd = false;

					for (int sokets = 0; sokets < EncsGTConstants.max_number_of_responses; sokets++)
					{
						if (isEnd)
							_reader.ReadBytes(6);
						else
						{
							Tselect_state_sokets socket = new Tselect_state_sokets();
							socket.num_answer = _reader.ReadByte();
							// An answer number of 0 or 255 marks the last entry. That entry is
							// still added, and the remaining entries are skipped 6 bytes at a
							// time. Empty entries written by PackCommands are all 0xFF, so they
							// read as 255.
							if (socket.num_answer == 0 || socket.num_answer == 255) isEnd = true;
							_reader.ReadByte();
							socket.time_to_next_command = _reader.ReadUInt16();
							socket.new_status = _reader.ReadByte();
							_reader.ReadByte();
							command.select_next_state.Add(socket);
						}
					}
					_model.Commands.Add(command);
				}
				else
					_reader.ReadBytes(122);
			}
		}

		public virtual void UnPackMessages()
		{
			_model.Messages = new ObservableCollection<TMessage>();
			for (int i = 0; i < EncsGTConstants.max_message; i++)
			{
				// A message slot holds a length byte, max_len_of_answer text bytes, new_status and
				// a 16-bit timeout. Unused slots are skipped as 54 bytes.
				if (i < _model.numb_of_message)
				{
					TMessage mess = new TMessage();
					byte count = _reader.ReadByte();
					mess.Mess.answer_rec = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EncsGTConstants.max_len_of_answer).Take(count).TakeWhile(x => x != 0x00).ToArray());
					mess.new_status = _reader.ReadByte();
					mess.message_timeout = _reader.ReadUInt16();
					_model.Messages.Add(mess);
				}
				else
					_reader.ReadBytes(54);
			}
		}

		public virtual void PackDeviceInfo()
		{
			_bytes.AddRange(_model.deviceInfo.GetBytes());
		}

		public virtual void PackResetTimeout()
		{
			// BitConverter emits the value in the host's byte order.
			_bytes.AddRange(BitConverter.GetBytes(_model.TCP_without_receive_Timeout));
		}

		public virtual void PackCsdGprs()
		{
			// Each flag becomes 0 or 1, shifted to bit 0, 3, 4 or 5. Because the bits are
			// distinct, adding works like OR: with the first and third flags set the byte is 0x01
			// + 0x10 = 0x11.
			byte csd_gsmSelect = 0x00;
			csd_gsmSelect += Convert.ToByte(_model.csd_gprs.select0506_skvoznoi);
			csd_gsmSelect += (byte)(Convert.ToByte(_model.csd_gprs.enable_directGSM_485) << 3);
			csd_gsmSelect += (byte)(Convert.ToByte(_model.csd_gprs.enable_log_ppp_packets) << 4);
			csd_gsmSelect += (byte)(Convert.ToByte(_model.csd_gprs.enable_log_IPppp_packets) << 5);
			_bytes.Add(csd_gsmSelect);
			// The filler byte that UnPackCsdGprs skips.
			_bytes.AddRangeMask(1, 0xff);
		}

		public virtual void PackInfoString()
		{
			// A null string is replaced with an empty string on the model itself, so serializing
			// changes the model it is given.
			if (_model.string_of_location == null) _model.string_of_location = "";
			_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.string_of_location).Take(EncsGTConstants.maxlength_string_of_location));
			// Padding uses the character count, which equals the byte count in code page 1251. A
			// string of 128 characters or more gets no padding and a longer one is cut to 128 bytes.
			if (_model.string_of_location.Length < EncsGTConstants.maxlength_string_of_location) _bytes.AddRangeMask(EncsGTConstants.maxlength_string_of_location - _model.string_of_location.Length, 0x00);
		}

		public virtual void PackAuthorization()
		{
			if (_model.user_name_string == null) _model.user_name_string = "";
			// The user name and password slots follow the same truncate-then-pad rule as the
			// location string, using their own maximum lengths.
			_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.user_name_string).Take(EncsGTConstants.maxlength_user_name_string));
			if (_model.user_name_string.Length < EncsGTConstants.maxlength_user_name_string) _bytes.AddRangeMask(EncsGTConstants.maxlength_user_name_string - _model.user_name_string.Length, 0x00);
			if (_model.password_string == null) _model.password_string = "";
			_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.password_string).Take(EncsGTConstants.maxlength_password_string));
			if (_model.password_string.Length < EncsGTConstants.maxlength_password_string) _bytes.AddRangeMask(EncsGTConstants.maxlength_password_string - _model.password_string.Length, 0x00);
			// Two filler bytes, skipped by UnPackAuthorization.
			_bytes.AddRangeMask(2, 0xff);
		}

		public virtual void PackCommon()
		{
			_bytes.Add(_model.repeat_answer);
			_bytes.Add(_model.reset_command);
			_bytes.AddRangeMask(2, 0xff);
			_bytes.AddRange(BitConverter.GetBytes(_model.BaudRateGSM));
			_bytes.AddRange(BitConverter.GetBytes(_model.TIMEOUT_TCP_MODBUS));
			// The counts come from the collection sizes, not from the numb_of fields, so those
			// fields are ignored when writing.
			_bytes.AddRange(BitConverter.GetBytes((ushort)_model.Answers.Count));
			_bytes.AddRange(BitConverter.GetBytes((ushort)_model.Commands.Count));
			_bytes.AddRange(BitConverter.GetBytes((ushort)_model.Messages.Count));
			_bytes.AddRange(BitConverter.GetBytes(_model.shift_from_UTC));

		}

		public virtual void PackRingTimeout()
		{
			_bytes.Add(_model.RING_timeout);
			_bytes.Add(_model.NO_CARRIER_answer);
		}

		public virtual void PackWismo()
		{
			_bytes.Add(_model.programming_Wismo.PPP_state);
			_bytes.Add(_model.programming_Wismo.RING_state);
			_bytes.Add(_model.programming_Wismo.close_soket);
			_bytes.Add(_model.programming_Wismo.wait_Ring_state);
			_bytes.AddRange(BitConverter.GetBytes(_model.programming_Wismo.timeout_min));
			for (int i = 0; i < EncsGTConstants.max_state_of_soket; i++)
			{
				// command_doing must hold at least max_state_of_soket entries; otherwise the
				// indexer throws.
				_bytes.Add(_model.programming_Wismo.command_doing[i]);
			}
		}

		public virtual void PackAnswers()
		{
			for (int i = 0; i < EncsGTConstants.max_answer; i++)
			{
				if (i < _model.Answers.Count)
				{
					if (_model.Answers[i].answer_rec == null) _model.Answers[i].answer_rec = "";
					// The length byte is the character count capped at the slot size, so a string
					// longer than the slot stores the slot size and its text is cut to fit.
					_bytes.Add((byte)Math.Min(_model.Answers[i].answer_rec.Length, EncsGTConstants.max_len_of_answer));
					_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.Answers[i].answer_rec).Take(EncsGTConstants.max_len_of_answer));
					if (_model.Answers[i].answer_rec.Length < EncsGTConstants.max_len_of_answer) _bytes.AddRangeMask(EncsGTConstants.max_len_of_answer - _model.Answers[i].answer_rec.Length, 0x00);
				}
				else _bytes.AddRangeMask(51, 0xff);
			}
		}

		public virtual void PackCommands()
		{
			for (int i = 0; i < EncsGTConstants.max_command; i++)
			{
				if (i < _model.Commands.Count)
				{
					if (_model.Commands[i].command_send == null) _model.Commands[i].command_send = "";
					// Same length-byte, truncate and pad rule as answers, but using
					// max_len_of_command.
					_bytes.Add((byte)Math.Min(_model.Commands[i].command_send.Length, EncsGTConstants.max_len_of_command));
					_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.Commands[i].command_send).Take(EncsGTConstants.max_len_of_command));
					if (_model.Commands[i].command_send.Length < EncsGTConstants.max_len_of_command) _bytes.AddRangeMask(EncsGTConstants.max_len_of_command - _model.Commands[i].command_send.Length, 0x00);
					_bytes.Add(_model.Commands[i].count_to_reset);
					_bytes.AddRangeMask(1, 0xff);
					_bytes.AddRange(BitConverter.GetBytes(_model.Commands[i].command_timeout));
					// Each entry is num_answer, a filler byte, a 16-bit time, new_status and a
					// filler byte, 6 bytes in all. Missing entries are written as 6 bytes of 0xFF,
					// which end the list on read.
					for (int j = 0; j < EncsGTConstants.max_number_of_responses; j++)
					{
						if (j < _model.Commands[i].select_next_state.Count)
						{
							_bytes.Add(_model.Commands[i].select_next_state[j].num_answer);
							_bytes.AddRangeMask(1, 0xff);
							_bytes.AddRange(BitConverter.GetBytes(_model.Commands[i].select_next_state[j].time_to_next_command));
							_bytes.Add(_model.Commands[i].select_next_state[j].new_status);
							_bytes.AddRangeMask(1, 0xff);
						}
						else _bytes.AddRangeMask(6, 0xff);
					}
				}
				else _bytes.AddRangeMask(122, 0xff);
			}
		}

		public virtual void PackMessages()
		{
			for (int i = 0; i < EncsGTConstants.max_message; i++)
			{
				if (i < _model.Messages.Count)
				{
					if (_model.Messages[i].Mess.answer_rec == null) _model.Messages[i].Mess.answer_rec = "";
					// Messages reuse the answer text layout, followed by new_status and a 16-bit
					// timeout.
					_bytes.Add((byte)Math.Min(_model.Messages[i].Mess.answer_rec.Length, EncsGTConstants.max_len_of_answer));
					_bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.Messages[i].Mess.answer_rec).Take(EncsGTConstants.max_len_of_answer));
					if (_model.Messages[i].Mess.answer_rec.Length < EncsGTConstants.max_len_of_answer) _bytes.AddRangeMask(EncsGTConstants.max_len_of_answer - _model.Messages[i].Mess.answer_rec.Length, 0x00);
					_bytes.Add(_model.Messages[i].new_status);
					_bytes.AddRange(BitConverter.GetBytes(_model.Messages[i].message_timeout));
				}
				else _bytes.AddRangeMask(54, 0xff);
			}
		}
	}
}
