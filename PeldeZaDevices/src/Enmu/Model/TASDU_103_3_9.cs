/*
 * Element type of TASDU_103TI.ASDU103_3_9: an ASDU byte, a num_TI byte, a 16-bit Adr_element and a
 * byte list named mask.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TASDU_103_3_9
	{
		[DataMember]
		public byte ASDU { get; set; }
		[DataMember]
		public byte num_TI { get; set; }
		[DataMember]
		public UInt16 Adr_element { get; set; }
		[DataMember]
		public List<byte> mask { get; set; }
	}
}
