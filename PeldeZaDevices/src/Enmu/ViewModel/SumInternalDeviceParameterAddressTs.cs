/*
 * Describes one summing internal digital-input parameter. It is either a logical operation (OR,
 * AND, XOR, EQ) over chosen inputs or, when Type is 1, a timer with a delay type and time. The
 * setters of Type, LogicalType and SourceParameters keep ListInputParameters consistent.
 * UpdateSumParameters trims the input list to the size the mode allows, and UpdateSourceParameters
 * empties it when the source kind changes. The source kind chooses which parameter type
 * ListInternalParametes filters from the view model's channel addressing. AddressName builds the
 * display label from the operation and the item's 1-based position among the parent device's DI
 * parameters.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SumInternalDeviceParameterAddressTs : SumInternalDeviceParameterAddress
    {
        #region Properties

        #region AddressName

        public override string AddressName
        {
            get
            {
                // ListLogicalType is indexed directly, so a LogicalType outside 0 to 3 throws
                // before the Type check is reached.
                string logicalType = (ListLogicalType[LogicalType]);

                if (Type == 1)
                {
                    logicalType = "TIMER";
                }
                // Position is 1-based, and IndexOf returns -1 when this item is absent, which
                // gives 0. For example, LogicalType 2 as the third DI parameter yields "XOR 3",
                // and a timer in that place yields "TIMER 3". ParentDevice must be a
                // SumInternalDevice or the cast throws.
                int index = ((SumInternalDevice)ParentDevice).ParametersDI.IndexOf(this) + 1;
                return $"{logicalType} {index}";
            }
        }
        #endregion
        #region Type
        /// <summary>
        /// Type 0 shows the logical settings and Type 1 the delay settings; any other value hides
        /// both.
        /// </summary>
        public Visibility            LogicalTypeVisibility { get { return Type == 0 ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility            DelayTypeVisibility   { get { return Type == 1 ? Visibility.Visible : Visibility.Collapsed; } }
        public string                TypeDescription { get { return Localization.Type; } }
        public string                TypeToolTip { get { return TypeDescription; } }
        public ObservableCollection<string> ListType { get; set; }
        private int _type;
        public int Type
        {
            get { return _type; }
            set
            {
                // The value is stored before UpdateType runs because UpdateSumParameters reads
                // Type.
                _type = value;
                UpdateType();
            }
        }
        #endregion
        #region LogicalType

        public string LogicalTypeDescription { get { return Localization.LogicalOperation; } }
        public string LogicalTypeToolTip { get { return LogicalTypeDescription; } }

        public ObservableCollection<string> ListLogicalType { get; set; }
        private int _logicalType;
        public int LogicalType
        {
            get { return _logicalType; }
            set
            {
                // Changing the operation can lower the number of allowed inputs, so the list is
                // trimmed before the change is announced.
                _logicalType = value;
                UpdateSumParameters();
                OnPropertyChanged("LogicalType");
            }
        }
        #endregion

        #region InversionParameters

        public string InversionParametersDescription { get { return Localization.InvertParameters; } }
        public string InversionParametersToolTip { get { return Localization.InvertParametersBeforeLogicalOperation; } }

        public bool InversionParameters { get; set; }

        #endregion
        #region InversionResult

        public string InversionResultDescription { get { return Localization.InvertResults; } }
        public string InversionResultToolTip { get { return Localization.InvertResultsLogicalOperation; } }

        public bool InversionResult { get; set; }

        #endregion

        #region SourceParameters

        /// <summary>
        /// Index 0 of ListSourceParameters maps to Ts; every other index maps to TsOprosa.
        /// </summary>
        public ParameterTypeEnum SourceParametersType { get { return SourceParameters == 0 ? ParameterTypeEnum.Ts : ParameterTypeEnum.TsOprosa; } }

        public string                       SourceParametersDescription { get { return Localization.Parameters; } }
        public string                       SourceParametersToolTip     { get { return LogicalTypeDescription; } }

        public ObservableCollection<string> ListSourceParameters        { get; set; }
        private int _sourceParameters;
        public int SourceParameters
        {
            get { return _sourceParameters; }
            set
            {
                _sourceParameters = value;
                // Switching the source kind invalidates inputs picked from the other kind, so
                // UpdateSourceParameters clears ListInputParameters.
                UpdateSourceParameters();
            }
        }
        #endregion

        #region DelayType
        public string                       DelayTypeDescription { get { return Localization.DelayType; } }
        public string                       DelayTypeToolTip     { get { return DelayTypeDescription; } }

        public ObservableCollection<string> ListDelayType        { get; set; }
        /// <summary>
        /// Index into ListDelayType, whose size depends on whether the constructor added the fifth
        /// entry.
        /// </summary>
        public int                          DelayType            { get; set; }
        #endregion
        #region DelayTime
        public string DelayTimeDescription { get { return Localization.DelayInterval + ", " + Localization.UnitMiliSec; } }
        public string DelayTimeToolTip { get { return DelayTimeDescription; } }

        public ushort DelayTime { get; set; }
        #endregion

        #endregion

        #region Operation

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
            // Announced because the ListInternalParametes getter depends on SourceParametersType.
            OnPropertyChanged("ListInternalParametes");
        }

        public void UpdateSumParameters()
        {
            // Defaults to the current size, so OR, AND and XOR leave the list untouched, while EQ
            // caps it at 2 inputs and a timer at 1. For example, switching a 4-input AND to EQ
            // drops the last two entries.
            int count = ListInputParameters.Count;
            if (Type == 0)
            {
                if (LogicalType == 3)
                {
                    count = 2;
                }
            }
            else if (Type == 1)
            {
                // Timers always read Ts. When SourceParameters was not 0, this assignment also
                // clears every input through UpdateSourceParameters before the trim below.
                if (SourceParameters != 0) SourceParameters = 0;
                count = 1;
            }

            // Removes from the end, so the earliest chosen inputs survive.
            while (ListInputParameters.Count > count)
            {
                ListInputParameters.RemoveAt(ListInputParameters.Count - 1);
            }
        }
        #endregion

        #region ListInputParameters

        public System.Collections.Generic.List<SumInternalDeviceInputParameter> ListInputParameters { get; set; }

        #endregion

        #region ListInternalParametes

        public override System.Collections.Generic.List<ParameterAddress> ListInternalParametes
        {
            get
            {
                // Rebuilt from the view model on every read, so each call returns a new list and
                // changes made to it are not kept. _viewModel.ChannelsAdressing must be set by the
                // time this getter runs.
                return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == SourceParametersType).ToList();
            }
        }
        #endregion

        public SumInternalDeviceParameterAddressTs(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
            ListInputParameters = new System.Collections.Generic.List<SumInternalDeviceInputParameter>();
            
            ListType = new ObservableCollection<string>();
            ListType.Add(Localization.LogicalOperation);
            ListType.Add(Localization.TimeOperation);
            ListLogicalType = new ObservableCollection<string>();
            ListLogicalType.Add("OR");
            ListLogicalType.Add("AND");
            ListLogicalType.Add("XOR");
            ListLogicalType.Add("EQ");
            ListSourceParameters = new ObservableCollection<string>();
            ListSourceParameters.Add(Localization.Ts);
            ListSourceParameters.Add(Localization.TsState);

            ListDelayType = new ObservableCollection<string>();
            ListDelayType.Add(Localization.fixedImpulse);
            ListDelayType.Add(Localization.minimalImpulse);
            ListDelayType.Add(Localization.prolongImpulse);
            ListDelayType.Add(Localization.delayBy);
            // The fifth delay type is offered only when the view model reports support for it at
            // construction time.
            if (EnmuFeatures.DeviceSumInternal_DI_IsSupportTimeReleaseInput(viewModel))
            {
                ListDelayType.Add(Localization.releaseInput);
            }
        }
        #region ICloneable Members
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTs par = ((SumInternalDeviceParameterAddressTs)parameter);
            // Type is assigned first and SourceParameters before the inputs, so the trimming and
            // clearing these setters trigger act on this instance's existing inputs, not on the
            // copied ones.
            Type = par.Type;
            LogicalType             = par.LogicalType;
            InversionParameters     = par.InversionParameters;
            InversionResult         = par.InversionResult;
            SourceParameters        = par.SourceParameters;
            DelayType               = par.DelayType;
            // The source's input entries are added only after the setters above have run.
            foreach (SumInternalDeviceInputParameter p in par.ListInputParameters)
            {
                ListInputParameters.Add(p);
            }
            DelayTime             = par.DelayTime;
            // The base class state is copied last.
            base.Copy(parameter);
        }

        #endregion
    }
}
