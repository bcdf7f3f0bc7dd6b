/*
 * Runs a multi-page wizard that subscribes an IEC 61850 MMS client device to reports from an
 * imported configuration file, and maps report data points and controls onto the device's input
 * and output parameter slots. The constructor fills one shared importer with the device's current
 * reports and stored parameter addresses, builds the pages over that importer, and subscribes to
 * its events. As the user moves through the pages, the importer raises file-import,
 * block-selection, start-of-assignment and finish events. The handlers rebuild the candidate data
 * objects, match stored slots to them, and on finish write connection, report and parameter
 * settings back to the device.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Import;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	/// <summary>
	/// Every page reads and writes the same _importer, so all wizard state passes through it; this
	/// class only seeds that state from the device and writes it back.
	/// </summary>
	public class Iec61850MmsReportWizard : NotifyPropertyChanged
	{
		private const int IndexNotSet = -1;
		private const byte ParameterNotSet = 255;
		private WizardDialog _dialog;
		private WizardPageNavigator _pageNavigator;
		private Iec61850FileImporter _importer;
		/// <summary>
		/// Passed to every ClientReportClass created in Finish and used to look up the device's
		/// report limit.
		/// </summary>
		protected Encs3mV2ViewModel _viewModel;
		private Iec61850Device _mmsDevice;
		private List<WizardPageControl> _controls;
		private Iec61850SelectedControlBlockPage _selectedReport;
		private Iec61850AssignPage _assignPageDI;
		private Iec61850AssignPage _assignPageAI;
		private Iec61850AssignPage _assignPageDO;

		/// <summary>
		/// Raises a property change on every assignment, including the one made by the constructor.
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
		/// Order matters here: the importer must exist before the pages that take it. InitImporter
		/// must run before the stored-parameter seeding, because that seeding writes into list
		/// slots InitImporter creates.
		/// </summary>
		public Iec61850MmsReportWizard(Encs3mV2ViewModel viewModel, Iec61850Device device)
		{
			_viewModel = viewModel;
			mmsDevice = device;
			// Every listed common data class and basic type is enabled, together with reports and
			// controls, so imported FcdaGroups can carry boolean, dbpos, enum, integer and float
			// values plus quality and timestamp values for AddFcdaObject to sort.
			var sclOptions = new SclImporterOptions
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
				StructContents = true,
			};

			_importer = new Iec61850FileImporter(Iec61850FileImporterType.mms)
			{
				SclOptions = sclOptions
			};

			// The report cap comes from the device feature set, not from the file.
			_importer.MaxReportCount = Encs3mV2Features.Device_Mms_ReportsMaxCount(viewModel);

			_selectedReport = new Iec61850SelectedControlBlockPage(_importer, Iec61850SelectedControlBlockType.REPORT);
			_assignPageDI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DI);
			_assignPageAI = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.AI);
			_assignPageDO = new Iec61850AssignPage(_importer, Iec61850MappingParameterTypeEnum.DO);

			// List order is page order: file import, control block selection, then DI, AI and DO
			// assignment.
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
				WindowStartupLocation = WindowStartupLocation.CenterScreen
			};

			InitImporter();

            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.DI);
            InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum.AI);
            InitPredConfiguredParametersDO();
		}

		/// <summary>
		/// Copies each report currently on the device, field by field, into ReportsSettings. A
		/// stored ReportSettingsIndex can then be checked against reports from the newly imported
		/// file in UpdatePreconfiguredParametersReport. Clear first so the list mirrors the device
		/// exactly.
		/// </summary>
		private void InitImporter()
		{
			_importer.ReportsSettings.Clear();
			foreach (var report in _mmsDevice.Client.Reports)
			{
				var newImportReport = new Iec61850FileImporterReport();
				newImportReport.LogicDeviceName = report.Ld;
				newImportReport.Name = report.Name;
				newImportReport.Identifier = report.RptID;
				newImportReport.DatasetPath = report.DataSet;
				newImportReport.ConfRev = report.ConfRev;
				newImportReport.BufTm = report.BufTm;
				newImportReport.IntgPd = report.IntgPd;
				newImportReport.OptFlds_segmentation = report.OptFlds.segmentation;
				newImportReport.OptFlds_conf_revision = report.OptFlds.conf_revision;
				newImportReport.OptFlds_entryID = report.OptFlds.entryID;
				newImportReport.OptFlds_buffer_overflow = report.OptFlds.buffer_overflow;
				newImportReport.OptFlds_data_reference = report.OptFlds.data_reference;
				newImportReport.OptFlds_data_set_name = report.OptFlds.data_set_name;
				newImportReport.OptFlds_reason_for_inclusion = report.OptFlds.reason_for_inclusion;
				newImportReport.OptFlds_report_time_stamp = report.OptFlds.report_time_stamp;
				newImportReport.OptFlds_sequence_number = report.OptFlds.sequence_number;
				newImportReport.TrgOps_general_interrogation = report.TrgOps.general_interrogation;
				newImportReport.TrgOps_integrity = report.TrgOps.integrity;
				newImportReport.TrgOps_data_update = report.TrgOps.data_update;
				newImportReport.TrgOps_quality_change = report.TrgOps.quality_change;
				newImportReport.TrgOps_data_change = report.TrgOps.data_change;
				_importer.ReportsSettings.Add(newImportReport);
			}

			// Each list gets MaxCount UnUse slots named with its prefix and a one-based number
			// padded to two digits, so i = 4 gives "05" and i = 11 gives "12".
			for (int i = 0; i < _importer.MaxCount; i++)
			{
				_importer.ListDI.Add(new Iec61850InputParameterProxy
				{
					Type = Iec61850InputParameterProxyTypeEnum.UnUse,
					Name = "ТС " + (i + 1).ToString().PadLeft(2, '0')
				});
			}
			for (int i = 0; i < _importer.MaxCount; i++)
			{
				_importer.ListAI.Add(new Iec61850InputParameterProxy
				{
					Type = Iec61850InputParameterProxyTypeEnum.UnUse,
					Name = "ТИ " + (i + 1).ToString().PadLeft(2, '0')
				});
			}
			for (int i = 0; i < _importer.MaxCount; i++)
			{
				_importer.ListDO.Add(new Iec61850InputParameterProxy
				{
					Type = Iec61850InputParameterProxyTypeEnum.UnUse,
					Name = "ТУ " + (i + 1).ToString().PadLeft(2, '0')
				});
			}

			// These four handlers are the only way the pages drive this class; each event rebuilds
			// or writes state at one wizard step.
			_importer.FileImportEvent += (o, e) => { FileImport(); };
			_importer.StartAssignedEvent += (o, e) => { StartAssigned(); };
			_importer.SelectedControlBlockEvent += (o, e) => { SelectedControlBlock(); };
			_importer.FinishEvent += (o, e) => { Finish(); };
		}

        /// <summary>
        /// Copies stored DI or AI addresses into proxy slots at an offset of two: stored parameter
        /// i goes into slot i + 2, and the loop stops once slots run out. With 3 stored addresses
        /// and 10 slots, slots 2, 3 and 4 become Set. Only report index and nesting data are
        /// copied; Report and DataObject stay unset until matching in
        /// UpdatePreconfiguredParametersReport.
        /// </summary>
        private void InitPredConfiguredParameters(Iec61850MappingParameterTypeEnum type)
        {
            List<Iec61850ParameterAddress> listParams = ((type == Iec61850MappingParameterTypeEnum.DI) ? mmsDevice.ParametersDI : (type == Iec61850MappingParameterTypeEnum.AI) ? mmsDevice.ParametersAI : mmsDevice.ParametersDI).Select(x => (Iec61850ParameterAddress)x).ToList();
            List<Iec61850InputParameterProxy> listProxy = (type == Iec61850MappingParameterTypeEnum.DI) ? _importer.ListDI : (type == Iec61850MappingParameterTypeEnum.AI) ? _importer.ListAI : _importer.ListDI;
            for (int i = 0; i < listParams.Count; i++)
            {
                if (i + 2 >= listProxy.Count)
                    break;
                Iec61850InputParameterProxy input = listProxy[i + 2];
                Iec61850ParameterAddress parameter = listParams[i];
                input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                input.ReportSettingsIndex = parameter.ReportIndex;
                input.ValueNestingLevel = parameter.ValueNestingLevel;
                // Each slot gets new index lists, so slots never share a list with each other or
                // with the stored address.
                input.ValueNestingIndices = new List<byte>();
                foreach (Iec61850ParameterAddressIndex item in parameter.ValueNestingIndexes)
                    input.ValueNestingIndices.Add(item.Value);
                input.QualityNestingLevel = parameter.QualityNestingLevel;
                input.QualityNestingIndices = new List<byte>();
                foreach (Iec61850ParameterAddressIndex item in parameter.QualityNestingIndexes)
                    input.QualityNestingIndices.Add(item.Value);
                input.TimeNestingLevel = parameter.TimeNestingLevel;
                input.TimeNestingIndices = new List<byte>();
                foreach (Iec61850ParameterAddressIndex item in parameter.TimeNestingIndexes)
                    input.TimeNestingIndices.Add(item.Value);
            }
        }

        /// <summary>
        /// Stored DO addresses go into a separate ListPreconfiguredDO instead of slots, because
        /// they are later matched by control identity (logical device, object name, value type,
        /// model). Clearing first keeps a second call from adding duplicates.
        /// </summary>
        private void InitPredConfiguredParametersDO()
        {
            List<Iec61850ParameterAddressTuDouble> listParams = mmsDevice.ParametersDO.Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();
            _importer.ListPreconfiguredDO.Clear();
            for (int i = 0; i < listParams.Count; i++)
            {
                Iec61850InputParameterProxy input = new Iec61850InputParameterProxy();
                Iec61850ParameterAddressTuDouble parameter = listParams[i];
                input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                input.ControlLogicDeviceName = parameter.Ld;
                input.ControlName = parameter.Object;
                input.ControlValueType = parameter.ControlValueType.ShortDescription;
                input.ControlModel = parameter.CtlModel.Index;
                _importer.ListPreconfiguredDO.Add(input);
            }
        }

        /// <summary>
        /// Shows the wizard modally over the main window; returns true only when DialogResult is
        /// true, and false for both false and null.
        /// </summary>
        public bool ShowDialog()
		{
			bool result = false;
			_dialog.Owner = Application.Current.MainWindow;
			_dialog.ShowDialog();
			if (_dialog.DialogResult != null)
			{
				if (_dialog.DialogResult.Value == true)
					result = true;
			}
			return result;
		}

		/// <summary>
		/// When ReportsProxy is null, the null-conditional comparison is false, so the notice
		/// appears only for an empty, non-null list. The candidate objects are then rebuilt and the
		/// navigator re-checks which steps are reachable.
		/// </summary>
		private void FileImport()
		{
			if (_importer.ReportsProxy?.Count == 0)
			{
				_importer.Notify = "REPORTs not found!";
			}
			UpdateDataObjects();
			_pageNavigator.UpdateStepAvailability();
		}

		/// <summary>
		/// A different report selection changes which FcdaGroups are candidates, so the object
		/// lists and step availability are rebuilt.
		/// </summary>
		private void SelectedControlBlock()
		{
			UpdateDataObjects();
			_pageNavigator.UpdateStepAvailability();
		}

		/// <summary>
		/// Order: invalid report items are dropped first, then every Set slot is reset, then stored
		/// slots are matched again against the current candidates.
		/// </summary>
		private void StartAssigned()
		{
			_importer.ReportRemoveInvalidItems();
			UpdateInputs();
			UpdatePreconfiguredParameters();
		}

        /// <summary>
        /// Matches when the stored nesting level equals the candidate's path length and each stored
        /// index equals the index at the same position. Stored level 3 with [1,0,2] matches path
        /// [1,0,2] but not [1,0,3] or [1,0].
        /// </summary>
        private bool AreEqualPathIndices(Iec61850MappingParameterReport imported, Iec61850InputParameterProxy preconfigured)
        {
            if (preconfigured.ValueNestingLevel != imported.BasicValue.PathIndices.Length)
                return false;
            for (int i = 0; i < preconfigured.ValueNestingIndices.Count; i++)
            {
                if (preconfigured.ValueNestingIndices[i] != imported.BasicValue.PathIndices[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The logical device is compared as IED name joined directly with LD name, the same form
        /// ApplyReport writes into report.Ld. IED "A" with LD "LD0" matches a stored "ALD0".
        /// </summary>
        private bool AreEqualControl(Iec61850MappingParameterControl imported, Iec61850InputParameterProxy preconfigured)
        {
            return (imported.ControlObject.IedName + imported.ControlObject.LogicDeviceName == preconfigured.ControlLogicDeviceName) &&
                (imported.DataObjectName == preconfigured.ControlName) &&
                (imported.ControlObject.ValueType == preconfigured.ControlValueType) &&
                (imported.ControlObject.ModelOrder == preconfigured.ControlModel);
        }

        /// <summary>
        /// For an indexed report, the name gets the proxy's instance suffix from GetInstanceFormat.
        /// The dataset reference is prefixed with IED plus LD and a slash. Segmentation is always
        /// written as false, whatever the file says.
        /// </summary>
        private void ApplyReport(ClientReportClass report, Iec61850FileImporterReportProxy reportProxy)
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
        /// Order: connection settings from the selected IED, then reports rebuilt from scratch,
        /// then parameters. ApplyParameter computes report indices over the same filtered
        /// selection, so an index matches the report's position in Client.Reports. Last comes
        /// padding with default reports.
        /// </summary>
        private void Finish()
		{
			// Connection settings
			_mmsDevice.IP = new IpAddress2();
			_mmsDevice.IP.IPstring = _importer.SelectedIed.Address.IPAddress;
			_mmsDevice.Client.Mms.AP_Title = _importer.SelectedIed.Address.APTitle;
			_mmsDevice.Client.Mms.AE_Qualifer = _importer.SelectedIed.Address.AEQualifier;
			_mmsDevice.Client.Mms.P_Selector = _importer.SelectedIed.Address.PSelector;
			_mmsDevice.Client.Mms.S_Selector = _importer.SelectedIed.Address.SSelector;
			_mmsDevice.Client.Mms.T_Selector = _importer.SelectedIed.Address.TSelector;
			// Report settings
			_mmsDevice.Client.Reports.Clear();
            // Selections without a report proxy are skipped, matching the filter ApplyParameter
            // uses for ReportIndex.
            var selectedReports = _importer.SelectedReports.Where(x => x.ReportProxy != null).ToList();
            foreach (var reportSelected in selectedReports)
            {
				var report = new ClientReportClass(_viewModel);
				ApplyReport(report, reportSelected.ReportProxy);
                _mmsDevice.Client.Reports.Add(report);
            }
            ApplyParameters();

			// Pads up to MinReportCount with default reports: 2 selected with a minimum of 4 adds
			// 2; 5 selected adds none.
			for (int i = _mmsDevice.Client.Reports.Count; i < _importer.MinReportCount; i++)
				_mmsDevice.Client.Reports.Add(new ClientReportClass(_viewModel));
		}

		/// <summary>
		/// Only Set slots are reset; slots of any other type keep their type.
		/// </summary>
		private void UpdateInputs()
		{
			foreach (var item in _importer.ListDI)
			{
				if (item.Type == Iec61850InputParameterProxyTypeEnum.Set)
					item.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
			}
			foreach (var item in _importer.ListAI)
			{
				if (item.Type == Iec61850InputParameterProxyTypeEnum.Set)
					item.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
			}
			foreach (var item in _importer.ListDO)
			{
				if (item.Type == Iec61850InputParameterProxyTypeEnum.Set)
					item.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
			}
		}

		/// <summary>
		/// Rebuilds all three candidate lists from scratch. Each FcdaGroup of each selected report
		/// goes through both the DI and the AI branch of AddFcdaObject, so a group with both
		/// boolean and float values yields candidates in both lists. DO candidates are only
		/// controls with a BOOLEAN or BIT-STRING value type and ModelOrder 1 or 4.
		/// </summary>
		private void UpdateDataObjects()
		{
			_importer.ObjectsDI.Clear();
			_importer.ObjectsAI.Clear();
			_importer.ObjectsDO.Clear();
			var selectedReports = _importer.SelectedReports.Where(x => x.ReportProxy != null).ToList();
			foreach (var reportSelected in selectedReports)
			{
				foreach (var dataObject in reportSelected?.ReportProxy.Report.FcdaGroups)
				{
					AddFcdaObject(reportSelected, Iec61850MappingParameterTypeEnum.DI, dataObject);
					AddFcdaObject(reportSelected, Iec61850MappingParameterTypeEnum.AI, dataObject);
				}
			}
			var tuDO = _importer.Controls
				.Where(x => x.ValueType == "BOOLEAN" || x.ValueType == "BIT-STRING")
				.Where(x => x.ModelOrder == 1 || x.ModelOrder == 4);
			foreach (var dataObject in tuDO)
				_importer.ObjectsDO.Add(new Iec61850MappingParameterControl(_importer, Iec61850MappingParameterTypeEnum.DO, dataObject));
		}

        /// <summary>
        /// For each slot from index 2, the same offset used when seeding, candidates are narrowed
        /// first. A slot without a Report is compared through AreEqualReport with the stored report
        /// settings at its ReportSettingsIndex; if that index is out of range, every candidate
        /// stays. A slot with a Report is compared by reference. The slot is then reset to UnUse
        /// and set again only by the first candidate that matches.
        /// </summary>
        private void UpdatePreconfiguredParametersReport(int reportIndex, Iec61850MappingParameterTypeEnum type)
        {
            List<Iec61850InputParameterProxy> listProxy = (type == Iec61850MappingParameterTypeEnum.DI) ? _importer.ListDI : (type == Iec61850MappingParameterTypeEnum.AI) ? _importer.ListAI : _importer.ListDI;
            ObservableCollection<Iec61850MappingParameter> listParams = (type == Iec61850MappingParameterTypeEnum.DI) ? _importer.ObjectsDI : (type == Iec61850MappingParameterTypeEnum.AI) ? _importer.ObjectsAI : _importer.ObjectsDI;
            for (int i = 2; i < listProxy.Count; i++)
            {
                Iec61850InputParameterProxy input = listProxy[i];
                // Every entry in ObjectsDI and ObjectsAI is created as
                // Iec61850MappingParameterReport by AddMappingParameters, which is what this cast
                // relies on.
                List<Iec61850MappingParameterReport> parameters = listParams.Select(x => (Iec61850MappingParameterReport)x).ToList();
                if (input.Report == null)
                {
                    if (input.ReportSettingsIndex < _importer.ReportsSettings.Count)
                    {
                        parameters = parameters.Where(x => _importer.AreEqualReport(
                            _importer.ReportsSettings[input.ReportSettingsIndex],
                            x.ReportSelected.ReportProxy.Report,
                            x.ReportSelected.ReportProxy.Instance)).ToList();
                    }
                }
                else
                {
                    parameters = parameters.Where(x => x.ReportSelected.ReportProxy.Report == input.Report).ToList();
                }

                input.Type = Iec61850InputParameterProxyTypeEnum.UnUse;
                foreach (Iec61850MappingParameterReport param in parameters)
                {
                    // A slot with no data object yet is matched by path indices and takes the
                    // candidate's report, data object and value, quality and time references. A
                    // slot that already has a data object is matched by that object and only takes
                    // the report.
                    if (input.DataObject == null)
                    {
                        if (!AreEqualPathIndices(param, input))
                            continue;

                        input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                        input.Report = param.ReportSelected.ReportProxy.Report;
                        input.DataObject = param.DataObject;
                        input.BasicValue = param.BasicValue;
                        input.QValue = param.QValue;
                        input.TValue = param.TValue;
                        // The back link is what ApplyParameters checks to count this slot as
                        // assigned.
                        param.SelectedParameter = input;

                        break;
                    }
                    else if (input.DataObject == param.DataObject)
                    {
                        input.Type = Iec61850InputParameterProxyTypeEnum.Set;
                        input.Report = param.ReportSelected.ReportProxy.Report;
                        param.SelectedParameter = input;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// DI and AI slots are matched only when at least one report is selected. Stored DO entry i
        /// goes into ListDO slot i + 2, which is set to Set even when no control matches. Only a
        /// match attaches the data object and the back link that ApplyParameters counts.
        /// </summary>
        private void UpdatePreconfiguredParameters()
        {
            if (_importer.SelectedReports.Count > 0)
            {
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.DI);
                UpdatePreconfiguredParametersReport(0, Iec61850MappingParameterTypeEnum.AI);
            }

            for (int i = 0; i < _importer.ListPreconfiguredDO.Count; i++)
            {
                if (i + 2 >= _importer.ListDO.Count)
                    break;
                Iec61850InputParameterProxy input = _importer.ListDO[i + 2];
                Iec61850InputParameterProxy parameter = _importer.ListPreconfiguredDO[i];
                input.Type = Iec61850InputParameterProxyTypeEnum.Set;

                foreach (Iec61850MappingParameterControl control in _importer.ObjectsDO)
                {
                    if (AreEqualControl(control, parameter))
                    {
                        input.DataObject = control.DataObject;
                        control.SelectedParameter = input;
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Returns the first quality or timestamp value that is no longer than the state's path and
		/// equals it at every position except its own last index. State [2,0,1] with quality
		/// [2,0,3] compares positions 0 and 1 and matches. A candidate [2,1,4] fails at position 1.
		/// A candidate of length 0 or 1 has nothing to compare and matches. Returns null when
		/// nothing matches or the array is empty.
		/// </summary>
		private BasicValue FindDependValue(BasicValue state, BasicValue[] dependStates)
		{
			BasicValue value = null;
			foreach (var dependState in dependStates)
            {
				if (state.PathIndices.Length >= dependState.PathIndices.Length)
				{
					value = dependState;
					for (var i = 0; i < value.PathIndices.Length - 1; i++)
					{
						if (state.PathIndices[i] != dependState.PathIndices[i])
						{
							value = null;
							break;
						}
					}
					if (value != null)
						break;
				}
			}
			return value;
		}

        /// <summary>
        /// Adds one candidate per value, each with the quality and timestamp values tied to it,
        /// either of which may be null.
        /// </summary>
        private void AddMappingParameters(Iec61850FileImporterReportSelected reportSelected, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject, BasicValue[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                BasicValue qualityValue = FindDependValue(values[i], dataObject.QualityValues);
                BasicValue timeValue = FindDependValue(values[i], dataObject.TimestampValues);
                var parameters = (type == Iec61850MappingParameterTypeEnum.DI) ? _importer.ObjectsDI : (type == Iec61850MappingParameterTypeEnum.AI) ? _importer.ObjectsAI : _importer.ObjectsDI;
                parameters.Add(new Iec61850MappingParameterReport(_importer, reportSelected, type, dataObject, values[i], qualityValue, timeValue));
            }
        }

		/// <summary>
		/// DI takes boolean and dbpos values; any other type takes the AI branch with float32, int8
		/// to int64 and enum values. Every non-empty array is added, not just the first, so one
		/// group can give several candidates per type.
		/// </summary>
		private void AddFcdaObject(Iec61850FileImporterReportSelected reportSelected, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject)
		{
			if (type == Iec61850MappingParameterTypeEnum.DI)
			{
				var dataTypeDI = string.Empty;
				if (dataObject.BooleanValues.Length > 0)
				{
					dataTypeDI = "Boolean";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.BooleanValues);
				}
				if (dataObject.DbposValues.Length > 0)
				{
					dataTypeDI = "Dbpos";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.DbposValues);
				}
			}
			else
			{
				var dataTypeAI = string.Empty;
				if (dataObject.Float32Values.Length > 0)
				{
					dataTypeAI = "Float";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.Float32Values);
				}
				if (dataObject.Int8Values.Length > 0)
				{
					dataTypeAI = "Integer";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.Int8Values);
				}
				if (dataObject.Int16Values.Length > 0)
				{
					dataTypeAI = "Integer";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.Int16Values);
				}
				if (dataObject.Int32Values.Length > 0)
				{
					dataTypeAI = "Integer";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.Int32Values);
				}
				if (dataObject.Int64Values.Length > 0)
				{
					dataTypeAI = "Integer";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.Int64Values);
				}
				if (dataObject.EnumValues.Length > 0)
				{
					dataTypeAI = "Enum";
					AddMappingParameters(reportSelected, type, dataObject, dataObject.EnumValues);
				}
			}
		}

        /// <summary>
        /// A slot counts only if it is Set and some candidate's SelectedParameter points to it.
        /// Counted slots are written in list order to the device parameters of matching type, so
        /// gaps close: DI slots 2 and 5 assigned give NumTs = 2 and fill Ts parameters 0 and 1. The
        /// device lists must hold at least as many entries as are counted.
        /// </summary>
        private void ApplyParameters()
		{
			List<Iec61850InputParameterProxy> inputsDI = _importer.ListDI
                .Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                .Where(x => _importer.ObjectsDI.Count(y => y.SelectedParameter == x) > 0).ToList();
			List<Iec61850InputParameterProxy> inputsAI = _importer.ListAI
                .Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                .Where(x => _importer.ObjectsAI.Count(y => y.SelectedParameter == x) > 0).ToList();
			List<Iec61850InputParameterProxy> inputsDO = _importer.ListDO
                .Where(x => x.Type == Iec61850InputParameterProxyTypeEnum.Set)
                .Where(x => _importer.ObjectsDO.Count(y => y.SelectedParameter == x) > 0).ToList();

			mmsDevice.NumTs = (ushort)inputsDI.Count;
			var listTs = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
			for (int i = 0; i < mmsDevice.NumTs; i++)
			{
				Iec61850InputParameterProxy tsParameterProxy = inputsDI[i];
				Iec61850ParameterAddress tsParameter = listTs[i];
                // A counted slot with neither a data object nor a value has its address cleared
                // instead of written.
                if (tsParameterProxy.DataObject == null && tsParameterProxy.BasicValue == null)
                {
                    ApplyParameter_Empty(tsParameter);
                }
                else
                {
                    ApplyParameter(tsParameterProxy, tsParameter);
                }
			}

			mmsDevice.NumTi = (ushort)inputsAI.Count;
			var listTi = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
			for (int i = 0; i < mmsDevice.NumTi; i++)
			{
				var tiParameterProxy = inputsAI[i];
				var tiParameter = listTi[i];
                if (tiParameterProxy.DataObject == null && tiParameterProxy.BasicValue == null)
                {
                    ApplyParameter_Empty(tiParameter);
                }
                else
                {
                    ApplyParameter(tiParameterProxy, tiParameter);
                }
			}

			mmsDevice.NumTu = (ushort)inputsDO.Count;
			var listTu = mmsDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Tu).Select(x => (Iec61850ParameterAddressTuDouble)x).ToList();
			for (int i = 0; i < mmsDevice.NumTu; i++)
			{
				var tuParameterProxy = inputsDO[i];
				var tuParameter = listTu[i];
                ApplyParameterDO(tuParameterProxy, tuParameter);
            }
		}

        /// <summary>
        /// Value type and control model are looked up in the target's own option lists by short
        /// description and index; FirstOrDefault yields null when none matches.
        /// </summary>
        private void ApplyParameterDO(Iec61850InputParameterProxy parameter, Iec61850ParameterAddressTuDouble tu)
        {
            tu.Ld = parameter.ControlLogicDeviceName;
            tu.Object = parameter.ControlName;
            tu.ControlValueType = tu.ControlValueTypesList.FirstOrDefault(x => x.ShortDescription == parameter.ControlValueType);
            tu.CtlModel = tu.ListCtlModels.FirstOrDefault(x => x.Index == parameter.ControlModel);
        }

		private void ApplyParameter(Iec61850InputParameterProxy parameterProxy, Iec61850ParameterAddress parameter)
		{
			var basicValue = parameterProxy.BasicValue;
			var qualityValue = parameterProxy.QValue;
			var timeValue = parameterProxy.TValue;
			// ReportIndex is the position of the slot's report among the selected reports that
			// have a report proxy, as written to the device, stored as a byte.
			parameter.ReportIndex = (byte)_importer.SelectedReports.Where(x => x.ReportProxy != null).ToList().FindIndex(x => x.ReportProxy.Report == parameterProxy.Report);
			// With no basic value, the stored value path, type and nesting stay unchanged.
			// Otherwise the nesting level is the path length and each index is narrowed to a byte
			// into an existing index entry, so the entry list must be at least that long.
			if (basicValue != null)
			{
				parameter.ValuePath = basicValue.Path;
				parameter.ValueType = GetParameterType(basicValue);
				parameter.ValueNestingLevel = (byte)basicValue.PathIndices.Length;
				for (int i = 0; i < basicValue.PathIndices.Length; i++)
				{
					parameter.ValueNestingIndexes[i].Value = (byte)basicValue.PathIndices[i];
				}
			}
			if (qualityValue != null)
			{
				parameter.QualityPath = qualityValue.Path;
				parameter.QualityNestingLevel = (byte)qualityValue.PathIndices.Length;
				for (int i = 0; i < qualityValue.PathIndices.Length; i++)
				{
					parameter.QualityNestingIndexes[i].Value = (byte)qualityValue.PathIndices[i];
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
				for (int i = 0; i < timeValue.PathIndices.Length; i++)
				{
					parameter.TimeNestingIndexes[i].Value = (byte)timeValue.PathIndices[i];
				}
			}
			else
			{
				parameter.TimeNestingLevel = 0;
			}
		}

		/// <summary>
		/// Maps value type names, compared exactly and case-sensitively, to codes: BOOLEAN 3, Dbpos
		/// 4, Enum and INT8 to INT64 5, FLOAT32 7, anything else 0.
		/// </summary>
		private byte GetParameterType(BasicValue basicValue)
		{
			if (basicValue.Type == "BOOLEAN")
				return 3;
			if (basicValue.Type == "Dbpos")
				return 4;
			if (basicValue.Type == "Enum" || basicValue.Type == "INT8" || basicValue.Type == "INT16" || basicValue.Type == "INT32" || basicValue.Type == "INT64")
				return 5;
			if (basicValue.Type == "FLOAT32")
				return 7;
			return 0;
		}

		/// <summary>
		/// Clears type, paths and levels; the index entries and ReportIndex are left as they were,
		/// and a level of 0 means none of those entries are read.
		/// </summary>
		private void ApplyParameter_Empty(Iec61850ParameterAddress parameter)
		{
			parameter.ValueType = 0;
			parameter.ValuePath = string.Empty;
			parameter.ValueNestingLevel = 0;
			parameter.QualityPath = string.Empty;
			parameter.QualityNestingLevel = 0;
			parameter.TimePath = string.Empty;
			parameter.TimeNestingLevel = 0;
		}

		/// <summary>
		/// Releases nothing; the wizard holds no resource of its own to free.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
