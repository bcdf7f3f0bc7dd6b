/*
 * Validates an EnkmV2 view model and returns either a localized error, headed by the failing
 * section, or CheckResult when every check passes. CheckViewModel stores the view model in
 * _viewModel, which every other check reads, so the bool checks depend on that call coming first.
 * Each failing check writes its message into the shared CheckResult and returns false. The callers
 * chain the checks with early returns, so only the first failure is reported. Every step is
 * virtual, so a derived checker can replace one rule without rebuilding the chain.
 */
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using System;
using System.Linq;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    public class EnkmV2V02Checker: EnkmV2Checker
    {
        /// <summary>
        /// Set only by CheckViewModel; until that call it is null, and calling any bool check
        /// directly throws NullReferenceException.
        /// </summary>
        protected EnkmV2ViewModel _viewModel;

        /// <summary>
        /// These public, writable message prefixes are built from the localized strings when the
        /// checker is constructed, and each one opens the matching CheckResult message.
        /// </summary>
        public string DevicesCountError = Properties.Localization.InvalidNumberOfIeds;
        public string GroupsCountError = Properties.Localization.InvalidGroupsCount;
        public string GroupParametersCountError = Properties.Localization.InvalidGroupParameter;
        /// <summary>
        /// The combined prefixes read as value, setting and algorithm joined by " - ".
        /// </summary>
        public string GroupAdaptiveAlgorithmDeltaAbsoluteError = Properties.Localization.InvalidValue + " - " + Properties.Localization.Aperture + " - " + Properties.Localization.AbsoluteSporadicAlgorithm;
        public string GroupAdaptiveAlgorithmDeltaRelativeError = Properties.Localization.InvalidValue + " - " + Properties.Localization.Aperture + " - " + Properties.Localization.RelativeSporadicAlgorithm;
        public string GroupAdaptiveAlgorithmLimitBoundsError = Properties.Localization.InvalidValue + " - " + Properties.Localization.Bounds + " - " + Properties.Localization.LimitSporadicAlgorithm;
        public string GrouPeriodicAlgorithmTimeTransmitError = Properties.Localization.InvalidValue + " - " + Properties.Localization.Period + " - " + Properties.Localization.PeriodicAlgorithm;
        public string ChannelAddressError = Properties.Localization.InvalidChannelLevelAddress;

        #region Public methods

        /// <summary>
        /// Checks run only when IEC 104 is enabled, in the order groups, channels, devices; the
        /// first failure stops them, and on success CheckResult is returned empty.
        /// </summary>
        public override string CheckViewModel(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // When IEC 104 is disabled no check runs, and CheckResult is returned as it stands.
            if (_viewModel.Ethernet.Iec104Settings.Enable == true)
            {
                if (!CheckViewModelGroups())
                {
                    // The section heading, a full stop and a line break come before the detail, so
                    // the message shows the section on one line and the cause on the next.
                    return Properties.Localization.ErrorGroupsSettings + ".\r\n" + CheckResult;
                }
                if (!CheckViewModelChannels())
                {
                    return Properties.Localization.ErrorChannelsSettings + ".\r\n" + CheckResult;
                }
                if (!CheckViewModelDevices())
                {
                    return Properties.Localization.ErrorIedsSettings + ".\r\n" + CheckResult;
                }
            }
            return CheckResult;
        }

        public virtual bool CheckViewModelDevicesCount()
        {
            // No devices at all fails, and the message shows the count 0.
            if (_viewModel.Devices.ListDevices.Count == 0)
            {
                CheckResult = String.Format("{0} - {1} ({2})", (DevicesCountError), (_viewModel.Devices.ListDevices.Count.ToString()), Properties.Localization.ValueMustBeGreater ?? "");
                return false;
            }
            // Limit is per port: at most 32 devices on one port. The message shows the total
            // count, not that port's count.
            foreach (var port in _viewModel.Ports.ListPorts)
            {
                // For example, two ports with 20 devices each pass, while 33 devices on one port
                // fail. Devices whose port is not in ListPorts are not counted for any port.
                if (_viewModel.Devices.ListDevices.Where(d => d.Port == port).ToList().Count > 32)
                {
                    CheckResult = String.Format("{0} - {1} ({2} {3})", DevicesCountError, _viewModel.Devices.ListDevices.Count.ToString(), Properties.Localization.ValueShouldNotBeMoreThan, 32.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps the count check so that a derived checker can add further device rules after it.
        /// </summary>
        public virtual bool CheckViewModelDevices()
        {
            if (!CheckViewModelDevicesCount())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Allowed range is 1 to 62 groups.
        /// </summary>
        public virtual bool CheckViewModelGroupsCount()
        {
            if (_viewModel.Groups.ListGroups.Count == 0)
            {
                CheckResult = String.Format("{0} - {1} ({2})", (GroupsCountError), (_viewModel.Groups.ListGroups.Count.ToString()), Properties.Localization.ValueMustBeGreater ?? "");
                return false;
            }
            else if (_viewModel.Groups.ListGroups.Count > 62)
            {
                // For example, 63 groups gives a message with the count 63 followed by the limit
                // 62.
                CheckResult = String.Format("{0} - {1} ({2} {3})", GroupsCountError, _viewModel.Groups.ListGroups.Count.ToString(), Properties.Localization.ValueShouldNotBeMoreThan, 62.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each group needs 1 to 512 parameters counted over all devices, and 1920 at most in
        /// total; for example, 4 groups of 500 pass each check but total 2000 and fail.
        /// </summary>
        public virtual bool CheckViewModelGroupsParametersCount()
        {
            int totalCount = 0;

            foreach (Group group in _viewModel.Groups.ListGroups)
            {
                    int count = 0;
                    foreach (var device in _viewModel.Devices.ListDevices)
                    {
                        // A parameter counts toward a group only when its Group equals this group.
                        // Parameters whose group is not in ListGroups are counted nowhere.
                        count += device.Parameters.Where(p => p.Group == group).ToList().Count;
                    }
                    totalCount += count;
                    // An empty group fails here before any later group is counted, so the total
                    // limit is reached only when every group has passed its own limits.
                    if (count == 0)
                    {
                        CheckResult = String.Format("{0} - {1} ({2})", (GroupParametersCountError), (count.ToString()), Properties.Localization.ValueMustBeGreater ?? "");
                        return false;
                    }
                    else if (count > 512)
                    {
                        CheckResult = String.Format("{0} - {1} ({2} {3})", GroupParametersCountError, (count.ToString()), Properties.Localization.ValueShouldNotBeMoreThan, 512);
                        return false;
                    }
            }
            if (totalCount > 1920)
            {
                // The UInt16 cast changes only the boxed argument type; the message still prints
                // 1920.
                CheckResult = String.Format("{0} - {1} ({2} {3})", GroupParametersCountError, totalCount.ToString(), Properties.Localization.ValueShouldNotBeMoreThan, (UInt16)(1920));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rules: the absolute aperture is not 0, the relative aperture is at most 255, and the
        /// upper bound is at least 2 above the lower; for example, 10 and 12 pass while 10 and 11
        /// fail.
        /// </summary>
        public virtual bool CheckViewModelGroupAlgorithmAdaptive(Group group)
        {
            if (group.AdaptiveAlgoritm.DeltaAbsolut == 0)
            {
                CheckResult = String.Format("{0}: {1} - {2} ({3})", group.Name, GroupAdaptiveAlgorithmDeltaAbsoluteError, group.AdaptiveAlgoritm.DeltaAbsolut, Properties.Localization.ValueMustBeGreater + " 0");
                return false;
            }

            // The limit 255 equals byte.MaxValue, which the message prints as the maximum.
            if (group.AdaptiveAlgoritm.DeltaRelative > 255)
            {
                CheckResult = String.Format("{0}: {1} - {2} ({3} {4})", group.Name, GroupAdaptiveAlgorithmDeltaRelativeError, group.AdaptiveAlgoritm.DeltaRelative, Properties.Localization.ValueMustNotExceed ?? "", byte.MaxValue);
                return false;
            }

            // The equal or reversed case gets its own message before the gap check.
            if (group.AdaptiveAlgoritm.UpperBound <= group.AdaptiveAlgoritm.LowerBound)
            {
                CheckResult = String.Format("{0}: {1} - {2} ({3} <= {4})", group.Name, GroupAdaptiveAlgorithmLimitBoundsError, Properties.Localization.TheUpperBoundDoesNotExceedTheLowerBound ?? "", group.AdaptiveAlgoritm.UpperBound, group.AdaptiveAlgoritm.LowerBound);
                return false;
            }
            if (group.AdaptiveAlgoritm.UpperBound - group.AdaptiveAlgoritm.LowerBound < 2)
            {
                // For upper 11 and lower 10, the message ends with "(11 - 10 < 2)".
                CheckResult = String.Format("{0}: {1} - {2} ({3} - {4} < 2)", group.Name, GroupAdaptiveAlgorithmLimitBoundsError, Properties.Localization.BoundDifferenceIsTooSmall ?? "", group.AdaptiveAlgoritm.UpperBound, group.AdaptiveAlgoritm.LowerBound);
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelGroupAlgorithmPeriodic(Group group)
        {
            // A transmit period of 0 is rejected, and the message shows the value with the
            // "greater than 0" hint.
            if (group.PeriodicAlgoritm.TimeTransmit == 0)
            {
                CheckResult = String.Format("{0}: {1} - {2} ({3})", group.Name, GrouPeriodicAlgorithmTimeTransmitError, group.PeriodicAlgoritm.TimeTransmit, Properties.Localization.ValueMustBeGreater + " 0");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The adaptive rules run before the periodic rule, so a group that breaks both reports
        /// only the adaptive error.
        /// </summary>
        public virtual bool CheckViewModelGroupAlgorithms(Group group)
        {
            if (!CheckViewModelGroupAlgorithmAdaptive(group))
            {
                return false;
            }
            if (!CheckViewModelGroupAlgorithmPeriodic(group))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wraps the algorithm checks so that a derived checker can add other per-group rules.
        /// </summary>
        public virtual bool CheckViewModelGroup(Group group)
        {
            if (!CheckViewModelGroupAlgorithms(group))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts are checked before any single group, so the per-group messages assume valid
        /// totals.
        /// </summary>
        public virtual bool CheckViewModelGroups()
        {
            if (!CheckViewModelGroupsCount())
            {
                return false;
            }
            if (!CheckViewModelGroupsParametersCount())
            {
                return false;
            }
            // Groups are checked in list order, so the first failing group gives its name to the
            // message.
            foreach (Group group in _viewModel.Groups.ListGroups)
            {
                if (!CheckViewModelGroup(group))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An ASDU address of 0 is rejected.
        /// </summary>
        public virtual bool CheckViewModelChannelAddress(Channel channel)
        {
            // The message shows the rejected value and the localized "cannot be zero" text.
            if (channel.AsduAddress == 0)
            {
                CheckResult = String.Format("{0} - {1} ({2})", ChannelAddressError, channel.AsduAddress, Properties.Localization.CanNotBeEqualToZero);
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelChannel(Channel channel)
        {
            if (!CheckViewModelChannelAddress(channel))
            {
                return false;
            }
            return true;
        }

        public virtual bool CheckViewModelChannels()
        {
            // Channels are checked in list order, and an empty channel list passes.
            foreach (Channel channel in _viewModel.Channels.ListChannels)
            {
                if (!CheckViewModelChannel(channel))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
