/*
 * View-model state for one GOOSE subscriber parameter's address settings, published to WPF
 * bindings through property-change notices. The chosen Id is drawn from an analog or a discrete
 * list, depending on the parameter type, and it decides which data-set index editor is visible.
 * There are four data-set indexes: structure, value, quality and time. Each pairs a stored byte
 * with an enable flag and a text form, and a disabled index reads as 255. Setting Id, or
 * constructing the object, runs UpdateId to refresh the labels and visibility that depend on it.
 * Copy brings the Id, the enable flags and the indexes over from another instance of this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Devices;
using PeldeZa.Devices.Enmu.ViewModel;
using System.ComponentModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberParameterAddress : ParameterAddress
    {

        #region ***********Tab Addresses ***************
        /// <summary>
        /// The choices are rebuilt on every read: the analog-input list when ParameterType is Ti,
        /// the discrete-input list for any other type. Nothing is cached, so the options follow the
        /// current type.
        /// </summary>
        public List<EnumDescriptor> ListIdExternalParametes
        {
            get
            {
                if (ParameterType == ParameterTypeEnum.Ti)
                    return EnmuFeatures.GetListGooseSubscriberIdExternalAI();
                return EnmuFeatures.GetListGooseSubscriberIdExternalDI();
            }


        }

        private EnumDescriptor _id;
        public EnumDescriptor Id
        {
            // The stored descriptor is returned only while IndexOf still finds it in the current
            // list, so membership depends on EnumDescriptor equality. If the type changed and it
            // is no longer listed, the first entry is returned instead. _id itself is returned,
            // possibly null, only when the list is empty.
            get
            {
                if (_id != null)
                {
                    if (ListIdExternalParametes.IndexOf(_id) >= 0) return _id;
                }
                if (ListIdExternalParametes?.Count > 0)
                {
                    return ListIdExternalParametes.First();
                }
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
                // This runs after the assignment because the labels and visibility it refreshes
                // read Id, which must already return the new value.
                UpdateId();
            }
        }
        public string IdDescription
        {
            get
            {
                return Localization.Type;
            }
        }

        public string IdToolTip
        {
            get
            {
                return IdDescription;
            }
        }

        /// <summary>
        /// The structure index label and tooltip come from the Id descriptor, so they are
        /// re-announced here before the editor visibility is recomputed.
        /// </summary>
        public void UpdateId()
        {
            OnPropertyChanged("StructureDataSetIndexDescription");
            OnPropertyChanged("StructureDataSetIndexToolTip");
            UpdateDataSetIndexVisibility();
        }

        public void UpdateDataSetIndexVisibility()
        {
            // Both editors are collapsed first, so only the branch that matches Id.EnumIndex turns
            // one back on. Index 1 or 2 shows the structure index, and 0, 3 or 4 shows the Sqt
            // index. Any other index leaves both hidden.
            StructureDataSetIndexVisibility = Visibility.Collapsed;
            SqtDataSetIndexVisibility = Visibility.Collapsed;
            if (Id.EnumIndex == 1 || Id.EnumIndex == 2)
            {
                StructureDataSetIndexVisibility = Visibility.Visible;
            }
            if (Id.EnumIndex == 0)
            {
                SqtDataSetIndexVisibility = Visibility.Visible;
            }

            if (Id.EnumIndex == 3)
            {
                SqtDataSetIndexVisibility = Visibility.Visible;
            }
            if (Id.EnumIndex == 4)
            {
                SqtDataSetIndexVisibility = Visibility.Visible;
            }
        }


        private string _objectPath;
        public string ObjectPath
        {
            get
            {
                return _objectPath;
            }
            set
            {
                _objectPath = value;
                OnPropertyChanged("ObjectPath");
            }
        }
        #region *******StructureDataSetIndex******
        private Visibility _structureDataSetIndexVisibility;
        public Visibility StructureDataSetIndexVisibility
        {
            get
            {
                return _structureDataSetIndexVisibility;
            }
            set
            {
                _structureDataSetIndexVisibility = value;
                OnPropertyChanged("StructureDataSetIndexVisibility");
            }
        }

        private bool _structureDataSetIndexEnable;
        public bool StructureDataSetIndexEnable
        {
            get
            {
                return _structureDataSetIndexEnable;
            }
            set
            {
                _structureDataSetIndexEnable = value;
                // The index and its text are re-announced because both getters change with this
                // flag.
                OnPropertyChanged("StructureDataSetIndexEnable");
                OnPropertyChanged("StructureDataSetIndex");
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }
        private byte _structureDataSetIndex;
        public byte StructureDataSetIndex
        {
            get
            {
                // A disabled index reads as 255 whatever byte is stored. The stored byte is kept
                // and shows again once the flag is set.
                if (!StructureDataSetIndexEnable) return 255;
                return _structureDataSetIndex;
            }
            set
            {
                _structureDataSetIndex = value;
                OnPropertyChanged("StructureDataSetIndex");
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }

        public string StructureDataSetIndexString
        {
            get
            {
                return StructureDataSetIndex.ToString();
            }
            set
            {
                // The text is parsed by InputValueValidator, with the current index passed as the
                // second argument. While the index is disabled, that current value is 255. The
                // parsed byte is stored but stays hidden behind 255 until the index is enabled.
                StructureDataSetIndex = InputValueValidator.ConvertToByteValid(value, StructureDataSetIndex);
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }

        public string StructureDataSetIndexDescription
        {
            get
            {
                // The label and tooltip follow the Id descriptor, which is why UpdateId raises
                // notices for both.
                return Id.ShortDescription;
            }
        }


        public string StructureDataSetIndexToolTip
        {
            get
            {
                return Id.Description;

            }
        }
        #endregion


        #region *******sqtDataSetIndex******

        private Visibility _sqtDataSetIndexVisibility;
        public Visibility SqtDataSetIndexVisibility
        {
            get
            {
                return _sqtDataSetIndexVisibility;
            }
            set
            {
                _sqtDataSetIndexVisibility = value;
                OnPropertyChanged("SqtDataSetIndexVisibility");
            }
        }



        private string _valuePath;
        public string ValuePath
        {
            get
            {
                return _valuePath;
            }
            set
            {

                _valuePath = value;
                OnPropertyChanged("ValuePath");
            }
        }

        private bool _stValDataSetIndexEnable;
        public bool StValDataSetIndexEnable
        {
            get
            {
                return _stValDataSetIndexEnable;
            }
            set
            {
                _stValDataSetIndexEnable = value;
                OnPropertyChanged("StValDataSetIndexEnable");
                OnPropertyChanged("StValDataSetIndex");
                OnPropertyChanged("StValDataSetIndexString");
            }
        }
        private byte _stValDataSetIndex;
        public byte StValDataSetIndex
        {
            get
            {
                // This follows the same rule as the structure index: 255 while disabled, the
                // stored byte otherwise.
                if (!StValDataSetIndexEnable) return 255;
                return _stValDataSetIndex;
            }
            set
            {
                _stValDataSetIndex = value;
                OnPropertyChanged("StValDataSetIndex");
                OnPropertyChanged("StValDataSetIndexString");
            }
        }
        public string StValDataSetIndexString
        {
            get
            {
                return StValDataSetIndex.ToString();
            }
            set
            {
                // Same parsing as the structure index, with the current value as the second
                // argument, so while disabled that value is 255.
                StValDataSetIndex = InputValueValidator.ConvertToByteValid(value, StValDataSetIndex);
                OnPropertyChanged("StValDataSetIndexString");
            }
        }
        public string StValDataSetIndexDescription
        {
            get
            {
                // A Ti parameter gets "val", so its tooltip reads "val - " followed by the
                // localized text. Every other type gets "StVal".
                if (ParameterType != ParameterTypeEnum.Ti)
                    return "StVal";
                return "val";
            }
        }


        public string StValDataSetIndexToolTip
        {
            get
            {
                return StValDataSetIndexDescription + " - " + Localization.ParameterIndexInTheDataSet;
            }
        }
        #endregion

        #region *******qDataSetIndex******
        private string _qualityPath;
        public string QualityPath
        {
            get
            {
                return _qualityPath;
            }
            set
            {
                _qualityPath = value;
                OnPropertyChanged("QualityPath");
            }
        }

        private bool _qDataSetIndexEnable;
        public bool qDataSetIndexEnable
        {
            get
            {
                return _qDataSetIndexEnable;
            }
            set
            {
                _qDataSetIndexEnable = value;
                OnPropertyChanged("qDataSetIndexEnable");
                OnPropertyChanged("qDataSetIndex");
                OnPropertyChanged("qDataSetIndexString");
            }
        }
        private byte _qDataSetIndex;
        public byte qDataSetIndex
        {
            get
            {
                // The quality index reads 255 while disabled, like the other indexes.
                if (!qDataSetIndexEnable) return 255;
                return _qDataSetIndex;
            }
            set
            {
                _qDataSetIndex = value;
                OnPropertyChanged("qDataSetIndex");
                OnPropertyChanged("qDataSetIndexString");
            }
        }
        public string qDataSetIndexString
        {
            get
            {
                return qDataSetIndex.ToString();
            }
            set
            {
                qDataSetIndex = InputValueValidator.ConvertToByteValid(value, qDataSetIndex);
                OnPropertyChanged("qDataSetIndexString");
            }
        }
        public string qDataSetIndexDescription
        {
            get
            {
                return "q";
            }
        }


        public string qDataSetIndexToolTip
        {
            get
            {
                return Localization.QParameterIndexInDatSet;
            }
        }
        #endregion

        #region *******tDataSetIndex******
        private string _timePath;
        public string TimePath
        {
            get
            {
                return _timePath;
            }
            set
            {
                _timePath = value;
                OnPropertyChanged("TimePath");
            }
        }

        private bool _tDataSetIndexEnable;
        public bool tDataSetIndexEnable
        {
            get
            {
                return _tDataSetIndexEnable;
            }
            set
            {
                _tDataSetIndexEnable = value;
                OnPropertyChanged("tDataSetIndexEnable");
                OnPropertyChanged("tDataSetIndex");
                OnPropertyChanged("tDataSetIndexString");
            }
        }
        private byte _tDataSetIndex;
        public byte tDataSetIndex
        {
            get
            {
                // The time index reads 255 while disabled, like the other indexes.
                if (!tDataSetIndexEnable) return 255;
                return _tDataSetIndex;
            }
            set
            {
                _tDataSetIndex = value;
                OnPropertyChanged("tDataSetIndex");
                OnPropertyChanged("tDataSetIndexString");
            }
        }
        public string tDataSetIndexString
        {
            get
            {
                return tDataSetIndex.ToString();
            }
            set
            {
                tDataSetIndex = InputValueValidator.ConvertToByteValid(value, tDataSetIndex);
                OnPropertyChanged("tDataSetIndexString");
            }
        }
        public string tDataSetIndexDescription
        {
            get
            {
                return "t";
            }
        }


        public string tDataSetIndexToolTip
        {
            get
            {
                return Localization.TParameterIndexInDatSet;
            }
        }
        #endregion


        public GooseSubscriberParameterAddress(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel encs3mViewModel) :
            base(name, parameterType, device, encs3mViewModel)
        {
            // No Id has been assigned yet, so the getter resolves to the first list entry and the
            // visibility is set for that entry.
            UpdateId();
        }
        public override void Copy(ParameterAddress parameter)
        {
            SetGroupWithoutUpdate(parameter.Group);
            // The cast throws InvalidCastException when the source is another ParameterAddress
            // subtype.
            GooseSubscriberParameterAddress goose = (GooseSubscriberParameterAddress)parameter;
            // Setting Id runs UpdateId, so the visibility follows the copied Id.
            Id = goose.Id;
            // Each enable flag is copied before its index. Each index is read through the source
            // getter, so a disabled source index arrives as 255, and 255 becomes the byte stored
            // here.
            StructureDataSetIndexEnable = goose.StructureDataSetIndexEnable;
            StructureDataSetIndex = goose.StructureDataSetIndex;
            StValDataSetIndexEnable = goose.StValDataSetIndexEnable;
            StValDataSetIndex = goose.StValDataSetIndex;
            qDataSetIndexEnable = goose.qDataSetIndexEnable;
            qDataSetIndex = goose.qDataSetIndex;
            tDataSetIndexEnable = goose.tDataSetIndexEnable;
            tDataSetIndex = goose.tDataSetIndex;
        }
        #endregion
    }
}
