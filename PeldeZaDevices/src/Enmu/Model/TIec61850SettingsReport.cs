/*
 * One report setting: a buffered flag, four bytes (Ld, Ln, Ln_i, DataSet), the Name and RptID
 * strings, the OptFlds and TrgOps flag groups, and two uint values, ConfRev and IntgPd.
 */
using Connection;
using EnsCommon;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850SettingsReport
	{
		[DataMember]
		public bool IsBuffered { get; set; }

		[DataMember]
		public byte Ld { get; set; }

		[DataMember]
		public byte Ln { get; set; }

		[DataMember]
		public byte Ln_i { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string RptID { get; set; }

		[DataMember]
		public byte DataSet { get; set; }

		[DataMember]
		public TIec61850SettingsOptFlds OptFlds { get; set; }

		[DataMember]
		public TIec61850SettingsTrgOps TrgOps { get; set; }

		[DataMember]
		public uint ConfRev { get; set; }

		[DataMember]
		public uint IntgPd { get; set; }
	}
}
