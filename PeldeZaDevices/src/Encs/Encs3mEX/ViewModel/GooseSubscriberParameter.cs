/*
 * One row of the assignment table: a device address name, its candidate mappings, the chosen
 * mapping, and flags for which parts are used (structure, value, second value, quality, time).
 * Availability is computed from the chosen mapping and the current flags. Structure excludes all
 * others, and value and second value exclude each other. Setters do not check availability, so a
 * flag can stay true after it becomes unavailable. Every flag change raises notifications for all
 * ten flag and availability properties.
 */
using System.Collections.Generic;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberParameter : NotifyPropertyChanged
    {
        private bool _structureParameterUse;
        private bool _valParameterUse;
        private bool _val2ParameterUse;
        private bool _qParameterUse;
        private bool _tParameterUse;
        private List<GooseSubscriberParameterMapping> _parameterMappingList;
        private GooseSubscriberParameterMapping _parameterMapping;
        public bool Available { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Structure can be chosen only while value, second value, quality and time are all off; they are
        /// mutually exclusive with it.
        /// </summary>
        public bool StructureParameterAvailable => ParameterMapping != null && ParameterMapping.StructureParameterAvailable && (!ValParameterUse && !Val2ParameterUse && !QParameterUse && !TParameterUse);

        public bool StructureParameterUse
        {
            get => _structureParameterUse;
            set
            {
                _structureParameterUse = value;
                UpdateAvailable();
            }
        }
        /// <summary>
        /// For example, with Val2ParameterUse true this is false.
        /// </summary>
        public bool ValParameterAvailable => ParameterMapping != null && !Val2ParameterUse && ParameterMapping.ValParameterAvailable && !StructureParameterUse;

        public bool ValParameterUse
        {
            get => _valParameterUse;
            set
            {
                _valParameterUse = value;
                UpdateAvailable();
            }
        }
        public bool Val2ParameterAvailable => ParameterMapping != null && !ValParameterUse && ParameterMapping.Val2ParameterAvailable && !StructureParameterUse;

        public bool Val2ParameterUse
        {
            get => _val2ParameterUse;
            set
            {
                _val2ParameterUse = value;
                UpdateAvailable();
            }
        }
        /// <summary>
        /// Quality and time depend only on the mapping and on structure, so they can be combined
        /// with either value.
        /// </summary>
        public bool QParameterAvailable => ParameterMapping != null && ParameterMapping.QParameterAvailable && !StructureParameterUse;

        public bool QParameterUse
        {
            get => _qParameterUse;
            set
            {
                _qParameterUse = value;
                UpdateAvailable();
            }
        }
        public bool TParameterAvailable => ParameterMapping != null && ParameterMapping.TParameterAvailable && !StructureParameterUse;

        public bool TParameterUse
        {
            get => _tParameterUse;
            set
            {
                _tParameterUse = value;
                UpdateAvailable();
            }
        }

        private void ClearAvailable()
        {
            _structureParameterUse = false;
            _valParameterUse = false;
            _qParameterUse = false;
            _tParameterUse = false;
        }

        protected void UpdateAvailable()
        {
            // Both Available and Use are raised because changing one flag can change the
            // availability of the others.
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

        public List<GooseSubscriberParameterMapping> ParameterMappingList
        {
            get => _parameterMappingList;
            set
            {
                _parameterMappingList = value;
                OnPropertyChanged(nameof(ParameterMappingList));
                // Raised because ParameterMapping falls back to the list's first element when none
                // is chosen.
                OnPropertyChanged(nameof(ParameterMapping));
            }
        }

        public GooseSubscriberParameterMapping ParameterMapping
        {
            // With a null or empty list this is null, and then every Available property is false.
            get { return _parameterMapping ?? (ParameterMappingList?.Count > 0 ? ParameterMappingList.First() : null); }
            set
            {
                _parameterMapping = value;
                OnPropertyChanged(nameof(ParameterMapping));
                // Availability depends on the new mapping's own Available flags.
                UpdateAvailable();
            }
        }
        public GooseSubscriberParameter()
        {
            // These go through the setters, so notifications fire; Val2ParameterUse is not set and
            // keeps its default of false.
            StructureParameterUse = false;
            ValParameterUse = false;
            QParameterUse = false;
            TParameterUse = false;
        }
    }
}
