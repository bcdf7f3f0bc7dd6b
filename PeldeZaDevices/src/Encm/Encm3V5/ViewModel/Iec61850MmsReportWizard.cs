/*
 * Runs a wizard that reads an IEC 61850 configuration file for an MMS client device and writes the
 * chosen reports, connection address and signal mappings back into that device. One
 * Iec61850FileImporter is shared by all five wizard pages and by this class. The constructor fills
 * it with the device's current reports and saved parameter paths, and the importer's events then
 * call back into this class as the user moves through the pages. File import and report selection
 * rebuild the candidate data objects from the selected reports, and starting assignment matches
 * the saved parameters to those candidates again. Finishing overwrites the device's address,
 * reports and parameter tables, and ShowDialog opens the window modally and returns whether it
 * closed with a true result.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Es.Devices.Common.Protocols.Iec61850.Import;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Мастер вычитывания конфигурации MMS устройства
    /// </summary>
    public class Iec61850MmsReportWizard : NotifyPropertyChanged
    {
        /// <summary>
        /// Задает значение неопределенности числов.
        /// </summary>
        const int IndexNotSet = -1;

        const byte ParameterNotSet = 255;

        /// <summary>
        /// Окно мастера
        /// </summary>
        WizardDialog _dialog;

        /// <summary>
        /// Страницы мастера
        /// </summary>
        WizardPageNavigator _pageNavigator;

        // --- внешние типы---
        /// <summary>
        /// Объект-управления поиском в файле конфигурации
        /// </summary>
        Iec61850FileImporter _importer;

        /// <summary>
        /// View model of the owning device; it sets the maximum report count and is handed to every
        /// ClientReportClass that Finish creates.
        /// </summary>
        protected Encm3V5ViewModel _viewModel;

        /// <summary>
        /// Device being edited; Finish writes its address, reports and parameter tables in place.
        /// </summary>
        Iec61850Device _mmsDevice;

        /// <summary>
        /// Список страниц мастера
        /// </summary>
        List<WizardPageControl> _controls;
        /// <summary>
        /// Pages kept as fields besides the _controls list; each is built over the same _importer,
        /// so what one page selects is what the next page and the event handlers see.
        /// </summary>
        Iec61850SelectedControlBlockPage _selectedReport;
        Iec61850AssignPage _assignPageDI;
        Iec61850AssignPage _assignPageAI;
        Iec61850AssignPage _assignPageDO;

        /// <summary>
        /// Exposes the edited device and raises a change notification on every assignment,
        /// including the one made in the constructor.
        /// </summary>
        public Iec61850Device mmsDevice
        {
            get { return _mmsDevice; }
            set
            {
                _mmsDevice = value;
                OnPropertyChanged("mmsDevice");
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public Iec61850MmsReportWizard(Encm3V5ViewModel viewModel, Iec61850Device device)
        {
            _viewModel = viewModel;

            mmsDevice = device;

            // Import filter: which common data classes and basic value types the SCL reader keeps,
            // plus reports and controls; the value groups read with these options are what
            // AddFcdaObject later sorts into DI and AI candidates.
            SclImporterOptions _sclOptions = new SclImporterOptions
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

            // The importer is created in MMS mode with the options above; every later step of the
            // constructor reads and writes through this one object.
            _importer = new Iec61850FileImporter(Iec61850FileImporterType.mms) { SclOptions = _sclOptions };
            // Caps how many reports the user may pick, using the limit the device features give
            // for this view model.
            _importer.MaxReportCount = Encm3V5Features.Device_Mms_ReportsMaxCount(viewModel);
            // Each page gets the shared importer; the three assign pages differ only by the
            // parameter kind they show.
            _selectedReport = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.REPORT);
            _assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);
            _assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);
            _assignPageDO = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DO);

            // List order is the wizard order: file import, report selection, then DI, AI and DO
            // assignment.
            _controls = new List<WizardPageControl>();
            _controls.Add(new Iec61850FileImportPage(_importer));
            _controls.Add(_selectedReport);
            _controls.Add(_assignPageDI);
            _controls.Add(_assignPageAI);
            _controls.Add(_assignPageDO);

            _pageNavigator = new WizardPageNavigator(_controls);

            _dialog = new WizardDialog(_pageNavigator);
            _dialog.Title = Localization.ReportSubscribeWizard;
            _dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // InitImporter must run first: it creates the ListDI, ListAI and ListDO slots that the
            // restore methods write into, and with empty lists their bounds checks would stop them
            // before anything is restored.
            InitImporter();
            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.DI);
            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.AI);
            InitPredConfiguredParametersDO();
        }

        /// <summary>
        /// Seeds the importer from the device. Each stored client report becomes an entry in
        /// ReportsSettings in the same order, so a saved parameter's report index points at the
        /// matching entry. It then adds MaxCount unused slots to each of the three lists, named
        /// with a two-digit counter, e.g. slot 0 is "ТС 01" and slot 9 is "ТС 10". Last, it routes
        /// the importer's four events to this class's handlers; the constructor makes these
        /// subscriptions once per wizard.
        /// </summary>
        void InitImporter()
        {
            // Clearing first keeps the settings list equal to the device's report list, index for
            // index.
            _importer.ReportsSettings.Clear();
            foreach (var src in _mmsDevice.Client.Reports)
            {
                var dest = new Iec61850FileImporterReport();
                // The stored Ld is copied as the logical device name, so it holds the joined IED
                // and device form that ApplyReport writes.
                dest.LogicDeviceName = src.Ld;
                dest.Name = src.Name;
                dest.Identifier = src.RptID;
                dest.DatasetPath = src.DataSet;
                dest.ConfRev = src.ConfRev;
                dest.BufTm = src.BufTm;
                dest.IntgPd = src.IntgPd;

                dest.OptFlds_segmentation = src.OptFlds.segmentation;
                dest.OptFlds_conf_revision = src.OptFlds.conf_revision;
                dest.OptFlds_entryID = src.OptFlds.entryID;
                dest.OptFlds_buffer_overflow = src.OptFlds.buffer_overflow;
                dest.OptFlds_data_reference = src.OptFlds.data_reference;
                dest.OptFlds_data_set_name = src.OptFlds.data_set_name;
                dest.OptFlds_reason_for_inclusion = src.OptFlds.reason_for_inclusion;
                dest.OptFlds_report_time_stamp = src.OptFlds.report_time_stamp;
                dest.OptFlds_sequence_number = src.OptFlds.sequence_number;

                dest.TrgOps_general_interrogation = src.TrgOps.general_interrogation;
                dest.TrgOps_integrity = src.TrgOps.integrity;
                dest.TrgOps_data_update = src.TrgOps.data_update;
                dest.TrgOps_quality_change = src.TrgOps.quality_change;
                dest.TrgOps_data_change = src.TrgOps.data_change;

                _importer.ReportsSettings.Add(dest);
            }

            for (int iCountDev = 0; iCountDev < _importer.MaxCount; iCountDev++)
            {
                // Every slot starts unused; the restore methods then mark some of them Set.
                _importer.ListDI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТС " + (iCountDev + 1).ToString().PadLeft(2, '0') });
                _importer.ListAI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТИ " + (iCountDev + 1).ToString().PadLeft(2, '0') });
                _importer.ListDO.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТУ " + (iCountDev + 1).ToString().PadLeft(2, '0') });
            }

            // Each handler ignores the event arguments and only triggers the matching step.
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
        /// Restores saved DI or AI parameters into the importer slots so the assign pages can match
        /// them again. Saved entry i goes into slot i + 2, so the first two slots are never filled
        /// from saved data; with 10 slots at most 8 entries are restored, and the loop stops at
        /// entry 8. Only state, report index and value, quality and time nesting are copied, not
        /// report or data object references, so UpdatePreconfiguredParametersReport must find them
        /// by report settings and path indices. Any type other than AI uses the DI lists.
        /// </summary>
        void InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum type)
        {
            var _srcParams = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => mmsDevice.ParametersDI.Select(x => ((Iec61850ParameterAddressTs)x).Base).ToList(),
                Iec61850MappingParameterTypeEnum.AI => mmsDevice.ParametersAI.Select(x => ((Iec61850ParameterAddress)x).Base).ToList(),
                _ => mmsDevice.ParametersDI.Select(x => ((Iec61850ParameterAddressTs)x).Base).ToList(),
            };

            var _desParams = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ListDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ListAI,
                _ => _importer.ListDI,
            };

            for (int iCountDev = 0; iCountDev < _srcParams.Count; iCountDev++)
            {
                if (iCountDev + 2 >= _desParams.Count)
                {
                    break;
                }

                var _iec61850InputParameterProxy = _desParams[iCountDev + 2];

                var _iec61850ParameterAddressBase = _srcParams[iCountDev];
                _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.Set;

                _iec61850InputParameterProxy.ReportSettingsIndex = _iec61850ParameterAddressBase.ReportIndex;

                _iec61850InputParameterProxy.ValueNestingLevel = _iec61850ParameterAddressBase.ValueNestingLevel;
                // The index lists are replaced rather than appended to, and every entry of the
                // saved index list is copied, not only the first level entries.
                _iec61850InputParameterProxy.ValueNestingIndices = new List<byte>();
                foreach (var valueIndex in _iec61850ParameterAddressBase.ValueNestingIndexes)
                {
                    _iec61850InputParameterProxy.ValueNestingIndices.Add(valueIndex.Value);
                }

                _iec61850InputParameterProxy.QualityNestingLevel = _iec61850ParameterAddressBase.QualityNestingLevel;
                _iec61850InputParameterProxy.QualityNestingIndices = new List<byte>();
                foreach (var qualityIndex in _iec61850ParameterAddressBase.QualityNestingIndexes)
                {
                    _iec61850InputParameterProxy.QualityNestingIndices.Add(qualityIndex.Value);
                }

                _iec61850InputParameterProxy.TimeNestingLevel = _iec61850ParameterAddressBase.TimeNestingLevel;
                _iec61850InputParameterProxy.TimeNestingIndices = new List<byte>();
                foreach (var timeIndex in _iec61850ParameterAddressBase.TimeNestingIndexes)
                {
                    _iec61850InputParameterProxy.TimeNestingIndices.Add(timeIndex.Value);
                }
            }
        }

        /// <summary>
        /// Restores saved DO controls into ListPreconfiguredDO, one proxy per saved control in
        /// saved order, keeping logical device, object name, value type description and control
        /// model index. Unlike DI and AI these do not go into the visible slots here;
        /// UpdatePreconfiguredParameters copies them into ListDO from slot 2 on when assignment
        /// starts, matching them against the file's controls with AreEqualControl.
        /// </summary>
        void InitPredConfiguredParametersDO()
        {
            var _srcParams = mmsDevice.ParametersDO.Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();

            _importer.ListPreconfiguredDO.Clear();

            for (int iCountDev = 0; iCountDev < _srcParams.Count; iCountDev++)
            {
                var _iec61850InputParameterProxy = new Iec61850InputParameterProxy();

                var _iec61850ParameterAddressTuDouble = _srcParams[iCountDev];
                _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.Set;

                _iec61850InputParameterProxy.ControlLogicDeviceName = _iec61850ParameterAddressTuDouble.Ld;
                _iec61850InputParameterProxy.ControlName = _iec61850ParameterAddressTuDouble.Object;
                _iec61850InputParameterProxy.ControlValueType = _iec61850ParameterAddressTuDouble.ControlValueType.ShortDescription;
                _iec61850InputParameterProxy.ControlModel = _iec61850ParameterAddressTuDouble.CtlModel.Index;

                _importer.ListPreconfiguredDO.Add(_iec61850InputParameterProxy);
            }
        }

        /// <summary>
        /// Makes the main window the owner and blocks until the wizard closes. Returns true only
        /// when DialogResult is true; a null or false result gives false.
        /// </summary>
        public bool ShowDialog()
        {
            _dialog.Owner = Application.Current.MainWindow;
            _dialog.ShowDialog();

            if (_dialog.DialogResult != null)
            {
                if ((bool)_dialog.DialogResult == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handler for a loaded file: rebuilds the candidate data objects and lets the navigator
        /// recheck which steps can be entered. The notice is set only when the report list exists
        /// and is empty; if ReportsProxy is null, the lifted comparison null == 0 is false and no
        /// notice is shown.
        /// </summary>
        void FileImport()
        {
            if (_importer.ReportsProxy?.Count==0)
            {
                _importer.Notify = "REPORTs not found!";
            }

            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Handler for a change in report selection; rebuilds candidates from the new selection and
        /// rechecks step availability, the same as after a file import but without the empty-file
        /// notice.
        /// </summary>
        void SelectedControlBlock()
        {
            UpdateDataObjects();
            _pageNavigator.UpdateStepAvailability();
        }

        /// <summary>
        /// Runs when assignment starts. Order matters: invalid report entries are dropped first,
        /// then every Set slot is reset to unused, then saved parameters are matched again, so DI
        /// and AI slots end up Set only if they still find a candidate.
        /// </summary>
        void StartAssigned()
        {
            _importer.ReportRemoveInvalidItems();
            UpdateInputs();
            UpdatePreconfiguredParameters();
        }

        /// <summary>
        /// True when a slot's saved value nesting equals the candidate's value path index by index.
        /// The level must equal the path length first, so the loop never reads past the candidate's
        /// path; e.g. level 3 with indices 1, 0, 2 matches path 1, 0, 2 but not 1, 0 or 1, 0, 3.
        /// </summary>
        bool AreEqualPathIndices(Iec61850MappingParameterReport imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValueNestingLevel != imported.BasicValue.PathIndices.Length) return false;

            for (int iCount = 0; iCount < preconfigured.ValueNestingLevel; iCount++)
            {
                if (preconfigured.ValueNestingIndices[iCount] != imported.BasicValue.PathIndices[iCount]) return false;
            }

            return true;
        }

        /// <summary>
        /// Matches a saved control against a file control by four fields. The logical device is
        /// compared as the IED name joined directly to the logical device name, the same joined
        /// form ApplyReport writes into a report's Ld; object name, value type and control model
        /// must also match exactly.
        /// </summary>
        bool AreEqualControl(Iec61850MappingParameterControl imported, Iec61850InputParameterProxy preconfigured)
        {
            return imported.ControlObject.IedName + imported.ControlObject.LogicDeviceName == preconfigured.ControlLogicDeviceName
                && imported.DataObjectName == preconfigured.ControlName
                && imported.ControlObject.ValueType == preconfigured.ControlValueType
                && imported.ControlObject.ModelOrder == preconfigured.ControlModel;
        }

        /// <summary>
        /// Copies one selected report from the file into a device report entry. Ld and the data set
        /// reference both start with the IED name joined to the logical device name, and the data
        /// set adds a slash and the data set path. An indexed report gets the instance suffix from
        /// GetInstanceFormat appended to its name path. Segmentation is written as false rather
        /// than taken from the file; the other option and trigger flags are copied one for one.
        /// </summary>
        void ApplyReport(ClientReportClass report, Iec61850FileImporterReportProxy reportProxy)
        {
            report.Ld = reportProxy.Report.IedName + reportProxy.Report.LogicDeviceName;
            report.Name = reportProxy.Report.IsIndexed ? reportProxy.Report.NamePath + reportProxy.GetInstanceFormat() : reportProxy.Report.NamePath;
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
            report.OptFlds.segmentation = false;

            report.TrgOps.data_change = reportProxy.Report.TrgOps.DataChange;
            report.TrgOps.quality_change = reportProxy.Report.TrgOps.QualityChange;
            report.TrgOps.data_update = reportProxy.Report.TrgOps.DataUpdate;
            report.TrgOps.integrity = reportProxy.Report.TrgOps.Integrity;
            report.TrgOps.general_interrogation = reportProxy.Report.TrgOps.GeneralInterrogation;
        }

        /// <summary>
        /// Writes the wizard's result into the device, replacing its IP address object, MMS address
        /// selectors and whole report list; a selected IED with an address must exist. Reports are
        /// added in the order of the selected entries that have a report proxy, and ApplyParameters
        /// relies on that order, since each parameter's report index is its position in the same
        /// filtered list. Padding runs after ApplyParameters and appends at the end, so it does not
        /// shift those indices.
        /// </summary>
        void Finish()
        {
            _mmsDevice.IP = new IpAddress2();
            _mmsDevice.IP.IPstring = _importer.SelectedIed.Address.IPAddress;

            _mmsDevice.Client.Mms.AP_Title = _importer.SelectedIed.Address.APTitle;
            _mmsDevice.Client.Mms.AE_Qualifer = _importer.SelectedIed.Address.AEQualifier;
            _mmsDevice.Client.Mms.P_Selector = _importer.SelectedIed.Address.PSelector;
            _mmsDevice.Client.Mms.S_Selector = _importer.SelectedIed.Address.SSelector;
            _mmsDevice.Client.Mms.T_Selector = _importer.SelectedIed.Address.TSelector;

            _mmsDevice.Client.Reports.Clear();
            foreach (var item in _importer.SelectedReports.Where(x => x.ReportProxy!=null).ToList())
            {
                var _report = new ClientReportClass(_viewModel);
                ApplyReport(_report, item.ReportProxy);
                _mmsDevice.Client.Reports.Add(_report);
            }

            ApplyParameters();

            // Fills up to the minimum report count with blank reports; e.g. 2 imported and a
            // minimum of 4 add 2 blank ones, while 5 imported add none.
            for (int iCount = _mmsDevice.Client.Reports.Count; iCount < _importer.MinReportCount; iCount++)
            {
                _mmsDevice.Client.Reports.Add(new ClientReportClass(_viewModel));
            }
        }

        /// <summary>
        /// Resets every Set slot in all three lists to unused. Only the state changes: report, data
        /// object, values, report index and saved nesting stay on each slot, and the matching that
        /// follows in StartAssigned uses them to find the slot's candidate again.
        /// </summary>
        void UpdateInputs()
        {
            foreach (var input in _importer.ListDI)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }

            foreach (var input in _importer.ListAI)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }

            foreach (var input in _importer.ListDO)
            {
                if (input.Type == Iec61850InputParameterProxyTypeEnum.Set)
                {
                    input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                }
            }
        }

        /// <summary>
        /// Rebuilds the three candidate lists from scratch. Each FCDA group of each selected report
        /// with a proxy is offered once as DI and once as AI, and AddFcdaObject keeps from it only
        /// the value kinds that fit each list. DO candidates are the file's controls whose value
        /// type is BOOLEAN or BIT-STRING and whose model order is 1 or 4. Because the old candidate
        /// objects are discarded, the SelectedParameter links they held go with them.
        /// </summary>
        void UpdateDataObjects()
        {
            _importer.ObjectsDI.Clear();
            _importer.ObjectsAI.Clear();
            _importer.ObjectsDO.Clear();

            foreach (var selectedReport in _importer.SelectedReports.Where(x => x.ReportProxy != null))
            {
                foreach (var dataObject in selectedReport?.ReportProxy.Report.FcdaGroups)
                {
                    AddFcdaObject(selectedReport, Iec61850MappingParameterTypeEnum.DI, dataObject);
                    AddFcdaObject(selectedReport, Iec61850MappingParameterTypeEnum.AI, dataObject);
                }
            }

            var _writableControl = _importer.Controls.Where(x => x.ValueType == "BOOLEAN" || x.ValueType == "BIT-STRING").Where(x => x.ModelOrder == 1 || x.ModelOrder == 4);

            foreach (var property in _writableControl)
            {
                _importer.ObjectsDO.Add(new Iec61850MappingParameterControl(_importer, Iec61850MappingParameterTypeEnum.DO, property));
            }
        }

        /// <summary>
        /// Matches DI or AI slots from slot 2 on to the current candidates. Each slot's candidates
        /// are narrowed to one report: with no report yet, those whose report and instance equal
        /// the saved settings at the slot's index, or all when that index is out of range;
        /// otherwise those of the same report object. The slot is marked unused, and the first
        /// matching candidate sets it again and links back to it. A slot without a data object
        /// matches by value path indices and takes report, data object and values from the
        /// candidate; one with a data object matches that exact object.
        /// </summary>
        void UpdatePreconfiguredParametersReport(int reportIndex, Iec61850MappingParameterTypeEnum type)
        {
            var _destParams = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ListDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ListAI,
                _ => _importer.ListDI,
            };

            var _destObjects = type switch
            {
                Iec61850MappingParameterTypeEnum.DI => _importer.ObjectsDI,
                Iec61850MappingParameterTypeEnum.AI => _importer.ObjectsAI,
                _ => _importer.ObjectsDI,
            };

             //+ Filter
            for (int iCountDev = 2; iCountDev < _destParams.Count; iCountDev++)
            {
                var _iec61850InputParameterProxy = _destParams[iCountDev];
                // Candidates are recast and refiltered for every slot, so one slot's filter never
                // narrows the next slot's list.
                var mappingParameters = _destObjects.Select(x => (Iec61850MappingParameterReport)x).ToList();
                // Фильтрация объектов модели по типу выбранного отчета
                if (_iec61850InputParameterProxy.Report==null)
                {
                    if (_iec61850InputParameterProxy.ReportSettingsIndex < _importer.ReportsSettings.Count)
                    {
                        // ReportSettingsIndex is the position ApplyParameter wrote on an earlier
                        // run, and it indexes ReportsSettings, which InitImporter built in the
                        // device's report order.
                        mappingParameters = mappingParameters.Where(x => _importer.AreEqualReport(_importer.ReportsSettings[_iec61850InputParameterProxy.ReportSettingsIndex], x.ReportSelected.ReportProxy.Report, x.ReportSelected.ReportProxy.Instance)).ToList();
                    }
                }
                else
                {
                    mappingParameters = mappingParameters.Where(x => x.ReportSelected.ReportProxy.Report == _iec61850InputParameterProxy.Report).ToList();
                }

                _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.UnUse;

                foreach (var mappingParameter in mappingParameters)
                {
                    // Поиск к каждой записи в отчете значений
                    if (_iec61850InputParameterProxy.DataObject == null)
                    {
                        if(!AreEqualPathIndices(mappingParameter,_iec61850InputParameterProxy))
                        {
                            continue;
                        }

                        _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.Set;
                        _iec61850InputParameterProxy.Report = mappingParameter.ReportSelected.ReportProxy.Report;
                        _iec61850InputParameterProxy.DataObject = mappingParameter.DataObject;
                        _iec61850InputParameterProxy.BasicValue = mappingParameter.BasicValue;
                        _iec61850InputParameterProxy.QValue = mappingParameter.QValue;
                        _iec61850InputParameterProxy.TValue = mappingParameter.TValue;

                        // This back link is what ApplyParameters later checks to decide that the
                        // slot is really matched.
                        mappingParameter.SelectedParameter = _iec61850InputParameterProxy;

                        break;
                    }
                    else
                    {
                        // Reference equality; here only the state and report are refreshed, and
                        // the slot keeps the values it took when first matched.
                        if (_iec61850InputParameterProxy.DataObject == mappingParameter.DataObject)
                        {
                            _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.Set;
                            _iec61850InputParameterProxy.Report = mappingParameter.ReportSelected.ReportProxy.Report;
                            mappingParameter.SelectedParameter = _iec61850InputParameterProxy;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Согласно списка параметров из CFG привязывает входные параметры 
        /// из SCL.
        /// </summary>
        void UpdatePreconfiguredParameters()
        {
            // DI and AI are matched only when some report is selected; with none, their slots stay
            // unused after UpdateInputs.
            if(_importer.SelectedReports.Count>0)
            {
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.DI);
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.AI);
            }

            // Saved control i goes into DO slot i + 2; the loop stops once that slot would be past
            // the end of ListDO.
            for (int iCountDev = 0; iCountDev < _importer.ListPreconfiguredDO.Count; iCountDev++)
            {
                if (iCountDev + 2 >= _importer.ListDO.Count)
                {
                    break;
                }

                //+ Поиск точек отчета
                var _iec61850InputParameterProxy = _importer.ListDO[iCountDev + 2];

                //+ Обработка списка точек отчета
                var _iec61850ParameterAddressTuDouble = _importer.ListPreconfiguredDO[iCountDev];
                // The slot is marked Set even when no file control matches; such a slot has no
                // candidate pointing at it, so ApplyParameters leaves it out.
                _iec61850InputParameterProxy.Type = Iec61850InputParameterProxyTypeEnum.Set;

                foreach (Iec61850MappingParameterControl mappingParameter in _importer.ObjectsDO)
                {
                    // Поиск к каждой записи в отчете значений
                    {
                        if (!AreEqualControl(mappingParameter, _iec61850ParameterAddressTuDouble))
                        {
                            continue;
                        }
                        _iec61850InputParameterProxy.DataObject = mappingParameter.DataObject;
                        mappingParameter.SelectedParameter = _iec61850InputParameterProxy;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the quality or time element that belongs with a value by comparing paths. A
        /// dependent element matches when it is no deeper than the value and all its path indices
        /// except its last equal the value's; the first match wins and null means none. E.g. value
        /// 2, 0, 1 matches quality 2, 0, 3 since 2 and 0 agree, but not 1, 0, 3; an element with a
        /// one-index path compares nothing and so matches any value with a non-empty path.
        /// </summary>
        Es.Devices.Common.Protocols.Iec61850.Import.BasicValue FindDependValue(Es.Devices.Common.Protocols.Iec61850.Import.BasicValue state, Es.Devices.Common.Protocols.Iec61850.Import.BasicValue[] dependStates)
        {
            Es.Devices.Common.Protocols.Iec61850.Import.BasicValue result = null;

            foreach (Es.Devices.Common.Protocols.Iec61850.Import.BasicValue e in dependStates)
            {
                if (state.PathIndices.Length >= e.PathIndices.Length)
                {
                    result = e;
                    for (int index = 0; index < result.PathIndices.Length - 1; index++)
                    {
                        if (state.PathIndices[index] != e.PathIndices[index])
                        {
                            result = null;
                            break;
                        }
                    }
                    if (result != null) break;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns each given value into one candidate for the DI or AI list, attaching the quality
        /// and time element found for it in the same group; either may be null. Types other than AI
        /// go to the DI list.
        /// </summary>
        void AddMappingParameters(
            Iec61850FileImporterReportSelected reportSelected,
            Iec61850MappingParameterTypeEnum type,
            FcdaGroup dataObject,
            BasicValue[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                var qValue = FindDependValue(values[i], dataObject.QualityValues);
                var timeValue = FindDependValue(values[i], dataObject.TimestampValues);

                var _collection = type switch
                {
                    Iec61850MappingParameterTypeEnum.DI => _importer.ObjectsDI,
                    Iec61850MappingParameterTypeEnum.AI => _importer.ObjectsAI,
                    _ => _importer.ObjectsDI,
                };

                _collection.Add(new Iec61850MappingParameterReport(_importer, reportSelected, type, dataObject, values[i], qValue, timeValue));
            }
        }

        /// <summary>
        /// Sorts a group's values by the target list: DI takes Boolean and Dbpos values, AI takes
        /// Float32, Int8, Int16, Int32, Int64 and Enum values. The checks do not exclude each
        /// other, so a group holding several kinds adds one candidate per value of each kind, and
        /// empty arrays add nothing.
        /// </summary>
        void AddFcdaObject(
            Iec61850FileImporterReportSelected reportSelected,
            Iec61850MappingParameterTypeEnum type,
            FcdaGroup dataObject)
        {
            if (type == Iec61850MappingParameterTypeEnum.DI)
            {
                string dataType = string.Empty;

                if (dataObject.BooleanValues.Length != 0)
                {
                    dataType = "Boolean";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.BooleanValues);
                }

                if (dataObject.DbposValues.Length != 0)
                {
                    dataType = "Dbpos";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.DbposValues);
                }
            }
            else
            {
                string dataType = string.Empty;

                if (dataObject.Float32Values.Length != 0)
                {
                    dataType = "Float";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Float32Values);
                }

                if (dataObject.Int8Values.Length != 0)
                {
                    dataType = "Integer";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int8Values);
                }

                if (dataObject.Int16Values.Length != 0)
                {
                    dataType = "Integer";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int16Values);
                }

                if (dataObject.Int32Values.Length != 0)
                {
                    dataType = "Integer";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int32Values);
                }

                if (dataObject.Int64Values.Length != 0)
                {
                    dataType = "Integer";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.Int64Values);
                }

                if (dataObject.EnumValues.Length != 0)
                {
                    dataType = "Enum";
                    AddMappingParameters(reportSelected, type, dataObject, dataObject.EnumValues);
                }
            }
        }

        /// <summary>
        /// Writes the linked slots into the device tables. A slot counts only if it is Set and some
        /// candidate's SelectedParameter is that slot, so Set slots left without a match are
        /// dropped. Kept slots are packed in list order: if DI slots 2, 3 and 5 qualify, they fill
        /// the first three Ts parameters. Each count is written before its parameter list is read,
        /// and the loop indexes that list up to the count, so the list must hold at least that many
        /// entries.
        /// </summary>
        void ApplyParameters()
        {
            var _di = _importer.ListDI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).Where(x => _importer.ObjectsDI.Count(y => y.SelectedParameter == x) > 0).ToList();
            var _ai = _importer.ListAI.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).Where(x => _importer.ObjectsAI.Count(y => y.SelectedParameter == x) > 0).ToList();
            var _do = _importer.ListDO.Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set).Where(x => _importer.ObjectsDO.Count(y => y.SelectedParameter == x) > 0).ToList();

            mmsDevice.NumTs = (ushort)_di.Count;
            var tsList = mmsDevice.Parameters
                .Where(x => x.ParameterType == ParameterTypeEnum.Ts)
                .Select(x => (Iec61850ParameterAddressTs)x).ToList();
            for (int i = 0; i < mmsDevice.NumTs; i++)
            {
                var inputParameter = _di[i];
                var parameter = tsList[i];
                // A slot with neither data object nor value is written as an empty parameter
                // instead of keeping old paths.
                if (inputParameter.DataObject == null && inputParameter.BasicValue == null)
                {
                    ApplyParameter_Empty(parameter.Base);
                }
                else
                {
                    ApplyParameter(inputParameter, parameter.Base);
                }
            }

            mmsDevice.NumTi =  (ushort)_ai.Count;
            var tiList = mmsDevice.Parameters
                .Where(x => x.ParameterType == ParameterTypeEnum.Ti)
                .Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < mmsDevice.NumTi; i++)
            {
                var inputParameter = _ai[i];
                var parameter = tiList[i];
                if (inputParameter.DataObject == null && inputParameter.BasicValue == null)
                {
                    ApplyParameter_Empty(parameter.Base);
                }
                else
                {
                    ApplyParameter(inputParameter, parameter.Base);
                }
            }

            mmsDevice.NumTu =  (ushort)_do.Count;
            var tuList = mmsDevice.Parameters
                .Where(x => x.ParameterType == ParameterTypeEnum.Tu)
                .Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();
            for (int i = 0; i < mmsDevice.NumTu; i++)
            {
                var inputParameter = _do[i];
                var parameter = tuList[i];
                ApplyParameterDO(inputParameter, parameter);
            }
        }

        /// <summary>
        /// Copies a DO slot into a saved control. Value type and control model are looked up in the
        /// parameter's own option lists by description and by index; when none matches,
        /// FirstOrDefault stores null.
        /// </summary>
        void ApplyParameterDO(Iec61850InputParameterProxy parameter, Iec61850ParameterAddressTuDouble tu)
        {
            tu.Ld = parameter.ControlLogicDeviceName;
            tu.Object = parameter.ControlName;
            tu.ControlValueType = tu.ControlValueTypesList.FirstOrDefault(x => x.ShortDescription == parameter.ControlValueType);
            tu.CtlModel = tu.ListCtlModels.FirstOrDefault(x => x.Index == parameter.ControlModel);
        }

        /// <summary>
        /// Writes one matched slot into a saved parameter address. Value path, type code and
        /// nesting are written only when the slot has a value, so without one the old value fields
        /// stay; missing quality or time sets that nesting level to 0 but leaves its path. Each
        /// path index is cut to a byte and written into the parameter's existing nesting entries,
        /// which must hold at least as many entries as the path is long. If the slot's report is
        /// not among the selected entries, FindIndex gives -1, which an unchecked byte cast turns
        /// into 255.
        /// </summary>
        void ApplyParameter(Iec61850InputParameterProxy parameterProxy, Iec61850ParameterAddressBase parameter)
        {
            var basicValue = parameterProxy.BasicValue;
            var qValue = parameterProxy.QValue;
            var timeValue = parameterProxy.TValue;

            // Stores the channel's position among the selected entries that have a report proxy,
            // as written to the device; this is the index that ReportSettingsIndex holds when the
            // wizard is opened again, and it is cut to one byte.
            parameter.ReportIndex = (byte)_importer.SelectedReports.Where(x => x.ReportProxy != null).ToList().FindIndex(x => x.ReportProxy.Report == parameterProxy.Report);

            if (basicValue != null)
            {
                parameter.ValuePath = basicValue.Path;
                parameter.ValueType = GetParameterType(basicValue);

                parameter.ValueNestingLevel = (byte)basicValue.PathIndices.Length;
                for (int iCount = 0; iCount < basicValue.PathIndices.Length; iCount++)
                {
                    // Entries beyond the path length are left untouched; the nesting level set
                    // above records how many are in use.
                    parameter.ValueNestingIndexes[iCount].Value = (byte)basicValue.PathIndices[iCount];
                }
            }

            if (qValue != null)
            {
                parameter.QualityPath = qValue.Path;
                parameter.QualityNestingLevel = (byte)qValue.PathIndices.Length;
                for (int iCount = 0; iCount < qValue.PathIndices.Length; iCount++)
                {
                    parameter.QualityNestingIndexes[iCount].Value = (byte)qValue.PathIndices[iCount];
                }
            }
            else
            {
                parameter.QualityNestingLevel = 0;
            }

            if (timeValue != null)
            {
                parameter.TimePath = timeValue.Path;
                parameter.TimeNestingLevel = (byte)timeValue.PathIndices.Length;
                for (int iCount = 0; iCount < timeValue.PathIndices.Length; iCount++)
                {
                    parameter.TimeNestingIndexes[iCount].Value = (byte)timeValue.PathIndices[iCount];
                }
            }
            else
            {
                parameter.TimeNestingLevel = 0;
            }
        }

        /// <summary>
        /// Maps the value's type name to the stored value type code: BOOLEAN 3, Dbpos 4, Enum and
        /// the INT8 to INT64 names 5, FLOAT32 7. The comparisons are exact and case-sensitive, and
        /// any other name gives 0, the same code ApplyParameter_Empty writes.
        /// </summary>
        byte GetParameterType(BasicValue basicValue)
        {
            if (basicValue.Type == "BOOLEAN") return 3;
            if (basicValue.Type == "Dbpos") return 4;
            if (basicValue.Type == "Enum" || basicValue.Type == "INT8" || basicValue.Type == "INT16" || basicValue.Type == "INT32" || basicValue.Type == "INT64") return 5;
            if (basicValue.Type == "FLOAT32") return 7;
            return 0;
        }

        /// <summary>
        /// Clears a parameter address: type code 0, empty paths and all three nesting levels 0. The
        /// nesting index entries themselves are left as they are.
        /// </summary>
        void ApplyParameter_Empty(Iec61850ParameterAddressBase parameter)
        {
            parameter.ValueType = 0;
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
