/*
 * Logical-node level of the model tree. It extends the DO node with a Common settings object,
 * LN_Type and LN_Index bytes and a Prefix string, and it can be built only through a constructor
 * that takes an EnmuVersion. Concrete logical nodes derive from it and fill Common and Nodes in
 * their constructors.
 */
using Connection;
using EnsCommon;
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	/// <summary>
	/// Registers the concrete logical-node classes the serializer may meet in place of a declared
	/// TIec61850ModelCDC_NodeLN, for example in TIec61850Model_LogicalDevice.ListLn.
	/// </summary>
	[DataContract]
	[KnownType( typeof( TIec61850ModelLN_Common_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_CILO_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_CSWI_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_GGIO_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_LLN0_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_LPHD_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_MMTR_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_MMXN_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_MMXU_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_MSQI_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_PTOC_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_PTRC_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_RBRF_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_TCTR_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_TVTR_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_XCBR_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_XSWI_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_ZAXN_Settings ) )]
	[KnownType( typeof( TIec61850ModelLN_ZBAT_Settings ) )]
	public class TIec61850ModelCDC_NodeLN : TIec61850ModelCDC_NodeDO
	{
		/// <summary>
		/// Not a DataMember, so the version is only set by the constructor and is not serialized.
		/// </summary>
		protected EnmuVersion Version { get; set; }

		public TIec61850ModelCDC_NodeLN( EnmuVersion version )
		{
			Version = version;
		}

		[DataMember]
		public TIec61850ModelLN_Common_Settings Common { get; set; }

		[DataMember]
		public byte LN_Type { get; set; }

		[DataMember]
		public byte LN_Index { get; set; }

		[DataMember]
		public string Prefix { get; set; }
	}
}
