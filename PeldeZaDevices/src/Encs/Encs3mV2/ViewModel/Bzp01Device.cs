/*
 * Models a device of the Bzp01 type, polled over Modbus, with a fixed parameter list and a device
 * password exposed as one 16-bit number. PasswordUShort and PasswordUShortString are two views of
 * the same first two bytes of the base class's Password, so a write through either one raises
 * change notices for both. The constructor fills Parameters, sets the default password to 1 and
 * then calls Init, in that order. CopySpecific carries only the password over from another
 * Bzp01Device; the parameter list is rebuilt by the constructor and is not copied.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Bzp01Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Bzp01; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        /// <summary>
        /// The synchronization setting is shown only when Encs3mV2Features reports, for the current
        /// view model, that Bzp synchronization settings are supported. It is collapsed otherwise,
        /// and the check runs again on every read.
        /// </summary>
        public override Visibility EnableSynchVisibility
        {
            get
            {
                if (Encs3mV2Features.Device_Bzp_Synchrohization_IsSupportSettings(_viewModel) == false)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }


        public override Visibility PasswordUShortVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Reads and writes only the first two bytes of Password with BitConverter, so the byte
        /// order is the machine's. On a little-endian machine the value 1 is stored as Password[0]
        /// = 1, Password[1] = 0, and 0x1234 as 0x34, 0x12. Any bytes of Password past index 1 are
        /// left as they are.
        /// </summary>
        public UInt16 PasswordUShort
        {
            get
            {
                return BitConverter.ToUInt16(this.Password.ToArray(), 0);
            }
            set
            {
                // BitConverter.GetBytes on a UInt16 always yields exactly two bytes, which matches
                // the loop bound of 2.
                List<byte> pass = BitConverter.GetBytes(value).ToList();
                for (int i = 0; i < 2; i++)
                    Password[i] = pass[i];
                OnPropertyChanged("PasswordUShort");
                // Both names are notified because the string property is computed from the number
                // and stores nothing of its own.
                OnPropertyChanged("PasswordUShortString");
            }
        }

        public string PasswordUShortString
        {
            get { return PasswordUShort.ToString(); }
            set
            {
                // The typed text and the current password are both handed to InputValueValidator.
                // Whatever UInt16 comes back is written through PasswordUShort, so the bytes in
                // Password and both change notices follow from that one assignment.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                OnPropertyChanged("PasswordUShortString");
            }
        }

        public Bzp01Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Entries are grouped by kind in this order: one TsOprosa entry, then 48 Ts entries,
            // then 15 Ti entries, then two entries made by
            // Encs3mV2Features.DeviceCreateParameterTu. The list's position order is the order in
            // which they sit in Parameters.
            this.Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress("In 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K1", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K2", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K3", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K4", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K5", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K6", ParameterTypeEnum.Ts, this, viewModel),

                new ParameterAddress(Localization.AtsReady, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.AtsStart, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.OpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.UnsuccessfulAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SectionCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SectionCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BusCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel),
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
                new ParameterAddress(Localization.BusCbOpeningByCircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel),

                new ParameterAddress(Localization.EarthFault, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ReverseInterlockedBusbarProtection, ParameterTypeEnum.Ts, this, viewModel),

                new ParameterAddress(Localization.Close, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Open, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ManualClosing, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.ManualOpening, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.HardwareFailure, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.BzpIedBlocking, ParameterTypeEnum.Ts, this, viewModel),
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
                new ParameterAddress(Localization.VoltagePhaseAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),

                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " 01", this),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Acknowledgment, this),

            };
            // Writing the default goes through the PasswordUShort setter, which writes Password[0]
            // and Password[1]. Password must therefore already exist and hold at least two bytes
            // by this point in the constructor.
            PasswordUShort = 1;

            // Init is called last, after both the parameter list and the default password are in
            // place.
            Init();
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException when the source is not a Bzp01Device, so
            // callers must pass a device of the same type.
            Bzp01Device BZPDevice = (Bzp01Device)device;
            // Assigning through the property copies the number into this device's own Password
            // bytes and raises both change notices.
            this.PasswordUShort = BZPDevice.PasswordUShort;
        }
    }
}
