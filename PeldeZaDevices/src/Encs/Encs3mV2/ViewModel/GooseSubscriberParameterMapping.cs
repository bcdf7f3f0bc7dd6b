/*
 * Holds one subscriber's parameter mapping for display and editing: a structure entry plus value,
 * second value, quality and time entries, each with an index byte and a name. An index of 255
 * marks an entry as absent, and each index setter also raises change notifications for the flags
 * derived from it. Names left null or empty are built on each read from the structure name, a "$"
 * and a suffix, so they follow later changes to StructureParameterName.
 */
using System;
using System.Windows;
using EnsCommon;
using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.View;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberParameterMapping : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Runs after the field is stored, so an override sees the new name; no
                // PropertyChanged is raised for Name itself.
                UpdateType();
            }
        }

        /// <summary>
        /// Subclass hook; it does nothing here.
        /// </summary>
        protected virtual void UpdateType()
        {

        }

        public Enip2MCidGooseDataUnit DataUnit { get; set; }

        /// <summary>
        /// 255 is the sentinel for no entry, and the constructor starts every index there.
        /// </summary>
        public bool StructureParameterAvailable { get { return _structureParameterIndex != 255; } }



        private string _structureParameterName;
        public string StructureParameterName
        {
            // Null or empty falls back to the fixed text "Stucture", which the derived names below
            // then embed.
            get { return String.IsNullOrEmpty(_structureParameterName) ? "Stucture" : _structureParameterName; }
            set { _structureParameterName = value; }
        }


        private byte _structureParameterIndex;
        public byte StructureParameterIndex { get { return _structureParameterIndex; } 
            set { 
                _structureParameterIndex = value;
                // StructureParameterAvailable has no setter, so it is notified here or bound views
                // would not refresh.
                OnPropertyChanged("StructureParameterIndex");
                OnPropertyChanged("StructureParameterAvailable");
            } }

        /// / VAL

        public bool ValParameterAvailable { get { return _valParameterIndex != 255; } }
        /// <summary>
        /// Subclasses can override this suffix: with StructureParameterName "Ind1" and no explicit
        /// name, ValParameterName reads "Ind1$stVal".
        /// </summary>
        protected virtual string defaultValParameterName { get { return "stVal"; } }

        private string _valParameterName;
        public string ValParameterName
        {
            // Setting an explicit name to empty makes this return the derived name again.
            get { return String.IsNullOrEmpty(_valParameterName) ? string.Format("{0}${1}", StructureParameterName, defaultValParameterName) : _valParameterName; }
            set { _valParameterName = value; }
        }


        private byte _valParameterIndex;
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

        /// /VAL2

        public Visibility Val2ParameterVisibility { get { return (Val2ParameterAvailable ? Visibility.Visible : Visibility.Collapsed); } }
        public bool Val2ParameterAvailable { get { return _val2ParameterIndex != 255; } }
        protected virtual string defaultVal2ParameterName { get { return "f"; } }

        private string _val2ParameterName;
        public string Val2ParameterName
        {
            get { return String.IsNullOrEmpty(_val2ParameterName) ? string.Format("{0}${1}", StructureParameterName, defaultVal2ParameterName) : _val2ParameterName; }
            set { _val2ParameterName = value; }
        }


        private byte _val2ParameterIndex;
        public byte Val2ParameterIndex
        {
            get { return _val2ParameterIndex; }
            set
            {
                _val2ParameterIndex = value;
                OnPropertyChanged("Val2ParameterIndex");
                OnPropertyChanged("Val2ParameterAvailable");
                // Visibility comes from the same index, so it is notified too: 255 gives
                // Collapsed, and any other value gives Visible.
                OnPropertyChanged("Val2ParameterVisibility");
            }
        }

        /// /QUALITY


        public bool QParameterAvailable { get { return _qParameterIndex != 255; } }

        public string _qParameterName;
        public string QParameterName
        {
            // The quality and time suffixes cannot be overridden: with structure "Ind1" these read
            // "Ind1$q" and "Ind1$t".
            get { return String.IsNullOrEmpty(_qParameterName) ? string.Format("{0}$q", StructureParameterName) : _qParameterName; }
            set { _qParameterName = value; }
        }


        private byte _qParameterIndex;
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

        /// /TIME


        public bool TParameterAvailable { get { return _tParameterIndex != 255; } }
        public string _tParameterName;
        public string TParameterName
        {
            get { return String.IsNullOrEmpty(_tParameterName) ? String.Format("{0}$t", StructureParameterName) : _tParameterName; }
            set { _tParameterName = value; }
        }


        private byte _tParameterIndex;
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

        public GooseSubscriberParameterMapping() : base()
        {
            // Without these assignments the byte default of 0 would mark every entry as available.
            StructureParameterIndex = 255;
            ValParameterIndex = 255;
            Val2ParameterIndex = 255;
            QParameterIndex = 255;
            TParameterIndex = 255;
        }
    }
}
