/*
 * Data contract with two bytes, num_ASDU12 and identifikator, and a list of TASDU_103_1_2 entries.
 */
using EnsCommon;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TASDU_103TC
	{
		[DataMember]
		public byte num_ASDU12 { get; set; }
		[DataMember]
		public byte identifikator { get; set; }
		[DataMember]
		public List<TASDU_103_1_2> ASDU103_1_2 { get; set; }
	}
}
