/*
 * Named logical device holding its logical nodes in ListLn; the list has no initializer, so it may
 * be null.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850Model_LogicalDevice
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public List<TIec61850ModelCDC_NodeLN> ListLn { get; set; }
	}
}
