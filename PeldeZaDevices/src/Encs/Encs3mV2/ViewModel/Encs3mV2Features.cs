/*
 * Decides, from the firmware version held in the view model's deviceInfo and from each channel's
 * or polled device's protocol, which channel and device settings the editor shows, and converts
 * the receive timeout between its stored byte and the displayed number. Most features are built as
 * a chain: a ForDevice check compares ver_proshivka, ver_microprogramms and subver_microprogramms
 * with a threshold, an Availability check adds a per-row protocol test, a VisibilityHeader check
 * scans ChannelsSetting.Channels for any row that passes, and a Visibility method combines the two
 * into a WPF Visibility. A failing header collapses the feature, while a single row that fails
 * only its own test gets Hidden, which keeps its layout space. The methods keep no fields and
 * assign nothing to the view model. The timeout converters use one MODBUS-over-TCP test to choose
 * between a 200-step scale and a byte-wide 2-step scale.
 */
using System;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public static partial class Encs3mV2Features
    {
        /// <summary>
        /// Three-way result for the common channel settings: Collapsed when the header-level check
        /// rejects the whole feature, Visible when this row's protocol passes, and Hidden
        /// otherwise, so a row without the setting still reserves its space while other rows show
        /// it.
        /// </summary>
        public static Visibility ChannelCommonSettingsVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // The header check comes first, so a feature absent for the whole device is collapsed
            // even if the row test alone would pass.
            if (!ChannelCommonSettingsAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelCommonSettingsAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }
        
        #region ChannelDisableBackgroundQuality

        // Для устройства
        public static bool ChannelDisableBackgroundQualityAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // The firmware test reads as ver_proshivka above 3, or exactly 3 with
            // ver_microprogramms at least 10 and subver_microprogramms at least 5, because &&
            // binds tighter than ||. Each part is compared on its own rather than as one ordered
            // version, so 3.10.5 and 4.0.0 pass, while 3.11.2 fails because its subversion 2 is
            // below 5.
            var version = viewModel.deviceInfo.version;
            
            // Отключить фоновый опрос дискретов
            if ((version.ver_proshivka > 3) ||
                (version.ver_proshivka == 3) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelDisableBackgroundQualityAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Gated by ChannelModbusLongSendAvailabilityForDevice, which uses the same 3.10.5
            // threshold as this feature's device check, so both give the same answer for any
            // version. After that a row passes only when its protocol's SeqIndex is 0.
            if (!ChannelModbusLongSendAvailabilityForDevice(viewModel))
                return false;
                
            // A channel with no protocol chosen never offers this setting, and the index is not
            // read on null, so the header scan can pass such rows in without a
            // NullReferenceException.
            if (protocol == null)
                return false;

            // MODBUS
            if (protocol.SeqIndex == 0)
            {
                return true;
            }

            return false;
        }

        // Для заголовка
        public static bool ChannelDisableBackgroundQualityVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Header scan: returns true at the first channel whose protocol passes the row test,
            // and false when no channel passes or the channel list is empty. Rows with a null
            // protocol count as not passing.
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                if (ChannelDisableBackgroundQualityAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collapsed when no channel at all has the option, so the column disappears; otherwise
        /// Visible for rows whose protocol passes and Hidden for the rest. Each call rescans every
        /// channel through the header check, so showing n rows costs up to about n times n row
        /// tests.
        /// </summary>
        public static Visibility ChannelDisableBackgroundQualityVisibility(
            Encs3mV2ViewModel viewModel, 
            EnumDescriptor protocol)
        {
            if (!ChannelDisableBackgroundQualityVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelDisableBackgroundQualityAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
            
        }
        #endregion

        #region ChannelDisableOnSlaveMode

        // Для устройства
        public static bool ChannelDisableOnSlaveModeAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // This threshold ignores subver_microprogramms: firmware above 23, or 23 with
            // microprogram 11 or more. So 23.11.0 passes, 23.10.9 fails and 24.0.0 passes.
            var version = viewModel.deviceInfo.version;
            
            // Отключить опрос при обращении к любому из дискретов
            if ((version.ver_proshivka > 23) ||
                (version.ver_proshivka == 23) &&
                (version.ver_microprogramms >= 11))
            {
                return true;
            }
            return false;
        }
        
        // Для заголовка
        public static Visibility ChannelDisableOnSlaveModeVisibility(
            Encs3mV2ViewModel viewModel)
        {
            // This feature has no per-channel test, so it only switches between Visible and
            // Collapsed by firmware version.
            if (ChannelDisableOnSlaveModeAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }
        #endregion

        #region ChannelCutTime

        // Для устройства
        public static
        bool ChannelCutTimeAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 5.10.6 with each part compared separately: 5.10.6 and 6.0.0 pass, while
            // 5.12.3 fails because its subversion 3 is below 6.
            var version = viewModel.deviceInfo.version;
            
            // Передавать длинные пакеты
            if ((version.ver_proshivka > 5) ||
                (version.ver_proshivka == 5) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 6))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelCutTimeAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Device check first; on older firmware every row is rejected whatever its protocol.
            if (!ChannelCutTimeAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;

            // The row test is an exclusion list: SeqIndex 1, 2 and 3 are rejected.
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // Every other index passes, including 0 and any value above 3.
            return true;
        }

        // Для заголовка
        public static bool ChannelCutTimeVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Same header scan as the other features: the first passing channel gives true, an
            // empty list or all-failing rows give false.
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                if (ChannelCutTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelCutTimeVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed if no channel supports cutting time; otherwise Visible or Hidden by this
            // row's protocol.
            if (!ChannelCutTimeVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelCutTimeAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }
        #endregion

        #region ChannelSelectAdrOutTable

        // Для устройства
        public static bool ChannelSelectAdrOutTableAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 7.11.0: 7.11.3 and 8.0.0 pass, 7.10.9 fails because its microprogram is
            // below 11.
            var version = viewModel.deviceInfo.version;
            
            // Подготовить пакет для выдачи по списку адресов
            if ((version.ver_proshivka > 7) ||
                (version.ver_proshivka == 7) &&
                (version.ver_microprogramms >= 11) &&
                (version.subver_microprogramms >= 0))
            {
                return true;
            }
            return false;
        }

        public static bool ChannelSelectAdrOutTableAvailability(Encs3mV2ViewModel viewModel)
        {
            // This row test takes no protocol, so it gives the same answer for every channel and
            // reduces to the device check.
            var version = viewModel.deviceInfo.version;
            
            if (!ChannelSelectAdrOutTableAvailabilityForDevice(viewModel))
                return false;
                
            return true;
        }

        // Для заголовка
        public static bool ChannelSelectAdrOutTableVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            // The loop does not look at the channel it visits, so it returns true on the first
            // pass when the device check holds, and false when the check fails or there are no
            // channels at all.
            foreach (var channel in channels)
            {
                if (ChannelSelectAdrOutTableAvailability(viewModel))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelSelectAdrOutTableVisibility(
            Encs3mV2ViewModel viewModel)
        {
            // Collapsed with no channels or on older firmware; otherwise the row check repeats the
            // device check and the row is Visible.
            if (!ChannelSelectAdrOutTableVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelSelectAdrOutTableAvailability(viewModel))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }
        
        /// <summary>
        /// The address type field depends on two things: the device check for list address tables,
        /// then whether an output address table is selected for this channel.
        /// </summary>
        public static Visibility ChannelAddressTypeVisibility(
            Encs3mV2ViewModel viewModel, byte SelectAdrOutTable)
        {
            if (!ListAddressTableAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            else
            {
                // Any nonzero SelectAdrOutTable collapses the field, so 0 shows it while 1 or 5
                // hide it; this uses Collapsed rather than Hidden, so the field gives up its
                // space.
                return SelectAdrOutTable > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        #endregion

        #region ChannelEnableAvr

        // Для устройства
        public static bool ChannelEnableAvrAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Same 3.10.5 threshold as the other features at this level: 3.10.5 passes, 3.9.9
            // fails.
            var version = viewModel.deviceInfo.version;
            
            // Порт может быть основным в режиме asdu
            if ((version.ver_proshivka > 3) ||
                (version.ver_proshivka == 3) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelEnableAvrAvailability(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            if (!ChannelEnableAvrAvailabilityForDevice(viewModel))
                return false;
			
            // On supported firmware the option exists only when the polled device list holds at
            // least one device of type Avr; the filtered list is built just to count matches.
            var devAvr = viewModel.Devices.ListDevices
                      .Where(d => d.Type == TypePollingDeviceEnum.Avr)
                      .ToList();
            
            if (devAvr.Count > 0)
            {
                return true;
            }
            return false;
        }

        // Для заголовка
        public static bool ChannelEnableAvrVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            // The loop ignores the channel, so the result equals the row check whenever at least
            // one channel exists, and is false for an empty channel list.
            foreach (var channel in channels)
            {
                if (ChannelEnableAvrAvailability(viewModel))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableAvrVisibility(Encs3mV2ViewModel viewModel)
        {
            // With at least one channel the header and row checks agree, so the outcome is Visible
            // when an Avr device exists on supported firmware and Collapsed otherwise.
            if (!ChannelEnableAvrVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableAvrAvailability(viewModel))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelModbusLongSend

        // Для устройства
        public static bool ChannelModbusLongSendAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 3.10.5, compared part by part as in the other device checks.
            var version = viewModel.deviceInfo.version;
            
            // Разрешить слать пакеты более 254 байт     
            if ((version.ver_proshivka > 3) ||
                (version.ver_proshivka == 3) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelModbusLongSendAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Device check first, then a null protocol is rejected before its index is read, then
            // only SeqIndex 1 passes.
            if (!ChannelModbusLongSendAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;
            
            // MODBUS
            if (protocol.SeqIndex == 1)
            {
                return true;
            }
            return false;
        }

        // Для заголовка
        public static bool ChannelModbusLongSendVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Header scan: true on the first channel whose protocol has SeqIndex 1 on supported
            // firmware; false for an empty list.
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                if (ChannelModbusLongSendAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelModbusLongSendVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed when no channel qualifies, else Visible for qualifying rows and Hidden for
            // the rest.
            if (!ChannelModbusLongSendVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelModbusLongSendAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }
        #endregion

        #region ChannelEnableSynhTime

        /// <summary>
        /// No firmware gate: only the protocol decides. A null protocol gives false, SeqIndex 1, 2
        /// and 3 give false, and any other index gives true.
        /// </summary>
        public static bool ChannelEnableSynhTimeAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            if (protocol == null)
                return false;
            
            // Синхронизация времени по протоколу МЭК
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            // Синхронизация времени по протоколу МЭК
            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            // Синхронизация времени по протоколу МЭК
            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // Reached for SeqIndex 0 and for any index above 3.
            return true;
        }

        // Для заголовка
        public static bool ChannelEnableSynhTimeVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;        
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // True as soon as one channel has a protocol outside indexes 1 to 3; false for an
                // empty list or when all rows are null or excluded.
                if (ChannelEnableSynhTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableSynhTimeVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed when no channel can synchronise time, otherwise Visible or Hidden per row.
            if (!ChannelEnableSynhTimeVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableSynhTimeAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelEnableDirectTu

        // Для устройства
        public static bool ChannelEnableDirectTuAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 3.10.5; for example 3.10.4 fails on the subversion while 4.2.0 passes.
            var version = viewModel.deviceInfo.version;
            
            // Прямое ТУ без ОС
            if ((version.ver_proshivka > 3) ||
                (version.ver_proshivka == 3) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelEnableDirectTuAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Direct control is offered only on supported firmware and only for rows whose
            // protocol has SeqIndex 0; a null protocol is rejected before the index is read.
            if (!ChannelEnableDirectTuAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;

            if (protocol.SeqIndex == 0)
            {
                return true;
            }
            return false;
        }

        // Для заголовка
        public static bool ChannelEnableDirectTuVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            // Header scan: true when any channel has SeqIndex 0 on supported firmware.
            foreach (var channel in channels)
            {
                if (ChannelEnableDirectTuAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableDirectTuVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed when no channel qualifies; otherwise Visible or Hidden per row.
            if (!ChannelEnableDirectTuVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableDirectTuAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelEnableProgramming

        // Для устройства
        public static bool ChannelEnableProgrammingAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // No firmware gate here: the answer depends only on the protocol, rejecting null and
            // SeqIndex 1, 2 and 3.
            var version = viewModel.deviceInfo.version;
            
            if (protocol == null)
                return false;
            
            // Разрешить программирование параметров по iec-870-5-101
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            // Разрешить программирование параметров по iec-870-5-103
            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            // Разрешить программирование параметров по rs-105
            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // SeqIndex 0 and values above 3 reach this line.
            return true;
        }

        // Для заголовка
        public static bool ChannelEnableProgrammingVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // Header scan over all channels with the same protocol test; an empty list gives
                // false.
                if (ChannelEnableProgrammingAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableProgrammingVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed when no channel allows programming; otherwise Visible or Hidden by this
            // row.
            if (!ChannelEnableProgrammingVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableProgrammingAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }


        #endregion

        #region ChannelEnableSverhadaptive

        // Для устройства
        public static bool ChannelEnableSverhadaptiveAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Protocol-only test with no version check: null and SeqIndex 1, 2 and 3 are rejected.
            var version = viewModel.deviceInfo.version;
            
            if (protocol == null)
                return false;

            // Сверхадаптивный алгоритм для iec-870-5-101
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            // Сверхадаптивный алгоритм для iec-870-5-103
            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            // Сверхадаптивный алгоритм для rs-105
            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // Passing indexes are 0 and anything above 3.
            return true;
        }

        // Для заголовка
        public static bool ChannelEnableSverhadaptiveVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // The first passing channel ends the scan with true.
                if (ChannelEnableSverhadaptiveAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableSverhadaptiveVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed, Visible or Hidden in the same header-then-row order as the other
            // features.
            if (!ChannelEnableSverhadaptiveVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableSverhadaptiveAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelDisableBackground

        public static bool ChannelDisableBackgroundAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Protocol-only test: a null protocol and SeqIndex 1 to 3 are rejected, unlike the
            // quality variant above, which also needs firmware 3.10.5 and SeqIndex 0.
            var version = viewModel.deviceInfo.version;
            
            if (protocol == null)
                return false;
            
            // Отключить фоновый опрос дискретов
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // Reached for SeqIndex 0 and any index above 3.
            return true;
        }

        // Для заголовка
        public static bool ChannelDisableBackgroundVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // True on the first channel that passes; false for an empty or all-excluded list.
                if (ChannelDisableBackgroundAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelDisableBackgroundVisibility(
            Encs3mV2ViewModel viewModel, 
            EnumDescriptor protocol)
        {
            // Collapsed when no row passes; Hidden keeps an excluded row's space while other rows
            // show the option.
            if (!ChannelDisableBackgroundVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelDisableBackgroundAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelEnableCompressTxAlgoritm

        // Для устройства
        public static bool ChannelEnableCompressTxAlgoritmAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Protocol-only: rejects null and SeqIndex 1, 2 and 3 with no version check.
            var version = viewModel.deviceInfo.version;
            
            if (protocol == null)
                return false;
            
            // Сжатие передаваемых пакетов для iec-870-5-101
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            // Сжатие передаваемых пакетов для iec-870-5-103
            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            // Сжатие передаваемых пакетов для rs-105
            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // SeqIndex 0 and any value above 3 end here.
            return true;
        }

        // Для заголовка
        public static bool ChannelEnableCompressTxAlgoritmVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // Header scan with the compression row test.
                if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelEnableCompressTxAlgoritmVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed, Visible or Hidden by header then row.
            if (!ChannelEnableCompressTxAlgoritmVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }
        #endregion

        #region ChannelEnableAdaptiveTsOprosa

        // Для устройства
        public static bool ChannelEnableAdaptiveTsOprosaAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // This device check is an upper bound, not a lower one: 0x0A is 10, so firmware 10 or
            // lower passes and 11 or higher fails, whatever the microprogram numbers.
            var version = viewModel.deviceInfo.version;
            
            if (version.ver_proshivka > 0x0A)
                return false;
            
            return true;
        }
        
        // Для подчиненного устройства
        public static bool ChannelEnableAdaptiveTsOprosaAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Firmware above 10 turns the feature off for every row before the protocol is
            // examined; after that, null and SeqIndex 1 to 3 are rejected.
            if (!ChannelEnableAdaptiveTsOprosaAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;
            
            // Адаптивный алгоритм опроса телесигналов для iec-870-5-101
            if (protocol.SeqIndex == 1) // iec-870-5-101
                return false;

            // Адаптивный алгоритм опроса телесигналов для iec-870-5-103
            if (protocol.SeqIndex == 2) // iec-870-5-103
                return false;

            // Адаптивный алгоритм опроса телесигналов для rs-105
            if (protocol.SeqIndex == 3) // rs-105
                return false;

            // Reached on firmware 10 or lower for SeqIndex 0 and any index above 3.
            return true;
        }
        
        public static bool ChannelEnableAdaptiveTsOprosaVisibilityHeader(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // Header scan; on firmware above 10 every row fails, so the result is false and
                // the column collapses.
                if (ChannelEnableAdaptiveTsOprosaAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }
        
        public static Visibility ChannelEnableAdaptiveTsOprosaVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed, Visible or Hidden in the same order as the other channel features.
            if (!ChannelEnableAdaptiveTsOprosaVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelEnableAdaptiveTsOprosaAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }
        #endregion

        #region ChannelReserving

        // Для устройства
        public static bool ChannelReservingAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 3.10.5, compared field by field.
            var version = viewModel.deviceInfo.version;
            
            // Резервирование
            if ((version.ver_proshivka > 3) ||
                (version.ver_proshivka == 3) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        // Для заголовка
        public static Visibility ChannelReservingVisibility(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // No per-row test: the reserving option is Visible or Collapsed by firmware version
            // alone.
            if (!ChannelReservingAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            
            return Visibility.Visible;
        }

        #endregion

        #region ChannelArchiveTi

        // Для устройства
        public static bool ChannelArchiveTiAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 10.11.0: 10.11.2 and 11.0.0 pass, 10.10.9 fails.
            var version = viewModel.deviceInfo.version;
            
            // Архивные телеизмерения для iec-870-5-104
            if ((version.ver_proshivka > 10) ||
                (version.ver_proshivka == 10) &&
                (version.ver_microprogramms >= 11) &&
                (version.subver_microprogramms >= 0))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelArchiveTiAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Device check, then null rejection, then only SeqIndex 0 passes.
            if (!ChannelArchiveTiAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;

            // Архивные телеизмерения для iec-870-5-104
            if (protocol.SeqIndex == 0)
            {
                return true;
            }

            return false;
        }

        // Для заголовка
        public static bool ChannelArchiveTiVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // True on the first channel whose protocol has SeqIndex 0 on firmware 10.11.0 or
                // later.
                if (ChannelArchiveTiAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelArchiveTiVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed, Visible or Hidden by header then row.
            if (!ChannelArchiveTiVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelArchiveTiAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelDisableFastIp

        // Для устройства
        public static bool ChannelDisableFastIpAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 11.11.0: 11.11.4 and 12.0.0 pass, 11.10.9 fails.
            var version = viewModel.deviceInfo.version;
            
            // Запретить быстрый обор IP-адресом
            if ((version.ver_proshivka > 11) ||
                (version.ver_proshivka == 11) &&
                (version.ver_microprogramms >= 11) &&
                (version.subver_microprogramms >= 0))
            {
                return true;
            }
            return false;
        }

        // Для подчиненного устройства
        public static bool ChannelDisableFastIpAvailability(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            
            // Unlike the other row tests this one reads EnumIndex rather than SeqIndex, and passes
            // only when EnumIndex is 0.
            if (!ChannelDisableFastIpAvailabilityForDevice(viewModel))
                return false;
                
            if (protocol == null)
                return false;
            
            // IP
            if (protocol.EnumIndex == 0)
            {
                return true;
            }
            return false;
        }

        // Для заголовка
        public static bool ChannelDisableFastIpVisibilityHeader(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var channels = viewModel.ChannelsSetting.Channels;
            foreach (var channel in channels)
            {
                // Header scan using the EnumIndex row test.
                if (ChannelDisableFastIpAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }

            return false;
        }

        public static Visibility ChannelDisableFastIpVisibility(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor protocol)
        {
            // Collapsed, Visible or Hidden by header then row.
            if (!ChannelDisableFastIpVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            else if (ChannelDisableFastIpAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        #endregion

        #region ChannelSp 14_11_3

        public static bool ChannelSpAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 14.11.3 with parts compared separately: 14.11.3 and 15.0.0 pass, 14.12.2
            // fails because its subversion 2 is below 3.
            var version = viewModel.deviceInfo.version;
            
            // Отключить выдачу в ЛВС широковещательного сообщения в iec-870-5-101
            if ((version.ver_proshivka > 14) ||
                (version.ver_proshivka == 14) &&
                (version.ver_microprogramms >= 11) &&
                (version.subver_microprogramms >= 3))
            {
                return true;
            }
            return false;
        }

        public static Visibility ChannelAddressingSpVisibility(
            Encs3mV2ViewModel viewModel)
        {
            // Visible or Collapsed by firmware alone; there is no per-row check.
            if (ChannelSpAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        #endregion

        #region ChannelKeepAlive 20_0

        // Keep-Alive
        public static bool ChannelKeepAliveForDevice(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // Only the firmware number is compared, so 20.0.0 passes and 19.99.99 fails.
            if (version.ver_proshivka >= 20)
            {
                return true;
            }
            return false;
        }

        public static Visibility ChannelKeepAliveVisibility(
            Encs3mV2ViewModel viewModel)
        {
            // Visible or Collapsed by the version test.
            if (ChannelKeepAliveForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        #endregion

        #region ChannelTuEnableAlive, ChannelDoPriority 22_30_9

        // ChannelTuEnableAlive
        public static bool ChannelTuEnableAliveForDevice(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // The outer test requires microprogram 30 or more before the firmware is examined, so
            // 25.11.0 fails even though its firmware is above 22, while 25.30.0 and 22.30.9 pass.
            if (version.ver_microprogramms >= 30)
            {
                if ((version.ver_proshivka > 22) ||
                    (version.ver_proshivka == 22) &&
                    (version.ver_microprogramms >= 30) &&
                    (version.subver_microprogramms >= 9))
                {
                    return true;
                }
            }
            return false;
        }

        // ChannelDoPriority
        public static bool ChannelDoPriorityAvailableForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Same two-stage test as the previous method: microprogram at least 30, then firmware
            // above 22 or 22 with subversion at least 9.
            var version = viewModel.deviceInfo.version;
            
            if (version.ver_microprogramms >= 30)
            {
                if ((version.ver_proshivka > 22) ||
                    (version.ver_proshivka == 22) &&
                    (version.ver_microprogramms >= 30) &&
                    (version.subver_microprogramms >= 9))
                {
                    return true;
                }
            }
            return false;          
        }
         
        // Для подчиненного устройства
        public static bool ChannelDoPriorityAvailable(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // Device check first, then the priority option is offered only when the polled device
            // list holds at least one device of type KeyDO.
            if (!ChannelDoPriorityAvailableForDevice(viewModel))
                return false;
            
            var devKeyDO = viewModel.Devices.ListDevices
                      .Where(x => x.Type == TypePollingDeviceEnum.KeyDO)
                      .ToList();
            
            if (devKeyDO.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Description visibility 12_2

        public static bool DescriptionVisibilityAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 4.10.5: 4.10.5 and 5.0.0 pass, 4.11.4 fails on the subversion.
            var version = viewModel.deviceInfo.version;
            
            if ((version.ver_proshivka > 4) ||
                (version.ver_proshivka == 4) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        public static System.Windows.Visibility DescriptionVisibilityVisibility(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // Visible or Collapsed by firmware alone.
            if (!DescriptionVisibilityAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        #endregion

        #region DeviceGetTimeoutAfterReceive

        public static bool Device_Modbus_IsTcpTimeout(
            Encs3mV2ViewModel viewModel,
            Device device)
        {
            // Decides which timeout scale applies: only MODBUS devices qualify, either on a TCP
            // port or, from firmware 12.11.1, on a port whose Index is 16 or higher.
            var version = viewModel.deviceInfo.version;
            
            if (device.Protocol == TypePollingProtocolEnum.MODBUS)
            {
                // A TCP port qualifies on any firmware version.
                if (device.IsTcpPort)
                {
                    return true;
                }
                else if ((version.ver_proshivka > 12) ||
                    (version.ver_proshivka == 12) &&
                    (version.ver_microprogramms >= 11) &&
                    (version.subver_microprogramms >= 1))
                {
                    // With no port, Port?.Index is null and the lifted comparison gives false, so
                    // such a device uses the byte scale.
                    if (device.Port?.Index >= 16)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the stored byte into the displayed timeout. On the TCP scale the value is byte
        /// times 200 plus 100, so 3 gives 700 and 15 gives 3100; on the other scale it is byte
        /// times 2 kept to the low 8 bits.
        /// </summary>
        public static ushort DeviceGetTimeoutAfterReceive(
            Encs3mV2ViewModel viewModel,
            byte timeoutAfterReceiveModel,
            Device device)
        {
            if (Device_Modbus_IsTcpTimeout(viewModel, device))
            {
                return Convert.ToUInt16(timeoutAfterReceiveModel * 200 + 100);
            }
            else
            {
                // Multiplication binds before &, so 100 gives 200 while 200 gives 400 & 0xFF =
                // 144; results stay even and within 0 to 254.
                return Convert.ToUInt16(timeoutAfterReceiveModel * 2 & 0xFF);
            }
        }

        #endregion

        #region DeviceSetTimeoutAfterReceive

        /// <summary>
        /// Reverse of DeviceGetTimeoutAfterReceive, using the same scale test, so on the TCP scale
        /// a displayed value converts back to the byte it came from for bytes 0 to 15.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceive(
            Encs3mV2ViewModel viewModel,
            ushort timeoutAfterReceive,
            Device device)
        {
            if (Device_Modbus_IsTcpTimeout(viewModel, device))
            {
                // Integer division truncates, so 700 gives 3, 799 also gives 3, and 3500 gives 17
                // before the limit below.
                var result = (timeoutAfterReceive - 100) / 200;
                // The result is held in 0 to 15 before the byte conversion, so 3500 is stored as
                // 15 and a large ushort such as 65535 cannot overflow Convert.ToByte.
                result = result < 0 ? 0 : result;
                result = result > 15 ? 15 : result;
                return Convert.ToByte(result);
            }
            else
            {
                // Only the low 8 bits of the displayed value are used, then halved: 200 gives 100,
                // 201 also gives 100, and 400 becomes 144 and then 72.
                return Convert.ToByte((timeoutAfterReceive & 0xFF) / 2);
            }
        }

        #endregion

        #region DeviceSetTimeoutAfterReceiveModel

        /// <summary>
        /// Limits the stored timeout byte by firmware: from 12.11.1, compared field by field,
        /// anything above 7 becomes 7; older firmware allows up to 15.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceiveModel(
            Encs3mV2ViewModel viewModel,
            byte timeoutAfterReceive)
        {
            var version = viewModel.deviceInfo.version;
            
            if ((version.ver_proshivka > 12) ||
                (version.ver_proshivka == 12) &&
                (version.ver_microprogramms >= 11) &&
                (version.subver_microprogramms >= 1))
            {
                // For example 10 becomes 7 here but stays 10 on older firmware.
                return timeoutAfterReceive <= 7 ? timeoutAfterReceive : (byte)7;
            }

            // Older firmware: 20 becomes 15, while 12 is kept.
            return timeoutAfterReceive <= 15 ? timeoutAfterReceive : (byte)15;
        }

        #endregion

        #region DeviceAsdu

        public static bool DeviceAsduAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            // Threshold 4.10.5, the same as the description check.
            var version = viewModel.deviceInfo.version;
            
            // DeviceAsduVisibility
            if ((version.ver_proshivka > 4) ||
                (version.ver_proshivka == 4) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }

        public static Visibility DeviceAsduVisibility(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // Visible or Collapsed by firmware alone.
            if (!DeviceAsduAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool DeviceAsduLenAvailabilityForDevice(
            Encs3mV2ViewModel viewModel,
            EnumDescriptor Port)
        {
            // Threshold 4.10.5, compared field by field like the other device checks.
            var version = viewModel.deviceInfo.version;
            
            // Признак принадлежности порта ЛВС
            if ((version.ver_proshivka > 4) ||
                (version.ver_proshivka == 4) &&
                (version.ver_microprogramms >= 10) &&
                (version.subver_microprogramms >= 5))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Checks run in order: old firmware collapses the ASDU length field, a device without a
        /// port collapses it, a non-Ethernet port shows it, and an Ethernet port needs further
        /// conditions.
        /// </summary>
        public static Visibility DeviceAsduLenVisibility(
            Encs3mV2ViewModel viewModel,
            Device device)
        {
            var version = viewModel.deviceInfo.version;
            
            if (!DeviceAsduLenAvailabilityForDevice(viewModel, device.Port))
            {
                return Visibility.Collapsed;
            }
            else if (device.Port == null)
            {
                // The null check comes before every Port.Index read below, so those reads never
                // see a null port.
                return Visibility.Collapsed;
            }
            else if (device.IsEthernetPort)
            {
                // When DevicesHelper.IsEncs3mV3Id accepts the device id, an Ethernet port
                // collapses the field before the firmware version is looked at.
                if(DevicesHelper.IsEncs3mV3Id(viewModel.deviceInformation.deviceId))
                {
                    return Visibility.Collapsed;
                }
    
                // From firmware 12.11.1 an Ethernet port with Index 15 or more shows the field;
                // lower indexes and older firmware collapse it.
                if ((version.ver_proshivka > 12) ||
                    (version.ver_proshivka == 12) &&
                    (version.ver_microprogramms >= 11) &&
                    (version.subver_microprogramms >= 1))             
                {
                    if (device.Port.Index >= 15)
                    {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
            else
            {
                // Any non-Ethernet port, once a port is set, shows the field.
                return Visibility.Visible;
            }
            
        }
        #endregion

        #region DeviceDisableSynch
        public static bool DeviceDisableSynchAvailabilityForDevice(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            // Every firmware version passes, so DeviceDisableSynchVisibility yields Visible for
            // any device.
            return true;
        }

        public static Visibility DeviceDisableSynchVisibility(
            Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            
            if (!DeviceDisableSynchAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
        #endregion
    }
}
