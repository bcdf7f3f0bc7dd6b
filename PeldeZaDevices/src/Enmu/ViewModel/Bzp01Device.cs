/*
 * Describes a Bzp01 unit polled over MODBUS as a Device. It fixes the device type and protocol,
 * turns on the password controls, and fills Parameters with the point list for this unit. The
 * password is a 16-bit number whose two bytes live in the first two entries of the inherited
 * Password collection. PasswordUShortString wraps that number as text for editing, and each setter
 * raises change notifications for both properties. The constructor builds the point list, sets the
 * default password to 1 and only then calls Init(). CopySpecific carries the password over from
 * another Bzp01Device.
 */
using System;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Bzp01Device : Device
    {
        /// <summary>
        /// Type and Protocol are constant overrides, so every instance of this class reports Bzp01
        /// over MODBUS.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Bzp01;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        /// <summary>
        /// Both visibilities are constant Visible, so any view bound to them shows the password
        /// field and its numeric form for this device.
        /// </summary>
        public override Visibility PasswordVisibility => Visibility.Visible;

        public override Visibility PasswordUShortVisibility => Visibility.Visible;

        /// <summary>
        /// Numeric view over the first two Password entries only; entries at index 2 and later are
        /// neither read into the value nor changed by the setter.
        /// </summary>
        public ushort PasswordUShort
        {
            // BitConverter reads bytes 0 and 1 in machine byte order, which is little-endian on
            // usual Windows hardware, so Password = [0x39, 0x30, ...] reads as 0x3039 = 12345; a
            // Password with fewer than two bytes makes BitConverter throw.
            get => BitConverter.ToUInt16(Password.ToArray(), 0);
            set
            {
                // GetBytes produces the bytes in the same machine order the getter reads, so a
                // value survives a set followed by a get unchanged; for 1 on little-endian
                // hardware this is [1, 0].
                var bytes = BitConverter.GetBytes(value).ToList();
                // A ushort has exactly two bytes, and they go into Password[0] and Password[1];
                // Password must already hold at least two entries for the indexed writes.
                var iters = 2;
                for (var i = 0; i < iters; i++)
                {
                    Password[i] = bytes[i];
                }

                // The string property has no storage of its own and is computed from this one, so
                // both names are raised to refresh bindings on either.
                OnPropertyChanged(nameof(PasswordUShort));
                OnPropertyChanged(nameof(PasswordUShortString));
            }
        }

        public string PasswordUShortString
        {
            get => PasswordUShort.ToString();
            set
            {
                // Text from the editor goes to InputValueValidator together with the current
                // password, and the ushort it returns is stored through the numeric setter, which
                // rewrites Password bytes 0 and 1 and raises both notifications.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                OnPropertyChanged(nameof(PasswordUShortString));
            }
        }


        /// <summary>
        /// Builds the point list, then sets the default password, then calls Init(), in that order.
        /// </summary>
        public Bzp01Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // Entries keep the order written here: the poll-state entry of type TsOprosa first,
            // then the Ts discrete signals (inputs In 01 to In 07, K1 to K6, then protection,
            // automation and breaker states), then the Ti measurements (the DI/DO word and status
            // registers, phase and zero-sequence currents in A, then line, zero-sequence and phase
            // voltages in kV), and last two double TU commands. Each entry receives this device
            // and the view model.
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
                new ParameterAddress ("K1", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K2", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K3", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K4", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K5", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress ("K6", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.AtsReady, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.AtsStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.OpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.UnsuccessfulAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.SectionCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.SectionCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BusCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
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
                new ParameterAddress (Localization.BusCbOpeningByCircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.EarthFault, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ReverseInterlockedBusbarProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.Close, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.Open, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ManualClosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.ManualOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.HardwareFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress (Localization.BzpIedBlocking, ParameterTypeEnum.Ts, this, viewModel),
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
                new ParameterAddress (Localization.VoltagePhaseAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseBWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress (Localization.VoltagePhaseCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                //TU
                new ParameterAddressTuDouble ($"{Localization.Tu} 01", this, viewModel),
                new ParameterAddressTuDouble (Localization.Acknowledgment, this, viewModel),
            };

            // The default password 1 is written through the setter, so Password[0] and Password[1]
            // hold its bytes and notifications fire; this runs before Init(), so Init already sees
            // the password set.
            PasswordUShort = 1;

            Init();
        }

        /// <summary>
        /// Copies only the Bzp01-specific state, the numeric password; it goes through the setter,
        /// so bytes 0 and 1 of this device's Password are overwritten and notifications fire.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            // The explicit cast throws InvalidCastException when device is another Device type; a
            // null device passes the cast and then fails when its PasswordUShort is read.
            Bzp01Device dev = (Bzp01Device)device;
            PasswordUShort = dev.PasswordUShort;
        }
    }
}
