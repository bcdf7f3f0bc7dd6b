/*
 * Adds two parameter checks that run after the inherited parameter checks. LogicDO TI/TS
 * parameters in modes 2 and 3 must not have a lower threshold above the upper one. SNMP devices
 * must have dotted numeric OIDs whose summed lengths stay within 1024.
 * CheckViewModelDevicesParameters calls the inherited version and then
 * CheckViewModelDevicesParameters_Spesific. Each check stops at the first problem, writes its
 * message to CheckResult and returns false.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Adds the LogicDO threshold check and the SNMP OID checks after the base parameter checks.
    /// </summary>
    public class Encm3V5v15Checker : Encm3V5v14Checker
    {
        #region Проверка устройств 

        /// <summary>
        /// Message suffixes for the two SNMP failures, read from Localization when the checker is
        /// constructed. Both are public fields, so they can be replaced on an instance.
        /// </summary>
        public String OidValueError = Localization.SnmpDeviceOidValueError;
        public String OidLengthOverflow = Localization.SnmpDeviceOidLengthOverflow;

        public virtual bool CheckViewModelDevicesParameters_LogicDO()
        {
            // Scans all addressing parameters, not one device at a time, and picks the
            // LogicDODeviceParameterAddressTiTs entries by type.
            List<LogicDODeviceParameterAddressTiTs> LogicDODevices = _viewModel.ChannelsAdressing.ParametersAdressing.Where(x => x is LogicDODeviceParameterAddressTiTs).Select(x => x as LogicDODeviceParameterAddressTiTs).ToList();
            foreach (var LogicDODevice in LogicDODevices)
            {
                //For ModeIndex == 2 or 3
                if ((LogicDODevice.ModeIndex == 2) || (LogicDODevice.ModeIndex == 3))
                {
                    // Equal thresholds pass. Example: lower 10 and upper 10 passes, while 11 and
                    // 10 fails.
                    if (LogicDODevice.Thershold > LogicDODevice.ThersholdHi)
                    {
                        CheckResult = string.Format("{0}: '{1}' ({2}) {3} '{4}' ({5})", LogicDODevice.FullName, Localization.LowerThreshold, LogicDODevice.thershold, Localization.ValueShouldNotBeMoreThan, Localization.UpperThreshold, LogicDODevice.thersholdHi);
                        return false;
                    }
                }
            }
            return true;
        }


        public virtual bool CheckViewModelDevicesParameters_Snmp()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {

                // Only SNMP devices are checked; every other device is skipped.
                if (device.Type == TypePollingDeviceEnum.Snmp)
                {
                    // A device whose parameter list has exactly one entry gets the
                    // at-least-one-parameter error.
                    if (device.Parameters.Count == 1)
                    {
                        CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter, DevicesParametersCountError, 0);
                        return false;
                    }

                    // The length total starts at the device's NumTi value, not at zero, so NumTi
                    // uses up part of the 1024 limit.
                    int OidLength = device.NumTi;

                    foreach (var parameter in device.Parameters)
                    {
                        // Only SnmpParameterAddress entries are checked; other parameter types on
                        // the device are skipped.
                        if (parameter is SnmpParameterAddress)
                        {
                            SnmpParameterAddress snmpPar = (SnmpParameterAddress)parameter;
                            String[] splitStr = snmpPar.Oid.Split('.');

                            for (int i = 0; i < splitStr.Length; i++)
                            {
                                ushort value = 0;

                                // Every dot-separated part must parse as 0..65535. A value without
                                // any dot fails, and so does an empty part such as in "1..2",
                                // because TryParse rejects it.
                                if (!UInt16.TryParse(splitStr[i], out value) || splitStr.Length == 1)
                                {
                                    CheckResult = device.Name + ": " + snmpPar.AddressName + " " + OidValueError;
                                    return false;
                                }

                            }
                            
                            OidLength += snmpPar.Oid.Length + 1;

                            // The total is tested after each OID, so the error names the OID that
                            // first pushes it past 1024. A total of exactly 1024 passes.
                            if (OidLength > 1024)
                            {
                                CheckResult = device.Name + ": " + snmpPar.AddressName + " " + OidLengthOverflow;
                                return false;
                            }

                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A LogicDO threshold error is reported before any SNMP error, because the LogicDO check
        /// runs first.
        /// </summary>
        public virtual bool CheckViewModelDevicesParameters_Spesific()
        {
            if (!CheckViewModelDevicesParameters_LogicDO()) return false;
            if (!CheckViewModelDevicesParameters_Snmp()) return false;

            return true;
        }

        public override bool CheckViewModelDevicesParameters()
        {
            // The base checks run first; the v15 checks run only if they pass.
            if (!base.CheckViewModelDevicesParameters()) return false;
            if (!CheckViewModelDevicesParameters_Spesific()) return false;

            return true;
        }
        #endregion

    }
}
