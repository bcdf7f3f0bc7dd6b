/*
 * Validates an ENMU configuration held in an EnmuViewModel and returns a localized error text for
 * the first rule that fails. CheckViewModel stores the view model in _viewModel, then runs the
 * port, group, channel, device and IEC 61850 stages in that order. Each stage calls narrower
 * checks that stop at the first failure, after writing a message into the inherited CheckResult,
 * and the failing stage puts its own heading in front of that message. Some channel and parameter
 * checks ask the user through Yes/No message boxes, and answering No ends the check with a
 * cancellation message. Every checking method is virtual or an override, so a derived checker can
 * replace a single rule.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// The checker keeps the view model under validation in _viewModel and reports failures through
    /// CheckResult, which comes from EnmuChecker. The public string fields below are initialized
    /// from Localization once, when the checker is constructed.
    /// </summary>
    public class EnmuV01Checker : EnmuChecker
    {
        /// <summary>
        /// Assigned only at the start of CheckViewModel. The parameterless checks read it, so
        /// calling them directly needs CheckViewModel, or a derived class, to have set it first.
        /// </summary>
        protected EnmuViewModel _viewModel;

        /// <summary>
        /// Indexes below 2 are formatted as RS-485 ports, and higher ones as RS-232 ports with the
        /// index rebased to start at zero. For example, index 3 becomes RS-232 index 1, which
        /// prints as "RS-232-2: value - message".
        /// </summary>
        public virtual string GetUartErrorMessage(string message, string value, int index) 
        {
            if (index < 2)
            {
                return GetRs485ErrorMessage(message, value, index);
            }
            else
            {
                return GetRs232ErrorMessage(message, value, index-2);
            }
        }

        /// <summary>
        /// The value comes before the message. For example, message "bad" with value "5" gives "5 -
        /// bad".
        /// </summary>
        public virtual string GetErrorMessage(string message, string value)
        {
            return  string.Format("{0} - {1}",value, message);
        }

        /// <summary>
        /// Used by most port and device rules. For example, name "COM1", error text E, value "50"
        /// and range "100-115200" give "COM1: E - 50 (100-115200)".
        /// </summary>
        public virtual string GetErrorMessage(string name, string error, string value, string message)
        {
            return string.Format("{0}: {1} - {2} ({3})", name, error, value, message);
        }

        /// <summary>
        /// The printed number is one-based, so index 0 appears as "RS-485-1".
        /// </summary>
        public virtual string GetRs485ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-485-{0}: {1} - {2}",index+1, value, message);
        }

        /// <summary>
        /// Same layout as the RS-485 form. Callers pass an index already rebased to this port
        /// family, as GetUartErrorMessage does.
        /// </summary>
        public virtual string GetRs232ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-232-{0}: {1} - {2}",index+1, value, message);
        }

        /// <summary>
        /// The prefix is the localized word for channel, followed by the one-based number.
        /// </summary>
        public virtual string GetChannelErrorMessage(string message, string value, int index)
        {
            return string.Format("{0} {1}: {2} - {3}",Localization.Channel, index+1, value, message);
        }

        public virtual string GetSocketErrorMessage(string message, string value, int index)
        {
            // The socket number is printed one-based, so index 0 appears as "Socket 1".
            return string.Format("Socket {0}: {1} - {2}",index+1, value, message);
        }

        /// <summary>
        /// The device number is appended to "IED" without a space, so index 4 appears as "IED5".
        /// </summary>
        public virtual string GetDeviceErrorMessage(string message, string value, int index)
        {
            return string.Format("IED{0}: {1} - {2}",index+1, value, message);
        }

        /// <summary>
        /// The result reads "parameter: value - message".
        /// </summary>
        public virtual string GetDeviceParameterErrorMessage(string type, string message, string value, string parameter)
        {
            return string.Format("{0}: {1} - {2}",parameter, value, message);
        }

        /// <summary>
        /// Error labels are plain public fields rather than read-only ones, so a derived checker or
        /// a caller can assign different text before running the checks.
        /// </summary>
        public string GroupConvertToFloatError = Localization.InvalidFrameTypeValue;

        public string UartBaudrateError = Localization.InvalidBaudrateValue;
        public string UartRxTRGError = Localization.InvalidMinimumPackageLengthValue;
        public string UartRs485DelayError = Localization.InvalidEndDelayValue;

        /// <summary>
        /// Channel labels are used by the channel address, interface and programming checks further
        /// down.
        /// </summary>
        public string ChannelAddressError = Localization.InvalidChannelLevelAddress;
        public string ChannelAsduAddressError = Localization.InvalidAsduAddress;
        public string ChannelsProgrammingError =Localization.NoChannelsForConfiguring;
        public string ChannelInterfaceError = Localization.InvalidChannelInterfaceValue;
        public string ChannelInterfacePortError = Localization.InvalidChannelPortValue;
        public string ChannelProtocolError = Localization.InvalidChannelProtocolValue;

        public string DevicesCountError = Localization.InvalidNumberOfIeds;
        public string DevicePortError = Localization.InvalidIedPortValue;
        public string DeviceTypeError = Localization.InvalidIedTypeValue;
        /// <summary>
        /// Shares the channel-level address text with ChannelAddressError, so device and channel
        /// address failures read alike apart from the name in front.
        /// </summary>
        public string DeviceAddressError = Localization.InvalidChannelLevelAddress;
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

        /// <summary>
        /// Error label for the number of GPRS sockets.
        /// </summary>
        public string SocketsGprsCountError = Localization.InvalidNumberOfGprsSockets;

        /// <summary>
        /// Appended after a literal "IEC61850 IED name - " or "IEC61850 AP name - " prefix in
        /// CheckViewModel_Iec61850Common.
        /// </summary>
        public string Iec61850EmptyNameError = Localization.Iec61850EmptyNameError;

        /// <summary>
        /// Only frame types Kadr13 and Kadr36 pass. Any other type writes a message with the group
        /// name, the one-based set number from the caller, the frame type's short description and
        /// the localized rule text.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloatKadrType(Group group, int setIndex, KadrTypeDescriptor kadrType)
        {
            string algorithmForScale = Localization.ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36;
            if (kadrType.Type != KadrType.Kadr13 && kadrType.Type != KadrType.Kadr36)
            {
                CheckResult = string.Format("{0} {1}, {2} {3}: {4} - {5} ({6})", Localization.Group, group.Name, Localization.Set, setIndex.ToString(), GroupConvertToFloatError, kadrType.ShortDescription.ToString(), algorithmForScale);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Groups without ConvertToFloat pass without inspection. Otherwise the number of sets
        /// checked comes from group_channel_TI_count for the firmware version, so
        /// ChannelsKadrTypesList must hold at least that many entries. The loop index is
        /// zero-based, but i + 1 is passed so messages number sets from 1: the first set is
        /// reported as "Set 1".
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloat(Group group)
        {
            if (group.ConvertToFloat)
            {
                for (int i = 0; i < EnmuConstants.group_channel_TI_count((EnmuVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
                {
                    var set = group.ChannelsKadrTypesList[i];
                    // The order of this array decides which frame type is reported first when
                    // several in one set are wrong: periodic, then background, adaptive, command
                    // 100 and command 101.
                    foreach (var kadrType in new[] { set.PeriodicKadrType, set.BackgroundKadrType, set.AdaptiveKadrType, set.Command100KadrType, set.Command101KadrType })
                    {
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
        /// Float conversion is currently the only rule per group. A derived checker can add more
        /// rules by overriding this method.
        /// </summary>
        public virtual bool CheckViewModelGroup(Group group)
        {
            if (!CheckViewModelGroupConvertToFloat(group))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Groups are checked in list order, and the first failing group ends the stage with its
        /// message left in CheckResult.
        /// </summary>
        public virtual bool CheckViewModelGroups()
        {
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                if(!CheckViewModelGroup(group))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both limits are inclusive. For example, 100 and 115200 pass, while 50 fails with the
        /// range text "100-115200".
        /// </summary>
        public virtual bool CheckViewModelRs485Baudrate(AsyncPort uart)
        {
            if (uart.Baudrate < 100 || uart.Baudrate > 115200)
            {
                CheckResult =GetErrorMessage(uart.Name, UartBaudrateError, uart.Baudrate.ToString(), "100-115200"); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the upper limit is tested here. The message states the range as 0-64.
        /// </summary>
        public virtual bool CheckViewModelRxTRG(AsyncPort uart)
        {
            if (uart.RxTrg > 64)
            {
                CheckResult =GetErrorMessage(uart.Name, UartRxTRGError, uart.RxTrg.ToString(), "0-64"); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Values above 15 fail, and the message states the range as 0-15.
        /// </summary>
        public virtual bool CheckViewModelRs485Delay(AsyncPort uart)
        {
            if (uart.Rs485Delay > 15)
            {
                CheckResult =GetErrorMessage(uart.Name, UartRs485DelayError, uart.Rs485Delay.ToString(), "0-15"); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// The RS-232 lower limit is 2400, higher than the 100 allowed for RS-485 ports. The upper
        /// limit is the same 115200.
        /// </summary>
        public virtual bool CheckViewModelRs232Baudrate(AsyncPort uart)
        {
            if (uart.Baudrate < 2400 || uart.Baudrate > 115200)
            {
                CheckResult =GetErrorMessage(uart.Name, UartBaudrateError, uart.Baudrate.ToString(), "2400-115200"); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// A port's position in ListAsyncPorts decides its rules, not its name. The first five
        /// entries get the RS-485 baud, RxTrg and delay checks, and every later entry gets only the
        /// RS-232 baud check. With five or fewer ports, Skip(5) yields nothing. Within a port the
        /// checks run baud, then RxTrg, then delay, and the first failure ends the whole stage.
        /// </summary>
        public virtual bool CheckViewModelUarts() 
        {
            foreach (var item in _viewModel.AsyncPorts.ListAsyncPorts.Take(5))
            {
                if (!CheckViewModelRs485Baudrate(item))
                {
                    return false;
                }

                if (!CheckViewModelRxTRG(item))
                {
                    return false;
                }

                if (!CheckViewModelRs485Delay(item))
                {
                    return false;
                }
            }
            // Entries from the sixth onwards are checked only for their RS-232 baud range.
            foreach (var item in _viewModel.AsyncPorts.ListAsyncPorts.Skip(5))
            {
                if (!CheckViewModelRs232Baudrate(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Zero is rejected as a channel address. Values above 255 are allowed only with
        /// LenChannelAddress set, and ASDU addresses above 255 only with LenAsduAddress set. After
        /// that, every enabled element address this channel carries is checked against the limit
        /// chosen by LenElementAddress.
        /// </summary>
        public virtual bool CheckViewModelChannelAddress(Channel channel)
        {
            if (channel.ChannelAddress == 0)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(), Localization.CanNotBeEqualToZero);
                return false;
            }
            if (channel.ChannelAddress > 255 && !channel.LenChannelAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(), Localization.MustNotExceedTheLengthChannelLevelAddress);
                return false;
            }

            if (channel.AsduAddress > 255 && !channel.LenAsduAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAsduAddressError, channel.AsduAddress.ToString(), Localization.MustNotExceedTheLengthAsduAddress);
                return false;
            }

            // IndexOf gives -1 when the channel is not in the channel list. In that case the
            // element address check is skipped and the method passes.
            int channelNo = _viewModel.ChannelsSetting.Channels.IndexOf(channel);
            if (channelNo >= 0)
            {
                // Takes every non-TU parameter whose first RTU address is not 0xFFFF and picks its
                // address entry for this channel's position. Each such parameter's
                // ChannelAddresses therefore needs an entry at channelNo.
                List<ChannelAddress> listAdr =_viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType != ParameterTypeEnum.Tu).Where(p => p.AddressesRtu[0] != 0xFFFF).Select(p => p.ChannelAddresses[channelNo]).ToList();
                
                foreach (var item in listAdr)
                {
                    if (item.Enable)
                    {
                        int maxBase;
                        // The limit is 0xFFFF (65535) without LenElementAddress and 0xFFFFFF
                        // (16777215) with it. For example, base address 70000 fails on a channel
                        // without the flag and passes on one with it.
                        if (!channel.LenElementAddress)
                        {
                            maxBase = 0XFFFF;
                        }
                        else
                        {
                            maxBase = 0xFFFFFF;
                        }
                        // Only enabled entries reach this test. The message names the channel, the
                        // device, the parameter and the offending base address.
                        if (item.BaseAddress > maxBase)
                        {
                            CheckResult = string.Format(Localization.AddressExceedTheMaximumSetForTheChannel, 
                                item.ChannelName, 
                                item.ParentParameter.ParentDevice.Name, 
                                item.ParentParameter.AddressName, 
                                item.BaseAddress);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Interface, InterfacePort and Protocol must each be selected, and they are reported in
        /// that order. Later code in CheckViewModelChannelAddressing and CheckViewModelChannels
        /// dereferences all three, so this check must come before those.
        /// </summary>
        public virtual bool CheckViewModelChannelInterface(Channel channel)
        {
            if (channel.Interface == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelInterfaceError,
                                            Localization.shouldBeSelected);
                return false;
            }
            if (channel.InterfacePort == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelInterfacePortError,
                                            Localization.shouldBeSelected);
                return false;
            }
            if (channel.Protocol == null)
            {
                CheckResult = string.Format("{0}:{1} ({2})", channel.Name, ChannelProtocolError,
                                            Localization.shouldBeSelected);
                return false;
            }
            // For interfaces with EnumIndex 1, the port index must be 1, 2 or 3. For example, 0 or
            // 4 fails with the port description and the "not supported" text.
            if (channel.Interface.EnumIndex == 1 )
            {
                if (channel.InterfacePort.Index == 0 || channel.InterfacePort.Index > 3)
                {
                    CheckResult = string.Format("{0}:{1} - {2} ({3})", channel.Name, ChannelInterfacePortError, channel.InterfacePort.Description, Localization.NotSupported);
                    return false;
                }
                // The grouping runs over all channels, not only the one being checked. As a
                // result, the first channel with EnumIndex 1 reports a clash even between two
                // other channels. Convert.ToByte throws OverflowException for a numeric port index
                // outside 0-255.
                var groupedChannels = _viewModel.ChannelsSetting.Channels
                    .Where(c => c.Interface != null)
                    .Where(c => c.Interface.EnumIndex == 1)
                    .Where(c => c.InterfacePort != null)
                    .GroupBy(c => Convert.ToByte(c.InterfacePort.Index))
                    .Where(g => g.Count() > 1);
                foreach (var group in groupedChannels)
                {
                    var channelsToCk = group.ToList();
                    // Only the first two channels of a clashing group are named. A third channel
                    // on the same port appears only after the user removes one of the first two.
                    if (channelsToCk.Count > 1)
                    {
                        CheckResult = string.Format(Localization.ChannelInterfaceEqualToTheChannelInterface, channelsToCk[0].Interface.Description,channelsToCk[0].Name, channelsToCk[1].Name);

                        return false;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A nonzero SelectAdrOutTable is allowed only when the protocol's SeqIndex is 0. Protocol
        /// is non-null here because the interface check runs first in
        /// CheckViewModelChannelSettings.
        /// </summary>
        public virtual bool CheckViewModelChannelAddressing(Channel channel)
        {
            if (channel.SelectAdrOutTable != 0 && channel.Protocol.SeqIndex != 0)
            {
                CheckResult = (channel.Name + ": " + Localization.VmError_ChannelAdressing_AddressRtu2);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order matters. The interface check guarantees Interface, InterfacePort and Protocol
        /// are set before the addressing check reads Protocol.SeqIndex, and the first failure stops
        /// the rest.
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
        /// Every channel must pass its own checks before any cross-channel rule runs. The later
        /// rules read Interface, InterfacePort and Protocol of every channel without null checks,
        /// and that is safe only once all channels have passed. After that come, in order, the
        /// programming channel requirement, the TCP server broadcast warning, the pairwise TCP port
        /// rules, and the parameter duplicate and not-enabled checks. Because those parameter
        /// checks run here, their failures are headed as channel settings errors.
        /// </summary>
        public virtual bool CheckViewModelChannels()
        {
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                if (!CheckViewModelChannelSettings(channel))
                {
                    return false;
                }
            }

            // At least one channel must have EnableProgramming set and a protocol with SeqIndex 0.
            // Otherwise the stage fails with ChannelsProgrammingError.
            var channelsProgramming = _viewModel.ChannelsSetting.Channels.Where(c => c.EnableProgramming && c.Protocol.SeqIndex == 0).ToList();
            if (channelsProgramming.Count == 0)
            {
                CheckResult = ChannelsProgrammingError;
                return false;
            }

            // The three filters narrow in turn: programming channels on interface 0, then those in
            // server mode, then those whose IP is 255.255.255.255.
            var channelsProgrammingTcp = channelsProgramming.Where(c => c.Interface.EnumIndex == 0).ToList(); //Tcp port
            var channelsProgrammingTcpTcp = channelsProgrammingTcp.Where(c => c.SocketState == SocketStateEnum.Server).ToList(); //Tcp Server Mode
            var channelsProgrammingTcpTcpTcpBroadcast = channelsProgrammingTcpTcp.Where(c => c.IP.IPstring == "255.255.255.255").ToList(); // Broadcast - all Ip Address
            if (channelsProgrammingTcpTcpTcpBroadcast.Count == 0)
            {
                string textMessage = string.Empty;
                // Distinct lists each address once, even when several channels share it.
                List<string> differentIpAddress = channelsProgrammingTcpTcp.Select(c => c.IP.IPstring).Where(i => i != "255.255.255.255").Distinct().ToList();
                if (differentIpAddress.Count > 0)
                {
                    string ipStr = string.Empty;
                    // Each address is appended followed by "; ", so the joined text ends with a
                    // separator.
                    differentIpAddress.ForEach(c =>  ipStr = string.Format("{0}{1}; ", ipStr, c));
                    textMessage = string.Format(Localization.IedConfiguringByTcpIpAvailableOnlyNextIpAttention, ipStr);
                }
                else
                {
                    textMessage = string.Format(Localization.TcpChannelNotAvailableWarning);
                }
                // MessageBox.Show blocks until the user answers, so this check needs an
                // interactive UI thread.
                var result = MessageBox.Show(textMessage, Localization.Attention, MessageBoxButtons.YesNo);
				if (result == DialogResult.No)
				{
					CheckResult = Localization.SettingsCheckCanceled;
					return false;
				}
            }

            // Each unordered pair of interface 0 channels is visited once, since j starts after i.
            // A pair conflicts only when both use the same TCP Port and the same socket index.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
            var channel = _viewModel.ChannelsSetting.Channels[i];

            if (channel.Interface.EnumIndex == 0)
                {
                    for (int j = i+1; j < _viewModel.ChannelsSetting.Channels.Count; j++)
                    {
                        var channelNext = _viewModel.ChannelsSetting.Channels[j];

                        if (channelNext.Interface.EnumIndex == 0 &&
                            channel.Port == channelNext.Port && //TCP PORT
                            channel.InterfacePort.Index == channelNext.InterfacePort.Index) // Socket
                        {
                            if (channel.Protocol.Index != channelNext.Protocol.Index)
                            { 
                                //different protocols on the same port must differ in socket mode or in a specific IP address
                                if (channel.SocketState == channelNext.SocketState &&
                                    (channel.IP.IPstring == "255.255.255.255" ||
                                     channelNext.IP.IPstring == "255.255.255.255" ||
                                     channel.IP.IPstring == channelNext.IP.IPstring))
                                {
                                    CheckResult = string.Format("{0} ({1}, {2})", Localization.DifferentProtocolWithSamePortError, channel.Name, channelNext.Name);
                                    return false;
                                }
                            }
                            else// the same protocols: the user confirms channels sharing one specific IP address
                            {
                                if (channel.IP.IPstring == channelNext.IP.IPstring  && channel.IP.IPstring != "255.255.255.255")
                                {
                                    string message = string.Format(Localization.IedConfiguringSomeChannelsAvailableSameIpAttention, string.Format("{0},{1}", channel.Name, channelNext.Name), channel.IP.IPstring);
                                    var result = MessageBox.Show(message, Localization.Attention, MessageBoxButtons.YesNo);
                                    if (result == DialogResult.No)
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
             
            // Duplicate addresses are rejected first. The not-enabled prompt comes afterwards, so
            // the user is asked only about a configuration with no duplicates.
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

        /// <summary>
        /// Reserve devices count towards the limit for the firmware version. For example, 30
        /// primary and 5 reserve devices give 35, which would fail against a limit of 32 with the
        /// text "… - 35 (… 32)".
        /// </summary>
        public virtual bool CheckViewModelDevicesMax()
        {
            int devicesCount = _viewModel.Devices.ListDevices.Count + _viewModel.Devices.ListReserveDevices.Count;
            int iedCount = EnmuConstants.max_support_device((EnmuVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka);
            if (devicesCount > iedCount)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", DevicesCountError, devicesCount.ToString(), Localization.ValueShouldNotBeMoreThan, iedCount.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only IEC 101 devices are tested. Their parameters are grouped by AddressName, and any
        /// name used twice fails, with the first such name reported in parentheses.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleRange(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                var doubleParametersAdress = device.Parameters.GroupBy(x => x.AddressName).Where(x => x.Count() > 1);
                foreach (var item in doubleParametersAdress)
                {
                    CheckResult = device.Name + " - " + Localization.IedParameterDoubleError + " (" + item.Key + ")";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs for every non-IEC 101 primary device. The checks run port, type, TU count, then
        /// duplicate names, and stop at the first failure.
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
        /// IEC 101 devices use their own port and address rules and are checked for TS and TI
        /// counts. The device type rule applied in CheckViewModelDevice is not run for them.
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
        /// A missing port and a port with index 0 both fail. A missing port is shown as value 0 so
        /// the message never dereferences null.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIsEmpty(Device device)
        {
            if (device.Port == null || device.Port.Index == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0:device.Port.Index).ToString(), Localization.PortIsNotSpecified);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The internal device kinds pass without any port rule. Every other device must have a
        /// port. A Goose device needs an index from 6 to 9. Any other device passes with index 1 or
        /// 2. Only a ModbusIed device may go higher, to an index from 16 up to 15 plus the channel
        /// count. For example, with 3 channels, Modbus indexes 16, 17 and 18 pass, while 3 to 15
        /// and 19 fail.
        /// </summary>
        public virtual bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                return true;
            }
            if (device.Type == TypePollingDeviceEnum.InternalDevice)
            {
                return true;
            }
            if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
            {
                return true;
            }
            // From here on, Port is known to be non-null with a nonzero index.
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (device.Port.Index > 9)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 5));
                    return false;
                }
                if (device.Port.Index < 6)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 2));
                    return false;
                }
            }
            else if (device.Port.Index > 2)
            {
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (device.Port.Index < 16)
                    {
                        CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 16));
                        return false;
                    }
                    if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
                    {
                        CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 16 + _viewModel.ChannelsSetting.Channels.Count));
                        return false;
                    }
                }
                else
                {
                    CheckResult = GetErrorMessage(device.Name, DevicePortError, ((device.Port == null) ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 2));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Indexes 1 to 9 pass and 10 to 15 fail. Indexes from 16 pass up to 15 plus the channel
        /// count. For example, with 2 channels, 16 and 17 pass and 18 fails.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            if (device.Port.Index > 9)
            {
                if (device.Port.Index < 16)
                {
                    CheckResult = string.Format("{0}: {1} - {2} ({3} {4})", device.Name, DevicePortError, device.Port == null ? 0 : device.Port.Index, Localization.ValueShouldNotBeMoreThan, 9);
                    return false;
                }
                if (device.Port.Index >= (16 + _viewModel.ChannelsSetting.Channels.Count))
                {
                    CheckResult = string.Format("{0}: {1} - {2} ({3} {4})", device.Name, DevicePortError, device.Port == null ? 0 : device.Port.Index, Localization.ValueShouldNotBeMoreThan, 16 + _viewModel.ChannelsSetting.Channels.Count);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The type's numeric value, cast to byte, must not exceed max_support_type. That limit
        /// comes from the view model's SettingsVersion, whereas the device count limit uses the
        /// firmware version.
        /// </summary>
        public virtual bool CheckViewModelDeviceType(Device device)
        {
            if ((byte) device.Type > EnmuConstants.max_support_type(_viewModel.SettingsVersion))
            {
                CheckResult = GetErrorMessage(device.Name, DeviceTypeError, device.Type.ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, EnmuConstants.max_support_type(_viewModel.SettingsVersion)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same rules as a channel's address apply: address 0 fails, and values above 255 need
        /// LenChannelAddress for the device address or LenAsduAddress for the ASDU address.
        /// </summary>
        public virtual bool CheckViewModelDeviceAddressIec101(Device device)
        {
            if (device.DeviceAddress == 0)
            {
                CheckResult = string.Format("{0}:{1} - {2} ({3})", device.Name, DeviceAddressError, device.DeviceAddress.ToString(), Localization.CanNotBeEqualToZero);
                return false;
            }
            if (device.DeviceAddress > 255 && !device.LenChannelAddress)
            {
                CheckResult = string.Format("{0}:{1} - {2} ({3})", device.Name, DeviceAddressError, device.DeviceAddress.ToString(), Localization.MustNotExceedTheLengthChannelLevelAddress);
                return false;
            }
            if (device.AsduAddress > 255 && !device.LenAsduAddress)
            {
                CheckResult = string.Format("{0}:{1} - {2} ({3})", device.Name, DeviceAsduAddressError, device.AsduAddress.ToString(), Localization.MustNotExceedTheLengthAsduAddress);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The TS and TI counts are compared with fixed limits from EnmuConstants that do not
        /// depend on the firmware version.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCountIec101(Device device)
        {
            if (device.NumTs > EnmuConstants.max_TC_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsCountError, device.NumTs.ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, EnmuConstants.max_TC_parameters));
                return false;
            }
            if (device.NumTi > EnmuConstants.max_TI_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTiCountError, device.NumTi.ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, EnmuConstants.max_TI_parameters));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies to every device type checked in this stage, including IEC 101 devices.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCount(Device device)
        {
            if (device.NumTu > EnmuConstants.max_TU_parameters)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTuCountError, device.NumTu.ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, EnmuConstants.max_TU_parameters));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parameters with no address at tableIndex are skipped instead of indexing past the list,
        /// and 0xFFFF entries are skipped too. A remaining address is flagged when it is at or
        /// above max. For example, with max 512, 511 passes and 512 is flagged.
        /// </summary>
        public virtual List<ParameterAddress> CheckViewModelDevicesParametersGetListUncorrectParameters(List<ParameterAddress> ListParameters, int max, int tableIndex)
        {
            return ListParameters.Where(p => p.AddressesRtu.Count > tableIndex).Where(p => p.AddressesRtu[tableIndex] != 0xFFFF).Where(p => p.AddressesRtu[tableIndex] >= max).ToList();
        }

        /// <summary>
        /// The count rule is tested before any address. Too many parameters fail with the count,
        /// and otherwise the first flagged parameter is reported with its table 0 address and the
        /// "must be less than" limit.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyMainTableAddress(List<ParameterAddress> ListParameters, int max, string error)
        {
            List<ParameterAddress> ListParametersUncorrectAddress = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, 0);
            
            if (ListParameters.Count > max)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", error, ListParameters.Count, Localization.ValueShouldNotBeMoreThan, max);
                return false;
            }
            if (ListParametersUncorrectAddress.Count > 0)
            {
                CheckResult = GetErrorMessage(string.Format("{0} {1}", ListParametersUncorrectAddress[0].ParentDevice.Name, ListParametersUncorrectAddress[0].AddressName), error, ListParametersUncorrectAddress[0].AddressesRtu[0].ToString(), string.Format("{0} {1}", Localization.MustBeLess, max));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Covers address tables 1 and up, as counted by GetListAddressTable. With only one table
        /// the loop body never runs. Messages name the table number i.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyAdditionalTableAddress(List<ParameterAddress> ListParameters,int max,string error)
        {
            for (int i = 1; i < EnmuFeatures.GetListAddressTable(_viewModel).Count; i++)
            {
                List<ParameterAddress> ListParametersUncorrectAddress = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, i); 
                
                if (ListParameters.Count > max)
                {
                    CheckResult = string.Format("{0} {1}: {2} - {3} ({4} {5})", Localization.AddressingTable, i, error, ListParameters.Count, Localization.mustNotExceed,max);
                    return false;
                }
                if (ListParametersUncorrectAddress.Count > 0)
                {
                    CheckResult = GetErrorMessage(string.Format("{0} {1}", ListParametersUncorrectAddress[0].ParentDevice.Name, ListParametersUncorrectAddress[0].AddressName), error, ListParametersUncorrectAddress[0].AddressesRtu[i].ToString(), string.Format("{0} {1}", Localization.MustBeLess, max));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the main table uses the type-specific limit. Additional tables are checked against
        /// 0xFFFF, and since GetListUncorrectParameters first drops entries equal to 0xFFFF, an
        /// additional table address fails only when it is above 0xFFFF.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAny(List<ParameterAddress> ListParameters,int max,string error)
        {
            if (!CheckViewModelDevicesParametersAnyMainTableAddress(ListParameters, max, error))
            {
                return false;
            }

            if (!CheckViewModelDevicesParametersAnyAdditionalTableAddress(ListParameters, 0xFFFF, error))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// All TS parameters are checked against max_TC_parameters, with DevicesTsCountError used
        /// for both the count and the address messages. Parameters from devices other than IEC 101
        /// must belong to a group in GroupsSettings.Groups, and that group must be a TS group. A
        /// second pass repeats the group rules over the parameters of each numeric device in
        /// ListDevices, so reserve devices are not part of it.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTs()
        {
            var listParTs = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            var listParametersTsFromNumericDevices = listParTs.Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).ToList();
            if (!CheckViewModelDevicesParametersAny(listParTs, EnmuConstants.max_TC_parameters, DevicesTsCountError))
            {
                return false;
            }
            foreach (var deviceParameter in listParametersTsFromNumericDevices)
            {
                // The membership test runs first, so a group outside the list is reported before
                // Group.IsTs is read.
                if (_viewModel.GroupsSettings.Groups.IndexOf(deviceParameter.Group) < 0)
                {
                    CheckResult = string.Format("{0} {1}:{2}",deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTsGroupError);
                    return false;
                }

                if (!deviceParameter.Group.IsTs)
                {
                    CheckResult = string.Format("{0} {1}:{2} - {3}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTsGroupError,deviceParameter.Group.GroupType.ShortDescription);
                    return false;
                }             
            }

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    var ListParameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                    foreach (var deviceParameter in ListParameters)
                    {

                        if (_viewModel.GroupsSettings.Groups.IndexOf(deviceParameter.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTsGroupError);
                            return false;
                        }

                        if (!deviceParameter.Group.IsTs)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTsGroupError, deviceParameter.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors the TS check with max_TI_parameters, except that a TI parameter's group must not
        /// be a TS group. For example, a TI parameter placed in a TS group fails with that group's
        /// type description.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTi()
        {
            var listParTi = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            var listParametersTiFromNumericDevices = listParTi.Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).ToList();
            if (!CheckViewModelDevicesParametersAny(listParTi, EnmuConstants.max_TI_parameters, DevicesTiCountError))
            {
                return false;
            }

            foreach (var deviceParameter in listParametersTiFromNumericDevices)
            {
                if (_viewModel.GroupsSettings.Groups.IndexOf(deviceParameter.Group) < 0)
                {
                                                
                        CheckResult = string.Format("{0} {1}:{2}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTiGroupError);
                        return false;
                }

                // The test is inverted from the TS check: being in a TS group is the error here.
                if (deviceParameter.Group.IsTs)
                {                    
                    CheckResult = string.Format("{0} {1}:{2} - {3}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTiGroupError,deviceParameter.Group.GroupType.ShortDescription);
                    return false;
                }
            }

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    var ListParameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
                    foreach (var deviceParameter in ListParameters)
                    {

                        if (_viewModel.GroupsSettings.Groups.IndexOf(deviceParameter.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTiGroupError);
                            return false;
                        }

                        if (deviceParameter.Group.IsTs)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", deviceParameter.ParentDevice.Name, deviceParameter.AddressName, DeviceTiGroupError, deviceParameter.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only parameters flagged IsTsOprosa are counted, and they get their own limit,
        /// max_TC_opr_parameters, in the main table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTsOprosa()
        {
            var listTsOprosa = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTsOprosa).ToList();
            if (!CheckViewModelDevicesParametersAny(listTsOprosa, EnmuConstants.max_TC_opr_parameters, DevicesTsOprosaCountError))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The configuration must hold at least one parameter that is not IsTsOprosa. After that
        /// the list is replaced by the TU parameters. More than max_TU_parameters of them fail, as
        /// does any TU address in this table, other than 0xFFFF, that is at or above that limit.
        /// AddressesRtu is indexed directly, so every TU parameter needs an entry for each table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTuSpesific(EnmuViewModel viewModel, Byte tableIndex)
        {
            var listParametersNotTsOsprosa = viewModel.ChannelsAdressing.ParametersAdressing.Where(p => !p.IsTsOprosa).ToList();
            if (listParametersNotTsOsprosa.Count == 0)
            {
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, listParametersNotTsOsprosa.Count);
                return false;
            }
            listParametersNotTsOsprosa = viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            List<ParameterAddress> ListParametersUncorrectAddress = listParametersNotTsOsprosa.Where(p => p.AddressesRtu[tableIndex] != 0xFFFF).Where(p => p.AddressesRtu[tableIndex] >= EnmuConstants.max_TU_parameters).ToList();
            if (listParametersNotTsOsprosa.Count > EnmuConstants.max_TU_parameters)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", DevicesTuCountError, listParametersNotTsOsprosa.Count, Localization.mustNotExceed, EnmuConstants.max_TU_parameters);
                return false;
            }
            if (ListParametersUncorrectAddress.Count > 0)
            {
                // The message gives the parameter, the table number, the offending address and the
                // limit, for example "… - 1:300 (… 256)" if the limit were 256.
                CheckResult = string.Format("{0} {1}:{2} - {3}:{4} ({5} {6})", ListParametersUncorrectAddress[0].ParentDevice.Name, ListParametersUncorrectAddress[0].AddressName,
                                                                                DeviceTuAddressError, tableIndex, ListParametersUncorrectAddress[0].AddressesRtu[tableIndex],
                                                                                Localization.MustBeLess, EnmuConstants.max_TU_parameters);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every address table, including table 0, is checked with the same TU limit, and the loop
        /// stops at the first failing table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu(EnmuViewModel viewModel)
        {
            for (byte i = 0; i < EnmuFeatures.GetListAddressTable(viewModel).Count; i++ )
            {
                if(!CheckViewModelDevicesParametersTuSpesific(viewModel, i))
                {
                    return false;
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesParametersTu()
        {
            if (!CheckViewModelDevicesParametersTu(_viewModel))
            {
                return false;
            }

            // Repeats the rule that at least one non-IsTsOprosa parameter exists, after the
            // per-table TU checks.
            var listParametersNotTsOsprosa = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => !p.IsTsOprosa).ToList();
            if (listParametersNotTsOsprosa.Count == 0)
            {
                CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, listParametersNotTsOsprosa.Count);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes each parameter's address entry for one channel and keeps those that are enabled
        /// and not address-disabled. Entries are grouped by BaseAddress, and only groups with two
        /// or more entries are returned. For example, two parameters both at base 100 on channel 0
        /// form one group of two.
        /// </summary>
        public virtual IEnumerable<IGrouping<UInt32, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex]).Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p=>p.BaseAddress).Where(g => g.Count() > 1);
        }

        /// <summary>
        /// Unlike the previous helper, Enable is not required here. Only IsAddressDisable removes
        /// an entry.
        /// </summary>
        public virtual IEnumerable<IGrouping<UInt32, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            return ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex]).Where(p => !p.IsAddressDisable).GroupBy(p=>p.BaseAddress).Where(g => g.Count() > 1);
        }

        /// <summary>
        /// TS, TI and IsTsOprosa parameters share one address space per channel, so a TS and a TI
        /// parameter at the same base address collide. Parameters whose first RTU address is 0xFFFF
        /// are left out. The first collision on the lowest channel index is reported with both
        /// parameter names.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleAny()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTs || p.IsTi || p.IsTsOprosa).Where(p => p.AddressesRtu[0] != 0xFFFF).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupedChannels = CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(ListDoubleParameters, i);
                foreach (var group in groupedChannels)
                {
                    var channelsToCk = group.ToList();
                    if (channelsToCk.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, channelsToCk[0].ChannelName,
                            channelsToCk[0].ParentParameter.ParentDevice.Name, channelsToCk[0].ParentParameter.AddressName,
                            channelsToCk[1].ParentParameter.ParentDevice.Name, channelsToCk[1].ParentParameter.AddressName);

                        return false;

                    }
                }

            }
            return true;
        }

        /// <summary>
        /// TU parameters are split by TuIndex, and each half is checked separately, so a TuIndex 0
        /// and a TuIndex 1 parameter may share an address. The cast assumes every IsTu parameter is
        /// a ParameterAddressTu; any other type would throw InvalidCastException.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleTu()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 0).Where(p => p.AddressesRtu[0] != 0xFFFF).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupedChannels = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, i);
                foreach (var group in groupedChannels)
                {
                    var channelsToCk = group.ToList();
                    if (channelsToCk.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, channelsToCk[0].ChannelName,
                            channelsToCk[0].ParentParameter.ParentDevice.Name, channelsToCk[0].ParentParameter.AddressName,
                            channelsToCk[1].ParentParameter.ParentDevice.Name, channelsToCk[1].ParentParameter.AddressName);

                        return false;

                    }
                }

            }

            // Same duplicate search as above for parameters with TuIndex 1.
            ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsTu && ((ParameterAddressTu)p).TuIndex == 1).Where(p => p.AddressesRtu[0] != 0xFFFF).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupedChannels = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, i);
                foreach (var group in groupedChannels)
                {
                    var channelsToCk = group.ToList();
                    if (channelsToCk.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, channelsToCk[0].ChannelName,
                            channelsToCk[0].ParentParameter.ParentDevice.Name, channelsToCk[0].ParentParameter.AddressName,
                            channelsToCk[1].ParentParameter.ParentDevice.Name, channelsToCk[1].ParentParameter.AddressName);

                        return false;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// IsSp parameters are checked only among themselves, using the TU-style grouping that
        /// ignores Enable.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleSp()
        {
            var ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.IsSp).Where(p => p.AddressesRtu[0] != 0xFFFF).ToList();
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                var groupedChannels = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, i);
                foreach (var group in groupedChannels)
                {
                    var channelsToCk = group.ToList();
                    if (channelsToCk.Count > 1)
                    {
                        CheckResult = string.Format(Localization.AddressEqualToTheAddress, channelsToCk[0].ChannelName, 
                            channelsToCk[0].ParentParameter.ParentDevice.Name, channelsToCk[0].ParentParameter.AddressName,
                            channelsToCk[1].ParentParameter.ParentDevice.Name, channelsToCk[1].ParentParameter.AddressName);

                        return false;

                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Checks run TS/TI/IsTsOprosa duplicates, then TU, then IsSp, and the first duplicate
        /// found ends the search.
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
        /// Only non-TU parameters from devices other than IEC 101 are considered. The first list
        /// holds parameters that are not enabled, and the second holds enabled ones whose first RTU
        /// address is 0xFFFF. The prompt appears only when the first list is non-empty, and the
        /// second list only adds names to its text.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersNotEnable()
        {
            var ListParametersNotEnable = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType != ParameterTypeEnum.Tu).Where(p => !p.Enable).Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).ToList();
            var ListParametersNotEnableUncorrectAddress = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType != ParameterTypeEnum.Tu).Where(p => p.Enable).Where(p => p.ParentDevice.Type != TypePollingDeviceEnum.Iec101Ied).Where(p => p.AddressesRtu[0] == 0xFFFF).ToList();  
         
            if (ListParametersNotEnable.Count > 0)
            {
                var text = string.Empty;
                var QuestionMessage = string.Empty;
                foreach (var parameter in ListParametersNotEnable)
                {
                    // Names accumulate as "device parameter; ", so the message reads, for example,
                    // "(Dev1 P1; Dev2 P3; ) " followed by the attention text.
                    text = text + string.Format("{0} {1}; ", parameter.ParentDevice.Name, parameter.AddressName);
                }
                foreach (var parameter in ListParametersNotEnableUncorrectAddress)
                {
                    text = text + string.Format("{0} {1}; ", parameter.ParentDevice.Name, parameter.AddressName);
                }
                QuestionMessage = string.Format("({0}) {1}", text,Localization.InvalidParametersAttention);
                var result = MessageBox.Show(QuestionMessage, Localization.Attention, MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    CheckResult = Localization.SettingsCheckCanceled;
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Parameter rules run TS, then TI, then IsTsOprosa, then TU. The duplicate and not-enabled
        /// checks run from CheckViewModelChannels instead.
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

        /// <summary>
        /// Only primary devices are checked here. IEC 101 devices take the IEC 101 rules and all
        /// other devices take the general rules.
        /// </summary>
        public virtual bool CheckViewModelDevicesSpesific()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.Iec101Ied)
                {
                    if (!CheckViewModelDeviceIec101(device))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CheckViewModelDevice(device))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceReserving(Device device)
        {
            if (!device.DisablePoll && !device.ReserveDevice.DisablePoll)
            {
                if (device.Port != device.ReserveDevice.Port)
                {
                    return true;
                }
                if (device.DeviceAddress != device.ReserveDevice.DeviceAddress )
                {
                    return true;
                }             
                if (((device.Port.EnumIndex == 0)) && (device.IP.IPstring != device.ReserveDevice.IP.IPstring))
                {
                    return true;
                }
                CheckResult = string.Format("{0} ({1})", Localization.EqualReservingAndReservedIedSettingsError, device.ReserveDevice.Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs over the devices in ListReserveDevices and compares each with its ReserveDevice.
        /// </summary>
        public virtual bool CheckViewModelDevicesReserving()
        {
            foreach (var reservingDevice in _viewModel.Devices.ListReserveDevices)
            {
                if (!CheckViewModelDeviceReserving(reservingDevice))
                {
                    return false;
                }           
            }
            return true;
        }

        /// <summary>
        /// The device limit is checked first, then each primary device, then the parameters, then
        /// reserve pairs. Each step runs only when all previous ones passed.
        /// </summary>
        public virtual bool CheckViewModelDevices()
        {          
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

        /// <summary>
        /// Both the IED name and the access point name must be non-null and non-empty. The message
        /// prefixes are fixed English text, not localized.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Common()
        {
            if (string.IsNullOrEmpty(_viewModel.Iec61850Model.Common.IedName))
            {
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

        /// <summary>
        /// Logical devices are grouped by Name, and the first name used more than once is reported.
        /// Each group holds at least two devices, so FirstOrDefault always returns one here.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Model()
        {
            var groupedDatasets = _viewModel.Iec61850Model.Model.ListLogicalDevices
                .GroupBy(x => x.Name)
                .Where(g => g.Count() > 1)
                .ToList(); 
            
            foreach (var item in groupedDatasets)
            {
                CheckResult = "IEC61850 Model - duplicate LD Name (" + item.FirstOrDefault().Name + ")";
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// The logical device is tested before the data set, so a publisher missing both reports
        /// only the logical device.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850GoosePublisher(GoosePublisher goosePublisher)
        {
            if (goosePublisher.Ld == null)
            {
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
        /// Publishers are checked in list order, and the first one missing a reference ends the
        /// loop.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850GoosePublishers()
        {
            foreach (GoosePublisher goosePublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                if (!CheckViewModel_Iec61850GoosePublisher(goosePublisher))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same rule as for GOOSE publishers: the logical device is tested before the data set.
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
        /// Reports are checked in list order, and the first one missing a reference ends the loop.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Reports()
        {
            foreach (Report report in _viewModel.Iec61850Model.Reports.ListReports)
            {
                if (!CheckViewModel_Iec61850Report(report))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A view model without an IEC 61850 model passes this stage. Otherwise the checks run
        /// common names, logical devices, reports, then GOOSE publishers.
        /// </summary>
        public virtual bool CheckViewModelIec61850()
        {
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
        /// Each failing stage prefixes its localized heading and ".\r\n". For example, a baud rate
        /// of 50 on an RS-485 port returns the ports heading on one line and "name: error - 50
        /// (100-115200)" on the next.
        /// </summary>
        public override string CheckViewModel(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            if (!CheckViewModelUarts())
            {
                return Localization.ErrorPortsSettings+ ".\r\n" +  CheckResult;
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
            // This stage adds no heading and its boolean is not tested. The method returns
            // CheckResult as it stands after this call.
            CheckViewModelIec61850();
            return CheckResult;
        }

        /// <summary>
        /// Returns CheckResult as it currently holds, without running any rule on the model.
        /// </summary>
        public override string CheckModel(EnmuModel viewModel)
        {
            return CheckResult;
        }
    }
}
