/*
 * Runs a wizard dialog that subscribes a device to IEC 61850 MMS reports and maps report values
 * and controls onto the device's numbered input and output slots. It seeds one shared file
 * importer with the device's current reports and stored mappings. It builds five pages that all
 * work on that importer, and the importer's events call back into FileImport,
 * SelectedControlBlock, StartAssigned and Finish. Imported data objects are rebuilt into DI, AI
 * and DO candidate lists, and stored mappings are re-matched against them, by report and path
 * indices or by control identity. Finish writes the chosen IED address, reports and matched slots
 * back to the device.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using PeldeZa.Encs.Common;
    using PeldeZa.Properties;
    using Localization = PeldeZa.Properties.Localization;
    using EnsCommon;
    using Es.Devices.Common.Protocols.Iec61850.Import;

    /// <summary>
    /// Holds the dialog, navigator, importer and page objects for one wizard run. The constructor
    /// creates a fresh importer, so each instance starts from the device's stored state, not from
    /// an earlier run.
    /// </summary>
    public class Iec61850MmsReportWizard : NotifyPropertyChanged
    {
        private const int IndexNotSet = -1;

        private const byte ParameterNotSet = 255;

        private WizardDialog _dialog;

        private WizardPageNavigator _pageNavigator;

        private Iec61850FileImporter _importer;

        /// <summary>
        /// Passed to every ClientReportClass created in Finish and used to read the report limit in
        /// the constructor.
        /// </summary>
        protected Encs3mEXViewModel _viewModel;

        private Iec61850Device _mmsDevice;

        /// <summary>
        /// Page order in this list is the order handed to the navigator: file import, report
        /// selection, then DI, AI and DO assignment.
        /// </summary>
        private List<WizardPageControl> _controls;

        private Iec61850SelectedControlBlockPage _selectedReport;

        private Iec61850AssignPage _assignPageDI;

        private Iec61850AssignPage _assignPageAI;

        private Iec61850AssignPage _assignPageDO;

        /// <summary>
        /// Raises a change notification on every assignment, even when the same device is set
        /// again.
        /// </summary>
        public Iec61850Device mmsDevice
        {
            get
            {
                return _mmsDevice;
            }
            set
            {
                _mmsDevice = value;
                OnPropertyChanged("mmsDevice");
            }

        }

        /// <summary>
        /// Builds the importer, its options and the pages, then loads existing state. InitImporter
        /// must run before the three preconfigured loaders, because they write into the DI, AI and
        /// DO slot lists that InitImporter fills.
        /// </summary>
        public Iec61850MmsReportWizard(Encs3mEXViewModel viewModel, Iec61850Device device)
        {
            _viewModel = viewModel;
            mmsDevice = device;
            var sclOptions = new Es.Devices.Common.Protocols.Iec61850.Import.SclImporterOptions()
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
                LoadReports = true,
                LoadControls = true,
                MustContainValue = true,
                StructContents = true
            };
            _importer = new Iec61850FileImporter(Iec61850FileImporterType.mms)
            {
                SclOptions = sclOptions
            };
            // The report limit comes from the device features of this view model, so it is fixed
            // for the wizard's lifetime.
            _importer.MaxReportCount = Encs3mEXFeatures.Device_Mms_ReportsMaxCount(viewModel);
            _selectedReport = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.REPORT);

            _assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);
            _assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);
            _assignPageDO = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DO);

            _controls = new List<WizardPageControl>();
            _controls.Add(new Iec61850FileImportPage(_importer));
            _controls.Add(_selectedReport);
            _controls.Add(_assignPageDI);
            _controls.Add(_assignPageAI);
            _controls.Add(_assignPageDO);
            _pageNavigator = new WizardPageNavigator(_controls);
            _dialog = new WizardDialog(_pageNavigator)
            {
                Title = Localization.ReportSubscribeWizard,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            // Event handlers are attached inside InitImporter, after all pages exist.
            InitImporter();
            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.DI);
            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.AI);
            InitPredConfiguredParametersDO();
        }

        /// <summary>
        /// Copies each of the device's client reports into the importer's report settings, keeping
        /// their order. The list position of a setting is what a stored parameter's ReportIndex
        /// refers to when it is matched later. It then creates MaxCount unused slots in each of the
        /// DI, AI and DO lists and hooks the four importer events to this wizard's handlers.
        /// </summary>
        private void InitImporter()
        {
            // Cleared first so the settings list mirrors exactly the device's current reports.
            _importer.ReportsSettings.Clear();
            foreach (global::PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.ClientReportClass report in _mmsDevice.Client.Reports)
            {
                var ReportSettings = new Iec61850FileImporterReport();

                ReportSettings.LogicDeviceName = report.Ld;
                ReportSettings.Name = report.Name;
                ReportSettings.Identifier = report.RptID;
                ReportSettings.DatasetPath = report.DataSet;
                ReportSettings.ConfRev = report.ConfRev;
                ReportSettings.BufTm = report.BufTm;
                ReportSettings.IntgPd = report.IntgPd;

                ReportSettings.OptFlds_segmentation = report.OptFlds.segmentation;
                ReportSettings.OptFlds_conf_revision = report.OptFlds.conf_revision;
                ReportSettings.OptFlds_entryID = report.OptFlds.entryID;
                ReportSettings.OptFlds_buffer_overflow = report.OptFlds.buffer_overflow;
                ReportSettings.OptFlds_data_reference = report.OptFlds.data_reference;
                ReportSettings.OptFlds_data_set_name = report.OptFlds.data_set_name;
                ReportSettings.OptFlds_reason_for_inclusion = report.OptFlds.reason_for_inclusion;
                ReportSettings.OptFlds_report_time_stamp = report.OptFlds.report_time_stamp;
                ReportSettings.OptFlds_sequence_number = report.OptFlds.sequence_number;

                ReportSettings.TrgOps_general_interrogation = report.TrgOps.general_interrogation;
                ReportSettings.TrgOps_integrity = report.TrgOps.integrity;
                ReportSettings.TrgOps_data_update = report.TrgOps.data_update;
                ReportSettings.TrgOps_quality_change = report.TrgOps.quality_change;
                ReportSettings.TrgOps_data_change = report.TrgOps.data_change;

                _importer.ReportsSettings.Add(ReportSettings);
            }

            // Each slot is named with a type prefix and a two-digit number counted from 1; for
            // example, i = 0 gives "01" and i = 9 gives "10". The padding only widens to two
            // digits, so i = 99 gives "100".
            for (int i = 0; i < _importer.MaxCount; ++i)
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
                _importer.ListDO.Add(new Iec61850InputParameterProxy()
                {
                    Type = Iec61850InputParameterProxyTypeEnum.UnUse,
                    Name = "ТУ " + (i + 1).ToString().PadLeft(2, '0'),
                });
            }
            _importer.FileImportEvent += (o, e) =>
            {
                FileImport();
            };
            _importer.StartAssignedEvent += (o, e) =>
            {
                StartAssigned();
            };
            _importer.SelectedControlBlockEvent += (o, e) =>
            {
                SelectedControlBlock();
            };
            _importer.FinishEvent += (o, e) =>
            {
                Finish();
            };
        }

        /// <summary>
        /// Initilize 
        /// </summary>
        private void InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum type)
        {
            List<Iec61850ParameterAddress> parameters = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => mmsDevice.ParametersDI.Select(x => (Iec61850ParameterAddress)x).ToList(),
                Iec61850MappingParameterTypeEnum.AI => mmsDevice.ParametersAI.Select(x => (Iec61850ParameterAddress)x).ToList(),
                _ => mmsDevice.ParametersDI.Select(x => (Iec61850ParameterAddress)x).ToList(),
            };
            List<Iec61850InputParameterProxy> diAi = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ListDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ListAI,
                _ => _importer.ListDI,
            };
            for (int i = 0; i < parameters.Count; ++i)
            {
                // Slots 0 and 1 are never filled here, which is why the index is offset by 2
                // before the bounds check.
                if (2 + i >= diAi.Count)
                {
                    break;
                }
                var parameter = diAi[2 + i];
                var val = parameters[i];
                parameter.Type = Iec61850InputParameterProxyTypeEnum.Set;
                // Records which report setting the parameter belonged to.
                // UpdatePreconfiguredParametersReport uses this index to find the imported report
                // again.
                parameter.ReportSettingsIndex = val.ReportIndex;
                parameter.ValueNestingLevel = val.ValueNestingLevel;
                // Each nesting list is rebuilt from the stored byte indexes, so the path can later
                // be compared with an imported value's PathIndices.
                parameter.ValueNestingIndices = new List<byte>();
                foreach (var nesting in val.ValueNestingIndexes)
                {
                    parameter.ValueNestingIndices.Add(nesting.Value);
                }
                parameter.QualityNestingLevel = val.QualityNestingLevel;
                parameter.QualityNestingIndices = new List<byte>();
                foreach (var nesting in val.QualityNestingIndexes)
                {
                    parameter.QualityNestingIndices.Add(nesting.Value);
                }
                parameter.TimeNestingLevel = val.TimeNestingLevel;
                parameter.TimeNestingIndices = new List<byte>();
                foreach (var nesting in val.TimeNestingIndexes)
                {
                    parameter.TimeNestingIndices.Add(nesting.Value);
                }
            }
        }

        /// <summary>
        /// Turns the device's stored DO parameters into proxies held in ListPreconfiguredDO, not
        /// directly in the DO slots. Each proxy keeps the logical device, object name, value type
        /// text and control model index that AreEqualControl compares against imported controls.
        /// The list is cleared first, so stored entries are not added twice.
        /// </summary>
        private void InitPredConfiguredParametersDO()
        {
            var parameters = mmsDevice.ParametersDO.Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();
            _importer.ListPreconfiguredDO.Clear();
            for (int i = 0; i < parameters.Count; ++i)
            {
                var parameter = new Iec61850InputParameterProxy();
                var val = parameters[i];
                parameter.Type = Iec61850InputParameterProxyTypeEnum.Set;
                parameter.ControlLogicDeviceName = val.Ld;
                parameter.ControlName = val.Object;
                parameter.ControlValueType = val.ControlValueType.ShortDescription;
                parameter.ControlModel = val.CtlModel.Index;

                _importer.ListPreconfiguredDO.Add(parameter);
            }
        }

        /// <summary>
        /// Show dialog for wizard
        /// </summary>
        public bool ShowDialog()
        {
            _dialog.Owner = Application.Current.MainWindow;
            _dialog.ShowDialog();
            // Returns true only when the dialog ends with a true result; a null or false result
            // gives false.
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
        /// Runs after a file import. It rebuilds the candidate data objects and lets the navigator
        /// recheck which steps can be reached.
        /// </summary>
        private void FileImport()
        {
            // The null-conditional comparison is false when ReportsProxy is null, so the notice
            // appears only for an empty, non-null collection.
            if (_importer.ReportsProxy?.Count == 0)
            {
                _importer.Notify = "REPORTs not found!";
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
        /// Prepares the assignment pages. Invalid report items are removed first, and every slot
        /// marked Set is cleared. The stored mappings are then matched again, so only slots matched
        /// in this pass end up Set.
        /// </summary>
        private void StartAssigned()
        {
            _importer.ReportRemoveInvalidItems();
            UpdateInputs();
            UpdatePreconfiguredParameters();
        }

        /// <summary>
        /// Compares a slot's stored value path with an imported value's path. The stored nesting
        /// level must equal the imported path length, and each stored index must equal the index at
        /// the same position. For example, level 2 with indices [0, 3] matches the path [0, 3] but
        /// not [0, 3, 1] or [0, 4].
        /// </summary>
        private bool AreEqualPathIndices(Iec61850MappingParameterReport imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValueNestingLevel != imported.BasicValue.PathIndices.Length)
            {
                return false;
            }
            for (int i = 0; i < preconfigured.ValueNestingIndices.Count; ++i)
            {
                if (preconfigured.ValueNestingIndices[i] != imported.BasicValue.PathIndices[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A stored control matches only when four things agree: the IED name joined to the logical
        /// device name equals the stored logical device, and the data object name, the value type
        /// text and the control model order are all the same.
        /// </summary>
        private bool AreEqualControl(Iec61850MappingParameterControl imported, Iec61850InputParameterProxy preconfigured)
        {
            return imported.ControlObject.IedName + imported.ControlObject.LogicDeviceName == preconfigured.ControlLogicDeviceName &&
                   imported.DataObjectName == preconfigured.ControlName &&
                   imported.ControlObject.ValueType == preconfigured.ControlValueType &&
                   imported.ControlObject.ModelOrder == preconfigured.ControlModel;
        }

        /// <summary>
        /// Copies an imported report onto a device report. The logical device is the IED name
        /// joined directly to the LD name, and the dataset is that same prefix, a slash and the
        /// dataset path; IED "IED1", LD "LD0" and path "LLN0$DS1" give "IED1LD0/LLN0$DS1". Indexed
        /// reports get their instance format appended to the name.
        /// </summary>
        private void ApplyReport(global::PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.ClientReportClass report, Iec61850FileImporterReportProxy reportProxy)
        {
            report.Ld = reportProxy.Report.IedName + reportProxy.Report.LogicDeviceName;
            report.Name = !reportProxy.Report.IsIndexed ? reportProxy.Report.NamePath : reportProxy.Report.NamePath + reportProxy.GetInstanceFormat();
            report.RptID = reportProxy.Report.Identifier;
            report.DataSet = reportProxy.Report.IedName + reportProxy.Report.LogicDeviceName + "/" + reportProxy.Report.DatasetPath;
            report.ConfRev = reportProxy.Report.ConfRev;
            report.BufTm = reportProxy.Report.BufTm;
            report.IntgPd = reportProxy.Report.IntgPd;

            report.OptFlds.sequence_number = reportProxy.Report.OptFlds.SequenceNumber;
            report.OptFlds.report_time_stamp = reportProxy.Report.OptFlds.TimeStamp;
            report.OptFlds.reason_for_inclusion = reportProxy.Report.OptFlds.InclusionReason;
            report.OptFlds.data_set_name = reportProxy.Report.OptFlds.DatasetName;
            report.OptFlds.data_reference = reportProxy.Report.OptFlds.DataReference;
            report.OptFlds.buffer_overflow = reportProxy.Report.OptFlds.BufferOverflow;
            report.OptFlds.entryID = reportProxy.Report.OptFlds.EntryID;
            report.OptFlds.conf_revision = reportProxy.Report.OptFlds.ConfigRef;
            // Segmentation is not taken from the import; it is always written as false.
            report.OptFlds.segmentation = false;

            report.TrgOps.data_change = reportProxy.Report.TrgOps.DataChange;
            report.TrgOps.quality_change = reportProxy.Report.TrgOps.QualityChange;
            report.TrgOps.data_update = reportProxy.Report.TrgOps.DataUpdate;
            report.TrgOps.integrity = reportProxy.Report.TrgOps.Integrity;
            report.TrgOps.general_interrogation = reportProxy.Report.TrgOps.GeneralInterrogation;
        }

        /// <summary>
        /// Writes the wizard result to the device. It sets the IP and MMS addressing of the
        /// selected IED, replaces the report list with the selected reports that have a proxy, and
        /// then applies the slot mappings. Reports are rebuilt before ApplyParameters because each
        /// parameter's ReportIndex is its report's position in that same filtered list. Finally,
        /// the list is padded with empty reports up to MinReportCount.
        /// </summary>
        private void Finish()
        {
            _mmsDevice.IP = new IpAddress2();
            _mmsDevice.IP.IPstring = _importer.SelectedIed.Address.IPAddress;

            _mmsDevice.Client.Mms.AP_Title = _importer.SelectedIed.Address.APTitle;
            _mmsDevice.Client.Mms.AE_Qualifer = _importer.SelectedIed.Address.AEQualifier;
            _mmsDevice.Client.Mms.P_Selector = _importer.SelectedIed.Address.PSelector;
            _mmsDevice.Client.Mms.S_Selector = _importer.SelectedIed.Address.SSelector;
            _mmsDevice.Client.Mms.T_Selector = _importer.SelectedIed.Address.TSelector;

            _mmsDevice.Client.Reports.Clear();

            var reports = _importer.SelectedReports.Where(x => x.ReportProxy != null).ToList();
            foreach (var reportSelected in reports)
            {
                var report = new global::PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.ClientReportClass(_viewModel);

                ApplyReport(report, reportSelected.ReportProxy);

                _mmsDevice.Client.Reports.Add(report);
            }
            ApplyParameters();
            // Padding starts from the current count, so nothing is added when enough reports were
            // selected.
            for (int i = _mmsDevice.Client.Reports.Count; i < _importer.MinReportCount; ++i)
            {
                _mmsDevice.Client.Reports.Add(new global::PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.ClientReportClass(_viewModel));
            }
        }

        /// <summary>
        /// Turns every Set slot in all three lists back to UnUse, including slots 0 and 1 and the
        /// DO slots. Other slot fields such as DataObject and Report are left as they are.
        /// </summary>
        private void UpdateInputs()
        {
            foreach (Iec61850InputParameterProxy input in _importer.ListDI)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }
            foreach (Iec61850InputParameterProxy input in _importer.ListAI)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }
            foreach (Iec61850InputParameterProxy input in _importer.ListDO)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }
        }

        /// <summary>
        /// Rebuilds the DI, AI and DO candidate lists from scratch. Every data group of every
        /// selected report with a proxy is offered to both DI and AI, and AddFcdaObject keeps only
        /// the value kinds that fit each type. DO candidates come from the imported controls whose
        /// value type is "BOOLEAN" or "BIT-STRING" and whose model order is 1 or 4.
        /// </summary>
        private void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();
            _importer.ObjectsAI.Clear();
            _importer.ObjectsDO.Clear();
            foreach (var reportSelected in _importer.SelectedReports.Where(x => x.ReportProxy != null))
            {
                foreach (var fcda in reportSelected?.ReportProxy.Report.FcdaGroups)
                {
                    AddFcdaObject(reportSelected, Iec61850MappingParameterTypeEnum.DI, fcda);
                    AddFcdaObject(reportSelected, Iec61850MappingParameterTypeEnum.AI, fcda);
                }
            }
            foreach (Es.Devices.Common.Protocols.Iec61850.Import.Control _control in _importer.Controls.Where(x => x.ValueType == "BOOLEAN" || x.ValueType == "BIT-STRING").Where(x => x.ModelOrder == 1 || x.ModelOrder == 4))
            {
                _importer.ObjectsDO.Add(new Iec61850MappingParameterControl(_importer, Iec61850MappingParameterTypeEnum.DO, _control));
            }
        }

        /// <summary>
        /// Matches each DI or AI slot from index 2 onward against the candidate objects. Candidates
        /// are first narrowed to the slot's report: by reference when the slot already has a
        /// Report, or else through the stored report setting it points to. If that setting index is
        /// out of range, no narrowing is done. The slot is then reset to UnUse and becomes Set at
        /// the first candidate that matches. A slot without a DataObject matches by path indices
        /// and copies the object and its value, quality and time entries. A slot with a DataObject
        /// matches only the same object. A matched candidate's SelectedParameter points back to the
        /// slot, which ApplyParameters later relies on.
        /// </summary>
        private void UpdatePreconfiguredParametersReport(int reportIndex, Iec61850MappingParameterTypeEnum type)
        {
            List<Iec61850InputParameterProxy> diAi = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ListDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ListAI,
                _ => _importer.ListDI,
            };
            var objects = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ObjectsDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ObjectsAI,
                _ => _importer.ObjectsDI,
            };
            for (int i = 2; i < diAi.Count; ++i)
            {
                var input = diAi[i];
                // The candidate list is copied afresh for each slot, so narrowing for one slot
                // does not affect the next.
                var objectsFiltered = objects.Select(x => (Iec61850MappingParameterReport)x).ToList();
                if (input.Report == null)
                {
                    if (input.ReportSettingsIndex < _importer.ReportsSettings.Count)
                    {
                        objectsFiltered = objectsFiltered.Where(x => _importer.AreEqualReport(_importer.ReportsSettings[input.ReportSettingsIndex],
                                                                                               x.ReportSelected.ReportProxy.Report,
                                                                                               x.ReportSelected.ReportProxy.Instance)).ToList();
                    }
                }
                else
                {
                    objectsFiltered = objectsFiltered.Where(x => x.ReportSelected.ReportProxy.Report == input.Report).ToList();
                }
                input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                // Candidate order follows UpdateDataObjects and AddFcdaObject, so when several
                // candidates share a path, the first one added wins.
                foreach (var preconfigured in objectsFiltered)
                {
                    if (input.DataObject == null)
                    {
                        if (AreEqualPathIndices(preconfigured, input))
                        {
                            input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                            input.Report = preconfigured.ReportSelected.ReportProxy.Report;
                            input.DataObject = preconfigured.DataObject;
                            input.BasicValue = preconfigured.BasicValue;
                            input.QValue = preconfigured.QValue;
                            input.TValue = preconfigured.TValue;
                            preconfigured.SelectedParameter = input;
                            break;
                        }
                    }
                    else
                    {
                        if (input.DataObject == preconfigured.DataObject)
                        {
                            input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                            input.Report = preconfigured.ReportSelected.ReportProxy.Report;
                            preconfigured.SelectedParameter = input;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DI and AI slots are re-matched only when at least one report is selected. DO slots are
        /// handled separately: stored DO entry i goes to DO slot i + 2 and is marked Set before any
        /// search. DataObject and the back-link are set only when an imported control matches.
        /// </summary>
        private void UpdatePreconfiguredParameters()
        {
            if (_importer.SelectedReports.Count > 0)
            {
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.DI);
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.AI);
            }
            for (int i = 0; i < _importer.ListPreconfiguredDO.Count; ++i)
            {
                // The offset of 2 matches the DI and AI slot layout; loading stops when the DO
                // list is full.
                if (2 + i >= _importer.ListDO.Count)
                {
                    break;
                }
                var input = _importer.ListDO[2 + i];
                var preconfigured = _importer.ListPreconfiguredDO[i];
                input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                foreach (Iec61850MappingParameterControl control in _importer.ObjectsDO)
                {
                    if (AreEqualControl(control, preconfigured))
                    {
                        input.DataObject = control.DataObject;
                        control.SelectedParameter = input;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the quality or time entry that belongs to a value. It returns the first candidate
        /// whose path is no longer than the value's path and whose indices, except its last one,
        /// equal the value's indices at the same positions. For example, value path [1, 0, 2]
        /// matches quality path [1, 0, 5] because positions 0 and 1 agree. A one-element candidate
        /// path has nothing to compare, so it matches any value path that is not shorter. The
        /// method returns null when nothing matches.
        /// </summary>
        private BasicValue FindDependValue(BasicValue state, BasicValue[] dependStates)
        {
            BasicValue match = null;
            foreach (var value in dependStates)
            {
                if (state.PathIndices.Length >= value.PathIndices.Length)
                {
                    match = value;
                    for (int i = 0; i < match.PathIndices.Length - 1; ++i)
                    {
                        if (state.PathIndices[i] != value.PathIndices[i])
                        {
                            match = null;
                            break;
                        }
                    }
                    if (match != null)
                    {
                        break;
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Adds one candidate per value to the DI or AI list. Each candidate carries the value's
        /// quality and time companions, which may be null.
        /// </summary>
        private void AddMappingParameters(Iec61850FileImporterReportSelected reportSelected, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject, BasicValue[] values)
        {
            for (int i = 0; i < values.Length; ++i)
            {
                var qValue = FindDependValue(values[i], dataObject.QualityValues);
                var tValue = FindDependValue(values[i], dataObject.TimestampValues);
                var objects = type switch
                {
                    Iec61850MappingParameterTypeEnum.DI => _importer.ObjectsDI,
                    Iec61850MappingParameterTypeEnum.AI => _importer.ObjectsAI,
                    _ => _importer.ObjectsDI,
                };
                objects.Add(new Iec61850MappingParameterReport(_importer, reportSelected, type, dataObject, values[i], qValue, tValue));
            }
        }

        /// <summary>
        /// DI candidates take the boolean and Dbpos values; every other type takes the float,
        /// integer and enum values. The order of these checks sets the order of candidates within
        /// one data group.
        /// </summary>
        private void AddFcdaObject(Iec61850FileImporterReportSelected reportSelected, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject)
        {
            if (type == Iec61850MappingParameterTypeEnum.DI)
            {
                if (dataObject.BooleanValues.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.BooleanValues);
                }
                if (dataObject.DbposValues.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.DbposValues);
                }
            }
            else
            {
                if (dataObject.Float32Values.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Float32Values);
                }
                if (dataObject.Int8Values.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int8Values);
                }
                if (dataObject.Int16Values.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int16Values);
                }
                if (dataObject.Int32Values.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int32Values);
                }
                if (dataObject.Int64Values.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int64Values);
                }
                if (dataObject.EnumValues.Length > 0)
                {
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.EnumValues);
                }
            }
        }

        /// <summary>
        /// Keeps the slots that are Set and referenced by at least one candidate's
        /// SelectedParameter, and writes their counts to the device. The kept slots fill the
        /// device's Ts, Ti and Tu parameters in order, so the third kept DI slot goes to the third
        /// Ts parameter, whatever its own slot number. Each parameter list read from the device
        /// must hold at least as many entries as the count just written.
        /// </summary>
        private void ApplyParameters()
        {
            var selectedDI = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                                             .Where(x => _importer.ObjectsDI.Count(y => y.SelectedParameter == x) > 0)
                                             .ToList();
            var selectedAI = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                                             .Where(x => _importer.ObjectsAI.Count(y => y.SelectedParameter == x) > 0)
                                             .ToList();
            var selectedDO = _importer.ListDO.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                                             .Where(x => _importer.ObjectsDO.Count(y => y.SelectedParameter == x) > 0)
                                             .ToList();
            _mmsDevice.NumTs = (ushort)selectedDI.Count;
            var TsList = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
            List<Iec61850ParameterAddress> TiList;
            List<Iec61850ParameterAddressTuDouble> TuList;
            for (int i = 0; i < mmsDevice.NumTs; ++i)
            {
                var parameterProxy = selectedDI[i];
                var parameter = TsList[i];
                // A kept slot with neither a data object nor a value has its device parameter
                // blanked.
                if (parameterProxy.DataObject == null && parameterProxy.BasicValue == null)
                {
                    ApplyParameter_Empty(parameter);
                }
                else
                {
                    ApplyParameter(parameterProxy, parameter);
                }
            }
            _mmsDevice.NumTi = (ushort)selectedAI.Count;
            TiList = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < mmsDevice.NumTi; ++i)
            {
                var parameterProxy = selectedAI[i];
                var parameter = TiList[i];
                if (parameterProxy.DataObject == null && parameterProxy.BasicValue == null)
                {
                    ApplyParameter_Empty(parameter);
                }
                else
                {
                    ApplyParameter(parameterProxy, parameter);
                }
            }
            _mmsDevice.NumTu = (ushort)selectedDO.Count;
            TuList = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Tu).Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();
            for (int i = 0; i < mmsDevice.NumTu; ++i)
            {
                var parameterProxy = selectedDO[i];
                var parameter = TuList[i];

                ApplyParameterDO(parameterProxy, parameter);
            }
        }

        /// <summary>
        /// Copies a DO slot's control identity onto a device output. Value type and control model
        /// are looked up by short description and by index, and each becomes null when no list
        /// entry matches.
        /// </summary>
        private void ApplyParameterDO(Iec61850InputParameterProxy parameter, Iec61850ParameterAddressTuDouble tu)
        {
            tu.Ld = parameter.ControlLogicDeviceName;
            tu.Object = parameter.ControlName;
            tu.ControlValueType = tu.ControlValueTypesList.FirstOrDefault(x => x.ShortDescription == parameter.ControlValueType);
            tu.CtlModel = tu.ListCtlModels.FirstOrDefault(x => x.Index == parameter.ControlModel);
        }

        /// <summary>
        /// Writes a matched slot's value, quality and time paths into a device parameter. Each
        /// nesting level is the path length, and each index is cast to a byte. The device's nesting
        /// index arrays must be at least as long as the paths. A missing quality or time entry sets
        /// that level to 0 but leaves its path text as it was, and a missing value leaves all value
        /// fields unchanged.
        /// </summary>
        private void ApplyParameter(Iec61850InputParameterProxy parameterProxy, Iec61850ParameterAddress parameter)
        {
            var value = parameterProxy.BasicValue;
            var qValue = parameterProxy.QValue;
            var tValue = parameterProxy.TValue;

            // ReportIndex is the position of the slot's report among the selected reports that
            // have a report proxy, as written to the device, stored as a byte.
            parameter.ReportIndex = (byte)_importer.SelectedReports.Where(x => x.ReportProxy != null).ToList().FindIndex(x => x.ReportProxy.Report == parameterProxy.Report);
            if (value != null)
            {
                parameter.ValuePath = value.Path;
                parameter.ValueType = GetParameterType(value);
                parameter.ValueNestingLevel = (byte)value.PathIndices.Length;
                for (int i = 0; i < value.PathIndices.Length; ++i)
                {
                    parameter.ValueNestingIndexes[i].Value = (byte)value.PathIndices[i];
                }
            }
            if (qValue != null)
            {
                parameter.QualityPath = qValue.Path;
                parameter.QualityNestingLevel = (byte)qValue.PathIndices.Length;
                for (int i = 0; i < qValue.PathIndices.Length; ++i)
                {
                    parameter.QualityNestingIndexes[i].Value = (byte)qValue.PathIndices[i];
                }
            }
            else
            {
                parameter.QualityNestingLevel = 0;
            }
            if (tValue != null)
            {
                parameter.TimePath = tValue.Path;
                parameter.TimeNestingLevel = (byte)tValue.PathIndices.Length;
                for (int i = 0; i < tValue.PathIndices.Length; ++i)
                {
                    parameter.TimeNestingIndexes[i].Value = (byte)tValue.PathIndices[i];
                }
            }
            else
            {
                parameter.TimeNestingLevel = 0;
            }
        }

        /// <summary>
        /// Maps an imported value type string to the device's parameter type code. The comparison
        /// is exact and case-sensitive: "INT16" gives INTEGER, while "int16" or any unknown type
        /// gives NONE.
        /// </summary>
        private byte GetParameterType(BasicValue basicValue)
        {
            if (basicValue.Type == "BOOLEAN")
            {
                return (byte)ParameterType.BOOL;
            }
            else if (basicValue.Type == "Dbpos")
            {
                return (byte)ParameterType.DBPOS;
            }
            else if (basicValue.Type == "Enum" ||
                     basicValue.Type == "INT8" ||
                     basicValue.Type == "INT16" ||
                     basicValue.Type == "INT32" ||
                     basicValue.Type == "INT64")
            {
                return (byte)ParameterType.INTEGER;
            }
            else if (basicValue.Type == "FLOAT32")
            {
                return (byte)ParameterType.FLOAT;
            }
            return (byte)ParameterType.NONE;
        }

        /// <summary>
        /// Used for kept slots that have no data object and no value. It sets the type code to
        /// NONE, empties all three paths and sets all three nesting levels to 0. The nesting index
        /// arrays are not changed.
        /// </summary>
        private void ApplyParameter_Empty(Iec61850ParameterAddress parameter)
        {
            parameter.ValueType = (byte)ParameterType.NONE;
            parameter.ValuePath = string.Empty;
            parameter.ValueNestingLevel = 0;
            parameter.QualityPath = string.Empty;
            parameter.QualityNestingLevel = 0;
            parameter.TimePath = string.Empty;
            parameter.TimeNestingLevel = 0;
        }

        public void Dispose()
        {

        }
    }
}
