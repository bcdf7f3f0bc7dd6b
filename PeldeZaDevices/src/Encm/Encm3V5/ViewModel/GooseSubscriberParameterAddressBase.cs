/*
 * Holds the GOOSE subscriber addressing of one parameter for binding: an Id picked from a list
 * chosen by the parameter type, four path strings, and four data-set indexes (structure, StVal, q,
 * t), each paired with an enable flag. Setting Id runs UpdateId, which re-raises the Id-based
 * description texts and then decides whether the structure row or the Sqt row is visible. Each
 * index reads 255 while its flag is off, and its string twin feeds user text through
 * InputValueValidator. Copy moves the Id and all four flag/index pairs from another instance, but
 * not the paths.
 */
using PeldeZa.Encs.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberParameterAddressBase : NotifyPropertyChanged
    {
        /// <summary>
        /// Set only in the constructor. It chooses the Id list and the StVal/val label, so it must
        /// be assigned before the first UpdateId.
        /// </summary>
        private ParameterTypeEnum ParameterType;
        /// <summary>
        /// Fetched from Encm3V5Features on every read: Ts selects the DI list, and every other type
        /// selects the AI list.
        /// </summary>
        public List<EnumDescriptor> ListIdExternalParametes
        {
            get
            {
                if (ParameterType == ParameterTypeEnum.Ts)
                {
                    return Encm3V5Features.GetListGooseSubscriberIdExternalDI();
                }
                else
                {
                    return Encm3V5Features.GetListGooseSubscriberIdExternalAI();
                }
            }
        }

        private EnumDescriptor _id;
        public EnumDescriptor Id
        {
            get
            {
                // The stored Id counts only while it is present in the current list, where IndexOf
                // compares with Equals. Otherwise the first list entry is shown, and with an empty
                // list the stored value, possibly null, is returned.
                if ((_id != null) && (ListIdExternalParametes.IndexOf(_id) >= 0))
                {
                    return _id;
                }
                else
                {
                    if (ListIdExternalParametes?.Count > 0)
                    {
                        return ListIdExternalParametes.First();
                    }
                    else
                    {
                        return _id;
                    }
                }
            }
            set
            {
                // The raw value is stored even if it is not in the list. The getter then
                // substitutes the first entry, so reading back may differ from what was set.
                _id = value;
                OnPropertyChanged("Id");
                // Runs after the Id notification so the visibility recalculation reads the new Id.
                UpdateId();
            }
        }
        public string IdDescription
        {
            get
            {
                // Returns the same localized Type text whatever Id is chosen, and IdToolTip
                // repeats it.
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
        /// Обновить все отображения, зависящие от типа.
        /// Вначале обновить описание, затем индикацию индексов.
        /// </summary>
        public void UpdateId()
        {
            // Both texts are derived from Id, so bindings must re-read them when Id changes. The
            // visibility update follows because it also depends on Id.
            OnPropertyChanged("StructureDataSetIndexDescription");
            OnPropertyChanged("StructureDataSetIndexToolTip");

            UpdateDataSetIndexVisibility();
        }
        /// <summary>
        /// Обновление индикации в зависимости от выбранного формата.
        /// </summary>
        public void UpdateDataSetIndexVisibility()
        {
            // Both rows start collapsed so that at most one ends up visible. EnumIndex 1 or 2
            // shows the structure row, 0, 3 or 4 shows the Sqt row, and any other value leaves
            // both hidden. Example: EnumIndex 3 gives Structure collapsed and Sqt visible. Id must
            // resolve to a non-null descriptor here, which needs a non-empty list or a stored Id.
            StructureDataSetIndexVisibility = Visibility.Collapsed;
            SqtDataSetIndexVisibility = Visibility.Collapsed;

            if ((Id.EnumIndex == 1) || (Id.EnumIndex == 2))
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

        /// <summary>
        /// The index getter depends on this flag, so the index and its string are re-raised along
        /// with the flag.
        /// </summary>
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
                // While disabled, the index reads 255 but the stored byte is kept, so turning the
                // flag back on restores it. A stored 7 reads 255 when the flag is off and 7 again
                // when it is on.
                if (!StructureDataSetIndexEnable)
                {
                    return 255;
                }
                else
                {
                    return _structureDataSetIndex;
                }
            }
            set
            {
                // Writes the stored byte regardless of the flag, so a value set while disabled
                // appears once the flag is turned on.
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
                // User text goes to InputValueValidator.ConvertToByteValid together with the
                // current getter value, which is 255 while disabled. The result is stored through
                // the StructureDataSetIndex setter.
                StructureDataSetIndex = InputValueValidator.ConvertToByteValid(value, StructureDataSetIndex);
                OnPropertyChanged("StructureDataSetIndexString");
            }
        }
        public string StructureDataSetIndexDescription
        {
            get
            {
                // Taken from the resolved Id, so it follows the fallback to the first list entry.
                // UpdateId re-raises it and the tooltip.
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

        /// <summary>
        /// Only visibility is kept for the Sqt row, and UpdateDataSetIndexVisibility is its only
        /// writer in this class.
        /// </summary>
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
        /// <summary>
        /// Same flag/index pattern as the structure index: changing the flag re-raises
        /// StValDataSetIndex and its string.
        /// </summary>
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
                // Reads 255 while StValDataSetIndexEnable is off, and the stored byte survives the
                // flag change.
                if (!StValDataSetIndexEnable)
                {
                    return 255;
                }
                else
                {
                    return _stValDataSetIndex;
                }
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
                // Same conversion as the structure index, with 255 passed as the current value
                // while disabled.
                StValDataSetIndex = InputValueValidator.ConvertToByteValid(value, StValDataSetIndex);
                OnPropertyChanged("StValDataSetIndexString");
            }
        }
        public string StValDataSetIndexDescription
        {
            get
            {
                // Ts parameters are labelled StVal and all others val. The tooltip prefixes this
                // label, so Ts gives StVal followed by a dash and the localized index text.
                if (ParameterType == ParameterTypeEnum.Ts)
                {
                    return "StVal";
                }
                else
                {
                    return "val";
                }
            }
        }
        public string StValDataSetIndexToolTip
        {
            get
            {
                return $"{StValDataSetIndexDescription} - {Localization.ParameterIndexInTheDataSet}";
            }
        }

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
        /// <summary>
        /// Same flag/index pattern for the q index: the flag change re-raises qDataSetIndex and its
        /// string.
        /// </summary>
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
                // Reads 255 while the q flag is off, and the stored byte is kept.
                if (!qDataSetIndexEnable)
                {
                    return 255;
                }
                else
                {
                    return _qDataSetIndex;
                }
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
        /// <summary>
        /// Same flag/index pattern for the t index.
        /// </summary>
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
                if (!tDataSetIndexEnable)
                {
                    // Reads 255 while the t flag is off, and the stored byte is kept.
                    return 255;
                }
                else
                {
                    return _tDataSetIndex;
                }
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

        public GooseSubscriberParameterAddressBase(ParameterTypeEnum parameterType)
        {
            // The type must be set before UpdateId, because UpdateId reads Id, which reads the
            // type-dependent list. With no stored Id, the first list entry drives the initial
            // visibility, so the list for this type must not be empty.
            ParameterType = parameterType;
            UpdateId();
        }

        public virtual void Copy(GooseSubscriberParameterAddressBase parameter)
        {
            // Copies the source's resolved Id, not its raw field. The Id setter runs UpdateId, so
            // the row visibility follows the source.
            Id = parameter.Id;
            // Each flag is copied before its index. The source index getter returns 255 when the
            // source flag is off, so in that case 255, not the source's hidden byte, is stored
            // here.
            StructureDataSetIndexEnable = parameter.StructureDataSetIndexEnable;
            StructureDataSetIndex = parameter.StructureDataSetIndex;
            StValDataSetIndexEnable = parameter.StValDataSetIndexEnable;
            StValDataSetIndex = parameter.StValDataSetIndex;
            qDataSetIndexEnable = parameter.qDataSetIndexEnable;
            qDataSetIndex = parameter.qDataSetIndex;
            tDataSetIndexEnable = parameter.tDataSetIndexEnable;
            tDataSetIndex = parameter.tDataSetIndex;
        }
    }
}
