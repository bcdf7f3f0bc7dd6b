/*
 * Extends TIec61850ModelCDC_Node into a mapping node whose Type is fixed to DA. It adds a Settings
 * part with Source and Type bytes, and a Value part with two ushort indexes and a byte list.
 * TIec61850Mapping_NodeCswi adds two node-name strings on top.
 */
using Connection;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850Mapping_Node : TIec61850ModelCDC_Node
	{
		/// <summary>
		/// Both parts start as empty objects, so code that builds a node in memory can set their
		/// fields without null checks.
		/// </summary>
		public TIec61850Mapping_Node()
		{
			Settings = new TIec61850Mapping_NodeBase();
			Value = new TIec61850Mapping_NodeValue();
		}

		[DataMember]
		public override TIec61850ModelCDC_NodeTypeEnum Type { get => TIec61850ModelCDC_NodeTypeEnum.DA; }

		[DataMember]
		public TIec61850Mapping_NodeBase Settings { get; set; }

		[DataMember]
		public TIec61850Mapping_NodeValue Value { get; set; }
	}

	[DataContract]
	public class TIec61850Mapping_NodeBase
	{
		[DataMember]
		public byte Source { get; set; }

		[DataMember]
		public byte Type { get; set; }
	}

	[DataContract]
	public class TIec61850Mapping_NodeCswi : TIec61850Mapping_Node
	{
		[DataMember]
		public string InterlockingNodeName { get; set; }

		[DataMember]
		public string SwitchingNodeName { get; set; }
	}

	[DataContract]
	public class TIec61850Mapping_NodeValue
	{
		[DataMember]
		public ushort Index { get; set; }

		[DataMember]
		public ushort Index2 { get; set; }

		[DataMember]
		public List<byte> Value { get; set; }
	}
}
