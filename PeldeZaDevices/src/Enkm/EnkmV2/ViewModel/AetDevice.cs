/*
 * Models a MODBUS-polled device of the AET kind whose settings are all stored in the inherited
 * Password byte array: byte 0 holds the model, byte 1 the type, and bytes 2–3 and 4–5 hold the
 * 16-bit K1 and K2 values. The properties read and write those bytes directly, and the string
 * wrappers let text fields edit K1 and K2 through InputValueValidator. Setting the model rebuilds
 * the Parameters collection for that model, runs Init, raises a change notification and asks the
 * view model's channel addressing to refresh. The constructor sets the model, so a parameter list
 * exists as soon as the object is built.
 */
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class AetDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.Aet;
            }
        }
        
        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.MODBUS;
            }
        }

        /// <summary>
        /// Returns Visible, so any view element bound to this property is shown for this device
        /// kind.
        /// </summary>
        public override Visibility AdditionalParametersVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Also Visible; together with the property above, it lets the K1, K2, type and model
        /// fields defined below be shown for this device.
        /// </summary>
        public override Visibility AetVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region Параметры модели АЕТ

        public string AetK1Description
        {
            get
            {
                // The inner Format yields "K1". The outer Format gets no arguments and returns
                // that text unchanged, because it has no braces.
                return string.Format(string.Format("K{0}", 1));
            }
        }

        public string AetK1ToolTip
        {
            get
            {
                // The tooltip reuses the description text, so both always show the same label.
                return AetK1Description;
            }
        }

        /// <summary>
        /// K1 occupies Password[2] and Password[3], and the two bytes are read and written in
        /// BitConverter's host byte order. On a little-endian host, K1 = 300 (0x012C) is stored as
        /// Password[2] = 0x2C and Password[3] = 0x01, and reading those bytes back gives 300.
        /// </summary>
        public ushort AetK1
        {
            get
            {
                // Skip(2).Take(2) copies exactly bytes 2 and 3 into a new two-byte array, so the
                // conversion always starts at offset 0 of that copy.
                return System.BitConverter.ToUInt16(Password.Skip(2).Take(2).ToArray(), 0);
            }
            set
            {
                // Each call to GetBytes returns a fresh two-byte array. Index 0 goes to the lower
                // Password slot and index 1 to the higher, which mirrors the getter's read order.
                Password[2] = System.BitConverter.GetBytes(value)[0];
                Password[3] = System.BitConverter.GetBytes(value)[1];
                // Both names are raised because the numeric and text forms read the same bytes. A
                // field bound to the string form would otherwise keep showing the old value.
                OnPropertyChanged("AetK1");
                OnPropertyChanged("AetK1String");
            }
        }

        public string AetK1String
        {
            get { return AetK1.ToString(); }
            set
            {
                // The typed text is converted by InputValueValidator, with the current K1 passed
                // as the second argument. The result is assigned through AetK1, so the bytes are
                // written and both notifications fire there.
                AetK1 = InputValueValidator.ConvertToUint16Valid(value, AetK1);
                OnPropertyChanged("AetK1String");
            }
        }

        public string AetK2Description
        {
            get
            {
                // Same construction as the K1 label, giving "K2".
                return string.Format(string.Format("K{0}", 2));
            }
        }

        public string AetK2ToolTip
        {
            get
            {
                return AetK2Description;
            }
        }

        /// <summary>
        /// K2 uses the same encoding as K1, two bytes further along in Password[4] and Password[5].
        /// For example, 1000 (0x03E8) is stored as 0xE8 then 0x03 on a little-endian host.
        /// </summary>
        public ushort AetK2
        {
            get
            {
                return System.BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
            }
            set
            {
                Password[4] = System.BitConverter.GetBytes(value)[0];
                Password[5] = System.BitConverter.GetBytes(value)[1];
                OnPropertyChanged("AetK2");
                // As with K1, the string form is notified too, because it reads the same two
                // bytes.
                OnPropertyChanged("AetK2String");
            }
        }

        public string AetK2String
        {
            get { return AetK2.ToString(); }
            set
            {
                // Goes through AetK2, so the byte writes and notifications happen in one place.
                AetK2 = InputValueValidator.ConvertToUint16Valid(value, AetK2);
                OnPropertyChanged("AetK2String");
            }
        }

        public string AetTypeDescription
        {
            get
            {
                // Format is called with no arguments, so the localized text is returned as is.
                return string.Format(Localization.IedConfiguration);
            }
        }

        public string AetTypeToolTip
        {
            get
            {
                return AetTypeDescription;
            }
        }

        /// <summary>
        /// The type is the raw byte Password[1]. Unlike K1 and K2, this setter raises no change
        /// notification, so a binding only sees a new value when it re-reads the property.
        /// </summary>
        public byte AetType
        {
            get
            {
                return Password[1];
            }
            set
            {
                Password[1] = value;
            }
        }

        /// <summary>
        /// Holds the byte values offered for AetType: eight entries, filled in by the constructor
        /// after the model is set.
        /// </summary>
        public List<byte> AetTypes { get; set; }

        public string AetModelDescription
        {
            get
            {
                return string.Format(Localization.IedModel);
            }
        }

        public string AetModelToolTip
        {
            get
            {
                return AetModelDescription;
            }
        }

        /// <summary>
        /// The model is stored as a single byte in Password[0] and cast straight to the enum. A
        /// byte that matches none of the four listed models still casts, and UpdateParameters then
        /// takes its default branch.
        /// </summary>
        public AetModel AetModel
        {
            get
            {
                return (AetModel)Password[0];
            }
            set
            {
                // The byte is written before UpdateParameters runs, because the switch there reads
                // the model back from Password[0].
                Password[0] = (byte)value;
                // Rebuilds the whole parameter list for the new model. Changing the model
                // therefore replaces every ParameterAddress object, not only the additional ones.
                UpdateParameters();
            }
        }

        public List<AetModel> AetModels { get; set; }

        #endregion

        public AetDevice(EnkmV2ViewModel viewModel, AetModel type) : base(viewModel)
        {
            // AetModels is filled before the model is assigned. Anything that reads the list of
            // choices during the assignment below therefore already finds all four entries.
            AetModels = new List<AetModel>
            {
                AetModel.AET100,
                AetModel.AET200,
                AetModel.AET300,
                AetModel.AET400
            };
            // Assigning through the property runs UpdateParameters during construction. This
            // relies on Password and _viewModel being usable once base(viewModel) has run.
            AetModel = type;
            AetTypes = new List<byte>
            {
                11,
                12,
                13,
                14,
                21,
                22,
                23,
                24
            };
        }

        public override void CopySpecific(Device device)
        {
            // The direct cast throws InvalidCastException if the source is not an AetDevice, so
            // callers must only pass a device of the same kind.
            var aetDevice = (AetDevice)device;
            // K1, K2 and the type byte are copied, but the model byte is not. The parameter list
            // of this device is not rebuilt by this method.
            AetK1 = aetDevice.AetK1;
            AetK2 = aetDevice.AetK2;
            AetType = aetDevice.AetType;
        }

        public override void UpdateParameters()
        {
            // Each case builds a new ObservableCollection of labels. A Ti entry is created for
            // each measured value, and a single Ts entry, TsState, always comes last.
            switch (AetModel)
            {
                // AET100 gets 12 entries: four phase voltages (A, B, C, 0), four currents, three
                // line voltages, then TsState.
                case AetModel.AET100:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, _viewModel)
                    };
                    break;
                // AET200 keeps the 11 Ti entries of AET100 in the same order and appends active
                // power for phases A, B, C and the total, giving 15 Ti entries plus TsState, 16 in
                // all.
                case AetModel.AET200:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),

                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, _viewModel)
                    };
                    break;
                // AET300 extends the AET200 list with four reactive-power, four apparent-power and
                // three more reactive-power entries. That gives 26 Ti entries plus TsState, 27 in
                // all.
                case AetModel.AET300:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, _viewModel),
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

                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, _viewModel)
                    };
                    break;
                // AET400 is the AET300 list with a frequency entry added before TsState: 27 Ti
                // entries plus TsState, 28 in all.
                case AetModel.AET400:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, _viewModel),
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

                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, _viewModel)
                    };
                    break;
                // Reached when Password[0] holds a byte other than the four listed models. It
                // builds a 28-entry list like AET400's, except that the line CA voltage uses the
                // Localization.VoltageLineCA label instead of the one with the unit suffix.
                default:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, _viewModel),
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

                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, _viewModel)
                    };
                    break;
            }
            // Init runs on the freshly assigned collection before anyone is notified, so listeners
            // see the list in its initialised state.
            Init();
            // Every branch above replaces the collection instead of editing it. Bindings still
            // holding the old instance only switch over because of this notification.
            OnPropertyChanged("Parameters");
            // The channel addressing object may not exist yet, so it is refreshed only when
            // present. When it is present, it is refreshed so that it reflects the new parameter
            // list.
            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }
    }
}
