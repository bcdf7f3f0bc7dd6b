/*
 * Runs a four-page WPF wizard that lets the user pick a GOOSE control block from an imported IEC
 * 61850 file and map its dataset members onto the device's digital (DI, Ts) and analog (AI, Ti)
 * input slots. The constructor loads the device's current settings and stored mappings into one
 * shared Iec61850FileImporter, which every page works on, and subscribes to that importer's
 * events. Those events drive the flow: importing a file or choosing a control block rebuilds the
 * candidate DI and AI data objects. Starting the assignment step re-binds the stored mappings when
 * the same GOOSE is chosen again. Finishing copies the chosen control block and every slot marked
 * Set back onto the device held in gooseDevice, which is written nowhere else in this class.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using Es.Devices.Common.Protocols.Iec61850.Import;
using static PeldeZa.Encs.Common.Iec61850MappingParameter;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850GooseSubscriberWizard : NotifyPropertyChanged
    {
        /// <summary>
        /// Marker the importer uses for a dataset index that is absent; each ApplyParameter_*
        /// method tests against it before enabling an index.
        /// </summary>
        const int IndexNotSet = -1;
        /// <summary>
        /// Value stored in any device index field whose enable flag is false, so a disabled index
        /// never keeps a stale number.
        /// </summary>
        const byte ParameterNotSet = 0xff;
        /// <summary>
        /// Number of selectable DI slots and of AI slots that InitImporter creates in each list.
        /// </summary>
        const int MaxCount = 64;

        WizardDialog _dialog;
        WizardPageNavigator _pageNavigator;
        Iec61850FileImporter _importer;

        GooseDevice _gooseDevice;

        /// <summary>
        /// Order of this list is the order of the wizard steps: file import, control block
        /// selection, DI assignment, AI assignment.
        /// </summary>
        List<WizardPageControl> _controls;
        Iec61850SelectedControlBlockPage _selectedGoose;
        Iec61850AssignPage _assignPageDI;
        Iec61850AssignPage _assignPageAI;

        /// <summary>
        /// Holds the device being edited. Finish and ApplyParameters write their results into this
        /// object.
        /// </summary>
        public GooseDevice gooseDevice
        {
            get => _gooseDevice;
            set { _gooseDevice = value; OnPropertyChanged("gooseDevice"); }
        }

        public Iec61850GooseSubscriberWizard(GooseDevice _device)
        {
            this.gooseDevice = _device;
            // Chooses which common data classes and attribute types the SCL import keeps. Only
            // GOOSE control blocks are loaded, and only members that carry a value.
            var _sclOptions = new SclImporterOptions
            {
                IncludeSpsCdc = true,
                IncludeSpcCdc = true,
                IncludeDpsCdc = true,
                IncludeDpcCdc = true,
                IncludeBoolean = true,
                IncludeDbpos = true,
                IncludeEnum = true,
                IncludeInt8 = true,
                IncludeInt16 = true,
                IncludeInt32 = true,
                IncludeFloat32 = true,
                IncludeQuality = true,
                IncludeTimestamp = true,
                LoadGoose = true,
                MustContainValue = true,
                StructContents = true,
            };

            _importer = new Iec61850FileImporter(Iec61850FileImporterType.goose) { SclOptions = _sclOptions };

            // All pages share _importer, so a selection made on one page is visible to the pages
            // after it.
            _selectedGoose = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.GOOSE);
            _assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);
            _assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);

            _controls = new List<WizardPageControl>();
            _controls.Add(new Iec61850FileImportPage(_importer));
            _controls.Add(_selectedGoose);
            _controls.Add(_assignPageDI);
            _controls.Add(_assignPageAI);

            _pageNavigator = new WizardPageNavigator(_controls);

            _dialog = new WizardDialog(_pageNavigator);
            _dialog.Title = Properties.Localization.GooseSubscribeWizard;
            _dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            // Must run before the preconfigured lists are filled, because it seeds the importer
            // with the device's current control block. UpdatePreconfiguredParameters later
            // compares that block with the user's choice.
            InitImporter();

            // Stored DI and AI mappings are copied so that they can be restored if the user
            // selects the same GOOSE again.
            InitPredConfiguredParameters(gooseDevice.ParametersDI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredDI);
            InitPredConfiguredParameters(gooseDevice.ParametersAI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredAI);
        }

        /// <summary>
        /// Copies the device's GOOSE addressing into the importer, appends the input slots and
        /// hooks the importer events to the wizard steps.
        /// </summary>
        private void InitImporter()
        {
            _importer.IedName = _gooseDevice.Ied;
            _importer.LogicDeviceName = _gooseDevice.Ld;
            _importer.CbName = _gooseDevice.GoCBName;
            _importer.DatasetPath = _gooseDevice.DataSet;
            _importer.Identifier = _gooseDevice.GoID;
            _importer.ConfRev = _gooseDevice.ConfRev;
            _importer.GooseMacAddress = _gooseDevice.DstAddressAddr.MACstring;
            _importer.GooseVlanId = _gooseDevice.DstAddressVLAN;
            _importer.GooseAppId = _gooseDevice.DstAddressAPPID;
            _importer.GooseVlanPriority = _gooseDevice.DstAddressPriority;

            // Appends MaxCount unused slots per list, named with a zero-padded number, for example
            // 1 becomes "01" and 12 stays "12". UpdatePreconfiguredParameters relies on these
            // slots following the two entries the importer already holds.
            for (var i = 0; i < MaxCount; ++i)
            {
                _importer.ListDI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТС " + (i + 1).ToString().PadLeft(2, '0') });
                _importer.ListAI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТИ " + (i + 1).ToString().PadLeft(2, '0') });
            }

            // The handlers capture this wizard and are never detached, including in Dispose.
            _importer.FileImportEvent += (o, e) => FileImport();
            _importer.SelectedControlBlockEvent += (o, e) => SelectedControlBlock();
            _importer.StartAssignedEvent += (o, e) => StartAssigned();

            _importer.FinishEvent += (o, e) => Finish();
        }

        /// <summary>
        /// Rebuilds Inputs from the stored parameters, one Set entry per parameter and in the same
        /// order. Entry i is later matched to slot i + 2, so order matters. Only index numbers and
        /// enable flags are copied; no path strings or data objects are copied.
        /// </summary>
        private void InitPredConfiguredParameters(List<GooseSubscriberParameterAddress> Parameters, List<Iec61850InputParameterProxy> Inputs)
        {
            Inputs.Clear();

            for (var i = 0; i < Parameters.Count; ++i)
            {
                var _pred = new Iec61850InputParameterProxy();
                _pred.Type = Iec61850InputParameterProxyTypeEnum.Set;
                var _item = Parameters[i];
                _pred.StructureDataSetIndexEnable = _item.Base.StructureDataSetIndexEnable;
                _pred.StructureDataSetIndex = _item.Base.StructureDataSetIndex;
                _pred.ValDataSetIndexEnable = _item.Base.StValDataSetIndexEnable;
                _pred.ValDataSetIndex = _item.Base.StValDataSetIndex;
                _pred.QDataSetIndexEnable = _item.Base.qDataSetIndexEnable;
                _pred.QDataSetIndex = _item.Base.qDataSetIndex;
                _pred.TDataSetIndexEnable = _item.Base.tDataSetIndexEnable;
                _pred.TDataSetIndex = _item.Base.tDataSetIndex;
                Inputs.Add(_pred);
            }
        }

        /// <summary>
        /// Shows the wizard modally over the application's main window. Returns true only when
        /// DialogResult is true; a null (closed) or false result gives false.
        /// </summary>
        public bool ShowDialog()
        {
            _dialog.Owner = System.Windows.Application.Current.MainWindow;
            _dialog.ShowDialog();

            if (_dialog.DialogResult != null)
            {
                if ((bool)_dialog.DialogResult == true)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after a file is imported. The message appears only when the GOOSE list exists but
        /// is empty; if Gooses is null, the comparison is false and no message is set.
        /// </summary>
        private void FileImport()
        {
            if (_importer.Gooses?.Count == 0)
            {
                _importer.Notify = "GOOSE not found!";
            }

            UpdateDataObjects();
            // Rebuilding the data objects can change which steps may be entered, so availability
            // is re-evaluated after it.
            _pageNavigator.UpdateStepAvailability();
        }

        private void SelectedControlBlock()
        {
            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Runs when the assignment step begins. Invalid items are removed first so that stored
        /// mappings are matched only against what remains.
        /// </summary>
        private void StartAssigned()
        {
            _importer.ReportRemoveInvalidItems();

            if (_importer.SelectedGoose != null)
                UpdatePreconfiguredParameters();
        }

        /// <summary>
        /// Decides whether a stored DI mapping refers to the imported group. A structure index, if
        /// enabled, is the only field compared. Otherwise each enabled value, quality and time
        /// index must equal the group's index. Example: stored value 5 and quality 6, time
        /// disabled, against group indices 5, 6 and 7 gives true. With neither structure nor value
        /// enabled, it never matches.
        /// </summary>
        bool AreEqualPathIndicesDI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (!preconfigured.StructureDataSetIndexEnable &&
                !preconfigured.ValDataSetIndexEnable)
                return false;

            if (preconfigured.StructureDataSetIndexEnable)
            {
                if (preconfigured.StructureDataSetIndex != imported.ObjectIndex)
                    return false;
            }
            else
            {
                if (preconfigured.ValDataSetIndexEnable &&
                     preconfigured.ValDataSetIndex != imported.BooleanIndex)
                    return false;
                if (preconfigured.QDataSetIndexEnable &&
                    preconfigured.QDataSetIndex != imported.QualityIndex)
                    return false;
                if (preconfigured.TDataSetIndexEnable &&
                    preconfigured.TDataSetIndex != imported.TimestampIndex)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether a stored AI mapping refers to the imported group. The value index is
        /// compared only against a type that has exactly one value with one path index. Quality and
        /// time are compared when enabled. With no flag enabled, the result is true, so the first
        /// AI object in the list is taken.
        /// </summary>
        bool AreEqualPathIndicesAI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValDataSetIndexEnable)
            {
                if (imported.Float32Values.Length == 1 &&
                    imported.Float32Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Float32Values[0].PathIndices[0])
                    return false;
                if (imported.Int8Values.Length == 1 &&
                    imported.Int8Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int8Values[0].PathIndices[0])
                    return false;
                if (imported.Int16Values.Length == 1 &&
                    imported.Int16Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int16Values[0].PathIndices[0])
                    return false;
                if (imported.Int32Values.Length == 1 &&
                    imported.Int32Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int32Values[0].PathIndices[0])
                    return false;
                if (imported.EnumValues.Length == 1 &&
                    imported.EnumValues[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.EnumValues[0].PathIndices[0])
                    return false;
            }

            if (preconfigured.QDataSetIndexEnable &&
                preconfigured.QDataSetIndex != imported.QualityIndex)
                return false;

            if (preconfigured.TDataSetIndexEnable &&
                preconfigured.TDataSetIndex != imported.TimestampIndex)
                return false;
            return true;
        }

        /// <summary>
        /// Copies the selected control block onto the device and then writes the slot mappings.
        /// Needs SelectedGoose to be set.
        /// </summary>
        private void Finish()
        {
            _gooseDevice.Ied = _importer.SelectedGoose.IedName;
            _gooseDevice.Ld = _importer.SelectedGoose.LogicDeviceName;
            _gooseDevice.GoCBName = _importer.SelectedGoose.Name;
            _gooseDevice.DataSet = _importer.SelectedGoose.DatasetPath;
            _gooseDevice.GoID = _importer.SelectedGoose.Identifier;
            _gooseDevice.ConfRev = _importer.SelectedGoose.ConfRev;
            // A missing MAC address is stored as an empty string.
            _gooseDevice.DstAddressAddr.MACstring = _importer.SelectedGoose.MacAddress == null ? "" : _importer.SelectedGoose.MacAddress;
            // The casts narrow the importer values to the device's field widths: ushort for VLAN
            // and APPID, byte for priority.
            _gooseDevice.DstAddressVLAN = (ushort)_importer.SelectedGoose.VlanId;
            _gooseDevice.DstAddressAPPID = (ushort)_importer.SelectedGoose.AppId;
            _gooseDevice.DstAddressPriority = (byte)_importer.SelectedGoose.VlanPriority;

            ApplyParameters();
        }

        /// <summary>
        /// Rebuilds the candidate objects offered on the DI and AI assignment pages from the
        /// selected GOOSE. With no selection, both lists are left empty.
        /// </summary>
        void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();
            _importer.ObjectsAI.Clear();

            if (_importer.SelectedGoose != null)
                foreach (var dataset in _importer.SelectedGoose?.FcdaGroups)
                {
                    var _type = Iec61850MappingParameterTypeEnum.DI;

                    // Any group with at least one digital value can be mapped as DI.
                    if (dataset.DigitalValues.Length > 0)
                        _importer.ObjectsDI.Add(new Iec61850MappingParameter(_importer, _type, dataset));

                    _type = Iec61850MappingParameterTypeEnum.AI;

                    // AI takes a group only if it has an analog value with a single path index and
                    // is not a structure (ObjectIndex below 0). A group can therefore appear in
                    // both lists.
                    if (dataset.AnalogValues.Count(x => x.PathIndices.Length == 1) > 0 &&
                        dataset.ObjectIndex < 0)
                        _importer.ObjectsAI.Add(new Iec61850MappingParameter(_importer, _type, dataset));
                }
        }

        /// <summary>
        /// Restores the stored mappings, but only when the selected GOOSE equals the one the device
        /// was loaded with. Each stored entry marks its slot Set and binds the first candidate
        /// whose indices match. A slot with no match is still marked Set. There must be no more
        /// stored entries than slots after the first two, or indexing ListDI or ListAI fails.
        /// </summary>
        void UpdatePreconfiguredParameters()
        {
            if (_importer.AreEqualGoose(_importer.SelectedGoose))
            {
                for (var i = 0; i < _importer.ListPreconfiguredDI.Count; ++i)
                {
                    // Stored entry i goes to slot i + 2: ListDI starts with the shared NotSet
                    // and New entries, followed by the MaxCount slots.
                    var _input = _importer.ListDI[i + 2];
                    var _pred = _importer.ListPreconfiguredDI[i];
                    _input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsDI)
                    {
                        if (AreEqualPathIndicesDI(item.DataObject, _pred))
                        {
                            _input.DataObject = item.DataObject;
                            // Links in both directions, so the assignment page shows this object
                            // as taken by the slot.
                            item.SelectedParameter = _input;
                            break;
                        }
                    }
                }

                for (var i = 0; i < _importer.ListPreconfiguredAI.Count; ++i)
                {
                    var _input = _importer.ListAI[i + 2];
                    var _pred = _importer.ListPreconfiguredAI[i];
                    _input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsAI)
                    {
                        if (AreEqualPathIndicesAI(item.DataObject, _pred))
                        {
                            _input.DataObject = item.DataObject;
                            item.SelectedParameter = _input;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes every slot marked Set, in list order, into the device's Ts and then Ti
        /// parameters; the nth Set slot goes to the nth parameter of that type. NumTs and NumTi
        /// become the count of Set slots. The device needs at least that many parameters of each
        /// type.
        /// </summary>
        private void ApplyParameters()
        {
            var _listDI = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();
            var _listAI = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();

            gooseDevice.NumTs = (ushort)_listDI.Count;

            var _diItems = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (GooseSubscriberParameterAddressTs)x).ToList();
            for (var i = 0; i < gooseDevice.NumTs; ++i)
            {
                var _input = _listDI[i];
                var _di = _diItems[i];

                // A Set slot with no data object clears its device entry.
                if (_input.DataObject == null)
                {
                    ApplyParameter_Empty(_di.Base);
                    continue;
                }

                if (_input.DataObject.Cdc == "SPS" || _input.DataObject.Cdc == "SPC")
                {
                    // Without a structure index (-1), an SPS or SPC is mapped by its separate
                    // value, quality and time indices. Otherwise it is mapped as a whole
                    // structure.
                    if (_input.DataObject.ObjectIndex == -1)
                    {
                        ApplyParameter_Sqt(_input, _di.Base);
                    }
                    else
                    {
                        ApplyParameter_Stuct(PeldeZa.Devices.Encm.Encm3V5.Model.IdExternalParameter.idExtDi_SPS, _input, _di.Base);
                    }
                }
                // DPS/DPC without a structure index are cleared. This branch is checked only
                // when the SPS branch above did not apply.
                else if (_input.DataObject.Cdc == "DPS" || _input.DataObject.Cdc == "DPC")
                {
                    if (_input.DataObject.ObjectIndex == -1)
                    {
                        ApplyParameter_Empty(_di.Base);
                    }
                    else
                    {
                        ApplyParameter_Stuct(PeldeZa.Devices.Encm.Encm3V5.Model.IdExternalParameter.idExtDi_DPC, _input, _di.Base);
                    }
                }
                else if (_input.DataObject.BooleanIndex != -1)
                {
                    ApplyParameter_Sqt(_input, _di.Base);
                }
            }

            gooseDevice.NumTi = (ushort)_listAI.Count;

            var _aiItems = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (GooseSubscriberParameterAddress)x).ToList();
            for (var i = 0; i < gooseDevice.NumTi; ++i)
            {
                var _input = _listAI[i];
                var _ai = _aiItems[i];

                if (_input.DataObject == null)
                {
                    ApplyParameter_Empty(_ai.Base);
                }
                else
                {
                    // Both branches can run on one slot. If a group has one Float32 and one Int16
                    // value, Fqt runs first and Iqt then overwrites it, so the final Id is the
                    // integer one.
                    if (_input.DataObject.Float32Values.Length == 1)
                    {
                        ApplyParameter_Fqt(_input, _ai.Base);
                    }

                    if (_input.DataObject.Int8Values.Length == 1 ||
                        _input.DataObject.Int16Values.Length == 1 ||
                        _input.DataObject.Int32Values.Length == 1 ||
                        _input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ||
                        _input.DataObject.EnumValues.Length == 1)
                    {
                        ApplyParameter_Iqt(_input, _ai.Base);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the whole data object by its structure index and sets the matching external
        /// parameter id. If no entry has that EnumIndex, Id becomes null. The value, quality and
        /// time fields are not touched.
        /// </summary>
        private void ApplyParameter_Stuct(PeldeZa.Devices.Encm.Encm3V5.Model.IdExternalParameter id, Iec61850InputParameterProxy input, GooseSubscriberParameterAddressBase di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == (byte)id);
            di.ObjectPath = input.ObjectPath;

            di.StructureDataSetIndexEnable = true;
            di.StructureDataSetIndex = (byte)input.DataObject.ObjectIndex;
        }

        /// <summary>
        /// Maps a single boolean value with optional quality and time. Each part is enabled only if
        /// the importer found its index. Example: boolean 3, quality -1, time 4 gives stVal 3, q
        /// disabled at 0xff with an empty path, and t 4.
        /// </summary>
        private void ApplyParameter_Sqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddressBase di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 0); // stVal

            di.StructureDataSetIndexEnable = false;
            di.StructureDataSetIndex = ParameterNotSet;

            di.StValDataSetIndexEnable = !(input.DataObject.BooleanIndex == IndexNotSet);
            di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)input.DataObject.BooleanIndex : ParameterNotSet;
            di.ValuePath = di.StValDataSetIndexEnable ? input.BooleanPath : string.Empty;

            di.qDataSetIndexEnable = !(input.DataObject.QualityIndex == IndexNotSet);
            di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
            di.QualityPath = di.qDataSetIndexEnable ? input.QualityPath : string.Empty;

            di.tDataSetIndexEnable = !(input.DataObject.TimestampIndex == IndexNotSet);
            di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            di.TimePath = di.tDataSetIndexEnable ? input.TimePath : string.Empty;
        }

        /// <summary>
        /// Same as Ft for a float value: the stVal index is the first path index of the single
        /// Float32 value. No path strings are written here.
        /// </summary>
        private void ApplyParameter_Fqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddressBase di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 3); // Float stVal

            di.StructureDataSetIndexEnable = false;
            di.StructureDataSetIndex = ParameterNotSet;

            di.StValDataSetIndexEnable = input.DataObject.Float32Values.Length == 1;
            di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)input.DataObject.Float32Values[0].PathIndices[0] : ParameterNotSet;

            di.qDataSetIndexEnable = !(input.DataObject.QualityIndex == IndexNotSet);
            di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;

            di.tDataSetIndexEnable = !(input.DataObject.TimestampIndex == IndexNotSet);
            di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
        }

        /// <summary>
        /// Finds one integer-like value for stVal. It checks Int8, Int16, Int32 and Enum in that
        /// order, taking the first type with exactly one value. If none is found, it uses the
        /// single INT64 item's Index. Example: two Int8 values and one Int16 value at path index 9
        /// give 9. If nothing is found, id stays -1 and the device entry is left unchanged.
        /// </summary>
        private void ApplyParameter_Iqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddressBase di)
        {
            BasicValue _simple = null;
            _simple = (input.DataObject.Int8Values.Length == 1) ? input.DataObject.Int8Values[0] : null;
            _simple = (_simple == null && input.DataObject.Int16Values.Length == 1) ? input.DataObject.Int16Values[0] : _simple;
            _simple = (_simple == null && input.DataObject.Int32Values.Length == 1) ? input.DataObject.Int32Values[0] : _simple;
            _simple = (_simple == null && input.DataObject.EnumValues.Length == 1) ? input.DataObject.EnumValues[0] : _simple;

            // The byte cast keeps any found index non-negative, so only the INT64 fallback or the
            // not-found case can make id negative.
            int id = _simple == null ? IndexNotSet : (byte)_simple.PathIndices[0];

            if (_simple == null)
                id = input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ? input.DataObject.Items.First(x => x.DataAttributeType == "INT64").Index : IndexNotSet;

            if (id >= 0)
            {
                di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 4); // 32int64 stVal

                di.StructureDataSetIndexEnable = false;
                di.StructureDataSetIndex = ParameterNotSet;

                di.StValDataSetIndexEnable = true;
                di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)id : ParameterNotSet;

                di.qDataSetIndexEnable = !(input.DataObject.QualityIndex == IndexNotSet);
                di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;

                di.tDataSetIndexEnable = !(input.DataObject.TimestampIndex == IndexNotSet);
                di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            }
        }

        /// <summary>
        /// Disables the structure, value, quality and time indices and sets each to
        /// ParameterNotSet. Id and the path strings keep their previous values.
        /// </summary>
        private void ApplyParameter_Empty(GooseSubscriberParameterAddressBase di)
        {
            di.StructureDataSetIndexEnable = false;
            di.StructureDataSetIndex = ParameterNotSet;

            di.StValDataSetIndexEnable = false;
            di.StValDataSetIndex = ParameterNotSet;

            di.qDataSetIndexEnable = false;
            di.qDataSetIndex = ParameterNotSet;

            di.tDataSetIndexEnable = false;
            di.tDataSetIndex = ParameterNotSet;
        }

        /// <summary>
        /// Does nothing; the importer event handlers stay attached.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
