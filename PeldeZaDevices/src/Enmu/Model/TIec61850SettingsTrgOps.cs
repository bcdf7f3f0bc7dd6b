/*
 * Five trigger booleans held by TIec61850SettingsReport.TrgOps; all of them are false on a new
 * instance.
 */
using Connection;
using EnsCommon;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsTrgOps
	{
		[DataMember]
		public bool general_interrogation { get; set; }

		[DataMember]
		public bool integrity { get; set; }

		[DataMember]
		public bool data_update { get; set; }

		[DataMember]
		public bool quality_change { get; set; }

		[DataMember]
		public bool data_change { get; set; }
	}
}
