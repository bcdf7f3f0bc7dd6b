/*
 * Builds the TVTR logical node. The constructor creates Common and appends seven data objects to
 * Nodes: Vol as SAV, FuFail as SPS, then five ASG entries from VRtg to AngCor. Its last four names
 * match the TCTR list, while Vol and VRtg stand where TCTR has Amp and ARtg.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_TVTR_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_TVTR_Settings( EnmuVersion version )
			: base( version )
		{
			Common = new TIec61850ModelLN_Common_Settings
			{
				Name = "Common"
			};

			Nodes.Add( new TIec61850ModelCDC_SAV_Settings
			{
				Name = "Vol"
			} );

			Nodes.Add( new TIec61850ModelCDC_SPS_Settings
			{
				Name = "FuFail"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "VRtg"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "HzRtg"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "Rat"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "Cor"
			} );
			
			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "AngCor"
			} );
		}
	}
}
