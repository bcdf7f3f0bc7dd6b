/*
 * Replaces the duplicate-TU check so that TU parameters with TU index 0 and those with TU index 1
 * are compared separately, channel by channel. For each index, the view model's addressing list is
 * filtered. It is then handed to the inherited grouping helper once per channel. The first group
 * with more than one entry is written to CheckResult, and the check stops there.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v03Checker : Encm3V5v02Checker
    {
        public override bool CheckViewModelDevicesParametersDoubleTu()
        {
            // Only TU index 0 is collected here. Entries whose first RTU address is 65535 are left
            // out, so they can never clash with each other.
            List<ParameterAddress> tu0 = _viewModel.ChannelsAdressing.ParametersAdressing
                    .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 0)
                    .Where(p => p.AddressesRtu[0] != 65535).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                // The helper is called once per channel position, from 0 to Channels.Count - 1.
                var group = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(tu0, i);
                foreach (var element in group)
                {
                    var elements = element.ToList();
                    // A group holding two or more entries is a clash. Only the first two entries
                    // are named in the message.
                    if (elements.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            elements[0].ChannelName,
                            elements[0].ParentParameter.ParentDevice.Name, elements[0].ParentParameter.AddressName,
                            elements[1].ParentParameter.ParentDevice.Name, elements[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }

            // The same pass is repeated for TU index 1. Addresses shared between index 0 and index
            // 1 are never compared with each other.
            List<ParameterAddress> tu1 = _viewModel.ChannelsAdressing.ParametersAdressing
                    .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 1)
                    .Where(p => p.AddressesRtu[0] != 65535).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var group = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(tu1, i);
                foreach (var element in group)
                {
                    var elements = element.ToList();
                    if (elements.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            elements[0].ChannelName,
                            elements[0].ParentParameter.ParentDevice.Name, elements[0].ParentParameter.AddressName,
                            elements[1].ParentParameter.ParentDevice.Name, elements[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }

            // Reached only when neither index has a group larger than one.
            return true;
        }
    }
}
