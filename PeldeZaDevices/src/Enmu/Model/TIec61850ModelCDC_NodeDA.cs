/*
 * Data-attribute node: a TIec61850Mapping_Node whose Type again reads DA and which adds no
 * members.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelCDC_NodeDA : TIec61850Mapping_Node
	{
		[DataMember]
		public override TIec61850ModelCDC_NodeTypeEnum Type { get => TIec61850ModelCDC_NodeTypeEnum.DA; }
	}
}
