using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A parameter of a GOOSE subscriber device in the subscription wizard: the data object of
    /// the subscribed data set it maps to (ParameterMapping) and which of its attributes are used.
    /// The whole structure excludes the single attributes, and Val excludes Val2.
    /// </summary>
    public class GooseSubscriberParameter : NotifyPropertyChanged
    {
        private bool _structureParameterUse;
        private bool _valParameterUse;
        private bool _val2ParameterUse;
        private bool _qParameterUse;
        private bool _tParameterUse;
        private List<GooseSubscriberParameterMapping> _parameterMappingList;
        private GooseSubscriberParameterMapping _parameterMapping;

        public string Name { get; set; }

        public List<GooseSubscriberParameterMapping> ParameterMappingList
        {
            get { return _parameterMappingList; }
            set
            {
                _parameterMappingList = value;
                OnPropertyChanged(nameof(ParameterMappingList));
                OnPropertyChanged(nameof(ParameterMapping));
            }
        }

        /// <summary>
        /// The chosen data object; the first one until one is chosen.
        /// </summary>
        public GooseSubscriberParameterMapping ParameterMapping
        {
            get { return _parameterMapping ?? ParameterMappingList?.FirstOrDefault(); }
            set
            {
                _parameterMapping = value;
                OnPropertyChanged(nameof(ParameterMapping));
                UpdateAvailable();
            }
        }

        public bool StructureParameterAvailable => ParameterMapping != null && ParameterMapping.StructureParameterAvailable && !ValParameterUse && !Val2ParameterUse && !QParameterUse && !TParameterUse;

        public bool StructureParameterUse
        {
            get { return _structureParameterUse; }
            set { _structureParameterUse = value; UpdateAvailable(); }
        }

        public bool ValParameterAvailable => ParameterMapping != null && ParameterMapping.ValParameterAvailable && !Val2ParameterUse && !StructureParameterUse;

        public bool ValParameterUse
        {
            get { return _valParameterUse; }
            set { _valParameterUse = value; UpdateAvailable(); }
        }

        public bool Val2ParameterAvailable => ParameterMapping != null && ParameterMapping.Val2ParameterAvailable && !ValParameterUse && !StructureParameterUse;

        public bool Val2ParameterUse
        {
            get { return _val2ParameterUse; }
            set { _val2ParameterUse = value; UpdateAvailable(); }
        }

        public bool QParameterAvailable => ParameterMapping != null && ParameterMapping.QParameterAvailable && !StructureParameterUse;

        public bool QParameterUse
        {
            get { return _qParameterUse; }
            set { _qParameterUse = value; UpdateAvailable(); }
        }

        public bool TParameterAvailable => ParameterMapping != null && ParameterMapping.TParameterAvailable && !StructureParameterUse;

        public bool TParameterUse
        {
            get { return _tParameterUse; }
            set { _tParameterUse = value; UpdateAvailable(); }
        }

        protected void UpdateAvailable()
        {
            OnPropertyChanged(nameof(StructureParameterAvailable));
            OnPropertyChanged(nameof(StructureParameterUse));
            OnPropertyChanged(nameof(ValParameterAvailable));
            OnPropertyChanged(nameof(ValParameterUse));
            OnPropertyChanged(nameof(Val2ParameterAvailable));
            OnPropertyChanged(nameof(Val2ParameterUse));
            OnPropertyChanged(nameof(QParameterAvailable));
            OnPropertyChanged(nameof(QParameterUse));
            OnPropertyChanged(nameof(TParameterAvailable));
            OnPropertyChanged(nameof(TParameterUse));
        }
    }
}
