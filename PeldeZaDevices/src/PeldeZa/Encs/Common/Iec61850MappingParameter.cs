/*
 * Links one data object found in an SCL file to an input parameter slot from the importer's DI, AI
 * or DO list, and keeps slot use consistent across all mappings of that kind. Choosing a slot
 * through SelectedParameter can claim a free slot, attaches the data object to it, moves any other
 * mapping off it, and clears the previous slot's data object once no mapping holds it. Subclasses
 * add their own values through SelectedParameterSpecificInit, which the setter calls right after
 * the data object is attached.
 */
using Es.Devices.Common.Protocols.Iec61850.Import;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Encs.Common
{
    public class Iec61850MappingParameter : NotifyPropertyChanged
    {
        protected Iec61850MappingParameterTypeEnum _type;

        protected Iec61850FileImporter _importer;

        protected FcdaGroup _dataObject;

        protected Iec61850InputParameterProxy _selectedParameter;

        public Iec61850FileImporter Importer { get { return _importer; } }

        public FcdaGroup DataObject { get { return _dataObject; } }

        /// <summary>
        /// Virtual so a subclass can give a more specific name; DataObjectPath is the proxy's
        /// ObjectPath without the trailing ".DataObjectName".
        /// </summary>
        public virtual string DataObjectName { get { return _dataObject.DataObjectName; } }

        public virtual string DataObjectPath { get { return _dataObject.LogicalDeviceInstance + "/" + _dataObject.Prefix + _dataObject.LogicalNodeClass + _dataObject.LogicalNodeInstance; } }

        public virtual string Description { get { return _importer.PathDescription; } }

        /// <summary>
        /// Full list for this mapping's kind, UnUse entries included; any kind other than DI, AI or
        /// DO falls back to ListDI.
        /// </summary>
        private List<Iec61850InputParameterProxy> _parameters
        {
            get
            {
                // default
                List<Iec61850InputParameterProxy> parameters = _importer.ListDI;
                switch (_type)
                {
                    case Iec61850MappingParameterTypeEnum.DI:
                        parameters = _importer.ListDI;
                        break;

                    case Iec61850MappingParameterTypeEnum.AI:
                        parameters = _importer.ListAI;
                        break;

                    case Iec61850MappingParameterTypeEnum.DO:
                        parameters = _importer.ListDO;
                        break;
                }
                return parameters;
            }
        }
        /// <summary>
        /// The entries offered for selection: the full list without UnUse entries, built as a new
        /// list on each read.
        /// </summary>
        public List<Iec61850InputParameterProxy> Parameters
        {
            get
            {
                return _parameters.Where(x => x.Type != Iec61850InputParameterProxyTypeEnum.UnUse).ToList();
            }
        }

        public Iec61850InputParameterProxy SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                // A null selection is ignored, so a lookup that finds nothing leaves the current
                // slot in place.
                if (value == null) return;

                Iec61850InputParameterProxy _lastSelectedParameter = _selectedParameter;

                // если тип входного параметра новый, то есть это не переключение на выбранный ранее
                if (value.Type == Iec61850InputParameterProxyTypeEnum.New)
                {
                    // With MaxCount 4 and three slots already Set, the first UnUse slot is taken
                    // and marked Set, count becomes 4, and the shared New entry is turned to UnUse
                    // so no mapping offers it any more. If no slot is free, the previous selection
                    // stays.
                    int count = Parameters.Count(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set);
                    if (count < _importer.MaxCount)
                    {
                        Iec61850InputParameterProxy unUseParameter = _parameters.FirstOrDefault(x => x.Type == Iec61850InputParameterProxyTypeEnum.UnUse);
                        if (unUseParameter != null)
                        {
                            // берем неиспользованый входной параметр
                            _selectedParameter = unUseParameter;
                            // отмечаем что используется
                            _selectedParameter.Type = Iec61850InputParameterProxyTypeEnum.Set;
                            count++;
                        }
                    }
                    if (count >= _importer.MaxCount)
                    {
                        // в этом контроллере новым входым парамеиром уже не воспользоваться
                        _importer.InputParameterProxyNew.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                    }
                }
                else
                {
                    _selectedParameter = value;
                }

                // Only a slot in use is bound; the NotSet entry, for example, passes by here
                // without touching other mappings.
                if (_selectedParameter.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    // есть переключение на другой входной параметр
                    _selectedParameter.DataObject = _dataObject;
                    SelectedParameterSpecificInit();

                    // Mappings of the same kind are fetched from the importer so that a slot ends
                    // up held by one mapping at a time.
                    List<Iec61850MappingParameter> TargetValues;
                    switch (_type)
                    {
                        case Iec61850MappingParameterTypeEnum.DI:
                            TargetValues = _importer.ObjectsDI.ToList();
                            break;
                        case Iec61850MappingParameterTypeEnum.AI:
                            TargetValues = _importer.ObjectsAI.ToList();
                            break;
                        case Iec61850MappingParameterTypeEnum.DO:
                            TargetValues = _importer.ObjectsDO.ToList();
                            break;
                        default:
                            TargetValues = _importer.ObjectsDI.ToList();
                            break;
                    }
                    // с таким же входным параметром
                    List<Iec61850MappingParameter> maps = TargetValues.Where(x => x != this).Where(x => x.SelectedParameter == _selectedParameter).ToList();
                    // Each other holder is moved to the first entry of its own Parameters; this
                    // runs back through this setter for that mapping, which may release or bind
                    // further slots.
                    foreach (Iec61850MappingParameter mapping in maps)
                    {
                        // восстанавливаем предыдущий
                        mapping.SelectedParameter = mapping.Parameters.FirstOrDefault();
                    }
                    // не осталось таких
                    List<Iec61850MappingParameter> lastMaps = TargetValues.Where(x => x != this).Where(x => x.SelectedParameter == _lastSelectedParameter).ToList();
                    // When nobody else holds the old slot and it was left for another one, its
                    // DataObject is cleared, which empties its paths and disables index editing.
                    if (lastMaps.Count == 0 && _lastSelectedParameter != _selectedParameter)
                    {
                        // отключаем возможность редактировать structureValueDataSetIndexValue
                        _lastSelectedParameter.DataObject = null;
                    }
                }
                OnPropertyChanged("SelectedParameter");
            }
        }

        protected virtual void SelectedParameterSpecificInit()
        {

        }

        public Iec61850MappingParameter(Iec61850FileImporter importer, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject)
        {
            _importer = importer;
            _type = type;
            _dataObject = dataObject;
            // The setter runs from the constructor, so a new mapping takes the first offered entry
            // and, if that slot is Set, binds to it at once and moves other holders off.
            SelectedParameter = Parameters.FirstOrDefault();
        }

        public void SetSelectedParameterNew()
        {
            // Once the New entry has been turned to UnUse nothing matches, the setter gets null
            // and the current selection stays.
            SelectedParameter = _parameters.FirstOrDefault(x => x.Type == Iec61850InputParameterProxyTypeEnum.New);
        }

        public void SetSelectedParameterNotSet()
        {
            // The NotSet entry is stored without binding, and the previously held slot keeps its
            // data object.
            SelectedParameter = _parameters.FirstOrDefault(x => x.Type == Iec61850InputParameterProxyTypeEnum.NotSet);
        }
    }
}
