/*
 * Describes one summing internal parameter: a chosen set of source parameters plus a value type
 * (Long or Float), a coefficient type, and an integer or float coefficient. Choosing the value
 * type drives the rest through UpdateValueType: Float forces the coefficient type back to its
 * first entry, disables that choice and swaps which coefficient field is shown. The Add and Remove
 * commands read the selected items from each command's sender as a list and move them into or out
 * of ListSumParameters. Adds are capped by a limit that depends on the view model's settings
 * version. UpdateParameters prunes sources that have vanished from the view model's channel
 * addressing, and Copy takes all of this state from another instance of the same type.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SumInternalDeviceParameterAddressTi : SumInternalDeviceParameterAddress
    {
        #region Properties

        #region ListSumParameters
        /// <summary>
        /// Holds the chosen sources; membership checks below use IndexOf on this collection.
        /// </summary>
        public ObservableCollection<ParameterAddress> ListSumParameters { get; set; }

        #endregion

        #region ValueType

        public string ValueTypeDescription { get { return Localization.ValueType; } }
        public string ValueTypeToolTip { get { return ValueTypeDescription; } }

        public ObservableCollection<string> ListValueType { get; set; }
        private int _valueType;
        /// <summary>
        /// Index into ListValueType, where 0 is Long and 1 is Float. The setter always runs
        /// UpdateValueType, even when the value does not change.
        /// </summary>
        public int ValueType
        {
            get { return _valueType; }
            set
            {
                _valueType = value;
                UpdateValueType();
            }
        }
        #endregion
        #region FactorType

        public void UpdateValueType()
        {
            // Float values get no coefficient-type choice, so FactorType is reset to 0, the first
            // entry of ListFactorType.
            if (ValueType == 1) 
            { 
                FactorType = 0; 
            }
            // Each dependent property is announced because its getter computes from ValueType and
            // would otherwise show a stale state.
            OnPropertyChanged("ValueType");
            OnPropertyChanged("FactorType");
            OnPropertyChanged("FactorTypeIsEnabled");
            OnPropertyChanged("CoefficientIntVisibility");
            OnPropertyChanged("CoefficientFloatVisibility");
        }

        public bool   FactorTypeIsEnabled { get { return ValueType == 0; } }
        public string FactorTypeDescription { get { return Localization.CoefficientType; } }
        public string FactorTypeToolTip { get { return FactorTypeDescription; } }

        public ObservableCollection<string> ListFactorType { get; set; }
        /// <summary>
        /// Plain auto-property that UpdateValueType and Copy both change, but only UpdateValueType
        /// announces.
        /// </summary>
        public int FactorType { get; set; }
        #endregion

        #region Coefficient

        public string      CoefficientDescription    { get { return Localization.Coefficient; } }
        public string      CoefficientToolTip        { get { return CoefficientDescription; } }
        /// <summary>
        /// Exactly one coefficient field is visible when ValueType is 0 or 1; any other value
        /// collapses both.
        /// </summary>
        public Visibility  CoefficientIntVisibility  { get { return ValueType == 0 ? Visibility.Visible : Visibility.Collapsed; } }
        public int         CoefficientInt            { get; set; }
        public string      CoefficientIntString
        {
            get { return CoefficientInt.ToString(); }
            set
            {
                // Parsed through InputValueValidator with the current value passed along, and the
                // result replaces CoefficientInt.
                CoefficientInt = InputValueValidator.ConvertToInt32Valid(value, CoefficientInt);
                base.OnPropertyChanged("CoefficientInt");
            }
        }
        public Visibility  CoefficientFloatVisibility { get { return ValueType == 1 ? Visibility.Visible : Visibility.Collapsed; } }
        public float       CoefficientFloat           { get; set; }
        public string      CoefficientFloatString
        {
            get { return CoefficientFloat.ToString(); }
            set
            {
                CoefficientFloat = InputValueValidator.ConvertToFloatValid(value, CoefficientFloat);
                base.OnPropertyChanged("CoefficientFloat");
            }
        }
        #endregion

        #region AddParameterCommand

        public DelegateCommand AddParameterCommand { get; set; }
        /// <summary>
        /// Enabled only while the base class's ListInternalParametes has entries to choose from.
        /// </summary>
        private bool CanAddParameter()
        {
            return ListInternalParametes.Count > 0;
        }

        private void AddParameterFunction()
        {
            // The command's sender carries the selected items. The cast here and the later cast of
            // each item expect a list of ParameterAddress objects.
            var sender = (System.Collections.IList)AddParameterCommand.sender;
            if (sender == null)
            {
                return;
            }
            // Copied to a separate list first, so adding to ListSumParameters cannot disturb the
            // loop even if the sender is that same collection.
            var list = sender.Cast<ParameterAddress>().ToList();
            foreach (ParameterAddress p in list)
            {
                int index = ListSumParameters.IndexOf(p);
                if (index < 0)
                {
                    // Items already present are never added twice, and once the cap is reached
                    // every remaining new item is skipped. For example, with a cap of 8, seven
                    // chosen and three new selections, only the first new one is added.
                    if (ListSumParameters.Count >= Enmu.Model.EnmuConstants.max_support_device(_viewModel.SettingsVersion))
                    {
                        continue;
                    }
                    ListSumParameters.Add(p);
                }
            }

            AddParameterCommand.RaiseCanExecuteChanged();
            RemoveParameterCommand.RaiseCanExecuteChanged();
            // Virtual hook, empty in this class, that lets a subclass react after additions.
            UpdateSumParameters();
        }
        public virtual void UpdateSumParameters() { }

        #endregion

        #region RemoveParameterCommand

        public DelegateCommand RemoveParameterCommand { get; set; }
        private bool CanRemoveParameter()
        {
            return ListSumParameters.Count > 0;
        }

        private void RemoveParameterFunction()
        {
            var sender = (System.Collections.IList)RemoveParameterCommand.sender;
            if (sender == null)
            {
                return;
            }
            var list = sender.Cast<ParameterAddress>().ToList();
            // A selected item missing from ListSumParameters ends the method at once, so the items
            // after it stay and the command states are not refreshed.
            foreach (ParameterAddress p in list)
            {
                int index = ListSumParameters.IndexOf(p);
                if (index < 0)
                {
                    return;
                }

                ListSumParameters.RemoveAt(index);
                // The same position is also removed from ListInternalParametes.
                ListInternalParametes.RemoveAt(index);
            }

            AddParameterCommand.RaiseCanExecuteChanged();
            RemoveParameterCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #endregion
        #region Methods

        public void UpdateParameters()
        {
            // Walks from the end so that RemoveAt(i - 1) only shifts items already visited; a
            // forward loop would skip the item after each removal.
            for (int i = ListSumParameters.Count; i > 0; i--)
            {
                // With no channel addressing there is nothing to compare against, so the list is
                // left as it is.
                if (_viewModel.ChannelsAdressing == null)
                {
                    break;
                }
                var index = _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(ListSumParameters[i - 1]);
                //Удаляем параметр если он был удален
                if (index < 0)
                {
                    ListSumParameters.RemoveAt(i - 1);
                }
            }
        }

        #endregion

        /// <summary>
        /// Both coefficients start at 1, while ValueType and FactorType start at 0, meaning Long
        /// with the first coefficient type.
        /// </summary>
        public SumInternalDeviceParameterAddressTi(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
            ListSumParameters  = new ObservableCollection<ParameterAddress>();
            AddParameterCommand = new DelegateCommand((a) => AddParameterFunction(), (p) => CanAddParameter());
            RemoveParameterCommand = new DelegateCommand((a) => RemoveParameterFunction(), (p) => CanRemoveParameter());

            ListValueType = new ObservableCollection<string>();
            ListValueType.Add("Long");
            ListValueType.Add("Float");
            ListFactorType = new ObservableCollection<string>();
            ListFactorType.Add(Localization.Multiplier);
            ListFactorType.Add(Localization.Denominator);
            
            CoefficientInt = 1;
            CoefficientFloat = 1;
            
        }
        #region ICloneable Members
        public override void Copy(ParameterAddress parameter)
        {
            SumInternalDeviceParameterAddressTi par = ((SumInternalDeviceParameterAddressTi)parameter);
            // ValueType is set first because its setter can reset FactorType; the next line then
            // restores the source's FactorType.
            ValueType              = par.ValueType;
            FactorType             = par.FactorType;
            CoefficientInt         = par.CoefficientInt;
            CoefficientFloat       = par.CoefficientFloat;
            // Taken as a snapshot before Clear, so copying an instance onto itself does not empty
            // the list being read.
            var sumParameters = par.ListSumParameters.ToList();
            ListSumParameters.Clear();
            foreach (ParameterAddress p in sumParameters)
            {
                ListSumParameters.Add(p);
            }

            
            // The base class state is copied last, after this type's fields.
            base.Copy(parameter);
        }

        #endregion
    }
}
