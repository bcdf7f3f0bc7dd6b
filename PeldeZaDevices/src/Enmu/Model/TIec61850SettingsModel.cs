/*
 * Data-model part of the settings: a raw ModelHeap byte list and the logical devices in
 * Ld_Settings.
 */
using Connection;
using EnsCommon;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsModel
	{
		[DataMember]
		public List<byte> ModelHeap { get; set; }

		[DataMember]
		public List<TIec61850Model_LogicalDevice> Ld_Settings { get; set; }
	}
}
