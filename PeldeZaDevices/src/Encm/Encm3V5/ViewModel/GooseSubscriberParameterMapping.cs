/*
 * A view-model entry that maps up to five GOOSE subscriber parameters (structure, value, second
 * value, quality, time) to byte indices, where 255 (byte.MaxValue) marks a slot as unmapped. Each
 * index setter stores the value and then raises change notifications for the index and for its
 * derived Available flag. The second value also notifies its Visibility. Each name getter falls
 * back to a default built from StructureParameterName plus a suffix when no explicit name is
 * stored. Subclasses can override the value suffixes and UpdateType, which runs whenever Name is
 * set.
 */
using EnsCommon;
using Bradalia.Common.Iec61850.Cid;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberParameterMapping : NotifyPropertyChanged
    {
        private string _name;
        private string _structureParameterName;
        /// <summary>
        /// Holds 255 until assigned; any value from 0 to 254 counts as mapped.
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

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                // Runs after the field is stored, so an override reads the new name; the Name
                // setter raises no PropertyChanged of its own.
                this.UpdateType();
            }
        }

        /// <summary>
        /// Empty in this class; it is only a hook for derived mappings.
        /// </summary>
        protected virtual void UpdateType()
        {
        }

        /// <summary>
        /// A plain auto-property that none of the other members here read.
        /// </summary>
        public Enip2MCidGooseDataUnit DataUnit { get; set; }

        public bool StructureParameterAvailable
        {
            get
            {
                // True for every index except 255, including index 0.
                return byte.MaxValue != _structureParameterIndex;
            }
        }

        public string StructureParameterName
        {
            get
            {
                // Used whenever the stored name is null or empty. The format string has no
                // placeholders, so string.Format returns that text unchanged.
                return string.IsNullOrEmpty(this._structureParameterName) ? string.Format("Stucture", new object[0]) : this._structureParameterName;
            }
            set
            {
                // Name setters raise no notification, so bound views only refresh a name when
                // something else triggers it.
                this._structureParameterName = value;
            }
        }

        public byte StructureParameterIndex
        {
            get
            {
                return this._structureParameterIndex;
            }
            set
            {
                this._structureParameterIndex = value;
                this.OnPropertyChanged("StructureParameterIndex");
                this.OnPropertyChanged("StructureParameterAvailable");
            }
        }

        public bool ValParameterAvailable
        {
            get
            {
                return byte.MaxValue != _valParameterIndex;
            }
        }

        /// <summary>
        /// Overridable suffix that the ValParameterName fallback appends.
        /// </summary>
        protected virtual string defaultValParameterName => "stVal";

        public string ValParameterName
        {
            get
            {
                // The default is computed on each read, so it follows later changes to
                // StructureParameterName. With no names set this yields "Stucture$stVal"; with
                // structure name "Pos" it yields "Pos$stVal".
                return string.IsNullOrEmpty(this._valParameterName) ? string.Format("{0}${1}", StructureParameterName, defaultValParameterName) : this._valParameterName;
            }
            set
            {
                this._valParameterName = value;
            }
        }

        public byte ValParameterIndex
        {
            get
            {
                return this._valParameterIndex;
            }
            set
            {
                this._valParameterIndex = value;
                this.OnPropertyChanged("ValParameterIndex");
                this.OnPropertyChanged("ValParameterAvailable");
            }
        }

        /// <summary>
        /// Collapsed exactly when Val2ParameterIndex is 255, letting the UI hide the second value
        /// for unmapped slots.
        /// </summary>
        public Visibility Val2ParameterVisibility => this.Val2ParameterAvailable ? Visibility.Visible : Visibility.Collapsed;

        public bool Val2ParameterAvailable
        {
            get
            {
                return byte.MaxValue != _val2ParameterIndex;
            }
        }

        /// <summary>
        /// Overridable suffix for the second value, giving "Pos$f" for a structure named "Pos".
        /// </summary>
        protected virtual string defaultVal2ParameterName => "f";

        public string Val2ParameterName
        {
            get
            {
                return string.IsNullOrEmpty(this._val2ParameterName) ? string.Format("{0}${1}", StructureParameterName, defaultVal2ParameterName) : this._val2ParameterName;
            }
            set
            {
                this._val2ParameterName = value;
            }
        }

        public byte Val2ParameterIndex
        {
            get
            {
                return this._val2ParameterIndex;
            }
            set
            {
                this._val2ParameterIndex = value;
                this.OnPropertyChanged("Val2ParameterIndex");
                this.OnPropertyChanged("Val2ParameterAvailable");
                // Visibility derives from availability, so it must be re-announced along with the
                // index.
                this.OnPropertyChanged("Val2ParameterVisibility");
            }
        }

        public bool QParameterAvailable
        {
            get
            {
                return byte.MaxValue != _qParameterIndex;
            }
        }

        public string QParameterName
        {
            get
            {
                // Fixed suffix, not overridable; a structure named "Pos" gives "Pos$q".
                return string.IsNullOrEmpty(this._qParameterName) ? string.Format("{0}$q", StructureParameterName) : this._qParameterName;
            }
            set
            {
                this._qParameterName = value;
            }
        }

        public byte QParameterIndex
        {
            get
            {
                return this._qParameterIndex;
            }
            set
            {
                this._qParameterIndex = value;
                this.OnPropertyChanged("QParameterIndex");
                this.OnPropertyChanged("QParameterAvailable");
            }
        }

        public bool TParameterAvailable
        {
            get
            {
                return byte.MaxValue != _tParameterIndex;
            }
        }

        public string TParameterName
        {
            get
            {
                // Same fallback pattern as quality, giving "Pos$t" for a structure named "Pos".
                return string.IsNullOrEmpty(this._tParameterName) ? string.Format("{0}$t", StructureParameterName) : this._tParameterName;
            }
            set
            {
                this._tParameterName = value;
            }
        }

        public byte TParameterIndex
        {
            get
            {
                return this._tParameterIndex;
            }
            set
            {
                this._tParameterIndex = value;
                this.OnPropertyChanged("TParameterIndex");
                this.OnPropertyChanged("TParameterAvailable");
            }
        }

        public GooseSubscriberParameterMapping()
        {
            // Goes through the setters rather than the fields, so each index starts at 255 with
            // its notifications raised. Every slot therefore starts unavailable, and the second
            // value starts collapsed.
            this.StructureParameterIndex = byte.MaxValue;
            this.ValParameterIndex = byte.MaxValue;
            this.Val2ParameterIndex = byte.MaxValue;
            this.QParameterIndex = byte.MaxValue;
            this.TParameterIndex = byte.MaxValue;
        }
    }
}
