/*
 * Base node of a recursive tree: each node carries a Type, an Index, a Name, a Parameters word and
 * a child list Nodes. The KnownType list lets the LN, DO and DA subclasses serialize wherever this
 * base type is declared.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	[KnownType(typeof(TIec61850ModelCDC_NodeLN))]
	[KnownType(typeof(TIec61850ModelCDC_NodeDO))]
	[KnownType(typeof(TIec61850ModelCDC_NodeDA))]
	public class TIec61850ModelCDC_Node
	{
		/// <summary>
		/// Nodes starts empty, so subclass constructors can Add children directly.
		/// </summary>
		public TIec61850ModelCDC_Node()
		{
			Nodes = new List<TIec61850ModelCDC_Node>();
		}

		[DataMember]
		public virtual TIec61850ModelCDC_NodeTypeEnum Type { get; set; }

		[DataMember]
		public int Index { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public uint Parameters { get; set; }

		[DataMember]
		public List<TIec61850ModelCDC_Node> Nodes { get; set; }
	}
}
