/*
 * Extends the V10 parser with a per-channel "disable fast IP" flag and with mapping of GOOSE
 * subscriber external inputs by position. The two Main overrides run the channel conversion steps
 * in a fixed order: one goes from the stored header to the Channel view model, the other goes
 * back. External discrete (Ts) and analog (Ti) parameters are matched to the subscriber's
 * ExternalDI and ExternalAI lists by their position among parameters of the same type.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
	public class Encs3mV2V11Parser : Encs3mV2V10Parser
	{
		/// <summary>
		/// The flag is stored as a byte, and any nonzero value reads as true.
		/// </summary>
		public virtual void ModelToVModelChannelDisableFastIp(Channel Channel, Thead_chanel head_chanel)
		{
			Channel.DisableFastIP = Convert.ToBoolean(head_chanel.enable.disableFastIP);
		}

		/// <summary>
		/// Runs the same steps as the write path and then adds the GroupAlgoritm and GroupKadrType
		/// steps after the fast-IP flag.
		/// </summary>
		public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
		{
			ModelToVModelChannelEthernet(Channel, head_chanel);
			ModelToVModelChannelIec101(Channel, head_chanel);
			ModelToVModelChannelAllow(Channel, head_chanel);
			ModelToVModelChannelInterface(Channel, head_chanel);
			ModelToVModelChannelProtocol(Channel, head_chanel);
			ModelToVModelChannelAlgoritms(Channel, head_chanel);
			ModelToVModelChannelAddressing(Channel, head_chanel);
			ModelToVModelChannelFar(Channel, head_chanel);
			ModelToVModelChannelModbus(Channel, head_chanel);
			ModelToVModelChannelCutTime(Channel, head_chanel);
			ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
			ModelToVModelChannelArchiveTi(Channel, head_chanel);
			ModelToVModelChannelDisableFastIp(Channel, head_chanel);
			ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
			ModelToVModelChannelGroupKadrType(Channel, head_chanel);
		}

		/// <summary>
		/// Matching is by position only, so the i-th Ts parameter in Device.Parameters takes
		/// ExternalDI[i], whatever its IsUse flag. When the stored list is shorter, the remaining
		/// parameters are left as they were. For example, three Ts parameters and two ExternalDI
		/// entries leave the third parameter untouched. Without a subscriber block nothing changes.
		/// </summary>
		public override void ModelToVModelDeviceGooseSubscriberExternalParameters(GooseDevice Device, Theading_device heading_device)
		{
			if (heading_device.GooseSubscriber == null)
			{
				return;
			}
			List<ParameterAddress> ExternalDscrt = Device.Parameters.Where((ParameterAddress p) => p.ParameterType == ParameterTypeEnum.Ts).ToList();
			for (int i = 0; i < ExternalDscrt.Count; i++)
			{
				// The double cast throws InvalidCastException if a Ts parameter of a GOOSE device
				// is not a GooseSubscriberParameterAddress.
				GooseSubscriberParameterAddress parameterAddress = (GooseSubscriberParameterAddress)(object)ExternalDscrt[i];
				if (heading_device.GooseSubscriber.ExternalDI.Count > i)
				{
					TExternalParameter param = heading_device.GooseSubscriber.ExternalDI[i];
					ModelToVModelDeviceGooseSubscriberExternalParameter(parameterAddress, param);
				}
			}
			// Analog inputs follow the same positional rule against ExternalAI.
			List<ParameterAddress> ExternalAnlg = Device.Parameters.Where((ParameterAddress p) => p.ParameterType == ParameterTypeEnum.Ti).ToList();
			for (int j = 0; j < ExternalAnlg.Count; j++)
			{
				GooseSubscriberParameterAddress parameterAddress2 = (GooseSubscriberParameterAddress)(object)ExternalAnlg[j];
				if (heading_device.GooseSubscriber.ExternalAI.Count > j)
				{
					TExternalParameter param2 = heading_device.GooseSubscriber.ExternalAI[j];
					ModelToVModelDeviceGooseSubscriberExternalParameter(parameterAddress2, param2);
				}
			}
		}

		/// <summary>
		/// Writes 1 for true and 0 for false.
		/// </summary>
		public virtual void VModelToModelChannelDisableFastIP(Thead_chanel head_chanel, Channel Channel)
		{
			head_chanel.enable.disableFastIP = Convert.ToByte(Channel.DisableFastIP);
		}

		/// <summary>
		/// Writes the view model back into the header, mirroring the read sequence step for step up
		/// to the fast-IP flag.
		/// </summary>
		public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
		{
			VModelToModelChannelEthernet(head_chanel, Channel);
			VModelToModelChannelIec101(head_chanel, Channel);
			VModelToModelChannelAllow(head_chanel, Channel);
			VModelToModelChannelInterface(head_chanel, Channel);
			VModelToModelChannelProtocol(head_chanel, Channel);
			VModelToModelChannelAlgoritms(head_chanel, Channel);
			VModelToModelChannelAddressing(head_chanel, Channel);
			VModelToModelChannelFar(head_chanel, Channel);
			VModelToModelChannelModbus(head_chanel, Channel);
			VModelToModelChannelCutTime(head_chanel, Channel);
			VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
			VModelToModelChannelArchiveTi(head_chanel, Channel);
			VModelToModelChannelDisableFastIP(head_chanel, Channel);
		}

		/// <summary>
		/// Both lists are rebuilt from scratch, so stale entries from an earlier save never
		/// survive. Only parameters with IsUse set are written, in their original relative order.
		/// When unused parameters sit between used ones, an entry's position in the stored list can
		/// therefore differ from its position among all Ts parameters.
		/// </summary>
		public override void VModelToModelDeviceGooseSubscriberExternalParameters(Theading_device heading_device, GooseDevice Device)
		{
			if (heading_device.GooseSubscriber == null)
			{
				return;
			}
			heading_device.GooseSubscriber.ExternalDI = new List<TExternalParameter>();
			List<ParameterAddress> ExternalDscrt = (from p in Device.Parameters
				where p.ParameterType == ParameterTypeEnum.Ts && p.IsUse
				select p).ToList();
			for (int i = 0; i < ExternalDscrt.Count; i++)
			{
				GooseSubscriberParameterAddress parameterAddress = (GooseSubscriberParameterAddress)(object)ExternalDscrt[i];
				// Each entry starts fresh and is filled by the per-parameter converter before it
				// is appended.
				TExternalParameter param = new TExternalParameter();
				VModelToModelDeviceGooseSubscriberExternalParameter(parameterAddress, param);
				heading_device.GooseSubscriber.ExternalDI.Add(param);
			}
			heading_device.GooseSubscriber.ExternalAI = new List<TExternalParameter>();
			List<ParameterAddress> ExternalAnlg = (from p in Device.Parameters
				where p.ParameterType == ParameterTypeEnum.Ti && p.IsUse
				select p).ToList();
			for (int j = 0; j < ExternalAnlg.Count; j++)
			{
				GooseSubscriberParameterAddress parameterAddress2 = (GooseSubscriberParameterAddress)(object)ExternalAnlg[j];
				TExternalParameter param2 = new TExternalParameter();
				VModelToModelDeviceGooseSubscriberExternalParameter(parameterAddress2, param2);
				heading_device.GooseSubscriber.ExternalAI.Add(param2);
			}
		}
	}
}
