/*
 * Builds the XCBR logical node. The constructor creates Common and appends eight data objects to
 * Nodes in this order: Pos as DPC, then the SPC entries BlkOpn, BlkCls and ChaMotEna, then
 * SumSwARs as BCR.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_XCBR_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_XCBR_Settings( EnmuVersion version )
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

			Nodes.Add( new TIec61850ModelCDC_BCR_Settings
			{
				Name = "SumSwARs"
			} );

			// The list ends with three INS entries, CBOpCap, POWCap and MaxOpCap, as entries six
			// to eight.
			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "CBOpCap"
			} );

			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "POWCap"
			} );

			Nodes.Add( new TIec61850ModelCDC_INS_Settings
			{
				Name = "MaxOpCap"
			} );
		}
	}
}
