/*
 * Checks a device configuration model and, on the first rule it breaks, stores a readable message
 * in the shared CheckResult field. The base checker accepts every model and view model. The V0
 * checker checks the UART settings, then the channel addresses, then the devices and their
 * parameter address tables, and stops at the first failure. Each check writes CheckResult through
 * one of the Get…ErrorMessage formatters, which add a port, channel, socket, IED or parameter
 * prefix. The V1 checker keeps all of V0 except the baud rate checks, which read the rate as a
 * plain bit-per-second value rather than in hundreds.
 */
namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    using PeldeZa.Devices.Encs.Encs3m.ViewModel;
    using PeldeZa.Properties;
    using System.Linq;

    public class Encs3mChecker
    {
        /// <summary>
        /// Holds the message from the most recent failed check; CheckModel returns this field
        /// rather than a value of its own.
        /// </summary>
        protected string CheckResult = "";

        protected string GoodCheckResult = Localization.ConfiguringFormedSuccessfully;

        /// <summary>
        /// Base rule: no model-level checks, so every model gets the success text.
        /// </summary>
        public virtual string CheckModel(Encs3mModel model)
        {
            return GoodCheckResult;
        }

        /// <summary>
        /// Base rule: the view model is never checked and always gets the success text.
        /// </summary>
        public virtual string CheckViewModel(Encs3mViewModel viewModel)
        {
            return GoodCheckResult;
        }
    }

    public class Encs3mV0Checker: Encs3mChecker
    {
        /// <summary>
        /// Localized message bodies that the checks extend with the allowed range or a reason in
        /// parentheses; they are public fields, so callers can replace them.
        /// </summary>
        public string UartBaudrateError = Localization.InvalidBaudrateValue;
        public string UartRxTRGError = Localization.InvalidMinimumPackageLengthValue;
        public string UartRs485DelayError = Localization.InvalidEndDelayValue;

        public string ChannelAddressError = Localization.InvalidChannelAddress;

        public string DevicesCountError = Localization.InvalidNumberOfIeds;
        public string DevicesTuCountError = Localization.InvalidNumberOfTu;
        public string DevicesTsCountError = Localization.InvalidNumberOfTs;
        public string DevicesTiCountError = Localization.InvalidNumberOfTi;
        public string DevicesNameDeviceError = Localization.ReservesAreNotValidIed;
        public string DevicesNameDeviceMainError = Localization.IsNotReservedIed;
        public string DevicesParametrAddressError = Localization.InvalidParameterAddress;

        public string SocketsGprsCountError = Localization.InvalidNumberOfGprsSockets;

        /// <summary>
        /// Picks the port label from the flat UART index: indices 0–5 become RS-485, and the rest
        /// are renumbered from zero as RS-232. For example, index 3 gives "RS-485-4" and index 9
        /// gives "RS-232-4".
        /// </summary>
        public virtual string GetUartErrorMessage(string message, string value, int index)
        {
            if (index < 6)
            {
                return GetRs485ErrorMessage(message, value, index);
            }
            return GetRs232ErrorMessage(message, value, index - 6);
        }

        public virtual string GetErrorMessage(string message, string value)
        {
            return $"{value} - {message}";
        }

        public virtual string GetRs485ErrorMessage(string message, string value, int index)
        {
            return $"RS-485-{index + 1}: {value} - {message}";
        }

        public virtual string GetRs232ErrorMessage(string message, string value, int index)
        {
            return $"RS-232-{index + 1}: {value} - {message}";
        }

        public virtual string GetChannelErrorMessage(string message, string value, int index)
        {
            return $"{Localization.Channel} {index + 1}: {value} - {message}";
        }

        public virtual string GetSocketErrorMessage(string message, string value, int index)
        {
            return $"Socket {index + 1}: {value} - {message}";
        }

        public virtual string GetDeviceErrorMessage(string message, string value, int index)
        {
            return $"IED{index + 1}: {value} - {message}";
        }

        /// <summary>
        /// The type argument does not appear in the text; the message starts with the parameter
        /// name built by GetDeviceTiParameterName or GetDeviceTsParameterName.
        /// </summary>
        public virtual string GetDeviceParameterErrorMessage(string type, string message, string value, string parameter)
        {
            return $"{parameter}: {value} - {message}";
        }

        /// <summary>
        /// Runs the groups in order and returns at the first group that fails. CheckModelDevices is
        /// the last group, so its outcome reaches the caller only through CheckResult.
        /// CheckModelSockets is not part of this sequence.
        /// </summary>
        public override string CheckModel(Encs3mModel model)
        {
            if (!CheckModelUarts(model))
            {
                return CheckResult;
            }

            if (!CheckModelChannels(model))
            {
                return CheckResult;
            }

            CheckModelDevices(model);

            return CheckResult;
        }

        /// <summary>
        /// In V0 the baud rate is stored in hundreds, so 1–1152 means 100–115200 baud. The message
        /// multiplies the value back, so a stored 2000 shows as 200000.
        /// </summary>
        public virtual bool CheckModelRs485Baudrate(TXR16L788_config uart, int index)
        {
            if (uart.baudrate < 1 || uart.baudrate > 1152)
            {
                CheckResult = GetUartErrorMessage(
                    $"{UartBaudrateError} (100-115200)",
                    (uart.baudrate*100).ToString(),
                    index
                );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same scaling as the RS-485 check, with a lower bound of 24, which is 2400 baud.
        /// </summary>
        public virtual bool CheckModelRs232Baudrate(TXR16L788_config uart, int index)
        {
            if (uart.baudrate < 24 || uart.baudrate > 1152)
            {
                CheckResult = GetUartErrorMessage(
                    $"{UartBaudrateError} (2400-115200)",
                    (uart.baudrate*100).ToString(),
                    index
                );
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first XR_uart_number entries of uart_roms get the RS-485 rules: baud rate, receive
        /// trigger no higher than RxTRG_max, and the delay limit. The rest, up to uart_rom_count,
        /// get only the RS-232 baud rate check. The indices passed on are the raw array positions,
        /// which GetUartErrorMessage then labels.
        /// </summary>
        public virtual bool CheckModelUarts(Encs3mModel model)
        {
            for (int i = 0; i < Encs3mConstants.XR_uart_number; i++)
            {
                TXR16L788_config rs485Uart = model.uart_roms[i];
                if (!CheckModelRs485Baudrate(rs485Uart, i))
                {
                    return false;
                }
                if (rs485Uart.RxTRG > Encs3mConstants.RxTRG_max)
                {
                    CheckResult = GetUartErrorMessage(
                        $"{UartRxTRGError} (0-64)",
                        rs485Uart.RxTRG.ToString(),
                        i
                    );
                    return false;
                }
                // Any delay of 15 or more is rejected.
                if (rs485Uart.RS485_delay >= 15)
                {
                    CheckResult = GetUartErrorMessage(
                        $"{UartRs485DelayError} (0-15)",
                        rs485Uart.RS485_delay.ToString(),
                        i
                    );
                    return false;
                }
            }
            for (int i = Encs3mConstants.XR_uart_number; i < Encs3mConstants.uart_rom_count; i++)
            {
                TXR16L788_config rs232Uart = model.uart_roms[i];
                if (!CheckModelRs232Baudrate(rs232Uart, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every one of the channel_number channels must have a nonzero address; only the first
        /// zero address is reported.
        /// </summary>
        public virtual bool CheckModelChannels(Encs3mModel model)
        {
            for (int i = 0; i < Encs3mConstants.channel_number; i++)
            {
                Thead_chanel head_chanel = model.head_chanels[i];
                if (head_chanel.chanel_address == 0)
                {
                    CheckResult = GetChannelErrorMessage(
                        $"{ChannelAddressError} ({Localization.CanNotBeEqualToZero})",
                        head_chanel.chanel_address.ToString(),
                        i
                    );
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a flat index into the combined TI conversion table into an IED number and a
        /// parameter address. It adds up num_TI across the devices until the running sum passes the
        /// index. Example: num_TI of 3 and 5, with TI_start_adr 10 on the second device, and index
        /// 4: the sum reaches 8 at the second device, so the address is 4-(8-5)+10 = 11, giving
        /// "IED02  &lt;Ti&gt;11". An index beyond the total leaves both values at 0, giving IED01
        /// and 00.
        /// </summary>
        public string GetDeviceTiParameterName(Encs3mModel model, int index)
        {
            int sum = 0;
            int deviceIndex = 0;
            int parameterIndex = 0;
            for (int i = 0; i < model.heading_devices.Count; i++)
            {
                sum += model.heading_devices[i].num_TI;
                if (sum > index)
                {
                    deviceIndex = i;
                    parameterIndex = (index - (sum - model.heading_devices[i].num_TI)) +
                        model.heading_devices[i].TI_start_adr;
                    break;
                }
            }
            return $"IED{(deviceIndex+1).ToString().PadLeft(2, '0')}  {Localization.Ti}{parameterIndex.ToString().PadLeft(2, '0')}";
        }

        /// <summary>
        /// Same mapping as the TI version, using num_TC and TC_start_adr for the TS table.
        /// </summary>
        public string GetDeviceTsParameterName(Encs3mModel model, int index)
        {
            int sum = 0;
            int deviceIndex = 0;
            int parameterIndex = 0;
            for (int i = 0; i < model.heading_devices.Count; i++)
            {
                sum += model.heading_devices[i].num_TC;
                if (sum > index)
                {
                    deviceIndex = i;
                    parameterIndex = (index - (sum - model.heading_devices[i].num_TC)) + model.heading_devices[i].TC_start_adr;
                    break;
                }
            }
            return $"IED{(deviceIndex + 1).ToString().PadLeft(2, '0')}  {Localization.Ts}{parameterIndex.ToString().PadLeft(2, '0')}";
        }

        /// <summary>
        /// Checks, in order: the device count, the per-device TU/TS/TI limits, the name_device
        /// references, the total TI and TS, that at least one parameter exists, and then the TI and
        /// TS conversion table addresses.
        /// </summary>
        public virtual bool CheckModelDevices(Encs3mModel model)
        {
            // The firmware version number is cast to Encs3mVersion to choose the device limit: 240
            // for V1 and 192 otherwise. An empty device list is also rejected.
            if (model.heading_devices.Count == 0 || model.heading_devices.Count > Encs3mConstants.max_support_device((Encs3mVersion)(int)model.deviceInfo.version.ver_proshivka))
            {
                CheckResult = GetErrorMessage(
                    $"{DevicesCountError} (0-{Encs3mConstants.max_support_device((Encs3mVersion)(int)model.deviceInfo.version.ver_proshivka)})",
                    model.heading_devices.Count.ToString()
                );
                return false;
            }

            int all_TI = 0, all_TC = 0, all_TU = 0;
            for (int i = 0; i < model.heading_devices.Count; i++)
            {
                Theading_device device = model.heading_devices[i];

                if (device.num_TU > Encs3mConstants.max_TU_parameters)
                {
                    CheckResult = GetDeviceErrorMessage(
                        $"{DevicesTuCountError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TU_parameters})",
                        device.num_TU.ToString(),
                        i
                    );
                    return false;
                }
                if (device.num_TC > Encs3mConstants.max_TC_parameters)
                {
                    CheckResult = GetDeviceErrorMessage(
                        $"{DevicesTsCountError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TC_parameters})",
                        device.num_TC.ToString(),
                        i
                    );
                    return false;
                }
                if (device.num_TI > Encs3mConstants.max_TI_parameters)
                {
                    CheckResult = GetDeviceErrorMessage(
                        $"{DevicesTiCountError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TI_parameters})",
                        device.num_TI.ToString(),
                        i
                    );
                    return false;
                }

                // name_device is either 0, meaning an independent device, or the 1-based number of
                // a device in the same list, so it can be no larger than the count.
                if (device.name_device > model.heading_devices.Count)
                {
                    CheckResult = GetDeviceErrorMessage(
                        $"{DevicesNameDeviceError} (IED1-IED{model.heading_devices.Count.ToString().PadLeft(2, '0')})",
                        device.name_device.ToString(),
                        i
                    );
                    return false;
                }

                // A nonzero reference must point to a device whose own name_device equals its own
                // number. For example, values [2, 2, 0] pass, while [2, 3, 3] fail on the first
                // device because device 2 holds 3.
                if (device.name_device > 0)
                {
                    int index = device.name_device - 1;
                    if (model.heading_devices[index].name_device != (index + 1))
                    {
                        CheckResult = GetDeviceErrorMessage(
                            $"{DevicesNameDeviceError} (IED{device.name_device.ToString().PadLeft(2, '0')})",
                            model.heading_devices[index].name_device.ToString(),
                            i
                        );
                        return false;
                    }
                }

                // Only independent or self-referencing devices count toward the totals; devices
                // that point to another device add nothing.
                if (device.name_device == 0 || (device.name_device - 1) == i)
                {
                    all_TU += device.num_TU;
                    all_TI += device.num_TI;
                    all_TC += device.num_TC;
                }
            }

            if (all_TI > Encs3mConstants.max_TI_parameters)
            {
                CheckResult = GetErrorMessage(
                    $"{DevicesTiCountError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TI_parameters})",
                    all_TI.ToString()
                );
                return false;
            }

            if (all_TC > Encs3mConstants.max_TC_parameters)
            {
                CheckResult = GetErrorMessage(
                    $"{DevicesTsCountError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TC_parameters})",
                    all_TC.ToString()
                );
                return false;
            }

            if ((all_TU + all_TI + all_TC) == 0)
            {
                CheckResult = GetErrorMessage(
                    string.Format(Localization.ThereMustBeAtLeastOneParameter),
                    "0"
                );
                return false;
            }

            // The address checks run only when there are at least two TI parameters in total.
            if (all_TI > 1)
            {
                int TI_count = 0;
                for (int i = 0; i < model.heading_devices.Count; i++)
                {
                    Theading_device device = model.heading_devices[i];
                    // TI_count advances for every device, including skipped ones, so that each
                    // counted device's slice [TI_count-num_TI, TI_count) lines up with its
                    // position in the flat table.
                    TI_count += device.num_TI;
                    if (device.name_device == 0 || (device.name_device - 1) == i)
                    {
                        for (int j = TI_count - device.num_TI; j < TI_count; j++)
                        {
                            var table = model.convert_table_TI.convert_adress_mask[j];
                            var adress = table.adress;
                            var mask = table.mask;
                            // Entries with a zero mask or the 0xFFFF address are left unchecked;
                            // the default Tconvert_adress_mask constructor sets the address to
                            // 0xFFFF.
                            if (mask != 0 && adress != 0xFFFF)
                            {
                                if (adress >= Encs3mConstants.max_TI_parameters)
                                {
                                    CheckResult = GetDeviceParameterErrorMessage(
                                        Localization.Ti,
                                        $"{DevicesParametrAddressError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TI_parameters})",
                                        adress.ToString(),
                                        GetDeviceTiParameterName(model, j)
                                    );
                                    return false;
                                }
                                // Searches the whole table, including the slices of dependent
                                // devices, for other enabled entries with the same address.
                                var dublicateTiAdress = model.convert_table_TI.convert_adress_mask.Where((t) => t.adress == adress).Where((t) => t.mask != 0).ToList();
                                // The filter keeps only entries whose address matches, so the
                                // selector always picks the second match. IndexOf finds that
                                // entry's position, which is then named as the conflicting
                                // parameter.
                                if (dublicateTiAdress.Count > 1)
                                {
                                    CheckResult = GetDeviceParameterErrorMessage(
                                        Localization.Ti,
                                        $"{DevicesParametrAddressError} ({Localization.Matching} {GetDeviceTiParameterName(model, j)})",
                                        adress.ToString(),
                                        GetDeviceTiParameterName(model, model.convert_table_TI.convert_adress_mask.IndexOf(
                                            dublicateTiAdress[dublicateTiAdress[0].adress == adress ? 1 : 0]))
                                    );
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            // Same walk as the TI block, applied to the TS conversion table with max_TC_parameters
            // as the address limit.
            if (all_TC > 1)
            {
                int TC_count = 0;
                for (int i = 0; i < model.heading_devices.Count; i++)
                {
                    Theading_device device = model.heading_devices[i];
                    TC_count += device.num_TC;
                    if (device.name_device == 0 || (device.name_device - 1) == i)
                    {
                        for (int j = TC_count - device.num_TC; j < TC_count; j++)
                        {
                            var table = model.convert_table_TC.convert_adress_mask[j];
                            var adress = table.adress;
                            var mask = table.mask;
                            if (mask != 0 && adress != 0xFFFF)
                            {
                                if (adress >= Encs3mConstants.max_TC_parameters)
                                {
                                    CheckResult = GetDeviceParameterErrorMessage(
                                        Localization.Ts,
                                        $"{DevicesParametrAddressError} ({Localization.ValueShouldNotBeMoreThan} {Encs3mConstants.max_TC_parameters})",
                                        adress.ToString(),
                                        GetDeviceTsParameterName(model, j)
                                    );
                                    return false;
                                }
                                var dublicateTsAdress = model.convert_table_TC.convert_adress_mask.Where((t) => t.adress == adress).Where((t) => t.mask != 0).ToList();
                                if (dublicateTsAdress.Count > 1)
                                {
                                    CheckResult = GetDeviceParameterErrorMessage(
                                        Localization.Ts,
                                        $"{DevicesParametrAddressError} ({Localization.Matching} {GetDeviceTsParameterName(model, j)})",
                                        adress.ToString(),
                                        GetDeviceTsParameterName(model, model.convert_table_TC.convert_adress_mask.IndexOf(
                                            dublicateTsAdress[dublicateTsAdress[0].adress == adress ? 1 : 0]))
                                    );
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the channels whose Select_eth_port is 2, marked GPRS in the data contract, and
        /// allows at most 4.
        /// </summary>
        public virtual bool CheckModelSockets(Encs3mModel model)
        {
            int gprsSocketsCount = model.head_chanels
                .Where(c => c.enable.Select_eth_port == 2)
                .ToList().Count;
            if (gprsSocketsCount > 4)
            {
                CheckResult = GetErrorMessage(
                    $"{SocketsGprsCountError} (0-4)",
                    gprsSocketsCount.ToString()
                );
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Overrides only the baud rate checks; every other check and message is the same as in V0.
    /// </summary>
    public class Encs3mV1Checker : Encs3mV0Checker
    {
        public override bool CheckModelRs485Baudrate(TXR16L788_config uart, int index)
        {
            // Here the baud rate is stored directly in bits per second, so the limits and the
            // reported value need no scaling.
            if (uart.baudrate < 100 || uart.baudrate > 115200)
            {
                CheckResult = GetUartErrorMessage(
                    $"{UartBaudrateError} (100-115200)",
                    uart.baudrate.ToString(),
                    index
                );
                return false;
            }
            return true;
        }

        public override bool CheckModelRs232Baudrate(TXR16L788_config uart, int index)
        {
            if (uart.baudrate < 2400 || uart.baudrate > 115200)
            {
                CheckResult = GetUartErrorMessage(
                    $"{UartBaudrateError} (2400-115200)",
                    uart.baudrate.ToString(),
                    index
                );
                return false;
            }
            return true;
        }
    }
}
