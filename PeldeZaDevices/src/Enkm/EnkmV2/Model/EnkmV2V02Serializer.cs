/*
 * Converts the V02 configuration image of an EnkmV2 device to and from an EnkmV2Model, using a
 * fixed byte layout. Deserialize walks the image with a ByteReader through a fixed chain of UnPack
 * methods, and each method consumes a set number of bytes into the shared model. Serialize runs
 * the matching chain of Pack methods, which append to a byte list that goes to the writer in one
 * call at the end. Repeated tables always occupy their full slot count: unused slots are skipped
 * on read and padded on write, so every later section stays at a fixed offset. Both chains work
 * through the shared reader, writer, model and byte-list fields, so an instance holds the state of
 * one conversion at a time.
 */
namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using PeldeZa.Extensions;

    /// <summary>
    /// Every step is public and virtual, so a derived layout can replace a single section on either
    /// side. Any override must consume on read exactly as many bytes as its counterpart writes, or
    /// every later section shifts and decodes as something else.
    /// </summary>
    public class EnkmV2V02Serializer : EnkmV2BinarySerializer
    {
        /// <summary>
        /// Returns V02, the layout version that the read and write chains below implement.
        /// </summary>
        protected override EnkmV2Version Version => EnkmV2Version.V02;

        /// <summary>
        /// Sets the reader and creates a new model on each call, so nothing from an earlier
        /// conversion carries into the result. The reader is left just past the last transmit
        /// element.
        /// </summary>
        public override EnkmV2Model Deserialize(ByteReader reader)
        {
            this._reader = reader;
            this._model = new EnkmV2Model();

            this.DeserializeList();
            return this._model;
        }

        /// <summary>
        /// This order is the byte order of the image and must mirror SerializeList step for step.
        /// It also carries data dependencies. UnPackCommon stores the answer, command and message
        /// counts, which UnPackAnswers, UnPackCommands and UnPackMessages use to choose which slots
        /// to parse. UnPackGroupDescriptors stores amount_of_group, which UnPackGroups relies on
        /// for its own table.
        /// </summary>
        public virtual void DeserializeList()
        {
            this.UnPackDeviceInfo();
            this.UnPackResetTimeout();
            this.UnPackCsdGprs();
            this.UnPackInfoString();
            this.UnPackAuthorization();

            this.UnPackCommon();
            this.UnPackPing();
            this.UnPackRingTimeout();
            this.UnPackWismo();

            this.UnPackAnswers();
            this.UnPackCommands();
            this.UnPackMessages();

            this.UnPackTimers();
            this.UnPackEphemeralPorts();
            this.UnPackMaxNumberMessages();
            this.UnPackMyIp();
            this.UnPackTimeRefresh();
            
            this.UnPackDevices();

            this.UnPackGroupDescriptors();
            this.UnPackHeadChannels();
            this.UnPackGroups();
            this.UnPackTransmitElements();
        }

        /// <summary>
        /// The image is built in a new in-memory list and passed to the writer only after every
        /// section has been packed, so an exception in any Pack step writes nothing. Pack steps
        /// replace null strings in the passed model with empty ones, so the caller's model can
        /// change.
        /// </summary>
        public override void Serialize(ByteWriter writer, EnkmV2Model model)
        {
            this._writer = writer;
            this._model = model;
            this._bytes = new List<byte>();

            this.SerializeList();
            this._writer.Write(this._bytes.ToArray());
        }

        /// <summary>
        /// Each call appends a fixed-size block in the order DeserializeList reads. With an
        /// eight-byte device info block the image comes to 15,356 bytes. For example, answers take
        /// 32 × 51 = 1,632 bytes, commands 20 × 122 = 2,440 and devices 2 + 32 × 132 = 4,226.
        /// </summary>
        public virtual void SerializeList()
        {
            this.PackDeviceInfo();
            this.PackResetTimeout();
            this.PackCsdGprs();
            this.PackInfoString();
            this.PackAuthorization();

            this.PackCommon();
            this.PackPing();
            this.PackRingTimeout();
            this.PackWismo();

            this.PackAnswers();
            this.PackCommands();
            this.PackMessages();

            this.PackTimers();
            this.PackEphemeralPorts();
            this.PackMaxNumberMessages();
            this.PackMyIp();
            this.PackTimeRefreshs();

            this.PackDevices();

            this.PackGroupDescriptors();
            this.PackHeadChannels();
            this.PackGroups();
            this.PackTransmitElements();
        }

        #region deserializer

        public virtual void UnPackDeviceInfo()
        {
            // Arguments are evaluated left to right, so the first 32-bit word becomes the version
            // and the second the date.
            this._model.deviceInfo = new DeviceInfo(new DeviceVersion(this._reader.ReadUInt32()), new DeviceDate(this._reader.ReadUInt32()));
        }

        public virtual void UnPackResetTimeout()
        {
            // A single unsigned 32-bit value, written back unchanged by PackResetTimeout.
            this._model.TCP_without_receive_Timeout = this._reader.ReadUInt32();
        }

        public virtual void UnPackCsdGprs()
        {
            // In the flag byte, bits 0 and 1 and bits 3 to 5 each map to a single-bit field; bit 2
            // and bits 6 and 7 are not read. For example, 0x13 gives select0506_skvoznoi 1,
            // enable_104 1, enable_log_ppp_packets 1 and the rest 0.
            var csdGprs = this._reader.ReadByte();
            this._model.csd_gprs = new Tcsd_gprs();
            this._model.csd_gprs.select0506_skvoznoi = (byte)(csdGprs & 0x01);
            this._model.csd_gprs.enable_104 = (byte)((csdGprs >> 1) & 0x01);
            this._model.csd_gprs.enable_directGSM_485 = (byte)((csdGprs >> 3) & 0x01);
            this._model.csd_gprs.enable_log_ppp_packets = (byte)((csdGprs >> 4) & 0x01);
            this._model.csd_gprs.enable_log_IPppp_packets = (byte)((csdGprs >> 5) & 0x01);
            // Reserved byte after the flags; PackCsdGprs writes it as zero.
            this._reader.ReadByte();
        }

        public virtual void UnPackInfoString()
        {
            // The field is always 128 bytes and the text ends at the first zero byte. A field with
            // no zero yields all 128 characters, and an all-zero field yields an empty string.
            this._model.string_of_location = Encoding.GetEncoding(1251).GetString(
                this._reader.ReadBytes(128).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void UnPackAuthorization()
        {
            // User name and password are each a fixed 128-byte field cut at the first zero, read
            // in that order.
            this._model.user_name_string = Encoding.GetEncoding(1251).GetString(
                this._reader.ReadBytes(128).TakeWhile(x => x != 0).ToArray());
            this._model.password_string = Encoding.GetEncoding(1251).GetString(
                this._reader.ReadBytes(128).TakeWhile(x => x != 0).ToArray());
            // Two trailing bytes are skipped; PackAuthorization writes them as 0xFF.
            this._reader.ReadBytes(2);
        }

        public virtual void UnPackCommon()
        {
            // A 28-byte block: two single bytes, two reserved bytes, the GSM baud rate, two 485
            // baud rates, the TCP Modbus timeout, three 16-bit counts and a signed 16-bit UTC
            // shift.
            this._model.repeat_answer = this._reader.ReadByte();
            this._model.reset_command = this._reader.ReadByte();
            this._reader.ReadBytes(2);
            this._model.BaudRateGSM = this._reader.ReadUInt32();
            this._model.BaudRate485 = new List<uint>();
            // Exactly two 485 rates are read, so after loading the list always has two entries.
            for (int i = 0; i < 2; i++)
            {
                this._model.BaudRate485.Add(this._reader.ReadUInt32());
            }

            this._model.TIMEOUT_TCP_MODBUS = this._reader.ReadUInt32();
            // These counts are stored as read and decide how many of the fixed answer, command and
            // message slots are parsed later. A count above its slot limit (32, 20 or 16) makes
            // every slot parse.
            this._model.numb_of_answer = this._reader.ReadUInt16();
            this._model.numb_of_command = this._reader.ReadUInt16();
            this._model.numb_of_message = this._reader.ReadUInt16();
            this._model.shift_from_UTC = this._reader.ReadInt16();
        }

        public virtual void UnPackPing()
        {
            this._model.Ping = new TPing();
            // One 32-bit word holds six fields: bit 0 enable, bits 1 to 7 ping_time, bits 8 to 12
            // ping_wait_time, bits 13 to 15 unanswer_ping, bit 16 progressive_reset and bits 17 to
            // 23 reset_time. The top byte is ignored. For example, 0x296515 decodes to 1, 10, 5,
            // 3, 1 and 20.
            var pingSetting = this._reader.ReadUInt32();
            this._model.Ping.enable_PING = Convert.ToByte(pingSetting & 0x0001);
            this._model.Ping.ping_time = Convert.ToByte((pingSetting >> 1) & 0x7f);
            this._model.Ping.ping_wait_time = Convert.ToByte((pingSetting >> 8) & 0x1f);
            this._model.Ping.unanswer_ping = Convert.ToByte((pingSetting >> 13) & 0x07);
            this._model.Ping.progressive_reset = Convert.ToByte((pingSetting >> 16) & 0x01);
            this._model.Ping.reset_time = Convert.ToByte((pingSetting >> 17) & 0x7F);
            // The four bytes after the settings word become the ping target address.
            this._model.Ping.PING_adr = new IpAddress2(this._reader.ReadBytes(4));
        }

        public virtual void UnPackRingTimeout()
        {
            // An eight-byte block: two single bytes, two reserved bytes and a 32-bit wait value.
            this._model.RING_timeout = this._reader.ReadByte();
            this._model.NO_CARRIER_answer = this._reader.ReadByte();
            this._reader.ReadBytes(2);
            this._model.TU_wait_ring_modem = this._reader.ReadUInt32();
        }

        public virtual void UnPackWismo()
        {
            // A 38-byte block: four state bytes, a 16-bit timeout and 32 raw command bytes kept as
            // a list.
            this._model.programming_Wismo = new Tprogramming_Wismo();
            this._model.programming_Wismo.PPP_state = this._reader.ReadByte();
            this._model.programming_Wismo.RING_state = this._reader.ReadByte();
            this._model.programming_Wismo.close_soket = this._reader.ReadByte();
            this._model.programming_Wismo.wait_Ring_state = this._reader.ReadByte();
            this._model.programming_Wismo.timeout_min = this._reader.ReadUInt16();
            this._model.programming_Wismo.command_doing = new List<byte>();
            // Always reads exactly 32 bytes, which PackWismo writes back by index.
            for (int i = 0; i < 32; i++)
            {
                this._model.programming_Wismo.command_doing.Add(this._reader.ReadByte());
            }
        }

        public virtual void UnPackAnswer(TAnswer answer)
        {
            // Each answer is a 51-byte slot: a length byte, then a 50-byte text field. The text is
            // cut first at the length and then at any zero byte. Length 5 over "HELLO" followed by
            // zeros yields "HELLO". A length above 50 is limited by the 50 bytes read.
            byte value0 = this._reader.ReadByte();
            answer.answer_rec = Encoding.GetEncoding(1251).GetString(this._reader.ReadBytes(50).Take(value0).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void UnPackAnswers()
        {
            // Always consumes 32 slots of 51 bytes. Only the first numb_of_answer slots are parsed
            // and the rest are skipped. With a count of 3 the list holds three answers, and 29 ×
            // 51 = 1,479 bytes are passed over.
            this._model.Answers = new List<TAnswer>();
            for (int i = 0; i < 32; i++)
            {
                if (i < this._model.numb_of_answer)
                {
                    var answer = new TAnswer();
                    this.UnPackAnswer(answer);
                    this._model.Answers.Add(answer);
                }
                else
                {
                    this._reader.ReadBytes(51);
                }
            }
        }

        public virtual void UnPackCommandCommon(TCommand command)
        {
            // The first 62 bytes of a 122-byte command slot: a length byte, a 57-byte text cut
            // like an answer, the reset count, a reserved byte and a 16-bit timeout.
            byte value0 = this._reader.ReadByte();
            command.command_send = Encoding.GetEncoding(1251).GetString(this._reader.ReadBytes(57).Take(value0).TakeWhile(x => x != 0).ToArray());
            command.count_to_reset = this._reader.ReadByte();
            this._reader.ReadByte();
            command.command_timeout = this._reader.ReadUInt16();
        }

        /// <summary>
        /// One 6-byte state entry: answer number, 16-bit delay, a reserved byte, new status and
        /// another reserved byte.
        /// </summary>
        public virtual void UnPackCommandSelectNextState(Tselect_state_sokets state)
        {
            state.num_answer = this._reader.ReadByte();
            state.time_to_next_command = this._reader.ReadUInt16();
            this._reader.ReadByte();
            state.new_status = this._reader.ReadByte();
            this._reader.ReadByte();
        }

        /// <summary>
        /// Ten 6-byte entries follow each command. Parsing stops after the first entry whose answer
        /// number and new status are each 0 or 255. That entry is still added, and the remaining
        /// entries are skipped unread. For example, if the third entry is 0/0, the list holds three
        /// states and 7 × 6 = 42 bytes are skipped.
        /// </summary>
        public virtual void UnPackCommandSelectNextState(TCommand command)
        {
            command.select_next_state = new List<Tselect_state_sokets>();
            bool endCommand = false;
            for (int i = 0; i < 10; i++)
            {
                if (endCommand)
                {
                    this._reader.ReadBytes(6);
                }
                else
                {
                    var state = new Tselect_state_sokets();
                    this.UnPackCommandSelectNextState(state);
                    if ((state.num_answer == 0) || (state.num_answer == 255))
                    {
                        if ((state.new_status == 0) || (state.new_status == 255))
                        {
                            endCommand = true;
                        }
                    }

                    command.select_next_state.Add(state);
                }
            }
        }

        /// <summary>
        /// The common part comes first, then the state table: 62 + 60 = 122 bytes, the slot size
        /// UnPackCommands skips for unused commands.
        /// </summary>
        public virtual void UnPackCommand(TCommand command)
        {
            this.UnPackCommandCommon(command);
            this.UnPackCommandSelectNextState(command);
        }

        public virtual void UnPackCommands()
        {
            // Always consumes 20 slots of 122 bytes; only the first numb_of_command slots are
            // parsed.
            this._model.Commands = new List<TCommand>();

            for (int i = 0; i < 20; i++)
            {
                if (i < this._model.numb_of_command)
                {
                    var command = new TCommand();
                    this.UnPackCommand(command);
                    this._model.Commands.Add(command);
                }
                else
                {
                    this._reader.ReadBytes(122);
                }
            }
        }

        public virtual void UnPackMessage(TMessage message)
        {
            // A message slot of 54 bytes: a 51-byte text laid out like an answer, the new status
            // byte and a 16-bit timeout.
            message.Mess = new TAnswer();
            this.UnPackAnswer(message.Mess);
            message.new_status = this._reader.ReadByte();
            message.message_timeout = this._reader.ReadUInt16();
        }

        public virtual void UnPackMessages()
        {
            // Always consumes 16 slots of 54 bytes, of which only the first numb_of_message are
            // parsed. Two more bytes after the table are skipped.
            this._model.Messages = new List<TMessage>();
            for (int i = 0; i < 16; i++)
            {
                if (i < this._model.numb_of_message)
                {
                    var message = new TMessage();
                    this.UnPackMessage(message);
                    this._model.Messages.Add(message);
                }
                else
                {
                    this._reader.ReadBytes(54);
                }
            }

            this._reader.ReadBytes(2);
        }

        public virtual void UnPackTimers()
        {
            // Three 32-bit timers, twelve bytes in all.
            this._model.TIMER1 = this._reader.ReadUInt32();
            this._model.TIMER2 = this._reader.ReadUInt32();
            this._model.TIMER3 = this._reader.ReadUInt32();
        }

        public virtual void UnPackEphemeralPorts()
        {
            // Two 16-bit port bounds, start before end, as PackEphemeralPorts writes them.
            this._model.EPHEMERAL_PORT_START = this._reader.ReadUInt16();
            this._model.EPHEMERAL_PORT_END = this._reader.ReadUInt16();
        }

        public virtual void UnPackMaxNumberMessages()
        {
            // Two single bytes, read in the order PackMaxNumberMessages writes them.
            this._model.max_numbr_of_message = this._reader.ReadByte();
            this._model.numbr_of_uncon_message = this._reader.ReadByte();
        }

        public virtual void UnPackMyIp()
        {
            // Four address bytes followed by 26 reserved bytes, 30 in all.
            this._model.MyIP_Eth = new IpAddress2(this._reader.ReadBytes(4));
            this._reader.ReadBytes(26);
        }

        public virtual void UnPackTimeRefresh()
        {
            // Only the 16-bit value is read; the wrapper object is created new on each call.
            this._model.time_refresh = new Ttime_refresh();
            this._model.time_refresh.time_refresh = this._reader.ReadUInt16();
        }

        public virtual void UnPackDevicePort(Theading_device device)
        {
            device.port = new TDevice();
            // In the port byte, bits 0 and 1 select the port (0 to 3), bit 4 is commercial_synh,
            // bit 6 disable_opros and bit 7 disable_synh; bits 2, 3 and 5 are not read. For
            // example, 0x92 gives port 2, commercial_synh 1 and disable_synh 1.
            var portDef = this._reader.ReadByte();
            device.port.port = Convert.ToByte(portDef & 0x03);
            device.port.commercial_synh = Convert.ToByte((portDef >> 4) & 0x01);
            device.port.disable_opros = Convert.ToByte((portDef >> 6) & 0x01);
            device.port.disable_synh = Convert.ToByte((portDef >> 7) & 0x01);
        }

        public virtual void UnPackDeviceType(Theading_device device)
        {
            device.type_device = this._reader.ReadByte();
        }

        public virtual void UnPackDeviceAddress(Theading_device device)
        {
            device.address_device = this._reader.ReadUInt16();
        }

        public virtual void UnPackDevicePassword(Theading_device device)
        {
            // The password is kept as eight raw bytes and is not decoded as text.
            device.password = new List<byte>();
            device.password.AddRange(this._reader.ReadBytes(8));
        }

        public virtual void UnPackDeviceParameter(Tadress address)
        {
            // Each entry is 16 bits: the low 10 bits are the parameter number (0 to 1023) and the
            // top 6 bits the group (0 to 63). For example, 0x0C05 gives parameter 5 and group 3.
            ushort value0 = this._reader.ReadUInt16();
            address.parameters = Convert.ToUInt16(value0 & 0x03FF);
            address.group = Convert.ToUInt16((value0 >> 10) & 0x3F);
        }

        public virtual void UnPackDeviceParameters(Theading_device device)
        {
            // Always 60 entries, so the table is 120 bytes. After loading the list always has 60
            // items, including any entries packed as 0xFFFF filler.
            device.convert_table = new List<Tadress>();
            for (int i = 0; i < 60; i++)
            {
                Tadress address = new Tadress();
                this.UnPackDeviceParameter(address);
                device.convert_table.Add(address);
            }
        }

        /// <summary>
        /// A device record of 132 bytes: port byte, type byte, 16-bit address, 8-byte password and
        /// the 120-byte table, in this order.
        /// </summary>
        public virtual void UnPackDevice(Theading_device device)
        {
            this.UnPackDevicePort(device);
            this.UnPackDeviceType(device);
            this.UnPackDeviceAddress(device);
            this.UnPackDevicePassword(device);
            this.UnPackDeviceParameters(device);
        }

        public virtual void UnPackDevices()
        {
            // The 16-bit count comes first. Of the 32 slots of 132 bytes that follow, the first
            // amount_devices are parsed and the rest are skipped.
            this._model.amount_devices = this._reader.ReadUInt16();

            this._model.port_devices = new List<Theading_device>();

            for (int i = 0; i < 32; i++)
            {
                if (this._model.amount_devices > i)
                {
                    var device = new Theading_device();
                    this.UnPackDevice(device);
                    this._model.port_devices.Add(device);
                }
                else
                {
                    this._reader.ReadBytes(132);
                }
            }
        }

        public virtual void UnPackGroupDescriptorCommon(Tgroup_descriptor group)
        {
            group.common_descriptor = new Tgroup_common_descriptor();
            // Bits 0 to 11 hold the parameter count (up to 4095), bits 12 and 13 the type and bit
            // 14 the sign; bit 15 is not read.
            ushort value0 = this._reader.ReadUInt16();
            group.common_descriptor.amount_parameters = Convert.ToUInt16(value0 & 0xFFF);
            group.common_descriptor.type = Convert.ToByte((value0 >> 12) & 0x03);
            group.common_descriptor.sign = Convert.ToByte((value0 >> 14) & 0x01);
        }

        public virtual void UnPackGroupDescriptorChannel(Tchanel_descriptor channel)
        {
            // Six algorithm flags sit in bits 0 to 5; bits 6 and 7 are not read.
            byte value0 = this._reader.ReadByte();
            channel.absolut_adaptiv_algoritm = Convert.ToByte(value0 & 0x01);
            channel.relative_adaptiv_algoritm = Convert.ToByte((value0 >> 1) & 0x01);
            channel.limit_adaptiv_algoritm = Convert.ToByte((value0 >> 2) & 0x01);
            channel.periodic_algoritm = Convert.ToByte((value0 >> 3) & 0x01);
            channel.request_100_101_enabled = Convert.ToByte((value0 >> 4) & 0x01);
            channel.background_algoritm = Convert.ToByte((value0 >> 5) & 0x01);
        }

        public virtual void UnPackGroupDescriptorChannels(Tgroup_descriptor group)
        {
            // Each group descriptor carries four channel flag bytes.
            group.channel_descriptor = new List<Tchanel_descriptor>();
            for (int i = 0; i < 4; i++)
            {
                var channel = new Tchanel_descriptor();
                this.UnPackGroupDescriptorChannel(channel);
                group.channel_descriptor.Add(channel);
            }
        }

        public virtual void UnPackGroupDescriptorName(Tgroup_descriptor group)
        {
            // A 32-byte name cut at the first zero, completing the 38-byte descriptor (2 + 4 +
            // 32).
            group.GroupName = Encoding.GetEncoding(1251).GetString(this._reader.ReadBytes(32).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void UnPackGroupDescriptor(Tgroup_descriptor group)
        {
            this.UnPackGroupDescriptorCommon(group);
            this.UnPackGroupDescriptorChannels(group);
            this.UnPackGroupDescriptorName(group);
        }

        public virtual void UnPackGroupDescriptors()
        {
            // The count is stored in amount_of_group, which UnPackGroups later uses for its own
            // table, so this step must run first. The 62 slots of 38 bytes are followed by two
            // skipped bytes.
            var goupDescriptors = this._reader.ReadUInt16();
            this._model.amount_of_group = goupDescriptors;

            this._model.group_descriptors = new List<Tgroup_descriptor>();
            for (int i = 0; i < 62; i++)
            {
                if (this._model.amount_of_group > i)
                {
                    var group = new Tgroup_descriptor();
                    this.UnPackGroupDescriptor(group);
                    this._model.group_descriptors.Add(group);
                }
                else
                {
                    this._reader.ReadBytes(38);
                }
            }

            this._reader.ReadBytes(2);
        }

        public virtual void UnPackHeadChannelEnableIp(Thead_chanel channel)
        {
            channel.enable_IP = new IpAddress2(this._reader.ReadBytes(4));
        }

        public virtual void UnPackHeadChannelPort(Thead_chanel channel)
        {
            channel.port = this._reader.ReadUInt16();
        }

        public virtual void UnPackHeadChannelAddress(Thead_chanel channel)
        {
            channel.chanel_address = this._reader.ReadUInt16();
        }

        public virtual void UnPackHeadChannelEnableDisable(Thead_chanel channel)
        {
            // An enable object the channel already has is reused; a new one is created only when
            // there is none.
            if (channel.enable == null)
            {
                channel.enable = new TEnableDisable();
            }

            // 24 of the 32 bits are mapped: bits 0 to 7 are single flags, bits 8 to 11 adr, bits
            // 12 to 15 group, bits 16 to 18 select_protocol and bits 19 to 23 single flags. The
            // top byte is ignored. For example, 0x00080021 gives enable_TU 1, active_socket 1 and
            // disable_socket 1.
            uint value0 = this._reader.ReadUInt32();
            channel.enable.enable_TU = (byte)(value0 & 0x01);
            channel.enable.enable_programming = (byte)((value0 >> 1) & 0x01);
            channel.enable.enable_synh_time = (byte)((value0 >> 2) & 0x01);
            channel.enable.enable_sverhadaptive = (byte)((value0 >> 3) & 0x01);
            channel.enable.overwrite_default_port = (byte)((value0 >> 4) & 0x01);
            channel.enable.active_socket = (byte)((value0 >> 5) & 0x01);
            channel.enable.NT = (byte)((value0 >> 6) & 0x01);
            channel.enable.IV = (byte)((value0 >> 7) & 0x01);
            channel.enable.adr = (byte)((value0 >> 8) & 0x0F);
            channel.enable.group = (byte)((value0 >> 12) & 0x0F);
            channel.enable.select_protocol = (byte)((value0 >> 16) & 0x07);
            channel.enable.disable_socket = (byte)((value0 >> 19) & 0x01);
            channel.enable.compress_adress = (byte)((value0 >> 20) & 0x01);
            channel.enable.Select_eth_port = (byte)((value0 >> 21) & 0x01);
            channel.enable.close_afte10min_of_silence = (byte)((value0 >> 22) & 0x01);
            channel.enable.send_Busy = (byte)((value0 >> 23) & 0x01);
        }

        /// <summary>
        /// A 12-byte channel record: IP address, port, channel address, then the flag word.
        /// </summary>
        public virtual void UnPackHeadChannel(Thead_chanel channel)
        {
            this.UnPackHeadChannelEnableIp(channel);
            this.UnPackHeadChannelPort(channel);
            this.UnPackHeadChannelAddress(channel);
            this.UnPackHeadChannelEnableDisable(channel);
        }

        public virtual void UnPackHeadChannels()
        {
            // Always reads four channel records. Unlike the device and group tables, there is no
            // count in the image.
            this._model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < 4; i++)
            {
                var channel = new Thead_chanel();
                this.UnPackHeadChannel(channel);
                this._model.head_chanels.Add(channel);
            }
        }

        public virtual void UnPackGroupDelta(Tgroup group)
        {
            group.delta_absolut = this._reader.ReadUInt16();
            group.delta_relative = this._reader.ReadUInt16();
        }

        public virtual void UnPackGroupBound(Tgroup group)
        {
            group.upper_bound = this._reader.ReadUInt16();
            group.lower_bound = this._reader.ReadUInt16();
        }

        public virtual void UnPackGroupTimeTransmit(Tgroup group)
        {
            group.time_transmit = new Ttime_transmit();
            // Bits 0 to 5 hold the minute (0 to 63) and bits 6 and 7 the shift. For example, 0xC5
            // gives minute 5 and shift 3.
            var time_transmit = this._reader.ReadByte();
            group.time_transmit.minute = Convert.ToByte(time_transmit & 0x3F);
            group.time_transmit.shift = Convert.ToByte((time_transmit >> 6) & 0x03);
        }

        public virtual void UnPackGroupTI(Tgroup group)
        {
            group.TI = new List<byte>();
            for (int i = 0; i < 5; i++)
            {
                group.TI.Add(this._reader.ReadByte());
            }
        }

        /// <summary>
        /// A group record of 14 bytes: two 16-bit deltas, two 16-bit bounds, the time byte and five
        /// TI bytes.
        /// </summary>
        public virtual void UnPackGroup(Tgroup group)
        {
            this.UnPackGroupDelta(group);
            this.UnPackGroupBound(group);
            this.UnPackGroupTimeTransmit(group);
            this.UnPackGroupTI(group);
        }

        public virtual void UnPackGroups()
        {
            // Uses amount_of_group from UnPackGroupDescriptors, so groups and descriptors are
            // parsed for the same slots. The rest of the 62 slots of 14 bytes are skipped.
            this._model.groups = new List<Tgroup>();
            for (int i = 0; i < 62; i++)
            {
                if (this._model.amount_of_group > i)
                {
                    var group = new Tgroup();
                    this.UnPackGroup(group);
                    this._model.groups.Add(group);
                }
                else
                {
                    this._reader.ReadBytes(14);
                }
            }
        }

        public virtual void UnPackTransmitElementExtendedGroupComposition(Textended_group_composition composition)
        {
            // 64 bytes: an amount byte, then 63 member bytes. All 63 members are read whatever the
            // amount says, so the member list always has 63 entries.
            composition.amount = this._reader.ReadByte();
            composition.member = new List<byte>();
            for (int i = 0; i < 63; i++)
            {
                composition.member.Add(this._reader.ReadByte());
            }
        }

        public virtual void UnPackTransmitElementStandartmposition(Tstandart_group_composition composition)
        {
            // 16 bytes: an amount byte, then 15 member bytes, all kept regardless of the amount.
            composition.amount = this._reader.ReadByte();
            composition.member = new List<byte>();
            for (int i = 0; i < 15; i++)
            {
                composition.member.Add(this._reader.ReadByte());
            }
        }

        public virtual void UnPackTransmitElementAdaptiveComposition(Tadj_tx_element element)
        {
            element.adaptive_composition = new Textended_group_composition();
            this.UnPackTransmitElementExtendedGroupComposition(element.adaptive_composition);
        }

        public virtual void UnPackTransmitElementBackhroundComposition(Tadj_tx_element element)
        {
            element.background_composition = new Textended_group_composition();
            this.UnPackTransmitElementExtendedGroupComposition(element.background_composition);
        }

        public virtual void UnPackTransmitElementPeriodicComposition(Tadj_tx_element element)
        {
            element.periodic_composition = new Textended_group_composition();
            this.UnPackTransmitElementExtendedGroupComposition(element.periodic_composition);
        }

        public virtual void UnPackTransmitElementCommand100Amount(Tadj_tx_element element)
        {
            element.amount_100_group = this._reader.ReadUInt16();
        }

        public virtual void UnPackTransmitElementCommand100Composition(Tadj_tx_element element)
        {
            element.common100_composition = new Textended_group_composition();
            this.UnPackTransmitElementExtendedGroupComposition(element.common100_composition);
        }

        public virtual void UnPackTransmitElementCommand100Group(Tadj_tx_element element)
        {
            // Sixteen 16-byte slots, 256 bytes in all, follow the common composition; slots that
            // are not parsed are skipped.
            element.group_100 = new List<Tstandart_group_composition>();
            for (int i = 0; i < 16; i++)
            {
                if (i < element.amount_100_group - 1)
                {
                    var composition = new Tstandart_group_composition();
                    this.UnPackTransmitElementStandartmposition(composition);
                    element.group_100.Add(composition);
                }
                else
                {
                    this._reader.ReadBytes(16);
                }
            }
        }

        public virtual void UnPackTransmitElementCommand100(Tadj_tx_element element)
        {
            this.UnPackTransmitElementCommand100Amount(element);
            this.UnPackTransmitElementCommand100Composition(element);
            this.UnPackTransmitElementCommand100Group(element);
        }

        public virtual void UnPackTransmitElementCommand101Amount(Tadj_tx_element element)
        {
            element.amount_101_group = this._reader.ReadUInt16();
        }

        public virtual void UnPackTransmitElementCommand101Group(Tadj_tx_element element)
        {
            // Five 16-byte slots; the first amount_101_group are parsed and the rest skipped.
            element.group_101 = new List<Tstandart_group_composition>();
            for (int i = 0; i < 5; i++)
            {
                if (i < element.amount_101_group)
                {
                    var composition = new Tstandart_group_composition();
                    this.UnPackTransmitElementStandartmposition(composition);
                    element.group_101.Add(composition);
                }
                else
                {
                    this._reader.ReadBytes(16);
                }
            }
        }

        public virtual void UnPackTransmitElementCommand101(Tadj_tx_element element)
        {
            this.UnPackTransmitElementCommand101Amount(element);
            this.UnPackTransmitElementCommand101Group(element);
        }

        /// <summary>
        /// A transmit element of 596 bytes: three 64-byte compositions, then the 100 block (2 + 64
        /// + 256) and the 101 block (2 + 80).
        /// </summary>
        public virtual void UnPackTransmitElement(Tadj_tx_element element)
        {
            this.UnPackTransmitElementAdaptiveComposition(element);
            this.UnPackTransmitElementBackhroundComposition(element);
            this.UnPackTransmitElementPeriodicComposition(element);
            this.UnPackTransmitElementCommand100(element);
            this.UnPackTransmitElementCommand101(element);
        }

        public virtual void UnPackTransmitElements()
        {
            // Always four elements, with no count in the image.
            this._model.transmit_elements = new List<Tadj_tx_element>();
            for (int i = 0; i < 4; i++)
            {
                var element = new Tadj_tx_element();
                this.UnPackTransmitElement(element);
                this._model.transmit_elements.Add(element);
            }
        }
        #endregion

        #region serializer

        public virtual void PackDeviceInfo()
        {
            // The reader takes two 32-bit words here, so GetBytes must supply eight bytes for the
            // later sections to stay aligned.
            this._bytes.AddRange(this._model.deviceInfo.GetBytes());
        }

        public virtual void PackResetTimeout()
        {
            this._bytes.AddRange(BitConverter.GetBytes(this._model.TCP_without_receive_Timeout));
        }

        public virtual void PackCsdGprs()
        {
            // The fields are summed rather than masked, so each must be 0 or 1 to stay in its own
            // bit. Bit 2 is always written as zero.
            byte value0 = 0;
            value0 += Convert.ToByte(this._model.csd_gprs.select0506_skvoznoi);
            value0 += (byte)(Convert.ToByte(this._model.csd_gprs.enable_104) << 1);
            value0 += (byte)(Convert.ToByte(this._model.csd_gprs.enable_directGSM_485) << 3);
            value0 += (byte)(Convert.ToByte(this._model.csd_gprs.enable_log_ppp_packets) << 4);
            value0 += (byte)(Convert.ToByte(this._model.csd_gprs.enable_log_IPppp_packets) << 5);
            this._bytes.Add(value0);
            this._bytes.AddRangeMask(1, 0);
        }

        public virtual void PackInfoString()
        {
            if (this._model.string_of_location == null) this._model.string_of_location = string.Empty;
            // Padding is computed from the character count. In code page 1251 each character
            // encodes to one byte, so text up to 128 characters fills the field exactly. Longer
            // text is cut to 128 bytes.
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(this._model.string_of_location).Take(128));
            if (this._model.string_of_location.Length < 128)
            {
                this._bytes.AddRangeMask(128 - this._model.string_of_location.Length, 0);
            }
        }

        public virtual void PackAuthorization()
        {
            if (this._model.user_name_string == null) this._model.user_name_string = string.Empty;
            // Uses the same scheme as the location field: a 128-byte user name, then a 128-byte
            // password, each cut or zero-padded.
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(this._model.user_name_string).Take(128));
            if (this._model.user_name_string.Length < 128)
            {
                this._bytes.AddRangeMask(128 - this._model.user_name_string.Length, 0);
            }

            if (this._model.password_string == null) this._model.password_string = string.Empty;
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(this._model.password_string).Take(128));
            if (this._model.password_string.Length < 128)
            {
                this._bytes.AddRangeMask(128 - this._model.password_string.Length, 0);
            }

            // Two trailing bytes written as 0xFF, which UnPackAuthorization skips.
            this._bytes.AddRangeMask(2, 0xFF);
        }

        public virtual void PackCommon()
        {
            this._bytes.Add(this._model.repeat_answer);
            this._bytes.Add(this._model.reset_command);
            // Two reserved zero bytes between reset_command and the GSM baud rate.
            this._bytes.AddRangeMask(2, 0x0);
            this._bytes.AddRange(BitConverter.GetBytes(this._model.BaudRateGSM));
            for (int i = 0; i < 2; i++)
            {
                // A missing 485 rate is written as zero, so a shorter list still fills eight
                // bytes. Entries beyond two are not written.
                if (i < this._model.BaudRate485.Count)
                {  
                    this._bytes.AddRange(BitConverter.GetBytes(this._model.BaudRate485[i]));
                }
                else
                {
                    this._bytes.AddRangeMask(4, 0x0);
                }               
            }

            this._bytes.AddRange(BitConverter.GetBytes(this._model.TIMEOUT_TCP_MODBUS));
            // The counts are taken from the list sizes, not from numb_of_answer and its siblings.
            // After packing, the reader therefore parses as many slots as the lists held, up to
            // the slot limits.
            this._bytes.AddRange(BitConverter.GetBytes((ushort)this._model.Answers.Count));
            this._bytes.AddRange(BitConverter.GetBytes((ushort)this._model.Commands.Count));
            this._bytes.AddRange(BitConverter.GetBytes((ushort)this._model.Messages.Count));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.shift_from_UTC));
        }

        public virtual void PackPing()
        {
            // Each value must fit its field, because the shifted parts are summed: ping_time and
            // reset_time 7 bits, ping_wait_time 5, unanswer_ping 3, and the two flags 1. Tracing
            // enable 1, ping_time 10, wait 5, unanswer 3, progressive 1 and reset 20 gives 1 + 20
            // + 1280 + 24576 + 65536 + 2621440 = 2712853, which is 0x296515.
            uint pingSet = 0;
            pingSet += Convert.ToUInt32(this._model.Ping.enable_PING);
            pingSet += Convert.ToUInt32(this._model.Ping.ping_time) << 1;
            pingSet += Convert.ToUInt32(this._model.Ping.ping_wait_time) << 8;
            pingSet += Convert.ToUInt32(this._model.Ping.unanswer_ping) << 13;
            pingSet += Convert.ToUInt32(this._model.Ping.progressive_reset) << 16;
            pingSet += Convert.ToUInt32(this._model.Ping.reset_time) << 17;
            this._bytes.AddRange(BitConverter.GetBytes(pingSet));
            // The address must yield four bytes, matching the four UnPackPing reads.
            this._bytes.AddRange(this._model.Ping.PING_adr.GetBytes());
        }

        public virtual void PackRingTimeout()
        {
            this._bytes.Add(this._model.RING_timeout);
            this._bytes.Add(this._model.NO_CARRIER_answer);
            this._bytes.AddRangeMask(2, 0x0);
            this._bytes.AddRange(BitConverter.GetBytes(this._model.TU_wait_ring_modem));
        }

        public virtual void PackWismo()
        {
            this._bytes.Add(this._model.programming_Wismo.PPP_state);
            this._bytes.Add(this._model.programming_Wismo.RING_state);
            this._bytes.Add(this._model.programming_Wismo.close_soket);
            this._bytes.Add(this._model.programming_Wismo.wait_Ring_state);
            this._bytes.AddRange(BitConverter.GetBytes(this._model.programming_Wismo.timeout_min));
 
            // command_doing is indexed directly, so the list needs at least 32 entries; any extra
            // entries are not written.
            for (int i = 0; i < 32; i++)
            {
                this._bytes.Add(this._model.programming_Wismo.command_doing[i]);
            }
        }

        public virtual void PackAnswer(TAnswer answer)
        {
            if (answer.answer_rec == null) answer.answer_rec = string.Empty;

            // The length byte is the character count, cut like the text to the 50-byte field. In
            // code page 1251 this equals the encoded byte count.
            this._bytes.Add((byte)Math.Min(answer.answer_rec.Length, 50));
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(answer.answer_rec).Take(50));
            if (answer.answer_rec.Length < 50)
            {
                this._bytes.AddRangeMask(50 - answer.answer_rec.Length, 0);
            }
        }

        public virtual void PackAnswers()
        {
            for (int i = 0; i < 32; i++)
            {
                if (i < this._model.Answers.Count)
                {
                    var answer = this._model.Answers[i];
                    this.PackAnswer(answer);
                }
                else
                {
                    // An unused answer slot is written as 51 zero bytes. The reader skips it by
                    // count and does not inspect it.
                    this._bytes.AddRangeMask(51, 0);
                }
            }
        }

        public virtual void PackCommandCommon(TCommand command)
        {
            if (command.command_send == null) command.command_send = string.Empty;

            // The count byte is followed by the text, zero padding up to 57, the reset count, a
            // reserved byte and the timeout, giving 62 bytes; longer text is cut to 57.
            this._bytes.Add((byte)Math.Min(command.command_send.Length, 57));
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(command.command_send).Take(57));
            if (command.command_send.Length < 57)
            {
                this._bytes.AddRangeMask(57 - command.command_send.Length, 0);
            }

            this._bytes.Add(command.count_to_reset);
            this._bytes.AddRangeMask(1, 0);
            this._bytes.AddRange(BitConverter.GetBytes(command.command_timeout));
        }

        public virtual void PackCommandSelectNextState(Tselect_state_sokets state)
        {
            this._bytes.Add(state.num_answer);
            // Writes the 6-byte entry with zero in both reserved bytes, in the order
            // UnPackCommandSelectNextState reads.
            this._bytes.AddRange(BitConverter.GetBytes(state.time_to_next_command));
            this._bytes.AddRangeMask(1, 0);
            this._bytes.Add(state.new_status);
            this._bytes.AddRangeMask(1, 0);
        }

        public virtual void PackCommandSelectNextStates(TCommand command)
        {
            // An entry past the list is six zero bytes, which read back as a terminator (answer 0,
            // status 0). So a list of two ordinary states returns from a round trip with a third
            // 0/0 entry. Entries beyond ten are not written.
            for (int i = 0; i < 10; i++)
            {
                if (i < command.select_next_state.Count)
                {
                    this.PackCommandSelectNextState(command.select_next_state[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(6, 0);
                }
            }
        }

        public virtual void PackCommand(TCommand command)
        {
            this.PackCommandCommon(command);
            this.PackCommandSelectNextStates(command);
        }

        public virtual void PackCommands()
        {
            for (int i = 0; i < 20; i++)
            {
                if (i < this._model.Commands.Count)
                {
                    this.PackCommand(this._model.Commands[i]);
                }
                else
                {
                    // 122 zero bytes per unused command slot: 62 common bytes plus 10 × 6 state
                    // bytes.
                    this._bytes.AddRangeMask(122, 0);
                }
            }
        }

        public virtual void PackMessage(TMessage message)
        {
            // Mess must be set; its text slot is packed exactly like an answer.
            this.PackAnswer(message.Mess);
            this._bytes.Add(message.new_status);
            this._bytes.AddRange(BitConverter.GetBytes(message.message_timeout));
        }

        public virtual void PackMessages()
        {
            for (int i = 0; i < 16; i++)
            {
                if (i < this._model.Messages.Count)
                {
                    this.PackMessage(this._model.Messages[i]);
                }
                else
                {
                    // Writes 54 zero bytes per empty slot, then two zero bytes after the table
                    // that UnPackMessages skips.
                    this._bytes.AddRangeMask(54, 0);
                }
            }

            this._bytes.AddRangeMask(2, 0);
        }

        public virtual void PackTimers()
        {
            this._bytes.AddRange(BitConverter.GetBytes(this._model.TIMER1));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.TIMER2));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.TIMER3));
        }

        public virtual void PackEphemeralPorts()
        {
            this._bytes.AddRange(BitConverter.GetBytes(this._model.EPHEMERAL_PORT_START));
            this._bytes.AddRange(BitConverter.GetBytes(this._model.EPHEMERAL_PORT_END));
        }

        public virtual void PackMaxNumberMessages()
        {
            this._bytes.Add(this._model.max_numbr_of_message);
            this._bytes.Add(this._model.numbr_of_uncon_message);
        }

        public virtual void PackMyIp()
        {
            // Four address bytes, then 26 zero bytes, matching the 30 bytes UnPackMyIp consumes.
            this._bytes.AddRange(this._model.MyIP_Eth.GetBytes());
            this._bytes.AddRangeMask(26, 0);
        }

        public virtual void PackTimeRefreshs()
        {
            this._bytes.AddRange(BitConverter.GetBytes(this._model.time_refresh.time_refresh));
        }

        public virtual void PackDevicePort(Theading_device device)
        {
            // Convert.ToByte throws OverflowException when a shifted flag exceeds 255; for
            // example, disable_synh 2 becomes 256. port must fit bits 0 and 1 so that it does not
            // reach bit 2.
            byte portDef = 0;
            portDef += Convert.ToByte(device.port.port);
            portDef += Convert.ToByte(device.port.commercial_synh << 4);
            portDef += Convert.ToByte(device.port.disable_opros << 6);
            portDef += Convert.ToByte(device.port.disable_synh << 7);
            this._bytes.Add(portDef);
        }

        public virtual void PackDeviceType(Theading_device device)
        {
            this._bytes.Add(device.type_device);
        }

        public virtual void PackDeviceAddress(Theading_device device)
        {
            this._bytes.AddRange(BitConverter.GetBytes(device.address_device));
        }

        public virtual void PackDevicePassword(Theading_device device)
        {
            // Writes the password list as it is. It must hold exactly eight bytes for the device
            // record to keep its 132-byte size.
            this._bytes.AddRange(device.password);
        }

        public virtual void PackDeviceParameter(Tadress address)
        {
            // The reverse of UnPackDeviceParameter: parameters 5 and group 3 give 5 + 3 × 1024 =
            // 3077, which is 0x0C05.
            ushort parameters = 0;
            parameters += Convert.ToUInt16(address.parameters);
            parameters += Convert.ToUInt16(address.group << 10);
            this._bytes.AddRange(BitConverter.GetBytes(parameters));
        }

        public virtual void PackDeviceParameters(Theading_device device)
        {
            for (int i = 0; i < 60; i++)
            {
                if (i < device.convert_table.Count)
                {
                    this.PackDeviceParameter(device.convert_table[i]);
                }
                else
                {
                    // Filler entries are 0xFFFF and read back as parameter 1023, group 63.
                    this._bytes.AddRangeMask(2, 0xFF);
                }
            }
        }

        public virtual void PackDevice(Theading_device device)
        {
            this.PackDevicePort(device);
            this.PackDeviceType(device);
            this.PackDeviceAddress(device);
            this.PackDevicePassword(device);
            this.PackDeviceParameters(device);
        }

        public virtual void PackDevices()
        {
            // The header is amount_devices, while the slots are filled from port_devices. The
            // reader parses the first amount_devices slots whatever the list holds.
            this._bytes.AddRange(BitConverter.GetBytes(this._model.amount_devices));          
            for (int i = 0; i < 32; i++)
            {
                if (i < this._model.port_devices.Count)
                {             
                    this.PackDevice(this._model.port_devices[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(132, 0);
                }
            }
        }

        public virtual void PackGroupDescriptorCommon(Tgroup_descriptor group)
        {
            // The reverse of UnPackGroupDescriptorCommon. amount_parameters must fit 12 bits and
            // type 2 bits, or the sum runs into the next field.
            ushort common = 0;
            common += Convert.ToUInt16(group.common_descriptor.amount_parameters);
            common += Convert.ToUInt16(group.common_descriptor.type << 12);
            common += Convert.ToUInt16(group.common_descriptor.sign << 14);
            this._bytes.AddRange(BitConverter.GetBytes(common));
        }

        public virtual void PackGroupDescriptorChannel(Tchanel_descriptor channel)
        {
            // Each flag must be 0 or 1 to land on its own bit, since the shifted values are
            // summed.
            byte newChannel = 0;
            newChannel += Convert.ToByte(channel.absolut_adaptiv_algoritm);
            newChannel += Convert.ToByte(channel.relative_adaptiv_algoritm << 1);
            newChannel += Convert.ToByte(channel.limit_adaptiv_algoritm << 2);
            newChannel += Convert.ToByte(channel.periodic_algoritm << 3);
            newChannel += Convert.ToByte(channel.request_100_101_enabled << 4);
            newChannel += Convert.ToByte(channel.background_algoritm << 5);
            this._bytes.Add(newChannel);
        }

        public virtual void PackGroupDescriptorChannels(Tgroup_descriptor group)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i < group.channel_descriptor.Count)
                {
                    this.PackGroupDescriptorChannel(group.channel_descriptor[i]);
                }
                else
                {
                    // A missing channel descriptor is a zero byte, with all algorithms off. A list
                    // of more than four is cut to four.
                    this._bytes.AddRangeMask(1, 0);
                }
            }
        }

        public virtual void PackGroupDescriptorName(Tgroup_descriptor group)
        {
            if (group.GroupName == null) group.GroupName = string.Empty;
            this._bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(group.GroupName).Take(32));
            if (group.GroupName.Length < 32)
            {
                this._bytes.AddRangeMask(32 - group.GroupName.Length, 0);
            }
        }

        public virtual void PackGroupDescriptor(Tgroup_descriptor group)
        {
            this.PackGroupDescriptorCommon(group);
            this.PackGroupDescriptorChannels(group);
            this.PackGroupDescriptorName(group);
        }

        public virtual void PackGroupDescriptors()
        {
            // The count written is amount_of_group, which also decides how many slots PackGroups
            // fills, while the descriptor slots come from group_descriptors.
            this._bytes.AddRange(BitConverter.GetBytes(this._model.amount_of_group));
            for (int i = 0; i < 62; i++)
            {
                if (i < this._model.group_descriptors.Count)
                {
                    this.PackGroupDescriptor(this._model.group_descriptors[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(38, 0);
                }
            }

            this._bytes.AddRangeMask(2, 0);
        }

        public virtual void PackHeadChannelEnableIp(Thead_chanel channel)
        {
            this._bytes.AddRange(channel.enable_IP.GetBytes());
        }

        public virtual void PackHeadChannelPort(Thead_chanel channel)
        {
            this._bytes.AddRange(BitConverter.GetBytes(channel.port));
        }

        public virtual void PackHeadChannelAddress(Thead_chanel channel)
        {
            this._bytes.AddRange(BitConverter.GetBytes(channel.chanel_address));
        }

        public virtual void PackHeadChannelEnableDisable(Thead_chanel channel)
        {
            // The reverse of UnPackHeadChannelEnableDisable. adr and group must fit 4 bits and
            // select_protocol 3 bits, because the parts are summed.
            uint enableDisable = 0;
            enableDisable += Convert.ToUInt32(channel.enable.enable_TU);
            enableDisable += Convert.ToUInt32(channel.enable.enable_programming << 1);
            enableDisable += Convert.ToUInt32(channel.enable.enable_synh_time << 2);
            enableDisable += Convert.ToUInt32(channel.enable.enable_sverhadaptive << 3);
            enableDisable += Convert.ToUInt32(channel.enable.overwrite_default_port << 4);
            enableDisable += Convert.ToUInt32(channel.enable.active_socket << 5);
            enableDisable += Convert.ToUInt32(channel.enable.NT << 6);
            enableDisable += Convert.ToUInt32(channel.enable.IV << 7);
            enableDisable += Convert.ToUInt32(channel.enable.adr << 8);
            enableDisable += Convert.ToUInt32(channel.enable.group << 12);
            enableDisable += Convert.ToUInt32(channel.enable.select_protocol << 16);
            enableDisable += Convert.ToUInt32(channel.enable.disable_socket << 19);
            enableDisable += Convert.ToUInt32(channel.enable.compress_adress << 20);
            enableDisable += Convert.ToUInt32(channel.enable.Select_eth_port << 21);
            enableDisable += Convert.ToUInt32(channel.enable.close_afte10min_of_silence << 22);
            enableDisable += Convert.ToUInt32(channel.enable.send_Busy << 23);
            this._bytes.AddRange(BitConverter.GetBytes(enableDisable));
        }

        public virtual void PackHeadChannel(Thead_chanel channel)
        {
            this.PackHeadChannelEnableIp(channel);
            this.PackHeadChannelPort(channel);
            this.PackHeadChannelAddress(channel);
            this.PackHeadChannelEnableDisable(channel);
        }

        public virtual void PackHeadChannels()
        {
            // The reader always expects four 12-byte blocks. A slot without a channel is written
            // as a disabled socket, which the loader skips.
            for (int i = 0; i < 4; i++)
            {
                if (i < this._model.head_chanels.Count)
                {
                    this.PackHeadChannel(this._model.head_chanels[i]);
                }
                else
                {
                    this.PackHeadChannel(new Thead_chanel { enable_IP = new IpAddress2(), enable = new TEnableDisable { disable_socket = 1 } });
                }
            }
        }

        public virtual void PackGroupDelta(Tgroup group)
        {
            this._bytes.AddRange(BitConverter.GetBytes(group.delta_absolut));
            this._bytes.AddRange(BitConverter.GetBytes(group.delta_relative));
        }

        public virtual void PackGroupBound(Tgroup group)
        {
            this._bytes.AddRange(BitConverter.GetBytes(group.upper_bound));
            this._bytes.AddRange(BitConverter.GetBytes(group.lower_bound));
        }

        public virtual void PackGroupTimeTransmit(Tgroup group)
        {
            // minute must be at most 63 and shift at most 3. Convert.ToByte throws once the
            // shifted shift exceeds 255; for example, shift 4 gives 256.
            byte time_transmit = 0;
            time_transmit += Convert.ToByte(group.time_transmit.minute);
            time_transmit += Convert.ToByte(group.time_transmit.shift << 6);
            this._bytes.Add(time_transmit);
        }

        public virtual void PackGroupTI(Tgroup group)
        {
            // Writes exactly five TI bytes, so the list must hold at least five.
            for (int i = 0; i < 5; i++)
            {
                this._bytes.Add(group.TI[i]);
            }
        }

        public virtual void PackGroup(Tgroup group)
        {
            this.PackGroupDelta(group);
            this.PackGroupBound(group);
            this.PackGroupTimeTransmit(group);
            this.PackGroupTI(group);
        }

        public virtual void PackGroups()
        {
            for (int i = 0; i < 62; i++)
            {
                // Slots below amount_of_group index groups directly, so groups must hold at least
                // that many entries. The remaining slots are 14 zero bytes each.
                if (i < this._model.amount_of_group)
                {
                    this.PackGroup(this._model.groups[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(14, 0);
                }
            }
        }

        public virtual void PackTransmitElementExtendedGroupComposition(Textended_group_composition composition)
        {
            this._bytes.Add(composition.amount);
            // Members beyond the list become zero bytes, and members beyond 63 are dropped. amount
            // is written as stored, not recomputed from the list.
            for (int i = 0; i < 63; i++)
            {
                if (composition.member.Count > i)
                {
                    this._bytes.Add(composition.member[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(1, 0);
                }
            }
        }

        public virtual void PackTransmitElementStandartmposition(Tstandart_group_composition composition)
        {
            this._bytes.Add(composition.amount);
            // Same rule with 15 members: missing members become zero bytes, extra members are
            // dropped, and amount is written as stored.
            for (int i = 0; i < 15; i++)
            {
                if (composition.member.Count > i)
                {
                    this._bytes.Add(composition.member[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(1, 0);
                }
            }
        }

        public virtual void PackTransmitElementAdaptiveComposition(Tadj_tx_element element)
        {
            this.PackTransmitElementExtendedGroupComposition(element.adaptive_composition);
        }

        public virtual void PackTransmitElementBackhroundComposition(Tadj_tx_element element)
        {
            this.PackTransmitElementExtendedGroupComposition(element.background_composition);
        }

        public virtual void PackTransmitElementPeriodicComposition(Tadj_tx_element element)
        {
            this.PackTransmitElementExtendedGroupComposition(element.periodic_composition);
        }

        public virtual void PackTransmitElementCommand100Amount(Tadj_tx_element element)
        {
            this._bytes.AddRange(BitConverter.GetBytes(element.amount_100_group));
        }

        public virtual void PackTransmitElementCommand100Composition(Tadj_tx_element element)
        {
            this.PackTransmitElementExtendedGroupComposition(element.common100_composition);
        }

        public virtual void PackTransmitElementCommand100Group(Tadj_tx_element element)
        {
            // The slots come from group_100.Count, not from amount_100_group. Each unused slot is
            // sixteen zero bytes.
            for (int i = 0; i < 16; i++)
            {
                if (i < element.group_100.Count)
                {
                    this.PackTransmitElementStandartmposition(element.group_100[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(16, 0);
                }
            }
        }

        public virtual void PackTransmitElementCommand100(Tadj_tx_element element)
        {
            this.PackTransmitElementCommand100Amount(element);
            this.PackTransmitElementCommand100Composition(element);
            this.PackTransmitElementCommand100Group(element);
        }

        public virtual void PackTransmitElementCommand101Amount(Tadj_tx_element element)
        {
            this._bytes.AddRange(BitConverter.GetBytes(element.amount_101_group));
        }

        public virtual void PackTransmitElementCommand101Group(Tadj_tx_element element)
        {
            // Five slots filled from group_101. The amount written before them is what the reader
            // uses to decide how many to parse.
            for (int i = 0; i < 5; i++)
            {
                if (i < element.group_101.Count)
                {
                    this.PackTransmitElementStandartmposition(element.group_101[i]);
                }
                else
                {
                    this._bytes.AddRangeMask(16, 0);
                }
            }
        }

        public virtual void PackTransmitElementCommand101(Tadj_tx_element element)
        {
            this.PackTransmitElementCommand101Amount(element);
            this.PackTransmitElementCommand101Group(element);
        }

        public virtual void PackTransmitElement(Tadj_tx_element element)
        {
            this.PackTransmitElementAdaptiveComposition(element);
            this.PackTransmitElementBackhroundComposition(element);
            this.PackTransmitElementPeriodicComposition(element);
            this.PackTransmitElementCommand100(element);
            this.PackTransmitElementCommand101(element);
        }

        public virtual void PackTransmitElements()
        {
            // The reader always expects four. A slot without an element is written empty: no group
            // in any composition.
            for (int i = 0; i < 4; i++)
            {
                if (i < this._model.transmit_elements.Count)
                {
                    this.PackTransmitElement(this._model.transmit_elements[i]);
                }
                else
                {
                    // One composition object is shared by all four fields. Packing only reads it,
                    // so a single instance serves them all.
                    var empty = new Textended_group_composition { member = new List<byte>() };
                    this.PackTransmitElement(new Tadj_tx_element { adaptive_composition = empty, background_composition = empty, periodic_composition = empty, common100_composition = empty, group_100 = new List<Tstandart_group_composition>(), group_101 = new List<Tstandart_group_composition>() });
                }
            }
        }
        #endregion
    }
}
