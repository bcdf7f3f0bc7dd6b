/*
 * Holds one GOOSE subscriber's mapping from named data attributes (structure, value, second value,
 * quality, time) to byte indexes, shaped for WPF data binding. Each index uses 0xff to mean "not
 * mapped". The constructor starts every index at 0xff. Setting an index raises change
 * notifications for the index and for the Available flags and visibility computed from it. Unset
 * attribute names fall back to defaults built from the structure name, a "$" and a suffix, and
 * subclasses can change the value suffixes or react to Name changes through the virtual members.
 */
using System.Windows;
using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public  class GooseSubscriberParameterMapping : NotifyPropertyChanged
    {
        #region Fields

        private string _name;
        private string _structureParameterName;
        /// <summary>
        /// Every Available property compares its index against 0xff, so 0xff is the only value that
        /// marks a parameter as unmapped.
        /// </summary>
        private byte _structureParameterIndex;
        private string _valParameterName;
        private byte _valParameterIndex;
        private string _val2ParameterName;
        private byte _val2ParameterIndex;
        public string _qParameterName;
        private byte _qParameterIndex;
        public string _tParameterName;
        private byte _tParameterIndex;

        #endregion [Fields]

        #region Properties

        public string Name
        {
            get { return _name; }
            set 
            {
                _name = value;
                // Runs after the field is stored so an override can read the new Name; no
                // PropertyChanged is raised for Name itself.
                UpdateType();
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to react when Name is assigned.
        /// </summary>
        protected virtual void UpdateType()
        {
            
        }

        public Enip2MCidGooseDataUnit DataUnit { get; set; }

        public bool StructureParameterAvailable
        {
            get { return _structureParameterIndex != 0xff; }
        }

        public string StructureParameterName
        {
            // When unset, this returns a fixed placeholder; the default value, quality and time
            // names are built from this result, so they follow it.
            get { return string.IsNullOrEmpty(_structureParameterName) ? string.Format("Stucture") : _structureParameterName; }
            // Name setters raise no PropertyChanged, so bindings only pick up a new name when they
            // re-read the property.
            set { _structureParameterName = value; }
        }

        public byte StructureParameterIndex
        {
            get { return _structureParameterIndex; }
            set 
            {
                _structureParameterIndex = value;
                // StructureParameterAvailable has no setter and is computed from this field, so
                // its notification must be raised here as well.
                OnPropertyChanged("StructureParameterIndex");
                OnPropertyChanged("StructureParameterAvailable");
            }
        }

        public bool ValParameterAvailable
        {
            get { return _valParameterIndex != 0xff; }
        }

        /// <summary>
        /// Suffix for the default value name; subclasses override it to map a different attribute.
        /// </summary>
        protected virtual string defaultValParameterName
        {
            get { return "stVal"; }
        }
        public string ValParameterName
        {
            // With StructureParameterName "Pos" and no explicit name, this yields "Pos$stVal".
            get { return string.IsNullOrEmpty(_valParameterName) ? string.Format("{0}${1}",StructureParameterName, defaultValParameterName) : _valParameterName; }
            set { _valParameterName = value; }
        }

        public byte ValParameterIndex
        {
            get { return _valParameterIndex; }
            set
            {
                _valParameterIndex = value;
                OnPropertyChanged("ValParameterIndex");
                OnPropertyChanged("ValParameterAvailable");
            }
        }

        public Visibility Val2ParameterVisibility
        {
            // Collapsed rather than Hidden, so the bound element takes no layout space while the
            // index is 0xff.
            get { return Val2ParameterAvailable ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool Val2ParameterAvailable
        {
            get { return _val2ParameterIndex != 0xff; }
        }

        protected virtual string defaultVal2ParameterName
        {
            get { return "f"; }
        }
        public string Val2ParameterName
        {
            // With structure name "Pos" and the default suffix, this yields "Pos$f".
            get { return string.IsNullOrEmpty(_val2ParameterName) ? string.Format("{0}${1}", StructureParameterName, defaultVal2ParameterName) : _val2ParameterName; }
            set { _val2ParameterName = value; }
        }

        public byte Val2ParameterIndex
        {
            get { return _val2ParameterIndex; }
            set
            {
                _val2ParameterIndex = value;
                OnPropertyChanged("Val2ParameterIndex");
                OnPropertyChanged("Val2ParameterAvailable");
                // Val2ParameterVisibility is computed from the same field, so it needs its own
                // notification for bound elements to update.
                OnPropertyChanged("Val2ParameterVisibility");
            }
        }

        public bool QParameterAvailable
        {
            get { return _qParameterIndex != 0xff; }
        }

        public string QParameterName
        {
            // With structure name "Pos" and no explicit name, this yields "Pos$q".
            get { return string.IsNullOrEmpty(_qParameterName) ? string.Format("{0}$q", StructureParameterName) : _qParameterName; }
            set { _qParameterName = value; }
        }

        public byte QParameterIndex
        {
            get { return _qParameterIndex; }
            set
            {
                _qParameterIndex = value;
                OnPropertyChanged("QParameterIndex");
                OnPropertyChanged("QParameterAvailable");
            }
        }

        public bool TParameterAvailable
        {
            get { return _tParameterIndex != 0xff; }
        }

        public string TParameterName
        {
            // With structure name "Pos" and no explicit name, this yields "Pos$t".
            get { return string.IsNullOrEmpty(_tParameterName) ? string.Format("{0}$t", StructureParameterName) : _tParameterName; }
            set { _tParameterName = value; }
        }

        public byte TParameterIndex
        {
            get { return _tParameterIndex; }
            set
            {
                _tParameterIndex = value;
                OnPropertyChanged("TParameterIndex");
                OnPropertyChanged("TParameterAvailable");
            }
        }

        #endregion //[Properties]

        #region ctor

        public GooseSubscriberParameterMapping()
        {
            // The indexes are set through the properties rather than the fields, so the change
            // notifications fire. Each one starts at 0xff, which makes every parameter read as
            // unavailable until an index is assigned.
            StructureParameterIndex = 0xff;
            ValParameterIndex = 0xff;
            Val2ParameterIndex = 0xff;
            QParameterIndex = 0xff;
            TParameterIndex = 0xff;
        }

        #endregion //ctor
    }

    
}
