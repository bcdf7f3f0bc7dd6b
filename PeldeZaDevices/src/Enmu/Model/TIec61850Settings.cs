/*
 * Root of the IEC 61850 configuration, holding the common settings, MMS values, data model, data
 * sets, reports, GOOSE publishers and a raw Heap byte list. None of these members is initialized
 * here, so each stays null until set.
 */
using Connection;
using EnsCommon;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850Settings
	{
		[DataMember]
		public TIec61850SettingsCommon Common { get; set; }

		[DataMember]
		public TIec61850SettingsMms Mms { get; set; }

		[DataMember]
		public TIec61850SettingsModel Model { get; set; }

		[DataMember]
		public List<TIec61850SettingsDataSet> DataSets { get; set; }

		[DataMember]
		public List<TIec61850SettingsReport> Reports { get; set; }

		[DataMember]
		public TIec61850SettingsGooosePublishers GoosePublishers { get; set; }

		[DataMember]
		public List<byte> Heap { get; set; }
	}
}
