/*
 * Holds the editable addressing of one subscriber parameter: which external identifier it maps to
 * and where its structure, value, quality and time fields sit in the data set. The identifier list
 * depends on ParameterType, and the selected Id drives both the labels of the structure index and
 * which of two index editors is visible. Each of the four data-set indexes is a byte paired with
 * an enable flag and a string wrapper for text input, and a disabled index reads back as
 * byte.MaxValue. Setters raise change notifications for their own property and for those derived
 * from it, so bound views stay in step.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberParameterAddress: ParameterAddress
    {
        /// <summary>
        /// Entries come from Encs3mV2Features: the DI list when ParameterType is ExternalDi and the
        /// AI list for every other type, so the Id check below follows the parameter's type.
        /// </summary>
        public List<EnumDescriptor> ListIdExternalParametes
        {
            get
            {
                if (this.ParameterType != ParameterTypeEnum.ExternalDi)
                {
                    return Encs3mV2Features.GetListGooseSubscriberIdExternalAI();
                }
                else
                {
                    return Encs3mV2Features.GetListGooseSubscriberIdExternalDI();
                }
            }
        }

        private EnumDescriptor _id;

        /// <summary>
        /// Reading never returns a stored Id that is missing from the current list. It falls back
        /// to the list's first entry, and returns the stored value (possibly null) only when the
        /// list is null or empty. For example, if the list holds A and B and _id is C, the getter
        /// yields A while _id stays C.
        /// </summary>
        public EnumDescriptor Id
        {
            get
            {
                if ((_id != null) && (ListIdExternalParametes.IndexOf(_id) >= 0))
                {
                    return _id;
                }
                if ((ListIdExternalParametes != null) && (ListIdExternalParametes.Count > 0))
                {
                    return ListIdExternalParametes.First();
                }
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
                // Refreshes the labels and visibilities computed from Id right after the change is
                // announced.
                UpdateId();
            }
        }

        public string IdDescription
        {
            get { return Localization.Type; }
        }

        public string IdToolTip
        {
            get { return IdDescription; }
        }

        /// <summary>
        /// Must run after any Id change, because the structure index description and tooltip read
        /// Id's descriptors and the index editors' visibility depends on Id.EnumIndex.
        /// </summary>
        public void UpdateId()
        {
            OnPropertyChanged("StructureDataSetIndexDescription");
            OnPropertyChanged("StructureDataSetIndexToolTip");
            UpdateDataSetIndexVisibility();
        }

        /// <summary>
        /// Resets both editors to collapsed, then shows one by EnumIndex: 1 or 2 show the structure
        /// index, 0, 3 or 4 show the Sqt index, and any other value leaves both hidden. For
        /// example, EnumIndex 3 yields structure collapsed and Sqt visible. It reads the Id getter,
        /// so the fallback to the list's first entry applies.
        /// </summary>
        public void UpdateDataSetIndexVisibility()
        {
            StructureDataSetIndexVisibility = System.Windows.Visibility.Collapsed;
            SqtDataSetIndexVisibility = System.Windows.Visibility.Collapsed;
            if (Id.EnumIndex == 1 || Id.EnumIndex == 2)
            {
                StructureDataSetIndexVisibility = System.Windows.Visibility.Visible;
            }
            if (Id.EnumIndex == 0)
            {
                SqtDataSetIndexVisibility = System.Windows.Visibility.Visible;
            }
            if (Id.EnumIndex == 3)
            {
                SqtDataSetIndexVisibility = System.Windows.Visibility.Visible;
            }
            if (Id.EnumIndex == 4)
            {
                SqtDataSetIndexVisibility = System.Windows.Visibility.Visible;
            }
        }

        private string _objectPath;

        public string ObjectPath
        {
            get { return _objectPath; }
            set
            {
                _objectPath = value;
                OnPropertyChanged("ObjectPath");
            }
        }

        private System.Windows.Visibility _structureDataSetIndexVisibility;

        public System.Windows.Visibility StructureDataSetIndexVisibility
        {
            get { return _structureDataSetIndexVisibility; }
            set
            {
                _structureDataSetIndexVisibility = value;
                OnPropertyChanged("StructureDataSetIndexVisibility");
            }
        }

        private bool _structureDataSetIndexEnable;

        /// <summary>
        /// Toggling the flag also re-announces the index and its string form, because their getters
        /// switch between the stored byte and byte.MaxValue.
        /// </summary>
        public bool StructureDataSetIndexEnable
        {
            get { return _structureDataSetIndexEnable; }
            set
            {
                _structureDataSetIndexEnable = value;
                OnPropertyChanged("StructureDataSetIndexEnable");
                OnPropertyChanged("StructureDataSetIndex");
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }

        private byte _structureDataSetIndex;

        /// <summary>
        /// While disabled the getter reports 255 (byte.MaxValue) whatever is stored. Values set
        /// meanwhile are kept in the field and appear once the flag is enabled.
        /// </summary>
        public byte StructureDataSetIndex
        {
            get 
            {
                if (StructureDataSetIndexEnable == false)
                {
                    return byte.MaxValue;
                }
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
            get { return StructureDataSetIndex.ToString(); }
            set
            {
                // Text is parsed by InputValueValidator with the current index passed as the
                // second argument; when the index is disabled, that current value is 255.
                StructureDataSetIndex = InputValueValidator.ConvertToByteValid(value, this.StructureDataSetIndex);
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }

        public string StructureDataSetIndexDescription
        {
            get { return Id.ShortDescription; }
        }

        public string StructureDataSetIndexToolTip
        {
            get { return Id.Description; }
        }

        private System.Windows.Visibility _sqtDataSetIndexVisibility;

        public System.Windows.Visibility SqtDataSetIndexVisibility
        {
            get { return _sqtDataSetIndexVisibility; }
            set
            {
                _sqtDataSetIndexVisibility = value;
                OnPropertyChanged("SqtDataSetIndexVisibility");
            }
        }

        private string _valuePath;

        public string ValuePath
        {
            get { return _valuePath; }
            set
            {
                _valuePath = value;
                OnPropertyChanged("ValuePath");
            }
        }

        private bool _stValDataSetIndexEnable;

        public bool StValDataSetIndexEnable
        {
            get { return _stValDataSetIndexEnable; }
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
                if (StValDataSetIndexEnable == false)
                {
                    return byte.MaxValue;
                }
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
            get { return StValDataSetIndex.ToString(); }
            set
            {
                StValDataSetIndex = InputValueValidator.ConvertToByteValid(value, this.StValDataSetIndex);
                OnPropertyChanged("StValDataSetIndexString");
            }
        }

        /// <summary>
        /// Label of the value index: val for every type other than ExternalDi, StVal for
        /// ExternalDi.
        /// </summary>
        public string StValDataSetIndexDescription
        {
            get
            {
                if (this.ParameterType != ParameterTypeEnum.ExternalDi)
                {
                    return "val";
                }
                else
                {
                    return "StVal";
                }
            }
        }

        public string StValDataSetIndexToolTip
        {
            // Example: for an ExternalDi parameter this reads StVal, then a dash, then the
            // localized index text.
            get { return string.Format("{0} - {1}", StValDataSetIndexDescription, Localization.ParameterIndexInTheDataSet); }
        }

        private string _qualityPath;

        public string QualityPath
        {
            get { return _qualityPath; }
            set
            {
                _qualityPath = value;
                OnPropertyChanged("QualityPath");
            }
        }

        private bool _qDataSetIndexEnable;

        public bool qDataSetIndexEnable
        {
            get { return _qDataSetIndexEnable; }
            set
            {
                _qDataSetIndexEnable = value;
                OnPropertyChanged("qDataSetIndexEnable");
                OnPropertyChanged("qDataSetIndex");
                OnPropertyChanged("qDataSetIndexString");
            }
        }

        private byte _qDataSetIndex;

        /// <summary>
        /// Same rule as the structure index: 255 while qDataSetIndexEnable is false.
        /// </summary>
        public byte qDataSetIndex
        {
            get
            {
                if (qDataSetIndexEnable == false)
                {
                    return byte.MaxValue;
                }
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
            get { return qDataSetIndex.ToString(); }
            set
            {
                qDataSetIndex = InputValueValidator.ConvertToByteValid(value, this.qDataSetIndex);
                OnPropertyChanged("qDataSetIndexString");
            }
        }

        public string qDataSetIndexDescription
        {
            get { return "q"; }
        }

        public string qDataSetIndexToolTip
        {
            get { return Localization.QParameterIndexInDatSet; }
        }

        private string _timePath;

        public string TimePath
        {
            get { return _timePath; }
            set
            {
                _timePath = value;
                OnPropertyChanged("TimePath");
            }
        }

        private bool _tDataSetIndexEnable;

        public bool tDataSetIndexEnable
        {
            get { return _tDataSetIndexEnable; }
            set
            {
                _tDataSetIndexEnable = value;
                OnPropertyChanged("tDataSetIndexEnable");
                OnPropertyChanged("tDataSetIndex");
                OnPropertyChanged("tDataSetIndexString");
            }
        }

        private byte _tDataSetIndex;

        /// <summary>
        /// Same rule again: 255 while tDataSetIndexEnable is false.
        /// </summary>
        public byte tDataSetIndex
        {
            get
            {
                if (tDataSetIndexEnable == false)
                {
                    return byte.MaxValue;
                }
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
            get { return tDataSetIndex.ToString(); }
            set
            {
                tDataSetIndex = InputValueValidator.ConvertToByteValid(value, this.tDataSetIndex);
                OnPropertyChanged("tDataSetIndexString");
            }
        }

        public string tDataSetIndexDescription
        {
            get { return "t"; }
        }

        public string tDataSetIndexToolTip
        {
            get { return Localization.TParameterIndexInDatSet; }
        }

        public GooseSubscriberParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel encs3mViewModel) :
            base(name, parameterType, device, encs3mViewModel)
        {
            // Sets the initial labels and visibilities from the Id the getter resolves after the
            // base constructor has run; with no stored Id, that is the first list entry.
            UpdateId();
        }

        /// <summary>
        /// Takes over the group without triggering its update, then the Id and the four
        /// enable/index pairs of another instance of this type. The cast throws
        /// InvalidCastException for any other ParameterAddress.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            this.SetGroupWithoutUpdate(parameter.Group);
            GooseSubscriberParameterAddress p = (GooseSubscriberParameterAddress)parameter;
            // Goes through the Id setter, so labels and visibilities are refreshed for the copied
            // Id.
            this.Id = p.Id;
            // Each flag is copied before its index. The index read from p is its getter's value,
            // so a disabled source hands over 255 as the stored byte.
            this.StructureDataSetIndexEnable = p.StructureDataSetIndexEnable;
            this.StructureDataSetIndex = p.StructureDataSetIndex;
            this.StValDataSetIndexEnable = p.StValDataSetIndexEnable;
            this.StValDataSetIndex = p.StValDataSetIndex;
            this.qDataSetIndexEnable = p.qDataSetIndexEnable;
            this.qDataSetIndex = p.qDataSetIndex;
            this.tDataSetIndexEnable = p.tDataSetIndexEnable;
            this.tDataSetIndex = p.tDataSetIndex;
        }

    }
}
