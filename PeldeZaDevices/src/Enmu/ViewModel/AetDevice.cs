/*
 * Presents a MODBUS-polled device of the Aet kind as a view model. Its settings are packed into
 * the inherited Password byte array: byte 0 holds the model, byte 1 the type, bytes 2–3 hold AetK1
 * and bytes 4–5 hold AetK2. Each numeric value also has a string wrapper that parses text input,
 * writes through the numeric setter, and raises change notifications for both forms. Assigning
 * AetModel writes byte 0 and rebuilds the Parameters collection, which grows from 12 entries for
 * AET100 to 28 for AET400. The constructor sets the model through that property, so the first
 * Parameters build happens during construction.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
  /// <summary>
  /// Keeps each stored setting inside Password rather than in fields of its own. The two List
  /// properties are separate from that array and only hold the choices offered for the model and
  /// the type.
  /// </summary>
  public class AetDevice : Device
  {

    public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
    public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

    #region Aet

    /// <summary>
    /// Fixed at Visible for this class. The value is WPF's Visibility type, so it is meant to be
    /// read by a view element.
    /// </summary>
    public override Visibility AetVisibility => Visibility.Visible;

    /// <summary>
    /// A 16-bit value held in Password bytes 2 and 3, in BitConverter's platform byte order, so
    /// reads and writes always match each other. Example on a little-endian machine: 4660 (0x1234)
    /// is stored as Password[2] = 0x34 and Password[3] = 0x12.
    /// </summary>
    public ushort AetK1
    {
      // Skip and Take copy the two bytes into a new array. If Password has fewer than 4 bytes,
      // that array is shorter than 2 and ToUInt16 throws ArgumentException.
      get => System.BitConverter.ToUInt16(Password.Skip(2).Take(2).ToArray(), 0);
      set
      {
        Password[2] = System.BitConverter.GetBytes(value)[0];
        Password[3] = System.BitConverter.GetBytes(value)[1];
        // AetK1String has no storage of its own and is computed from AetK1, so both names are
        // notified whenever the bytes change.
        OnPropertyChanged();
        OnPropertyChanged(nameof(AetK1String));
      }
    }
    /// <summary>
    /// The text setter passes the input and the current AetK1 to InputValueValidator, then assigns
    /// the result through AetK1. That updates bytes 2–3 and raises both notifications, and the
    /// trailing call raises AetK1String once more.
    /// </summary>
    public string AetK1String { get => AetK1.ToString(); set { AetK1 = InputValueValidator.ConvertToUint16Valid(value, AetK1); OnPropertyChanged(); } }

    /// <summary>
    /// Same layout as AetK1, but stored in Password bytes 4 and 5. With 4660 on a little-endian
    /// machine, Password[4] = 0x34 and Password[5] = 0x12.
    /// </summary>
    public ushort AetK2
    {
      // Needs Password to hold at least 6 bytes; with fewer, ToUInt16 receives a short array and
      // throws.
      get => System.BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
      set
      {
        Password[4] = System.BitConverter.GetBytes(value)[0];
        Password[5] = System.BitConverter.GetBytes(value)[1];
        OnPropertyChanged();
        OnPropertyChanged(nameof(AetK2String));
      }
    }
    /// <summary>
    /// Works like AetK1String: it converts through InputValueValidator with the current AetK2,
    /// writes through AetK2, then re-raises AetK2String.
    /// </summary>
    public string AetK2String { get => AetK2.ToString(); set { AetK2 = InputValueValidator.ConvertToUint16Valid(value, AetK2); OnPropertyChanged(); } }

    /// <summary>
    /// Reads and writes Password byte 1 as a raw byte. Unlike the K1 and K2 setters, this setter
    /// raises no change notification, and any byte is stored as given, whether or not it appears in
    /// AetTypes.
    /// </summary>
    public byte AetType { get => Password[1]; set => Password[1] = value; }
    /// <summary>
    /// The values offered for AetType. The constructor fills it with eight codes, 11–14 and 21–24.
    /// </summary>
    public List<byte> AetTypes { get; set; }

    /// <summary>
    /// Casts byte 0 to the enum, so a byte that matches no named member still yields a value and
    /// reaches the default branch of UpdateParameters. Every assignment rebuilds Parameters, even
    /// when the model does not change, and no notification is raised for AetModel itself.
    /// </summary>
    public AetModel AetModel { get => (AetModel)Password[0]; set { Password[0] = (byte)value; UpdateParameters(); } }
    /// <summary>
    /// The model choices, listed in the constructor in order from AET100 to AET400.
    /// </summary>
    public List<AetModel> AetModels { get; set; }



    #endregion

    /// <summary>
    /// The base constructor runs first. This body then fills AetModels, sets the model (which
    /// builds Parameters), and finally fills AetTypes.
    /// </summary>
    public AetDevice(EnmuViewModel viewModel, AetModel type) : base(viewModel)
    {
      AetModels = new List<AetModel>()
      {
        AetModel.AET100,
        AetModel.AET200,
        AetModel.AET300,
        AetModel.AET400,
      };

      // Assigned through the property rather than straight into byte 0, so UpdateParameters runs
      // and builds the first Parameters. That call dereferences _viewModel, so _viewModel must not
      // be null at this point.
      AetModel = type;
      // Assigned after the model, so AetTypes is still null while the UpdateParameters call above
      // runs; UpdateParameters does not read it.
      AetTypes = new List<byte>() { 11, 12, 13, 14, 21, 22, 23, 24 };
    }

    /// <summary>
    /// Copies K1, K2 and the type byte from another device. The model in byte 0 is not copied, so
    /// this device's Parameters list stays as it is.
    /// </summary>
    public override void CopySpecific(Device device)
    {
      // A direct cast, so passing any Device that is not an AetDevice throws InvalidCastException.
      AetDevice ees = (AetDevice)device;

      // Goes through the setters, so the bytes are rewritten and both K1 and K2 raise their number
      // and string notifications. AetType is copied without a notification.
      AetK1 = ees.AetK1;
      AetK2 = ees.AetK2;
      AetType = ees.AetType;

    }

    /// <summary>
    /// Replaces Parameters with a new ObservableCollection chosen by the current model, discarding
    /// the old ParameterAddress objects. Each new entry receives this device and _viewModel. The
    /// first entry is always the TsOprosa state, and the rest are Ti measurements.
    /// </summary>
    public override void UpdateParameters()
    {
      // Each case below lists everything from the case before it and then adds more entries, so
      // the list only grows from one model to the next.
      switch (AetModel)
      {
        // AET100: the state entry, four phase voltages, four currents and three line voltages, for
        // 12 entries.
        case AetModel.AET100:
          Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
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
        // AET200: the 12 AET100 entries plus active power for phases A, B and C and the total, for
        // 16 entries.
        case AetModel.AET200:
          Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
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
        // AET300: the 16 AET200 entries plus reactive power for three phases and the total,
        // apparent power for three phases and the total, and three further reactive phase entries,
        // for 27 entries.
        case AetModel.AET300:
          Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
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
        // AET400: the 27 AET300 entries with frequency appended last, for 28 entries.
        case AetModel.AET400:
          Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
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
        // Reached by any byte 0 value that is not one of the four named models, for example 7. It
        // builds the same 28-entry list as AET400.
        default:
          Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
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
      // Runs only after Parameters holds the new collection.
      Init();
      // Raised here so that bound views pick up the newly created collection in place of the old
      // one.
      OnPropertyChanged(nameof(Parameters));
      // The guard skips the channel refresh when ChannelsAdressing is null. In every other case,
      // its own UpdateParameters runs after this device's list has been replaced.
      if (_viewModel.ChannelsAdressing != null)
        _viewModel.ChannelsAdressing.UpdateParameters();
    }
  }
}
