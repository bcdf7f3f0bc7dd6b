/*
 * Validates an ENCS-3M EX configuration view model and returns a localized error text for the
 * first rule it breaks. CheckViewModel stores the view model in _viewModel and then runs four
 * stages in a fixed order: async ports, signal groups, channels, and devices. Each check returns
 * false on failure and writes its detail into the inherited CheckResult, and the stage prepends
 * its own heading to that detail. Some channel and parameter checks stop to show a modal Yes/No
 * dialog, where "No" cancels the whole check. The IEC61850 checks run last. Error texts come from
 * public string fields set from Localization and from virtual formatter methods, so a derived
 * checker can override either the wording or any single rule.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// CheckResult is not declared in this class, so it is inherited from Encs3mEXChecker. Each
    /// check that fails overwrites it, and the stage code in CheckViewModel reads it right after a
    /// false return.
    /// </summary>
    public class Encs3mEXV01Checker : Encs3mEXChecker
    {
        /// <summary>
        /// Assigned only by CheckViewModel. Until that runs the field is null, and any check method
        /// called directly would throw when it dereferences the view model.
        /// </summary>
        protected Encs3mEXViewModel _viewModel;

        // методы класса

        public virtual string GetUartErrorMessage(string message, string value, int index)
        {
            // Ports 0-7 are RS-485 and ports from 8 on are RS-232, with numbering restarting at 1.
            // For example, index 9 becomes "RS-232-2".
            if (index < 8)
                return GetRs485ErrorMessage(message, value, index);
            return GetRs232ErrorMessage(message, value, index - 8);
        }

        /// <summary>
        /// Produces "value - message" with no owner name, so it suits errors that already carry
        /// their context elsewhere.
        /// </summary>
        public virtual string GetErrorMessage(string message, string value)
        {
            return string.Format("{0} - {1}", value, message);
        }
        /// <summary>
        /// Most port, channel and device checks below use this layout: "name: error - value
        /// (message)". For example, a port named P with baud rate 50 gives "P: &lt;baud rate
        /// text&gt; - 50 (100-115200)".
        /// </summary>
        public virtual string GetErrorMessage(string name, string error, string value, string message)
        {
            return string.Format("{0}: {1} - {2} ({3})", name, error, value, message);
        }

        /// <summary>
        /// The index is 0-based on input and shown 1-based, so index 0 prints as "RS-485-1".
        /// </summary>
        public virtual string GetRs485ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-485-{0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// The index has already been rebased by GetUartErrorMessage, so the first RS-232 port
        /// prints as "RS-232-1".
        /// </summary>
        public virtual string GetRs232ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-232-{0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// Uses the localized word for "channel" as a prefix and a 1-based number, e.g. index 2
        /// gives "&lt;Channel&gt; 3: value - message".
        /// </summary>
        public virtual string GetChannelErrorMessage(string message, string value, int index)
        {
            return string.Format("{0} {1}: {2} - {3}",
                Localization.Channel, index + 1, value, message);
        }

        /// <summary>
        /// Socket numbers are shown 1-based, the same way as the other indexed formatters.
        /// </summary>
        public virtual string GetSocketErrorMessage(string message, string value, int index)
        {
            return string.Format("Socket {0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// Devices are labelled "IED" plus a 1-based number. Index 0 gives "IED1".
        /// </summary>
        public virtual string GetDeviceErrorMessage(string message, string value, int index)
        {
            return string.Format("IED{0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// The output contains only the parameter, the value and the message, in the order
        /// "parameter: value - message".
        /// </summary>
        public virtual string GetDeviceParameterErrorMessage(string type, string message, string value, string parameter)
        {
            return string.Format("{0}: {1} - {2}", parameter, value, message);
        }


        // методы проверки настроек терминала

        public string GroupConvertToFloatError = Localization.InvalidFrameTypeValue;

        /// <summary>
        /// These message fields are public and writable, so a caller or subclass can replace a text
        /// before running CheckViewModel. Each one is read only at the moment its check fails.
        /// </summary>
        public string UartBaudrateError = Localization.InvalidBaudrateValue;
        public string UartRxTRGError = Localization.InvalidMinimumPackageLengthValue;
        public string UartRs485DelayError = Localization.InvalidEndDelayValue;

        /// <summary>
        /// The channel-level address and ASDU address texts are also shared with the IEC101 device
        /// address checks through DeviceAddressError and DeviceAsduAddressError.
        /// </summary>
        public string ChannelAddressError = Localization.InvalidChannelLevelAddress;
        public string ChannelAsduAddressError = Localization.InvalidAsduAddress;

        /// <summary>
        /// Reported when no channel has programming enabled together with the protocol whose
        /// SeqIndex is 0.
        /// </summary>
        public string ChannelsProgrammingError = Localization.NoChannelsForConfiguring;

        public string ChannelInterfaceError = Localization.InvalidChannelInterfaceValue;
        public string ChannelInterfacePortError = Localization.InvalidChannelPortValue;
        public string ChannelProtocolError = Localization.InvalidChannelProtocolValue;

        /// <summary>
        /// Used when main and reserve devices together exceed the firmware's device limit.
        /// </summary>
        public string DevicesCountError = Localization.InvalidNumberOfIeds;
        public string DevicePortError = Localization.InvalidIedPortValue;

        public string DeviceTypeError = Localization.InvalidIedTypeValue;
        /// <summary>
        /// This holds the same localized text as ChannelAddressError, so device-address and
        /// channel-address failures read alike.
        /// </summary>
        public string DeviceAddressError = Localization.InvalidChannelLevelAddress;
        public string DeviceAsduAddressError = Localization.InvalidAsduAddress;
        public string DeviceTsAddressError = Localization.InvalidTsAddress;
        public string DeviceTsOprosaAddressError = Localization.InvalidTsStateAddress;
        public string DeviceTiAddressError = Localization.InvalidTiAddress;
        public string DeviceTuAddressError = Localization.InvalidTuAddress;
        public string DeviceTsGroupError = Localization.InvalidTsGroup;
        public string DeviceTiGroupError = Localization.InvalidTiGroup;

        /// <summary>
        /// The TU, TS, TS-state and TI count texts also serve as the error label when an address in
        /// the matching table is out of range.
        /// </summary>
        public string DevicesTuCountError = Localization.InvalidNumberOfTu;
        public string DevicesTsCountError = Localization.InvalidNumberOfTs;
        public string DevicesTsOprosaCountError = Localization.InvalidNumberOfTsState;
        public string DevicesParametersCountError = Localization.InvalidNumberOfParameters;
        public string DevicesTiCountError = Localization.InvalidNumberOfTi;

        /// <summary>
        /// Neither reserve-name text is written by any check in this class. They are kept as
        /// overridable texts like the others.
        /// </summary>
        public string DevicesNameDeviceError = Localization.ReservesAreNotValidIed;
        public string DevicesNameDeviceMainError = Localization.IsNotReservedIed;
        public string DevicesParametrAddressError = Localization.InvalidParameterAddress;

        public string SocketsGprsCountError = Localization.InvalidNumberOfGprsSockets;

        /// <summary>
        /// Shown after the fixed prefixes "IEC61850 IED name - " and "IEC61850 AP name - ".
        /// </summary>
        public string Iec61850EmptyNameError = Localization.Iec61850EmptyNameError;


        /// <summary>
        /// Validates one frame-type descriptor of a float-converted group. On failure it writes
        /// "Group &lt;name&gt;, Set &lt;n&gt;: &lt;error&gt; - &lt;type&gt; (&lt;rule&gt;)" and
        /// returns false, and the caller stops at that point.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloatKadrType(
            Group group, int setIndex, KadrTypeDescriptor kadrType)
        {
            // Scaled-to-float groups accept only frame types 13 and 36. The set number is reported
            // as passed in.
            string rem = Localization.ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36;
            if ((kadrType.Type != KadrTypeEnum.Kadr13) && (kadrType.Type != KadrTypeEnum.Kadr36))
            {
                // The frame type's short description is the reported value, and the rule text is
                // appended in parentheses so the user sees which types are allowed.
                CheckResult = string.Format("{0} {1}, {2} {3}: {4} - {5} ({6})",
                    Localization.Group, group.Name, Localization.Set, setIndex.ToString(),
                    GroupConvertToFloatError, kadrType.ShortDescription.ToString(), rem);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only groups with ConvertToFloat set. The number of sets comes from the firmware
        /// version through group_channel_TI_count, so ChannelsKadrTypesList must hold at least that
        /// many entries or indexing it throws.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloat(Group group)
        {
            if (group.ConvertToFloat)
                for (int i = 0; i < Encs3mEXConstants.group_channel_TI_count((Encs3mEXVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
                {
                    // Loop index i is 0-based. It is passed on as i + 1, so the first set is
                    // reported as set 1.
                    var kadrType = group.ChannelsKadrTypesList[i];
                    // The five frame types of a set are tested in this order, and the first one
                    // that is not 13 or 36 is the one reported.
                    foreach (var type in new[] { kadrType.PeriodicKadrType, kadrType.BackgroundKadrType, kadrType.AdaptiveKadrType, kadrType.Command100KadrType, kadrType.Command101KadrType })
                        if (!CheckViewModelGroupConvertToFloatKadrType(group, i + 1, type))
                            return false;
                }
            return true;
        }

        /// <summary>
        /// A single-rule wrapper that is virtual, so a derived checker can add further per-group
        /// rules while CheckViewModelGroups stays unchanged.
        /// </summary>
        public virtual bool CheckViewModelGroup(Group group)
        {
            if (!CheckViewModelGroupConvertToFloat(group))
                return false;
            return true;
        }

        /// <summary>
        /// Groups are checked in list order and the first failing group ends the stage. An empty
        /// group list passes.
        /// </summary>
        public virtual bool CheckViewModelGroups()
        {
            foreach (Group group in _viewModel.GroupsSettings.Groups)
            {
                if (!CheckViewModelGroup(group))
                    return false;
            }
            return true;
        }

        public virtual bool CheckViewModelRs485Baudrate(AsyncPort uart)
        {
            // RS-485 accepts 100 to 115200 baud, while RS-232 below accepts 2400 to 115200.
            if ((uart.Baudrate < 100) || (uart.Baudrate > 115200))
            {
                // Reported as "<port name>: <baud rate text> - <value> (100-115200)". The range
                // string matches the bounds tested above.
                CheckResult = GetErrorMessage(uart.Name, UartBaudrateError,
                    uart.Baudrate.ToString(), "100-115200");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the upper bound is tested. The "0-64" in the message is the range shown to the
        /// user. A value of 65 fails and 64 passes.
        /// </summary>
        public virtual bool CheckViewModelRxTRG(AsyncPort uart)
        {
            if (uart.RxTrg > 64)
            {
                CheckResult = GetErrorMessage(uart.Name, UartRxTRGError,
                    uart.RxTrg.ToString(), "0-64");
                return false;
            }
            return true;
        }

        /// <summary>
        /// As with RxTrg, only the upper bound is tested here: 16 fails and 15 passes.
        /// </summary>
        public virtual bool CheckViewModelRs485Delay(AsyncPort uart)
        {
            if (uart.Rs485Delay > 15)
            {
                CheckResult = GetErrorMessage(uart.Name, UartRs485DelayError,
                    uart.Rs485Delay.ToString(), "0-15");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The RS-232 lower bound is 2400, so 1200 baud fails here even though an RS-485 port would
        /// accept it.
        /// </summary>
        public virtual bool CheckViewModelRs232Baudrate(AsyncPort uart)
        {
            if ((uart.Baudrate < 2400) || (uart.Baudrate > 115200))
            {
                CheckResult = GetErrorMessage(uart.Name, UartBaudrateError,
                    uart.Baudrate.ToString(), "2400-115200");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first eight async ports are treated as RS-485 and checked for baud rate, RxTrg and
        /// delay. Every later port is treated as RS-232 and checked only for baud rate. The first
        /// failing port ends the check.
        /// </summary>
        public virtual bool CheckViewModelUarts()
        {
            // 485
            foreach (var uart in _viewModel.AsyncPorts.ListAsyncPorts.Take(8))
            {
                // Each RS-485 port is checked for baud rate, then RxTrg, then delay, so a port
                // with two bad values reports only its baud rate.
                if (!CheckViewModelRs485Baudrate(uart))
                    return false;
                if (!CheckViewModelRxTRG(uart))
                    return false;
                if (!CheckViewModelRs485Delay(uart))
                    return false;
            }

            // 232
            foreach (var uart in _viewModel.AsyncPorts.ListAsyncPorts.Skip(8))
            {
                // Skip(8) leaves nothing when there are eight or fewer ports, and then only RS-485
                // rules apply.
                if (!CheckViewModelRs232Baudrate(uart))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the rules in this order: channel address not zero, channel and ASDU addresses
        /// fitting their length flags, then every element address on this channel fitting the
        /// element-address length.
        /// </summary>
        public virtual bool CheckViewModelChannelAddress(Channel channel)
        {
            // Zero is tested first, so a zero address reports "cannot be zero" and not a length
            // error.
            if (channel.ChannelAddress == 0)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError,
                    channel.ChannelAddress.ToString(), Localization.CanNotBeEqualToZero);
                return false;
            }
            // Channel and ASDU addresses above 255 need the matching two-byte length flag. Address
            // 0 is never accepted.
            if ((channel.ChannelAddress > 255) && (channel.LenChannelAddress == false))
            {
                // For example, a channel address of 300 with LenChannelAddress false fails here,
                // and the same 300 passes when the flag is set.
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError,
                    channel.ChannelAddress.ToString(), Localization.MustNotExceedTheLengthChannelLevelAddress);
                return false;
            }
            if ((channel.AsduAddress > 255) && (channel.LenAsduAddress == false))
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAsduAddressError,
                    channel.AsduAddress.ToString(), Localization.MustNotExceedTheLengthAsduAddress);
                return false;
            }

            // ChannelAddresses of each parameter is indexed by the channel's position in
            // ChannelsSetting.Channels, so both lists must keep the same order. IndexOf returns -1
            // for a channel that is not in the list, and then the element address check is
            // skipped.
            int channelNo = _viewModel.ChannelsSetting.Channels.IndexOf(channel);
            if (channelNo >= 0)
            {
                // TU parameters are left out, and so is any parameter whose main-table address is
                // 65535. Only the remaining parameters' addresses on this channel are compared
                // against the element address limit.
                List<ChannelAddress> AddressList = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                    p => p.ParameterType != ParameterTypeEnum.Tu).Where(
                    p => p.AddressesRtu[0] != 65535).Select(
                    p => p.ChannelAddresses[channelNo]).ToList();
                // Each entry is this channel's address record for one parameter. Only records with
                // Enable set are compared against the limit.
                foreach (var ad in AddressList)
                {
                    // The limit is 16777215 when LenElementAddress is set and 65535 otherwise. For
                    // example, base address 70000 fails without the flag and passes with it.
                    if (ad.Enable)
                        if (ad.BaseAddress > (channel.LenElementAddress ? 16777215 : 65535))
                        {
                            // The message names the channel, the owning device, the parameter and
                            // the offending base address, so the user can find the exact entry.
                            CheckResult = string.Format(Localization.AddressExceedTheMaximumSetForTheChannel,
                                ad.ChannelName, ad.ParentParameter.ParentDevice.Name, ad.ParentParameter.AddressName, ad.BaseAddress);
                            return false;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Interface, InterfacePort and Protocol are checked for null in that order. These messages
        /// have no space after the colon.
        /// </summary>
        public virtual bool CheckViewModelChannelInterface(Channel channel)
        {
            if (channel.Interface == null)
            {
                CheckResult = $"{channel.Name}:{ChannelInterfaceError} ({Localization.shouldBeSelected})";
                return false;
            }

            if (channel.InterfacePort == null)
            {
                CheckResult = $"{channel.Name}:{ChannelInterfacePortError} ({Localization.shouldBeSelected})";
                return false;
            }

            if (channel.Protocol == null)
            {
                CheckResult = $"{channel.Name}:{ChannelProtocolError} ({Localization.shouldBeSelected})";
                return false;
            }

            // For interface EnumIndex 1, the port index is 1-based. It must lie between 1 and
            // uart_number for the settings version.
            if (channel.Interface.EnumIndex == 1)
            {
                // Index 0 is rejected here just like an index above uart_number. For example, with
                // uart_number 10, indexes 1 to 10 pass and 11 fails.
                if (channel.InterfacePort.Index == 0 ||
                    channel.InterfacePort.Index > Encs3mEXConstants.uart_number(_viewModel.SettingsVersion))
                {
                    CheckResult = string.Format("{0}:{1} - {2} ({3})", channel.Name, ChannelInterfacePortError,
                        channel.InterfacePort.Description, Localization.NotSupported);
                    return false;
                }
                // All channels on interface EnumIndex 1 are grouped by port index, not just this
                // one. So the first shared port in the whole list is reported, whichever channel
                // is being checked.
                IEnumerable<IGrouping<Byte, Channel>> g = _viewModel.ChannelsSetting.Channels.Where(
                    c => c.Interface != null).Where(
                    c => c.Interface.EnumIndex == 1).Where(
                    c => c.InterfacePort != null).GroupBy(
                    c => Convert.ToByte(c.InterfacePort.Index)).Where(x => x.Count() > 1);

                // GroupBy keeps keys in order of first appearance. The reported pair is therefore
                // the first two channels, in list order, that share the first repeated port.
                foreach (var e in g)
                {
                    List<Channel> sameInterfaceChannels = e.ToList();
                    if (sameInterfaceChannels.Count > 1)
                    {
                        // Both channels in the message come from the same group. The interface
                        // description is taken from the first of them.
                        CheckResult = string.Format(Localization.ChannelInterfaceEqualToTheChannelInterface,
                            sameInterfaceChannels[0].Interface.Description, sameInterfaceChannels[0].Name, sameInterfaceChannels[1].Name);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Protocol is dereferenced without a null check. This depends on
        /// CheckViewModelChannelInterface having already rejected a null Protocol.
        /// </summary>
        public virtual bool CheckViewModelChannelAddressing(Channel channel)
        {
            // A non-zero SelectAdrOutTable is allowed only together with the protocol whose
            // SeqIndex is 0.
            if ((channel.SelectAdrOutTable != 0) && (channel.Protocol.SeqIndex != 0))
            {
                CheckResult = channel.Name + ": " + Localization.VmError_ChannelAdressing_AddressRtu2;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order matters: the interface check must come before the addressing check, because
        /// the addressing check reads Protocol without testing it for null.
        /// </summary>
        public virtual bool CheckViewModelChannelSettings(Channel channel)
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
        /// Runs the per-channel checks, then checks that at least one programming channel exists,
        /// then warns about TCP reachability. It then runs the duplicate and disabled parameter
        /// checks and finally looks for conflicts between pairs of TCP channels.
        /// </summary>
        public virtual bool CheckViewModelChannels()
        {
            // Channels are checked in list order and the first failing one ends the stage. The
            // later steps therefore see only channels with Interface and Protocol set.
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                if (!CheckViewModelChannelSettings(channel))
                    return false;
            }

            // Есть хоть один канал для программирования
            List<Channel> programmingChannels = _viewModel.ChannelsSetting.Channels.Where(
                c => c.EnableProgramming && c.Protocol.SeqIndex == 0).ToList();
            // A channel counts toward programming only if EnableProgramming is set and its
            // protocol's SeqIndex is 0. With no such channel the stage fails without showing a
            // dialog.
            if (programmingChannels.Count == 0)
            {
                CheckResult = ChannelsProgrammingError;
                return false;
            }

            // попытка подключения по TCP
            List<Channel> tcpChannels = programmingChannels.Where(c => c.Interface.EnumIndex == 0)
                .ToList();
            // Only programming channels on interface EnumIndex 0 in server socket state are
            // considered for the reachability warning.
            List<Channel> tcpServerChannels = tcpChannels.Where(c => c.SocketState == SocketStateEnum.Server).ToList();
            List<Channel> anyIpServerChannels = tcpServerChannels.Where(c => c.IP.IPstring == "255.255.255.255")
                .ToList();
            if (anyIpServerChannels.Count == 0)
            {
                string message = string.Empty;
                List<string> serverIps = tcpServerChannels
                    .Select(c => c.IP.IPstring)
                    .Where(
                    ip => ip != "255.255.255.255").Distinct()
                    .ToList();
                // есть адреса
                if (serverIps.Count > 0)
                {
                    string ipStr = string.Empty;
                    // Builds a list with a trailing separator. For example, two IPs a and b give
                    // "a; b; ".
                    serverIps.ForEach(c => ipStr = String.Format("{0}{1}; ", ipStr, c));
                    message = string.Format(Localization.IedConfiguringByTcpIpAvailableOnlyNextIpAttention, ipStr);
                }
                else
                {
                    // This text is used when there is no TCP server programming channel at all,
                    // which includes the case with no TCP channels.
                    message = string.Format(Localization.TcpChannelNotAvailableWarning);
                }

                // The check is modal and interactive. "No" stops it with a cancel message in
                // CheckResult, while "Yes" lets the remaining checks run.
                DialogResult dialog = MessageBox.Show(message, Localization.Attention, MessageBoxButtons.YesNo);
                if (dialog == DialogResult.No)
                {
                    CheckResult = Localization.SettingsCheckCanceled;
                    return false;
                }
            }

            // The duplicate-address and disabled-parameter checks run here, as part of the channel
            // stage. Their errors are therefore reported under the channel settings heading and
            // come before any device check.
            if (!CheckViewModelDevicesParametersDouble())
                return false;

            if (!CheckViewModelDevicesParametersNotEnable())
                return false;

            // Проверка потенциальных конфликтов в вышестоящих каналах и устройствах
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                // Each unordered pair of channels is visited once, because j starts at i + 1. Only
                // pairs where both channels use interface EnumIndex 0 go on to the comparisons
                // below.
                var baseCh = _viewModel.ChannelsSetting.Channels[i];
                // Interface, InterfacePort, Protocol and IP are dereferenced without null checks.
                // This relies on every channel having already passed CheckViewModelChannelSettings
                // earlier in this method.
                if (baseCh.Interface.EnumIndex != 0) continue;

                for (int j = i + 1; j < _viewModel.ChannelsSetting.Channels.Count; j++)
                {
                    var neighborCh = _viewModel.ChannelsSetting.Channels[j];
                    if (neighborCh.Interface.EnumIndex != 0) continue;
                    // A pair is compared further only if both the Port and the InterfacePort index
                    // match.
                    if (baseCh.Port != neighborCh.Port) continue;
                    if (baseCh.InterfacePort.Index != neighborCh.InterfacePort.Index) continue;
                    if (baseCh.Protocol.Index != neighborCh.Protocol.Index)
                    {
                        if (baseCh.SocketState != neighborCh.SocketState) continue;
                        if ((baseCh.IP.IPstring != "255.255.255.255") &&
                            (neighborCh.IP.IPstring != "255.255.255.255") &&
                            (baseCh.IP.IPstring != neighborCh.IP.IPstring))
                            continue;
                        CheckResult = $"{Localization.DifferentProtocolWithSamePortError} ({baseCh.Name}, {neighborCh.Name})";
                        return false;
                    }
                    else if ((baseCh.IP.IPstring == neighborCh.IP.IPstring) &&
                         (baseCh.IP.IPstring != "255.255.255.255"))
                    {
                        string message = String.Format(Localization.IedConfiguringSomeChannelsAvailableSameIpAttention,
                            $"{baseCh.Name},{neighborCh.Name}", baseCh.IP.IPstring);
                        DialogResult dialog = MessageBox.Show(message, Localization.Attention, MessageBoxButtons.YesNo);
                        if (dialog == DialogResult.No)
                        {
                            CheckResult = Localization.SettingsCheckCanceled;
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The limit comes from the firmware version, while the port and type checks below use
        /// SettingsVersion.
        /// </summary>
        public virtual bool CheckViewModelDevicesMax()
        {
            // Main and reserve devices together count against the firmware's device limit.
            int devicesCount = _viewModel.Devices.ListDevices.Count + _viewModel.Devices.ListReserveDevices.Count;
            int devicesMax = Encs3mEXConstants.max_support_device((Encs3mEXVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka);
            // For example, 5 main devices and 2 reserve devices give 7, which fails a limit of 6.
            if (devicesCount > devicesMax)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", DevicesCountError, devicesCount.ToString(),
                    Localization.ValueShouldNotBeMoreThan, devicesMax.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only IEC101 devices are checked for repeated parameter names. For any other device type
        /// this returns true.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleRange(Device device)
        {
            // проверка нет ли повторяющихся имён у параметров ИУ
            if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                // GroupBy keeps the order of first appearance, so the first repeated AddressName
                // in the parameter list is the one reported.
                var duplicateNames = device.Parameters.GroupBy(x => x.AddressName).Where(x => x.Count() > 1);
                foreach (var e in duplicateNames)
                {
                    CheckResult = device.Name + " - " + Localization.IedParameterDoubleError + " (" + e.Key + ")";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The path for every device type except IEC101. It runs the port, type, TU count and
        /// duplicate-name checks, and the first failure ends it.
        /// </summary>
        public virtual bool CheckViewModelDevice(Device device)
        {
            if (!CheckViewModelDevicePort(device))
                return false;

            if (!CheckViewModelDeviceType(device))
                return false;

            if (!CheckViewModelDeviceParametersCount(device))
                return false;

            if (!CheckViewModelDevicesParametersDoubleRange(device))
                return false;

            return true;
        }

        /// <summary>
        /// The IEC101 path. It has its own port and address rules and checks TS and TI counts as
        /// well as TU, but it does not run the device type check.
        /// </summary>
        public virtual bool CheckViewModelDeviceIec101(Device device)
        {
            if (!CheckViewModelDevicePortIec101(device))
                return false;

            if (!CheckViewModelDeviceAddressIec101(device))
                return false;

            if (!CheckViewModelDeviceParametersCountIec101(device))
                return false;

            if (!CheckViewModelDeviceParametersCount(device))
                return false;

            if (!CheckViewModelDevicesParametersDoubleRange(device))
                return false;
            return true;
        }

        public virtual bool CheckViewModelDevicePortIsEmpty(Device device)
        {
            // A null port and port index 0 both count as "not specified". The null case is
            // reported as "0".
            if (device.Port == null || device.Port.Index == 0)
            {
                // Reported through the name/error/value/message layout with the "port is not
                // specified" text.
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    device.Port == null ? "0" : device.Port.Index.ToString(),
                    Localization.PortIsNotSpecified);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A GOOSE port must lie from port_number up to port_number + Num_Ethernet. For example,
        /// with 8 ports and 2 Ethernet ports, the valid indexes are 8 to 10.
        /// </summary>
        public virtual bool CheckViewModelDeviceGoosePort(Device device)
        {
            // goose
            if (device.Port.Index > (Encs3mEXConstants.port_number(_viewModel.SettingsVersion)
                        + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion)))
            {
                // For the upper bound the message shows the sum port_number + Num_Ethernet as the
                // limit.
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    device.Port == null ? "0" : device.Port.Index.ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan,
                    Encs3mEXConstants.port_number(_viewModel.SettingsVersion)
                        + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion)));
                return false;
            }
            // The lower bound is inclusive. An index equal to port_number passes, and one below it
            // fails.
            if (device.Port.Index < Encs3mEXConstants.port_number(_viewModel.SettingsVersion))
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    device.Port == null ? "0" : device.Port.Index.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan,
                    Encs3mEXConstants.port_number(_viewModel.SettingsVersion)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is reached only for Modbus ports above port_number. Such ports must be from 16 to
        /// 15 + channel count. For example, with 4 channels the valid indexes are 16 to 19.
        /// </summary>
        public virtual bool CheckViewModelDeviceModbusPort(Device device)
        {
            // modbus
            if (device.Port.Index < 16)
            {
                // Any Modbus index from above port_number up to 15 fails here, with 16 shown as
                // the reported limit.
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    device.Port == null ? "0" : device.Port.Index.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, ((UInt32)16).ToString()));
                return false;
            }
            // The upper bound is exclusive. With 4 channels, index 19 passes and 20 fails.
            if (device.Port.Index >= (UInt32)(16 + _viewModel.ChannelsSetting.Channels.Count))
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    device.Port == null ? "0" : device.Port.Index.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 16 + _viewModel.ChannelsSetting.Channels.Count));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the device to one port rule depending on its type: GOOSE ports must fall in the
        /// Ethernet range, Modbus ports above port_number must fall in the channel range, and every
        /// other type must stay at or below port_number.
        /// </summary>
        public virtual bool CheckViewModelDevicePort(Device device)
        {
            // AVR devices skip every port check, including the empty-port check.
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;

            // This runs before any index comparison, so the checks below can read device.Port
            // without testing it for null.
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device))
                    return false;
            }
            else
            {
                // For example, with port_number 8 and 4 channels, a Modbus device on index 17
                // passes, while any other non-GOOSE type on that index fails.
                if (device.Port.Index > Encs3mEXConstants.port_number(_viewModel.SettingsVersion))
                {
                    if (device.Type == TypePollingDeviceEnum.ModbusIed)
                    {
                        if (!CheckViewModelDeviceModbusPort(device))
                            return false;
                    }
                    else
                    {
                        CheckResult = GetErrorMessage(device.Name, DevicePortError,
                            device.Port == null ? "0" : device.Port.Index.ToString(),
                            string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mEXConstants.port_number(_viewModel.SettingsVersion)));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// For IEC101, a port up to port_number + Num_Ethernet is accepted as is. A port above that
        /// must fall in the channel-mapped range from 16 to 15 + channel count.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIec101(Device device)
        {
            // The empty-port check runs first, so the comparisons below can read device.Port
            // without a null test.
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            // For example, with port_number 8, Num_Ethernet 2 and 3 channels: index 10 passes, 12
            // fails the lower bound of 16, 18 passes, and 19 fails.
            if (device.Port.Index > Encs3mEXConstants.port_number(_viewModel.SettingsVersion)
                        + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion))
            {
                if (device.Port.Index < 16)
                {
                    CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? "0" : device.Port.Index.ToString())} ({Localization.ValueShouldNotBeMoreThan} {Encs3mEXConstants.port_number(_viewModel.SettingsVersion) + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion)})";
                    return false;
                }
                if (device.Port.Index >= (UInt32)(16 + _viewModel.ChannelsSetting.Channels.Count))
                {
                    CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? "0" : device.Port.Index.ToString())} ({Localization.ValueShouldNotBeMoreThan} {16 + _viewModel.ChannelsSetting.Channels.Count})";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The only type rule is an upper bound. The reported value is the enum's name, while the
        /// limit is shown as a number.
        /// </summary>
        public virtual bool CheckViewModelDeviceType(Device device)
        {
            // The device type is compared through its byte value against the highest type
            // supported by the settings version.
            if ((byte)device.Type > Encs3mEXConstants.max_support_type(_viewModel.SettingsVersion))
            {
                CheckResult = GetErrorMessage(device.Name, DeviceTypeError, device.Type.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mEXConstants.max_support_type(_viewModel.SettingsVersion)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same three address rules as for channels, applied to the device's own address
        /// fields. Zero is tested before the length flags.
        /// </summary>
        public virtual bool CheckViewModelDeviceAddressIec101(Device device)
        {
            if (device.DeviceAddress == 0)
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.CanNotBeEqualToZero})";
                return false;
            }
            if ((device.DeviceAddress > 255) && (device.LenChannelAddress == false))
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.MustNotExceedTheLengthChannelLevelAddress})";
                return false;
            }
            if ((device.AsduAddress > 255) && (device.LenAsduAddress == false))
            {
                CheckResult = $"{device.Name}:{DeviceAsduAddressError} - {device.AsduAddress.ToString()} ({Localization.MustNotExceedTheLengthAsduAddress})";
                return false;
            }
            return true;
        }

        /// <summary>
        /// TS counts are limited by max_TC_parameters and TI counts by max_TI_parameters. TS is
        /// tested first, so only its error shows when both are too large.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCountIec101(Device device)
        {
            if (device.NumTs > Encs3mEXConstants.max_TC_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsCountError, device.NumTs.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mEXConstants.max_TC_parameters));
                return false;
            }
            if (device.NumTi > Encs3mEXConstants.max_TI_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTiCountError, device.NumTi.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mEXConstants.max_TI_parameters));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The TU count is checked for every device type, including IEC101 through
        /// CheckViewModelDeviceIec101.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCount(Device device)
        {
            if (device.NumTu > Encs3mEXConstants.max_TU_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTuCountError, device.NumTu.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mEXConstants.max_TU_parameters));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the offending parameters in their original list order. Callers report only the
        /// first one.
        /// </summary>
        public virtual List<ParameterAddress> CheckViewModelDevicesParametersGetListUncorrectParameters(
            List<ParameterAddress> ListParameters, Int32 max, int tableIndex)
        {
            // Parameters that have no entry for this table are skipped, as is the value 65535. The
            // bound is exclusive: with max 4096, address 4095 passes and 4096 is reported.
            List<ParameterAddress> ListParametersUncorrect = ListParameters.Where(
                p => p.AddressesRtu.Count > tableIndex).Where(
                p => p.AddressesRtu[tableIndex] != 65535).Where(
                p => p.AddressesRtu[tableIndex] >= max).ToList();
            return ListParametersUncorrect;
        }

        public virtual bool CheckViewModelDevicesParametersAnyMainTableAddress(
            List<ParameterAddress> ListParameters, int max, string error)
        {
            var ListParametersUncorrect = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, 0);
            // The parameter count is checked before the addresses. Only the first offending
            // parameter is reported.
            if (ListParameters.Count > max)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})",
                    error, ListParameters.Count, Localization.ValueShouldNotBeMoreThan, max);
                return false;
            }
            if (ListParametersUncorrect.Count > 0)
            {
                // The reported value is the table 0 address of the first offending parameter,
                // labelled with its device and parameter names.
                CheckResult = GetErrorMessage(string.Format("{0} {1}", ListParametersUncorrect[0].ParentDevice.Name, ListParametersUncorrect[0].AddressName),
                    error, ListParametersUncorrect[0].AddressesRtu[0].ToString(), string.Format("{0} {1}", Localization.MustBeLess, max));
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesParametersAnyAdditionalTableAddress(
            List<ParameterAddress> ListParameters, int max, string error)
        {
            // Table 0 is handled by the main-table check, so this loop starts at table 1. Each
            // additional table repeats the count check and the address check with the limit passed
            // in.
            for (int tableIndex = 1; tableIndex < Encs3mEXFeatures.GetListAddressTable(_viewModel).Count; tableIndex++)
            {
                var ListParametersUncorrect = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, tableIndex);
                if (ListParameters.Count > max)
                {
                    CheckResult = $"{Localization.AddressingTable} {tableIndex}: {error} - {ListParameters.Count} ({Localization.mustNotExceed} {max})";
                    return false;
                }
                if (ListParametersUncorrect.Count > 0)
                {
                    // The reported value is read from the table being checked, so the message
                    // shows which table's address broke the limit.
                    CheckResult = GetErrorMessage(string.Format("{0} {1}", ListParametersUncorrect[0].ParentDevice.Name, ListParametersUncorrect[0].AddressName),
                        error, ListParametersUncorrect[0].AddressesRtu[tableIndex].ToString(), string.Format("{0} {1}", Localization.MustBeLess, max));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The main table is checked with the limit passed in. The additional tables run only after
        /// it passes.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAny(
            List<ParameterAddress> ListParameters, int max, string error)
        {
            if (!CheckViewModelDevicesParametersAnyMainTableAddress(ListParameters, max, error))
                return false;

            // Additional tables get the limit 65535 for every parameter type. Because 65535 itself
            // is filtered out, only values above it are reported there.
            if (!CheckViewModelDevicesParametersAnyAdditionalTableAddress(ListParameters, 65535, error))
                return false;

            return true;
        }

        /// <summary>
        /// Checks the count and the table addresses of all TS parameters, then checks that each
        /// non-IEC101 TS parameter and each TS parameter of a numeric device points to a listed TS
        /// group.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTs()
        {
            // Проверка на кол-во ТС возможно уже есть в CheckViewModelDevicesMax()
            // Проверка максимального значения адресов ТС
            List<ParameterAddress> ListParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            // Despite its name, this list holds parameters of devices that are not IEC101. Only
            // those are required to belong to a listed TS group.
            List<ParameterAddress> ListParametersIec101 = ListParameters.Where(
                p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).ToList();
            // Here max_TC_parameters limits both the number of TS parameters and their main-table
            // addresses.
            if (!CheckViewModelDevicesParametersAny(ListParameters, Encs3mEXConstants.max_TC_parameters, DevicesTsCountError))
                return false;

            // проверка соответствия ТС группам
            foreach (var p in ListParametersIec101)
            {
                // A TS parameter must point to a group that is in GroupsSettings and has IsTs set.
                if (_viewModel.GroupsSettings.Groups.IndexOf(p.Group) < 0)
                {
                    // A parameter with a null Group gets -1 here, as long as the group list holds
                    // no null entry. It is therefore reported before IsTs is read.
                    CheckResult = string.Format("{0} {1}:{2}", p.ParentDevice.Name, p.AddressName, DeviceTsGroupError);
                    return false;
                }
                if (p.Group.IsTs == false)
                {
                    CheckResult = string.Format("{0} {1}:{2} - {3}", p.ParentDevice.Name, p.AddressName, DeviceTsGroupError, p.Group.GroupType.ShortDescription);
                    return false;
                }
            }
            // Parameters of numeric devices are checked for their group again here. These
            // parameters may overlap with the list above.
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                // Only devices in ListDevices are scanned here, so parameters of reserve devices
                // are covered only by the earlier list.
                if (device.IsNumericDevice)
                {
                    List<ParameterAddress> ListParameters2 = device.Parameters.Where(
                        p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                    foreach (ParameterAddress p in ListParameters2)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(p.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", p.ParentDevice.Name, p.AddressName, DeviceTsGroupError);
                            return false;
                        }
                        if (p.Group.IsTs == false)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", p.ParentDevice.Name, p.AddressName, DeviceTsGroupError, p.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as the TS check, using max_TI_parameters and the TI group rule.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTi()
        {
            // Проверка максимального значения адресов Ти
            List<ParameterAddress> ListParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            List<ParameterAddress> ListParametersIec101 = ListParameters.Where(
                p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).ToList();
            // Here max_TI_parameters limits both the number of TI parameters and their main-table
            // addresses.
            if (!CheckViewModelDevicesParametersAny(ListParameters, Encs3mEXConstants.max_TI_parameters, DevicesTiCountError))
                return false;
            foreach (var p in ListParametersIec101)
            {
                if (_viewModel.GroupsSettings.Groups.IndexOf(p.Group) < 0)
                {
                    CheckResult = string.Format("{0} {1}:{2}", p.ParentDevice.Name, p.AddressName, DeviceTiGroupError);
                    return false;
                }
                // A TI parameter must point to a listed group that is not a TS group, which
                // mirrors the TS rule.
                if (p.Group.IsTs == true)
                {
                    CheckResult = string.Format("{0} {1}:{2} - {3}", p.ParentDevice.Name, p.AddressName, DeviceTiGroupError, p.Group.GroupType.ShortDescription);
                    return false;
                }
            }
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    List<ParameterAddress> ListParameters2 = device.Parameters.Where(
                        p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
                    foreach (ParameterAddress p in ListParameters2)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(p.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", p.ParentDevice.Name, p.AddressName, DeviceTiGroupError);
                            return false;
                        }
                        if (p.Group.IsTs == true)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", p.ParentDevice.Name, p.AddressName, DeviceTiGroupError, p.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesParametersTsOprosa()
        {
            // Проверка на кол-во состояния ТС возможно уже есть в CheckViewModelDevicesMax()
            // Проверка максимального значения адресов состояния ТС
            List<ParameterAddress> ListParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => p.IsTsOprosa).ToList();
            // TS state parameters have their own limits: at most 1024 of them, with main-table
            // addresses below 1024.
            if (!CheckViewModelDevicesParametersAny(ListParameters, Encs3mEXConstants.max_TC_opr_parameters, DevicesTsOprosaCountError))
                return false;
            return true;
        }

        /// <summary>
        /// Runs for one address table. It checks that at least one non-TS-state parameter exists,
        /// then the TU count, then each TU address in this table against max_TU_parameters.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTuSpesific(Encs3mEXViewModel viewModel, byte tableIndex) 
        {
            // Проверка на кол-во ТУ возможно уже есть в CheckViewModelDevicesMax()
            // Проверка количества параметров
            List<ParameterAddress> ListParameters = viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => !p.IsTsOprosa).ToList();
            // At least one parameter that is not a TS state must exist across all devices.
            if (ListParameters.Count == 0)
            {
                // The count check does not depend on tableIndex, so it gives the same result on
                // every pass of the caller's loop.
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, ListParameters.Count);
                return false;
            }
            // Проверка на кол-во ТУ возможно уже есть в CheckViewModelDevicesMax()
            // Проверка максимального значения кол-ва ТУ
            ListParameters = viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            // AddressesRtu[tableIndex] is read without a bounds check. Every TU parameter must
            // therefore have an entry for each address table that GetListAddressTable returns.
            List<ParameterAddress> ListParametersUncorrect = ListParameters.Where(
                p => p.AddressesRtu[tableIndex] != 65535).Where(
                p => p.AddressesRtu[tableIndex] >= Encs3mEXConstants.max_TU_parameters).ToList();
            // The TU count is tested before the addresses, so too many TU parameters are reported
            // even when some address is also out of range.
            if (ListParameters.Count > Encs3mEXConstants.max_TU_parameters)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})",
                    DevicesTuCountError, ListParameters.Count, Localization.mustNotExceed, Encs3mEXConstants.max_TU_parameters);
                return false;
            }
            if (ListParametersUncorrect.Count > 0)
            {
                // The message includes the table index, so a value out of range in table 2 reads
                // as "<TU address text>:2 - <value>".
                CheckResult = string.Format("{0} {1}:{2} - {3}:{4} ({5} {6})",
                    ListParametersUncorrect[0].ParentDevice.Name,
                    ListParametersUncorrect[0].AddressName,
                    DeviceTuAddressError, tableIndex,
                    ListParametersUncorrect[0].AddressesRtu[tableIndex], Localization.MustBeLess, Encs3mEXConstants.max_TU_parameters);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tables are checked from 0 upward, and the first table with a failing TU rule ends the
        /// check.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu(Encs3mEXViewModel viewModel)
        {
            // The counter is a byte, so this loop relies on fewer than 256 address tables.
            for (byte aTable = 0; aTable < Encs3mEXFeatures.GetListAddressTable(viewModel).Count; aTable++)
            {
                if (!CheckViewModelDevicesParametersTuSpesific(viewModel, aTable))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// After the per-table TU checks, the requirement for at least one non-TS-state parameter
        /// is tested once more.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu()
        {
            if (!CheckViewModelDevicesParametersTu(_viewModel))
                return false;
            List<ParameterAddress> ListParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                p => !p.IsTsOprosa).ToList();
            if (ListParameters.Count == 0)
            {
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, ListParameters.Count);
                return false;
            }
            return true;
        }

        public virtual IEnumerable<IGrouping<UInt32, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(
            List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            // Duplicates are counted per channel, among addresses that are both enabled and not
            // disabled. Parameters whose main-table address is 65535 were already removed by the
            // caller.
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                .Where(p => p.Enable)
                .Where(p => !p.IsAddressDisable)
                .GroupBy(p => p.BaseAddress)
                .Where(x => x.Count() > 1);
        }

        public virtual IEnumerable<IGrouping<UInt32, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(
            List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            // Unlike the TS/TI variant, this one does not look at Enable. TU and SP addresses
            // clash even when they are switched off for the channel.
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                .Where(p => !p.IsAddressDisable)
                .GroupBy(p => p.BaseAddress)
                .Where(x => x.Count() > 1);
        }

        /// <summary>
        /// TS, TI and TS-state parameters share one pool. A TS and a TI parameter with the same
        /// base address on one channel therefore clash.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleAny()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTs ||
                    p.IsTi ||
                    p.IsTsOprosa)
                .Where(p => p.AddressesRtu[0] != 65535)
                .ToList();

            // Runs once per channel index, so every parameter's ChannelAddresses must have an
            // entry for every channel in ChannelsSetting.
            for (int channelIndex = 0; channelIndex < _viewModel.ChannelsSetting.Channels.Count; channelIndex++)
            {
                var duplicateGroups = CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(ListDoubleParameters, channelIndex);
                foreach (var e in duplicateGroups)
                {
                    var sameAddresses = e.ToList();
                    if (sameAddresses.Count > 1)
                    {
                        // The message names the channel and both clashing device/parameter pairs.
                        // Only the first two members of the first duplicate group are reported.
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, 
                            sameAddresses[0].ChannelName, sameAddresses[0].ParentParameter.ParentDevice.Name, sameAddresses[0].ParentParameter.AddressName,
                            sameAddresses[1].ParentParameter.ParentDevice.Name, sameAddresses[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesParametersDoubleTu()
        {
            // TU parameters with TuIndex 0 and TuIndex 1 are checked as two separate sets. The
            // same base address may therefore appear once in each set. The cast assumes every
            // parameter with IsTu set is a ParameterAddressTu.
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 0)
                .Where(p => p.AddressesRtu[0] != 65535).ToList();

            for (int channelIndex = 0; channelIndex < _viewModel.ChannelsSetting.Channels.Count; channelIndex++)
            {
                var duplicateGroups = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, channelIndex);

                // обработка всех найденных совпадений
                foreach (var e in duplicateGroups)
                {
                    var sameAddresses = e.ToList();
                    if (sameAddresses.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            sameAddresses[0].ChannelName, sameAddresses[0].ParentParameter.ParentDevice.Name, sameAddresses[0].ParentParameter.AddressName,
                            sameAddresses[1].ParentParameter.ParentDevice.Name, sameAddresses[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }

            // The second TU set, with TuIndex 1, is filtered the same way and checked on every
            // channel.
            ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 1)
                .Where(p => p.AddressesRtu[0] != 65535).ToList();
            for (int channelIndex = 0; channelIndex < _viewModel.ChannelsSetting.Channels.Count; channelIndex++)
            {
                var duplicateGroups = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, channelIndex);

                // обработка всех найденных совпадений
                foreach (var e in duplicateGroups)
                {
                    var sameAddresses = e.ToList();
                    if (sameAddresses.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            sameAddresses[0].ChannelName, sameAddresses[0].ParentParameter.ParentDevice.Name, sameAddresses[0].ParentParameter.AddressName,
                            sameAddresses[1].ParentParameter.ParentDevice.Name, sameAddresses[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// SP parameters form their own pool and reuse the TU grouping, so an SP address clashes
        /// even when it is not enabled for the channel.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleSp()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsSp)
                .Where(p => p.AddressesRtu[0] != 65535).ToList();
            for (int channelIndex = 0; channelIndex < _viewModel.ChannelsSetting.Channels.Count; channelIndex++)
            {
                var duplicateGroups = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, channelIndex);

                // обработка всех найденных совпадений
                foreach (var e in duplicateGroups)
                {
                    var sameAddresses = e.ToList();
                    if (sameAddresses.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress,
                            sameAddresses[0].ChannelName, sameAddresses[0].ParentParameter.ParentDevice.Name, sameAddresses[0].ParentParameter.AddressName,
                            sameAddresses[1].ParentParameter.ParentDevice.Name, sameAddresses[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// TS/TI/TS-state duplicates are reported before TU duplicates, and TU duplicates before SP
        /// duplicates.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDouble()
        {
            if (!CheckViewModelDevicesParametersDoubleAny())
                return false;

            if (!CheckViewModelDevicesParametersDoubleTu())
                return false;

            if (!CheckViewModelDevicesParametersDoubleSp())
                return false;
            return true;
        }

        public virtual bool CheckViewModelDevicesParametersNotEnable()
        {
            // The dialog lists disabled non-TU parameters of non-IEC101 devices. The second list
            // adds enabled ones whose main-table address is 65535, but it is shown only when the
            // first list is not empty.
            List<ParameterAddress> ListNotEnableParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                .Where(p => p.Enable == false)
                .Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied)
                .ToList();
            List<ParameterAddress> ListNotEnableParametersIec101 = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                .Where(p => p.Enable)
                .Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied)
                .Where(p => p.AddressesRtu[0] == 65535)
                .ToList();
            // No dialog appears when the first list is empty, even if the second list has entries.
            if (ListNotEnableParameters.Count > 0)
            {
                string parametersList = string.Empty;
                string message = string.Empty;
                foreach (var p in ListNotEnableParameters)
                {
                    // Each entry is "device parameter; ". The first list's entries come first and
                    // the second list's entries follow.
                    parametersList += string.Format("{0} {1}; ", p.ParentDevice.Name, p.AddressName);
                }
                foreach (var p in ListNotEnableParametersIec101)
                {
                    parametersList += string.Format("{0} {1}; ", p.ParentDevice.Name, p.AddressName);
                }
                // For example, two entries give "(D1 p1; D2 p2; ) <warning text>".
                message = string.Format("({0}) {1}", parametersList, Localization.InvalidParametersAttention);
                var dialog = MessageBox.Show(message, Localization.Attention, MessageBoxButtons.YesNo);
                if (dialog == DialogResult.No)
                {
                    CheckResult = Localization.SettingsCheckCanceled;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the parameter checks in the order TS, TI, TS state, TU, and the first failure ends
        /// the device stage.
        /// </summary>
        public virtual bool CheckViewModelDevicesParameters()
        {
            if (!CheckViewModelDevicesParametersTs())
                return false;

            if (!CheckViewModelDevicesParametersTi())
                return false;

            if (!CheckViewModelDevicesParametersTsOprosa())
                return false;

            if (!CheckViewModelDevicesParametersTu())
                return false;

            return true;
        }

        /// <summary>
        /// Visits only ListDevices and sends each device to the IEC101 or the general path by type.
        /// Reserve devices are not checked here.
        /// </summary>
        public virtual bool CheckViewModelDevicesSpesific()
        {
            // роверка конкретного прибора
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.Iec101Ied)
                {
                    if (!CheckViewModelDeviceIec101(device))
                        return false;
                }
                else
                {
                    if (!CheckViewModelDevice(device))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The check applies only when both the device and the one it reserves are polled. Any
        /// single difference in port, device address or, for port EnumIndex 0, IP is enough to
        /// pass.
        /// </summary>
        public virtual bool CheckViewModelDeviceReserving(Device device)
        {
            // проверка резервируемого и резервирующего прибора
            // если резервирующий и резервнутый - это не один прибор
            if ((device.DisablePoll == false) && (device.ReserveDevice.DisablePoll == false))
            {
                // и не работают параллельно
                if (device.Port != device.ReserveDevice.Port)
                    return true;
                // For example, two polled devices on the same port with addresses 5 and 6 pass.
                // With address 5 on both, they pass only if the port has EnumIndex 0 and their IPs
                // differ.
                if (device.DeviceAddress != device.ReserveDevice.DeviceAddress)
                    return true;
                if (((device.Port.EnumIndex == 0)) && device.IP.IPstring != device.ReserveDevice.IP.IPstring)
                    return true;
                // The message names the reserved device, which is found through ReserveDevice.
                // ReserveDevice must therefore be set on every reserve device.
                CheckResult = string.Format("{0} ({1})", Localization.EqualReservingAndReservedIedSettingsError, device.ReserveDevice.Name);
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesReserving()
        {
            // Only reserve devices are looked at. Each one is compared with the device it
            // reserves.
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                if (!CheckViewModelDeviceReserving(device))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the total device count first, then each device, then the parameters, and finally
        /// the reserve pairs. The first failure ends the stage.
        /// </summary>
        public virtual bool CheckViewModelDevices()
        {
            if (!CheckViewModelDevicesMax())
                return false;

            if (!CheckViewModelDevicesSpesific())
                return false;

            if (!CheckViewModelDevicesParameters())
                return false;

            if (!CheckViewModelDevicesReserving())
                return false;
            return true;
        }

        // методы проверки IEC61850 настроек
        public virtual bool CheckViewModel_Iec61850Common()
        {
            // Both the IED name and the access point name must be non-empty.
            if (string.IsNullOrEmpty(_viewModel.Iec61850Model.Common.IedName))
            {
                // The IED name is checked before the access point name, so when both are empty
                // only the IED name is reported.
                CheckResult = "IEC61850 IED name - " + Iec61850EmptyNameError;
                return false;
            }
            if (string.IsNullOrEmpty(_viewModel.Iec61850Model.Common.ApName))
            {
                CheckResult = "IEC61850 AP name - " + Iec61850EmptyNameError;
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModel_Iec61850Model()
        {
            // Logical device names must be unique. The first repeated name is reported.
            var duplicateLdNames = _viewModel.Iec61850Model.Model.ListLogicalDevices.GroupBy(x => x.Name).Where(x => x.Count() > 1).ToList();
            foreach (var ld in duplicateLdNames)
            {
                // Each group is non-empty, so FirstOrDefault returns a device whose Name is the
                // repeated key.
                CheckResult = "IEC61850 Model - duplicate LD Name (" + ld.FirstOrDefault().Name + ")";
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModel_Iec61850GoosePublisher(GoosePublisher goosePublisher)
        {
            // Every GOOSE publisher, like every report below, needs both a logical device and a
            // data set.
            if (goosePublisher.Ld == null)
            {
                // The logical device is checked before the data set, so a publisher missing both
                // reports only the logical device.
                CheckResult = string.Format("{0} - {1}", goosePublisher.Name, Localization.MustBeSet_LogicalDevice);
                return false;
            }
            if (goosePublisher.DataSet == null)
            {
                CheckResult = string.Format("{0} - {1}", goosePublisher.Name, Localization.MustBeSet_DataSet);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Publishers are checked in list order and the first incomplete one ends the check. An
        /// empty list passes.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850GoosePublishers()
        {
            foreach (var goosePublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                if (!CheckViewModel_Iec61850GoosePublisher(goosePublisher))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same logical-device-then-data-set rule as GOOSE publishers, with the
        /// report's name in the message.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Report(Report report)
        {
            if (report.Ld == null)
            {
                CheckResult = string.Format("{0} - {1}", report.Name, Localization.MustBeSet_LogicalDevice);
                return false;
            }
            if (report.DataSet == null)
            {
                CheckResult = string.Format("{0} - {1}", report.Name, Localization.MustBeSet_DataSet);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports are checked in list order and the first incomplete one ends the check.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Reports()
        {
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
        /// Returns false without writing CheckResult when IEC61850 is not activated, and returns
        /// true without any checks when Iec61850Model is null. Otherwise the checks run in the
        /// order common, model, reports, GOOSE.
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

        /// <summary>
        /// The stages run in order: ports, groups, channels, devices. The first failure returns
        /// that stage's heading followed by the detail from CheckResult.
        /// </summary>
        public override String CheckViewModel(Encs3mEXViewModel viewModel)
        {
            // Every check reads the view model through this field, so one checker instance must
            // not run two checks at the same time.
            this._viewModel = viewModel;

            // проверка uart
            if (!CheckViewModelUarts())
                return Localization.ErrorPortsSettings + ".\r\n" + CheckResult;

            // проверка группы сигналов
            if (!CheckViewModelGroups())
                return Localization.ErrorGroupsSettings + ".\r\n" + CheckResult;

            // проверка каналов
            if (!CheckViewModelChannels())
                return Localization.ErrorChannelsSettings + ".\r\n" + CheckResult;

            // роверка приборов
            if (!CheckViewModelDevices())
                return Localization.ErrorIedsSettings + ".\r\n" + CheckResult;

            // IEC61850
            CheckViewModelIec61850();
            // The IEC61850 return value is not read. CheckResult is returned as it stands, and
            // holds an IEC61850 message with no stage heading when one of those checks wrote it.
            return CheckResult;
        }

        /// <summary>
        /// Returns CheckResult as it stands without reading the model it is given.
        /// </summary>
        public override String CheckModel(Encs3mEXModel viewModel)
        {
            return CheckResult;
        }
    }
}
