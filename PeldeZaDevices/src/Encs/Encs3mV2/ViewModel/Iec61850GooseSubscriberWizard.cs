/*
 * Runs a wizard dialog that imports an IEC 61850 configuration file, lets the user choose a GOOSE
 * control block and map its data objects to 64 discrete (ТС) and 64 analog (ТИ) inputs, then
 * writes the result into a GooseDevice. The constructor seeds a shared Iec61850FileImporter from
 * the device's current addressing and parameters, and every wizard page works on that same
 * importer. The importer raises events as the user moves through the pages, and these drive the
 * control flow: after a file import or a control block choice the data object lists are rebuilt,
 * on entering assignment the earlier mapping is restored, and on finish the chosen settings are
 * copied back into the device. The device is both the source of the initial state and the target
 * of the final write.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belvovex.Common;
using PeldeZa.Encs.Common;
using Es.Devices.Common.Protocols.Iec61850.Import;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec61850GooseSubscriberWizard : NotifyPropertyChanged
    {
        private const int IndexNotSet = -1;

        /// <summary>
        /// Sentinel written into every byte index field whose matching enable flag is false.
        /// </summary>
        private const byte ParameterNotSet = 0xFF;

        /// <summary>
        /// Кол-во параметров для дискретных и аналоговых в device
        /// </summary>
        private const int MaxCount = 64;

        /// <summary>
        /// Modal dialog that hosts the navigator; it is created once in the constructor and shown
        /// by ShowDialog.
        /// </summary>
        private WizardDialog _dialog;

        private WizardPageNavigator _pageNavigator;

        /// <summary>
        /// Shared state for all pages: it holds the parsed file, the selected GOOSE, the input
        /// slots, the importable objects and the preconfigured entries.
        /// </summary>
        private Iec61850FileImporter _importer;

        private GooseDevice _gooseDevice;

        /// <summary>
        /// Raises the change notification by the literal name "gooseDevice", so renaming the
        /// property also needs this string changed.
        /// </summary>
        public GooseDevice gooseDevice
        {
            get { return _gooseDevice; }
            set
            {
                _gooseDevice = value;
                OnPropertyChanged("gooseDevice");
            }
        }

        private List<WizardPageControl> _controls;

        private Iec61850SelectedControlBlockPage _selectedGoose;

        private Iec61850AssignPage _assignPageDI;

        private Iec61850AssignPage _assignPageAI;

        /// <summary>
        /// The device is read here, through InitImporter and the preconfigured lists, and written
        /// later by Finish. _gooseDevice must therefore be assigned before InitImporter runs.
        /// </summary>
        public Iec61850GooseSubscriberWizard(GooseDevice _device)
        {
            gooseDevice = _device;

            //Инициализация импортера
            SclImporterOptions options = new SclImporterOptions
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

                StructContents = true
            };

            // The importer is built in GOOSE mode with the SCL options above, so only GOOSE
            // control blocks and the listed CDCs and basic types are loaded.
            _importer = new Iec61850FileImporter(Iec61850FileImporterType.goose)
            {
                SclOptions = options
            };

            //Инициализация страниц
            _selectedGoose = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.GOOSE);

            // The DI and AI assignment pages share the importer and differ only in which object
            // and input lists they work on.
            _assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);

            _assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);

            _controls = new List<WizardPageControl>();

            //Добавляем страницы для отоброажения пользователю
            _controls.Add(new Iec61850FileImportPage(_importer));

            _controls.Add(_selectedGoose);

            _controls.Add(_assignPageDI);

            _controls.Add(_assignPageAI);
            // The order of pages in _controls sets the step order: file, control block, DI
            // assignment, AI assignment.
            _pageNavigator = new WizardPageNavigator(_controls);

            _dialog = new WizardDialog(_pageNavigator)
            {
                Title = Properties.Localization.GooseSubscribeWizard,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
            };

            // InitImporter must run exactly once per importer: each call appends another 64 slots
            // to each list and attaches the event handlers again.
            InitImporter();

            // Each device parameter is cast to GooseSubscriberParameterAddress; an element of
            // another runtime type throws InvalidCastException here.
            InitPredConfiguredParameters(_gooseDevice.ParametersDI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredDI);

            InitPredConfiguredParameters(_gooseDevice.ParametersAI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredAI);
        }


        /// <summary>
        /// Copies the device's current GOOSE addressing into the importer so the pages open with
        /// the existing configuration. It then creates the input slots and hooks the importer
        /// events that drive the wizard.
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

            // Creates MaxCount unused slots per list, named with a two-digit one-based number, for
            // example i = 0 gives "ТС 01" and i = 63 gives "ТИ 64".
            for (int i = 0; i < MaxCount; i++)
            {
                _importer.ListDI.Add(new Iec61850InputParameterProxy
                {
                    Type = Iec61850InputParameterProxyTypeEnum.UnUse,

                    Name = "ТС " + ((i + 1).ToString().PadLeft(2, '0'))
                });

                _importer.ListAI.Add(new Iec61850InputParameterProxy
                {
                    Type = Iec61850InputParameterProxyTypeEnum.UnUse,

                    Name = "ТИ " + ((i + 1).ToString().PadLeft(2, '0'))
                });
            }

            // The handlers are lambdas and are never detached, so they stay attached for the
            // importer's whole lifetime.
            _importer.FileImportEvent += (o, e) => FileImport();

            _importer.SelectedControlBlockEvent += (o, e) => SelectedControlBlock();

            _importer.StartAssignedEvent += (o, e) => StartAssigned();

            _importer.FinishEvent += (o, e) => Finish();
        }

        /// <summary>
        /// Replaces the contents of Inputs with one Set proxy per device parameter, copying only
        /// the enable flags and dataset indices, not paths or Id. An empty Parameters list leaves
        /// Inputs empty.
        /// </summary>
        private void InitPredConfiguredParameters(List<GooseSubscriberParameterAddress> Parameters, List<Iec61850InputParameterProxy> Inputs)
        {
            Inputs.Clear();

            for (int i = 0; i < Parameters.Count; i++)
            {
                var input = new Iec61850InputParameterProxy();

                input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                var param = Parameters[i];

                input.StructureDataSetIndexEnable = param.StructureDataSetIndexEnable;

                input.StructureDataSetIndex = param.StructureDataSetIndex;

                // The device's StVal, q and t fields map to the proxy's Val, Q and T fields.
                input.ValDataSetIndexEnable = param.StValDataSetIndexEnable;

                input.ValDataSetIndex = param.StValDataSetIndex;

                input.QDataSetIndexEnable = param.qDataSetIndexEnable;

                input.QDataSetIndex = param.qDataSetIndex;

                input.TDataSetIndexEnable = param.tDataSetIndexEnable;

                input.TDataSetIndex = param.tDataSetIndex;

                Inputs.Add(input);
            }
        }



         /// <summary>
         /// Blocks until the dialog closes and returns true only when DialogResult is true; both a
         /// null and a false result give false.
         /// </summary>
         public bool ShowDialog()
        {
            _dialog.Owner = System.Windows.Application.Current.MainWindow;
            _dialog.ShowDialog();
            if (_dialog.DialogResult.HasValue)
            {
                if (_dialog.DialogResult.Value)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles the file import event by rebuilding the object lists from the current selection
        /// and refreshing which wizard steps are reachable.
        /// </summary>
        private void FileImport()
        {
            // A null Gooses collection makes the comparison false, so the notice is shown only for
            // a loaded but empty list.
            if (_importer.Gooses?.Count == 0)
            {
                _importer.Notify = "GOOSE not found!";
            }

            UpdateDataObjects();

            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Runs when the user picks another control block, so the DI and AI candidate objects
        /// always follow the current selection.
        /// </summary>
        private void SelectedControlBlock()
        {
            UpdateDataObjects();

            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Runs on entering assignment: the importer first drops invalid items, then the saved
        /// mapping is restored only when a GOOSE is selected.
        /// </summary>
        private void StartAssigned()
        {
            _importer.ReportRemoveInvalidItems();

            if (_importer.SelectedGoose != null)
            {
                UpdatePreconfiguredParameters();
            }
        }

        /// <summary>
        /// Decides whether an imported DI object matches a saved entry by dataset indices. An entry
        /// with neither structure nor value index enabled never matches. An enabled structure index
        /// is compared with ObjectIndex alone. Otherwise each enabled value, quality or time index
        /// must equal the object's Boolean, quality or timestamp index. Example: Val 5 and Q 6
        /// enabled with T disabled match an object with BooleanIndex 5 and QualityIndex 6, whatever
        /// its TimestampIndex.
        /// </summary>
        private bool AreEqualPathIndicesDI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.StructureDataSetIndexEnable == false
                && preconfigured.ValDataSetIndexEnable == false)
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
                if (preconfigured.ValDataSetIndexEnable
                    && preconfigured.ValDataSetIndex != imported.BooleanIndex)
                {
                    return false;
                }

                if (preconfigured.QDataSetIndexEnable
                    && preconfigured.QDataSetIndex != imported.QualityIndex)
                {
                    return false;
                }

                if (preconfigured.TDataSetIndexEnable
                    && preconfigured.TDataSetIndex != imported.TimestampIndex)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether an imported AI object matches a saved entry. When the value index is
        /// enabled, each of the Float32, Int8, Int16, Int32 and Enum collections that holds exactly
        /// one value with exactly one path index must have that index equal to ValDataSetIndex.
        /// Collections of any other shape are not compared. The enabled quality and time indices
        /// are then checked. An entry with nothing enabled matches any object.
        /// </summary>
        private bool AreEqualPathIndicesAI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValDataSetIndexEnable)
            {
                if (imported.Float32Values.Length == 1
                    && imported.Float32Values[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.Float32Values[0].PathIndices[0])
                {
                    return false;
                }

                if (imported.Int8Values.Length == 1
                    && imported.Int8Values[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.Int8Values[0].PathIndices[0])
                {
                    return false;
                }

                if (imported.Int16Values.Length == 1
                    && imported.Int16Values[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.Int16Values[0].PathIndices[0])
                {
                    return false;
                }

                if (imported.Int32Values.Length == 1
                    && imported.Int32Values[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.Int32Values[0].PathIndices[0])
                {
                    return false;
                }

                if (imported.EnumValues.Length == 1
                    && imported.EnumValues[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.EnumValues[0].PathIndices[0])
                {
                    return false;
                }
            }

            if (preconfigured.QDataSetIndexEnable
                && preconfigured.QDataSetIndex != imported.QualityIndex)
            {
                return false;
            }

            if (preconfigured.TDataSetIndexEnable
                && preconfigured.TDataSetIndex != imported.TimestampIndex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the selected GOOSE's addressing into the device and then maps the inputs; a GOOSE
        /// must be selected when this runs.
        /// </summary>
        private void Finish()
        {
            _gooseDevice.Ied = _importer.SelectedGoose.IedName;

            _gooseDevice.Ld = _importer.SelectedGoose.LogicDeviceName;

            _gooseDevice.GoCBName = _importer.SelectedGoose.Name;

            _gooseDevice.DataSet = _importer.SelectedGoose.DatasetPath;

            _gooseDevice.GoID = _importer.SelectedGoose.Identifier;

            _gooseDevice.ConfRev = _importer.SelectedGoose.ConfRev;

            // A missing MAC address is stored as an empty string instead of null.
            _gooseDevice.DstAddressAddr.MACstring = _importer.SelectedGoose.MacAddress == null ? "" : _importer.SelectedGoose.MacAddress;

            // The VLAN id, APPID and priority are narrowed by casts, which in the default
            // unchecked context keep only the low bits of larger values.
            _gooseDevice.DstAddressVLAN = (ushort) _importer.SelectedGoose.VlanId;

            _gooseDevice.DstAddressAPPID = (ushort) _importer.SelectedGoose.AppId;

            _gooseDevice.DstAddressPriority = (byte) _importer.SelectedGoose.VlanPriority;

            ApplyParameters();
        }

        /// <summary>
        /// Rebuilds the DI and AI candidate lists from the selected GOOSE's FCDA groups. With no
        /// selection both lists are left empty.
        /// </summary>
        private void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();

            _importer.ObjectsAI.Clear();

            if (_importer.SelectedGoose != null)
            {
                foreach (var item in _importer.SelectedGoose?.FcdaGroups)
                {
                    var type = Iec61850MappingParameterTypeEnum.DI;

                    // Any group that has digital values becomes a DI candidate.
                    if (item.DigitalValues.Length > 0)
                    {
                        _importer.ObjectsDI.Add(new Iec61850MappingParameter(_importer, type, item));
                    }

                    type = Iec61850MappingParameterTypeEnum.AI;

                    // A group becomes an AI candidate only if it has an analog value addressed by
                    // a single path index and it is not a structure (ObjectIndex below 0). One
                    // group can therefore be in both lists.
                    if (item.AnalogValues.Count(x => x.PathIndices.Length == 1) > 0
                        && item.ObjectIndex < 0)
                    {
                        _importer.ObjectsAI.Add(new Iec61850MappingParameter(_importer, type, item));
                    }
                }
            }
        }

        /// <summary>
        /// Restores the saved mapping, but only when the selected GOOSE matches the importer's
        /// configured one. Each saved entry marks its slot Set even if no object matches, and the
        /// first matching object in list order is bound to the slot.
        /// </summary>
        private void UpdatePreconfiguredParameters()
        {
            if (_importer.AreEqualGoose(_importer.SelectedGoose))
            {
                for (int i = 0; i < _importer.ListPreconfiguredDI.Count; i++)
                {
                    // Saved entry i goes to slot i + 2, so with the slots from InitImporter entry
                    // 0 lands on "ТС 03", and more than MaxCount - 2 entries would index past the
                    // list.
                    var input = _importer.ListDI[i + 2];

                    var preconfigured = _importer.ListPreconfiguredDI[i];

                    input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsDI)
                    {
                        if (AreEqualPathIndicesDI(item.DataObject, preconfigured))
                        {
                            input.DataObject = item.DataObject;

                            // The link is stored on both sides so the assignment page shows the
                            // object as bound to this slot.
                            item.SelectedParameter = input;

                            break;
                        }
                    }
                }

                for (int i = 0; i < _importer.ListPreconfiguredAI.Count; i++)
                {
                    // The AI slots use the same i + 2 offset as the DI slots above.
                    var input = _importer.ListAI[i + 2];

                    var preconfigured = _importer.ListPreconfiguredAI[i];

                    input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (var item in _importer.ObjectsAI)
                    {
                        if (AreEqualPathIndicesAI(item.DataObject, preconfigured))
                        {
                            input.DataObject = item.DataObject;

                            item.SelectedParameter = input;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the Set slots, in list order, into device parameters. NumTs and NumTi become the
        /// counts of Set DI and AI slots, and the i-th Set slot fills the i-th device parameter of
        /// type Ts or Ti. The device must therefore hold at least that many parameters of each
        /// type, or the indexing throws.
        /// </summary>
        private void ApplyParameters()
        {
            var inputsDi = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();

            var inputsAi = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();

            // DI
            _gooseDevice.NumTs = (ushort)inputsDi.Count;

            var parametersDi = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < _gooseDevice.NumTs; i++)
            {
                var input = inputsDi[i];

                var di = parametersDi[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(di);
                }
                else
                {
                    // SPS/SPC without a structure index gets separate value, quality and time
                    // indices; with a structure index it is stored as one structure with the SPS
                    // external id.
                    if (input.DataObject.Cdc == "SPS" || input.DataObject.Cdc == "SPC")
                    {
                        if (input.DataObject.ObjectIndex == -1)
                        {
                            ApplyParameter_Sqt(input, di);
                        }
                        else
                        {
                            ApplyParameter_Stuct(IdExternalParameter.idExtDi_SPS, input, di);
                        }
                    }
                    else if (input.DataObject.Cdc == "DPS" || input.DataObject.Cdc == "DPC")
                    {
                        // DPS/DPC is written only as a structure; without a structure index the
                        // parameter is cleared.
                        if (input.DataObject.ObjectIndex == -1)
                        {
                            ApplyParameter_Empty(di);
                        }
                        else
                        {
                            ApplyParameter_Stuct(IdExternalParameter.idExtDi_DPC, input, di);
                        }
                    }
                    else if (input.DataObject.BooleanIndex != -1)
                    {
                        ApplyParameter_Sqt(input, di);
                    }
                }
            }

            //TI
            _gooseDevice.NumTi = (ushort)inputsAi.Count;

            var parametersAI = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < _gooseDevice.NumTi; i++)
            {
                var input = inputsAi[i];

                var di = parametersAI[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(di);
                }
                else
                {
                    // A single Float32 value is written first. If the object also has a single
                    // integer, enum or INT64 value, ApplyParameter_Iqt runs next and overwrites Id
                    // and the value index.
                    if (input.DataObject.Float32Values.Length == 1)
                    {
                        ApplyParameter_Fqt(input, di);
                    }

                    if (input.DataObject.Int8Values.Length == 1
                        || input.DataObject.Int16Values.Length == 1
                        || input.DataObject.Int32Values.Length == 1
                        || input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1
                        || input.DataObject.EnumValues.Length == 1)
                    {
                        ApplyParameter_Iqt(input, di);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the parameter as a whole-structure reference with the external id whose EnumIndex
        /// equals the given id's byte value. The value, quality and time fields are left as they
        /// were.
        /// </summary>
        private void ApplyParameter_Stuct(IdExternalParameter id, Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            //Id
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == (byte)id);

            //Struct
            di.ObjectPath = input.ObjectPath;

            di.StructureDataSetIndexEnable = true;

            // The cast to byte keeps only the low 8 bits of the index.
            di.StructureDataSetIndex = (byte)input.DataObject.ObjectIndex;
        }

        /// <summary>
        /// Maps a Boolean value with optional quality and time using the external id with EnumIndex
        /// 0. Each index that is -1 becomes disabled, with 0xFF as its index and an empty path.
        /// Example: BooleanIndex 2, QualityIndex -1 and TimestampIndex 4 give value 2, quality 0xFF
        /// disabled and time 4.
        /// </summary>
        private void ApplyParameter_Sqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            //Id
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 0);

            //Struct
            di.StructureDataSetIndexEnable = false;

            di.StructureDataSetIndex = ParameterNotSet;

            //Value
            di.StValDataSetIndexEnable = input.DataObject.BooleanIndex != -1;

            di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)input.DataObject.BooleanIndex : ParameterNotSet;

            di.ValuePath = di.StValDataSetIndexEnable ? input.BooleanPath : string.Empty;

            //Quality
            di.qDataSetIndexEnable = input.DataObject.QualityIndex != -1;

            di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;

            di.QualityPath = di.qDataSetIndexEnable ? input.QualityPath : string.Empty;

            //Time
            di.tDataSetIndexEnable = input.DataObject.TimestampIndex != -1;

            di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;

            di.TimePath = di.tDataSetIndexEnable ? input.TimePath : string.Empty;
        }

        /// <summary>
        /// Maps a single Float32 value using the external id with EnumIndex 3 and the value's first
        /// path index. Quality and time follow the same -1 rule as ApplyParameter_Sqt, but no paths
        /// are written.
        /// </summary>
        private void ApplyParameter_Fqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 3);

            di.StructureDataSetIndexEnable = false;

            di.StructureDataSetIndex = ParameterNotSet;

            di.StValDataSetIndexEnable = input.DataObject.Float32Values.Length == 1;

            di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)input.DataObject.Float32Values[0].PathIndices[0] : ParameterNotSet;

            //Quality
            di.qDataSetIndexEnable = input.DataObject.QualityIndex != -1;

            di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;

            //Time
            di.tDataSetIndexEnable = input.DataObject.TimestampIndex != -1;

            di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
        }

        /// <summary>
        /// Picks the value source from the first single-entry collection in the order Int8, Int16,
        /// Int32, Enum. If there is none, it falls back to the Index of the only INT64 item. If no
        /// source is found the index stays -1 and the parameter is not changed. Example: empty
        /// Int8Values and one Int16 value with PathIndices [7] give a value index of 7 with
        /// external id EnumIndex 4.
        /// </summary>
        private void ApplyParameter_Iqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            var values = input.DataObject.Int8Values.Length == 1 ? input.DataObject.Int8Values[0] : null;

            if (values == null)
            {
                values = input.DataObject.Int16Values.Length == 1 ? input.DataObject.Int16Values[0] : values;
            }

            if (values == null)
            {
                values = input.DataObject.Int32Values.Length == 1 ? input.DataObject.Int32Values[0] : values;
            }

            if (values == null)
            {
                values = input.DataObject.EnumValues.Length == 1 ? input.DataObject.EnumValues[0] : values;
            }

            var index = values == null ? -1 : (byte)values.PathIndices[0];

            if (values == null)
            {
                index = input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ? input.DataObject.Items.First(x => x.DataAttributeType == "INT64").Index : -1;
            }

            if (index >= 0)
            {
                di.Id = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 4);

                di.StructureDataSetIndexEnable = false;

                di.StructureDataSetIndex = ParameterNotSet;

                di.StValDataSetIndexEnable = true;

                di.StValDataSetIndex = di.StValDataSetIndexEnable ? (byte)index : ParameterNotSet;

                //Quality
                di.qDataSetIndexEnable = input.DataObject.QualityIndex != -1;

                di.qDataSetIndex = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;

                //Time
                di.tDataSetIndexEnable = input.DataObject.TimestampIndex != -1;

                di.tDataSetIndex = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            }
        }

        /// <summary>
        /// Disables all four indices and sets them to 0xFF; Id and the paths keep their previous
        /// values.
        /// </summary>
        private void ApplyParameter_Empty(GooseSubscriberParameterAddress di)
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
        /// Frees nothing, and the importer event handlers attached in InitImporter stay attached.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
