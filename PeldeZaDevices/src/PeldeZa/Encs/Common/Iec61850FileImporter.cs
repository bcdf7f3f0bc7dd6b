/*
 * Loads an SCL file through SclImporter and keeps only the IEDs that carry GOOSE, report or
 * control blocks, exposing them as observable collections for a selection UI. Setting SelectedIed
 * refills Gooses, ReportsProxy and Controls. It then tries to match the stored block settings
 * (IedName, CbName, ReportsSettings and the like) so the matching GOOSE or reports are
 * preselected, depending on Type. SelectedReports holds report slots whose count the add and
 * remove commands keep between MinReportCount and MaxReportCount. The stored settings should be
 * assigned before TryImportIeds so that InitScl can find the earlier IED by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Import;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Stored block settings in the plain properties are compared field by field with imported
    /// blocks. The events carry no sender or data and only signal that something happened.
    /// </summary>
    public class Iec61850FileImporter : NotifyPropertyChanged
    {
        private ObservableCollection<Ied> _ieds;
        private Ied _selectedIed;
        private ObservableCollection<Goose> _gooses;
        private Goose _selectedGoose;
        private ObservableCollection<Iec61850FileImporterReportProxy> _reports;
        private ObservableCollection<Control> _controls;
        /// <summary>
        /// Empty after construction and at the start of each import; it holds an error message when
        /// the last import threw.
        /// </summary>
        private string _notify;

        public event EventHandler<object> FileImportEvent;
        public event EventHandler<object> SelectedControlBlockEvent;
        public event EventHandler<object> StartAssignedEvent;
        public event EventHandler<object> FinishEvent;

        /// <summary>
        /// Chooses the matching mode: goose matches the GOOSE fields in UpdateIed and enables
        /// PathDescription, while mms rebuilds SelectedReports from ReportsSettings.
        /// </summary>
        public Iec61850FileImporterType Type { get; set; }

        public SclImporterOptions SclOptions { get; set; }

        public int MaxCount { get; set; }

        public int MinReportCount { get; set; }

        public int MaxReportCount { get; set; }

        public string AP_Title { get; set; }

        public ushort AE_Qualifer { get; set; }

        public uint P_Selector { get; set; }

        public ushort S_Selector { get; set; }

        public ushort T_Selector { get; set; }

        /// <summary>
        /// Read by InitScl to reselect an IED by name, and overwritten by UpdateIed with the name
        /// of the IED now selected.
        /// </summary>
        public string IedName { get; set; }

        public string LogicDeviceName { get; set; }

        public string CbName { get; set; }

        public string Identifier { get; set; }

        public string DatasetPath { get; set; }

        public uint ConfRev { get; set; }

        /// <summary>
        /// AreEqualGoose calls Replace on this, so it must be non-null in goose mode; colons become
        /// dashes before the comparison, so "AA:BB" matches an imported "AA-BB".
        /// </summary>
        public string GooseMacAddress { get; set; }

        public int GooseAppId { get; set; }

        public int GooseVlanId { get; set; }

        public int GooseVlanPriority { get; set; }

        /// <summary>
        /// In mms mode each entry yields exactly one slot in SelectedReports, either bound to a
        /// matching proxy or left empty.
        /// </summary>
        public List<Iec61850FileImporterReport> ReportsSettings { get; set; }

        /// <summary>
        /// These two sentinel instances are shared by ListDI, ListAI and ListDO, so the same object
        /// appears in all three lists.
        /// </summary>
        public Iec61850InputParameterProxy InputParameterProxyNotSet { get; set; }

        public Iec61850InputParameterProxy InputParameterProxyNew { get; set; }

        public List<Iec61850InputParameterProxy> ListDI { get; set; }

        public List<Iec61850InputParameterProxy> ListAI { get; set; }

        public List<Iec61850InputParameterProxy> ListDO { get; set; }

        public List<Iec61850InputParameterProxy> ListPreconfiguredDI { get; set; }

        public List<Iec61850InputParameterProxy> ListPreconfiguredAI { get; set; }

        public List<Iec61850InputParameterProxy> ListPreconfiguredDO { get; set; }

        public ObservableCollection<Iec61850MappingParameter> ObjectsDI { get; set; }

        public ObservableCollection<Iec61850MappingParameter> ObjectsAI { get; set; }

        public ObservableCollection<Iec61850MappingParameter> ObjectsDO { get; set; }

        public ObservableCollection<Ied> Ieds
        {
            get { return _ieds; }
            private set
            {
                _ieds = value;
                OnPropertyChanged("Ieds");
                OnPropertyChanged("SelectedIed");
            }
        }

        /// <summary>
        /// Falls back to the first IED without storing it, so _selectedIed can stay null while the
        /// getter returns an IED; InitScl therefore checks the field, not the property.
        /// </summary>
        public Ied SelectedIed
        {
            get
            {
                if (_selectedIed != null)
                    return _selectedIed;
                if (Ieds?.Count > 0)
                    return Ieds.First();
                return _selectedIed;
            }
            set
            {
                _selectedIed = value;
                UpdateIed();
            }
        }

        /// <summary>
        /// Rebuilds every per-IED collection from the selected IED and reapplies the stored
        /// settings. The constructor must already have created all collections and both commands.
        /// </summary>
        private void UpdateIed()
        {
            Gooses.Clear();
            ReportsProxy.Clear();
            Controls.Clear();
            // Clearing the field makes the SelectedGoose getter fall back to the first GOOSE until
            // a match is found.
            _selectedGoose = null;

            if (SelectedIed != null)
            {
                if (SelectedIed?.Goose != null)
                {
                    foreach (Goose goose in SelectedIed?.Goose)
                        Gooses.Add(goose);
                }

                if (SelectedIed?.Reports != null)
                {
                    foreach (Report report in SelectedIed?.Reports)
                    {
                        if (report.IsIndexed)
                        {
                            // An indexed report expands into EnabledMax proxies numbered from 1;
                            // for example, EnabledMax 3 gives instances 1, 2 and 3, shown as
                            // NamePath01 to NamePath03. With EnabledMax 0 the report adds nothing.
                            for (int i = 0; i < report.EnabledMax; i++)
                                ReportsProxy.Add(new Iec61850FileImporterReportProxy(report, i + 1));
                        }
                        else
                        {
                            ReportsProxy.Add(new Iec61850FileImporterReportProxy(report, 1));
                        }
                    }
                }

                if (SelectedIed?.Controls != null)
                {
                    foreach (Control control in SelectedIed?.Controls)
                        Controls.Add(control);
                }
            }

            // Every GOOSE is tested and a later mismatch does not clear an earlier match, so the
            // last matching GOOSE wins. Each iteration raises SelectedControlBlockEvent, and when
            // the list is empty nothing is raised.
            if (Type == Iec61850FileImporterType.goose)
            {
                foreach (Goose goose in Gooses)
                {
                    if (AreEqualGoose(goose))
                        SelectedGoose = goose;
                    else
                        UpdateSelectedGoose();
                }
            }

            // Cleared in both modes, so in goose mode SelectedReports ends up empty.
            SelectedReports.Clear();
            if (Type == Iec61850FileImporterType.mms)
            {
                for (int i = 0; i < ReportsSettings.Count; i++)
                {
                    bool found = false;
                    foreach (Iec61850FileImporterReportProxy reportProxy in ReportsProxy)
                    {
                        // Gives the proxy's 1-based position among proxies of the same Report;
                        // because instances are added consecutively this equals its Instance. The
                        // third proxy of a report gets index 2 plus 1, which is 3.
                        int instance = ReportsProxy.Where(x => x.Report == reportProxy.Report).ToList().IndexOf(reportProxy) + 1;
                        if (AreEqualReport(ReportsSettings[i], reportProxy.Report, instance))
                        {
                            found = true;
                            // The initializer sets Import before ReportProxy; the ReportProxy
                            // setter calls Import.SelectedControlBlock, so the reverse order would
                            // hit a null Import.
                            ReportAddItem(new Iec61850FileImporterReportSelected { Import = this, ReportProxy = reportProxy });
                            SelectedControlBlock();
                            break;
                        }
                    }

                    // An unmatched setting still takes a slot, so the slot count follows
                    // ReportsSettings.Count and is not capped by MaxReportCount.
                    if (!found)
                        ReportAddItem(new Iec61850FileImporterReportSelected { Import = this });
                }

                // Guarantees at least one, possibly empty, slot in mms mode even with no stored
                // settings.
                if (SelectedReports.Count == 0)
                    ReportAddItem(new Iec61850FileImporterReportSelected { Import = this });
            }

            // Slots were added directly, so the commands must re-evaluate their CanExecute.
            UpdateSelectedReportsCommand();
            IedName = SelectedIed?.Name;
            OnPropertyChanged("SelectedIed");
            OnPropertyChanged("Gooses");
            OnPropertyChanged("ReportsProxy");
            OnPropertyChanged("Controls");
            OnPropertyChanged("SelectedGoose");
        }

        public ObservableCollection<Goose> Gooses
        {
            get { return _gooses; }
            private set
            {
                _gooses = value;
                OnPropertyChanged("Gooses");
                OnPropertyChanged("SelectedGoose");
            }
        }

        /// <summary>
        /// Uses the same fallback as SelectedIed: with nothing chosen it reports the first GOOSE
        /// while the field stays null.
        /// </summary>
        public Goose SelectedGoose
        {
            get
            {
                if (_selectedGoose != null)
                    return _selectedGoose;
                if (Gooses?.Count > 0)
                    return Gooses.First();
                return _selectedGoose;
            }
            set
            {
                _selectedGoose = value;
                UpdateSelectedGoose();
            }
        }

        /// <summary>
        /// Notifies the UI and raises SelectedControlBlockEvent; UpdateIed also calls it for GOOSEs
        /// that do not match.
        /// </summary>
        private void UpdateSelectedGoose()
        {
            OnPropertyChanged("SelectedGoose");
            SelectedControlBlock();
        }

        public ObservableCollection<Iec61850FileImporterReportProxy> ReportsProxy
        {
            get { return _reports; }
            private set
            {
                _reports = value;
                OnPropertyChanged("ReportsProxy");
            }
        }

        public ObservableCollection<Iec61850FileImporterReportSelected> SelectedReports { get; set; }

        public DelegateCommand AddReportCommand { get; set; }

        /// <summary>
        /// With the default MaxReportCount of 1, adding is allowed only while there are no slots.
        /// </summary>
        private bool ReportIsCanAdd()
        {
            return SelectedReports.Count < MaxReportCount;
        }

        private void ReportAdd()
        {
            ReportAddItem(new Iec61850FileImporterReportSelected { Import = this });
        }

        public void ReportAddItem(Iec61850FileImporterReportSelected report)
        {
            SelectedReports.Add(report);
            UpdateSelectedReportsCommand();
        }

        public DelegateCommand RemoveReportCommand { get; set; }

        private bool ReportIsCanRemove()
        {
            return SelectedReports.Count > MinReportCount;
        }

        /// <summary>
        /// Removes the slot carried by the command's sender; ReportRemoveItem ignores a null
        /// sender.
        /// </summary>
        private void ReportRemove()
        {
            ReportRemoveItem((Iec61850FileImporterReportSelected)RemoveReportCommand.sender);
        }

        /// <summary>
        /// Slot names derive from list position, so every remaining slot refreshes its Name.
        /// Removing Report 1 of three makes the former Report 2 show as Report 1.
        /// </summary>
        public void ReportRemoveItem(Iec61850FileImporterReportSelected report)
        {
            if (report == null)
                return;

            SelectedReports.Remove(report);
            UpdateSelectedReportsCommand();
            SelectedControlBlock();
            foreach (Iec61850FileImporterReportSelected selected in SelectedReports)
                selected.UpdateName();
        }

        /// <summary>
        /// Removes empty slots first, because the grouping below reads ReportProxy.Report and would
        /// fail on a null proxy. It then keeps only the first slot per Report, so two instances of
        /// one indexed report count as duplicates.
        /// </summary>
        public void ReportRemoveInvalidItems()
        {
            List<Iec61850FileImporterReportSelected> emptyReports = SelectedReports.Where(x => x.ReportProxy == null).ToList();
            foreach (Iec61850FileImporterReportSelected report in emptyReports)
                ReportRemoveItem(report);

            List<Iec61850FileImporterReportSelected> uniqueReports = SelectedReports
                .GroupBy(x => x.ReportProxy.Report)
                .Select(x => x.First())
                .ToList();
            List<Iec61850FileImporterReportSelected> duplicateReports = SelectedReports.Where(x => !uniqueReports.Contains(x)).ToList();
            foreach (Iec61850FileImporterReportSelected report in duplicateReports)
                ReportRemoveItem(report);
        }

        private void UpdateSelectedReportsCommand()
        {
            AddReportCommand.RaiseCanExecuteChanged();
            RemoveReportCommand.RaiseCanExecuteChanged();
        }

        public ObservableCollection<Control> Controls
        {
            get { return _controls; }
            private set
            {
                _controls = value;
                OnPropertyChanged("Controls");
            }
        }

        public string FileName { get; private set; }

        public string Notify
        {
            get { return _notify; }
            set
            {
                _notify = value;
                OnPropertyChanged("Notify");
            }
        }

        /// <summary>
        /// Used only in goose mode. It prefers the GOOSE identifier and otherwise builds
        /// IedName/Name, which is just "/" when there is no GOOSE.
        /// </summary>
        public string PathDescription
        {
            get
            {
                if (Type != Iec61850FileImporterType.goose)
                    return string.Empty;

                if (!string.IsNullOrEmpty(SelectedGoose?.Identifier))
                    return SelectedGoose?.Identifier ?? "";
                return SelectedGoose?.IedName + "/" + SelectedGoose?.Name;
            }
        }

        /// <summary>
        /// Creates every collection and both commands before any selection can run UpdateIed.
        /// Defaults: all SCL parts are loaded, and between zero and one report slot is allowed.
        /// </summary>
        public Iec61850FileImporter(Iec61850FileImporterType type)
        {
            ReportsSettings = new List<Iec61850FileImporterReport>();
            Ieds = new ObservableCollection<Ied>();
            Gooses = new ObservableCollection<Goose>();
            ReportsProxy = new ObservableCollection<Iec61850FileImporterReportProxy>();
            SelectedReports = new ObservableCollection<Iec61850FileImporterReportSelected>();
            Controls = new ObservableCollection<Control>();
            AddReportCommand = new DelegateCommand(a => ReportAdd(), p => ReportIsCanAdd());
            RemoveReportCommand = new DelegateCommand(a => ReportRemove(), p => ReportIsCanRemove());

            InputParameterProxyNotSet = new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.NotSet, Name = "-" };
            InputParameterProxyNew = new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.New, Name = "Новый параметр" };

            ObjectsDI = new ObservableCollection<Iec61850MappingParameter>();
            ObjectsAI = new ObservableCollection<Iec61850MappingParameter>();
            ObjectsDO = new ObservableCollection<Iec61850MappingParameter>();

            // Each of the three lists starts with the not-set and new-parameter sentinels in that
            // order; the preconfigured lists start empty.
            ListDI = new List<Iec61850InputParameterProxy>();
            ListDI.Add(InputParameterProxyNotSet);
            ListDI.Add(InputParameterProxyNew);
            ListAI = new List<Iec61850InputParameterProxy>();
            ListAI.Add(InputParameterProxyNotSet);
            ListAI.Add(InputParameterProxyNew);
            ListDO = new List<Iec61850InputParameterProxy>();
            ListDO.Add(InputParameterProxyNotSet);
            ListDO.Add(InputParameterProxyNew);

            ListPreconfiguredDI = new List<Iec61850InputParameterProxy>();
            ListPreconfiguredAI = new List<Iec61850InputParameterProxy>();
            ListPreconfiguredDO = new List<Iec61850InputParameterProxy>();

            Type = type;
            SclOptions = SclImporterOptions.All;
            MaxCount = 64;
            MinReportCount = 0;
            MaxReportCount = 1;
            Notify = string.Empty;
        }

        /// <summary>
        /// Clears the previous results and loads the file at path. It raises FileImportEvent on
        /// success and on failure, and returns false on an exception. Otherwise it returns true
        /// when the selected IED has at least one GOOSE, report proxy or control.
        /// </summary>
        public bool TryImportIeds(string path)
        {
            Ieds.Clear();
            Gooses.Clear();
            ReportsProxy.Clear();
            Controls.Clear();
            Notify = string.Empty;

            try
            {
                FileName = Path.GetFileName(path);
                using (StreamReader reader = File.OpenText(path))
                {
                    Ied[] goosesIeds = new Ied[0];
                    Ied[] reportsIeds = new Ied[0];
                    Ied[] controlsIeds = new Ied[0];
                    // Each option flag decides whether IEDs holding that block type are collected;
                    // an IED with none of the enabled types is dropped.
                    Ied[] ieds = SclImporter.Load(reader, SclOptions);

                    if (SclOptions.LoadGoose)
                        goosesIeds = ieds.Where(x => x.Goose.Length != 0).ToArray();
                    if (SclOptions.LoadReports)
                        reportsIeds = ieds.Where(x => x.Reports.Length != 0).ToArray();
                    if (SclOptions.LoadControls)
                        controlsIeds = ieds.Where(x => x.Controls.Length != 0).ToArray();

                    // Order is GOOSE-bearing IEDs, then report-bearing, then control-bearing.
                    // Distinct removes repeats of an IED found by more than one filter and keeps
                    // its first position.
                    ieds = goosesIeds.Concat(reportsIeds).ToArray();
                    ieds = ieds.Concat(controlsIeds).ToArray();
                    ieds = ieds.Distinct().ToArray();

                    foreach (Ied ied in ieds)
                        Ieds.Add(ied);

                    // Selection runs after Ieds is filled, so stored settings can be matched
                    // against the new data.
                    InitScl();
                }
            }
            catch (Exception ex)
            {
                Notify = "Ошибка файла: " + ex.Message;
                AppServices.Log.Write(ex);
                FileImportEvent?.Invoke(null, null);
                return false;
            }

            FileImportEvent?.Invoke(null, null);
            return Gooses?.Count != 0 || ReportsProxy?.Count != 0 || Controls?.Count != 0;
        }

        /// <summary>
        /// Resets the field so the null check below shows whether any IED matched by name. Each
        /// match runs UpdateIed, and the last match wins. With no IEDs, SelectedIed is set to null,
        /// which still clears the collections and, in mms mode, rebuilds empty slots.
        /// </summary>
        private void InitScl()
        {
            _selectedIed = null;
            foreach (Ied ied in Ieds)
            {
                if (ied.Name == IedName)
                    SelectedIed = ied;
            }

            if (_selectedIed == null)
                SelectedIed = Ieds.FirstOrDefault();
        }

        public void StartAssigned()
        {
            StartAssignedEvent?.Invoke(null, null);
        }

        public void Finish()
        {
            FinishEvent?.Invoke(null, null);
        }

        public void SelectedControlBlock()
        {
            SelectedControlBlockEvent?.Invoke(null, null);
        }

        /// <summary>
        /// True only when all ten GOOSE fields equal the stored values.
        /// </summary>
        public bool AreEqualGoose(Goose imported)
        {
            return imported.IedName == IedName
                && imported.LogicDeviceName == LogicDeviceName
                && imported.Name == CbName
                && imported.Identifier == Identifier
                && imported.DatasetPath == DatasetPath
                && imported.ConfRev == ConfRev
                && imported.MacAddress == GooseMacAddress.Replace(':', '-')
                && imported.AppId == GooseAppId
                && imported.VlanId == GooseVlanId
                && imported.VlanPriority == GooseVlanPriority;
        }

        /// <summary>
        /// The stored LogicDeviceName holds the IED and device names joined with no separator. IED1
        /// with LD0 must be stored as IED1LD0, and its DatasetPath as IED1LD0/ followed by the
        /// imported dataset path.
        /// </summary>
        public bool AreEqualReport(Iec61850FileImporterReport report, Report imported, int instance)
        {
            if (imported.IedName + imported.LogicDeviceName != report.LogicDeviceName)
                return false;

            // Indexed reports add a two-digit instance, so instance 3 gives NamePath03 and
            // instance 12 gives NamePath12; non-indexed reports compare the bare NamePath.
            string name = imported.IsIndexed
                ? imported.NamePath + instance.ToString().PadLeft(2, '0')
                : imported.NamePath;

            return name == report.Name
                && imported.Identifier == report.Identifier
                && imported.IedName + imported.LogicDeviceName + "/" + imported.DatasetPath == report.DatasetPath
                && imported.ConfRev == report.ConfRev
                && imported.IntgPd == report.IntgPd
                && imported.BufTm == report.BufTm;
        }
    }

    /// <summary>
    /// One selectable instance of a report. Name always appends the padded instance, so a
    /// non-indexed report with instance 1 shows NamePath01.
    /// </summary>
    public class Iec61850FileImporterReportProxy : NotifyPropertyChanged
    {
        public Report Report { get; set; }

        public int Instance { get; set; }

        public string Name
        {
            get { return Report.NamePath + GetInstanceFormat(); }
        }

        public Iec61850FileImporterReportProxy(Report report, int instance)
        {
            Report = report;
            Instance = instance;
        }

        public string GetInstanceFormat()
        {
            return Instance.ToString().PadLeft(2, '0');
        }
    }

    /// <summary>
    /// One report slot in SelectedReports, named by its 1-based position; a slot not in the list
    /// shows as Report 0.
    /// </summary>
    public class Iec61850FileImporterReportSelected : NotifyPropertyChanged
    {
        private Iec61850FileImporterReportProxy _reportProxy;

        public Iec61850FileImporter Import { get; set; }

        public string Name
        {
            get { return string.Format("Report {0}", Import.SelectedReports.IndexOf(this) + 1); }
        }

        public Iec61850FileImporterReportProxy ReportProxy
        {
            get { return _reportProxy; }
            // Import must be set before a non-null proxy, because the setter calls
            // Import.SelectedControlBlock.
            set
            {
                _reportProxy = value;
                OnPropertyChanged("ReportProxy");
                if (_reportProxy != null)
                    Import.SelectedControlBlock();
            }
        }

        public void UpdateName()
        {
            OnPropertyChanged("Name");
        }
    }

    /// <summary>
    /// Stored report settings. AreEqualReport compares LogicDeviceName, Name, Identifier,
    /// DatasetPath, ConfRev, IntgPd and BufTm; IedName and the option and trigger flags take no
    /// part in matching.
    /// </summary>
    public class Iec61850FileImporterReport : NotifyPropertyChanged
    {
        public string IedName { get; set; }

        public string LogicDeviceName { get; set; }

        public string Name { get; set; }

        public string Identifier { get; set; }

        public string DatasetPath { get; set; }

        public uint ConfRev { get; set; }

        public uint BufTm { get; set; }

        public uint IntgPd { get; set; }

        public bool OptFlds_segmentation { get; set; }

        public bool OptFlds_conf_revision { get; set; }

        public bool OptFlds_entryID { get; set; }

        public bool OptFlds_buffer_overflow { get; set; }

        public bool OptFlds_data_reference { get; set; }

        public bool OptFlds_data_set_name { get; set; }

        public bool OptFlds_reason_for_inclusion { get; set; }

        public bool OptFlds_report_time_stamp { get; set; }

        public bool OptFlds_sequence_number { get; set; }

        public bool TrgOps_general_interrogation { get; set; }

        public bool TrgOps_integrity { get; set; }

        public bool TrgOps_data_update { get; set; }

        public bool TrgOps_quality_change { get; set; }

        public bool TrgOps_data_change { get; set; }
    }
}
