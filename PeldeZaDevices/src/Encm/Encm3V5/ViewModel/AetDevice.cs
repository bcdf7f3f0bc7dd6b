/*
 * Exposes a Modbus-polled device whose model, type byte and two 16-bit values are all stored
 * packed inside the inherited Password byte buffer. Byte 0 holds the model, byte 1 the type, bytes
 * 2–3 the first ushort and bytes 4–5 the second. Changing the model rebuilds the Parameters list
 * for that model, runs the base Init, notifies bindings and asks the view model's channel
 * addressing to refresh. The constructor fills the model list, assigns the model (which triggers
 * the first rebuild) and then fills a list of eight type byte values. CopySpecific takes the type
 * byte and both ushort values from another device of this class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AetDevice : Device
    {
        #region override properties

        /// <summary>
        /// Fixed overrides: the device reports the Aet type and the Modbus protocol, and
        /// AetVisibility returns Visible so elements bound to it are shown for this class.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Aet; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        public override Visibility AetVisibility
        {
            get { return Visibility.Visible; }
        }

        #endregion

        #region Property

        public ushort AetK1
        {
            get
            {
                // Reads Password bytes 2 and 3 and combines them in the platform byte order. On a
                // little-endian machine, Password[2]=0x34 and Password[3]=0x12 give 0x1234 (4660).
                // Password must hold at least four bytes here, otherwise the array passed to
                // ToUInt16 is shorter than two and the call throws.
                return System.BitConverter.ToUInt16(Password.Skip(2).Take(2).ToArray(), 0);
            }
            set
            {
                // The bytes are stored in the same order the getter reads them, so a value
                // round-trips unchanged. For example, 4660 stores 0x34 at index 2 and 0x12 at
                // index 3 on a little-endian machine.
                Password[2] = System.BitConverter.GetBytes(value)[0];
                Password[3] = System.BitConverter.GetBytes(value)[1];
                // Both names are raised because AetK1String is derived from this value and would
                // otherwise keep showing the old text.
                OnPropertyChanged("AetK1");
                OnPropertyChanged("AetK1String");
            }
        }

        public string AetK1String
        {
            get { return AetK1.ToString(); }
            set
            {
                // The typed text goes through InputValueValidator, with the current AetK1 passed
                // as the second argument. The result is stored via the AetK1 setter, which writes
                // Password bytes 2–3 and raises both notifications. AetK1String is then raised
                // once more.
                AetK1 = InputValueValidator.ConvertToUint16Valid(value, AetK1);
                OnPropertyChanged("AetK1String");
            }
        }

        public ushort AetK2
        {
            get
            {
                // Uses the same packing as AetK1 but over Password bytes 4 and 5. The buffer
                // therefore needs at least six bytes for this getter not to throw.
                return System.BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
            }
            set
            {
                // Writes the two bytes in the order the getter reads them, then notifies both the
                // numeric and the text form.
                Password[4] = System.BitConverter.GetBytes(value)[0];
                Password[5] = System.BitConverter.GetBytes(value)[1];
                OnPropertyChanged("AetK2");
                OnPropertyChanged("AetK2String");
            }
        }

        public string AetK2String
        {
            get { return AetK2.ToString(); }
            set
            {
                // Follows the same conversion path as AetK1String, writing Password bytes 4–5
                // through the AetK2 setter.
                AetK2 = InputValueValidator.ConvertToUint16Valid(value, AetK2);
                OnPropertyChanged("AetK2String");
            }
        }

        public byte AetType
        {
            // The type is the raw byte at Password index 1, with no conversion. The setter only
            // writes that byte and raises no property notification.
            get { return Password[1]; }
            set
            {
                Password[1] = value;
            }
        }

        /// <summary>
        /// The constructor fills this with eight fixed byte values. AetType itself accepts any
        /// byte.
        /// </summary>
        public List<byte> AetTypes { get; set; }

        public AetModel AetModel
        {
            // The model is the byte at Password index 0 cast to AetModel. A byte that matches none
            // of the four listed models still casts and falls into the default branch of
            // UpdateParameters.
            get { return (AetModel)Password[0]; }
            set
            {
                // The byte must be written before UpdateParameters runs, because its switch reads
                // AetModel back from Password[0]. The call then replaces Parameters entirely for
                // the new model.
                Password[0] = (byte)value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// The constructor fills this with the four models from AET100 to AET400, in that order.
        /// </summary>
        public List<AetModel> AetModels { get; set; }
        
        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor runs first. It must leave _viewModel and Password usable, because
        /// the AetModel assignment below writes Password[0] and immediately rebuilds Parameters.
        /// </summary>
        public AetDevice(Encm3V5ViewModel viewModel, AetModel type)
            : base(viewModel)
        {
            AetModels = new List<AetModel>
            {
                AetModel.AET100,
                AetModel.AET200,
                AetModel.AET300,
                AetModel.AET400
            };
            // Assigning through the property rather than the byte triggers the first
            // UpdateParameters call, so a new device starts with the parameter list for its model.
            // AetTypes is filled afterwards and is not read during that rebuild.
            AetModel = type;
            AetTypes = new List<byte>
            {
                0x0B,
                0x0C,
                0x0D,
                0x0E,
                0x15,
                0x16,
                0x17,
                0x18
            };
        }

        #endregion

        /// <summary>
        /// The cast throws InvalidCastException if device is not an AetDevice. Only the two ushort
        /// values and the type byte are copied, through their setters, so Password bytes 1 to 5 end
        /// up equal to the source's and the K1/K2 notifications fire. Byte 0 (the model) and the
        /// Parameters list are left as they were.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var source = (AetDevice)device;
            AetK1 = source.AetK1;
            AetK2 = source.AetK2;
            AetType = source.AetType;
        }

        /// <summary>
        /// Rebuilds Parameters from scratch for the current model. Each list starts with one
        /// TsOprosa state entry followed by Ti measurements. Every larger model's list begins with
        /// the smaller model's entries in the same order, so entries the models share keep the same
        /// positions.
        /// </summary>
        public override void UpdateParameters()
        {
            switch (AetModel)
            {
                // 12 entries: the state entry, phase voltages A, B, C and 0, currents Ia, Ib, Ic
                // and I0, and line voltages AB, BC and CA.
                case AetModel.AET100:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                         {
                            new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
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
                            new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel)
                         };
                    break;
                // 16 entries: the AET100 set plus active power for phases A, B and C and the
                // total.
                case AetModel.AET200:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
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
                        new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                // 27 entries: the AET200 set plus reactive power A, B, C and total, then apparent
                // power A, B, C and total, then three further reactive power phase entries with
                // the same captions.
                case AetModel.AET300:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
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
                    };
                    break;
                // 28 entries: the full AET300 set followed by a frequency entry.
                case AetModel.AET400:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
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
                    };
                    break;
                // Any Password[0] value outside the four cases above gets the same 28-entry list
                // as AET400.
                default:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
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
                    };
                    break;
            }
            // Init runs on the new collection before anyone is notified, so its base-class setup
            // is complete by the time bindings re-read Parameters.
            Init();
            // The collection object itself was replaced, so an explicit property notification is
            // needed for bindings to move from the old collection to the new one.
            OnPropertyChanged("Parameters");
            // When the view model has a ChannelsAdressing object, it is refreshed too so it works
            // from the new parameter list. When there is none, the refresh is skipped.
            if (_viewModel.ChannelsAdressing != null)
                _viewModel.ChannelsAdressing.UpdateParameters();
        }
    }
}
