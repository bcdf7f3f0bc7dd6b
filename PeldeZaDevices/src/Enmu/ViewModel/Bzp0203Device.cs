/*
 * Describes a Bzp0203 unit polled over MODBUS as a Device. The structure matches the Bzp01 device,
 * but the point list is larger. Its Ts signals cover inputs In 01 to In 10 and K1 to K8, and its
 * Ti list adds frequency, power, power factor and energy. The password is a 16-bit number stored
 * in the first two entries of the inherited Password collection, edited through
 * PasswordUShortString, with both properties notifying together. The constructor fills Parameters,
 * sets the default password 1 and then calls Init(). CopySpecific copies the password from another
 * Bzp0203Device.
 */
using System;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Bzp0203Device : Device
    {
        /// <summary>
        /// Constant overrides: every instance reports the Bzp0203 device type and the MODBUS
        /// protocol.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Bzp0203;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        /// <summary>
        /// Both return Visible unconditionally, so any view bound to them offers password entry and
        /// the numeric password field for this device.
        /// </summary>
        public override Visibility PasswordVisibility => Visibility.Visible;

        public override Visibility PasswordUShortVisibility => Visibility.Visible;

        /// <summary>
        /// Backed entirely by Password[0] and Password[1]; it has no field of its own, so its value
        /// is whatever those two bytes currently hold.
        /// </summary>
        public ushort PasswordUShort
        {
            // Two bytes are read from index 0 in machine byte order, little-endian on usual
            // Windows hardware: [0xFF, 0xFF] gives 65535 and [0x01, 0x00] gives 1. Fewer than two
            // bytes in Password makes BitConverter throw.
            get => BitConverter.ToUInt16(Password.ToArray(), 0);
            set
            {
                // GetBytes of a ushort returns exactly two bytes in the same order the getter
                // expects, so setting 300 stores [0x2C, 0x01] on little-endian hardware and the
                // getter returns 300 again.
                var bytes = BitConverter.GetBytes(value).ToList();
                // The loop bound matches the two bytes of a ushort; Password must already have at
                // least two entries, and any later entries are left untouched.
                var iters = 2;
                for (var i = 0; i < iters; i++)
                {
                    Password[i] = bytes[i];
                }

                // PasswordUShortString is derived from this property, so raising both names keeps
                // every binding to the password in step after a write.
                OnPropertyChanged(nameof(PasswordUShort));
                OnPropertyChanged(nameof(PasswordUShortString));
            }
        }

        public string PasswordUShortString
        {
            // Decimal text of the current two-byte value, for example "1" right after
            // construction.
            get => PasswordUShort.ToString();
            set
            {
                // The entered text and the current password are handed to InputValueValidator, and
                // its ushort result is written through the numeric setter, which updates Password
                // bytes 0 and 1 and raises both notifications.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                OnPropertyChanged(nameof(PasswordUShortString));
            }
        }


        /// <summary>
        /// Builds the point list first, then sets the default password, and calls Init() last.
        /// </summary>
        public Bzp0203Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // Entries keep the written order: the TsOprosa poll-state entry, then Ts signals
            // (inputs In 01 to In 10, K1 to K8, bus voltage, then automation, protection, breaker,
            // arc-protection and unit state signals), then Ti values (DI/DO word and status
            // registers, currents in A, line and zero-sequence voltages in kV, frequency in Hz,
            // phase voltages in kV, active, reactive and apparent power, cos and active energy),
            // and last two double TU commands. Each entry is bound to this device and the view
            // model.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                //TC
                new ParameterAddress (Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress ("In 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 08", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 09", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("In 10", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K1", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K2", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K3", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K4", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K5", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K6", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K7", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K8", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BusVoltage, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.UnsuccessfulAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.AtsStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedOperTime, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedResetTime, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BusCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BusCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.SectionCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.SectionCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.AutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.UnsuccessfulAutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CircuitBreakerFailureProtectionStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CurrentStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CbSolenoidFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.IntermediateState, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CircuitBreakerFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ElectromagnetProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.SpontaneousOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BlockingProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BlockingAutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.CbOpeningByCircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ТocVoltageFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.EarthFault, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ReverseInterlockedBusbarProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedClose, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.Disabled, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BusCbOpeningByArcProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.OpeningByArcProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ManualClosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ManualOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.HardwareFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.Blocking, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.Acknowledgment, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpError, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedReady, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedCall, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.PositionRelayIsOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.PositionRelayIsOff, ParameterTypeEnum.Ts, this, viewModel),
                //TI
                new ParameterAddress(Localization.PhythicalDiDo, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister01, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister23, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.StatusRegister45, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("3Io, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineABWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineBCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltageLineCAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ThreeVoltageZeroWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseBWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActivePowerWithUnitKW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ReactivePowerWithUnitKVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ApparentPowerWithUnitKVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress ("cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.ActiveEnergyWithUnitKWH, ParameterTypeEnum.Ti, this, viewModel),
                //TU
                new ParameterAddressTuDouble ($"{Localization.Tu} 01", this, viewModel),
                new ParameterAddressTuDouble (Localization.Acknowledgment, this, viewModel),
            };

            // The default password 1 goes through the setter, so Password holds its two bytes and
            // notifications fire before Init() runs.
            PasswordUShort = 1;

            Init();
        }

        /// <summary>
        /// Only the password is device-specific here, so it is the single value copied, through the
        /// setter, which overwrites this device's Password bytes 0 and 1.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            // The explicit cast throws InvalidCastException when device is another Device type; a
            // null device passes the cast and then fails when its PasswordUShort is read.
            Bzp0203Device dev = (Bzp0203Device)device;
            PasswordUShort = dev.PasswordUShort;
        }
    }
}
