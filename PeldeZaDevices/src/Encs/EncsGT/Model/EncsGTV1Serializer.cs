/*
 * Extends the V0 layout with one ping block, placed between the common block and the ring timeout
 * block in both read and write order; all other blocks are reused unchanged. The ping block is a
 * 32-bit word of packed fields followed by four address bytes.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
	public class EncsGTV1Serializer : EncsGTV0Serializer
	{
		protected override EncsGTVersion Version => EncsGTVersion.V1;

		public override void DeserializeList()
		{
			UnPackDeviceInfo();
			UnResetTimeout();
			UnPackCsdGprs();
			UnPackInfoString();
			UnPackAuthorization();
			UnPackCommon();
			UnPackPing();
			UnPackRingTimeout();
			UnPackWismo();
			UnPackAnswers();
			UnPackCommands();
			UnPackMessages();
		}

		public override void SerializeList()
		{
			PackDeviceInfo();
			PackResetTimeout();
			PackCsdGprs();
			PackInfoString();
			PackAuthorization();
			PackCommon();
			PackPing();
			PackRingTimeout();
			PackWismo();
			PackAnswers();
			PackCommands();
			PackMessages();
		}

		public virtual void UnPackPing()
		{
			var ping = _reader.ReadUInt32();
			_model.Ping = new TPing();
			// Bit 0 is enable, bits 1–7 ping_time, 8–12 wait time, 13–15 unanswered count, 16
			// progressive reset and 17–23 reset time; bits 24–31 are ignored. For example,
			// 0x00000003 gives enable 1 and ping_time 1.
			_model.Ping.enable_PING = (byte)((ping >> 0) & 0x01);
			_model.Ping.ping_time = (byte)((ping >> 1) & 0x7f);
			_model.Ping.ping_wait_time = (byte)((ping >> 8) & 0x1f);
			_model.Ping.unanswer_ping = (byte)((ping >> 13) & 0x07);
			_model.Ping.progressive_reset = (byte)((ping >> 16) & 0x1);
			_model.Ping.reset_time = (byte)((ping >> 17) & 0x7f);
			_model.Ping.PING_adr = new IpAddress2(_reader.ReadBytes(4));
		}

		public virtual void PackPing()
		{
			uint ping = 0x00;
			// Fields are added without masking, so each value must fit its bit width (for example
			// ping_time 0–127, ping_wait_time 0–31) for UnPackPing to read it back unchanged.
			ping += (uint)Convert.ToByte(_model.Ping.enable_PING) << 0;
			ping += (uint)Convert.ToByte(_model.Ping.ping_time) << 1;
			ping += (uint)Convert.ToByte(_model.Ping.ping_wait_time) << 8;
			ping += (uint)Convert.ToByte(_model.Ping.unanswer_ping) << 13;
			ping += (uint)Convert.ToByte(_model.Ping.progressive_reset) << 16;
			ping += (uint)Convert.ToByte(_model.Ping.reset_time) << 17;
			_bytes.AddRange(BitConverter.GetBytes(ping));
			_bytes.AddRange(_model.Ping.PING_adr.GetBytes());
		}
	}
}
