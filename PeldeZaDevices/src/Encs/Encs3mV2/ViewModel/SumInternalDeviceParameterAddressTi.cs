/*
 * Configures a parameter built from a list of source parameters, each wrapped in a
 * SumInternalDeviceParameterAddressTiElement, together with a value type, a factor type and
 * coefficients K and B. ValueType 0 (Long) shows the integer coefficient editors, and ValueType 1
 * (Float) shows the float ones and forces FactorType to its first entry. The add and remove
 * commands take the selected items from the command's sender, cap the list at max_support_device
 * for the current settings version, and refresh each other's CanExecute state. UpdateParameters
 * drops elements whose source parameter is no longer in the view model's addressing.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SumInternalDeviceParameterAddressTi : SumInternalDeviceParameterAddress
    {
        private int _valueType;
        public ObservableCollection<SumInternalDeviceParameterAddressTiElement> ListSumParameters { get; set; }

        public string ValueTypeDescription
        {
            get { return Localization.ValueType; }
        }

        public string ValueTypeToolTip
        {
            get { return ValueTypeDescription; }
        }

        public ObservableCollection<string> ListValueType { get; set; }

        /// <summary>
        /// Setting it runs UpdateValueType, which raises this property's own notification together
        /// with those of the dependent properties.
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

        /// <summary>
        /// For ValueType 1 (Float), FactorType is reset to 0, the first factor type, and
        /// FactorTypeIsEnabled turns false. FactorType has no notifying setter of its own, so its
        /// change is announced here along with the four coefficient visibilities.
        /// </summary>
        public void UpdateValueType()
        {
            if(ValueType == 1)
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

        public bool FactorTypeIsEnabled
        {
            get { return ValueType == 0; }
        }

        public string FactorTypeDescription
        {
            get { return Localization.CoefficientType; }
        }

        
        public string FactorTypeToolTip
        {
            get { return FactorTypeDescription; }
        }

        public ObservableCollection<string> ListFactorType { get; set; }
        
        public int FactorType { get; set; }

        public string CoefficientDescription
        {
            get { return Localization.Coefficient + " K"; }
        }

        public string CoefficientToolTip
        {
            get { return CoefficientDescription; }
        }

        /// <summary>
        /// Editors are chosen by ValueType: 0 shows the integer K and B editors, 1 the float ones,
        /// and any other value hides all four.
        /// </summary>
        public System.Windows.Visibility CoefficientIntVisibility
        {
            get
            {
                if (ValueType != 0)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public int CoefficientInt { get; set; }

        public string CoefficientIntString
        {
            get { return CoefficientInt.ToString(); }
            set 
            {
                // Text is parsed by InputValueValidator with the current coefficient passed as the
                // second argument.
                CoefficientInt = InputValueValidator.ConvertToInt32Valid(value, CoefficientInt);
                OnPropertyChanged("CoefficientInt");
            }
        }

        public System.Windows.Visibility CoefficientFloatVisibility
        {
            get
            {
                if (ValueType != 1)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public float CoefficientFloat { get; set; }

        public string CoefficientFloatString
        {
            get { return CoefficientFloat.ToString(); }
            set 
            {
                // Same parsing for float values through ConvertToFloatValid.
                CoefficientFloat = InputValueValidator.ConvertToFloatValid(value, CoefficientFloat);
                OnPropertyChanged("CoefficientFloat");
            }
        }


        /// <summary>
        /// Computed on every read from Encs3mV2Features for the view model; this class raises no
        /// change notification for it.
        /// </summary>
        public System.Windows.Visibility CoefficientBVisibility
        {
            get
            {
                if (!Encs3mV2Features.Device_SumInternalCoefficientBAvailability(_viewModel))
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public string CoefficientBDescription
        {
            get { return Localization.Coefficient + " B"; }
        }

        public string CoefficientBToolTip
        {
            get { return CoefficientBDescription; }
        }


        public System.Windows.Visibility CoefficientBIntVisibility
        {
            get
            {
                if (ValueType != 0)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public int CoefficientBInt { get; set; }

        public string CoefficientBIntString
        {
            get { return CoefficientBInt.ToString(); }
            set
            {
                CoefficientBInt = InputValueValidator.ConvertToInt32Valid(value, CoefficientBInt);
                OnPropertyChanged("CoefficientBInt");
            }
        }

        public System.Windows.Visibility CoefficientBFloatVisibility
        {
            get
            {
                if (ValueType != 1)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public float CoefficientBFloat { get; set; }

        public string CoefficientBFloatString
        {
            get { return CoefficientBFloat.ToString(); }
            set
            {
                CoefficientBFloat = InputValueValidator.ConvertToFloatValid(value, CoefficientBFloat);
                OnPropertyChanged("CoefficientBFloat");
            }
        }

        public EnsCommon.DelegateCommand AddParameterCommand { get; set; }

        /// <summary>
        /// Enabled while the list holds fewer elements than max_support_device allows for the view
        /// model's SettingsVersion.
        /// </summary>
        private bool CanAddParameter()
        {
            return ListSumParameters.Count < Model.Encs3mV3Constants.max_support_device(_viewModel.SettingsVersion);
        }
       
        private void AddParameterFunction()
        {
            // The command's sender is taken as the list of selected items. A null sender does
            // nothing, and a sender that is not an IList makes the cast throw.
            var items = (System.Collections.IList)AddParameterCommand.sender;
            if (items == null)
            {
                return;
            }
            var parameters = items.Cast<ParameterAddress>().ToList();
            foreach (var parameter in parameters)
            {
                // The limit is checked for each item, so surplus selections are skipped. With a
                // limit of 8, 6 elements present and 3 selected, two are added and the third is
                // ignored.
                if (ListSumParameters.Count < Model.Encs3mV3Constants.max_support_device(_viewModel.SettingsVersion))
                {
                    SumInternalDeviceParameterAddressTiElement sum = new SumInternalDeviceParameterAddressTiElement(_viewModel, parameter);
                    ListSumParameters.Add(sum); 
                }
            }
            // Both commands are re-evaluated, because adding can reach the limit and makes removal
            // possible. UpdateSumParameters is a virtual hook that is empty in this class.
            AddParameterCommand.RaiseCanExecuteChanged();
            RemoveParameterCommand.RaiseCanExecuteChanged();
            UpdateSumParameters();
        }

        public virtual void UpdateSumParameters()
        {
            
        }

        public EnsCommon.DelegateCommand RemoveParameterCommand { get; set; }

        private bool CanRemoveParameter()
        {
            return ListSumParameters.Count > 0;
        }

        private void RemoveParameterFunction()
        {
            var items = (System.Collections.IList)RemoveParameterCommand.sender;
            if (items == null)
            {
                return;
            }
            // Selected elements are mapped to their source parameters and materialised with ToList
            // before any removal takes place.
            var parameters = items.Cast<SumInternalDeviceParameterAddressTiElement>().Select(x => x.Parameter).ToList();
            foreach (var parameter in parameters)
            {
                // Removes the first element that refers to each parameter. If one is not found,
                // the method returns at once, leaving the later parameters in place and skipping
                // the command refresh below.
                SumInternalDeviceParameterAddressTiElement sum = ListSumParameters.Where(x => x.Parameter == parameter).FirstOrDefault();
                if (sum == null)
                {
                    return;
                }
                ListSumParameters.Remove(sum);
            }
            AddParameterCommand.RaiseCanExecuteChanged();
            RemoveParameterCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Walks from the end so that RemoveAt never shifts an index still to be visited. With
        /// three elements whose middle one is stale, i=3 checks index 2, i=2 removes index 1, and
        /// i=1 checks index 0. Nothing is removed while ChannelsAdressing is null.
        /// </summary>
        public void UpdateParameters()
        {
            for (int i = ListSumParameters.Count; i > 0; i--)
            {
                if (_viewModel.ChannelsAdressing != null)
                {
                    if (_viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(ListSumParameters[i - 1].Parameter) < 0)
                    {
                        ListSumParameters.RemoveAt(i - 1);
                    }
                }
            }
        }

        public SumInternalDeviceParameterAddressTi(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) :
           base(name, parameterType, device, viewModel)
        {
            ListSumParameters = new ObservableCollection<SumInternalDeviceParameterAddressTiElement>();
            // Both commands call back into this instance, and their CanExecute predicates read
            // ListSumParameters, so the list is created first.
            AddParameterCommand = new EnsCommon.DelegateCommand((a) => { AddParameterFunction(); }, (p) => CanAddParameter());
            RemoveParameterCommand = new EnsCommon.DelegateCommand((a) => { RemoveParameterFunction(); }, (p) => CanRemoveParameter());


            // List positions match the codes used above: in ListValueType 0 is Long and 1 is
            // Float; in ListFactorType 0 is Multiplier and 1 is Denominator.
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
        /// ValueType is set before FactorType because its setter may reset FactorType to 0, which
        /// the copied FactorType then overrides. Source elements are rebuilt against this
        /// instance's view model but refer to the same ParameterAddress objects, and they are
        /// appended after any existing elements. The cast throws for any other ParameterAddress.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTi p = (SumInternalDeviceParameterAddressTi)parameter;
            ValueType = p.ValueType;
            FactorType = p.FactorType;
            CoefficientInt = p.CoefficientInt;
            CoefficientBInt = p.CoefficientBInt;
            CoefficientFloat = p.CoefficientFloat;
            CoefficientBFloat = p.CoefficientBFloat;
            foreach(SumInternalDeviceParameterAddressTiElement par in p.ListSumParameters)
            {
                SumInternalDeviceParameterAddressTiElement par1 = new SumInternalDeviceParameterAddressTiElement(_viewModel, par.Parameter);
                par1.Copy(par);
                ListSumParameters.Add(par1);    
            }
            
            base.Copy(parameter);
        }
    }
}
