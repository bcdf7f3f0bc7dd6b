/*
 * Runs a four-page wizard that subscribes a GOOSE device to a GOOSE control block read from an SCL
 * file, then writes the chosen block and the DI/AI dataset indices back into the device. The
 * constructor loads the device's current block settings and its existing DI and AI index sets into
 * a shared Iec61850FileImporter, which all pages use. The importer's events drive the flow. Import
 * and block selection rebuild the DI/AI object lists. Starting assignment re-matches the device's
 * old indices to imported objects. Finish copies the selected block and every Set slot into the
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Import;
using PeldeZa.Encs.Common;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec61850GooseSubscriberWizard : NotifyPropertyChanged
    {
        /// <summary>
        /// Index value the imported data uses for "no such element"; compared against ObjectIndex,
        /// BooleanIndex, QualityIndex and TimestampIndex.
        /// </summary>
        const int IndexNotSet = -1;
        /// <summary>
        /// Written into every device index field whose enable flag is false. A real index cast to
        /// byte must therefore stay within 0–254 to differ from it.
        /// </summary>
        const byte ParameterNotSet = 255;
        /// <summary>
        /// Number of DI slots and of AI slots created in InitImporter.
        /// </summary>
        const int MaxCount = 64;

        WizardDialog _dialog;
        WizardPageNavigator _pageNavigator;
        Iec61850FileImporter _importer;
        GooseDevice _gooseDevice;
        List<WizardPageControl> _controls;

        Iec61850SelectedControlBlockPage _selectedGoose;
        Iec61850AssignPage _assignPageDI;
        Iec61850AssignPage _assignPageAI;

        public GooseDevice gooseDevice
        {
            get { return _gooseDevice; }
            set
            {
                _gooseDevice = value;
                OnPropertyChanged("gooseDevice");
            }
        }

        /// <summary>
        /// The order matters. The pages receive the importer before the navigator and dialog are
        /// built. InitImporter fills the slot lists and subscribes the events. The preconfigured
        /// lists are filled last, from the device's current DI and AI parameters. The explicit
        /// casts throw InvalidCastException if any element of ParametersDI or ParametersAI is not a
        /// GooseSubscriberParameterAddress.
        /// </summary>
        public Iec61850GooseSubscriberWizard(GooseDevice _device)
        {
            gooseDevice = _device;

            // Every listed CDC and basic type is enabled, so one import can supply both digital
            // (DI) and analog (AI) candidates. GOOSE control blocks are loaded, and only data that
            // has a value is taken.
            SclImporterOptions sclOptions = new SclImporterOptions()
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

            _importer = new Iec61850FileImporter(Iec61850FileImporterType.goose);
            _importer.SclOptions = sclOptions;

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

            InitImporter();
            InitPredConfiguredParameters
            (
                gooseDevice.ParametersDI.Select(x => (GooseSubscriberParameterAddress)x).ToList(),
                _importer.ListPreconfiguredDI
            );

            InitPredConfiguredParameters
            (
                gooseDevice.ParametersAI.Select(x => (GooseSubscriberParameterAddress)x).ToList(),
                _importer.ListPreconfiguredAI
            );
        }

        /// <summary>
        /// Seeds the importer with the device's current block identity, dataset, configuration
        /// revision and destination MAC/VLAN/APPID/priority. It then adds MaxCount UnUse slots to
        /// each of ListDI and ListAI and wires the importer events to this wizard's handlers.
        /// </summary>
        void InitImporter()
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

            // Slot names carry a two-digit, one-based number. i = 0 gives "01" and i = 9 gives
            // "10". i = 63 gives "64", so PadLeft never has to pad past two digits.
            for (int i = 0; i < MaxCount; i++)
            {
                _importer.ListDI.Add(new Iec61850InputParameterProxy()
                {
                    Type = Iec61850InputParameterProxyTypeEnum.UnUse,
                    Name = "ТС " + (i + 1).ToString().PadLeft(2, '0'),
                });

                _importer.ListAI.Add(new Iec61850InputParameterProxy()
                {
                    Type = Iec61850InputParameterProxyTypeEnum.UnUse,
                    Name = "ТИ " + (i + 1).ToString().PadLeft(2, '0'),
                });
            }

            // Each handler ignores the event arguments. All state is read from the importer when
            // the handler runs.
            _importer.FileImportEvent         += (o, e) => FileImport();
            _importer.SelectedControlBlockEvent     += (o, e) => SelectedControlBlock();
            _importer.StartAssignedEvent      += (o, e) => StartAssigned();
            _importer.FinishEvent += (o, e) => Finish();
        }

        /// <summary>
        /// Replaces the contents of Inputs with one Set proxy per device parameter, in the same
        /// order. Only the four enable flags and four dataset indices are copied: structure, value,
        /// quality and time. UpdatePreconfiguredParameters later matches these indices against
        /// imported objects.
        /// </summary>
        void InitPredConfiguredParameters (List <GooseSubscriberParameterAddress> Parameters, List<Iec61850InputParameterProxy> Inputs)
        {
            Inputs.Clear();
            for (int i = 0; i < Parameters.Count; i++)
            {
                Iec61850InputParameterProxy item = new Iec61850InputParameterProxy();
                item.Type = Iec61850InputParameterProxyTypeEnum.Set;

                GooseSubscriberParameterAddress par = Parameters[i];
                item.StructureDataSetIndexEnable = par.StructureDataSetIndexEnable;
                item.StructureDataSetIndex = par.StructureDataSetIndex;
                item.ValDataSetIndexEnable = par.StValDataSetIndexEnable;
                item.ValDataSetIndex = par.StValDataSetIndex;
                item.QDataSetIndexEnable = par.qDataSetIndexEnable;
                item.QDataSetIndex = par.qDataSetIndex;
                item.TDataSetIndexEnable = par.tDataSetIndexEnable;
                item.TDataSetIndex = par.tDataSetIndex;

                Inputs.Add(item);
            }
        }

        /// <summary>
        /// Parents the dialog to the application's main window and blocks until it closes. It
        /// returns true only when DialogResult is true; a null or false result gives false.
        /// </summary>
        public bool ShowDialog()
        {
            _dialog.Owner = System.Windows.Application.Current.MainWindow;
            _dialog.ShowDialog();

            if (_dialog.DialogResult.HasValue)
            {
                if(_dialog.DialogResult.Value == true) 
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty block list sets the notice text. A null list does not, because null compared
        /// with 0 is false. The object lists and step availability are refreshed in both cases.
        /// </summary>
        void FileImport()
        {
            if(_importer.Gooses?.Count == 0)
            {
                _importer.Notify = "GOOSE not found!";
            }

            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Selecting a different control block invalidates the earlier DI/AI candidates. The lists
        /// are rebuilt before the navigator re-evaluates which steps are reachable.
        /// </summary>
        void SelectedControlBlock()
        {
            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Invalid items are removed first. The old parameters are then re-matched only when a
        /// block is selected, since UpdatePreconfiguredParameters reads SelectedGoose.
        /// </summary>
        void StartAssigned()
        {
            _importer.ReportRemoveInvalidItems();
            if (_importer.SelectedGoose != null)
            {
                UpdatePreconfiguredParameters();
            }
        }

        /// <summary>
        /// Decides whether an imported DI object sits at the dataset positions stored in a
        /// preconfigured parameter. An entry with neither a structure nor a value index never
        /// matches. When the structure index is enabled, only ObjectIndex is compared and the
        /// quality and time indices are ignored. Otherwise each enabled value, quality and time
        /// index must equal BooleanIndex, QualityIndex and TimestampIndex. For example, value 4 and
        /// time 6 enabled, with quality disabled, match an object with BooleanIndex 4 and
        /// TimestampIndex 6 whatever its QualityIndex.
        /// </summary>
        bool AreEqualPathIndicesDI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (!preconfigured.StructureDataSetIndexEnable && !preconfigured.ValDataSetIndexEnable)
            {
                return false;
            }

            if (preconfigured.StructureDataSetIndexEnable)
            {
                if (preconfigured.StructureDataSetIndex != imported.ObjectIndex)
                {
                    return false;
                }
            }
            else
            {
                if (preconfigured.ValDataSetIndexEnable)
                {
                    if (preconfigured.ValDataSetIndex != imported.BooleanIndex)
                    {
                        return false;
                    }
                }

                if (preconfigured.QDataSetIndexEnable)
                {
                    if (preconfigured.QDataSetIndex != imported.QualityIndex)
                    {
                        return false;
                    }
                }

                if (preconfigured.TDataSetIndexEnable)
                {
                    if (preconfigured.TDataSetIndex != imported.TimestampIndex)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether an imported AI object sits at the preconfigured positions. A value type
        /// is checked only when the object has exactly one value of that type with exactly one path
        /// index. If no type meets that condition, the value index is not checked at all. With none
        /// of the three indices enabled the method returns true, so the first object in ObjectsAI
        /// is taken.
        /// </summary>
        bool AreEqualPathIndicesAI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValDataSetIndexEnable)
            {
                if
                (
                    imported.Float32Values.Length == 1 && imported.Float32Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Float32Values[0].PathIndices[0]
                )
                {
                    return false;
                }

                if
                (
                    imported.Int8Values.Length == 1 && imported.Int8Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int8Values[0].PathIndices[0]
                )
                {
                    return false;
                }

                if
                (
                    imported.Int16Values.Length == 1 && imported.Int16Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int16Values[0].PathIndices[0]
                )
                {
                    return false;
                }

                if
                (
                    imported.Int32Values.Length == 1 && imported.Int32Values[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.Int32Values[0].PathIndices[0]
                )
                {
                    return false;
                }

                if
                (
                    imported.EnumValues.Length == 1 && imported.EnumValues[0].PathIndices.Length == 1 &&
                    preconfigured.ValDataSetIndex != imported.EnumValues[0].PathIndices[0]
                )
                {
                    return false;
                }
            }

            if (preconfigured.QDataSetIndexEnable)
            {
                if (preconfigured.QDataSetIndex != imported.QualityIndex)
                {
                    return false;
                }
            }

            if (preconfigured.TDataSetIndexEnable)
            {
                if (preconfigured.TDataSetIndex != imported.TimestampIndex)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Assumes a selected block, since SelectedGoose is read without a null check. A missing
        /// MAC address is stored as an empty string. VLAN ID and APPID are cast to UInt16 and
        /// priority to byte before ApplyParameters writes the slots.
        /// </summary>
        void Finish()
        {
            _gooseDevice.Ied         = _importer.SelectedGoose.IedName;
            _gooseDevice.Ld          = _importer.SelectedGoose.LogicDeviceName;
            _gooseDevice.GoCBName    = _importer.SelectedGoose.Name;
            _gooseDevice.DataSet     = _importer.SelectedGoose.DatasetPath;

            _gooseDevice.GoID        = _importer.SelectedGoose.Identifier;
            _gooseDevice.ConfRev     = _importer.SelectedGoose.ConfRev;

            _gooseDevice.DstAddressAddr.MACstring = _importer.SelectedGoose.MacAddress == null ? "" : _importer.SelectedGoose.MacAddress;
            _gooseDevice.DstAddressVLAN           = (UInt16)_importer.SelectedGoose.VlanId;
            _gooseDevice.DstAddressAPPID          = (UInt16)_importer.SelectedGoose.AppId;
            _gooseDevice.DstAddressPriority       = (byte)_importer.SelectedGoose.VlanPriority;

            ApplyParameters();
        }

        /// <summary>
        /// Rebuilds the candidate lists from the selected block's FCDA groups. Both lists are left
        /// empty when nothing is selected.
        /// </summary>
        void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();
            _importer.ObjectsAI.Clear();

            if (_importer.SelectedGoose != null)
            {
                foreach (var dataSet in _importer.SelectedGoose?.FcdaGroups)
                {
                    Iec61850MappingParameterTypeEnum type = Iec61850MappingParameterTypeEnum.DI;

                    // A group offers a DI candidate when it has any digital value.
                    if (dataSet.DigitalValues.Length > 0)
                    {
                        _importer.ObjectsDI.Add(new Iec61850MappingParameter(_importer, type, dataSet));
                    }

                    type = Iec61850MappingParameterTypeEnum.AI;

                    // A group offers an AI candidate only when some analog value has a single path
                    // index and the group has no structure index. Structured groups therefore
                    // appear only as DI candidates.
                    if ((dataSet.AnalogValues.Count(x => x.PathIndices.Length == 1) > 0) && (dataSet.ObjectIndex < 0))
                    {
                        _importer.ObjectsAI.Add(new Iec61850MappingParameter(_importer, type, dataSet));
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the selected block equals the one held in the importer's current
        /// settings, as decided by AreEqualGoose. Each preconfigured parameter marks its slot as
        /// Set and links it to the first candidate whose indices match. It then stops searching, so
        /// one candidate is bound to at most one slot per pass.
        /// </summary>
        void UpdatePreconfiguredParameters()
        {
            if (_importer.AreEqualGoose(_importer.SelectedGoose))
            {
                for (int i = 0; i < _importer.ListPreconfiguredDI.Count; i++)
                {
                    // Preconfigured entry i lands in slot i + 2. The first entry goes to the third
                    // slot, so the 64 slots from InitImporter hold at most 62 preconfigured
                    // entries. A slot stays Set even when no candidate matches, with its
                    // DataObject unchanged.
                    Iec61850InputParameterProxy inputParam = _importer.ListDI[i + 2];
                    Iec61850InputParameterProxy preParam = _importer.ListPreconfiguredDI[i];

                    inputParam.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsDI)
                    {
                        if (AreEqualPathIndicesDI (item.DataObject, preParam))
                        {
                            inputParam.DataObject = item.DataObject;
                            item.SelectedParameter = inputParam;
                            break;
                        }
                    }
                }

                for (int i = 0; i < _importer.ListPreconfiguredAI.Count; i++)
                {
                    // Same offset and matching rule as the DI loop, applied to the AI slots and AI
                    // candidates.
                    Iec61850InputParameterProxy inputParam = _importer.ListAI[i + 2];
                    Iec61850InputParameterProxy preParam = _importer.ListPreconfiguredAI[i];

                    inputParam.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsAI)
                    {
                        if (AreEqualPathIndicesAI(item.DataObject, preParam))
                        {
                            inputParam.DataObject = item.DataObject;
                            item.SelectedParameter = inputParam;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the wizard's result into the device. The Set slots of ListDI, in list order,
        /// become the Ts parameters, and those of ListAI become the Ti parameters. The count is
        /// assigned first. The device must then expose at least that many parameters of the
        /// matching type, since index i pairs the i-th Set slot with the i-th parameter. A Set slot
        /// without a data object is written as empty.
        /// </summary>
        void ApplyParameters()
        {
            var inputs = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();
            var outputs = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();

            gooseDevice.NumTs = (UInt16)inputs.Count;
            var parameters = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < gooseDevice.NumTs; i++)
            {
                Iec61850InputParameterProxy input = inputs[i];
                GooseSubscriberParameterAddress parameter = parameters[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(parameter);
                }
                else
                {
                    // A standalone SPS/SPC object is written from its separate value/quality/time
                    // indices. A structured one is written as a single structure index with the
                    // SPS identifier.
                    if (input.DataObject.Cdc == "SPS" || input.DataObject.Cdc == "SPC")
                    {
                        if (input.DataObject.ObjectIndex == IndexNotSet)
                        {
                            ApplyParameter_Sqt(input, parameter);
                        }
                        else
                        {
                            ApplyParameter_Stuct(IdExternalParameter.idExtDi_SPS, input, parameter);
                        }
                    }
                    // Checked only when the SPS branch did not apply. Another object with a value
                    // index reaches the else branch and is written with ApplyParameter_Sqt. A
                    // standalone DPS/DPC object is written as empty.
                    else if (input.DataObject.Cdc == "DPS" || input.DataObject.Cdc == "DPC")
                    {
                        if (input.DataObject.ObjectIndex == IndexNotSet)
                        {
                            ApplyParameter_Empty(parameter);
                        }
                        else
                        {
                            ApplyParameter_Stuct(IdExternalParameter.idExtDi_DPC, input, parameter);
                        }
                    }
                    else if (input.DataObject.BooleanIndex != IndexNotSet)
                    {
                        ApplyParameter_Sqt(input, parameter);
                    }
                }
            }

            gooseDevice.NumTi = (UInt16)outputs.Count;
            // The same pairing rule as for Ts, here over parameters of type Ti.
            parameters = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < gooseDevice.NumTi; i++)
            {
                Iec61850InputParameterProxy input = outputs[i];
                GooseSubscriberParameterAddress parameter = parameters[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(parameter);
                }
                else
                {
                    // Float32
                    if (input.DataObject.Float32Values.Length == 1)
                    {
                        ApplyParameter_Fqt(input, parameter);
                    }

                    // Analog
                    if (input.DataObject.Int8Values.Length == 1 ||
                        input.DataObject.Int16Values.Length == 1 ||
                        input.DataObject.Int32Values.Length == 1 ||
                        input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ||
                        input.DataObject.EnumValues.Length == 1)
                    {
                        ApplyParameter_Iqt(input, parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes the whole object by its structure index, choosing the external identifier whose
        /// EnumIndex equals the given id. If no entry matches, FirstOrDefault yields the default.
        /// The value, quality and time fields are not touched here.
        /// </summary>
        void ApplyParameter_Stuct(IdExternalParameter id, Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == (byte)id);
            di.ObjectPath = input.ObjectPath;
            di.StructureDataSetIndexEnable = true;
            di.StructureDataSetIndex = (byte)input.DataObject.ObjectIndex;
        }

        /// <summary>
        /// Writes the object as separate value, quality and time indices, using the identifier with
        /// EnumIndex 0 and clearing the structure index. Each part is enabled only when its source
        /// index is set, and its path is copied only then. For example, BooleanIndex 3,
        /// QualityIndex -1 and TimestampIndex 5 give value 3 with BooleanPath, quality 255 with an
        /// empty path, and time 5 with TimePath.
        /// </summary>
        void ApplyParameter_Sqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 0);
            di.StructureDataSetIndexEnable = false;
            di.StructureDataSetIndex = ParameterNotSet;
            di.StValDataSetIndexEnable = input.DataObject.BooleanIndex == IndexNotSet ? false : true;
            di.StValDataSetIndex = (di.StValDataSetIndexEnable) ? (byte)input.DataObject.BooleanIndex : ParameterNotSet;
            di.ValuePath = di.StValDataSetIndexEnable ? input.BooleanPath : string.Empty;
            di.qDataSetIndexEnable = input.DataObject.QualityIndex == IndexNotSet ? false : true;
            di.qDataSetIndex = (di.qDataSetIndexEnable) ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
            di.QualityPath = di.qDataSetIndexEnable ? input.QualityPath : string.Empty;
            di.tDataSetIndexEnable = input.DataObject.TimestampIndex == IndexNotSet ? false : true;
            di.tDataSetIndex = (di.tDataSetIndexEnable) ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            di.TimePath = di.tDataSetIndexEnable ? input.TimePath : string.Empty;
        }

        /// <summary>
        /// Same layout as ApplyParameter_Sqt with the identifier at EnumIndex 3. The value index
        /// comes from the first path index of the single Float32 value, and no path strings are
        /// written. Callers pass only objects with exactly one Float32 value, so the value index is
        /// always enabled.
        /// </summary>
        void ApplyParameter_Fqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 3);
            di.StructureDataSetIndexEnable = false;
            di.StructureDataSetIndex = ParameterNotSet;
            di.StValDataSetIndexEnable = input.DataObject.Float32Values.Length == 1;
            di.StValDataSetIndex = (di.StValDataSetIndexEnable) ? (byte)input.DataObject.Float32Values[0].PathIndices[0] : ParameterNotSet;
            di.qDataSetIndexEnable = input.DataObject.QualityIndex == IndexNotSet ? false : true;
            di.qDataSetIndex = (di.qDataSetIndexEnable) ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
            di.tDataSetIndexEnable = input.DataObject.TimestampIndex == IndexNotSet ? false : true;
            di.tDataSetIndex = (di.tDataSetIndexEnable) ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
        }

        /// <summary>
        /// Picks the value source in a fixed order: a single Int8, then Int16, then Int32, then
        /// enum value. If none is found, it uses a single INT64 item's Index. For example, no Int8
        /// and one Int16 with PathIndices [7] give index 7. When no source exists the index stays
        /// -1 and the parameter is left unchanged.
        /// </summary>
        void ApplyParameter_Iqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            BasicValue basicValue = input.DataObject.Int8Values.Length == 1 ? input.DataObject.Int8Values[0] : null;
            if (basicValue == null)
            {
                basicValue = input.DataObject.Int16Values.Length == 1 ? input.DataObject.Int16Values[0] : basicValue;
            }
            if (basicValue == null)
            {
                basicValue = input.DataObject.Int32Values.Length == 1 ? input.DataObject.Int32Values[0] : basicValue;
            }
            if (basicValue == null)
            {
                basicValue = input.DataObject.EnumValues.Length == 1 ? input.DataObject.EnumValues[0] : basicValue;
            }

            // The path index goes through a byte cast before widening back to int, so it is never
            // negative. Only the INT64 fallback can leave the index at -1.
            int index = basicValue == null ? IndexNotSet : (byte)basicValue.PathIndices[0];
            if (basicValue == null)
            {
                index = input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ? input.DataObject.Items.First(x => x.DataAttributeType == "INT64").Index : IndexNotSet;
            }

            if (index >= 0)
            {
                di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 4);
                di.StructureDataSetIndexEnable = false;
                di.StructureDataSetIndex = ParameterNotSet;
                di.StValDataSetIndexEnable = true;
                di.StValDataSetIndex = (di.StValDataSetIndexEnable) ? (byte)index : ParameterNotSet;
                di.qDataSetIndexEnable = input.DataObject.QualityIndex == IndexNotSet ? false : true;
                di.qDataSetIndex = (di.qDataSetIndexEnable) ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
                di.tDataSetIndexEnable = input.DataObject.TimestampIndex == IndexNotSet ? false : true;
                di.tDataSetIndex = (di.tDataSetIndexEnable) ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            }
        }

        /// <summary>
        /// Disables all four index sets and fills them with ParameterNotSet. The identifier, object
        /// path and path strings keep their previous values.
        /// </summary>
        void ApplyParameter_Empty(GooseSubscriberParameterAddress di)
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

        public void Dispose()
        {
            ;
        }
    }
}
