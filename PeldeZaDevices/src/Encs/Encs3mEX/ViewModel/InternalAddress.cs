/*
 * View models for two kinds of entries of an internal summing device. The TI entry gathers chosen
 * source parameters into an observable list of elements, capped by a limit that depends on the
 * settings version. It also carries a value type (Long or Float) with K and B coefficients, and
 * the visibility and editability of those coefficients follow the value type. The TS entry
 * combines inputs by a logical operation or a timer, and can instead be a two-position (double)
 * input. Its Type, LogicalType and SourceParameters setters trim or clear its input list and raise
 * notifications so the bound view stays in step. Each entry copies itself from another instance of
 * its own class.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// TI entry. ValueType 0 means Long and 1 means Float, matching the order of ListValueType
    /// built in the constructor. FactorType 0 and 1 index ListFactorType (multiplier, denominator).
    /// </summary>
    public class SumInternalDeviceParameterAddressTi : SumInternalDeviceParameterAddress
    {
        /// <summary>
        /// Elements that reference the source parameters to be summed. AddParameterCommand fills
        /// it, RemoveParameterCommand empties it and UpdateParameters prunes it.
        /// </summary>
        public ObservableCollection<SumInternalDeviceParameterAddressTiElement> ListSumParameters { get; set; }

        public string ValueTypeDescription { get { return Localization.ValueType; } }

        public string ValueTypeToolTip { get { return ValueTypeDescription; } }
        public ObservableCollection<string> ListValueType { get; set; }

        private int _valueType;
        /// <summary>
        /// Every assignment goes through UpdateValueType, so a switch to Float also resets
        /// FactorType and refreshes all bindings that depend on the value type.
        /// </summary>
        public int ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
                UpdateValueType();
            }
        }

        public void UpdateValueType()
        {
            // A float value takes no factor type, so the selection is forced back to index 0
            // (multiplier). FactorTypeIsEnabled turns false at the same time.
            if (ValueType == 1) // float - FactorType must be 0
            {
                FactorType = 0;
            }

            // FactorType and the visibility properties have no notifying setters of their own, so
            // all of them are announced here after any change of value type.
            OnPropertyChanged("ValueType");
            OnPropertyChanged("FactorType");
            OnPropertyChanged("FactorTypeIsEnabled");
            OnPropertyChanged("CoefficientIntVisibility");
            OnPropertyChanged("CoefficientFloatVisibility");
            OnPropertyChanged("CoefficientBIntVisibility");
            OnPropertyChanged("CoefficientBFloatVisibility");
        }

        public bool FactorTypeIsEnabled { get { return ValueType == 0; } }


        public string FactorTypeDescription { get { return Localization.CoefficientType; } }

        public string FactorTypeToolTip { get { return FactorTypeDescription; } }
        public ObservableCollection<string> ListFactorType { get; set; }

        /// <summary>
        /// Plain auto-property without notification. A change made in code reaches the view only
        /// through UpdateValueType.
        /// </summary>
        public int FactorType { get; set; }


        public string CoefficientDescription { get { return Localization.Coefficient + " K"; } }

        public string CoefficientToolTip { get { return CoefficientDescription; } }
        public int CoefficientInt { get; set; }

        /// <summary>
        /// Text form bound to the editor. Its setter notifies under "CoefficientInt", not under
        /// this property's own name.
        /// </summary>
        public string CoefficientIntString
        {
            get
            {
                return CoefficientInt.ToString();
            }
            set
            {
                CoefficientInt = InputValueValidator.ConvertToInt32Valid(value, CoefficientInt);
                OnPropertyChanged("CoefficientInt");
            }
        }

        /// <summary>
        /// The integer K editor is shown only for Long (ValueType 0). CoefficientFloatVisibility is
        /// its mirror for Float.
        /// </summary>
        public Visibility CoefficientIntVisibility
        {
            get
            {
                if (ValueType == 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public float CoefficientFloat { get; set; }

        public string CoefficientFloatString
        {
            get
            {
                return CoefficientFloat.ToString();
            }
            set
            {
                CoefficientFloat = InputValueValidator.ConvertToFloatValid(value, CoefficientFloat);
                OnPropertyChanged("CoefficientFloat");
            }
        }

        public Visibility CoefficientFloatVisibility
        {
            get
            {
                if (ValueType == 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Coefficient B is shown only where the device feature check for the current view model
        /// allows it. The Int/Float pair below then picks the editor by ValueType, just as for K.
        /// </summary>
        public Visibility CoefficientBVisibility
        {
            get
            {
                if (Encs3mEXFeatures.Device_SumInternalCoefficientBAvailability(_viewModel))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public string CoefficientBDescription { get { return Localization.Coefficient + " B"; } }

        public string CoefficientBToolTip { get { return CoefficientBDescription; } }
        public int CoefficientBInt { get; set; }

        public string CoefficientBIntString
        {
            get
            {
                return CoefficientBInt.ToString();
            }
            set
            {
                CoefficientBInt = InputValueValidator.ConvertToInt32Valid(value, CoefficientBInt);
                OnPropertyChanged("CoefficientBInt");
            }
        }

        public Visibility CoefficientBIntVisibility
        {
            get
            {
                if (ValueType == 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public float CoefficientBFloat { get; set; }

        public string CoefficientBFloatString
        {
            get
            {
                return CoefficientBFloat.ToString();
            }
            set
            {
                CoefficientBFloat = InputValueValidator.ConvertToFloatValid(value, CoefficientBFloat);
                OnPropertyChanged("CoefficientBFloat");
            }
        }

        public Visibility CoefficientBFloatVisibility
        {
            get
            {
                if (ValueType == 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }



        public DelegateCommand AddParameterCommand { get; set; }

        /// <summary>
        /// CanExecute for adding is true while the list is below the maximum that
        /// max_support_device returns for the view model's settings version.
        /// </summary>
        bool CanAddParameter()
        {
            return ListSumParameters.Count < Encs3mEXConstants.max_support_device(this._viewModel.SettingsVersion);
        }

        /// <summary>
        /// The command's sender holds the selected parameters as an IList, and each one is wrapped
        /// in a new element until the limit is reached. Any beyond the limit are skipped. For
        /// example, with a limit of 8, six elements present and four selected, only the first two
        /// are added. A sender that is not an IList changes nothing.
        /// </summary>
        void AddParameterFunction()
        {
            var ps = AddParameterCommand.sender as System.Collections.IList;
            if (ps != null)
            {
                // The selection is copied into a list before the loop, so it can be walked while
                // ListSumParameters grows.
                var parms = ps.Cast<ParameterAddress>().ToList();
                foreach (ParameterAddress parameter in parms)
                {
                    if (ListSumParameters.Count < Encs3mEXConstants.max_support_device(this._viewModel.SettingsVersion))
                    {
                        ListSumParameters.Add(new SumInternalDeviceParameterAddressTiElement(_viewModel, parameter));
                    }
                }

                // Both commands are refreshed because the change in count can flip either
                // CanExecute result.
                AddParameterCommand.RaiseCanExecuteChanged();
                RemoveParameterCommand.RaiseCanExecuteChanged();

                // Hook for derived classes; it is empty in this class.
                UpdateSumParameters();
            }
        }

        public virtual void UpdateSumParameters()
        {

        }

        public DelegateCommand RemoveParameterCommand { get; set; }

        bool CanRemoveParameter()
        {
            return ListSumParameters.Count > 0;
        }


        /// <summary>
        /// Removes the elements selected in the view. Each selected element is turned back into its
        /// parameter, which is then looked up in ListSumParameters by reference, so only the exact
        /// instance held by an element matches.
        /// </summary>
        private void RemoveParameterFunction()
        {
            var ps = RemoveParameterCommand.sender as System.Collections.IList;
            if (ps != null)
            {
                var parameters = ps.Cast<SumInternalDeviceParameterAddressTiElement>().Select(x => x.Parameter).ToList();
                foreach (ParameterAddress parameter in parameters)
                {
                    SumInternalDeviceParameterAddressTiElement par = ListSumParameters.Where(x => ReferenceEquals(x.Parameter, parameter)).FirstOrDefault();
                    // If a parameter has no matching element, the method returns at once. Later
                    // selected parameters then stay in the list and the commands are not
                    // refreshed.
                    if (par == null)
                    {
                        return;
                    }

                    ListSumParameters.Remove(par);
                }

                AddParameterCommand.RaiseCanExecuteChanged();
                RemoveParameterCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Drops elements whose parameter is no longer in the channel addressing list. The loop
        /// runs from the end so that RemoveAt never shifts an element still waiting to be checked;
        /// with three elements it visits indexes 2, 1 and 0. When ChannelsAdressing is null,
        /// nothing is removed.
        /// </summary>
        public void UpdateParameters()
        {
            for (int i = ListSumParameters.Count; i > 0; i--)
            {
                if (_viewModel.ChannelsAdressing != null && _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(ListSumParameters[i - 1].Parameter) < 0)    // если текущий парамер был изменен, то его место занимает другой и эта ветка в нашей пользовательской структуре - невалидная, удаляем такие
                {
                    ListSumParameters.RemoveAt(i - 1);
                }
            }
        }

        /// <summary>
        /// Creates empty lists and both commands. The Long/Float and multiplier/denominator lists
        /// are filled in the order that ValueType and FactorType use as indexes, and every
        /// coefficient starts at 1.
        /// </summary>
        public SumInternalDeviceParameterAddressTi(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel)
            : base(name, parameterType, device, viewModel)
        {
            ListSumParameters = new ObservableCollection<SumInternalDeviceParameterAddressTiElement>();

            AddParameterCommand = new DelegateCommand((a => this.AddParameterFunction()), (p => CanAddParameter()));
            RemoveParameterCommand = new DelegateCommand((a => this.RemoveParameterFunction()), (p => CanRemoveParameter()));

            ListValueType = new ObservableCollection<string>();
            ListValueType.Add("Long");
            ListValueType.Add("Float");

            ListFactorType = new ObservableCollection<string>();
            ListFactorType.Add(Localization.Multiplier);
            ListFactorType.Add(Localization.Denominator);

            CoefficientInt = 1;
            CoefficientFloat = 1;


            CoefficientBInt = 1;
            CoefficientBFloat = 1;
        }


        /// <summary>
        /// The argument must be a SumInternalDeviceParameterAddressTi, or the cast throws.
        /// ValueType is assigned before FactorType so that the Float reset in UpdateValueType
        /// cannot overwrite the copied factor type.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTi newParameter = (SumInternalDeviceParameterAddressTi)parameter;

            ValueType = newParameter.ValueType;
            FactorType = newParameter.FactorType;
            CoefficientInt = newParameter.CoefficientInt;
            CoefficientBInt = newParameter.CoefficientBInt;
            CoefficientFloat = newParameter.CoefficientFloat;
            CoefficientBFloat = newParameter.CoefficientBFloat;

            // Each source element is rebuilt against this entry's view model and then copied. The
            // new elements are appended to whatever ListSumParameters already holds.
            foreach (SumInternalDeviceParameterAddressTiElement sumParameter in newParameter.ListSumParameters)
            {
                SumInternalDeviceParameterAddressTiElement par = new SumInternalDeviceParameterAddressTiElement(this._viewModel, sumParameter.Parameter);
                par.Copy(sumParameter);
                ListSumParameters.Add(par);
            }

            base.Copy(parameter);
        }
    }

    /// <summary>
    /// TS entry. Type 0 is a logical operation and 1 a timer, following the order of ListType.
    /// LogicalType indexes ListLogicalType, where 5 is the two-position input. SourceParameters 0
    /// selects TS and 1 TS state as the source of inputs.
    /// </summary>
    public class SumInternalDeviceParameterAddressTs : SumInternalDeviceParameterAddress
    {
        #region Свойства

        public Visibility LogicalTypeVisibility
        {
            get
            {
                if (Type == 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility DelayTypeVisibility
        {
            get
            {
                if (Type == 1)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        #endregion
        #region adress view

        /// <summary>
        /// Value 5 is the "Double DI" item, which the constructor adds to ListLogicalType only when
        /// the device supports it.
        /// </summary>
        public virtual bool IsDoubleDi
        {
            get
            {
                return LogicalType == 5;
            }
        }
        public virtual bool IsLogic
        {
            get
            {
                return !IsDoubleDi;
            }
        }
        /// <summary>
        /// Builds the name from the entry's current settings and its position. A logic entry uses
        /// its operation name, or "TIMER" when Type is 1, followed by its 1-based index among the
        /// device's logic TS; the third logic entry set to AND reads "AND 3". A two-position entry
        /// uses its 1-based index among the device's double TS. The parent device must be a
        /// SumInternalDevice for the casts to work.
        /// </summary>
        public override string AddressName
        {
            get
            {
                if (IsLogic)
                {
                    var firstPart = ListLogicalType[LogicalType];
                    if (Type == 1)
                    {
                        firstPart = "TIMER";
                    }
                    return string.Format("{0} {1}", firstPart, ((SumInternalDevice)ParentDevice).ParametersLogicDI.IndexOf(this) + 1);
                }

                return string.Format("{0} {1}", Localization.DoubleTs, ((SumInternalDevice)ParentDevice).ParametersDoubleDI.IndexOf(this) + 1);
            }
        }
        #endregion

        #region Тип

        /// <summary>
        /// Описание
        /// </summary>
        public string TypeDescription { get { return Localization.Type; } }

        /// <summary>
        /// тултип.
        /// </summary>
        public string TypeToolTip { get { return TypeDescription; } }

        /// <summary>
        /// Отображаемый список
        /// </summary>
        public ObservableCollection<string> ListType { get; set; }

        private int _type;
        /// <summary>
        /// Выбранный элемент списка.
        /// </summary>
        public int Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
                UpdateType();
            }
        }
        #endregion

        #region Логическая обработка
        /// <summary>
        /// Описание логической обработки.
        /// </summary>
        public string LogicalTypeDescription { get { return Localization.LogicalOperation; } }

        /// <summary>
        /// тултип логической обработки.
        /// </summary>
        public string LogicalTypeToolTip { get { return LogicalTypeDescription; } }

        /// <summary>
        /// Отображаемый список логической обработки.
        /// </summary>
        public ObservableCollection<string> ListLogicalType { get; set; }

        private int _logicalType;
        /// <summary>
        /// Выбранный элемент списка логической обработки.
        /// </summary>
        public int LogicalType
        {
            get
            {
                return _logicalType;
            }

            set
            {
                _logicalType = value;
                // Choosing the two-position type tops the input list up to two entries by adding
                // new SumInternalDeviceInputParameter objects. A list that already holds two or
                // more entries is left unchanged.
                if (_logicalType == 5)
                {
                    int count = ListInputParameters.Count;
                    for (int i = count; i < 2; i++)
                    {
                        ListInputParameters.Add(new SumInternalDeviceInputParameter());
                    }
                }
                OnPropertyChanged("LogicalType");
            }
        }

        #region Инверсия входных параметров

        /// <summary>
        /// Описание инверсии входных параметров.
        /// </summary>
        public string InversionParametersDescription { get { return Localization.InvertParameters; } }
        /// <summary>
        /// тултип инверсии входных параметров.
        /// </summary>
        public string InversionParametersToolTip { get { return Localization.InvertParametersBeforeLogicalOperation; } }
        /// <summary>
        /// Инверсия входных параметров.
        /// </summary>
        public bool InversionParameters { get; set; }
        #endregion

        #region Инверсия результата

        /// <summary>
        /// Описание инверсии входных результата.
        /// </summary>
        public string InversionResultDescription { get { return Localization.InvertResults; } }
        /// <summary>
        /// Тултип инверсии входного результата.
        /// </summary>
        public string InversionResultToolTip { get { return Localization.InvertResultsLogicalOperation; } }
        /// <summary>
        /// Инверсия результата.
        /// </summary>
        public bool InversionResult { get; set; }
        #endregion
        #endregion

        #region Источник входных параметров

        /// <summary>
        /// Maps the SourceParameters index to the parameter type that filters
        /// ListInternalParametes: 0 gives Ts, and any other value gives TsOprosa.
        /// </summary>
        public ParameterTypeEnum SourceParametersType
        {
            get
            {
                if (SourceParameters == 0)
                {
                    return ParameterTypeEnum.Ts;
                }
                else
                {
                    return ParameterTypeEnum.TsOprosa;
                }
            }
        }

        /// <summary>
        /// Описание источника входных параметров.
        /// </summary>
        public string SourceParametersDescription { get { return Localization.Parameters; } }

        /// <summary>
        /// тултип источника входных параметров.
        /// </summary>
        public string SourceParametersToolTip { get { return SourceParametersDescription; } }

        /// <summary>
        /// Отображаемый список источника входных параметров.
        /// </summary>
        public ObservableCollection<string> ListSourceParameters { get; set; }

        private int _sourceParameters;
        /// <summary>
        /// Выбранный элемент списка источника входных параметров.
        /// </summary>
        public int SourceParameters
        {
            get
            {
                return _sourceParameters;
            }

            set
            {
                // Every assignment, even of the same value, clears ListInputParameters through
                // UpdateSourceParameters and refreshes the candidate list ListInternalParametes.
                _sourceParameters = value;
                UpdateSourceParameters();
            }
        }
        #endregion

        #region Задержка таймера

        /// <summary>
        /// Описание таймера задержки.
        /// </summary>
        public string DelayTypeDescription { get { return Localization.DelayType; } }

        /// <summary>
        /// тултип таймера задержки.
        /// </summary>
        public string DelayTypeToolTip { get { return DelayTypeDescription; } }

        /// <summary>
        /// Отображаемый список таймера задержки.
        /// </summary>
        public ObservableCollection<string> ListDelayType { get; set; }

        /// <summary>
        /// Выбранный элемент списка таймера задержки.
        /// </summary>
        public int DelayType { get; set; }
        #endregion

        #region Временной интервал

        /// <summary>
        /// Описание временного интервала.
        /// </summary>
        public string DelayTimeDescription { get { return Localization.DelayInterval + ", " + Localization.UnitMiliSec; } }

        /// <summary>
        /// тултип временного интервала.
        /// </summary>
        public string DelayTimeToolTip { get { return DelayTimeDescription; } }

        /// <summary>
        /// Значение времени.
        /// </summary>
        public UInt16 DelayTime { get; set; }

        /// <summary>
        /// Значение времени.
        /// </summary>
        public string DelayTimeString
        {
            // For a logic entry the text is the stored value. For a two-position entry the stored
            // value counts units of 16, so it is shown multiplied by 16, and entered text is
            // divided by 16 using integer division. For example, entering 100 stores 6, which then
            // reads back as 96.
            get
            {
                if (IsLogic)
                {
                    return DelayTime.ToString();
                }

                return (DelayTime * 16).ToString();
            }

            set
            {
                if (IsLogic)
                {
                    DelayTime = InputValueValidator.ConvertToUint16Valid(value, DelayTime);
                }
                else
                {
                    DelayTime = (UInt16)(InputValueValidator.ConvertToUint16Valid(value, (UInt16)(DelayTime * 16)) / 16);
                }
            }
        }
        #endregion

        #region double dis pair

        public ParameterAddress DoubleTsOn { get; set; }

        public ParameterAddress DoubleTsOff { get; set; }
        #endregion

        #region Логика работы

        /// <summary>
        /// Trims the inputs to suit the new type, then announces both visibility properties, since
        /// they have no setters.
        /// </summary>
        public void UpdateType()
        {
            UpdateSumParameters();

            OnPropertyChanged("LogicalTypeVisibility");
            OnPropertyChanged("DelayTypeVisibility");

        }

        public void UpdateSourceParameters()
        {
            ListInputParameters.Clear();

            OnPropertyChanged("SourceParametersType");
            OnPropertyChanged("SourceParameters");
            OnPropertyChanged("ListInternalParametes");
        }

        /// <summary>
        /// Trims ListInputParameters to the count the current settings allow, removing from the end
        /// and never adding. For a logic entry with EQ, RS FF or the two-position type the limit is
        /// two; other logic operations keep the current count, so nothing is removed. For a timer,
        /// TS state is switched to TS, which clears the inputs through the SourceParameters setter.
        /// The timer limit is then two for a two-position entry and one otherwise.
        /// </summary>
        public void UpdateSumParameters()
        {
            int parametersCount = ListInputParameters.Count;
            if (Type == 0)
            {
                if (LogicalType == 3) // если логическая обработка и EQ - количество входных параметров равно двум
                {
                    parametersCount = 2;
                }

                if (LogicalType == 4) // если логическая обработка и RS FF - количество входных параметров равно двум
                {
                    parametersCount = 2;
                }

                if (LogicalType == 5) // если double - количество входных параметров равно двум
                {
                    parametersCount = 2;
                }
            }
            else if (Type == 1)
            {
                if (SourceParameters != 0) // для задержек советую использовать только ТС, а не ТСо, поэтому если была выбранная ТСо, она ставится на ТС
                {
                    SourceParameters = 0;
                }

                if (LogicalType == 5) // если double - количество входных параметров равно двум
                {
                    parametersCount = 2;
                }
                else
                {
                    parametersCount = 1; // для остальных случаев существует один входной параметр
                }
            }

            while (ListInputParameters.Count > parametersCount)
            {
                ListInputParameters.RemoveAt(ListInputParameters.Count - 1);
            }
        }

        public List<SumInternalDeviceInputParameter> ListInputParameters { get; set; }

        /// <summary>
        /// Candidate inputs: every parameter in the channel addressing list whose type matches the
        /// selected source.
        /// </summary>
        public override List<ParameterAddress> ListInternalParametes
        {
            get
            {
                var parameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == SourceParametersType).ToList();
                return parameters;
            }
        }
        #endregion

        /// <summary>
        /// ListLogicalType is filled so that each index matches the LogicalType values tested in
        /// this class (3 EQ, 4 RS FF, 5 Double DI). Without device support for double DI the list
        /// has only five items. ListSourceParameters follows the 0/1 meaning used by
        /// SourceParametersType.
        /// </summary>
        public SumInternalDeviceParameterAddressTs(string name, Device device, Encs3mEXViewModel viewModel)
            : base(name, ParameterTypeEnum.Ts, device, viewModel)
        {
            ListInputParameters = new List<SumInternalDeviceInputParameter>();

            ListType = new ObservableCollection<string>();
            ListType.Add(Localization.LogicalOperation);
            ListType.Add(Localization.TimeOperation);

            ListLogicalType = new ObservableCollection<string>();
            ListLogicalType.Add("OR");
            ListLogicalType.Add("AND");
            ListLogicalType.Add("XOR");
            ListLogicalType.Add("EQ");
            ListLogicalType.Add("RS FF");
            if (Encs3mEXFeatures.Device_SumInternal_DI_IsSupportDoubleDi(viewModel))
            {
                ListLogicalType.Add("Double DI");
            }

            ListSourceParameters = new ObservableCollection<string>();
            ListSourceParameters.Add(Localization.Ts);
            ListSourceParameters.Add(Localization.TsState);

            ListDelayType = new ObservableCollection<string>();
            ListDelayType.Add(Localization.fixedImpulse);
            ListDelayType.Add(Localization.minimalImpulse);
            ListDelayType.Add(Localization.prolongImpulse);
            ListDelayType.Add(Localization.delayBy);
            ListDelayType.Add(Localization.releaseInput);
        }

        /// <summary>
        /// The argument must be a SumInternalDeviceParameterAddressTs. Order matters here: setting
        /// Type and LogicalType can trim or extend the input list, and setting SourceParameters
        /// then clears it. The source's inputs are therefore appended last, so the result holds
        /// exactly those instances, shared with the source rather than copied.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTs par = (SumInternalDeviceParameterAddressTs)parameter;

            Type = par.Type;
            LogicalType = par.LogicalType;
            InversionParameters = par.InversionParameters;
            InversionResult = par.InversionResult;
            SourceParameters = par.SourceParameters;

            DelayType = par.DelayType;

            foreach (SumInternalDeviceInputParameter inputParameter in par.ListInputParameters)
            {
                ListInputParameters.Add(inputParameter);
            }

            // The raw stored value is copied, so for a two-position entry it is still in units of
            // 16.
            DelayTime = par.DelayTime;

            base.Copy(parameter);
        }
    }

}
