/*
 * Runs a wizard that reads GOOSE control blocks from an IEC 61850 configuration file and writes
 * the chosen block and its data-set mappings back into a GooseDevice. The constructor seeds a
 * shared Iec61850FileImporter from the device, then builds four wizard pages on that same importer
 * and a dialog around them. The importer's events drive the flow: file load and block selection
 * rebuild the candidate DI and AI objects, the start of assignment restores earlier mappings, and
 * finish copies the block settings and the mapped dataset indices into the device. ApplyParameters
 * pairs the inputs marked Set, in list order, with the device's Ts and Ti parameters.
 */
#region extern
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Import;

#endregion extern

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Wizard view model; construct it with the device to edit, then call ShowDialog.
    /// </summary>
    public class Iec61850GooseSubscriberWizard : NotifyPropertyChanged
    {
        #region Define

        /// <summary>
        /// Marks a dataset index that the imported data object does not have; every comparison
        /// against imported indices uses it.
        /// </summary>
        const int IndexNotSet = -1;
        /// <summary>
        /// Written into a device's byte index fields whenever the matching Enable flag is false.
        /// </summary>
        const byte ParameterNotSet = 0xFF;
        /// <summary>
        /// Number of placeholder DI and AI inputs created in the importer, numbered 01 to 64.
        /// </summary>
        const int MaxCount = 64;

        #endregion Define

        #region Fields

        WizardDialog _dialog;

        WizardPageNavigator _pageNavigator;

        /// <summary>
        /// Shared by every page and by this class; all wizard state travels through it.
        /// </summary>
        Iec61850FileImporter _importer;

        GooseDevice _gooseDevice;

        /// <summary>
        /// Pages are added in the constructor in this order: file import, control block selection,
        /// DI assignment, AI assignment.
        /// </summary>
        List<WizardPageControl> _controls;

        Iec61850SelectedControlBlockPage _selectedGoose;

        Iec61850AssignPage _assignPageDI;
        Iec61850AssignPage _assignPageAI;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Raises a change notification on every set, even when the same device is assigned again.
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

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The import options turn on every listed data type and the quality and timestamp
        /// attributes, so that both digital and analog objects with their q and t indices can be
        /// offered.
        /// </summary>
        public Iec61850GooseSubscriberWizard(GooseDevice _device)
        {
            gooseDevice = _device;
            SclImporterOptions options = new SclImporterOptions
            {
                IncludeSpsCdc            = true,
                IncludeSpcCdc            = true,
                IncludeDpsCdc            = true,
                IncludeDpcCdc            = true,
                IncludeBoolean           = true,
                IncludeDbpos             = true,
                IncludeEnum              = true,
                IncludeInt8              = true,
                IncludeInt16             = true,
                IncludeInt32             = true,
                IncludeFloat32           = true,
                IncludeQuality           = true,
                IncludeTimestamp         = true,
                LoadGoose                = true,
                MustContainValue         = true,
                StructContents           = true
            };

            _importer = new Iec61850FileImporter(Iec61850FileImporterType.goose)
            {
                SclOptions = options
            };

            _selectedGoose = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.GOOSE);

            _assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);
            _assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);

            _controls = new List<WizardPageControl>();
            _controls.Add(new Iec61850FileImportPage(_importer));
            _controls.Add(_selectedGoose);
            _controls.Add(_assignPageDI);
            _controls.Add(_assignPageAI);

            _pageNavigator = new WizardPageNavigator(_controls);

            _dialog = new WizardDialog(_pageNavigator)
            {
                Title = Localization.GooseSubscribeWizard,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            // InitImporter must run first, because it hooks the events and fills ListDI and
            // ListAI; the two calls after it only rebuild the preconfigured lists from the
            // device's current DI and AI parameters.
            InitImporter();
            // The explicit cast throws InvalidCastException if an element of ParametersDI is not a
            // GooseSubscriberParameterAddress.
            InitPredConfiguredParameters(gooseDevice.ParametersDI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredDI);
            InitPredConfiguredParameters(gooseDevice.ParametersAI.Select(x => (GooseSubscriberParameterAddress)x).ToList(), _importer.ListPreconfiguredAI);
        }

        #endregion Constructor

        #region Методы

        /// <summary>
        /// Copies the device's current block identity and destination address into the importer,
        /// then creates 64 unused DI and 64 unused AI inputs, named with a two-digit number such as
        /// 01 and 64.
        /// </summary>
        private void InitImporter()
        {
            _importer.IedName      = _gooseDevice.Ied;
            _importer.LogicDeviceName = _gooseDevice.Ld;
            _importer.CbName       = _gooseDevice.GoCBName;
            _importer.DatasetPath  = _gooseDevice.DataSet;
            _importer.Identifier   = _gooseDevice.GoID;
            _importer.ConfRev      = _gooseDevice.ConfRev;
            _importer.GooseMacAddress = _gooseDevice.DstAddressAddr.MACstring;
            _importer.GooseVlanId     = _gooseDevice.DstAddressVLAN;
            _importer.GooseAppId      = _gooseDevice.DstAddressAPPID;
            _importer.GooseVlanPriority = _gooseDevice.DstAddressPriority;

            for (int i = 0; i < MaxCount; i++)
            {
                _importer.ListDI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТС " + (i + 1).ToString().PadLeft(2, '0') });
                _importer.ListAI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТИ " + (i + 1).ToString().PadLeft(2, '0') });
            }

            // Each importer event is routed to one handler here; the handlers are the only places
            // where the data objects, the restored mappings and the final device values are
            // changed.
            _importer.FileImportEvent += (o, e) =>
            {
                FileImport();
            };

            _importer.SelectedControlBlockEvent += (o, e) =>
            {
                SelectedControlBlock();
            };

            _importer.StartAssignedEvent += (o, e) =>
            {
                StartAssigned();
            };

            _importer.FinishEvent += (o, e) =>
            {
                Finish();
            }; 
        }

        /// <summary>
        /// Replaces the contents of Inputs with one Set entry per device parameter, copying only
        /// the four enable flags and dataset indices; no data object is attached, so these entries
        /// serve only as patterns for UpdatePreconfiguredParameters.
        /// </summary>
        private void InitPredConfiguredParameters(List<GooseSubscriberParameterAddress> Parameters, List<Iec61850InputParameterProxy> Inputs)
        {
            Inputs.Clear();

            for (int i = 0; i < Parameters.Count; i++)
            {
                Iec61850InputParameterProxy input = new Iec61850InputParameterProxy();
                input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                GooseSubscriberParameterAddress p = Parameters[i];

                input.StructureDataSetIndexEnable = p.StructureDataSetIndexEnable;
                input.StructureDataSetIndex       = p.StructureDataSetIndex;
                input.ValDataSetIndexEnable    = p.StValDataSetIndexEnable;
                input.ValDataSetIndex          = p.StValDataSetIndex;
                input.QDataSetIndexEnable      = p.qDataSetIndexEnable;
                input.QDataSetIndex            = p.qDataSetIndex;
                input.TDataSetIndexEnable      = p.tDataSetIndexEnable;
                input.TDataSetIndex            = p.tDataSetIndex;

                Inputs.Add(input);
            }
        }

        /// <summary>
        /// The dialog is modal and owned by the application's main window. Returns true only when
        /// DialogResult is true; a null or false result gives false.
        /// </summary>
        public bool ShowDialog()
        {
            _dialog.Owner = Application.Current.MainWindow;
            _dialog.ShowDialog();

            if (_dialog.DialogResult.HasValue)
            {
                if (_dialog.DialogResult.Value == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null Gooses list makes the null-conditional comparison false, so the notice is set
        /// only for a list that exists and is empty.
        /// </summary>
        private void FileImport()
        {
            if (_importer.Gooses?.Count == 0)
            {
                _importer.Notify = "GOOSE not found!";   
            }

            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        private void SelectedControlBlock()
        {
            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Earlier mappings are restored only after the importer has pruned its items and only
        /// while a block is selected.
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
        /// Tells whether an imported group sits at the dataset positions stored for a DI. With
        /// neither the structure nor the value index enabled it never matches, even if q or t are
        /// enabled. With the structure index enabled only ObjectIndex is compared. Otherwise each
        /// enabled value, q and t index must equal the group's index: stored value 4 and q 5
        /// against imported BooleanIndex 4 and QualityIndex 6 gives false.
        /// </summary>
        private bool AreEqualPathIndicesDI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if ((preconfigured.StructureDataSetIndexEnable == false) &&
                (preconfigured.ValDataSetIndexEnable       == false))
            {
                return false;
            }

            if (preconfigured.StructureDataSetIndexEnable == true)
            {
                if (preconfigured.StructureDataSetIndex != imported.ObjectIndex)
                {
                    return false;
                }
            }
            else
            {
                if (preconfigured.ValDataSetIndexEnable == true)
                {
                    if (preconfigured.ValDataSetIndex != imported.BooleanIndex)
                    {
                        return false;
                    }
                }

                if (preconfigured.QDataSetIndexEnable == true)
                {
                    if (preconfigured.QDataSetIndex != imported.QualityIndex)
                    {
                        return false;
                    }
                }

                if (preconfigured.TDataSetIndexEnable == true)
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
        /// Matches an imported group against a stored AI. The stored value index is compared with a
        /// typed array only when that array holds exactly one value with exactly one path index; if
        /// no array qualifies, the value index is not checked. Unlike the DI check, a stored entry
        /// with nothing enabled matches any group.
        /// </summary>
        private bool AreEqualPathIndicesAI(FcdaGroup imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValDataSetIndexEnable == true)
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
                    &&  imported.EnumValues[0].PathIndices.Length == 1
                    && preconfigured.ValDataSetIndex != imported.EnumValues[0].PathIndices[0])
                {
                    return false;
                }
            }

            if (preconfigured.QDataSetIndexEnable == true)
            {
                if (preconfigured.QDataSetIndex != imported.QualityIndex)
                {
                    return false;
                }
            }

            if (preconfigured.TDataSetIndexEnable == true)
            {
                if (preconfigured.TDataSetIndex != imported.TimestampIndex)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the selected block back into the device; a null MAC address becomes an empty
        /// string. The casts to ushort and byte keep only the low bits of larger values in an
        /// unchecked context. The mapped parameters are written last.
        /// </summary>
        private void Finish()
        {
            _gooseDevice.Ied      = _importer.SelectedGoose.IedName;
            _gooseDevice.Ld       = _importer.SelectedGoose.LogicDeviceName;
            _gooseDevice.GoCBName = _importer.SelectedGoose.Name;
            _gooseDevice.DataSet  = _importer.SelectedGoose.DatasetPath;
            _gooseDevice.GoID     = _importer.SelectedGoose.Identifier;
            _gooseDevice.ConfRev  = _importer.SelectedGoose.ConfRev;
            _gooseDevice.DstAddressAddr.MACstring = _importer.SelectedGoose.MacAddress == null ? "" : _importer.SelectedGoose.MacAddress;
            _gooseDevice.DstAddressVLAN           = (ushort)_importer.SelectedGoose.VlanId;
            _gooseDevice.DstAddressAPPID          = (ushort)_importer.SelectedGoose.AppId;
            _gooseDevice.DstAddressPriority       = (byte)_importer.SelectedGoose.VlanPriority;

            ApplyParameters();
        }

        /// <summary>
        /// Rebuilds the candidate lists for the two assignment pages from the selected block. With
        /// no block selected both lists stay empty.
        /// </summary>
        private void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();
            _importer.ObjectsAI.Clear();

            if (_importer.SelectedGoose != null)
            {
                foreach (FcdaGroup item in _importer.SelectedGoose?.FcdaGroups)
                {
                    Iec61850MappingParameterTypeEnum type = Iec61850MappingParameterTypeEnum.DI;

                    // A group with any digital value becomes a DI candidate; the same group can
                    // also become an AI candidate below.
                    if (item.DigitalValues.Length > 0)
                    {
                        _importer.ObjectsDI.Add(new Iec61850MappingParameter(_importer, type, item));
                    }

                    type = Iec61850MappingParameterTypeEnum.AI;

                    // AI candidates need at least one analog value with a single path index and no
                    // structure index (ObjectIndex below zero), so whole structures are offered
                    // only as DI.
                    if ((item.AnalogValues.Count(x => x.PathIndices.Length == 1)) > 0
                     && (item.ObjectIndex < 0))
                    {
                        _importer.ObjectsAI.Add(new Iec61850MappingParameter(_importer, type, item));
                    }
                }
            }
        }

        /// <summary>
        /// Restores the device's earlier mappings, but only when AreEqualGoose returns true for the
        /// selected block. Stored entry i goes to input slot i + 2, so the first stored DI goes to
        /// ListDI[2], named 03. The slot is marked Set even when no candidate matches, in which
        /// case its DataObject is left as it was. The first matching candidate wins, and the link
        /// is recorded on both sides.
        /// </summary>
        private void UpdatePreconfiguredParameters()
        {
            if (_importer.AreEqualGoose(_importer.SelectedGoose))
            {
                for (int i = 0; i < _importer.ListPreconfiguredDI.Count; i++)
                {
                    Iec61850InputParameterProxy input     = _importer.ListDI[i + 2];
                    Iec61850InputParameterProxy predinput = _importer.ListPreconfiguredDI[i];
                    input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (Iec61850MappingParameter item in _importer.ObjectsDI)
                    {
                        if (AreEqualPathIndicesDI(item.DataObject, predinput))
                        {
                            input.DataObject      = item.DataObject;
                            item.SelectedParameter = input;
                            break;
                        }
                    }
                }

                for (int i = 0; i < _importer.ListPreconfiguredAI.Count; i++)
                {
                    Iec61850InputParameterProxy input     = _importer.ListAI[i + 2];
                    Iec61850InputParameterProxy predinput = _importer.ListPreconfiguredAI[i];
                    input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                    foreach (Iec61850MappingParameter item in _importer.ObjectsAI)
                    {
                        if (AreEqualPathIndicesAI(item.DataObject, predinput))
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
        /// Collects the inputs marked Set, in list order, and sets NumTs and NumTi to their counts.
        /// Each device parameter list is read only after the count is assigned, and the i-th Set
        /// input is written into the i-th Ts or Ti parameter.
        /// </summary>
        private void ApplyParameters()
        {
            List<Iec61850InputParameterProxy> dis = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();
            List<Iec61850InputParameterProxy> ais = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).ToList();

            gooseDevice.NumTs = (ushort)dis.Count;
            var gdis = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < gooseDevice.NumTs; i++)
            {
                Iec61850InputParameterProxy input = dis[i];
                GooseSubscriberParameterAddress di = gdis[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(di);
                }
                else
                {
                    // SPS or SPC without a structure index is mapped as separate value, q and t
                    // indices; with one it is mapped as a whole structure.
                    if (input.DataObject.Cdc == "SPS" || input.DataObject.Cdc == "SPC")
                    {
                        if (input.DataObject.ObjectIndex == IndexNotSet)
                        {
                            ApplyParameter_Sqt(input, di);
                        }
                        else
                        {
                            ApplyParameter_Stuct(Model.IdExternalParameter.idExtDi_SPS, input, di);
                        }
                    }
                    else if (input.DataObject.Cdc == "DPS" || input.DataObject.Cdc == "DPC")
                    {
                        // DPS or DPC without a structure index cannot be mapped flat, so the
                        // parameter is cleared.
                        if (input.DataObject.ObjectIndex == IndexNotSet)
                        {
                            ApplyParameter_Empty(di);
                        }
                        else
                        {
                            ApplyParameter_Stuct(Model.IdExternalParameter.idExtDi_DPC, input, di);
                        }
                    }
                    else if (input.DataObject.BooleanIndex != IndexNotSet)
                    {
                        ApplyParameter_Sqt(input, di);
                    }
                }
            }

            gooseDevice.NumTi = (ushort)ais.Count;
            var gais = gooseDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (GooseSubscriberParameterAddress)x).ToList();

            for (int i = 0; i < gooseDevice.NumTi; i++)
            {
                Iec61850InputParameterProxy input = ais[i];
                GooseSubscriberParameterAddress di = gais[i];

                if (input.DataObject == null)
                {
                    ApplyParameter_Empty(di);
                }
                else
                {
                    // The float and integer checks do not exclude each other. If a group has one
                    // float and one integer value, ApplyParameter_Iqt runs second and its values
                    // win. If neither matches, the parameter is left unchanged.
                    if (input.DataObject.Float32Values.Length == 1)
                    {
                        ApplyParameter_Fqt(input, di);
                    }

                    if (input.DataObject.Int8Values.Length == 1 ||
                        input.DataObject.Int16Values.Length == 1 ||
                        input.DataObject.Int32Values.Length == 1 ||
                        input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ||
                        input.DataObject.EnumValues.Length == 1)
                    {
                        ApplyParameter_Iqt(input, di);
                    }
                }
            }
        }

        /// <summary>
        /// Points the parameter at a whole structure by its ObjectIndex and sets Id to the entry
        /// whose EnumIndex equals id, or to the default if none matches. The value, q and t fields
        /// are left as they were.
        /// </summary>
        private void ApplyParameter_Stuct(Model.IdExternalParameter id, Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id                              = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == (byte)id);
            di.ObjectPath                      = input.ObjectPath;
            di.StructureDataSetIndexEnable        = true;
            di.StructureDataSetIndex              = (byte)input.DataObject.ObjectIndex;
        }

        /// <summary>
        /// Maps a flat boolean with Id from the entry with EnumIndex 0. Each of value, q and t is
        /// enabled only when its imported index is not -1, and then takes that index and its path.
        /// A missing one gets 0xFF and an empty path: BooleanIndex 2 and QualityIndex -1 give value
        /// index 2 and q disabled with 0xFF.
        /// </summary>
        private void ApplyParameter_Sqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id                              = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 0);
            di.StructureDataSetIndexEnable        = false;
            di.StructureDataSetIndex              = ParameterNotSet;
            di.StValDataSetIndexEnable      = input.DataObject.BooleanIndex != IndexNotSet;
            di.StValDataSetIndex            = di.StValDataSetIndexEnable ? (byte)input.DataObject.BooleanIndex : ParameterNotSet;
            di.ValuePath                       = di.StValDataSetIndexEnable ? input.BooleanPath : string.Empty;
            di.qDataSetIndexEnable          = input.DataObject.QualityIndex != IndexNotSet;
            di.qDataSetIndex                = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
            di.QualityPath                     = di.qDataSetIndexEnable ? input.QualityPath : string.Empty;
            di.tDataSetIndexEnable          = input.DataObject.TimestampIndex != IndexNotSet;
            di.tDataSetIndex                = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            di.TimePath                        = di.tDataSetIndexEnable ? input.TimePath : string.Empty;
        }

        /// <summary>
        /// Maps a single float with Id from the entry with EnumIndex 3. The value index is the
        /// first path index of the one float value. Unlike ApplyParameter_Sqt, no path strings are
        /// written.
        /// </summary>
        private void ApplyParameter_Fqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            di.Id                              = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 3);
            di.StructureDataSetIndexEnable        = false;
            di.StructureDataSetIndex              = ParameterNotSet;
            di.StValDataSetIndexEnable      = (input.DataObject.Float32Values.Length == 1);
            di.StValDataSetIndex            = di.StValDataSetIndexEnable ? (byte)input.DataObject.Float32Values[0].PathIndices[0] : ParameterNotSet;
            di.qDataSetIndexEnable          = input.DataObject.QualityIndex != IndexNotSet;
            di.qDataSetIndex                = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
            di.tDataSetIndexEnable          = input.DataObject.TimestampIndex != IndexNotSet;
            di.tDataSetIndex                = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
        }

        /// <summary>
        /// Picks the integer value in the order Int8, Int16, Int32, Enum, using the first array
        /// that holds exactly one value. Only if none qualifies is a lone INT64 item used, by its
        /// Index. For example, one Int16 value at path index 5 gives value index 5. If nothing is
        /// found the index stays -1 and the parameter is not changed.
        /// </summary>
        private void ApplyParameter_Iqt(Iec61850InputParameterProxy input, GooseSubscriberParameterAddress di)
        {
            BasicValue intValue = input.DataObject.Int8Values.Length == 1 ? input.DataObject.Int8Values[0] : null;
            if (intValue == null) intValue = input.DataObject.Int16Values.Length == 1 ? input.DataObject.Int16Values[0] : intValue;
            if (intValue == null) intValue = input.DataObject.Int32Values.Length == 1 ? input.DataObject.Int32Values[0] : intValue;
            if (intValue == null) intValue = input.DataObject.EnumValues.Length == 1 ? input.DataObject.EnumValues[0] : intValue;
            // The path index is truncated to a byte before it widens back to int, so it is never
            // negative here.
            int intIndex = intValue != null ? (byte)intValue.PathIndices[0] : IndexNotSet;
            if (intValue == null) intIndex = input.DataObject.Items.Count(x => x.DataAttributeType == "INT64") == 1 ? input.DataObject.Items.First(x => x.DataAttributeType == "INT64").Index : IndexNotSet;

            if (intIndex >= 0)
            {
                // The Id comes from the entry with EnumIndex 4. Because intIndex is at least zero
                // here, the value index is always enabled.
                di.Id                              = di.ListIdExternalParametes.FirstOrDefault(x => x.EnumIndex == 4);
                di.StructureDataSetIndexEnable        = false;
                di.StructureDataSetIndex              = ParameterNotSet;
                di.StValDataSetIndexEnable      = true;
                di.StValDataSetIndex            = di.StValDataSetIndexEnable ? (byte)intIndex : ParameterNotSet;
                di.qDataSetIndexEnable          = input.DataObject.QualityIndex != IndexNotSet;
                di.qDataSetIndex                = di.qDataSetIndexEnable ? (byte)input.DataObject.QualityIndex : ParameterNotSet;
                di.tDataSetIndexEnable          = input.DataObject.TimestampIndex != IndexNotSet;
                di.tDataSetIndex                = di.tDataSetIndexEnable ? (byte)input.DataObject.TimestampIndex : ParameterNotSet;
            }
        }

        /// <summary>
        /// Disables all four dataset indices and sets each to 0xFF; Id and the path strings are
        /// left as they were.
        /// </summary>
        private void ApplyParameter_Empty(GooseSubscriberParameterAddress di)
        {
            di.StructureDataSetIndexEnable        = false;
            di.StructureDataSetIndex              = ParameterNotSet;
            di.StValDataSetIndexEnable      = false;
            di.StValDataSetIndex            = ParameterNotSet;
            di.qDataSetIndexEnable          = false;
            di.qDataSetIndex                = ParameterNotSet;
            di.tDataSetIndexEnable          = false;
            di.tDataSetIndex                = ParameterNotSet;
        }

        /// <summary>
        /// Has no body, so calling it has no effect.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion Методы
    }
}
