/*
 * Describes a MODBUS-polled relay device of type Bzp0203 for the configuration view model. The
 * constructor builds a fixed parameter list and sets a default numeric password before running the
 * base Init. The list holds one poll-state entry, 58 discrete Ts signals, 21 measured Ti values
 * and two Tu control entries made by a feature helper. The numeric password is a 16-bit view over
 * the first two bytes of the inherited Password collection. It is exposed both as a number and as
 * text for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Overrides the base identity and visibility members, defines a fixed parameter layout and
    /// adds a two-byte numeric password, which CopySpecific carries from one device to another.
    /// </summary>
    public class Bzp0203Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            // A constant for every instance, so the device kind cannot change after construction.
            get { return TypePollingDeviceEnum.Bzp0203; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            // Always MODBUS for this device, whatever the view model's settings.
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        public override Visibility EnableSynchVisibility
        {
            get
            {
                // Asks the feature check for the current view model on every read, so the result
                // follows that view model's capabilities; when unsupported the element is
                // collapsed and takes no layout space.
                return Encs3mV2Features.Device_Bzp_Synchrohization_IsSupportSettings(_viewModel)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public override Visibility PasswordVisibility
        {
            // Always visible for this device, with no feature check.
            get { return Visibility.Visible; }
        }

        public override Visibility PasswordUShortVisibility
        {
            // Always visible, so the numeric password editor is shown alongside the password
            // field.
            get { return Visibility.Visible; }
        }

        public UInt16 PasswordUShort
        {
            // Reads bytes 0 and 1 of Password in BitConverter's machine byte order; on a
            // little-endian machine the bytes {1, 0} give 1. Password must hold at least two
            // bytes, or ToUInt16 throws.
            get { return BitConverter.ToUInt16(Password.ToArray(), 0); }
            set
            {
                // For a UInt16, GetBytes yields exactly two bytes in the same order ToUInt16
                // reads, so the getter and setter round-trip; 258 becomes {2, 1} on a
                // little-endian machine.
                List<byte> res = BitConverter.GetBytes(value).ToList();
                // Only indexes 0 and 1 are overwritten, and any further password bytes keep their
                // values.
                for (int i = 0; i < 2; i++)
                    Password[i] = res[i];
                // Both the numeric and the text properties are notified, because the text form is
                // derived from the number.
                OnPropertyChanged("PasswordUShort");
                OnPropertyChanged("PasswordUShortString");
            }
        }

        public string PasswordUShortString
        {
            get { return PasswordUShort.ToString(); }
            set
            {
                // InputValueValidator converts the text, with the current value passed as the
                // second argument; the result goes through the numeric setter, which writes the
                // two bytes and raises its own notifications.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                OnPropertyChanged("PasswordUShortString");
            }
        }


        public Bzp0203Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Entries keep this order in Parameters: the poll-state entry first, then the Ts
            // signals, then the Ti measurements, then the two Tu entries.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress("In 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 08", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 09", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 10", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K1", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K2", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K3", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K4", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K5", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K6", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K7", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K8", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BusVoltage, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.UnsuccessfulAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.AtsStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedOperTime, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedResetTime, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BusCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BusCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SectionCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SectionCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.AutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.UnsuccessfulAutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CircuitBreakerFailureProtectionStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CurrentStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CbSolenoidFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.IntermediateState, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CircuitBreakerFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ElectromagnetProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SpontaneousOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BlockingProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BlockingAutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CbOpeningByCircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ТocVoltageFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.EarthFault, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ReverseInterlockedBusbarProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedClose, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Disabled, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BusCbOpeningByArcProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.OpeningByArcProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ManualClosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ManualOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.HardwareFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Blocking, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Acknowledgment, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpError, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedReady, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedCall, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.PositionRelayIsOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.PositionRelayIsOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.PhythicalDiDo, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister01, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister23, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister45, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("3Io, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineABWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ThreeVoltageZeroWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerWithUnitKW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerWithUnitKVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerWithUnitKVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyWithUnitKWH, ParameterTypeEnum.Ti, this, viewModel),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, string.Format("{0} 01", Localization.Tu), this),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Acknowledgment, this),
            };

            // Default password 1, assigned after Parameters is filled; it needs Password to
            // already hold at least two bytes when the constructor runs.
            PasswordUShort = 1;


            // Init runs last, once both the parameter list and the password are in place.
            Init();
        }




        /// <summary>
        /// Copies only the numeric password; the cast throws InvalidCastException when the source
        /// is not a Bzp0203Device.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var device1 = (Bzp0203Device)device;
            // Assigning through the property writes the two bytes into this device's own Password
            // and raises change notifications.
            PasswordUShort = device1.PasswordUShort;
        }





    }
}
