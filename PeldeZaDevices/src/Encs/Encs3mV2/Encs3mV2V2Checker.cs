/*
 * Validates a configuration view model for this device family, section by section, and returns a
 * localized text describing the first problem found. CheckViewModel stores the view model in
 * _viewModel, which every check reads, so it must be called before any other CheckViewModel*
 * method. The sections run in a fixed order: ports, groups, channels, devices, then IEC 61850.
 * Each check returns false on failure and writes its message into the inherited CheckResult, and
 * the first failing check stops the whole chain. Some checks stop to ask the user with a Yes/No
 * message box, and a No answer becomes a "check canceled" result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Overrides CheckViewModel and CheckModel of Encs3mV2Checker. Every check is public and
    /// virtual, so a derived checker can replace one step or one message format without rewriting
    /// the chain that calls it.
    /// </summary>
    public class Encs3mV2V2Checker : Encs3mV2Checker
    {
        #region Variables

        #region Error messages

        #region Groups

        /// <summary>
        /// The message fields hold localized texts read when the checker is constructed. The checks
        /// pass them as the error part of a formatted message. They are public and writable, so a
        /// caller can replace a text after construction.
        /// </summary>
        public string GroupConvertToFloatError = PeldeZa.Properties.Localization.InvalidFrameTypeValue;

        #endregion

        #region Ports

        /// <summary>
        /// Used for both RS-485 and RS-232 baud rate failures; only the range text in the message
        /// differs.
        /// </summary>
        public string UartBaudrateError = PeldeZa.Properties.Localization.InvalidBaudrateValue;
        public string UartRxTRGError = PeldeZa.Properties.Localization.InvalidMinimumPackageLengthValue;
        public string UartRs485DelayError = PeldeZa.Properties.Localization.InvalidEndDelayValue;

        #endregion

        #region Channels

        /// <summary>
        /// Channel messages are built through GetErrorMessage as "name: error - value (reason)".
        /// </summary>
        public string ChannelAddressError = PeldeZa.Properties.Localization.InvalidChannelLevelAddress;
        public string ChannelAsduAddressError = PeldeZa.Properties.Localization.InvalidAsduAddress;
        public string ChannelsProgrammingError = PeldeZa.Properties.Localization.NoChannelsForConfiguring;

        #endregion

        #region Devices

        /// <summary>
        /// Used by CheckViewModelDevicesMax, whose count covers both regular and reserve devices.
        /// </summary>
        public string DevicesCountError = PeldeZa.Properties.Localization.InvalidNumberOfIeds;
        public string DevicePortError = PeldeZa.Properties.Localization.InvalidIedPortValue;
        public string DeviceTypeError = PeldeZa.Properties.Localization.InvalidIedTypeValue;
        /// <summary>
        /// Reuses the same localized text as ChannelAddressError, so the two failures read alike
        /// apart from the device or channel name in front.
        /// </summary>
        public string DeviceAddressError = PeldeZa.Properties.Localization.InvalidChannelLevelAddress;
        public string DeviceAsduAddressError = PeldeZa.Properties.Localization.InvalidAsduAddress;
        public string DeviceTsAddressError = PeldeZa.Properties.Localization.InvalidTsAddress;
        public string DeviceTsOprosaAddressError = PeldeZa.Properties.Localization.InvalidTsStateAddress;
        public string DeviceTiAddressError = PeldeZa.Properties.Localization.InvalidTiAddress;
        public string DeviceTuAddressError = PeldeZa.Properties.Localization.InvalidTuAddress;
        public string DeviceTsGroupError = PeldeZa.Properties.Localization.InvalidTsGroup;
        public string DeviceTiGroupError = PeldeZa.Properties.Localization.InvalidTiGroup;
        public string DevicesTuCountError = PeldeZa.Properties.Localization.InvalidNumberOfTu;
        public string DevicesTsCountError = PeldeZa.Properties.Localization.InvalidNumberOfTs;
        /// <summary>
        /// Used for parameters flagged IsTsOprosa, which have their own limit of 1024.
        /// </summary>
        public string DevicesTsOprosaCountError = PeldeZa.Properties.Localization.InvalidNumberOfTsState;
        public string DevicesParametersCountError = PeldeZa.Properties.Localization.InvalidNumberOfParameters;
        public string DevicesTiCountError = PeldeZa.Properties.Localization.InvalidNumberOfTi;
        public string DevicesNameDeviceError = PeldeZa.Properties.Localization.ReservesAreNotValidIed;
        public string DevicesNameDeviceMainError = PeldeZa.Properties.Localization.IsNotReservedIed;
        public string DevicesParametrAddressError = PeldeZa.Properties.Localization.InvalidParameterAddress;

        #endregion

        #region Polling Sockets

        /// <summary>
        /// Not referenced by any check in this class.
        /// </summary>
        public string SocketsGprsCountError = PeldeZa.Properties.Localization.InvalidNumberOfGprsSockets;

        #endregion

        #region IEC61850

        public string Iec61850EmptyNameError = PeldeZa.Properties.Localization.Iec61850EmptyNameError;

        #endregion

        #endregion

        /// <summary>
        /// Holds the view model passed to CheckViewModel. It stays null until that call. Every
        /// check below dereferences it without a null test, so calling a check directly on a fresh
        /// checker fails.
        /// </summary>
        protected Encs3mV2ViewModel _viewModel;

        #endregion

        #region Error Message

        /// <summary>
        /// Maps a flat port index onto the two port families. Indexes 0 to 5 are numbered as RS-485
        /// ports and later ones as RS-232 ports, restarting from 1. For example, index 7 becomes
        /// index 1 for RS-232 and reads "RS-232-2: value - message".
        /// </summary>
        public virtual string GetUartErrorMessage(string message, string value, int index)
        {
            if (index < 6)
                return GetRs485ErrorMessage(message, value, index);

            return GetRs232ErrorMessage(message, value, index - 6);
        }

        /// <summary>
        /// Produces "value - message", with the value first.
        /// </summary>
        public virtual string GetErrorMessage(string message, string value)
        {
            return string.Format("{0} - {1}", value, message);
        }

        /// <summary>
        /// Builds the common "name: error - value (reason)" form. For example, a port named "P1"
        /// with baud rate 50 gives "P1: &lt;baud rate error&gt; - 50 (100-115200)".
        /// </summary>
        public virtual string GetErrorMessage(string name, string error, string value, string message)
        {
            return string.Format("{0}: {1} - {2} ({3})", name, error, value, message);
        }

        /// <summary>
        /// The index is zero-based and printed one-based, so index 0 reads "RS-485-1".
        /// </summary>
        public virtual string GetRs485ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-485-{0}: {1} - {2}", index + 1, value, message);
        }

        public virtual string GetRs232ErrorMessage(string message, string value, int index)
        {
            return string.Format("RS-232-{0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// Prefixes the localized word for channel and the one-based channel number.
        /// </summary>
        public virtual string GetChannelErrorMessage(string message, string value, int index)
        {
            return string.Format("{0} {1}: {2} - {3}", PeldeZa.Properties.Localization.Channel, index + 1, value, message);
        }

        /// <summary>
        /// The socket number is printed one-based; the word "Socket" is not localized.
        /// </summary>
        public virtual string GetSocketErrorMessage(string message, string value, int index)
        {
            return string.Format("Socket {0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// Prints "IED" followed by the one-based index, for example "IED3: value - message" for
        /// index 2.
        /// </summary>
        public virtual string GetDeviceErrorMessage(string message, string value, int index)
        {
            return string.Format("IED{0}: {1} - {2}", index + 1, value, message);
        }

        /// <summary>
        /// The output is "parameter: value - message". The type argument does not appear in the
        /// text.
        /// </summary>
        public virtual string GetDeviceParameterErrorMessage(string type, string message, string value,
            string parameter)
        {
            return string.Format("{0}: {1} - {2}", parameter, value, message);
        }

        #endregion

        #region Check ViewModel

        /// <summary>
        /// Runs the sections in order: ports, groups, channels, devices. The channel section also
        /// runs the duplicate-address and disabled-parameter checks, so those failures carry the
        /// channel-settings heading. A failing section returns its localized heading, a period, a
        /// line break, and the detail left in CheckResult.
        /// </summary>
        public override string CheckViewModel(Encs3mV2ViewModel viewModel)
        {
            // Stored before any check runs, because every helper reads the view model from this
            // field rather than from a parameter.
            _viewModel = viewModel;

            if (!CheckViewModelUarts())
                return PeldeZa.Properties.Localization.ErrorPortsSettings + ".\r\n" + CheckResult;
            if (!CheckViewModelGroups())
                return PeldeZa.Properties.Localization.ErrorGroupsSettings + ".\r\n" + CheckResult;
            if (!CheckViewModelChannels())
                return PeldeZa.Properties.Localization.ErrorChannelsSettings + ".\r\n" + CheckResult;
            if (!CheckViewModelDevices())
                return PeldeZa.Properties.Localization.ErrorIedsSettings + ".\r\n" + CheckResult;
            // The boolean result of the IEC 61850 checks is not tested. Whatever they left in
            // CheckResult is returned without a section heading.
            CheckViewModelIec61850();
            return CheckResult;
        }

        #region Check Model

        /// <summary>
        /// Returns the current CheckResult and does not examine the model it is given.
        /// </summary>
        public override string CheckModel(Encs3mV2Model viewModel)
        {
            return CheckResult;
        }

        #endregion

        #endregion

        #region Check Group

        /// <summary>
        /// Accepts only frame types Kadr13 and Kadr36; any other type fails. The message names the
        /// group, the set index as passed in, the frame type's short description, and the localized
        /// reason.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloatKadrType(Group group, int setIndex,
            KadrTypeDescriptor kadrType)
        {
            var message = PeldeZa.Properties.Localization.ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36;
            if (kadrType.Type != KadrTypeEnum.Kadr13 && kadrType.Type != KadrTypeEnum.Kadr36)
            {
                // Format: "<Group> <group name>, <Set> <index>: <error> - <frame type>
                // (<reason>)".
                CheckResult = string.Format("{0} {1}, {2} {3}: {4} - {5} ({6})", PeldeZa.Properties.Localization.Group,
                    @group.Name, PeldeZa.Properties.Localization.Set,
                    setIndex.ToString(),GroupConvertToFloatError, kadrType.ShortDescription.ToString(), message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only to groups with ConvertToFloat set. For each set up to a count that depends
        /// on firmware version, up to five frame types (periodic, background, adaptive, command
        /// 100, command 101) must pass the Kadr13/Kadr36 rule.
        /// </summary>
        public virtual bool CheckViewModelGroupConvertToFloat(Group group)
        {
            if (group.ConvertToFloat)
            {
                // The set count comes from the firmware version read out of the device
                // information, so ChannelsKadrTypesList must hold at least that many entries.
                for (int c = 0;
                    c <
                    Encs3mV2Constants.group_channel_TI_count((Encs3mV2Version) _viewModel.deviceInformation
                        .firmwareVersion.ver_proshivka);
                    c++)
                {
                    GroupChannelKadrType gChannelKadr = group.ChannelsKadrTypesList[c];
                    // A set added by a version change has no frame types yet; only the types
                    // that are set are checked.
                    foreach (KadrTypeDescriptor kadrType in new[] { gChannelKadr.PeriodicKadrType, gChannelKadr.BackgroundKadrType, gChannelKadr.AdaptiveKadrType, gChannelKadr.Command100KadrType, gChannelKadr.Command101KadrType })
                    {
                        // The set index is passed as c + 1, so the first set is reported as 1. The
                        // first disallowed type ends the whole group check.
                        if (kadrType != null && !CheckViewModelGroupConvertToFloatKadrType(group, c + 1, kadrType))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Currently the float-conversion rule is the only per-group check; overriding this adds
        /// more.
        /// </summary>
        public virtual bool CheckViewModelGroup(Group group)
        {
            if (!CheckViewModelGroupConvertToFloat(group))
                return false;
            return true;
        }

        /// <summary>
        /// Checks groups in list order and stops at the first failure, so only one group error is
        /// ever reported.
        /// </summary>
        public virtual bool CheckViewModelGroups()
        {
            foreach (Group group in this._viewModel.GroupsSettings.Groups)
            {
                if (!CheckViewModelGroup(group))
                    return false;
            }
            return true;
        }

        #endregion

        #region Check Port

        /// <summary>
        /// Accepts 100 to 115200 inclusive. For example, 9600 passes, and 50 fails with the range
        /// text "100-115200".
        /// </summary>
        public virtual bool CheckViewModelRs485Baudrate(AsyncPort uart)
        {
            if (uart.Baudrate < 100 || uart.Baudrate > 115200)
            {
                CheckResult = GetErrorMessage(uart.Name, UartBaudrateError, uart.Baudrate.ToString(), "100-115200");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the upper bound is tested: a value of 65 fails, while 64 passes.
        /// </summary>
        public virtual bool CheckViewModelRxTRG(AsyncPort uart)
        {
            if (uart.RxTrg > 64)
            {
                CheckResult = GetErrorMessage(uart.Name, UartRxTRGError, uart.RxTrg.ToString(), "0-64");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the upper bound is tested: values up to 15 pass, and 16 fails with the range text
        /// "0-15".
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
        /// The RS-232 range is narrower at the bottom than the RS-485 one: 1200 fails here but
        /// would pass CheckViewModelRs485Baudrate.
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
        /// The first eight entries of ListAsyncPorts are checked as RS-485 ports and every later
        /// entry as RS-232. With fewer than eight ports, Take returns those present and Skip
        /// returns nothing.
        /// </summary>
        public virtual bool CheckViewModelUarts()
        {
            foreach (AsyncPort port in _viewModel.AsyncPorts.ListAsyncPorts.Take(8))
            {
                // For each RS-485 port, baud rate, receive trigger and end delay are checked in
                // that order. The first failing value ends the check.
                if (!CheckViewModelRs485Baudrate(port))
                    return false;
                if (!CheckViewModelRxTRG(port))
                    return false;
                if (!CheckViewModelRs485Delay(port))
                    return false;
            }

            foreach (AsyncPort port in _viewModel.AsyncPorts.ListAsyncPorts.Skip(8))
            {
                if (!CheckViewModelRs232Baudrate(port))
                    return false;
            }
            return true;
        }

        #endregion

        #region Check Channel

        /// <summary>
        /// Rejects a zero channel address. Addresses above 255 are allowed only when the channel's
        /// long-address flag is set, and the same rule applies to the ASDU address with its own
        /// flag. Finally, each enabled element address on this channel must fit 24 bits when
        /// LenElementAddress is set, or 16 bits otherwise.
        /// </summary>
        public virtual bool CheckViewModelChannelAddress(Channel channel)
        {
            if (channel.ChannelAddress == 0)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(), PeldeZa.Properties.Localization.CanNotBeEqualToZero);
                return false;
            }

            // For example, address 300 fails when LenChannelAddress is false and passes when it is
            // true.
            if (channel.ChannelAddress > 255 && !channel.LenChannelAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAddressError, channel.ChannelAddress.ToString(),
                    PeldeZa.Properties.Localization.MustNotExceedTheLengthChannelLevelAddress);
                return false;
            }

            if (channel.AsduAddress > 255 && !channel.LenAsduAddress)
            {
                CheckResult = GetErrorMessage(channel.Name, ChannelAsduAddressError, channel.AsduAddress.ToString(),
                    PeldeZa.Properties.Localization.MustNotExceedTheLengthAsduAddress);
                return false;
            }
            // The channel's position in the channel list selects its slot in every parameter's
            // ChannelAddresses list. A channel not in the list gives -1, and the element-address
            // step is skipped.
            int channelNo = _viewModel.ChannelsSetting.Channels.IndexOf(channel);
            if (channelNo >= 0)
            {
                // TU parameters and parameters whose first RTU address is 0xffff are left out.
                // Each remaining parameter must have a ChannelAddresses entry at this channel's
                // position.
                List<ChannelAddress> list =
                    _viewModel.ChannelsAdressing.ParametersAdressing
                        .Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                        .Where(p => p.AddressesRtu[0] != 0xffff)
                        .Select(p => p.ChannelAddresses[channelNo]).ToList();
                foreach (ChannelAddress parameter in list)
                {
                    if (parameter.Enable)
                    {
                        uint address = parameter.BaseAddress;
                        // For example, base address 70000 exceeds 0xffff (65535) and fails unless
                        // LenElementAddress raises the limit to 0xffffff.
                        if ((address) > (uint) ((channel.LenElementAddress) ? 0xffffff : 0xffff))
                        {
                            CheckResult = string.Format(
                                PeldeZa.Properties.Localization.AddressExceedTheMaximumSetForTheChannel,
                                parameter.ChannelName, parameter.ParentParameter.ParentDevice.Name,
                                parameter.ParentParameter.AddressName,
                                parameter.BaseAddress);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public virtual bool CheckViewModelChannelSettings(Channel channel)
        {
            if (!CheckViewModelChannelAddress(channel))
                return false;
            return true;
        }

        /// <summary>
        /// Compares every pair of channels whose interface has EnumIndex 0 and that share both Port
        /// and InterfacePort index; the pairwise scan grows with the square of the channel count.
        /// Pairs with different protocols can be a hard error. Pairs with the same protocol and the
        /// same specific IP only raise a Yes/No prompt, and a Yes answer continues with the
        /// remaining pairs.
        /// </summary>
        public virtual bool CheckViewModelChannelEthernetPort()
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                Channel channelFirst = _viewModel.ChannelsSetting.Channels[i];
                if (channelFirst.Interface.EnumIndex == 0)
                {
                    for (int j = i + 1; j < _viewModel.ChannelsSetting.Channels.Count; j++)
                    {
                        Channel channelSecond = _viewModel.ChannelsSetting.Channels[j];
                        if (channelSecond.Interface.EnumIndex == 0
                            && channelFirst.Port == channelSecond.Port
                            && channelFirst.InterfacePort.Index == channelSecond.InterfacePort.Index
                            )
                        {
                            if (channelFirst.Protocol.Index != channelSecond.Protocol.Index)
                            {
                                if (channelFirst.SocketState == channelSecond.SocketState
                                    && (
                                        channelFirst.IP.IPstring == "255.255.255.255"
                                        || channelSecond.IP.IPstring == "255.255.255.255"
                                        || channelFirst.IP.IPstring == channelSecond.IP.IPstring
                                        )
                                )
                                {
                                    CheckResult = string.Format("{0} ({1}, {2})",
                                        PeldeZa.Properties.Localization.DifferentProtocolWithSamePortError, channelFirst.Name,
                                        channelSecond.Name);
                                    return false;
                                }
                            }
                            else
                            {
                                if (channelFirst.IP.IPstring == channelSecond.IP.IPstring
                                    && channelFirst.IP.IPstring != "255.255.255.255"
                                )
                                {
                                    string message =
                                        string.Format(PeldeZa.Properties.Localization.IedConfiguringSomeChannelsAvailableSameIpAttention,
                                            string.Format("{0},{1}", channelFirst.Name, channelSecond.Name),
                                            channelFirst.IP.IPstring);
                                    // The dialog blocks until answered. Only a No answer stops the
                                    // check, and it records the canceled message instead of an
                                    // error.
                                    System.Windows.Forms.DialogResult result =
                                        System.Windows.Forms.MessageBox.Show(message, PeldeZa.Properties.Localization.Attention,
                                            System.Windows.Forms.MessageBoxButtons.YesNo);
                                    if (result == System.Windows.Forms.DialogResult.No)
                                    {
                                        CheckResult = PeldeZa.Properties.Localization.SettingsCheckCanceled;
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

        public virtual bool CheckViewModelChannels()
        {
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                if (!CheckViewModelChannelSettings(channel))
                    return false;
            }

            List<Channel> channelsProgramminFirst = (from c in _viewModel.ChannelsSetting.Channels
                where c.EnableProgramming && c.Protocol.SeqIndex == 0 select c).ToList();
            // An empty programming list is a hard error, not a prompt.
            if (channelsProgramminFirst.Count == 0)
            {
                CheckResult = ChannelsProgrammingError;
                return false;
            }

            List<Channel> channelsProgramminEthernet =
                (from c in channelsProgramminFirst where c.Interface.EnumIndex == 0 select c).ToList();

            List<Channel> channelsProgramminEthernetServers =
                (from c in channelsProgramminEthernet where c.SocketState == SocketStateEnum.Server select c).ToList();

            List<Channel> channelsProgramminEthernetServersAny = (from c in channelsProgramminEthernetServers
                where c.IP.IPstring == "255.255.255.255" select c).ToList();
            // Reached when no programming server listens on 255.255.255.255. The distinct specific
            // IPs of the programming servers decide between a prompt and a failure.
            if (channelsProgramminEthernetServersAny.Count == 0)
            {
                string message = string.Empty;
                List<string> listIps = (from c in channelsProgramminEthernetServers select c.IP.IPstring)
                    .Where(i => i != "255.255.255.255").Distinct().ToList();

                if (listIps.Count > 0)
                {
                    string ipStr = string.Empty;
                    // Builds the list with each IP followed by "; ". For example, two distinct IPs
                    // give "<ip1>; <ip2>; ", including the trailing separator.
                    listIps.ForEach(c => { ipStr = string.Format("{0}{1}; ", ipStr, c); });
                    message =
                        string.Format(
                            PeldeZa.Properties.Localization.IedConfiguringByTcpIpAvailableOnlyNextIpAttention,
                            ipStr);
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message,
                        PeldeZa.Properties.Localization.Attention, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        CheckResult = PeldeZa.Properties.Localization.SettingsCheckCanceled;
                        return false;
                    }
                }
                else
                {
                    // Also reached when there are programming channels but none is a server on
                    // interface EnumIndex 0, since the IP list is then empty.
                    CheckResult = string.Format(
                        PeldeZa.Properties.Localization.TcpChannelNotAvailableWarning);
                    return false;
                }
            }

            // These three checks run only after the programming-channel rules pass. Their failures
            // are reported under the channel-settings heading that CheckViewModel adds.
            if (!CheckViewModelChannelEthernetPort())
                return false;
            if (!CheckViewModelDevicesParametersDouble())
                return false;
            if (!CheckViewModelDevicesParametersNotEnable())
                return false;

            return true;
        }

        #endregion

        #region Check Device

        #region Check Devices

        /// <summary>
        /// Counts regular and reserve devices together against the limit for the firmware version.
        /// For example, 30 regular and 5 reserve devices fail against a limit of 32, giving
        /// "&lt;error&gt; - 35 (&lt;not more than&gt; 32)".
        /// </summary>
        public virtual bool CheckViewModelDevicesMax()
        {
            // check max devices;
            int deviceCount = _viewModel.Devices.ListDevices.Count + _viewModel.Devices.ListReserveDevices.Count;
            int maxDevices =
                Encs3mV2Constants.max_support_device((Encs3mV2Version) _viewModel.deviceInformation.firmwareVersion
                    .ver_proshivka);
            if (deviceCount > maxDevices)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", DevicesCountError, deviceCount.ToString(),
                    PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, maxDevices.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Acts only on Iec101Slave devices. Their parameters are grouped by AddressName, and the
        /// first name used more than once is reported as "&lt;device&gt; - &lt;duplicate error&gt;
        /// (&lt;name&gt;)".
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleRange(Device device)
        {
            if (device.Type == DevicesTypeEnum.Iec101Slave)
            {
                var double_names =
                    from x in device.Parameters
                    group x by x.AddressName into g
                    where g.Count() > 1
                    select g;

                foreach (var name in double_names)
                {
                    CheckResult = device.Name + " - " + PeldeZa.Properties.Localization.IedParameterDoubleError + " (" + name.Key +
                                  ")";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The chain for every device type except Iec101Slave: port 1 to 6, supported type, TU
        /// count, then duplicate names.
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
        /// The chain for Iec101Slave devices, which allows ports up to 8 and adds an address limit
        /// of 255 and TS/TI count limits before the shared TU count and duplicate-name checks.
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

        /// <summary>
        /// A missing port and a port with Index 0 are both treated as unspecified. The message
        /// shows 0 when the port is null.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIsEmpty(Device device)
        {
            if (device.Port == null || device.Port.Index == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(),
                    PeldeZa.Properties.Localization.PortIsNotSpecified);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The emptiness check runs first, so the Index comparison never sees a null port. Indexes
        /// 1 to 6 pass.
        /// </summary>
        public virtual bool CheckViewModelDevicePort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            if (device.Port.Index > 6)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, device.Port.Index.ToString(),
                        string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, (byte) 6));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as CheckViewModelDevicePort but allows port indexes up to 8.
        /// </summary>
        public virtual bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }
            if (device.Port.Index > 8)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, device.Port.Index.ToString(),
                        string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, 8));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The device's type must appear in the list from GetListPollingDevices, because TypeIndex
        /// is read from the first match with no test for a missing one. The index found is compared
        /// against the highest type supported by the settings version.
        /// </summary>
        public virtual bool CheckViewModelDeviceType(Device device)
        {
            int index =
                (Encs3mV2Features.GetListPollingDevices(_viewModel).Where(d => d.Type == device.Type).FirstOrDefault())
                .TypeIndex;

            if ((index > Encs3mV2Constants.max_support_type(_viewModel.SettingsVersion)))
            {
                // The message shows the enum name of the device type, not the compared TypeIndex.
                CheckResult = GetErrorMessage(device.Name, DeviceTypeError, device.Type.ToString(),
                    string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, Encs3mV2Constants.max_support_type(_viewModel.SettingsVersion)));
                return false;
            }

            return true;
        }

        public virtual bool CheckViewModelDeviceAddressIec101(Device device)
        {
            // Only the upper bound is tested; addresses 0 to 255 pass.
            if (device.DeviceAddress > 255)
            {
                CheckResult = GetErrorMessage(device.Name, DeviceAddressError, "1",
                                string.Format(PeldeZa.Properties.Localization.ShouldNotExceedTheChannelLevelAddressLength));
                return false;
            }
            return true;
        }


        /// <summary>
        /// Limits the declared counts of an Iec101Slave device: at most 4096 TS and 8192 TI. For
        /// example, NumTi = 8193 fails.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCountIec101(Device device)
        {
            if (device.NumTs > 4096)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsCountError, device.NumTs.ToString(),
                    string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, (short) 4096));
                return false;
            }

            if (device.NumTi > 8192)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTiCountError, device.NumTi.ToString(),
                    string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, (short) 8192));
                return false;
            }

            return true;
        }

        /// <summary>
        /// At most 2048 TU per device, for every device type.
        /// </summary>
        public virtual bool CheckViewModelDeviceParametersCount(Device device)
        {
            if (device.NumTu > 2048)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTuCountError, device.NumTu.ToString(),
                    string.Format("{0} {1}", PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, (short) 2048));
                return false;
            }
            return true;
        }


        /// <summary>
        /// Picks parameters that have an entry at tableIndex, whose address there is not 0xffff,
        /// and whose address is at least max. For example, with max 4096, address 4096 is returned
        /// and 4095 is not. Parameters with too few table entries are skipped rather than indexed.
        /// </summary>
        public virtual List<ParameterAddress> CheckViewModelDevicesParametersGetListUncorrectParameters(
            List<ParameterAddress> ListParameters, int max, int tableIndex)
        {
            List<ParameterAddress> listUncorrect =
                ListParameters.Where(p => p.AddressesRtu.Count > tableIndex).Where(p => p.AddressesRtu[tableIndex] != 0xffff)
                    .Where(p => p.AddressesRtu[tableIndex] >= max).ToList();
            return listUncorrect;
        }

        /// <summary>
        /// Tests the total count against max first, then the first parameter whose main-table
        /// (index 0) address is at or above max. Only one offender is ever reported.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyMainTableAddress(List<ParameterAddress> ListParameters,
            int max, string error)
        {
            List<ParameterAddress> listUncorrectNull = CheckViewModelDevicesParametersGetListUncorrectParameters(
                ListParameters, max,
                0);
            // For example, 4100 TS parameters against max 4096 give "<error> - 4100 (<not more
            // than> 4096)".
            if (ListParameters.Count > max)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", error,
                    ListParameters.Count, PeldeZa.Properties.Localization.ValueShouldNotBeMoreThan, max);
                return false;
            }
            if (listUncorrectNull.Count > 0)
            {
                // The message names the device and parameter, followed by the offending address
                // and the exclusive limit.
                CheckResult = GetErrorMessage(
                    string.Format("{0} {1}", listUncorrectNull[0].ParentDevice.Name,
                        listUncorrectNull[0].AddressName), error,
                    listUncorrectNull[0].AddressesRtu[0].ToString(), string.Format("{0} {1}", PeldeZa.Properties.Localization.MustBeLess, max));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Currently checks only the main address table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAny(List<ParameterAddress> ListParameters, int max, string error)
        {
            if (!CheckViewModelDevicesParametersAnyMainTableAddress(ListParameters, max, error))
                return false;
            return true;
        }

        /// <summary>
        /// Every TS parameter in the addressing list counts against 4096 and must have a main
        /// address below 4096. TS parameters of devices other than Iec101Slave must belong to a
        /// group present in GroupsSettings.Groups whose IsTs flag is set. A second pass applies the
        /// same group rules to the TS parameters of numeric devices, taken from the device's own
        /// Parameters list.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTs()
        {
            var list = _viewModel.ChannelsAdressing.ParametersAdressing
                        .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                        .ToList();
            var listDevice = list
                        .Where(p => p.ParentDevice.Type != DevicesTypeEnum.Iec101Slave)
                        .ToList();
            if (!CheckViewModelDevicesParametersAny(list, 4096, DevicesTsCountError))
                return false;
            foreach (ParameterAddress parameter in listDevice)
            {
                // A group not found in the groups list gives IndexOf -1 and is reported before the
                // IsTs test reads the group.
                if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) < 0)
                {
                    CheckResult = string.Format("{0} {1}:{2}", parameter.ParentDevice.Name,
                        parameter.AddressName, DeviceTsGroupError);
                    return false;
                }
                if (!parameter.Group.IsTs)
                {
                    CheckResult = string.Format("{0} {1}:{2} - {3}", parameter.ParentDevice.Name,
                        parameter.AddressName,
                        DeviceTsGroupError, parameter.Group.GroupType.ShortDescription);
                    return false;
                }
            }

            // Only ListDevices is scanned here, so reserve devices' own parameter lists are not
            // checked.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    List<ParameterAddress> listNumericTs = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                    foreach (ParameterAddress parameter in listNumericTs)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", parameter.ParentDevice.Name,
                                parameter.AddressName, DeviceTsGroupError);
                            return false;
                        }
                        if (!parameter.Group.IsTs)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", parameter.ParentDevice.Name,
                                parameter.AddressName,
                                DeviceTsGroupError, parameter.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors the TS check for TI, with a limit of 8192. Here the group must be found in the
        /// list and must not be a TS group.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTi()
        {
            var list = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            var listDevice = list
                        .Where(p => p.ParentDevice.Type != DevicesTypeEnum.Iec101Slave)
                        .ToList();
            if (!CheckViewModelDevicesParametersAny(list, 8192, DevicesTiCountError))
                return false;
            foreach (ParameterAddress parameter in listDevice)
            {
                if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) < 0)
                {
                    CheckResult = string.Format("{0} {1}:{2}", parameter.ParentDevice.Name,
                        parameter.AddressName, DeviceTiGroupError);
                    return false;
                }
                // The reverse of the TS rule: a TI parameter placed in a group with IsTs set is
                // rejected, and the group type's short description is shown.
                if (parameter.Group.IsTs)
                {
                    CheckResult = string.Format("{0} {1}:{2} - {3}", parameter.ParentDevice.Name,
                        parameter.AddressName,
                        DeviceTiGroupError, parameter.Group.GroupType.ShortDescription);
                    return false;
                }
            }

            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.IsNumericDevice)
                {
                    List<ParameterAddress> listNumericTi = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
                    foreach (ParameterAddress parameter in listNumericTi)
                    {
                        if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) < 0)
                        {
                            CheckResult = string.Format("{0} {1}:{2}", parameter.ParentDevice.Name,
                                parameter.AddressName, DeviceTiGroupError);
                            return false;
                        }
                        if (parameter.Group.IsTs)
                        {
                            CheckResult = string.Format("{0} {1}:{2} - {3}", parameter.ParentDevice.Name,
                                parameter.AddressName,
                                DeviceTiGroupError, parameter.Group.GroupType.ShortDescription);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the count and main-table address limits apply, here 1024, with no group rules.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTsOprosa()
        {
            List<ParameterAddress> list = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTsOprosa).ToList();
            if (!CheckViewModelDevicesParametersAny(list, 1024, DevicesTsOprosaCountError))
                return false;
            return true;
        }

        /// <summary>
        /// Requires at least one parameter that is not flagged IsTsOprosa. It then limits TU
        /// parameters to 2048, and their address in table tableIndex must be below 2048 unless it
        /// is 0xffff. Unlike the shared helper, this indexes AddressesRtu[tableIndex] directly, so
        /// every TU parameter needs an entry for each table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTuSpesific(Encs3mV2ViewModel viewModel, byte tableIndex)
        {
            List<ParameterAddress> list = viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => !p.IsTsOprosa).ToList();
            if (list.Count == 0)
            {
                CheckResult = string.Format(PeldeZa.Properties.Localization.IedParametersCountError_MustHaveAtLeastOneParameter,
                    DevicesParametersCountError, list.Count);

                return false;
            }
            list = viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => (p.ParameterType == ParameterTypeEnum.Tu)).ToList();
            var listUncorrect = list
                .Where(p => p.AddressesRtu[tableIndex] != 0xffff)
                .Where(p => p.AddressesRtu[tableIndex] >= 2048).ToList();

            if (list.Count > 2048)
            {
                CheckResult = string.Format("{0} - {1} ({2} {3})", DevicesTuCountError,
                    list.Count.ToString(), PeldeZa.Properties.Localization.mustNotExceed, 2048);
                return false;
            }
            if (listUncorrect.Count > 0)
            {
                // The message includes the table index and the address found there. For example,
                // table 1 holding 2050 reads "... - 1:2050 (<must be less> 2048)".
                CheckResult = string.Format("{0} {1}:{2} - {3}:{4} ({5} {6})", listUncorrect[0].ParentDevice.Name,
                        listUncorrect[0].AddressName, DeviceTuAddressError, tableIndex,
                        listUncorrect[0].AddressesRtu[tableIndex],
                    PeldeZa.Properties.Localization.MustBeLess, 2048);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the TU check once per address table reported by GetListAddressTable, stopping at
        /// the first failing table.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu(Encs3mV2ViewModel viewModel)
        {
            for (byte i = 0; i < Encs3mV2Features.GetListAddressTable(viewModel).Count; i++)
            {
                if (!CheckViewModelDevicesParametersTuSpesific(viewModel, i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// After the per-table TU checks, repeats the requirement of at least one parameter not
        /// flagged IsTsOprosa. This only fails if the per-table checks were overridden, since they
        /// already enforce it.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersTu()
        {
            if (!CheckViewModelDevicesParametersTu(_viewModel))
                return false;

            List<ParameterAddress> list = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => !p.IsTsOprosa).ToList();
            if (list.Count == 0)
            {
                CheckResult = string.Format(PeldeZa.Properties.Localization.IedParametersCountError_MustHaveAtLeastOneParameter,
                    DevicesParametersCountError, list.Count);
                return false;
            }

            return true;
        }

        /// <summary>
        /// For one channel, takes each parameter's address on that channel. It keeps those that are
        /// enabled and not IsAddressDisable, groups them by BaseAddress, and returns the groups
        /// with more than one member. The query is deferred, so ChannelAddresses is indexed only
        /// when the caller enumerates it.
        /// </summary>
        public virtual IEnumerable<IGrouping<uint, ChannelAddress>> CheckViewModelDevicesParametersGetListDoubleChannelsAdresses
            (List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            IEnumerable<IGrouping<uint, ChannelAddress>> listDoubles =
                    ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                    .Where(p=>p.Enable)
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.BaseAddress)
                    .Where(g => g.Count() > 1);
            return listDoubles;
        }

        /// <summary>
        /// Same as the previous method except that the Enable flag is not tested, so disabled
        /// entries still count as duplicates unless marked IsAddressDisable.
        /// </summary>
        public virtual IEnumerable<IGrouping<uint, ChannelAddress>>
            CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu
            (List<ParameterAddress> ListDoubleParameters, int channelIndex)
        {
            IEnumerable<IGrouping<uint, ChannelAddress>> listDoubles =
                ListDoubleParameters.Select(p => p.ChannelAddresses[channelIndex])
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.BaseAddress)
                    .Where(g => g.Count() > 1);
            return listDoubles;
        }

        /// <summary>
        /// TS, TI and TsOprosa parameters share one address space per channel, so a clash between
        /// different kinds is also reported. For example, a TS at base 5 and a TI at base 5 on the
        /// same channel fail, naming the channel and both device/parameter pairs. Parameters with
        /// main address 0xffff take no part.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleAny()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => (p.IsTs || p.IsTi || p.IsTsOprosa))
                .Where(p => p.AddressesRtu[0] != 0xffff)
                .ToList();
            for (int channelIndex = 0;
                channelIndex < _viewModel.ChannelsSetting.Channels.Count;
                channelIndex++)
            {
                var listDoubles = CheckViewModelDevicesParametersGetListDoubleChannelsAdresses(ListDoubleParameters, channelIndex);
                foreach (var g in listDoubles)
                {
                    List<ChannelAddress> list = g.ToList();
                    if (list.Count > 1)
                    {
                        CheckResult = string.Format(PeldeZa.Properties.Localization.AddressEqualToTheAddress,
                            list[0].ChannelName, list[0].ParentParameter.ParentDevice.Name,
                            list[0].ParentParameter.AddressName, list[1].ParentParameter.ParentDevice.Name,
                            list[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// TU parameters are checked in their own address space per channel. A TU sharing a base
        /// address with a TS does not fail here.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleTu()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsTu)
                .Where(p => p.AddressesRtu[0] != 0xffff)
                .ToList();
            for (int channelIndex = 0;
                channelIndex < _viewModel.ChannelsSetting.Channels.Count;
                channelIndex++)
            {
                var listDoubles = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, channelIndex);
                foreach (var g in listDoubles)
                {
                    List<ChannelAddress> list = g.ToList();
                    if (list.Count > 1)
                    {
                        CheckResult = string.Format(PeldeZa.Properties.Localization.AddressEqualToTheAddress,
                            list[0].ChannelName, list[0].ParentParameter.ParentDevice.Name,
                            list[0].ParentParameter.AddressName, list[1].ParentParameter.ParentDevice.Name,
                            list[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// SP parameters form a third separate address space and reuse the TU grouping, so their
        /// Enable flag is ignored as well.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersDoubleSp()
        {
            List<ParameterAddress> ListDoubleParameters = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.IsSp)
                .Where(p => p.AddressesRtu[0] != 0xffff)
                .ToList();
            for (int channelIndex = 0;
                channelIndex < _viewModel.ChannelsSetting.Channels.Count;
                channelIndex++)
            {
                var listDoubles = CheckViewModelDevicesParametersGetListDoubleChannelsAdressesTu(ListDoubleParameters, channelIndex);
                foreach (var g in listDoubles)
                {
                    List<ChannelAddress> list = g.ToList();
                    if (list.Count > 1)
                    {
                        CheckResult = string.Format(PeldeZa.Properties.Localization.AddressEqualToTheAddress,
                            list[0].ChannelName, list[0].ParentParameter.ParentDevice.Name,
                            list[0].ParentParameter.AddressName, list[1].ParentParameter.ParentDevice.Name,
                            list[1].ParentParameter.AddressName);
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Runs the three address spaces in the order TS/TI/TsOprosa, TU, SP. The first duplicate
        /// found ends the check.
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

        /// <summary>
        /// Collects parameters other than TU, on devices other than Iec101Slave, that are disabled,
        /// and those that are enabled but have main address 0xffff. The prompt appears only when at
        /// least one disabled parameter exists. The 0xffff entries are then added to its text but
        /// never raise it by themselves. A No answer cancels, and a Yes answer passes.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersNotEnable()
        {
            List<ParameterAddress> listNoEnableTs = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => (p.ParameterType != ParameterTypeEnum.Tu))
                .Where(p => !(p.Enable))
                .Where(p => (p.ParentDevice.Type != DevicesTypeEnum.Iec101Slave))
                .ToList();
            List<ParameterAddress> listUncorrectNull = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => (p.ParameterType != ParameterTypeEnum.Tu))
                .Where(p => (p.Enable))
                .Where(p => (p.ParentDevice.Type != DevicesTypeEnum.Iec101Slave))
                .Where(p => p.AddressesRtu[0] == 0xffff)
                .ToList();

            if (listNoEnableTs.Count > 0)
            {
                string message = string.Empty;

                foreach (ParameterAddress parameter in listNoEnableTs)
                {
                    message += string.Format("{0} {1}; ", parameter.ParentDevice.Name, parameter.AddressName);
                }
                foreach (ParameterAddress parameter in listUncorrectNull)
                {
                    message += string.Format("{0} {1}; ", parameter.ParentDevice.Name, parameter.AddressName);
                }

                string text = string.Format("({0}) {1}", message, PeldeZa.Properties.Localization.InvalidParametersAttention);
                System.Windows.Forms.DialogResult result =
                    System.Windows.Forms.MessageBox.Show(text, PeldeZa.Properties.Localization.Attention, System.Windows.Forms.MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    CheckResult = PeldeZa.Properties.Localization.SettingsCheckCanceled;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Order matters for which error the user sees: TS, then TI, then TsOprosa, then TU.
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
        /// Only ListDevices entries are routed by type to the IEC 101 or general chain. Reserve
        /// devices are checked only by CheckViewModelDevicesReserving.
        /// </summary>
        public virtual bool CheckViewModelDevicesSpesific()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.Type == DevicesTypeEnum.Iec101Slave)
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
        /// Applies only when neither the reserve device nor its main device has DisablePoll set.
        /// The pair must then differ in port, or in device address, or, on a port with EnumIndex 0,
        /// in IP. ReserveDevice must not be null. For example, two polled devices on the same port
        /// and address differ only by IP, which passes only when the port's EnumIndex is 0.
        /// </summary>
        public virtual bool CheckViewModelDeviceReserving(Device device)
        {
            if (!device.DisablePoll && !device.ReserveDevice.DisablePoll)
            {
                // Ports are compared with !=, so any difference this operator reports is enough to
                // pass.
                if (device.Port != device.ReserveDevice.Port)
                {
                    return true;
                }
                if (device.DeviceAddress != device.ReserveDevice.DeviceAddress)
                {
                    return true;
                }
                // The IP comparison is reached only when port and address are equal, and it counts
                // only for a port with EnumIndex 0.
                if (device.Port.EnumIndex == 0 && device.IP.IPstring != device.ReserveDevice.IP.IPstring)
                {
                    return true;
                }
                CheckResult = string.Format("{0} ({1})", PeldeZa.Properties.Localization.EqualReservingAndReservedIedSettingsError,
                    device.ReserveDevice.Name);
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDevicesReserving()
        {
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                if (!CheckViewModelDeviceReserving(device))
                    return false;
            }

            return true;
        }

        #endregion

        #region Check Devices

        /// <summary>
        /// Order: total count, per-device settings, parameter counts and groups, then reserve
        /// pairs.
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

        #endregion

        #endregion

        #region Check IEC61850

        /// <summary>
        /// Both the IED name and the access point name must be non-empty; the IED name is tested
        /// first.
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
        /// Logical device names must be unique. Only the first duplicated name found is reported.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Model()
        {
            var list = _viewModel.Iec61850Model.Model.ListLogicalDevices
                .GroupBy(x => x.Name)
                .Where(g => g.Count() > 1)
                .ToList();
            foreach (var name in list)
            {
                CheckResult = "IEC61850 Model - duplicate LD Name (" + name.FirstOrDefault().Name + ")";
                return false;
            }
            return true;
        }
        /// <summary>
        /// A GOOSE publisher needs both a logical device and a data set; the logical device is
        /// tested first.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850GoosePublisher(GoosePublisher goosePublisher)
        {
            if (goosePublisher.Ld == null)
            {
                CheckResult = string.Format("{0} - {1}" , goosePublisher.Name , PeldeZa.Properties.Localization.MustBeSet_LogicalDevice);
                return false;
            }
            if (goosePublisher.DataSet == null)
            {
                CheckResult = string.Format("{0} - {1}", goosePublisher.Name, PeldeZa.Properties.Localization.MustBeSet_DataSet);
                return false;
            }
            return true;
        }
        public virtual bool CheckViewModel_Iec61850GoosePublishers()
        {
            foreach (GoosePublisher goosePublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                if (!CheckViewModel_Iec61850GoosePublisher(goosePublisher))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as for GOOSE publishers: the logical device and then the data set must be set.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Report(Report report)
        {
            if (report.Ld == null)
            {
                CheckResult = string.Format("{0} - {1}", report.Name, PeldeZa.Properties.Localization.MustBeSet_LogicalDevice);
                return false;
            }
            if (report.DataSet == null)
            {
                CheckResult = string.Format("{0} - {1}", report.Name, PeldeZa.Properties.Localization.MustBeSet_DataSet);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks reports in list order and stops at the first incomplete one.
        /// </summary>
        public virtual bool CheckViewModel_Iec61850Reports()
        {
            foreach (Report report in _viewModel.Iec61850Model.Reports.ListReports)
            {
                if (!CheckViewModel_Iec61850Report(report))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without writing CheckResult when IEC 61850 is not activated. It returns
        /// true when activated but with no model. Otherwise it checks the common names, LD name
        /// uniqueness, reports, then GOOSE publishers.
        /// </summary>
        public virtual bool CheckViewModelIec61850()
        {
            if (!_viewModel.IsActivateIec61850)
                return false;

            if (_viewModel.Iec61850Model == null)
                return true;

            if (!CheckViewModel_Iec61850Common())
                return false;

            if (!CheckViewModel_Iec61850Model())
                return false;

            if (!CheckViewModel_Iec61850Reports())
                return false;

            if (!CheckViewModel_Iec61850GoosePublishers())
                return false;

            return true;
        }

        #endregion
    }
}
