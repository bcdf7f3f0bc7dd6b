/*
 * Builds the flat, ordered list of used parameters that the addressing view shows, and numbers
 * them for the channel address computation. UpdateParameters first gives each used parameter an
 * index within its group and a through index that runs across groups. It then lists non-Tu
 * parameters followed by Tu parameters, device by device, tagging alternate devices through
 * IedEven. UpdateVersion and InitChannels forward to every listed parameter, so they act on the
 * list the last UpdateParameters call left.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
public class ChannelsAdressing : NotifyPropertyChanged
{
    private EnkmV2ViewModel _viewModel;

    private ObservableCollection<ParameterAddress> _parametersAdressing;

    public ObservableCollection<ParameterAddress> ParametersAdressing
    {
        get { return _parametersAdressing; }
        set { _parametersAdressing = value; }
    }

    public void UpdateParameters()
    {
        bool iedEven = false;
        _parametersAdressing.Clear();
        // Holds each finished group's parameter list so that later groups can count how many
        // parameters came before them.
        List<List<ParameterAddress>> list = new List<List<ParameterAddress>>();
        foreach (Group listGroup in _viewModel.Groups.ListGroups)
        {
            int index = _viewModel.Groups.ListGroups.IndexOf(listGroup);
            List<ParameterAddress> list2 = new List<ParameterAddress>();
            foreach (Device listDevice in _viewModel.Devices.ListDevices)
            {
                foreach (ParameterAddress item in from p in listDevice.Parameters.Where((ParameterAddress p) => p.IsUse)
                                                  where p.Group == listGroup
                                                  select p)
                {
                    list2.Add(item);
                }
            }

            // Through indices continue from the total of all earlier groups: if group 0 has 2 used
            // parameters and group 1 has 3, group 1 gets 2, 3 and 4.
            int iStart = 0;
            foreach (List<ParameterAddress> item2 in list)
                iStart += item2.Count;

            foreach (ParameterAddress item3 in list2)
            {
                item3.ParameterIndexInGroup = list2.IndexOf(item3);
                item3.ParameterThroughIndex = iStart++;
            }

            list.Add(list2);
        }

        // Runs after all numbering is done, so each UpdateAddressing call below sees the new
        // indices. The parity flips only after a device that contributed at least one parameter,
        // and the Tu pass continues from the value this pass leaves.
        foreach (Device listDevice2 in _viewModel.Devices.ListDevices)
        {
            bool flag = false;
            foreach (ParameterAddress item4 in listDevice2.Parameters.Where((ParameterAddress p) => p.IsUse).Where((ParameterAddress p) => p.ParameterType != ParameterTypeEnum.Tu))
            {
                flag = true;
                item4.IedEven = iedEven;
                _parametersAdressing.Add(item4);

                item4.ChannelsAddresses.ForEach(p => p.UpdateAddressing());
            }

            if (flag)
                iedEven = !iedEven;
        }

        foreach (Device listDevice3 in _viewModel.Devices.ListDevices)
        {
            bool flag = false;
            foreach (ParameterAddress item5 in listDevice3.Parameters.Where((ParameterAddress p) => p.IsUse).Where((ParameterAddress p) => p.ParameterType == ParameterTypeEnum.Tu))
            {
                flag = true;
                item5.IedEven = iedEven;
                _parametersAdressing.Add(item5);
            }

            if (flag)
                iedEven = !iedEven;
        }
    }

    public ObservableCollection<string> ListChannelName { get; set; }

    public ObservableCollection<Channel> Channels
    {
        get { return _viewModel.Channels.ListChannels; }
    }


    public bool NotCheckAddresses { get; set; }

    public ChannelsAdressing(EnkmV2ViewModel viewModel)
    {
        _viewModel = viewModel;
        ParametersAdressing = new ObservableCollection<ParameterAddress>();
        ListChannelName = new ObservableCollection<string>();
    }

    public void UpdateVersion()
    {
        foreach (var parameter in _parametersAdressing)
            parameter.UpdateVersion();
    }

    public void InitChannels()
    {
        foreach (var parameter in _parametersAdressing)
            parameter.InitChannels();
        // Appends names only for channels beyond those already listed; existing names are neither
        // renamed nor removed. With no Channels object, the comparison with null is false and
        // nothing is added.
        for (int i = ListChannelName.Count; i < _viewModel.Channels?.ListChannels.Count; i++)
            ListChannelName.Add(_viewModel.Channels?.ListChannels[i].Name);
    }
}
}
