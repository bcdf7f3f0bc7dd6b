/*
 * Builds the internal device's ordered Parameters list, adding the Ts block, the line-voltage
 * block and the two Tu entries only when the matching EnmuFeatures checks on the view model pass,
 * and lets the Tu mode be switched afterwards. The constructor appends entries, calls Init(), sets
 * DisableTsOprosa, fills the two Tu mode labels and then assigns InternalTuType. The setter for
 * that property trims or extends the Tu entries at the end of the same list the constructor built,
 * then asks the view model's channel addressing to refresh.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    // Внутреннеее устройство
    public class InternalDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.InternalDevice; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.None; } }
        /// <summary>
        /// Only these two settings are hidden; reserving and InternalDIVisibility are not
        /// overridden, so both come from Device.
        /// </summary>
        public override Visibility DisableTsOprosaVisibility { get { return Visibility.Collapsed; } }
        public override Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }


        /// <summary>
        /// Evaluated on every read, so it follows the view model's current state rather than the
        /// state at construction; the setter below repeats the same check.
        /// </summary>
        public override bool InternalTuTypeAvailable
        {
            get
            {
                return EnmuFeatures.Device_InternalDevice_TuTypeSupport(_viewModel);
            }
        }

        /// <summary>
        ///     Коллекция типов ТУ для внутреннего IED
        /// </summary>
        public ObservableCollection<string> ListInternalTuType { get; set; }

        /// <summary>
        ///     Заголовок ТУ для внутреннего IED
        /// </summary>
        public string InternalTuTypeDescription { get { return Localization.TuType; } }

        /// <summary>
        ///     ToolTip для внутреннего IED
        /// </summary>
        public string InternalTuTypeToolTip { get { return ListInternalTuType[InternalTuType]; } }

        /// <summary>
        /// Index into ListInternalTuType: 0 selects the first label and 1 the second.
        /// InternalTuTypeToolTip indexes the list with this value, so any value other than 0 or 1
        /// makes that getter throw ArgumentOutOfRangeException.
        /// </summary>
        private byte _internalTuType;
        /// <summary>
        ///     ТУ для внутреннего IED
        /// </summary>
        public byte InternalTuType
        {
            get { return _internalTuType; }
            set
            {
                // The field and change notification are updated even when Tu mode is unsupported;
                // in that case nothing below runs and Parameters is left as it is.
                _internalTuType = value; OnPropertyChanged("InternalTuType");

                if (EnmuFeatures.Device_InternalDevice_TuTypeSupport(_viewModel))
                {
                    // Mode 0 trims to a single Tu entry. E.g. with Tu 01 and Tu 02 present,
                    // tuCount is 2 and the loop removes one item, Tu 02; with no Tu entries
                    // present the loop does not run.
                    if (_internalTuType == 0)
                    {
                        var tuCount = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count;
                        // Removal is by position from the end, not by type, so it relies on the Tu
                        // entries being the last items in Parameters, as the constructor arranges.
                        for (var i = 0; i < tuCount - 1; i++)
                            Parameters.RemoveAt(Parameters.Count - 1);
                    }
                    else if (_internalTuType == 1)
                    {
                        var countTu = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count;
                        // Mode 1 fills up to two Tu entries. E.g. with one present, index starts
                        // at 1 and one entry with suffix 02 is added; with two already present
                        // nothing is added, so repeated assignments add no duplicates.
                        for (var index = countTu; index < 2; index++)
                        {
                            // PadLeft gives the same two-digit suffix that the constructor's
                            // {1:00} and {2:00} formats produce, so Tu 02 is named the same
                            // whichever path created it.
                            var p = new ParameterAddressTuDouble(string.Format("{0} {1}", Localization.Tu, (index + 1).ToString().PadLeft(2, '0')), this, _viewModel);
                            // Each new entry goes through ParameterInit before joining the list;
                            // entries added by this setter are created after the constructor's
                            // Init() call has already run.
                            ParameterInit(p);
                            Parameters.Add(p);
                        }
                    }

                    // Runs on every entry, not only the Tu ones, after any trim or extension, and
                    // also when the mode change altered nothing.
                    foreach (var parameterAddress in Parameters)
                        parameterAddress.UpdateName();

                    // Skipped while ChannelsAdressing is null; otherwise it is told to update
                    // after the Tu entries may have changed.
                    if (_viewModel.ChannelsAdressing != null)
                        _viewModel.ChannelsAdressing.UpdateParameters();
                }
            }
        }

        public InternalDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // A new list for each instance; index 0 is always the TsOprosa state entry, and
            // everything else is appended in the order below.
            Parameters = new ObservableCollection<ParameterAddress>();

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));

            // When this check fails the eight Ts entries are absent and every later entry sits
            // eight positions earlier.
            if (EnmuFeatures.Device_InternalDevice_IsSupportTs(_viewModel))
            {
                // Both format styles produce two-digit suffixes, giving Ts 01 through Ts 08.
                Parameters.Add(new ParameterAddress(string.Format("{0} {1:00}", Localization.Ts, 1), ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {2:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {3:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {4:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {5:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {6:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {7:00}", ParameterTypeEnum.Ts, this, viewModel));
                Parameters.Add(new ParameterAddress($"{Localization.Ts} {8:00}", ParameterTypeEnum.Ts, this, viewModel));
            }

            // Sixteen Ti entries, each magnitude name followed by its ∠-prefixed counterpart; the
            // names are literal strings, not taken from Localization.
            Parameters.Add(new ParameterAddress("Ua1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ua1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ub1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ub1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Uc1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Uc1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("U01", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠U01", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ia1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ib1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ic1", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("I01", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠I01", ParameterTypeEnum.Ti, this, viewModel));

            // Eight more Ti entries in the same magnitude and ∠ pairs, marked by the (защ.) suffix
            // in their names.
            Parameters.Add(new ParameterAddress("Ia1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ia1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ib1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠Ic1 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("I01 (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("∠I01 (защ.)", ParameterTypeEnum.Ti, this, viewModel));

            // Если устройство это поддерживает - добавить ЛИН
            if (EnmuFeatures.Device_InternalDevice_IsSupportLineVoltage(_viewModel))
            {
                // Six optional Ti entries; when they are absent, f and every entry after it sit
                // six positions earlier.
                Parameters.Add(new ParameterAddress("Uab1", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("∠Uab1", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("Ubc1", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("∠Ubc1", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("Uca1", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("∠Uca1", ParameterTypeEnum.Ti, this, viewModel));
            }

            // Twenty-two Ti entries that are always present, ending with I0 (защ.), which is the
            // last non-Tu entry.
            Parameters.Add(new ParameterAddress("f", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("ROCOF", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Pa", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Qa", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ua", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Pb", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Qb", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ub", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Pc", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Qc", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Uc", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic (защ.)", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("P0", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Q0", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("U0", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("I0", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("I0 (защ.)", ParameterTypeEnum.Ti, this, viewModel));

            // 25.10.2021 - ограничить возможность задания телеуправления от ЭНМУ. Пока ТУ только в ЦЛ
            if (EnmuFeatures.Device_InternalDevice_IsSupportTu(_viewModel))
            {
                // The Tu entries must stay last, since the InternalTuType setter trims and extends
                // the list from its end.
                Parameters.Add(new ParameterAddressTuDouble($"{Localization.Tu} {1:00}", this, viewModel));
                Parameters.Add(new ParameterAddressTuDouble($"{Localization.Tu} {2:00}", this, viewModel));
            }

            // Init runs before InternalTuType is assigned, so the setter's trimming or extension
            // happens on a list Init has already processed.
            Init();
            // Set after Init, so true is the value in place when construction ends, whatever Init
            // does with this property.
            DisableTsOprosa = true;

            // Filled before InternalTuType is assigned, so the tooltip lookup finds both labels
            // once the property has a value; the label order fixes what 0 and 1 mean.
            ListInternalTuType = new ObservableCollection<string>();
            ListInternalTuType.Add(Localization.OneCommonDO);
            ListInternalTuType.Add(Localization.TwoIndependentDO);
            // With Tu mode supported the device starts in mode 0, so of the two Tu entries added
            // above only Tu 01 remains; otherwise it starts in mode 1 and the setter leaves
            // Parameters untouched.
            InternalTuType = (byte)(EnmuFeatures.Device_InternalDevice_TuTypeSupport(_viewModel) ? 0 : 1);
        }
    }
}
