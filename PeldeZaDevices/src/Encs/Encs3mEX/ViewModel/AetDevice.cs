/*
 * Models a MODBUS-polled device whose model, type byte and two 16-bit coefficients all live inside
 * the inherited Password byte array: index 0 holds the model, index 1 the type, indexes 2–3 the
 * first coefficient and 4–5 the second. The numeric coefficient properties read and write those
 * bytes through BitConverter, and each has a string twin for text input that converts through
 * InputValueValidator. Setting the model writes byte 0 and then rebuilds the Parameters list to
 * match it. The rebuild is followed by Init, a Parameters change notification and a refresh of the
 * view model's channel addressing.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Password must already hold at least six bytes when this class is used, because the
    /// constructor's model assignment writes index 0 and the coefficient accessors reach index 5.
    /// </summary>
    public class AetDevice : Device
    {
        /// <summary>
        /// Together with the two overrides below, this reports the Aet device type and MODBUS
        /// polling, and makes the Aet-specific settings panel visible.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        public override Visibility AetVisibility => Visibility.Visible;

        public UInt16 AetK1
        {
            get
            {
                // Reads bytes 2 and 3 in the machine's byte order; on a little-endian machine
                // Password[2]=0x34 and Password[3]=0x12 give 0x1234, which is 4660.
                return BitConverter.ToUInt16(Password.Skip(2).Take(2).ToArray(), 0);
            }
            set
            {
                // Stores the value in the same order the getter reads it, low byte of a
                // little-endian GetBytes result at index 2, so 4660 writes 0x34 then 0x12.
                Password[2] = BitConverter.GetBytes(value)[0];
                Password[3] = BitConverter.GetBytes(value)[1];

                // Both names are raised so that bindings to the number and to its text form
                // refresh from the bytes just written.
                OnPropertyChanged(nameof(AetK1));
                OnPropertyChanged(nameof(AetK1String));
            }
        }

        public string AetK1String
        {
            get
            {
                return AetK1.ToString();
            }
            set
            {
                // Converts the typed text with the current value passed as the second argument,
                // and assigns through AetK1 so the bytes and notifications follow the same path as
                // a numeric set.
                AetK1 = InputValueValidator.ConvertToUint16Valid(value, AetK1);

                OnPropertyChanged(nameof(AetK1String));
            }
        }

        public UInt16 AetK2
        {
            get
            {
                // Reads the second coefficient from bytes 4 and 5 with the same byte order as
                // AetK1, so a maintainer moving either field must keep getter and setter indexes
                // in step.
                return BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
            }
            set
            {
                // Low byte goes to index 4 and high byte to index 5, mirroring the getter's
                // Skip(4).Take(2).
                Password[4] = BitConverter.GetBytes(value)[0];
                Password[5] = BitConverter.GetBytes(value)[1];

                OnPropertyChanged(nameof(AetK2));
                OnPropertyChanged(nameof(AetK2String));
            }
        }

        public string AetK2String
        {
            get
            {
                return AetK2.ToString();
            }
            set
            {
                // Converts the text the same way as AetK1String, with the current AetK2 as the
                // second argument, then stores it through AetK2 so Password bytes 4 and 5 change.
                AetK2 = InputValueValidator.ConvertToUint16Valid(value, AetK2);

                OnPropertyChanged(nameof(AetK2String));
            }
        }

        public Byte AetType
        {
            get
            {
                // The type is the raw byte at index 1; the setter does not check it against
                // AetTypes, and unlike the coefficients it raises no change notification.
                return Password[1];
            }
            set
            {
                Password[1] = value;
            }
        }

        /// <summary>
        /// Holds the eight type bytes offered for AetType; it is assigned after the model in the
        /// constructor, so it is still null while the first parameter rebuild runs.
        /// </summary>
        public List<Byte> AetTypes { get; set; }

        public AetModel AetModel
        {
            get
            {
                // The cast accepts any byte, so a value that matches none of the four listed
                // models still reads back and lands in the default branch of UpdateParameters.
                return (AetModel)Password[0];
            }
            set
            {
                // Byte 0 is written before the rebuild because UpdateParameters switches on this
                // property's getter, which reads that byte.
                Password[0] = (byte)value;

                UpdateParameters();
            }
        }

        public List<AetModel> AetModels { get; set; }

        public AetDevice(Encs3mEXViewModel viewModel, AetModel type) : base(viewModel)
        {
            // The four models offered for selection; filled before the model is assigned so the
            // list exists when the first rebuild raises notifications.
            AetModels = new List<AetModel>()
            {
                AetModel.AET100,
                AetModel.AET200,
                AetModel.AET300,
                AetModel.AET400,
            };
            // Assigning through the property builds the initial parameter list during
            // construction, using _viewModel, which the base constructor is expected to have set.
            AetModel = type;

            // Filled after the model assignment, so code reached from UpdateParameters during
            // construction cannot rely on this list.
            AetTypes = new List<byte>()
            {
                0x0B,
                0x0C,
                0x0D,
                0x0E,
                0x15,
                0x16,
                0x17,
                0x18,
            };
        }

        public override void CopySpecific(Device device)
        {
            // The hard cast throws InvalidCastException if the source is another Device subclass.
            var parameter = (AetDevice)device;

            // Copies only the two coefficients and the type byte; the model, and with it the
            // parameter list, remains this device's own. Each coefficient setter raises its
            // notifications.
            AetK1 = parameter.AetK1;
            AetK2 = parameter.AetK2;
            AetType = parameter.AetType;
        }

        /// <summary>
        /// Replaces Parameters with a new list chosen by the model byte; each larger model extends
        /// the list of the model before it, so entry positions from the start are shared across
        /// models.
        /// </summary>
        public override void UpdateParameters()
        {
            switch (AetModel)
            {
                // Twelve entries: the polling status, four phase voltages, four phase currents and
                // three line voltages.
                case AetModel.AET100:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // The AET100 twelve plus per-phase and total active power, sixteen entries in all.
                case AetModel.AET200:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // The AET200 sixteen plus reactive and apparent power per phase and total, then
                // the three per-phase reactive power labels a second time, twenty-seven entries.
                case AetModel.AET300:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // The AET300 twenty-seven followed by frequency, twenty-eight entries.
                case AetModel.AET400:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // A model byte outside the four known values gets the same twenty-eight entries as
                // AET400.
                default:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress($"I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
            }

            // Init runs after the new collection is assigned, so it works on the list for the
            // current model rather than the previous one.
            Init();

            // Parameters is replaced rather than edited, so a property change is raised for views
            // bound to the collection itself.
            OnPropertyChanged(nameof(Parameters));
            // Channel addressing is refreshed only if the view model already has it, so a null
            // ChannelsAdressing is skipped.
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }
    }
}
