/*
 * Data contract pairing a num_ASDU39 byte with a list of TASDU_103_3_9 entries.
 */
using EnsCommon;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TASDU_103TI
	{
		[DataMember]
		public byte num_ASDU39 { get; set; }
		[DataMember]
		public List<TASDU_103_3_9> ASDU103_3_9 { get; set; }
	}
}
