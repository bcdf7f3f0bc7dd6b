/*
 * Nine independent booleans for the optional fields of a report, held by
 * TIec61850SettingsReport.OptFlds. Each defaults to false, so a new instance has all of them off.
 */
using Connection;
using EnsCommon;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsOptFlds
	{
		[DataMember]
		public bool segmentation { get; set; }

		[DataMember]
		public bool conf_revision { get; set; }

		[DataMember]
		public bool entryID { get; set; }

		[DataMember]
		public bool buffer_overflow { get; set; }

		[DataMember]
		public bool data_reference { get; set; }

		[DataMember]
		public bool data_set_name { get; set; }

		[DataMember]
		public bool reason_for_inclusion { get; set; }

		[DataMember]
		public bool report_time_stamp { get; set; }

		[DataMember]
		public bool sequence_number { get; set; }
	}
}
