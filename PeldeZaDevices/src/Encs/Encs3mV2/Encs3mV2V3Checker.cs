/*
 * Validates each channel's interface choice and address-table use, and sets the device port
 * limits. CheckViewModelChannelSettings runs the inherited address check, then the interface
 * check, then the addressing check, stopping at the first failure. The interface check also
 * compares the channel with every other channel of interface 1. Device ports are limited to 10 and
 * IEC 101 ports to 12, and Avr devices are exempt.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V3Checker : Encs3mV2V2Checker
    {
        /// <summary>
        /// Labels inserted into the channel messages, read from Localization when the checker is
        /// constructed.
        /// </summary>
        public string ChannelInterfaceError = Localization.InvalidChannelInterfaceValue;
        public string ChannelInterfacePortError = Localization.InvalidChannelPortValue;
        public string ChannelProtocolError = Localization.InvalidChannelProtocolValue;

        /// <summary>
        /// Interface, interface port and protocol are tested for null in that order, and the first
        /// missing one is reported. For interface EnumIndex 1, the port index must be 1 to 10, and
        /// no two channels of that interface may share a port index.
        /// </summary>
        public virtual bool CheckViewModelChannelInterface(Channel channel)
        {
            if (channel.Interface == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name,
                    ChannelInterfaceError, Localization.shouldBeSelected);
                return false;
            }
            if (channel.InterfacePort == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name,
                    ChannelInterfacePortError, Localization.shouldBeSelected);
                return false;
            }
            if (channel.Protocol == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name,
                    ChannelProtocolError, Localization.shouldBeSelected);
                return false;
            }
            if (channel.Interface.EnumIndex == 1)
            {
                // Index 0 and anything above 10 are reported as not supported; the message shows
                // the port's Description.
                if (channel.InterfacePort.Index == 0 || channel.InterfacePort.Index > 10)
                {
                    CheckResult = $"{channel.Name}:{channel.Name} - {channel.InterfacePort.Description} ({Localization.NotSupported})";
                    return false;
                }
                // The search covers every channel of interface 1 that has a port, not only the one
                // passed in, so the message may name two other channels. Each channel's call
                // repeats the same search.
                IEnumerable<IGrouping<byte, Channel>> listOfPorts = 
                    _viewModel.ChannelsSetting.Channels.Where(c => c.Interface != null).Where(c => c.Interface.EnumIndex == 1)
                    .Where(c => c.InterfacePort != null).GroupBy(c => (byte)c.InterfacePort.Index).Where(g => g.Count() > 1);
                foreach (IGrouping<byte, Channel> ports in listOfPorts)
                {
                    List<Channel> channels = ports.ToList();
                    if (channels.Count > 1)
                    {
                        CheckResult = string.Format(Localization.ChannelInterfaceEqualToTheChannelInterface,
                            channels[0].Interface.Description, channels[0].Name, channels[1].Name);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A nonzero SelectAdrOutTable is rejected when the protocol's SeqIndex is nonzero.
        /// Protocol is read without a null test; it is non-null when this runs after the interface
        /// check, as it does in CheckViewModelChannelSettings.
        /// </summary>
        public virtual bool CheckViewModelChannelAddressing(Channel channel)
        {
            if (channel.SelectAdrOutTable != 0 && channel.Protocol.SeqIndex != 0)
            {
                CheckResult = channel.Name + ": " + Localization.VmError_ChannelAdressing_AddressRtu2;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The interface check must come before the addressing check, because it is what rules out
        /// a null Protocol.
        /// </summary>
        public override bool CheckViewModelChannelSettings(Channel channel)
        {
            if (!CheckViewModelChannelAddress(channel))
                return false;
            if (!CheckViewModelChannelInterface(channel))
                return false;
            if (!CheckViewModelChannelAddressing(channel))
                return false;
            return true;
        }

        /// <summary>
        /// Avr devices pass without a port; every other device needs a port with index at most 10.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;
            if (device.Port.Index > 10)
            {
                CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {10})";
                return false;
            }
            return true;
        }
        /// <summary>
        /// IEC 101 devices get a wider limit, up to 12, after the same empty-port test.
        /// </summary>
        public override bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;
            if (device.Port.Index > 12)
            {
                CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {12})";
                return false;
            }
            return true;
        }
    }
}
