/*
 * Row view model for one device parameter: the chosen GOOSE mapping plus five use flags. Each
 * Available property combines what the mapping offers with exclusions between the flags. Each flag
 * setter, and the mapping setter, re-raises all ten flag and availability notices so bound
 * controls enable and disable together.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberParameter : NotifyPropertyChanged
    {
        #region FIELDS
        private bool _structureParameterUse;
        private bool _valParameterUse;
        private bool _val2ParameterUse;
        private bool _qParameterUse;
        private bool _tParameterUse;
        #endregion

        #region PROPERTIES
        public bool Available { get; set; }
        public string Name { get; set; }

        public bool StructureParameterAvailable
        {
            // Structure is exclusive of value, second value, quality and time; enabling it also
            // disables those boxes.
            get { return ParameterMapping != null && ParameterMapping.StructureParameterAvailable && !ValParameterUse && !Val2ParameterUse && !QParameterUse && !TParameterUse; }
        }

        public bool StructureParameterUse
        {
            get { return _structureParameterUse; }
            set
            {
                _structureParameterUse = value;
                UpdateAvailable();
            }
        }

        public bool ValParameterAvailable
        {
            // Val and Val2 exclude each other: ticking Val makes Val2 unavailable and the reverse.
            // Structure blocks both.
            get { return ParameterMapping != null && !Val2ParameterUse && ParameterMapping.ValParameterAvailable && !StructureParameterUse; }
        }

        public bool ValParameterUse
        {
            get { return _valParameterUse; }
            set
            {
                _valParameterUse = value;
                UpdateAvailable();
            }
        }

        public bool Val2ParameterAvailable
        {
            get { return ParameterMapping != null && !ValParameterUse && ParameterMapping.Val2ParameterAvailable && !StructureParameterUse; }
        }

        public bool Val2ParameterUse
        {
            get { return _val2ParameterUse; }
            set
            {
                _val2ParameterUse = value;
                UpdateAvailable();
            }
        }

        public bool QParameterAvailable
        {
            // Quality and time are blocked only by structure, so they can be combined with either
            // value slot.
            get { return ParameterMapping != null && ParameterMapping.QParameterAvailable && !StructureParameterUse; }
        }

        public bool QParameterUse
        {
            get { return _qParameterUse; }
            set
            {
                _qParameterUse = value;
                UpdateAvailable();
            }
        }

        public bool TParameterAvailable
        {
            get { return ParameterMapping != null && ParameterMapping.TParameterAvailable && !StructureParameterUse; }
        }

        public bool TParameterUse
        {
            get { return _tParameterUse; }
            set
            {
                _tParameterUse = value;
                UpdateAvailable();
            }
        }

        /// <summary>
        /// This resets the backing fields without raising notices and does not touch
        /// _val2ParameterUse.
        /// </summary>
        private void ClearAvailable()
        {
            _structureParameterUse = false;
            _valParameterUse = false;
            _qParameterUse = false;
            _tParameterUse = false;
        }

        /// <summary>
        /// Each Available getter reads several flags, so one setter cannot know which ones changed;
        /// all ten are raised.
        /// </summary>
        protected void UpdateAvailable()
        {
            OnPropertyChanged("StructureParameterAvailable");
            OnPropertyChanged("StructureParameterUse");
            OnPropertyChanged("ValParameterAvailable");
            OnPropertyChanged("ValParameterUse");
            OnPropertyChanged("Val2ParameterAvailable");
            OnPropertyChanged("Val2ParameterUse");
            OnPropertyChanged("QParameterAvailable");
            OnPropertyChanged("QParameterUse");
            OnPropertyChanged("TParameterAvailable");
            OnPropertyChanged("TParameterUse");
        }

        private List<GooseSubscriberParameterMapping> _parameterMappingList;
        /// <summary>
        /// ParameterMapping is also raised because its getter falls back to the list's first item
        /// when nothing has been picked.
        /// </summary>
        public List<GooseSubscriberParameterMapping> ParameterMappingList
        {
            get { return _parameterMappingList; }
            set
            {
	            _parameterMappingList = value;
                OnPropertyChanged("ParameterMappingList");
                OnPropertyChanged("ParameterMapping");
            }
        }

        private GooseSubscriberParameterMapping _parameterMapping;
        public GooseSubscriberParameterMapping ParameterMapping
        {
            // An explicit choice wins. Otherwise the first list item is used, or null for a null
            // or empty list, and setting null brings back that fallback.
            get { return _parameterMapping ?? (ParameterMappingList?.Count > 0 ? ParameterMappingList.First() : null); }
            set
            {
	            _parameterMapping = value;
				OnPropertyChanged("ParameterMapping");
                // Availability depends on the mapping's own flags, so it must be refreshed on
                // every change.
                UpdateAvailable();
			}
        }
        #endregion

        #region CONSTRUCTORS
        public GooseSubscriberParameter()
        {
            // These calls go through the setters and raise notices. Val2 is left at its default
            // false.
            StructureParameterUse = false;
            ValParameterUse = false;
            QParameterUse = false;
            TParameterUse = false;
        }
        #endregion
    }
}
