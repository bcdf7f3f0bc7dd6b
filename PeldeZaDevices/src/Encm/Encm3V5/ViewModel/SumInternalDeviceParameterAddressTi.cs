/*
 * Holds the settings of one sum parameter built from a list of source parameter elements. The
 * settings are a value type (index 0 "Long" or 1 "Float"), a factor type, and integer and float
 * forms of two coefficients, K and B. Setting ValueType runs UpdateValueType, which forces
 * FactorType to 0 for float values and raises change notices so the bound view swaps between the
 * integer and float coefficient fields. The add and remove commands read the selected items from
 * the command's sender, keep the list within the device limit for the settings version, and
 * refresh each other's enabled state. UpdateParameters drops elements whose parameter has left the
 * view model's addressing list, and Copy clones another instance's settings and elements.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows;
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
	// сума
	public class SumInternalDeviceParameterAddressTi : SumInternalDeviceParameterAddress
	{
		public ObservableCollection<SumInternalDeviceParameterAddressTiElement> ListSumParameters { get; set; }


		#region Тип ТИ

		private int _valueType;

		public string ValueTypeDescription
		{
			get
			{
				return Localization.ValueType;
			}
		}
		public string ValueTypeToolTip
		{
			get
			{
				return ValueTypeDescription;
			}
		}
		public ObservableCollection<string> ListValueType { get; set; }
		/// <summary>
		/// The value is an index into ListValueType, so 0 is Long and 1 is Float. The setter does
		/// not compare old and new values, so every assignment raises the full set of notices.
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
			// Float values only allow factor type 0, the multiplier. FactorType raises no notice
			// of its own, so the notices below are what refresh its bound controls.
			if (ValueType == 1)
			{
				FactorType = 0;
			}

			OnPropertyChanged("ValueType");
			OnPropertyChanged("FactorType");
			OnPropertyChanged("FactorTypeIsEnabled");
			OnPropertyChanged("CoefficientIntVisibility");
			OnPropertyChanged("CoefficientFloatVisibility");
			OnPropertyChanged("CoefficientBIntVisibility");
			OnPropertyChanged("CoefficientBFloatVisibility");


		}

		#endregion


		#region Тип коэффициента (делитель или множитель)

		/// <summary>
		/// A divisor can only be chosen for integer values.
		/// </summary>
		public bool FactorTypeIsEnabled

		{
			get
			{
				return (ValueType == 0);
			}
		}


		public string FactorTypeDescription
		{
			get
			{
				return Localization.CoefficientType;
			}
		}
		public string FactorTypeToolTip
		{
			get
			{
				return FactorTypeDescription;
			}
		}
		public ObservableCollection<string> ListFactorType { get; set; }
		/// <summary>
		/// Index into ListFactorType: 0 is multiplier, 1 is denominator.
		/// </summary>
		public int FactorType { get; set; }

		#endregion

		#region Коэффициент

		public string CoefficientDescription
		{
			get
			{
				return Localization.Coefficient + " K";
			}
		}
		public string CoefficientToolTip
		{
			get
			{
				return CoefficientDescription;
			}
		}

		public Visibility CoefficientIntVisibility
		{
			get
			{
				if (ValueType != 0)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Int32 CoefficientInt { get; set; }
		/// <summary>
		/// The text and the current value both go to InputValueValidator. The notice names
		/// CoefficientInt, not this string property.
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

		public Visibility CoefficientFloatVisibility
		{
			get
			{
				if (ValueType != 1)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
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


		#endregion

		#region Поддержка коэффициентов B

		/// <summary>
		/// Depends only on device features, so UpdateValueType does not refresh it.
		/// </summary>
		public Visibility CoefficientBVisibility
		{
			get
			{
				if (!Encm3V5Features.Device_SumInternalCoefficientBAvailability(_viewModel))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		#endregion

		#region Коэффициент B

		public string CoefficientBDescription
		{
			get
			{
				return Localization.Coefficient + " B";
			}
		}
		public string CoefficientBToolTip
		{
			get
			{
				return CoefficientBDescription;
			}
		}

		public Visibility CoefficientBIntVisibility
		{
			get
			{
				if (ValueType != 0)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Int32 CoefficientBInt { get; set; }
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

		public Visibility CoefficientBFloatVisibility
		{
			get
			{
				if (ValueType != 1)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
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


		#endregion

		public DelegateCommand AddParameterCommand { get; set; }
		bool CanAddParameter()
		{
			// The limit comes from the settings version, so it can differ between configurations.
			return ListSumParameters.Count < global::PeldeZa.Devices.Encm.Encm3V5.Model.Encm3V5Constants.max_support_device(_viewModel.SettingsVersion);
		}
		void AddParameterFunction()
		{
			// The command's sender holds the selected items as a list. A null sender means there
			// is nothing to add.
			var d = (System.Collections.IList)AddParameterCommand.sender;
			if (d == null)
			{
				return;
			}
			var ar = d.Cast<ParameterAddress>().ToList();

			foreach (var item in ar)
			{
				// The limit is checked for each item. For example, with a maximum of 8, a count of
				// 6 and three items selected, only the first two are added.
				if (ListSumParameters.Count < global::PeldeZa.Devices.Encm.Encm3V5.Model.Encm3V5Constants.max_support_device(_viewModel.SettingsVersion))
					ListSumParameters.Add(new SumInternalDeviceParameterAddressTiElement(_viewModel, item));
			}

			// The count changed, so both commands must re-evaluate whether they can run.
			AddParameterCommand.RaiseCanExecuteChanged();
			RemoveParameterCommand.RaiseCanExecuteChanged();

			// Called after adding only. Removal does not run this hook.
			UpdateSumParameters();
		}

		public virtual void UpdateSumParameters()
		{

		}

		public DelegateCommand RemoveParameterCommand { get; set; }
		bool CanRemoveParameter()
		{
			return ListSumParameters.Count > 0;
		}
		void RemoveParameterFunction()
		{
			var d = (System.Collections.IList)RemoveParameterCommand.sender;
			if (d == null)
			{
				return;
			}
			// Removing an item that is not in the collection leaves the collection unchanged.
			var ar = d.Cast<SumInternalDeviceParameterAddressTiElement>().ToList();

			foreach (var item in ar)
			{
				ListSumParameters.Remove(item);
			}

			AddParameterCommand.RaiseCanExecuteChanged();
			RemoveParameterCommand.RaiseCanExecuteChanged();

		}

		public void UpdateParameters()
		{
			// The loop walks backwards so RemoveAt does not shift elements not yet checked.
			// Nothing is removed while ChannelsAdressing is null.
			for (int i = ListSumParameters.Count; i > 0; i--)
			{
				if ((_viewModel.ChannelsAdressing != null) && (_viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(ListSumParameters[i - 1].Parameter) < 0))
				{
					ListSumParameters.RemoveAt(i - 1);
				}
			}
		}

		public SumInternalDeviceParameterAddressTi(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel viewModel)
			:
			base(name, parameterType, device, viewModel)
		{
			ListSumParameters = new ObservableCollection<SumInternalDeviceParameterAddressTiElement>();
			AddParameterCommand =
				new DelegateCommand(a => AddParameterFunction(), p => CanAddParameter());

			RemoveParameterCommand =
				new DelegateCommand(a => RemoveParameterFunction(), p => CanRemoveParameter());

			ListValueType = new ObservableCollection<string>();

			// The order of these entries defines the ValueType indices.
			ListValueType.Add("Long");
			ListValueType.Add("Float");

			ListFactorType = new ObservableCollection<string>();

			// The order of these entries defines the FactorType indices.
			ListFactorType.Add(Localization.Multiplier);
			ListFactorType.Add(Localization.Denominator);


			// Every coefficient starts at 1.
			CoefficientInt = 1;
			CoefficientFloat = 1;
			CoefficientBInt = 1;
			CoefficientBFloat = 1;


		}



		public override void Copy(ParameterAddress parameter)
		{
			// The cast throws if the parameter has a different type.
			SumInternalDeviceParameterAddressTi p = (SumInternalDeviceParameterAddressTi)parameter;

			// ValueType is assigned first, so the FactorType reset in UpdateValueType is then
			// overwritten by the source's FactorType.
			ValueType = p.ValueType;
			FactorType = p.FactorType;
			CoefficientInt = p.CoefficientInt;
			CoefficientBInt = p.CoefficientBInt;
			CoefficientFloat = p.CoefficientFloat;
			CoefficientBFloat = p.CoefficientBFloat;

			foreach (var item in p.ListSumParameters)
			{
				// Each element is rebuilt around the same Parameter and then copied. The new
				// elements are appended to the existing list, not swapped in for it.
				SumInternalDeviceParameterAddressTiElement el = new SumInternalDeviceParameterAddressTiElement(_viewModel, item.Parameter);
				el.Copy(item);
				ListSumParameters.Add(el);
			}

			base.Copy(parameter);
		}



	}

}
