/*
 * Builds the ZAXN logical node: the constructor creates Common and appends two MV data objects to
 * Nodes, Vol then Amp.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_ZAXN_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_ZAXN_Settings( EnmuVersion version )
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
				Name = "Amp"
			} );
		}
	}
}
