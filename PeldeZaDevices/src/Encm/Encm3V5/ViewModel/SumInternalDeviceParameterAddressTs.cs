/*
 * Describes one computed output of a sum device: either a logical operation (Type 0) over input
 * parameters or a time operation (Type 1) with delay settings. The setters of Type, LogicalType
 * and SourceParameters each trigger recalculation. UpdateSumParameters trims ListInputParameters
 * to the count the operation allows, and UpdateSourceParameters clears the inputs and refreshes
 * the candidate list filtered by source type. The constructor runs feature checks once, and these
 * decide which choices ListType, ListLogicalType and ListDelayType offer. Logical type 5 marks a
 * double entry. This changes its display name, the parent list it is numbered in, and how its
 * delay time is scaled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
	public class SumInternalDeviceParameterAddressTs : ParameterAddressTs
	{


		#region Тип ТС

		private int _type;
		public Visibility LogicalTypeVisibility
		{
			get
			{
				if (Type != 0)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility DelayTypeVisibility
		{
			get
			{
				if (Type != 1)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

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
		/// Builds the operation name plus a 1-based position in the parent device's list. For
		/// example, an AND entry at index 2 of ParametersLogicDI shows "AND 3", and a time
		/// operation shows "TIMER 3". ListLogicalType is indexed before the TIMER override, so
		/// LogicalType must be in range for both types. The parent must be a SumInternalDevice, or
		/// the cast throws.
		/// </summary>
		public override string AddressName
		{
			get
			{
				if (IsLogic)
				{
					string logicalTypeName = ListLogicalType[LogicalType];

					if (Type == 1)
					{
						logicalTypeName = "TIMER";
					}


				return
						String.Format("{0} {1}", logicalTypeName, ((SumInternalDevice)ParentDevice).ParametersLogicDI.IndexOf(this) + 1);
				}

				return
					String.Format("{0} {1}", Localization.DoubleTs, ((SumInternalDevice)ParentDevice).ParametersDoubleDI.IndexOf(this) + 1);
			}
		}

		public string TypeDescription
		{
			get
			{
				return Localization.Type;
			}
		}
		public string TypeToolTip
		{
			get
			{
				return TypeDescription;
			}
		}
		public ObservableCollection<string> ListType { get; set; }
		/// <summary>
		/// Index into ListType: 0 is logical operation, 1 is time operation. Entry 1 exists only
		/// when the feature is supported.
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


		#region Логическая операция

		public string LogicalTypeDescription
		{
			get
			{
				return Localization.LogicalOperation;
			}
		}
		public string LogicalTypeToolTip
		{
			get
			{
				return LogicalTypeDescription;
			}
		}
		public ObservableCollection<string> ListLogicalType { get; set; }
		private int _logicalType;
		public int LogicalType
		{
			get
			{
				return _logicalType;
			}
			set
			{

				_logicalType = value;
				// A double entry needs two inputs. The loop starts at the current count, so
				// existing inputs are kept and only the missing ones are added; an empty list gets
				// two new inputs.
				if (_logicalType == 5)
				{

					for (int i = ListInputParameters.Count; i < 2; i++)
					{
						ListInputParameters.Add(new SumInternalDeviceInputParameter());
					}
				}
				// Runs after the padding, so the trim to two entries sees the full list.
				UpdateSumParameters();
				OnPropertyChanged("LogicalType");

			}
		}

		#endregion

		#region Инверсия входных параметров

		public string InversionParametersDescription
		{
			get
			{
				return Localization.InvertParameters;
			}
		}
		public string InversionParametersToolTip
		{
			get
			{
				return Localization.InvertParametersBeforeLogicalOperation;
			}
		}
		public bool InversionParameters { get; set; }

		#endregion

		#region Инверсия результата

		public string InversionResultDescription
		{
			get
			{
				return Localization.InvertResults;
			}
		}
		public string InversionResultToolTip
		{
			get
			{
				return Localization.InvertResultsLogicalOperation;
			}
		}
		public bool InversionResult { get; set; }

		#endregion


		#region Входные параметры

		public ParameterTypeEnum SourceParametersType
		{
			get
			{
				// Source 0 filters candidates by Ts, and any other value filters by TsOprosa.
				if (SourceParameters != 0)
				{
					return ParameterTypeEnum.TsOprosa;
				}

				return ParameterTypeEnum.Ts;
			}
		}
		public string SourceParametersDescription
		{
			get
			{
				return Localization.Parameters;
			}
		}
		public string SourceParametersToolTip
		{
			get
			{
				return LogicalTypeDescription;
			}
		}
		public ObservableCollection<string> ListSourceParameters { get; set; }

		private int _sourceParameters;
		public int SourceParameters
		{
			get
			{
				return _sourceParameters;
			}
			set
			{

				// Every assignment clears the inputs, even when the value is unchanged.
				_sourceParameters = value;
				UpdateSourceParameters();
			}
		}

		#endregion

		#region Задержки

		public string DelayTypeDescription
		{
			get
			{
				return Localization.DelayType;
			}
		}
		public string DelayTypeToolTip
		{
			get
			{
				return DelayTypeDescription;
			}
		}
		public ObservableCollection<string> ListDelayType { get; set; }
		public int DelayType { get; set; }


		public string DelayTimeDescription
		{
			get
			{
				return Localization.DelayInterval + ", " + Localization.UnitMiliSec;
			}
		}
		public string DelayTimeToolTip
		{
			get
			{
				return DelayTimeDescription;
			}
		}
		public UInt16 DelayTime { get; set; }
		/// <summary>
		/// For double entries, the shown value is the stored value times 16. For example, stored 5
		/// shows "80", and entering "100" stores 100/16 = 6 by integer division, which then shows
		/// as "96".
		/// </summary>
		public string DelayTimeString
		{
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

		public ParameterAddress DoubleTsOn { get; set; }
		public ParameterAddress DoubleTsOff { get; set; }

		#endregion


		/// <summary>
		/// Inputs are trimmed before the visibility notices go out.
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

		// коррекция количества входных параметров
		public void UpdateSumParameters()
		{
            // Starts from the current count, so OR, AND and XOR keep any number of inputs. The
            // fixed-size cases only trim and never add.
            int number = ListInputParameters.Count;

            if (Type == 0)
            {
                if (LogicalType == 3)				// EQ
                {
					number = 2;
                }
				if (LogicalType == 4)               // RS-FF
				{
					number = 2;
				}

                if (LogicalType == 5)               // Double DI
                {
                    number = 2;
                }
            }
            else if (Type == 1)
            {
                if (SourceParameters != 0)
                {
                    // A time operation forces the source back to index 0. This assignment runs
                    // UpdateSourceParameters, which clears every input.
                    SourceParameters = 0;
                }

				if (LogicalType == 5)				// Double DI
				{
					number = 2;
				}
				else
                {
					number = 1;

                }

            }


            // Extra inputs are removed from the end, so the first ones survive.
            while (ListInputParameters.Count > number)
            {
                ListInputParameters.RemoveAt(ListInputParameters.Count - 1);
            }


        }


		// входные параметры
		public List<SumInternalDeviceInputParameter> ListInputParameters { get; set; }

		public virtual List<ParameterAddress> ListInternalParametes
		{
			get
			{
				// Lists the view model's addressed parameters whose type matches
				// SourceParametersType.
				return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == SourceParametersType).ToList();
			}
		}



		public SumInternalDeviceParameterAddressTs(string name, Device device, Encm3V5ViewModel viewModel)
			:
			base(name, device, viewModel)
		{
			ListInputParameters = new List<SumInternalDeviceInputParameter>();

			ListType = new ObservableCollection<string>();

			ListType.Add(Localization.LogicalOperation);

			// The feature checks run once here. These choices do not change later for this
			// instance.
			if (Encm3V5Features.Device_SumInternal_DI_IsSupportTimeOperation(viewModel))
			{
				ListType.Add(Localization.TimeOperation);
			}

			ListLogicalType = new ObservableCollection<string>();

			ListLogicalType.Add("OR");
			ListLogicalType.Add("AND");
			ListLogicalType.Add("XOR");
			ListLogicalType.Add("EQ");

			if (Encm3V5Features.Device_SumInternal_DI_IsSupportRsTrigger(viewModel))
			{
				ListLogicalType.Add("RS FF");
			}

			if (Encm3V5Features.Device_SumInternal_DI_IsSupportDoubleDi(viewModel))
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

			if (Encm3V5Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(viewModel))
			{
				ListDelayType.Add(Localization.releaseInput);
									  
			}



		}

		public override void Copy(ParameterAddress parameter)
		{

			// The cast throws if the parameter has a different type.
			SumInternalDeviceParameterAddressTs p = (SumInternalDeviceParameterAddressTs)parameter;

			// The order matters here. Type may reset SourceParameters, LogicalType 5 pads the
			// inputs, and then assigning SourceParameters clears them. So the list ends up holding
			// only the source's inputs.
			Type = p.Type;
			LogicalType = p.LogicalType;
			InversionParameters = p.InversionParameters;
			InversionResult = p.InversionResult;
			SourceParameters = p.SourceParameters;
			DelayType = p.DelayType;
			DelayTime = p.DelayTime;

			foreach (var item in p.ListInputParameters)
			{
				// The same input objects are shared with the source, not cloned.
				ListInputParameters.Add(item);
			}

			base.Copy(parameter);
		}
	}
}
