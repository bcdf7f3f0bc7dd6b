/*
 * Common IEC 61850 settings: the IedName and ApName strings and a Mode byte.
 */
using Connection;
using EnsCommon;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsCommon
	{
		[DataMember]
		public string IedName { get; set; }

		[DataMember]
		public string ApName { get; set; }

		[DataMember]
		public byte Mode { get; set; }
	}
}
