/*
 * Builds the TCTR logical node. The constructor creates Common and appends six data objects to
 * Nodes: one SAV named Amp, followed by five ASG entries from ARtg to AngCor.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_TCTR_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_TCTR_Settings( EnmuVersion version )
			: base( version )
		{
			// Common is held in its own property and is not one of the entries in Nodes.
			Common = new TIec61850ModelLN_Common_Settings
			{
				Name = "Common"
			};

			Nodes.Add( new TIec61850ModelCDC_SAV_Settings
			{
				Name = "Amp"
			} );

			Nodes.Add( new TIec61850ModelCDC_ASG_Settings
			{
				Name = "ARtg"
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
