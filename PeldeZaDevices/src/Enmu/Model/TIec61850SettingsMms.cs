/*
 * Addressing values for MMS: three selectors, P as uint and S and T as ushort, plus an AP_Title
 * string and an AE_Qualifer ushort.
 */
using Connection;
using EnsCommon;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsMms
	{
		[DataMember]
		public uint P_Selector { get; set; }

		[DataMember]
		public ushort S_Selector { get; set; }

		[DataMember]
		public ushort T_Selector { get; set; }

		[DataMember]
		public string AP_Title { get; set; }

		[DataMember]
		public ushort AE_Qualifer { get; set; }
	}
}
