/*
 * Checks an Encm3V5 view model before it is programmed and returns either the first error found or
 * the earlier content of CheckResult. CheckViewModel stores the model in _viewModel and then runs
 * four sections in order: serial ports, groups, channels and devices. Each section calls a chain
 * of boolean helpers that stop at the first failure and write a localized message into
 * CheckResult. Some channel and parameter checks show Yes/No message boxes, and answering No fails
 * the check with a cancel message. The IEC 61850 checks run last, but their outcome never changes
 * what CheckViewModel returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Every check and message builder is virtual, so a derived checker can replace one rule or one
    /// message format without repeating the chain that calls it.
    /// </summary>
    public class Encm3V5v01Checker : Encm3V5Checker
    {
        /// <summary>
        /// This field is null until CheckViewModel first runs, so calling any helper that reads it
        /// before then throws a NullReferenceException.
        /// </summary>
        protected Encm3V5ViewModel _viewModel;
        public virtual string GetUartErrorMessage(string message, string value, int index)
        {
            // Indexes 0 and 1 are reported as RS-485-1 and RS-485-2; index 2 and up are shifted
            // down by two, so index 2 becomes RS-232-1.
            if (index < 2)
            {
                // For example, index 0 with value "300" gives "RS-485-1: 300 - message", and index
                // 3 goes to the RS-232 builder as index 1, giving "RS-232-2: ...".
                return GetRs485ErrorMessage(message, value, index);
            }
            return GetRs232ErrorMessage(message, value, index - 2);
        }

        /// <summary>
        /// Builds "value - message" with no name prefix.
        /// </summary>
        public virtual string GetErrorMessage(string message, string value)
        {
            return $"{value} - {message}";
        }

        /// <summary>
        /// For example, a port named P2 with baud 50 and range text "100-115200" gives "P2:
        /// &lt;baud error&gt; - 50 (100-115200)".
        /// </summary>
        public virtual string GetErrorMessage(string name, string error, string value, string message)
        {
            return $"{name}: {error} - {value} ({message})";
        }

        /// <summary>
        /// The index is zero-based, and one is added so that index 0 is shown as RS-485-1.
        /// </summary>
        public virtual string GetRs485ErrorMessage(string message, string value, int index)
        {
            return $"RS-485-{index + 1}: {value} - {message}";
        }

        /// <summary>
        /// The index is zero-based here too: index 0 is shown as RS-232-1.
        /// </summary>
        public virtual string GetRs232ErrorMessage(string message, string value, int index)
        {
            return $"RS-232-{index + 1}: {value} - {message}";
        }

        /// <summary>
        /// Uses the localized word for channel and a one-based number, so index 4 is shown as
        /// channel 5.
        /// </summary>
        public virtual string GetChannelErrorMessage(string message, string value, int index)
        {
            return $"{Localization.Channel} {index + 1}: {value} - {message}";
        }

        /// <summary>
        /// The index is zero-based and shown one-based, so index 0 becomes "Socket 1".
        /// </summary>
        public virtual string GetSocketErrorMessage(string message, string value, int index)
        {
            return $"Socket {index + 1}: {value} - {message}";
        }

        /// <summary>
        /// The index is zero-based and shown one-based with no space, so index 2 becomes "IED3".
        /// </summary>
        public virtual string GetDeviceErrorMessage(string message, string value, int index)
        {
            return $"IED{index + 1}: {value} - {message}";
        }
        /// <summary>
        /// The text is "parameter: value - message"; the type argument does not appear in it.
        /// </summary>
        public virtual string GetDeviceParameterErrorMessage(string type, string message, string value, string parameter)
        {
            // The parameter name comes first, so a caller that passes a device name as the
            // parameter gets that name at the front.
            return $"{parameter}: {value} - {message}";
        }

        /// <summary>
        /// These texts are read from Localization once, when the checker is built; a language
        /// change after that does not reach an existing instance unless the public fields are
        /// reassigned.
        /// </summary>
        public string GroupConvertToFloatError = Localization.InvalidFrameTypeValue;
        public string UartBaudrateError = Localization.InvalidBaudrateValue;
        public string UartRxTRGError = Localization.InvalidMinimumPackageLengthValue;
        public string UartRs485DelayError = Localization.InvalidEndDelayValue;
        public string ChannelAddressError = Localization.InvalidChannelLevelAddress;
        public string ChannelAsduAddressError = Localization.InvalidAsduAddress;
        public string ChannelsProgrammingError = Localization.NoChannelsForConfiguring;
        public string ChannelInterfaceError = Localization.InvalidChannelInterfaceValue;
        public string ChannelInterfacePortError = Localization.InvalidChannelPortValue;
        public string ChannelProtocolError = Localization.InvalidChannelProtocolValue;
        public string DevicesCountError = Localization.InvalidNumberOfIeds;
        public string DevicePortError = Localization.InvalidIedPortValue;
        public string DeviceTypeError = Localization.InvalidIedTypeValue;
        /// <summary>
        /// Device and channel address errors share the same localized text, so only the name prefix
        /// in the message tells them apart.
        /// </summary>
        public string DeviceAddressError = Localization.InvalidChannelLevelAddress;
        /// <summary>
        /// The ASDU text is also shared with the channel check, for the same reason.
        /// </summary>
        public string DeviceAsduAddressError = Localization.InvalidAsduAddress;
        public string DeviceTsAddressError = Localization.InvalidTsAddress;
        public string DeviceTsOprosaAddressError = Localization.InvalidTsStateAddress;
        public string DeviceTiAddressError = Localization.InvalidTiAddress;
        public string DeviceTuAddressError = Localization.InvalidTuAddress;
        public string DeviceTsGroupError = Localization.InvalidTsGroup;
        public string DeviceTiGroupError = Localization.InvalidTiGroup;
        public string DevicesTuCountError = Localization.InvalidNumberOfTu;
        public string DevicesTsCountError = Localization.InvalidNumberOfTs;
        public string DevicesTsOprosaCountError = Localization.InvalidNumberOfTsState;
        public string DevicesParametersCountError = Localization.InvalidNumberOfParameters;
        public string DevicesTiCountError = Localization.InvalidNumberOfTi;
        public string DevicesNameDeviceError = Localization.ReservesAreNotValidIed;
        public string DevicesNameDeviceMainError = Localization.IsNotReservedIed;
        public string DevicesParametrAddressError = Localization.InvalidParameterAddress;
        public string SocketsGprsCountError = Localization.InvalidNumberOfGprsSockets;
        public string Iec61850EmptyNameError = Localization.Iec61850EmptyNameError;

        public override string CheckViewModel(Encm3V5ViewModel viewModel)
        {
            // Every CheckViewModel* helper reads _viewModel, so it must be stored before any of
            // them runs; calling a helper directly without this call uses whatever view model was
            // stored last.
            _viewModel = viewModel;
            // The sections run in a fixed order and stop at the first failure, so CheckResult
            // holds only the first error found, prefixed with the name of the failing section.
            if (!CheckViewModelUarts())
            {
                // The returned text is the section title, a period and a line break, then the
                // helper's message, such as "<ports title>.\r\nP2: <baud error> - 50
                // (100-115200)".
                return Localization.ErrorPortsSettings + ".\r\n" + CheckResult;
            }
            if (!CheckViewModelGroups())
            {
                return Localization.ErrorGroupsSettings + ".\r\n" + CheckResult;
            }
            if (!CheckViewModelChannels())
            {
                return Localization.ErrorChannelsSettings + ".\r\n" + CheckResult;
            }
            if (!CheckViewModelDevices())
            {
                return Localization.ErrorIedsSettings + ".\r\n" + CheckResult;
            }

            // The IEC 61850 result is not checked here, so it never blocks the returned result; a
            // failing IEC 61850 check may set CheckResult, but the earlier value is restored
            // before it is returned.
            var checkResult = CheckResult;
            CheckViewModelIec61850(); // do not activate errors of IEC-61850 during Programming proccess
            CheckResult = checkResult;

            // No section writes to CheckResult when it passes, so on success this is whatever
            // CheckResult held before the call, including any text left from an earlier run.
            return CheckResult;
        }

        /// <summary>
        /// The model argument is not examined; the result is CheckResult as the last view model
        /// check left it.
        /// </summary>
        public override string CheckModel(Encm3V5Model viewModel)
        {
            return CheckResult;
        }

        /// <summary>
        /// Only frame types 13 and 36 pass; any other type sets an error naming the group, the set
        /// index and the frame type.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloatKadrType(Group group, int setIndex, KadrTypeDescriptor kadrType)
        {
            // This explanation is added in parentheses at the end of the message when a frame type
            // is rejected.
            var AllAlgoritmsMust = Localization.ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36;
            // Frame types 13 and 36 fall through to true; every other enum value goes to the
            // default branch.
            switch (kadrType.Type)
            {
                case KadrTypeEnum.Kadr13:
                    break;
                case KadrTypeEnum.Kadr36:
                    break;
                default:
                    // For example, group "G1" at set 2 with a disallowed type gives "<Group> G1,
                    // <Set> 2: <frame type error> - <short description> (<explanation>)".
                    CheckResult = $"{Localization.Group} {group.Name}, {Localization.Set} {setIndex}: {GroupConvertToFloatError} - {kadrType.ShortDescription} ({AllAlgoritmsMust})";
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each frame-type set of a group converted to float must use frame type 13 or 36 for every
        /// algorithm; the first other type found fails the check. The list must hold at least as
        /// many entries as the firmware's TI channel count or the indexer throws.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloat(Group group)
        {
            if (group.ConvertToFloat)
            {
                // The number of sets comes from the firmware version in the device information,
                // cast to Encm3V5Version, so the same group can pass under one firmware and fail
                // under another.
                for (var i = 0; i < Encm3V5Constants.group_channel_TI_count((Encm3V5Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
                {
                    var channelKadrType = group.ChannelsKadrTypesList[i];
                    // The five frame types of a set are tested in this order: periodic,
                    // background, adaptive, command 100, command 101. The first bad one stops the
                    // whole group check.
                    foreach (var kadrType in new[] { channelKadrType.PeriodicKadrType, channelKadrType.BackgroundKadrType, channelKadrType.AdaptiveKadrType, channelKadrType.Command100KadrType, channelKadrType.Command101KadrType })
                    {
                        // The set index passed on is one-based, so the entry at i = 0 is reported
                        // as set 1.
                        if (!CheckViewModelGroupConvertToFloatKadrType(group, i + 1, kadrType))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the float conversion rule is applied to a group at present; any further group rule
        /// would be chained here.
        /// </summary>
        public virtual bool CheckViewModelGroup(Group group)
        {
            if (!CheckViewModelGroupConvertToFloat(group))
            {
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelGroups()
        {
            // Groups are checked in list order and only the first failing group is reported; an
            // empty group list passes.
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                if (!CheckViewModelGroup(group))
                {
                    return false;
                }
            }
            return true;
        }

        #region Uarts
        public virtual bool CheckViewModelRs485Baudrate(AsyncPort uart)
        {
            // RS-485 accepts a wider baud range than RS-232: 100-115200 against 2400-115200.
            if (uart.Baudrate < 100 || uart.Baudrate > 115200)
            {
                // For example, a baud rate of 50 on the second port fails here, while 100 passes.
                CheckResult = GetErrorMessage(uart.Name, UartBaudrateError, uart.Baudrate.ToString(), "100-115200");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A value of 65 fails and 64 passes.
        /// </summary>
        public virtual bool CheckViewModelRxTRG(AsyncPort uart)
        {
            // Only the upper bound is checked; the message gives 0-64 as the allowed range.
            if (uart.RxTrg > 64)
            {
                // The allowed range is sent as plain text; it is not worked out from the limits
                // above.
                CheckResult = GetErrorMessage(uart.Name, UartRxTRGError, uart.RxTrg.ToString(), "0-64");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the upper bound is tested: 16 fails and 15 passes.
        /// </summary>
        public virtual bool CheckViewModelRs485Delay(AsyncPort uart)
        {
            if (uart.Rs485Delay > 15)
            {
                CheckResult = GetErrorMessage(uart.Name, UartRs485DelayError, uart.Rs485Delay.ToString(), "0-15");
                return false;
            }
            return true;
        }

        /// <summary>
        /// For example, 1200 baud on the first port fails with the range text "2400-115200", while
        /// 2400 passes.
        /// </summary>
        public virtual bool CheckViewModelRs232Baudrate(AsyncPort uart)
        {
            if (uart.Baudrate < 2400 || uart.Baudrate > 115200)
            {
                CheckResult = GetErrorMessage(uart.Name, UartBaudrateError, uart.Baudrate.ToString(), "2400-115200");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first port is checked as RS-232 (2400-115200 baud); the second and third are checked
        /// as RS-485 (baud, minimum package length and end delay). Ports after the third are not
        /// checked, and a shorter list simply checks fewer ports.
        /// </summary>
        public virtual bool CheckViewModelUarts()
        {
            // Take(1) on an empty port list yields nothing, so an empty list passes this loop.
            foreach (var uart in _viewModel.AsyncPorts.ListAsyncPorts.Take(1))
            {
                if (!CheckViewModelRs232Baudrate(uart))
                {
                    return false;
                }
            }
            // Take(3).Skip(1) selects the ports at positions 1 and 2; with only two ports, just
            // position 1 is checked as RS-485.
            foreach (var uart in _viewModel.AsyncPorts.ListAsyncPorts.Take(3).Skip(1))
            {
                // The three RS-485 checks run in this order for each port, so a port with both a
                // bad baud rate and a bad delay reports only the baud rate.
                if (!CheckViewModelRs485Baudrate(uart))
                {
                    return false;
                }
                if (!CheckViewModelRxTRG(uart))
                {
                    return false;
                }
                if (!CheckViewModelRs485Delay(uart))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region Channels
        /// <summary>
        /// A channel address of zero is always rejected; addresses above 255 need the long address
        /// flag, and the ASDU address follows the same rule with its own flag.
        /// </summary>
        public virtual bool CheckViewModelChannelAddress(Channel channel)
        {
            if (channel.ChannelAddress == 0)
            {
                // A zero address is rejected before the length flag is looked at, so it fails
                // whether or not the long address flag is set.
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(), Localization.CanNotBeEqualToZero);
                return false;
            }
            // For example, address 300 passes only when LenChannelAddress is set, and 255 passes
            // either way.
            if (channel.ChannelAddress > 255 && !channel.LenChannelAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(), Localization.MustNotExceedTheLengthChannelLevelAddress);
                return false;
            }
            // The ASDU address is only checked against the 255 limit; zero is allowed here.
            if (channel.AsduAddress > 255 && !channel.LenAsduAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAsduAddressError, channel.AsduAddress.ToString(), Localization.MustNotExceedTheLengthAsduAddress);
                return false;
            }
            
            
            // IndexOf returns -1 for a channel not in the list, which skips the per-parameter
            // address limit check.
            var channelNo = _viewModel.ChannelsSetting.Channels.IndexOf(channel);
            if (channelNo >= 0)
            {
                // TU parameters and parameters with no main-table address (ushort.MaxValue) are
                // left out; the rest are projected onto this channel's address slot.
                var maxAddress = _viewModel.ChannelsAdressing.ParametersAdressing
                    .Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                    .Where(p => p.AddressesRtu[0] != ushort.MaxValue).Select(p => p.ChannelAddresses[channelNo])
                    .ToList();
                // Only enabled addresses are tested, and the first one over the limit is reported.
                foreach (var address in maxAddress)
                {
                    // For example, a base address of 70000 fails on a channel without the element
                    // address flag, but passes with it.
                    if (address.Enable)
                    {
                        // The element address flag set means three-byte addresses (as IEC 104's,
                        // which the parser sets for TCP devices): the limit is then 0xFFFFFF
                        // (16777215), otherwise 0xFFFF (65535).
                        if (address.BaseAddress >
                        (channel.LenElementAddress ? 0xffffff : 0xffff))
                        {
                            // The message names the channel, the parameter's device, the parameter
                            // and the address that is too large.
                            CheckResult = string.Format(Localization.AddressExceedTheMaximumSetForTheChannel,
                                address.ChannelName, address.ParentParameter.ParentDevice.Name,
                                address.ParentParameter.AddressName, address.BaseAddress);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public virtual bool CheckViewModelChannelInterface(Channel channel)
        {
            // Interface, port and protocol are tested in this order, so a channel missing all
            // three reports only the interface.
            if (channel.Interface == null)
            {
                // The message has the form "Name:<error> (<should be selected>)", with no space
                // after the colon.
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelInterfaceError, Localization.shouldBeSelected);
                return false;
            }
            if (channel.InterfacePort == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelInterfacePortError, Localization.shouldBeSelected);
                return false;
            }
            if (channel.Protocol == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelProtocolError, Localization.shouldBeSelected);
                return false;
            }
            // On interface 1 only ports 1 to 5 are accepted, and no two channels on interface 1
            // may share a port.
            if (channel.Interface.EnumIndex == 1)
            {
                // Port index 0 and every index above 5 are rejected with the NotSupported text;
                // indexes 1 to 5 go on to the sharing check.
                if (channel.InterfacePort.Index == 0 || channel.InterfacePort.Index > 5)
                {
                    CheckResult = string.Format("{0}:{1} - {2} ({3})", channel.Name, channel.Name,
                        channel.InterfacePort.Description, Localization.NotSupported);
                    return false;
                }
                // Channels with no interface or port are skipped here, so a null never reaches the
                // grouping; ports are compared as bytes.
                var doubleChannels = _viewModel.ChannelsSetting.Channels.Where(c => c.Interface != null)
                    .Where(c => c.Interface.EnumIndex == 1).Where(c => c.InterfacePort != null)
                    .GroupBy(c => Convert.ToByte(c.InterfacePort.Index)).Where(g => g.Count() > 1);
                // The whole channel list is grouped each time an interface-1 channel is checked,
                // so a shared port is caught by whichever interface-1 channel is checked first,
                // even if that channel does not use the shared port.
                foreach (var group in doubleChannels)
                {
                    var groupList = group.ToList();
                    if (groupList.Count > 1)
                    {
                        // Only the first shared port is reported, naming its first two channels in
                        // list order.
                        CheckResult = string.Format(Localization.ChannelInterfaceEqualToTheChannelInterface,
                            groupList[0].Interface.Description, groupList[0].Name, groupList[1].Name);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Interface-1 channels on ports 4 or 5, and interface-0 channels using protocol positions
        /// 3 or 4, are not counted; at most 16 of the remaining channels are allowed, so 17 counted
        /// channels fail.
        /// </summary>
        public virtual bool CheckViewModelChannelProtocol()
        {
            // A channel with no interface is counted, because the null-conditional comparison is
            // false and no skip branch applies.
            int count = 0;
            foreach (var chanel in _viewModel.ChannelsSetting.Channels)
            {
                // For example, with 18 channels where two are on interface 1 ports 4 and 5, only
                // 16 are counted and the check passes.
                if (chanel.Interface?.EnumIndex == 1 && (chanel.InterfacePort?.Index == 4 || chanel.InterfacePort?.Index == 5))
                {
                    continue;
                }
                if (chanel.Interface?.EnumIndex == 0 && (chanel.Protocol?.SeqIndex == 3 || chanel.Protocol?.SeqIndex == 4))
                {
                    continue;
                }
                count++;
            }
            if (count > 16)
            {
                // The message shows the counted total against the fixed limit, such as "<amount> -
                // 17 (max 16)".
                CheckResult = $"{Localization.HighLevelChannelAmount} - {count} (max {16})";
                return false;
            }
            return true;
        }

        /// <summary>
        /// A non-zero output address table is allowed only with protocol position 0.
        /// </summary>
        public virtual bool CheckViewModelChannelAddressing(Channel channel)
        {
            // Protocol is read without a null check; this is called from
            // CheckViewModelChannelSettings only after the interface check has rejected a null
            // protocol.
            if (channel.SelectAdrOutTable != 0 && channel.Protocol.SeqIndex != 0)
            {
                CheckResult = channel.Name + ": " + Localization.VmError_ChannelAdressing_AddressRtu2;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order matters: the interface check must pass before the addressing check reads
        /// Protocol.SeqIndex.
        /// </summary>
        public virtual bool CheckViewModelChannelSettings(Channel channel)
        {
            if (!CheckViewModelChannelAddress(channel))
            {
                return false;
            }
            if (!CheckViewModelChannelInterface(channel))
            {
                return false;
            }
            if (!CheckViewModelChannelAddressing(channel))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every pair of interface-0 channels on the same port and interface port is compared once
        /// (j starts after i). This assumes every channel has Interface, InterfacePort, Protocol
        /// and IP set; the per-channel checks run earlier and reject null interface, port and
        /// protocol.
        /// </summary>
        public virtual bool CheckViewModelChannelsProtocolPorts()
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                Channel channel = _viewModel.ChannelsSetting.Channels[i];
                // Only interface-0 channels are paired; a channel on any other interface skips its
                // inner loop.
                if (channel.Interface.EnumIndex == 0)
                {
                    for (int j = i + 1; j < _viewModel.ChannelsSetting.Channels.Count; j++)
                    {
                        Channel channel2 = _viewModel.ChannelsSetting.Channels[j];
                        // Pairs on another interface, on a different Port, or with a different
                        // interface port index are not compared.
                        if (channel2.Interface.EnumIndex != 0 || channel.Port != channel2.Port || channel.InterfacePort.Index != channel2.InterfacePort.Index)
                        {
                            continue;
                        }
                        if (channel.Protocol.Index != channel2.Protocol.Index)
                        {
                            if (channel.SocketState == channel2.SocketState && (channel.IP.IPstring == "255.255.255.255" || channel2.IP.IPstring == "255.255.255.255" || channel.IP.IPstring == channel2.IP.IPstring))
                            {
                                CheckResult = $"{Localization.DifferentProtocolWithSamePortError} ({channel.Name}, {channel2.Name})";
                                return false;
                            }
                        }
                        else if (channel.IP.IPstring == channel2.IP.IPstring && channel.IP.IPstring != "255.255.255.255")
                        {
                            string attention = string.Format(Localization.IedConfiguringSomeChannelsAvailableSameIpAttention, string.Format("{0},{1}", channel.Name, channel2.Name), channel.IP.IPstring);
                            // Yes moves on to the remaining pairs, so several pairs can each raise
                            // their own prompt during one check.
                            var dialogResult = MessageBox.Show(attention, Localization.Attention, MessageBoxButtons.YesNo);
                            if (dialogResult == DialogResult.No)
                            {
                                // No ends the whole check with the cancel message, and the pairs
                                // after this one are not checked.
                                CheckResult = Localization.SettingsCheckCanceled;
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Per-channel settings are checked first so that the later steps can use Interface and
        /// Protocol without null checks.
        /// </summary>
        public virtual bool CheckViewModelChannels()
        {
            // Every channel must pass the address, interface and addressing checks before any
            // check across channels runs.
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                if (!CheckViewModelChannelSettings(channel))
                {
                    return false;
                }
            }
            // At least one channel must allow programming with protocol position 0, or the
            // configuration cannot be written.
            var programChannels = _viewModel.ChannelsSetting.Channels.Where(c => c.EnableProgramming && c.Protocol.SeqIndex == 0).ToList();
            if (programChannels.Count == 0)
            {
                CheckResult = ChannelsProgrammingError;
                return false;
            }
            // Of the programming channels, only those on interface 0, then those in the server
            // socket state, are looked at for the IP warning.
            var programChannelsRs232 = programChannels.Where(c => c.Interface.EnumIndex == 0).ToList();
            var programChannelsSocketServer = programChannelsRs232.Where(c => c.SocketState == SocketStateEnum.Server).ToList();
            var programChannelsIpNotEasy = programChannelsSocketServer.Where(c => c.IP.IPstring == "255.255.255.255").ToList();
            if (programChannelsIpNotEasy.Count == 0)
            {
                // The distinct other server IPs are joined into one string in the form "A; B; "
                // and shown in the warning.
                var addedIpChannelsIp = programChannelsSocketServer.Select(c => c.IP.IPstring).Where(i => i != "255.255.255.255").Distinct().ToList();
                string attentionMessage = string.Empty;
                if (addedIpChannelsIp.Count > 0)
                {
                    string ipStr = string.Empty;
                    addedIpChannelsIp.ForEach(c => { ipStr = string.Format("{0}{1}; ", ipStr, c); });
                    attentionMessage = string.Format(Localization.IedConfiguringByTcpIpAvailableOnlyNextIpAttention, ipStr);
                }
                else
                {
                    // This generic warning is used when there are no interface-0 server
                    // programming channels at all, since then there is no IP to list.
                    attentionMessage = string.Format(Localization.TcpChannelNotAvailableWarning);
                }
                // Yes carries on to the later channel checks; No fails the section with the cancel
                // message.
                var result = MessageBox.Show(attentionMessage, Localization.Attention, MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    CheckResult = Localization.SettingsCheckCanceled;
                    return false;
                }
            }
            // The port-conflict pairing runs before the channel count limit, so a conflict is
            // reported even when there are also too many channels.
            if (!CheckViewModelChannelsProtocolPorts())
            {
                return false;
            }
            // The limit on counted channels is applied once for the whole list, not per channel.
            if (!CheckViewModelChannelProtocol())
            {
                return false;
            }
            // Duplicate-address and disabled-parameter checks run here rather than in the device
            // section because they depend on the per-channel address slots.
            if (!CheckViewModelDevicesParametersDouble())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersNotEnable())
            {
                return false;
            }
            return true;
        }
        #endregion
        #region Devices
        /// <summary>
        /// Main and reserve devices are counted together against the firmware limit; with a limit
        /// of 32, 30 main plus 3 reserve devices fail.
        /// </summary>
        public virtual bool CheckViewModelDevicesMax()
        {
            // Reserve devices count against the same limit as main devices.
            int count = _viewModel.Devices.ListDevices.Count + _viewModel.Devices.ListReserveDevices.Count;
            // The limit depends on the firmware version, so the same device list may pass on one
            // firmware and fail on another.
            int max = Encm3V5Constants.max_support_device((Encm3V5Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka);
            if (count > max)
            {
                // For example, 33 devices against a limit of 32 give "<count error> - 33 (<not
                // more than> 32)".
                CheckResult = $"{DevicesCountError} - {count.ToString()} ({Localization.ValueShouldNotBeMoreThan} {max.ToString()})";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only IEC 61850 devices are checked for duplicate parameter names; the first duplicate
        /// name is reported.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleRange(Device device)
        {
            switch (device.Type)
            {
                case TypePollingDeviceEnum.Iec61850:
                    // Parameters are grouped by AddressName, so two parameters with the same name
                    // fail even if their other settings differ.
                    var doubleParameters = device.Parameters.GroupBy(x => x.AddressName).Where(x => x.Count() > 1);
                    foreach (var rangeGroup in doubleParameters)
                    {
                        // если имена одинаковые - это ошибка
                        CheckResult = device.Name + " - " + Localization.IedParameterDoubleError + " (" + rangeGroup.Key + ")";
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Order for non-IEC 101 devices: port, type, TU count, then duplicate names. The first
        /// failure is reported.
        /// </summary>
        public virtual bool CheckViewModelDevice(Device device)
        {
            if (!CheckViewModelDevicePort(device))
            {
                return false;
            }
            if (!CheckViewModelDeviceType(device))
            {
                return false;
            }
            if (!CheckViewModelDeviceParametersCount(device))
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersDoubleRange(device))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IEC 101 devices use their own port rule and also have their address and TS/TI counts
        /// checked. They skip the type check, then share the TU count and duplicate-name checks.
        /// </summary>
        public virtual bool CheckViewModelDeviceIec101(Device device)
        {
            if (!CheckViewModelDevicePortIec101(device))
            {
                return false;
            }
            if (!CheckViewModelDeviceAddressIec101(device))
            {
                return false;
            }
            if (!CheckViewModelDeviceParametersCountIec101(device))
            {
                return false;
            }
            if (!CheckViewModelDeviceParametersCount(device))
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersDoubleRange(device))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Internal devices need no port; for all others a missing port or port index 0 counts as
        /// not specified.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIsEmpty(Device device)
        {
            // Internal devices pass before the port is looked at, so a null port is allowed for
            // them.
            if (device.Type == TypePollingDeviceEnum.Internal)
            {
                return true;
            }
            if ((device.Port == null) || (device.Port.Index == 0))
            {
                // When the port is null the message shows 0 as the value.
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), Localization.PortIsNotSpecified);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only port index 7 passes: larger indexes and smaller ones each set an error, so a GOOSE
        /// device must sit on port 7.
        /// </summary>
        public virtual bool CheckViewModelDeviceGoosePort(Device device)
        {
            // Port is read without a null check; CheckViewModelDevicePort calls this only after
            // the empty-port check has passed.
            if (device.Port.Index > 7)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {4}");
                return false;
            }
            if (device.Port.Index < 7)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {3}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Modbus ports start at index 16, one per channel, so with 4 channels only indexes 16 to
        /// 19 are valid.
        /// </summary>
        public virtual bool CheckViewModelDeviceModbusPort(Device device)
        {
            // For example, with 4 channels, port 15 fails the lower bound and port 20 fails the
            // upper bound.
            if (device.Port.Index < 16)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {16}");
                return false;
            }
            // With no channels the upper bound is 16, so every Modbus port fails one of the two
            // tests.
            if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {16 + _viewModel.ChannelsSetting.Channels.Count}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// AVR devices skip every port check. The empty check runs before any Port.Index read, so
        /// the later branches never see a null port.
        /// </summary>
        public virtual bool CheckViewModelDevicePort(Device device)
        {
            switch (device.Type)
            {
                case TypePollingDeviceEnum.Avr:
                    return true;
            }
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            // GOOSE devices use only the GOOSE rule and return here; the Modbus range does not
            // apply to them.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device))
                {
                    return false;
                }
                return true;
            }
            // Ports 1 to 3 accept any device type; above 3, only Modbus devices can continue,
            // using the channel-based range.
            if (device.Port.Index > 3)
            {
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device))
                    {
                        return false;
                    }
                    return true;
                }
                CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {3}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// IEC 101 devices accept ports 1 to 7 and the channel-based range from 16 up; indexes 8 to
        /// 15 are rejected.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            // For example, with 3 channels, ports 1 to 7 and 16 to 18 pass, port 10 fails the
            // first branch and port 19 fails the second.
            if (device.Port.Index > 7)
            {
                if (device.Port.Index < 16)
                {
                    // Port is known to be non-null here, so the null test in the argument always
                    // takes the index.
                    CheckResult = string.Format("{0}: {1} - {2} ({3} {4})", device.Name, DevicePortError, (device.Port == null) ? 0 : device.Port.Index
                        , Localization.ValueShouldNotBeMoreThan, 7);
                    return false;
                }
                else if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
                {
                    CheckResult = string.Format("{0}: {1} - {2} ({3} {4})", device.Name, DevicePortError, (device.Port == null) ? 0 : device.Port.Index
                       , Localization.ValueShouldNotBeMoreThan, (16 + _viewModel.ChannelsSetting.Channels.Count));
                    return false;
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceType(Device device)
        {
            // The device type is compared as a byte against the highest type supported by this
            // settings version.
            if ((byte)device.Type > Encm3V5Constants.max_support_type(_viewModel.SettingsVersion))
            {
                CheckResult = GetErrorMessage(device.Name, DeviceTypeError, device.Type.ToString(), $"{Localization.ValueShouldNotBeMoreThan} {Encm3V5Constants.max_support_type(_viewModel.SettingsVersion)}");
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceAddressIec101(Device device)
        {
            // The rules are the same as for a channel address: zero is rejected, and above 255 the
            // device's long-address flag is required.
            if (device.DeviceAddress == 0)
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.CanNotBeEqualToZero})";
                return false;
            }
            if ((device.DeviceAddress > 255) && (!device.LenChannelAddress))
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.MustNotExceedTheLengthChannelLevelAddress})";
                return false;
            }
            // The ASDU address over 255 needs LenAsduAddress; the DeviceAsduAddressError text is
            // used in the message.
            if ((device.AsduAddress > 255) && (!device.LenAsduAddress))
            {
                CheckResult = $"{device.Name}:{DeviceAsduAddressError} - {device.AsduAddress.ToString()} ({Localization.MustNotExceedTheLengthAsduAddress})";
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceParametersCountIec101(Device device)
        {
            // These per-device limits match the totals used for the TS and TI lists: 4096 TS and
            // 8192 TI, so 4097 TS fails.
            if (device.NumTs > 4096)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsCountError, device.NumTs.ToString(), $"{Localization.ValueShouldNotBeMoreThan} {4096}");
                return false;
            }
            if (device.NumTi > 8192)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTiCountError, device.NumTi.ToString(), $"{Localization.ValueShouldNotBeMoreThan} {8192}");
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceParametersCount(Device device)
        {
            // 2048 TU passes and 2049 fails; this is the only count test applied to devices that
            // are not IEC 101.
            if (device.NumTu > 2048)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTuCountError, device.NumTu.ToString(), $"{Localization.ValueShouldNotBeMoreThan} {2048}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parameters with no address in the given table (ushort.MaxValue) or a list too short for
        /// that table are skipped; an address equal to max is already out of range.
        /// </summary>
        public virtual List<ParameterAddress> CheckViewModelDevicesParametersGetListUncorrectParameters(List<ParameterAddress> ListParameters, int max, int tableIndex)
        {
            // The length test comes first, so indexing AddressesRtu never goes out of range. For
            // example, with max 4096 an address of 4096 is rejected and 4095 passes.
            return ListParameters.Where(p => p.AddressesRtu.Count > tableIndex).Where(p => p.AddressesRtu[tableIndex] != ushort.MaxValue).Where(p => p.AddressesRtu[tableIndex] >= max).ToList();
        }

        /// <summary>
        /// Both the number of parameters and every main-table address must stay below max; a count
        /// of 4097 TS parameters fails before any single address is looked at.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyMainTableAddress(List<ParameterAddress> ListParameters, int max, string error)
        {
            // The bad-address list is built before the count test, but the count test is reported
            // first when both fail.
            var uncorrectParameters = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, 0);
            if (ListParameters.Count > max)
            {
                CheckResult = $"{error} - {ListParameters.Count} ({Localization.ValueShouldNotBeMoreThan} {max})";
                return false;
            }
            if (uncorrectParameters.Count > 0)
            {
                // Only the first parameter with a bad address is reported, with its device and
                // parameter names in front.
                CheckResult = GetErrorMessage($"{uncorrectParameters[0].ParentDevice.Name} {uncorrectParameters[0].AddressName}", error, uncorrectParameters[0].AddressesRtu[0].ToString(), $"{Localization.MustBeLess} {max}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tables from index 1 up are checked. The message always shows the main-table address even
        /// though the test used table i.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyAdditionalTableAddress(List<ParameterAddress> ListParameters, int max, string error)
        {
            // The table count comes from Encm3V5Features for the current view model; the main
            // table at index 0 is left to the main-table check.
            for (int i = 1; i < Encm3V5Features.GetListAddressTable(_viewModel).Count; i++)
            {
                var uncorrectParameters = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, i);
                // The parameter count does not depend on i, so if it fails it fails on the first
                // additional table and is reported as table 1.
                if (ListParameters.Count > max)
                {
                    CheckResult = $"{Localization.AddressingTable} {i}: {error} - {ListParameters.Count} ({Localization.mustNotExceed} {max})";
                    return false;
                }
                if (uncorrectParameters.Count > 0)
                {
                    CheckResult = GetErrorMessage($"{uncorrectParameters[0].ParentDevice.Name} {uncorrectParameters[0].AddressName}", error, uncorrectParameters[0].AddressesRtu[0].ToString(), $"{Localization.MustBeLess} {max}");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The main table uses the type's own limit, while the additional tables are bounded only
        /// by ushort.MaxValue.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAny(List<ParameterAddress> ListParameters, int max, string error)
        {
            // The main table is checked first, so a parameter that is bad in both is reported
            // against the main table.
            if (!CheckViewModelDevicesParametersAnyMainTableAddress(ListParameters, max, error))
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersAnyAdditionalTableAddress(ListParameters, ushort.MaxValue, error))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// TS parameters must belong to a group in the current group list and that group must be a
        /// TS group; internal devices are exempt unless flagged as numeric devices, which are
        /// checked again from their own parameter list.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTs()
        {
            // The full TS list, internal devices included, is used for the count and address
            // limits; only the group rules leave internal devices out.
            var ListTs = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            var ListTsProtocol = ListTs.Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Internal).ToList();
            // The limit is 4096, both for the number of TS parameters and for any main-table
            // address.
            if (!CheckViewModelDevicesParametersAny(ListTs, 4096, DevicesTsCountError))
            {
                return false;
            }
            foreach (var ts in ListTsProtocol)
            {
                // A TS whose group is not in the current group list, for example one that was
                // removed, fails before its group type is looked at.
                if (_viewModel.GroupsSettings.Groups.IndexOf(ts.Group) < 0)
                {
                    CheckResult = $"{ts.ParentDevice.Name} {ts.AddressName}:{DeviceTsGroupError}";
                    return false;
                }
                // A TS in a group that is not a TS group fails, and the message adds that group's
                // short type description.
                if (!(ts.Group.IsTs))
                {
                    CheckResult = $"{ts.ParentDevice.Name} {ts.AddressName}:{DeviceTsGroupError} - {ts.Group.GroupType.ShortDescription}";
                    return false;
                }
            }
            // Numeric devices are checked from their own Parameters list, which also covers
            // internal numeric devices that were left out above.
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    var ListTsNumeric = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                    foreach (var ts in ListTsNumeric)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(ts.Group) < 0)
                        {
                            CheckResult = $"{ts.ParentDevice.Name} {ts.AddressName}:{DeviceTsGroupError}";
                            return false;
                        }
                        if (!(ts.Group.IsTs))
                        {
                            CheckResult = $"{ts.ParentDevice.Name} {ts.AddressName}:{DeviceTsGroupError} - {ts.Group.GroupType.ShortDescription}";
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// TI parameters follow the TS rules but must sit in a group that is not a TS group; the
        /// limit is 8192.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTi()
        {
            // As for TS, the count and address limits use the full TI list, while the group rules
            // skip internal devices.
            var ListTi = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            var ListTiProtocol = ListTi.Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Internal).ToList();
            if (!CheckViewModelDevicesParametersAny(ListTi, 8192, DevicesTiCountError))
            {
                return false;
            }
            foreach (var ti in ListTiProtocol)
            {
                if (_viewModel.GroupsSettings.Groups.IndexOf(ti.Group) < 0)
                {
                    CheckResult = $"{ti.ParentDevice.Name} {ti.AddressName}:{DeviceTiGroupError}";
                    return false;
                }
                // The test is the reverse of the TS rule: a TI in a TS group fails.
                if (ti.Group.IsTs)
                {
                    CheckResult = $"{ti.ParentDevice.Name} {ti.AddressName}:{DeviceTiGroupError} - {ti.Group.GroupType.ShortDescription}";
                    return false;
                }
            }
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    // Numeric devices are checked again from their own Parameters, with the same
                    // group rules.
                    var ListTiNumeric = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
                    foreach (var ti in ListTiNumeric)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(ti.Group) < 0)
                        {
                            CheckResult = $"{ti.ParentDevice.Name} {ti.AddressName}:{DeviceTiGroupError}";
                            return false;
                        }
                        if (ti.Group.IsTs)
                        {
                            CheckResult = $"{ti.ParentDevice.Name} {ti.AddressName}:{DeviceTiGroupError} - {ti.Group.GroupType.ShortDescription}";
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        public virtual bool CheckViewModelDevicesParametersTsOprosa()
        {
            // Parameters are selected by the IsTsOprosa flag, not by ParameterType, with a limit
            // of 1024 for both count and main-table address; no group rule applies.
            var ListTsOprosa = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTsOprosa).ToList();
            if (!CheckViewModelDevicesParametersAny(ListTsOprosa, 1024, DevicesTsOprosaCountError))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every TU address in the given table must be below 2048, and there may be at most 2048 TU
        /// parameters; unassigned addresses (ushort.MaxValue) are skipped. This assumes every TU
        /// parameter has an entry for the table index.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTuSpesific(Encm3V5ViewModel viewModel, byte tableIndex)
        {
            // If every parameter is a TS-state parameter, or there are none, the check fails with
            // the "at least one parameter" message before the TU limits are looked at.
            var Command = viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTsOprosa == false).ToList();
            if (Command.Count == 0)
            {
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, Command.Count);
                return false;
            }

            // Command is reused for the TU list; from here on only TU parameters are considered.
            Command = viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

            var ListTu = Command
                .Where(p => p.AddressesRtu[tableIndex] != ushort.MaxValue).ToList();
            // Addresses at or above 2048 are errors; 2047 is the highest address allowed in each
            // table.
            var ListTuError = ListTu
                .Where(p => p.AddressesRtu[tableIndex] >= 2048).ToList();
            // The TU count is the same for every table, so a count above 2048 is reported while
            // checking table 0.
            if (Command.Count > 2048)
            {
                CheckResult = $"{DevicesTuCountError} - {Command.Count} ({Localization.mustNotExceed} {2048})";
                return false;
            }
            if (ListTuError.Count > 0)
            {
                // The message shows the table index and the address together, for example "Dev
                // P:<TU error> - 1:2050 (<must be less> 2048)".
                CheckResult = $"{ListTuError[0].ParentDevice.Name} {ListTuError[0].AddressName}:{DeviceTuAddressError} - {tableIndex}:{ListTuError[0].AddressesRtu[tableIndex]} ({Localization.MustBeLess} {2048})";
                return false;
            }

            return true;
        }
        public virtual bool CheckViewModelDevicesParametersTu(Encm3V5ViewModel viewModel)
        {
            // Tables are indexed by byte, so more than 255 address tables would make this loop run
            // forever.
            for (byte i = 0; i < Encm3V5Features.GetListAddressTable(viewModel).Count; i++)
            {
                // The first table with a TU error stops the loop, so later tables are not
                // reported.
                if (!CheckViewModelDevicesParametersTuSpesific(viewModel, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When the address table list is empty, the per-table loop does nothing, and the "at least
        /// one parameter" test below is the only place it runs.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu()
        {
            if (!CheckViewModelDevicesParametersTu(_viewModel))
            {
                return false;
            }

            var Command = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTsOprosa == false).ToList();
            if (Command.Count == 0)
            {
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, Command.Count);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only enabled, not disabled addresses are compared for TS, TI and TS-state parameters; TU
        /// and SP use the variant below, which ignores the Enable flag.
        /// </summary>
        public virtual IEnumerable<IGrouping<uint, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            // Grouping is by BaseAddress among the address slots of one channel; any group with
            // two or more entries is a duplicate.
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                .Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p => p.BaseAddress).Where(g => g.Count() > 1);
        }

        /// <summary>
        /// Unlike the method above, an address that is not enabled still takes part here, as long
        /// as it is not marked disabled.
        /// </summary>
        public virtual IEnumerable<IGrouping<uint, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                .Where(p => !p.IsAddressDisable).GroupBy(p => p.BaseAddress).Where(g => g.Count() > 1);
        }

        public virtual bool CheckViewModelDevicesParametersDoubleAny()
        {
            // Only parameters with a main-table address take part; duplicates are searched per
            // channel, so one base address may repeat across different channels.
            var ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTs || p.IsTi || p.IsTsOprosa)
                .Where(p => p.AddressesRtu[0] != ushort.MaxValue).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupList = CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(ListDoubleParameters, i);
                foreach (var group in groupList)
                {
                    var groupAddressList = group.ToList();
                    if (groupAddressList.Count > 1)
                    {
                        // The message names the channel and the first two parameters that share
                        // the address.
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            groupAddressList[0].ChannelName, groupAddressList[0].ParentParameter.ParentDevice.Name, groupAddressList[0].ParentParameter.AddressName,
                            groupAddressList[1].ParentParameter.ParentDevice.Name, groupAddressList[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }
        public virtual bool CheckViewModelDevicesParametersDoubleTu()
        {
            // TU parameters are selected by IsTu and compared with the variant that ignores the
            // Enable flag.
            var ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu)
                .Where(p => p.AddressesRtu[0] != ushort.MaxValue).ToList();
            // Duplicates are searched channel by channel, so the same TU address on two different
            // channels is allowed.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupList = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, i);
                foreach (var group in groupList)
                {
                    var groupAddressList = group.ToList();
                    if (groupAddressList.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            groupAddressList[0].ChannelName, groupAddressList[0].ParentParameter.ParentDevice.Name, groupAddressList[0].ParentParameter.AddressName,
                            groupAddressList[1].ParentParameter.ParentDevice.Name, groupAddressList[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }
        public virtual bool CheckViewModelDevicesParametersDoubleSp()
        {
            // SP parameters use the same comparison as TU, with the Enable flag ignored, and they
            // form a separate set from TU.
            var ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsSp)
                .Where(p => p.AddressesRtu[0] != ushort.MaxValue).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupList = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, i);
                foreach (var group in groupList)
                {
                    var groupAddressList = group.ToList();
                    if (groupAddressList.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            groupAddressList[0].ChannelName, groupAddressList[0].ParentParameter.ParentDevice.Name, groupAddressList[0].ParentParameter.AddressName,
                            groupAddressList[1].ParentParameter.ParentDevice.Name, groupAddressList[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Order: TS/TI/TS-state duplicates first, then TU, then SP. Only the first duplicate found
        /// is reported.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDouble()
        {
            if (!CheckViewModelDevicesParametersDoubleAny())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersDoubleTu())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersDoubleSp())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The confirmation appears only when some non-TU, non-internal parameter is disabled;
        /// enabled parameters with no main-table address are then added to the same list but never
        /// trigger the prompt on their own.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersNotEnable()
        {
            // Only parameters that are not enabled, not TU and not on internal devices trigger the
            // prompt.
            var listTsNotEnable = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                .Where(p => !p.Enable).Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Internal).ToList();
            // Enabled parameters with no main-table address are collected separately and only
            // listed when the prompt appears.
            var listTsError = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                .Where(p => p.Enable).Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Internal)
                .Where(p => p.AddressesRtu[0] == ushort.MaxValue).ToList();
            if (listTsNotEnable.Count > 0)
            {
                string param = string.Empty;
                string message = string.Empty;
                foreach (var addressIec61850 in listTsNotEnable)
                {
                    // Each entry is written as "Device Parameter; ", so two entries give "D1 P1;
                    // D2 P3; " inside the parentheses of the message.
                    param = $"{param}{addressIec61850.ParentDevice.Name} {addressIec61850.AddressName}; ";
                }
                foreach (var addressIec61850 in listTsError)
                {
                    param = $"{param}{addressIec61850.ParentDevice.Name} {addressIec61850.AddressName}; ";
                }
                message = $"({param}) {Localization.InvalidParametersAttention}";
                // Yes accepts the listed parameters and the check passes; No fails it with the
                // cancel message.
                var dialogResult = MessageBox.Show(message, Localization.Attention, MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    CheckResult = Localization.SettingsCheckCanceled;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Order: TS, then TI, then TS-state, then TU. The first failing group of parameters is
        /// reported.
        /// </summary>
        public virtual bool CheckViewModelDevicesParameters()
        {
            if (!CheckViewModelDevicesParametersTs())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersTi())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersTsOprosa())
            {
                return false;
            }
            if (!CheckViewModelDevicesParametersTu())
            {
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesSpesific()
        {
            // Only main devices are checked here; reserve devices are only compared with their
            // main device in the reserving check.
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                switch (device.Type)
                {
                    // IEC 101 devices take their own chain; every other type, Internal, GOOSE,
                    // Modbus and AVR included, goes through CheckViewModelDevice.
                    case TypePollingDeviceEnum.Iec101:
                        if (!CheckViewModelDeviceIec101(device))
                        {
                            return false;
                        }
                        break;
                    default:
                        if (!CheckViewModelDevice(device))
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// A main device and its reserve must differ in port, device address, or IP (the IP only
        /// counts on port type 0), unless either one has polling disabled. This assumes
        /// ReserveDevice is always set.
        /// </summary>
        public virtual bool CheckViewModelDeviceReserving(Device device)
        {
            // When either device has polling disabled, identical settings are allowed.
            if ((!device.DisablePoll) && (!device.ReserveDevice.DisablePoll))
            {
                // Each comparison that finds a difference passes at once. Port is compared with
                // !=, then the device address, then the IP.
                if (device.Port != device.ReserveDevice.Port)
                {
                    return true;
                }
                if (device.DeviceAddress != device.ReserveDevice.DeviceAddress)
                {
                    return true;
                }
                // The IP only counts when the port's EnumIndex is 0; on any other port, the same
                // port and address already fail.
                if ((device.Port.EnumIndex == 0) && (device.IP.IPstring != device.ReserveDevice.IP.IPstring))
                {
                    return true;
                }
                // The message names the reserve device whose settings match.
                CheckResult = $"{Localization.EqualReservingAndReservedIedSettingsError} ({device.ReserveDevice.Name})";
                return false;
            }
            else
            {
                return true;
            }
        }

        public virtual bool CheckViewModelDevicesReserving()
        {
            // Each device in the reserve list is compared with the device its ReserveDevice
            // property refers to.
            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                if (!CheckViewModelDeviceReserving(device))
                {
                    return false;
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDevices()
        {
            // Order: device count, per-device checks, parameter checks, then reserving. The first
            // failure is reported under the device section title.
            if (!CheckViewModelDevicesMax())
            {
                return false;
            }
            if (!CheckViewModelDevicesSpesific())
            {
                return false;
            }
            if (!CheckViewModelDevicesParameters())
            {
                return false;
            }
            if (!CheckViewModelDevicesReserving())
            {
                return false;
            }
            return true;
        }
        #endregion //Devices
        #region Iec61850
        public virtual bool CheckViewModel_Iec61850Common()
        {
            // A null or empty IED name fails first; the AP name is only tested when the IED name
            // is set.
            if (string.IsNullOrEmpty(_viewModel.Iec61850Model.Common.IedName))
            {
                // These messages use fixed English prefixes followed by the localized empty-name
                // text.
                CheckResult = $"IEC61850 IED name - {Iec61850EmptyNameError}";
                return false;
            }
            if (string.IsNullOrEmpty(_viewModel.Iec61850Model.Common.ApName))
            {
                CheckResult = $"IEC61850 AP name - {Iec61850EmptyNameError}";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Logical device names must be unique; only the first duplicate name is reported.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Model()
        {
            // Names are grouped exactly as stored; for example, two logical devices both named
            // "LD0" fail, and only the first duplicate name is reported.
            var doubleLogicalDevices = _viewModel.Iec61850Model.Model.ListLogicalDevices.GroupBy(x => x.Name).Where(g => g.Count() > 1).ToList();
            foreach (var rangeGroup in doubleLogicalDevices)
            {
                CheckResult = $"IEC61850 Model - duplicate LD Name ({rangeGroup.FirstOrDefault().Name})";
                return false;
            }

            return true;
        }

        public virtual bool CheckViewModel_Iec61850GoosePublisher(GoosePublisher goosePublisher)
        {
            // A publisher must have a logical device and then a data set; a publisher missing both
            // reports only the logical device.
            if (goosePublisher.Ld == null)
            {
                CheckResult = $"{goosePublisher.Name} - {Localization.MustBeSet_LogicalDevice}";
                return false;
            }
            if (goosePublisher.DataSet == null)
            {
                CheckResult = $"{goosePublisher.Name} - {Localization.MustBeSet_DataSet}";
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModel_Iec61850GoosePublishers()
        {
            // Publishers are checked in list order, and the first one missing a setting is
            // reported.
            foreach (var goosePublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                if (!CheckViewModel_Iec61850GoosePublisher(goosePublisher))
                {
                    return false;
                }
            }
            return true;
        }

        public virtual bool CheckViewModel_Iec61850Report(Report report)
        {
            // Reports follow the same rule as GOOSE publishers: logical device first, then data
            // set.
            if (report.Ld == null)
            {
                CheckResult = $"{report.Name} - {Localization.MustBeSet_LogicalDevice}";
                return false;
            }
            if (report.DataSet == null)
            {
                CheckResult = $"{report.Name} - {Localization.MustBeSet_DataSet}";
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModel_Iec61850Reports()
        {
            // The first report missing a setting stops the loop; an empty list passes.
            foreach (var report in _viewModel.Iec61850Model.Reports.ListReports)
            {
                if (!CheckViewModel_Iec61850Report(report))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when IEC 61850 is not activated, and true when activated but no model
        /// exists; CheckViewModel ignores this result either way.
        /// </summary>
        public virtual bool CheckViewModelIec61850()
        {
            if (!_viewModel.IsActivateIec61850)
            {
                return false;
            }
            if (_viewModel.Iec61850Model == null)
            {
                return true;
            }
            // The checks run in this order: common names, logical device names, reports, GOOSE
            // publishers. The first failure writes CheckResult, which CheckViewModel then
            // restores.
            if (!CheckViewModel_Iec61850Common())
            {
                return false;
            }
            if (!CheckViewModel_Iec61850Model())
            {
                return false;
            }
            if (!CheckViewModel_Iec61850Reports())
            {
                return false;
            }
            if (!CheckViewModel_Iec61850GoosePublishers())
            {
                return false;
            }
            return true;
        }
        #endregion //Iec61850
    }
}
