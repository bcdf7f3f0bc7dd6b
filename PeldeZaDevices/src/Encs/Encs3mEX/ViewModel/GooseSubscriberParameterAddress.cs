/*
 * Holds the editable addressing of one GOOSE subscriber parameter for WPF binding: an Id chosen
 * from a list picked by parameter type, object and attribute path strings, and four optional data
 * set indexes (structure, stVal/val, q, t). Each index pairs an enable flag with a byte. Each
 * index reads as byte.MaxValue whenever its flag is off, and has a string twin that the view
 * edits. Changing Id refreshes the structure index labels and recomputes which of the structure
 * and Sqt index groups is visible. Setters raise change notifications for every property whose
 * read value they alter, and Copy pulls Id, flags and indexes from another instance.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{

    public class GooseSubscriberParameterAddress : ParameterAddress
    {
        /// <summary>
        /// May hold a value that is not in the current list; Id hides it by returning the list's
        /// first entry instead.
        /// </summary>
        private EnumDescriptor _id;
        private string _objectPath;
        private Visibility _structureDataSetIndexVisibility;


        private bool _structureDataSetIndexEnable;
        private byte _structureDataSetIndex;
        

        private Visibility _sqtDataSetIndexVisibility;


        private string _valuePath;

        private bool _stValDataSetIndexEnable;
        private byte _stValDataSetIndex;
        

        private string _qualityPath;

        private bool _qDataSetIndexEnable;
        private byte _qDataSetIndex;
        

        private string _timePath;

        private bool _tDataSetIndexEnable;
        private byte _tDataSetIndex;
        

        /// <summary>
        /// Ts parameters get the DI list and all other types the AI list; the Encs3mEXFeatures
        /// method is called on every read, including each read of Id.
        /// </summary>
        public List<EnumDescriptor> ListIdExternalParametes
        {
            get
            {
                if (ParameterType != ParameterTypeEnum.Ts)
                {
                    return Encs3mEXFeatures.GetListGooseSubscriberIdExternalAI();
                }
                else
                {
                    return Encs3mEXFeatures.GetListGooseSubscriberIdExternalDI();
                }
            }
        }
        public EnumDescriptor Id
        {
            // Returns the stored Id only if it is in the current list; otherwise it falls back to
            // the list's first entry, or to the stored value when the list is empty. A null or
            // stale Id, such as one left over after ParameterType changes, therefore reads as the
            // first choice without the field being rewritten.
            get => _id != null && ListIdExternalParametes.IndexOf(_id) >= 0 ? _id : ListIdExternalParametes?.Count > 0 ? ListIdExternalParametes.First() : _id;
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
                // UpdateId must come after the assignment because the descriptions and
                // visibilities it refreshes are read from Id.
                UpdateId();
            }
        }

        public string IdDescription => Localization.Type;

        public string IdToolTip => IdDescription;

        public void UpdateId()
        {
            OnPropertyChanged("StructureDataSetIndexDescription");
            OnPropertyChanged("StructureDataSetIndexToolTip");
            UpdateDataSetIndexVisibility();
        }

        /// <summary>
        /// Both groups are reset to Collapsed first. The structure index is then shown for
        /// EnumIndex 1 or 2, and the Sqt group for 0, 3 or 4; any other EnumIndex leaves both
        /// hidden. For example, EnumIndex 3 gives structure Collapsed and Sqt Visible.
        /// </summary>
        public void UpdateDataSetIndexVisibility()
        {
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

        public string ObjectPath
        {
            get => _objectPath;
            set
            {
                _objectPath = value;
                OnPropertyChanged(nameof(ObjectPath));
            }
        }

        public Visibility StructureDataSetIndexVisibility
        {
            get => _structureDataSetIndexVisibility;
            set
            {
                _structureDataSetIndexVisibility = value;
                OnPropertyChanged(nameof(StructureDataSetIndexVisibility));
            }
        }

        /// <summary>
        /// Toggling the flag changes what the index getter returns, so the index and its string are
        /// notified too even though their backing field is untouched.
        /// </summary>
        public bool StructureDataSetIndexEnable
        {
            get => _structureDataSetIndexEnable;
            set
            {
                _structureDataSetIndexEnable = value;
                OnPropertyChanged(nameof(StructureDataSetIndexEnable));
                OnPropertyChanged(nameof(StructureDataSetIndex));
                OnPropertyChanged(nameof(StructureDataSetIndexString));
            }
        }

        public byte StructureDataSetIndex
        {
            // When disabled this reads as 255 (byte.MaxValue) while the stored value is kept, so
            // turning the flag back on restores the earlier index. Writes still reach the field
            // while disabled.
            get => StructureDataSetIndexEnable ? _structureDataSetIndex : byte.MaxValue;
            set
            {
                _structureDataSetIndex = value;
                OnPropertyChanged(nameof(StructureDataSetIndex));
                OnPropertyChanged(nameof(StructureDataSetIndexString));
            }
        }

        public string StructureDataSetIndexString
        {
            get => StructureDataSetIndex.ToString();
            set
            {
                // Parses the text through InputValueValidator with the current effective index as
                // the second argument; while disabled that value is 255. The string is notified
                // again after the byte setter so the bound text is re-read from the stored byte.
                StructureDataSetIndex = InputValueValidator.ConvertToByteValid(value, StructureDataSetIndex);
                OnPropertyChanged(nameof(StructureDataSetIndexString));
            }
        }

        /// <summary>
        /// Label and tooltip come from the selected Id, which is why UpdateId raises changes for
        /// these two names.
        /// </summary>
        public string StructureDataSetIndexDescription
        {
            get
            {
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

        public Visibility SqtDataSetIndexVisibility
        {
            get => _sqtDataSetIndexVisibility;
            set
            {
                _sqtDataSetIndexVisibility = value;
                OnPropertyChanged(nameof(SqtDataSetIndexVisibility));
            }
        }

        public string ValuePath
        {
            get => _valuePath;
            set
            {
                _valuePath = value;
                OnPropertyChanged(nameof(ValuePath));
            }
        }

        public bool StValDataSetIndexEnable
        {
            get => _stValDataSetIndexEnable;
            set
            {
                _stValDataSetIndexEnable = value;
                OnPropertyChanged(nameof(StValDataSetIndexEnable));
                OnPropertyChanged(nameof(StValDataSetIndex));
                OnPropertyChanged(nameof(StValDataSetIndexString));
            }
        }

        public byte StValDataSetIndex
        {
            // Same enable/255 rule as StructureDataSetIndex; the q and t indexes below follow it
            // too.
            get => StValDataSetIndexEnable ? _stValDataSetIndex : byte.MaxValue;
            set
            {
                _stValDataSetIndex = value;
                OnPropertyChanged(nameof(StValDataSetIndex));
                OnPropertyChanged(nameof(StValDataSetIndexString));
            }
        }

        public string StValDataSetIndexString
        {
            get => StValDataSetIndex.ToString();
            set
            {
                StValDataSetIndex = InputValueValidator.ConvertToByteValid(value, StValDataSetIndex);
                OnPropertyChanged(nameof(StValDataSetIndexString));
            }
        }

        public string StValDataSetIndexDescription
        {
            get
            {
                // Ts parameters label the value attribute StVal and all others val; the tooltip
                // below prefixes the localized text with this label.
                if (ParameterType != ParameterTypeEnum.Ts)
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
            get
            {
                return string.Format("{0} - {1}", StValDataSetIndexDescription, Localization.ParameterIndexInTheDataSet);
            }
        }

        public string QualityPath
        {
            get => _qualityPath;
            set
            {
                _qualityPath = value;
                OnPropertyChanged(nameof(QualityPath));
            }
        }

        public bool qDataSetIndexEnable
        {
            get => _qDataSetIndexEnable;
            set
            {
                _qDataSetIndexEnable = value;
                OnPropertyChanged(nameof(qDataSetIndexEnable));
                OnPropertyChanged(nameof(qDataSetIndex));
                OnPropertyChanged(nameof(qDataSetIndexString));
            }
        }

        public byte qDataSetIndex
        {
            get => qDataSetIndexEnable ? _qDataSetIndex : byte.MaxValue;
            set
            {
                _qDataSetIndex = value;
                OnPropertyChanged(nameof(qDataSetIndex));
                OnPropertyChanged(nameof(qDataSetIndexString));
            }
        }

        public string qDataSetIndexString
        {
            get => qDataSetIndex.ToString();
            set
            {
                qDataSetIndex = InputValueValidator.ConvertToByteValid(value, qDataSetIndex);
                OnPropertyChanged(nameof(qDataSetIndexString));
            }
        }

        public string qDataSetIndexDescription => "q";

        public string qDataSetIndexToolTip => Localization.QParameterIndexInDatSet;
        
        public string TimePath
        {
            get => _timePath;
            set
            {
                _timePath = value;
                OnPropertyChanged(nameof(TimePath));
            }
        }

        public bool tDataSetIndexEnable
        {
            get => _tDataSetIndexEnable;
            set
            {
                _tDataSetIndexEnable = value;
                OnPropertyChanged(nameof(tDataSetIndexEnable));
                OnPropertyChanged(nameof(tDataSetIndex));
                OnPropertyChanged(nameof(tDataSetIndexString));
            }
        }

        public byte tDataSetIndex
        {
            get => tDataSetIndexEnable ? _tDataSetIndex : byte.MaxValue;
            set
            {
                _tDataSetIndex = value;
                OnPropertyChanged(nameof(tDataSetIndex));
                OnPropertyChanged(nameof(tDataSetIndexString));
            }
        }

        public string tDataSetIndexString
        {
            get => tDataSetIndex.ToString();
            set
            {
                tDataSetIndex = InputValueValidator.ConvertToByteValid(value, tDataSetIndex);
                OnPropertyChanged(nameof(tDataSetIndexString));
            }
        }

        public string tDataSetIndexDescription => "t";

        public string tDataSetIndexToolTip => Localization.TParameterIndexInDatSet;

        /// <summary>
        /// UpdateId runs after the base constructor so the visibilities match the initial Id. With
        /// no stored _id, that Id is the first entry of the type's list.
        /// </summary>
        public GooseSubscriberParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel encs3mViewModel) : base(name, parameterType, device, encs3mViewModel)
        {
            UpdateId();
        }

        /// <summary>
        /// Copies the group without triggering its update, then Id, then each enable flag before
        /// its index. The cast throws InvalidCastException if parameter is another subclass.
        /// Indexes are read through the source getters, so a disabled source index arrives as 255
        /// and replaces this instance's hidden stored value. The path strings are not copied by
        /// this method.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            SetGroupWithoutUpdate(parameter.Group);

            GooseSubscriberParameterAddress gooseParameter = (GooseSubscriberParameterAddress)parameter;

            // Setting Id also runs UpdateId, which refreshes visibility before the indexes are
            // copied.
            Id = gooseParameter.Id;

            StructureDataSetIndexEnable = gooseParameter.StructureDataSetIndexEnable;
            StructureDataSetIndex = gooseParameter.StructureDataSetIndex;

            StValDataSetIndexEnable = gooseParameter.StValDataSetIndexEnable;
            StValDataSetIndex = gooseParameter.StValDataSetIndex;

            qDataSetIndexEnable = gooseParameter.qDataSetIndexEnable;
            qDataSetIndex = gooseParameter.qDataSetIndex;

            tDataSetIndexEnable = gooseParameter.tDataSetIndexEnable;
            tDataSetIndex = gooseParameter.tDataSetIndex;
        }

        
    }
}
