/*
 * Rejects TU parameters that collide within one channel. TuIndex 0 and TuIndex 1 are checked in
 * separate passes, so collisions are only looked for inside one index. For each channel,
 * CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu returns the parameters grouped by
 * a UInt32 key. The first group with more than one entry stops the check, and the
 * AddressEqualToTheAddress message names the first two clashing parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V15Checker : Encs3mV2V14Checker
    {
        public override bool CheckViewModelDevicesParametersDoubleTu()
        {
            // Only TU parameters whose first RTU address differs from UInt16.MaxValue take part.
            // The cast to ParameterAddressTu throws if a parameter flagged IsTu is of another
            // class.
            List<ParameterAddress> listParameters;
            //TU 1
            listParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 0).Where(p => p.AddressesRtu[0] != UInt16.MaxValue).ToList();
            // Each channel index is checked on its own, so equal keys on different channels are
            // not reported.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                IEnumerable<IGrouping<UInt32, ChannelAddress>> ListOfParameters = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(listParameters, i);
                foreach (IGrouping<UInt32, ChannelAddress> param in ListOfParameters)
                {
                    List<ChannelAddress> prms = param.ToList();
                    // A group of two or more is a clash; only its first two members go into the
                    // message.
                    if (prms.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, prms[0].ChannelName,
                            prms[0].ParentParameter.ParentDevice.Name, prms[0].ParentParameter.AddressName,
                            prms[1].ParentParameter.ParentDevice.Name, prms[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }

            //TU 2
            listParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 1).Where(p => p.AddressesRtu[0] != UInt16.MaxValue).ToList();
            // The same pass for TuIndex 1, reusing listParameters. It runs only if no TuIndex 0
            // clash was found.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                IEnumerable<IGrouping<UInt32, ChannelAddress>> ListOfParameters = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(listParameters, i);
                foreach (IGrouping<UInt32, ChannelAddress> param in ListOfParameters)
                {
                    List<ChannelAddress> prms = param.ToList();
                    if (prms.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, prms[0].ChannelName,
                            prms[0].ParentParameter.ParentDevice.Name, prms[0].ParentParameter.AddressName,
                            prms[1].ParentParameter.ParentDevice.Name, prms[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
