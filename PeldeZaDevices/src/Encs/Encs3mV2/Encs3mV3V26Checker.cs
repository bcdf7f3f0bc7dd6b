/*
 * Adds parameter-level checks on top of the inherited ones. Analog LogicDO channels must have a
 * lower threshold no greater than the upper one. SNMP devices need well-formed numeric OIDs whose
 * combined size stays within 1024. CheckViewModelDevicesParameters runs the base checks first,
 * then the LogicDO check, then the SNMP check. It stops at the first failure, leaving its text in
 * CheckResult.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V26Checker : Encs3mV3V25Checker
    {
        public string OidValueError = Localization.SnmpDeviceOidValueError;
        public string OidLengthOverflow = Localization.SnmpDeviceOidLengthOverflow;

        public virtual bool CheckViewModelDevicesParameters_LogicDO()
        {            
            // Scans the channel-addressing list, not each device's parameters, and keeps only
            // LogicDO TI/TS entries.
            var parameters = _viewModel.ChannelsAdressing
                .ParametersAdressing
                .Where(x => x is LogicDODeviceParameterAddressTiTs)
                .Select(x => (LogicDODeviceParameterAddressTiTs)x)
            .ToList();
            
            foreach (var p in parameters)
            {
                if (p.ModeIndex == 2 || p.ModeIndex == 3) //Analog DO (0-100) & Analog DO 
                {
                    // Equal thresholds pass; only a lower threshold strictly above the upper one
                    // fails.
                    if (p.Thershold > p.ThersholdHi)
                    {
                        CheckResult = string.Format("{0}: '{1}' ({2}) {3} '{4}' ({5})",
                            p.FullName,
                            Localization.LowerThreshold, p.thershold,
                            Localization.ValueShouldNotBeMoreThan,
                            Localization.UpperThreshold, p.thersholdHi);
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
                if (device.Type == TypePollingDeviceEnum.Snmp)
                {
                    // A device whose Parameters holds exactly one entry is reported with the
                    // parameter-count error.
                    if (device.Parameters.Count == 1)
                    {
                        CheckResult = string.Format(
                            Localization.IedParametersCountError_MustHaveAtLeastOneParameter,
                            DevicesParametersCountError, 0);
                        return false;
                    }
                    // The running size starts at the device's NumTi and grows by each OID's length
                    // plus one.
                    int oidPackedLength = device.NumTi;
                    foreach (var par in device.Parameters)
                    {
                        if (par as SnmpParameterAddress != null)
                        {
                            var parameter = (SnmpParameterAddress)par;
                            // A polling-status parameter ends the scan of this device, so
                            // parameters after it are not validated.
                            if (parameter.ParameterType == ParameterTypeEnum.TsOprosa)
                                break;
                            var oids = parameter.Oid.Split('.');
                            for (int i = 0; i < oids.Length; i++)
                            {
                                ushort oidNumber = 0;
                                if (!ushort.TryParse(oids[i], out oidNumber) || oids.Length == 1)
                                {
                                    CheckResult = device.Name + ": " + parameter.AddressName + " " + OidValueError;
                                    return false;
                                }
                            }
                            oidPackedLength += parameter.Oid.Length + 1;
                            if (oidPackedLength > 1024)
                            {
                                CheckResult = device.Name + ": " + parameter.AddressName + " " + OidLengthOverflow;
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        public virtual bool CheckViewModelDevicesParameters_Spesific()
        {
            if (!CheckViewModelDevicesParameters_LogicDO()) return false;
            if (!CheckViewModelDevicesParameters_Snmp()) return false;
            return true;
        }

        public override bool CheckViewModelDevicesParameters()
        {
            // Base rules run first, so a base failure is reported before any LogicDO or SNMP
            // problem.
            if (!base.CheckViewModelDevicesParameters()) return false;
            if (!CheckViewModelDevicesParameters_Spesific()) return false;

            return true;
        }

    }
}
