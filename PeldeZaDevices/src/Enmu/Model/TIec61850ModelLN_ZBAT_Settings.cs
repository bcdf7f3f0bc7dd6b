/*
 * Builds the ZBAT logical node. The constructor creates Common and appends nine data objects to
 * Nodes in order: three MV entries (Vol, VolChgRte, Amp), the SPC BatTest, three SPS entries
 * (TestRsl, BatHi, BatLo), and two ASG entries, LoBatVal then HiBatVal.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_ZBAT_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_ZBAT_Settings( EnmuVersion version )
			: base( version )
		{
			Common = new TIec61850ModelLN_Common_Settings
			{
				Name = "Common"
			};

			Nodes.Add( new TIec61850ModelCDC_MV_Settings
			{
				Name = "Vol"
			} );

			Nodes.Add( new TIec61850ModelCDC_MV_Settings
			{
				Name = "VolChgRte"
			} );

			Nodes.Add( new TIec61850ModelCDC_MV_Settings
			{
				Name = "Amp"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPC_Settings
			{
				Name = "BatTest"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPS_Settings
			{
				Name = "TestRsl"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPS_Settings
			{
				Name = "BatHi"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPS_Settings
			{
				Name = "BatLo"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "LoBatVal"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "HiBatVal"
			} );
		}
	}
}
