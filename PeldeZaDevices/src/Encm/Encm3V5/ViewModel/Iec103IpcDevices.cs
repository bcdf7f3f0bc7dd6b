/*
 * Defines view models for three polled device types. The IEC 103 device lets the user add and
 * remove two kinds of ASDU groups, Ts and Ti, up to 64 of each, through commands that are also
 * shown in context menus. Each add or remove rebuilds the flat Parameters collection from those
 * groups and renames every group and parameter by position, while keeping the TsOprosa and Tu
 * parameters. The Ipc17 and Ipc3 devices build a fixed parameter list once in the constructor and
 * keep three option flags in the first three bytes of Password. All three override base Device
 * members to choose protocol, device type and which settings the UI shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.XPath;
using PeldeZa.Properties;
using EnsCommon;
using Visibility = System.Windows.Visibility;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel {
    /// <summary>
    /// IEC 103 device whose Ts and Ti parameters are not fixed but come from user-managed ASDU
    /// groups, so Parameters must be rebuilt by UpdateParameters whenever ListAsduTs or ListAsduTi
    /// changes.
    /// </summary>
    public class Iec103Device : Device {
        /// <summary>
        /// Holds the groups picked by the last Ts remove, in list order; it is replaced on every
        /// removal.
        /// </summary>
        private List<Iec103AsduTs> _removeListAsduTs;
        private List<Iec103AsduTi> _removeListAsduTi;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec103Ied;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC103;

        public override Visibility AsduVisibility => Visibility.Visible;

        public override Visibility EnableSynchVisibility => Visibility.Visible;

        public override Visibility Iec103SettingsVisibility => Visibility.Visible;

        public override bool IsHasGroups => false;

        public override bool CanSetTuAddress => true;

        public override bool TuAddressCommentAvailable => true;

        public ObservableCollection<Iec103AsduTs> ListAsduTs { get; set; }
        public ObservableCollection<ContextMenuItem> AsduTsContextMenuItems { get; set; }
        public ObservableCollection<Iec103AsduTi> ListAsduTi { get; set; }
        public ObservableCollection<ContextMenuItem> AsduTiContextMenuItems { get; set; }


        public override Visibility NumTuVisibility => Visibility.Visible;

        /// <summary>
        /// The setter clamps to 2048, so setting 5000 stores 2048. UpdateDynamicParameters then
        /// regenerates the Tu parameters from _numTU, the field the getter reads. NumTuString is
        /// notified as well because it is shown alongside NumTu.
        /// </summary>
        public override ushort NumTu {
            get => _numTU;
            set {
                if (value > 2048) {
                    value = 2048;
                }

                SetNumTuWithoutUpdate(value);

                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);

                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        /// <summary>
        /// Device Iec103 - Bits including/excluding
        /// </summary>
        public override bool BitsAvailability => Encm3V5Features.Device_Iec103_Bits_Available(_viewModel);

        /// <summary>
        /// False - available Other bits for Iec103, Converts to RequestFixedLenLinkLayer
        /// True - available Fcb bit for Iec103, Converts to RequestVariableLenLinkLayer
        /// </summary>
        public bool FcbBit {
            // Bit 0 of Password[0] is stored inverted: a clear bit reads as true. For example,
            // Password[0] = 0x02 has bit 0 clear, so FcbBit is true.
            get => !Convert.ToBoolean(Password[0] & 0x01);
            set {
                // Only bit 0 changes, so CuBit in bit 1 and any higher bits in the same byte keep
                // their values.
                Password[0] = value ? (byte)(Password[0] & ~0b00000001) : (byte)(Password[0] | 0b00000001);
                OnPropertyChanged(nameof(FcbBit));
            }
        }

        /// <summary>
        /// False - available Other bits for Iec103, Converts to FixedLength
        /// True - available Cu bit for Iec103, Converts to VariableLength
        /// </summary>
        public bool CuBit {
            // Same inverted convention on bit 1. With Password[0] = 0x03, both FcbBit and CuBit
            // read false.
            get => !Convert.ToBoolean(Password[0] & 0x02);
            set {
                Password[0] = value ? (byte)(Password[0] & ~0b00000010) : (byte)(Password[0] | 0b00000010);
                OnPropertyChanged(nameof(CuBit));
            }
        }

        /// <summary>
        /// Order matters here. Parameters is seeded with a TsOprosa entry before UpdateParameters
        /// runs, because UpdateParameters calls First() on that entry and would throw if none
        /// existed.
        /// </summary>
        public Iec103Device(Encm3V5ViewModel viewModel) : base(viewModel) {
            ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            ListAsduTi = new ObservableCollection<Iec103AsduTi>();

            // Setting both to true clears bits 0 and 1 of Password[0]. A new device therefore
            // starts with both options enabled.
            FcbBit = true;
            CuBit = true;

            // Each execution creates a fresh Iec103AsduTs owned by this device. CanAddAsduTs gates
            // the command.
            AddAsduTsCommand = new DelegateCommand(
                a => AddAsduTsFunction(new Iec103AsduTs(this, viewModel)),
                p => CanAddAsduTs());

            RemoveAsduTsCommand = new DelegateCommand(
                a => RemoveAsduTsFunction(),
                p => CanRemoveAsduTsDevices());

            // The menu items share the same command instances, so RaiseCanExecuteChanged on these
            // commands also updates whether each menu entry is enabled.
            AsduTsContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTsCommand));
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTsCommand));

            AddAsduTiCommand = new DelegateCommand(
                a => AddAsduTiFunction(new Iec103AsduTi(this, viewModel)),
                p => CanAddAsduTi());

            RemoveAsduTiCommand = new DelegateCommand(
                a => RemoveAsduTiFunction(),
                p => CanRemoveAsduTiDevices());

            AsduTiContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTiCommand));
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTiCommand));

            //Необходимо для корректного формирования Iec103Device из-за Iec103AsduTs и Iec103AsduTi
            Parameters = new ObservableCollection<ParameterAddress>() {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            // Builds the initial Parameters from the still-empty ASDU lists. Only the seeded
            // TsOprosa entry remains afterwards.
            UpdateParameters();

            Init();
        }

        /// <summary>
        /// The add and remove predicates depend on ListAsduTs.Count. They are re-queried here after
        /// each change so the buttons and menu items match the new count.
        /// </summary>
        public void UpdateAsduTsContextMenu() {
            AddAsduTsCommand.RaiseCanExecuteChanged();
            RemoveAsduTsCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand AddAsduTsCommand { get; set; }

        /// <summary>
        /// Caps the list at 64 groups: with 63 the command is enabled, with 64 it is disabled.
        /// </summary>
        private bool CanAddAsduTs() {
            return ListAsduTs.Count < 64;
        }

        /// <summary>
        /// Steps run in this order: add the group, rebuild Parameters so its Ts entries appear and
        /// all names are renumbered, then refresh the command states for the new count.
        /// </summary>
        private void AddAsduTsFunction(Iec103AsduTs iec103AsduTs) {
            ListAsduTs.Add(iec103AsduTs);
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        /// <summary>
        /// Ti counterpart of UpdateAsduTsContextMenu, called after every Ti add or remove.
        /// </summary>
        public void UpdateAsduTiContextMenu() {
            AddAsduTiCommand.RaiseCanExecuteChanged();
            RemoveAsduTiCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand AddAsduTiCommand { get; set; }

        /// <summary>
        /// Same 64-group cap as the Ts list, counted separately.
        /// </summary>
        private bool CanAddAsduTi() {
            return ListAsduTi.Count < 64;
        }

        private void AddAsduTiFunction(Iec103AsduTi iec103AsduTi) {
            ListAsduTi.Add(iec103AsduTi);
            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        public DelegateCommand RemoveAsduTsCommand { get; set; }

        /// <summary>
        /// Enabled whenever at least one group exists, whatever is selected. An empty or null
        /// selection is handled inside RemoveAsduTsFunction.
        /// </summary>
        private bool CanRemoveAsduTsDevices() {
            return ListAsduTs.Count >= 1;
        }

        /// <summary>
        /// Returns the selected groups in ListAsduTs order, not selection order, and drops anything
        /// not in the list. For example, list [A, B, C] with selection [C, A] gives [A, C].
        /// </summary>
        private List<Iec103AsduTs> SortSelectListAsduTs(List<Iec103AsduTs> listAsduTs) {
            return ListAsduTs.Where(d => listAsduTs.Contains(d)).ToList();
        }

        private void RemoveAsduTsFunction() {
            // The command's sender holds the selected items as an IList. With no sender, nothing
            // is removed. Cast throws if any selected item is not an Iec103AsduTs.
            var remove = (System.Collections.IList)RemoveAsduTsCommand.sender;

            if (remove == null) {
                return;
            }

            _removeListAsduTs = null;
            _removeListAsduTs = SortSelectListAsduTs(remove.Cast<Iec103AsduTs>().ToList());

            // Iterates the separately built list, not the sender, while removing from ListAsduTs.
            foreach (var iec103AsduTs in _removeListAsduTs) {
                ListAsduTs.Remove(iec103AsduTs);
            }

            // The rebuild renumbers the remaining groups. Removing group 2 of 3 turns the former
            // group 3 into "Asdu Ts 2", and its parameters are renamed to match.
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        public DelegateCommand RemoveAsduTiCommand { get; set; }

        private bool CanRemoveAsduTiDevices() {
            return ListAsduTi.Count >= 1;
        }

        /// <summary>
        /// Same filtering and ordering as SortSelectListAsduTs, applied to ListAsduTi.
        /// </summary>
        private List<Iec103AsduTi> SortSelectListAsduTi(List<Iec103AsduTi> listAsduTi) {
            return ListAsduTi.Where(d => listAsduTi.Contains(d)).ToList();
        }

        /// <summary>
        /// Ti counterpart of RemoveAsduTsFunction, with the same null check, list-order removal and
        /// rebuild.
        /// </summary>
        private void RemoveAsduTiFunction() {
            var remove = (System.Collections.IList)RemoveAsduTiCommand.sender;

            if (remove == null) {
                return;
            }

            _removeListAsduTi = null;
            _removeListAsduTi = SortSelectListAsduTi(remove.Cast<Iec103AsduTi>().ToList());

            foreach (var iec103AsduTi in _removeListAsduTi) {
                ListAsduTi.Remove(iec103AsduTi);
            }

            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        /// <summary>
        /// Re-raises the version-dependent visibility properties so bindings recompute them after a
        /// version change.
        /// </summary>
        public override void UpdateVersion() {
            OnPropertyChanged(nameof(DisableTsOprosaCommentVisibility));
            OnPropertyChanged(nameof(NumTuVisibility));
        }


        /// <summary>
        /// The cast throws if the source is not an Iec103Device. Copies are appended to any groups
        /// already present, and each copy is a new group owned by this device. NumTu is set without
        /// the setter's regeneration, and UpdateParameters runs once at the end to collect
        /// everything.
        /// </summary>
        public override void CopyNumParameters(Device device) {
            var iec103Device = (Iec103Device)device;

            foreach (var asduTs in iec103Device.ListAsduTs) {
                var addAsduTs = new Iec103AsduTs(this, _viewModel);
                addAsduTs.Copy(asduTs);
                ListAsduTs.Add(addAsduTs);
            }

            foreach (var asduTi in iec103Device.ListAsduTi) {
                var addAsduTi = new Iec103AsduTi(this, _viewModel);
                addAsduTi.Copy(asduTi);
                ListAsduTi.Add(addAsduTi);
                // Regenerates the copied group's Ti parameters to match its NumTi without
                // triggering a rebuild. The final UpdateParameters call picks them up.
                addAsduTi.UpdateDynamicParametersWithoutUpdate(addAsduTi.ListTi, addAsduTi.NumTi, ParameterTypeEnum.Ti);
            }

            SetNumTuWithoutUpdate(device.NumTu);
            UpdateParameters();
        }

        public override void CopySpecific(Device device) {
            var iec103Device = (Iec103Device)device;
        }

        /// <summary>
        /// Rebuilds Parameters in a fixed order: each Ts group's parameters, then each Ti group's,
        /// then the saved Tu entries, and TsOprosa last. Anything else in Parameters is dropped.
        /// First() throws if no TsOprosa entry is present, which is why the constructor seeds one.
        /// </summary>
        public override void UpdateParameters() {
            // Сохроняем ресурсозатратную команду UpdateParameters Iec103Deivce, чтобы переиспользовать для других параметров
            var parameterAddressDigital = Parameters.Where(p =>
                p.ParameterType == ParameterTypeEnum.TsOprosa).First();
            // Сохраняем список Parameter Tu
            var parameterAddressTu = Parameters.Where(p =>
                p.ParameterType == ParameterTypeEnum.Tu).ToList();
            // Удаляем все остальные
            Parameters.Clear();

            foreach (var asduTs in ListAsduTs) {
                // Names are positional and one-based: the second Ts of the first group becomes
                // "{Ts}2 (Asdu {Ts} 1)", with the localized Ts text. Renaming on every rebuild
                // keeps numbering continuous after removals.
                asduTs.Name = $"Asdu {Localization.Ts} {ListAsduTs.IndexOf(asduTs) + 1}";

                foreach (var paramTs in asduTs.ListTs) {
                    paramTs.Name = $"{Localization.Ts}{asduTs.ListTs.IndexOf(paramTs) + 1} ({asduTs.Name})";
                    Parameters.Add(paramTs);
                }
            }

            // Ti groups and their parameters are named the same way as the Ts groups, with the Ti
            // text.
            foreach (var asduTi in ListAsduTi) {
                asduTi.Name = $"Asdu {Localization.Ti} {ListAsduTi.IndexOf(asduTi) + 1}";

                foreach (var paramTi in asduTi.ListTi) {
                    paramTi.Name = $"{Localization.Ti}{asduTi.ListTi.IndexOf(paramTi) + 1} ({asduTi.Name})";
                    Parameters.Add(paramTi);
                }
            }

            // Заново создаем Parameters Tu
            foreach (var item in parameterAddressTu) {
                // The saved Tu entries are re-added as the same instances, so their settings
                // survive the rebuild.
                Parameters.Add(item);
            }

            // TsOprosa goes last here, although the constructor placed it first.
            Parameters.Add(parameterAddressDigital);

            // Init reruns over the rebuilt collection, as each constructor does after building
            // Parameters.
            Init();

            // Raised because the rebuild may have changed which Ti parameters exist.
            OnPropertyChanged(nameof(TiVisibility));
        }
    }

    /// <summary>
    /// FT3 device with a fixed set of 32 parameters. Its three options each occupy a whole byte of
    /// Password, not a single bit as in Iec103Device.
    /// </summary>
    public class Ipc17Device : Device {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ipc17;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;

        public bool FilterAmpVolt {
            // Any nonzero Password[0] reads as true. The setter writes exactly 1 or 0.
            get => Convert.ToBoolean(Password[0]);
            set {
                Password[0] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FilterAmpVolt));
            }
        }


        public override Visibility FilterFreqVisibility => Visibility.Visible;

        public bool FilterFreq {
            // Uses Password[1] with the same nonzero-is-true rule.
            get => Convert.ToBoolean(Password[1]);
            set {
                Password[1] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FilterFreq));
            }
        }


        /// <summary>
        /// Computed by Encm3V5Features for this device. UpdateVersion re-raises it when the version
        /// changes.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility => 
            Encm3V5Features.FreqTwoSignAfterDotVisibility(this);

        /// <summary>
        /// Uses Password[2] with the same nonzero-is-true rule.
        /// </summary>
        public bool FreqTwoSignAfterDot {
            get => Convert.ToBoolean(Password[2]);
            set {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FreqTwoSignAfterDot));
            }
        }


        /// <summary>
        /// Order is fixed: TsOprosa, eight Ts entries numbered with two digits ("01" to "08" after
        /// the localized Ts text), 22 Ti measurements, then one Tu entry built by Encm3V5Features.
        /// The line-average voltage comes before the phase-average voltage here.
        /// </summary>
        public Ipc17Device(Encm3V5ViewModel viewModel) : base(viewModel) {
            Parameters = new ObservableCollection<ParameterAddress>() {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {1:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {2:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {3:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {4:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {5:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {6:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {7:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {8:00}", this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} {1:00}", this)
            };
            // Init runs once on the completed list. The list is never rebuilt afterwards.
            Init();
        }

        /// <summary>
        /// Re-raises the version-dependent frequency-format visibility.
        /// </summary>
        public override void UpdateVersion() {
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        /// <summary>
        /// The cast throws if the source is not an Ipc17Device. FilterAmpVolt and FilterFreq are
        /// copied through their setters, so change notifications are raised.
        /// </summary>
        public override void CopySpecific(Device device) {
            var ipc17Device = (Ipc17Device)device;

            FilterAmpVolt = ipc17Device.FilterAmpVolt;
            FilterFreq = ipc17Device.FilterFreq;
        }
    }

    /// <summary>
    /// Has the same option bytes, protocol and parameter set as Ipc17Device but reports the Ipc3
    /// device type.
    /// </summary>
    public class Ipc3Device : Device {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ipc3;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;

        public bool FilterAmpVolt {
            // Any nonzero Password[0] reads as true. The setter writes 1 or 0.
            get => Convert.ToBoolean(Password[0]);
            set {
                Password[0] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FilterAmpVolt));
            }
        }


        public override Visibility FilterFreqVisibility => Visibility.Visible;

        public bool FilterFreq {
            // Uses Password[1] with the same nonzero-is-true rule.
            get => Convert.ToBoolean(Password[1]);
            set {
                Password[1] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FilterFreq));
            }
        }


        public override Visibility FreqTwoSignAfterDotVisibility =>
            Encm3V5Features.FreqTwoSignAfterDotVisibility(this);

        public bool FreqTwoSignAfterDot {
            // Uses Password[2] with the same nonzero-is-true rule.
            get => Convert.ToBoolean(Password[2]);
            set {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FreqTwoSignAfterDot));
            }
        }


        /// <summary>
        /// Same 32 parameters as Ipc17Device, except that the phase-average voltage comes before
        /// the line-average voltage here.
        /// </summary>
        public Ipc3Device(Encm3V5ViewModel viewModel) : base(viewModel) {
            Parameters = new ObservableCollection<ParameterAddress>() {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {1:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {2:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {3:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {4:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {5:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {6:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {7:00}", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} {8:00}", this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} {1:00}", this)
            };
            // Init runs once on the completed fixed list.
            Init();
        }

        /// <summary>
        /// Re-raises the version-dependent frequency-format visibility.
        /// </summary>
        public override void UpdateVersion() {
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        /// <summary>
        /// The cast throws if the source is not an Ipc3Device. FilterAmpVolt and FilterFreq are
        /// copied through their setters.
        /// </summary>
        public override void CopySpecific(Device device) {
            var ipc3Device = (Ipc3Device)device;

            FilterAmpVolt = ipc3Device.FilterAmpVolt;
            FilterFreq = ipc3Device.FilterFreq;
        }
    }
}
