/*
 * Configures a discrete parameter derived from other discrete parameters, either by a logical
 * operation (Type 0) or by a time operation (Type 1). LogicalType indexes ListLogicalType, and the
 * value 5 means a double DI, which changes the name, the delay scaling and the input count.
 * Setting Type, LogicalType or SourceParameters runs an update that keeps ListInputParameters
 * consistent: inputs are trimmed to the count the operation allows, padded to two for a double DI,
 * and cleared when the source changes. The entries offered in the type, operation and delay lists
 * depend on device features checked in the constructor.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SumInternalDeviceParameterAddressTs : SumInternalDeviceParameterAddress
    {
        private int _type;
        private int _logicalType;
        private int _sourceParameters;

        /// <summary>
        /// Shown only for Type 0 (logic); DelayTypeVisibility below is shown only for Type 1.
        /// </summary>
        public System.Windows.Visibility LogicalTypeVisibility
        {
            get
            {
                if (Type != 0)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }


        public System.Windows.Visibility DelayTypeVisibility
        {
            get
            {
                if (Type != 1)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Both are virtual. IsLogic is simply the negation, so a time operation also counts as
        /// logic unless LogicalType is 5.
        /// </summary>
        public virtual bool IsDoubleDi => LogicalType == 5; // двойные ДИ 

        public virtual bool IsLogic => !IsDoubleDi;

        /// <summary>
        /// Logic entries take their operation name from ListLogicalType, or TIMER when Type is 1,
        /// plus their 1-based position in the parent's ParametersLogicDI. Double DIs use the
        /// DoubleTs text and their position in ParametersDoubleDI. For example, the third logic
        /// entry with AND gives AND 3, and an entry not found in its list gets number 0.
        /// ParentDevice must be a SumInternalDevice, or the cast throws.
        /// </summary>
        public override string AddressName
        {
            get
            {
                if (IsLogic)
                {
                    string namelogic = ListLogicalType[LogicalType];
                    if(Type == 1)
                    {
                        namelogic = "TIMER";
                    }
                    return string.Format("{0} {1}", namelogic, ((((SumInternalDevice)ParentDevice).ParametersLogicDI.IndexOf(this) + 1)));
                }

                return string.Format("{0} {1}", Localization.DoubleTs, ((((SumInternalDevice)ParentDevice).ParametersDoubleDI).IndexOf(this) + 1));
            }
        }

        public string TypeDescription
        {
            get { return Localization.Type; }
        }

        public string TypeToolTip
        {
            get { return TypeDescription; }
        }

        public ObservableCollection<string> ListType { get; set; }
        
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

        public string LogicalTypeDescription
        {
            get { return Localization.LogicalOperation; }
        }

        public string LogicalTypeToolTip
        {
            get { return LogicalTypeDescription; }
        }

        public ObservableCollection<string> ListLogicalType { get; set; }

        public int LogicalType
        {
            get
            {
                return _logicalType;
            }
            set
            {
                _logicalType = value;

                // A double DI needs two inputs, so the input list is padded up to 2, then
                // trimmed to what the operation allows.
                if(_logicalType == 5)
                {
                    // Example: with no inputs, two empty ones are added; with one input, one more
                    // is added. A longer list is left to UpdateSumParameters, which trims it to
                    // two for Type 0 or 1.
                    for(int i = ListInputParameters.Count; i <2; i++)
                    {
                        ListInputParameters.Add(new SumInternalDeviceInputParameter());
                    }
                }
                UpdateSumParameters();
                OnPropertyChanged("LogicalType");
            }
        }

        public string InversionParametersDescription
        {
            get { return Localization.InvertParameters; }
        }

        public string InversionParametersToolTip
        {
            get { return Localization.InvertParametersBeforeLogicalOperation; }
        }

        public bool InversionParameters { get; set; }

        public string InversionResultDescription
        {
            get { return Localization.InvertResults; }
        }

        public string InversionResultToolTip
        {
            get { return Localization.InvertResultsLogicalOperation; }
        }

        public bool InversionResult { get; set; }

        /// <summary>
        /// Code 0 selects Ts and any other value selects TsOprosa, matching ListSourceParameters,
        /// where 0 is Ts and 1 is TsState. The ListInternalParametes override filters by this type.
        /// </summary>
        public ParameterTypeEnum SourceParametersType
        {
            get
            {
                if (SourceParameters == 0)
                {
                    return ParameterTypeEnum.Ts;
                }
                return ParameterTypeEnum.TsOprosa;
            }
        }

        public string SourceParametersDescription
        {
            get { return Localization.Parameters; }
        }

        public string SourceParametersToolTip
        {
            get { return LogicalTypeDescription; }
        }

        public ObservableCollection<string> ListSourceParameters { get; set; }

        public int SourceParameters
        {
            get
            {
                return _sourceParameters;
            }
            set
            {
                _sourceParameters = value;
                // Clears the chosen inputs on every assignment, even when the value is unchanged.
                UpdateSourceParameters();
            }
        }

        public string DelayTypeDescription
        {
            get { return Localization.DelayType; }
        }

        public string DelayTypeToolTip
        {
            get { return DelayTypeDescription; }
        }

        public ObservableCollection<string> ListDelayType { get; set; }

        public int DelayType { get; set; }

        public string DelayTimeDescription
        {
            get { return string.Format("{0}, {1}", Localization.DelayInterval, Localization.UnitMiliSec); }
        }

        public string DelayTimeToolTip
        {
            get { return DelayTimeDescription; }
        }

        public ushort DelayTime { get; set; }


        /// <summary>
        /// A double DI stores the delay in units of 16: a stored 5 shows as 80, and entering 100
        /// stores 6 after integer division, which then shows as 96. Logic entries store and show
        /// the value unchanged.
        /// </summary>
        public string DelayTimeString
        {
            get
            {
                if (IsLogic)
                {
                    return DelayTime.ToString();
                }
                else
                {
                    return (DelayTime * 16).ToString();
                }
            }
            set
            {
                if (IsLogic)
                {
                    DelayTime = InputValueValidator.ConvertToUint16Valid(value, DelayTime);
                }
                else
                {
                    DelayTime = (ushort)(InputValueValidator.ConvertToUint16Valid(value, (ushort)(DelayTime * 16)) / 16);
                }
            }
        }

        public ParameterAddress DoubleTsOn { get; set; }
        
        public ParameterAddress DoubleTsOff { get; set; }

        /// <summary>
        /// Trims inputs for the new type first, then re-announces the two visibilities that depend
        /// on Type.
        /// </summary>
        public void UpdateType()
        {
            UpdateSumParameters();
            OnPropertyChanged("LogicalTypeVisibility");
            OnPropertyChanged("DelayTypeVisibility");
        }

        /// <summary>
        /// Also re-announces ListInternalParametes, so the candidate list is re-read for the new
        /// SourceParametersType.
        /// </summary>
        public void UpdateSourceParameters()
        {
            ListInputParameters.Clear();
            OnPropertyChanged("SourceParametersType");
            OnPropertyChanged("SourceParameters");
            OnPropertyChanged("ListInternalParametes");
        }

        /// <summary>
        /// Only removes inputs from the end and never adds any. The limit starts at the current
        /// count, so LogicalType 0 to 2 are unbounded, while codes 3, 4 and 5 allow 2. A time
        /// operation allows 1, or 2 for a double DI, and any other Type trims nothing. Example:
        /// Type 0 with LogicalType 3 and four inputs keeps the first two.
        /// </summary>
        public void UpdateSumParameters()
        {
            int count = ListInputParameters.Count;
            switch (Type)
            {
                case 0: // Logic
                    if(LogicalType == 3) //EQ
                    {
                        count = 2;
                    }
                    if (LogicalType == 4) //RS
                    {
                        count = 2;
                    }
                    if (LogicalType == 5) //Double ds
                    {
                        count = 2;
                    }
                    break;
                case 1: // Time
                    // A time operation takes only Ts sources. Switching the source through its
                    // setter also clears every input, so the trimming below then removes nothing.
                    if(SourceParameters != 0)
                    {
                        SourceParameters = 0;
                    }
                    count = 1;
                    if(LogicalType == 5) // two parameters
                    {
                        count = 2;
                    }
                    break;
                default:
                    break;
            }
            while(ListInputParameters.Count > count)
            {
                ListInputParameters.RemoveAt(ListInputParameters.Count - 1);
            }
        }

        public List<SumInternalDeviceInputParameter> ListInputParameters { get; set; }

        /// <summary>
        /// Filters by the chosen source type instead of this parameter's own ParameterType, so
        /// changing SourceParameters changes the candidates.
        /// </summary>
        public override List<ParameterAddress> ListInternalParametes
        {
            get { return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == SourceParametersType).ToList(); }
        }

        public SumInternalDeviceParameterAddressTs(string name, Device device, Encs3mV2ViewModel viewModel) :
            base(name, ParameterTypeEnum.Ts, device, viewModel)
        {
            // Created first because the Type, LogicalType and SourceParameters setters all work on
            // this list.
            ListInputParameters = new List<SumInternalDeviceInputParameter>();
            
            ListType = new ObservableCollection<string>();
            ListType.Add(Localization.LogicalOperation);
            // Only index 0 (logic) is always present; the time entry at index 1 depends on device
            // support. Likewise OR, AND, XOR and EQ fill indexes 0 to 3, and the later operations
            // are optional.
            if (Encs3mV2Features.DeviceSumInternal_DI_IsSupportTimeOperation(viewModel))
            {
                ListType.Add(Localization.TimeOperation);
            }


            ListLogicalType = new ObservableCollection<string>();
            ListLogicalType.Add("OR");
            ListLogicalType.Add("AND");
            ListLogicalType.Add("XOR");
            ListLogicalType.Add("EQ");
            if (Encs3mV2Features.Device_SumInternal_DI_IsSupportRsTrigger(viewModel))
            {
                ListLogicalType.Add("RS FF");
            }
            if (Encs3mV2Features.Device_SumInternal_DI_IsSupportDoubleDi(viewModel))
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
            if (Encs3mV2Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(viewModel))
            {
                ListDelayType.Add(Localization.releaseInput);
            }
        }

        /// <summary>
        /// The cast throws for any other ParameterAddress. Assignments go through the setters in
        /// order: Type and LogicalType may trim or pad the inputs, then SourceParameters clears the
        /// list, so the inputs appended afterwards replace any earlier ones. The input objects are
        /// shared with p, not cloned.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTs p = (SumInternalDeviceParameterAddressTs)parameter;
            Type = p.Type;
            LogicalType = p.LogicalType;
            InversionParameters = p.InversionParameters;
            InversionResult = p.InversionResult;
            SourceParameters = p.SourceParameters;
            DelayType = p.DelayType;
            foreach(SumInternalDeviceInputParameter par in p.ListInputParameters)
            {
                ListInputParameters.Add(par);
            }
            DelayTime = p.DelayTime;
            base.Copy(parameter);
        }

    }
}
