/*
 * Overrides three channel checks so that channels whose protocol SeqIndex is 6 are left out of
 * duplicate-address, shared-port and address validation. Each check stops at the first problem,
 * writes a message to CheckResult and returns false. The port check may also ask the user a Yes/No
 * question, and answering No cancels the whole check.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v13Checker : Encm3V5v12Checker
    {
        #region Проверка параметров
        /// <summary>
        /// Groups addresses per channel index with the inherited helper and reports only the first
        /// duplicate it finds.
        /// </summary>
        public override bool CheckViewModelDevicesParametersDoubleAny()
        {
            // Only parameters flagged IsTs, IsTi or IsTsOprosa take part, and those whose first
            // RTU address is 65535 are dropped, so AddressesRtu must hold at least one element.
            var parameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTs || p.IsTi || p.IsTsOprosa).Where(p => (p.AddressesRtu[0] != 65535)).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (_viewModel.ChannelsSetting.Channels[i].Protocol.SeqIndex == 6) continue;
                var results = CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(parameters, i);
                foreach (var result in results)
                {
                    List<ChannelAddress> doubleParameters = result.ToList();
                    // A group with two or more entries is a clash, and the message names only the
                    // first two entries.
                    if (doubleParameters.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, doubleParameters[0].ChannelName, doubleParameters[0].ParentParameter.ParentDevice.Name, doubleParameters[0].ParentParameter.AddressName, doubleParameters[1].ParentParameter.ParentDevice.Name, doubleParameters[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Compares each unordered pair of channels once, because j starts after i. Only channels
        /// with interface EnumIndex 0 and protocol SeqIndex other than 6 are compared, and a pair
        /// matters only when Port and InterfacePort index are both equal.
        /// </summary>
        public override bool CheckViewModelChannelsProtocolPorts()
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                Channel channel = _viewModel.ChannelsSetting.Channels[i];
                if (channel.Protocol.SeqIndex == 6) continue;
                if (channel.Interface.EnumIndex != 0) continue;
                for (int j = i + 1; j < _viewModel.ChannelsSetting.Channels.Count; j++)
                {
                    Channel anotherChannel = _viewModel.ChannelsSetting.Channels[j];
                    if (anotherChannel.Protocol.SeqIndex == 6) continue;
                    if (anotherChannel.Interface.EnumIndex != 0) continue;
                    if ((channel.Port == anotherChannel.Port) &&
                        (channel.InterfacePort.Index == anotherChannel.InterfacePort.Index))
                    {
                        if (channel.Protocol.Index != anotherChannel.Protocol.Index)
                        {
                            if ((channel.SocketState == anotherChannel.SocketState) &&
                                ((channel.IP.IPstring == "255.255.255.255") ||
                                (anotherChannel.IP.IPstring == "255.255.255.255") ||
                                (channel.IP.IPstring == anotherChannel.IP.IPstring)))
                            {

                                CheckResult = string.Format("{0} ({1}, {2})", Localization.DifferentProtocolWithSamePortError, channel.Name, anotherChannel.Name);
                                return false;
                            }
                        }
                        else
                        {
                            if (channel.IP.IPstring == anotherChannel.IP.IPstring)
                            {
                                if (channel.IP.IPstring != "255.255.255.255")
                                {
                                    string message = string.Format(Localization.IedConfiguringSomeChannelsAvailableSameIpAttention, String.Format("{0},{1}", channel.Name, anotherChannel.Name), channel.IP.IPstring);

                                    var dialogResult = System.Windows.Forms.MessageBox.Show(message, Localization.Attention, System.Windows.Forms.MessageBoxButtons.YesNo);
                                    if (dialogResult == System.Windows.Forms.DialogResult.No)
                                    {
                                        CheckResult = Localization.SettingsCheckCanceled;
                                        return false;
                                    }
                                }


                            }
                        }
                    }
                }

            }
            return true;
        }

        public override bool CheckViewModelChannelSettings(Channel channel)
        {
            // A null Protocol gives null != 6, which is true, so its address is still checked.
            if ((channel.Protocol?.SeqIndex != 6) &&
                (!CheckViewModelChannelAddress(channel))) return false;
            if (!CheckViewModelChannelInterface(channel)) return false;
            if (!CheckViewModelChannelAddressing(channel)) return false;
            return true;
        }

        #endregion
    }
}
