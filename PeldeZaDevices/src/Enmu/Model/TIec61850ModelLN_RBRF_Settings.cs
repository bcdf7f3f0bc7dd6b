/*
 * Builds the RBRF logical node. The constructor passes the version to the base, creates the Common
 * settings and appends nine named data objects to Nodes in a fixed order, from Str through
 * ReTrMod.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class TIec61850ModelLN_RBRF_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelLN_RBRF_Settings( EnmuVersion version )
			: base( version )
		{
			Common = new TIec61850ModelLN_Common_Settings
			{
				Name = "Common"
			};

			// List order is insertion order, so a positional walk of Nodes sees Str first and
			// ReTrMod ninth.
			Nodes.Add(new TIec61850ModelCDC_ACD_Settings
			{
				Name = "Str"
			});

			Nodes.Add( new TIec61850ModelCDC_ACT_Settings
			{
				Name = "OpEx"
			} );

			Nodes.Add( new TIec61850ModelCDC_ACT_Settings
			{
				Name = "OpIn"
			} );

			Nodes.Add(new TIec61850ModelCDC_ING_Settings
			{
				Name = "FailMod"
			});

			Nodes.Add(new TIec61850ModelCDC_ING_Settings
			{
				Name = "FailTmms"
			});
			
			Nodes.Add(new TIec61850ModelCDC_ING_Settings
			{
				Name = "SPlTrTmms"
			});
			
			Nodes.Add(new TIec61850ModelCDC_ING_Settings
			{
				Name = "TPTrTmms"
			});
			
			Nodes.Add(new TIec61850ModelCDC_ASG_Settings
			{
				Name = "DetValA"
			});
			
			Nodes.Add(new TIec61850ModelCDC_ING_Settings
			{
				Name = "ReTrMod"
			});
			
		}
	}
}
