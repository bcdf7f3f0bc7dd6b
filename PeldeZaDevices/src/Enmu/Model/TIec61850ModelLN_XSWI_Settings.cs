/*
 * Builds the XSWI logical node with Common and seven data objects. Pos, BlkOpn, BlkCls and
 * ChaMotEna match the first four XCBR entries. SwTyp and SwOpCap follow where XCBR has SumSwARs,
 * CBOpCap and POWCap, and MaxOpCap ends both lists.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_XSWI_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_XSWI_Settings( EnmuVersion version )
			: base( version )
		{
			Common = new TIec61850ModelLN_Common_Settings
			{
				Name = "Common"
			};

			Nodes.Add( new TIec61850ModelCDC_DPC_Settings
			{
				Name = "Pos"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPC_Settings
			{
				Name = "BlkOpn"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPC_Settings
			{
				Name = "BlkCls"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPC_Settings
			{
				Name = "ChaMotEna"
			} );

			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "SwTyp"
			} );

			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "SwOpCap"
			} );

			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "MaxOpCap"
			} );
		}
	}
}
