/*
 * Polls an SNMP-managed device for diagnostics and exposes the results as bindable properties for
 * a WPF view. Init reads the device identity and starts the first poll. SetInfoCycle, which also
 * runs whenever CurrentTab is set, starts background tasks for the common values and for one
 * request group picked by CurrentTabIndex. Each group wraps its reads in OnStartGetFullData and
 * OnGetFullData, reads one value per OID through conn.SNMPRequest and Validater.ValidateObject,
 * and walks SNMP tables row by row until the index column returns null or 0. Finished collections
 * are handed to the IContext dispatcher so bound lists are swapped whole. In GPS-only mode,
 * GPSStandInfo records limit breaches in LastErrorTimeArray.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using OxyPlot;
using GMap.NET;
namespace SNMPDiagWPF
{
    /// <summary>
    /// View model shared by the diagnostic views. It holds one connection and one dispatcher, both
    /// set by Init, plus per-area objects (common, Synh, GSM, GPS, Enip, Memory, enmuA, encs2) that
    /// the request methods overwrite field by field on their polling tasks. The constructor only
    /// stores the PLMN list, so Init must run before SetInfoCycle or any request method, because
    /// every request dereferences conn and most of them use dispatcher.
    /// </summary>
    public class Base : NotifyPropertyChanged
    {
        /// <summary>
        /// Created fresh by Init together with its statistics collection. GetEnmuCommon and the
        /// five PTP table readers write into it, and each of them raises a change notice for the
        /// name "enmuA" so bindings re-read the nested values.
        /// </summary>
        public EnmuADevice enmuA { get; set; }
        /// <summary>
        /// Also created by Init. GetEncs2Diag fills its debug values for tab index 11, and
        /// GetPPSdiag fills its GPS–PTP delta values for tab index 12.
        /// </summary>
        public ENCS2Diag encs2 { get; set; }
        /// <summary>
        /// Lookup supplied to the constructor. GsmMobilePLMNFullNameString uses it to turn a
        /// positive numeric PLMN code into the entry's full operator name.
        /// </summary>
        private PLMNList _PLMNList;
        /// <summary>
        /// Timestamp taken once at the start of each GPSStandInfo run, so every entry recorded
        /// during that run carries the same time.
        /// </summary>
        DateTime date;
        /// <summary>
        /// SNMP connection given to Init. Every read in this class goes through one of its two
        /// SNMPRequest overloads: (oid, timeout, "get") or (oid, true, timeout).
        /// </summary>
        private Connection conn;
        /// <summary>
        /// Context given to Init. Each finished collection and each satellite list is applied
        /// through its Invoke, so a polling task builds its rows privately and bound properties
        /// change only once per poll.
        /// </summary>
        private IContext dispatcher;
        /// <summary>
        /// Raised at the end of every GPSStandInfo run, with GPS.Position as the sender. It is the
        /// only event in this class that is checked for null before it is raised.
        /// </summary>
        public event EventMethod OnPositionChanged;
        public delegate void EventMethod(object sender, EventArgs e);
        // Делегат передает управление в отношении обновления дости формы информации
        public event EventMethod OnGetFullData;
        /// <summary>
        /// Raised at the start of each request group. Like OnGetFullData and OnGraphData, it is
        /// raised with Invoke and no null check. A handler must therefore be attached before Init
        /// starts the first poll; otherwise the poll throws NullReferenceException at this point.
        /// </summary>
        public event EventMethod OnStartGetFullData;
        /// <summary>
        /// Raised by GetPPSdiag with a null sender and null arguments, right after the current
        /// GPS–PTP delta is read.
        /// </summary>
        public event EventMethod OnGraphData;
        private TabItem _CurrentTab;
        /// <summary>
        /// Setting the tab triggers a fresh poll with ExpandCommon set to true. SetInfoCycle
        /// chooses the request group from CurrentTabIndex, not from this tab object, so
        /// CurrentTabIndex must already hold the new index when this setter runs.
        /// </summary>
        public TabItem CurrentTab
        {
            get
            {
                return _CurrentTab;
            }
            set
            {
                _CurrentTab = value;
                // SetInfoCycle only starts tasks and returns at once. The notices below are
                // therefore raised before those reads finish; the fresh values reach the view
                // later through OnGetFullData and the data notices raised by the request methods.
                SetInfoCycle(true);
                OnPropertyChanged("GPS");
                OnPropertyChanged("GpsStatusLatitudeFloat");
                OnPropertyChanged("GpsStatusLongitudeFloat");
                OnPropertyChanged("GpsStatusAltitudeFloat");
                OnPropertyChanged("GetSatUsed");
                OnPropertyChanged("GpsDecodingStatus");
                OnPropertyChanged("GpsGetTime");
                OnPropertyChanged("GpsGetUTCinfo");
                OnPropertyChanged("AxesX");
                OnPropertyChanged("Points");
            }
        }
        /// <summary>
        /// Для коректного вывода информации о спутниках это переменная должна быть указана в к-ве сигнала минимального для отображения на форме
        /// </summary>
        public int MinGPSSignalLevel { get; set; }
        private int _AvgSignalMax;
        /// <summary>
        /// Upper limit for GPS.AvgSignalDelta in GPSStandInfo. A nonzero delta above it is recorded
        /// in slot 1 (AVGSIGNALDELTA). Example: with a limit of 5, a delta of 6.2 is recorded and a
        /// delta of 4 is not.
        /// </summary>
        public int AvgSignalMax
        {
            get
            {
                return _AvgSignalMax;
            }
            set
            {
                _AvgSignalMax = value;
                OnPropertyChanged("AvgSignalMax");
            }
        }
        private double _PositionDeltaValid;
        /// <summary>
        /// Turns on the position check in GPSStandInfo and sets its limit. At 0 or below the check
        /// is skipped. Otherwise, a PositionDelta whose Lat or Lng magnitude reaches this value is
        /// recorded in slot 8.
        /// </summary>
        public double PositionDeltaValid
        {
            get
            {
                return _PositionDeltaValid;
            }
            set
            {
                _PositionDeltaValid = value;
                OnPropertyChanged("PositionDeltaValid");
            }
        }
        private int _AvgSignalValid;
        /// <summary>
        /// Lower bound for GPS.AvgSignal in GPSStandInfo. An average at or below it is recorded in
        /// slot 6 (AVGSIGNAL). With the default of 0, only an average of 0 or less is reported.
        /// </summary>
        public int AvgSignalValid
        {
            get
            {
                return _AvgSignalValid;
            }
            set
            {
                _AvgSignalValid = value;
                OnPropertyChanged("AvgSignalValid");
            }
        }
        /// <summary>
        /// Limit for the magnitude of GPS.SatteliteDelta in GPSStandInfo. A nonzero delta whose
        /// absolute value reaches this limit goes to slot 7. Example: with SatDelta at 2, a delta
        /// of -2.5 is recorded and a delta of 1 is not.
        /// </summary>
        public int SatDelta { get; set; }
        /// <summary>
        /// Size of LastErrorTimeArray. SetErrorName and GPSStandInfo address slots 0 to 8 directly,
        /// so the value must stay at least 9 or those indexes throw IndexOutOfRangeException.
        /// </summary>
        internal static int LastErrorCount = 9;
        internal int t;
        /// <summary>
        /// Для проверки соответствия изменения позиции. 
        /// </summary>
        public int MinSatteliteCount { get; set; } = 8;
        /// <summary>
        /// Fixed lower limits for GPS.GPSUsedCount and GPS.GlonnassUsedCount. Counts below them are
        /// recorded in slots 3 and 4. Unlike MinSatteliteCount, these limits are never changed by
        /// the checks.
        /// </summary>
        public int MinSatteliteGPSCount { get; set; } = 4;
        public int MinSatteliteGLONASSCount { get; set; } = 3;
        /// <summary>
        /// Position change examined by GPSStandInfo. Its Lat and Lng decide whether a breach is
        /// recorded, and its PosDelta is the value that gets stored.
        /// </summary>
        private PointFloat _PositionDelta = new PointFloat();
        public PointFloat PositionDelta { get { return _PositionDelta; } set { _PositionDelta = value; OnPropertyChanged("PositionDelta"); } }
        public int ValidTime { get; set; }
        /// <summary>
        /// One entry per monitored condition, in the slot order that SetErrorName fixes.
        /// LastErrorTimeReset replaces the whole array, and GPSStandInfo replaces single entries as
        /// breaches are found.
        /// </summary>
        private LastErrorTime[] _LastErrorTimeArray = new LastErrorTime[LastErrorCount];
        public LastErrorTime[] LastErrorTimeArray
        {
            get
            {
                return _LastErrorTimeArray;
            }
            // Raises no change notice, so views bound to the array property itself are not told
            // when LastErrorTimeReset swaps the array.
            set
            {
                _LastErrorTimeArray = value;
            }
        }
        private int _CurrentTabIndex;
        /// <summary>
        /// Picks the request group in SetInfoCycle: 0 interfaces, 1 channels, 2 GSM, 3 and 4 GPS, 5
        /// enmu, 6 discrete inputs, 7 TCP sockets, 8 PMU diagnostics, 9 PMU filters, 10 PMU
        /// measurements, 11 ENCS2 debug, 12 PPS deltas. The setter only raises a notice; it does
        /// not start a poll.
        /// </summary>
        public int CurrentTabIndex
        {
            get
            {
                return _CurrentTabIndex;
            }
            set
            {
                _CurrentTabIndex = value;
                OnPropertyChanged("CurrentTabIndex");
            }
        }

        private CommonSNMP _common = new CommonSNMP();
        /// <summary>
        /// Filled by Init with the name, serial number, hardware, NetBIOS name, interface count and
        /// uptime. SetInfoCycle reads Name, GetInterfaces reads InterfaceCount, and the error log
        /// entries read NetBiosName.
        /// </summary>
        public CommonSNMP common
        {
            get
            {
                return _common;
            }
            set
            {
                _common = value;
                OnPropertyChanged("Common");
            }
        }
        private SynhSNMP _SynhSNMP = new SynhSNMP();
        /// <summary>
        /// GetSNMPCommon writes the GPS, 103 and NTP synchronisation values here, but only when it
        /// is called with ExpandCommon set to true.
        /// </summary>
        public SynhSNMP Synh
        {
            get
            {
                return _SynhSNMP;
            }
            set
            {
                _SynhSNMP = value;
                OnPropertyChanged("Synh");
            }
        }
        private GsmSNMP _gsm = new GsmSNMP();
        /// <summary>
        /// Overwritten field by field by GetGSM on its polling task. GsmMobilePLMN and
        /// GsmMobileStatus also feed the two computed strings below.
        /// </summary>
        public GsmSNMP GSM
        {
            get
            {
                return _gsm;
            }
            set
            {
                _gsm = value;
                OnPropertyChanged("GSM");
            }
        }

        private GpsSNMP _GpsSNMP = new GpsSNMP();
        /// <summary>
        /// Holds position, time, the satellite list and the derived counts and deltas that
        /// GPSStandInfo checks. GetGPS and GetGPS_PMU overwrite its fields from the polling task,
        /// and the satellite list is swapped through the dispatcher.
        /// </summary>
        public GpsSNMP GPS
        {
            get
            {
                return _GpsSNMP;
            }
            set
            {
                _GpsSNMP = value;
                OnPropertyChanged("GPS");
            }
        }
        private EnipSNMP _enip = new EnipSNMP();
        /// <summary>
        /// The length of its DIOList sets how many discrete inputs GetDiscreteEnip reads on each
        /// poll.
        /// </summary>
        public EnipSNMP Enip
        {
            get
            {
                return _enip;
            }
            set
            {
                _enip = value;
                OnPropertyChanged("Enip");
            }
        }
        private MemorySNMP _mem = new MemorySNMP();
        /// <summary>
        /// Filled by GetStatusMemoryENKM, which SetInfoCycle starts only for devices where
        /// IsSupportStatusMemory is true.
        /// </summary>
        public MemorySNMP Memory
        {
            get
            {
                return _mem;
            }
            set
            {
                _mem = value;
                OnPropertyChanged("Memory");
            }
        }

        /// <summary>
        /// True only for DevId 3 and 6. For those devices, SetInfoCycle adds the memory read to
        /// every cycle, whatever tab is selected.
        /// </summary>
        public bool IsSupportStatusMemory
        {
            get
            {
                switch (DevId)
                {
                    case 3:
                    case 6:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }

            }
        }

        /// <summary>
        /// Computed on every read from GSM.GsmMobileStatus through Parser.ParseMobileStatus. It
        /// raises no change notice of its own.
        /// </summary>
        public string GsmMobileStatusString
        {
            get
            {
                return Parser.ParseMobileStatus(GSM.GsmMobileStatus);
            }
        }
        /// <summary>
        /// Fallback name. GetGSM stores the raw PLMN reply here when the reply is not a number, and
        /// the full-name getter caches its looked-up name here.
        /// </summary>
        private string _GsmMobilePLMNNameString = String.Empty;
        public string GsmMobilePLMNNameString
        {
            get
            {
                return _GsmMobilePLMNNameString;
            }
            set
            {
                _GsmMobilePLMNNameString = value;
            }
        }
        /// <summary>
        /// When GSM.GsmMobilePLMN is positive, looks the code up in the PLMN list and stores that
        /// entry's FullName; otherwise returns whatever was stored last. Example: a reply of
        /// "12345" parses to 12345, and the name comes from the list. A reply of "Operator" fails
        /// to parse, so the code is left at 0 and this getter returns "Operator".
        /// </summary>
        public string GsmMobilePLMNFullNameString
        {
            get
            {
                GsmMobilePLMNNameString = GSM.GsmMobilePLMN > 0 ? _PLMNList.GetPLMNByPLMN(GSM.GsmMobilePLMN).FullName : this.GsmMobilePLMNNameString;
                return GsmMobilePLMNNameString;
            }
        }

        #region properties
        /// <summary>
        /// Set by Init when the first name read returns null or when any step throws. Nothing in
        /// this class clears it again.
        /// </summary>
        public bool ExceptionFlag { get; set; }
        private ObservableCollection<Channel> channels;
        /// <summary>
        /// Replaced as a whole by FillChannels and never edited in place, so bindings see at most
        /// one collection change per poll.
        /// </summary>
        public ObservableCollection<Channel> Channels
        {
            get { return channels; }
            set { channels = value; OnPropertyChanged("Channels"); }
        }
        private ObservableCollection<TCPsocketsTable> tcpsocketsTable;
        public ObservableCollection<TCPsocketsTable> TCPsocketsTable
        {
            get { return tcpsocketsTable; }
            set { tcpsocketsTable = value; OnPropertyChanged("TCPsocketsTable"); }
        }
        private ObservableCollection<Interface> interfacesList;
        public ObservableCollection<Interface> Interfaces
        {
            get { return interfacesList; }
            set { interfacesList = value; OnPropertyChanged("Interfaces"); }
        }
        private int _enmuTabIndex;
        /// <summary>
        /// Setting it starts the matching enmu request at once through EnmuRequest, independently
        /// of SetInfoCycle. Index 0 runs synchronously on the setting thread; the table indexes
        /// start tasks. No change notice is raised.
        /// </summary>
        public int enmuTabIndex
        {
            get
            {
                return this._enmuTabIndex;
            }
            set
            {
                this._enmuTabIndex = value;
                EnmuRequest();
            }
        }
        /// <summary>
        /// Set by Init. In GPS-only mode, GetGPS and GetGPS_PMU skip the time and UTC reads, and
        /// GetGPS runs GPSStandInfo after the satellite scan.
        /// </summary>
        private bool IsGPSOnly;
        #endregion
        #region std
        /// <summary>
        /// Read from Settings on each access, so a changed setting applies to the next request.
        /// Init's identity reads, the row-index probes and the discrete-input reads use a fixed
        /// 1000 instead.
        /// </summary>
        internal int Timeout { get { return Settings.TimeOut; } }

        /// <summary>
        /// Device type code. 21 adds the PMU GPS reads in GetGPS, and 3 and 6 enable the memory
        /// read. The value is also copied into every Channel, Interface and TCP socket row as
        /// DevType.
        /// </summary>
        public int DevId;
        #endregion
        #region PMU
        /// <summary>
        /// Backing fields for the PMU counters that GetDiagnosticPMU reads. Each property below
        /// raises its own notice, so every counter read updates its binding as soon as it is
        /// stored.
        /// </summary>
        private long diagSerialNumers;
        private long diag6Ccount;
        private long diag6Dcount;
        private long diag5Ccount;
        private long diag5Dcount;
        private long diag8FABcount;
        private long diag8FACcount;
        private long diag6Cerror;
        private long diag6Derror;
        private long diag5Cerror;
        private long diag5Derror;
        private long diag8FABerror;
        private long diag8FACerror;
        public long DiagSerialNumers
        {
            get
            {
                return this.diagSerialNumers;
            }
            set
            {
                this.diagSerialNumers = value;
                OnPropertyChanged("DiagSerialNumers");
            }
        }
        private string diagFirmware = string.Empty;
        public string DiagFirmware
        {
            get
            {
                return this.diagFirmware;
            }
            set
            {
                this.diagFirmware = value;
                OnPropertyChanged("DiagFirmware");
            }
        }
        public long Diag6Ccount
        {
            get
            {
                return this.diag6Ccount;
            }
            set
            {
                this.diag6Ccount = value;
                OnPropertyChanged("Diag6Ccount");
            }
        }
        public long Diag6Dcount
        {
            get
            {
                return this.diag6Dcount;
            }
            set
            {
                this.diag6Dcount = value;
                OnPropertyChanged("Diag6Dcount");
            }
        }
        public long Diag5Ccount
        {
            get
            {
                return this.diag5Ccount;
            }
            set
            {
                this.diag5Ccount = value;
                OnPropertyChanged("Diag5Ccount");
            }
        }
        public long Diag5Dcount
        {
            get
            {
                return this.diag5Dcount;
            }
            set
            {
                this.diag5Dcount = value;
                OnPropertyChanged("Diag5Dcount");
            }
        }
        public long Diag8FABcount
        {
            get
            {
                return this.diag8FABcount;
            }
            set
            {
                this.diag8FABcount = value;
                OnPropertyChanged("Diag8FABcount");
            }
        }
        public long Diag8FACcount
        {
            get
            {
                return this.diag8FACcount;
            }
            set
            {
                this.diag8FACcount = value;
                OnPropertyChanged("Diag8FACcount");
            }
        }
        public long Diag6Cerror
        {
            get
            {
                return this.diag6Cerror;
            }
            set
            {
                this.diag6Cerror = value;
                OnPropertyChanged("Diag6Cerror");
            }
        }
        public long Diag6Derror
        {
            get
            {
                return this.diag6Derror;
            }
            set
            {
                this.diag6Derror = value;
                OnPropertyChanged("Diag6Derror");
            }
        }
        public long Diag5Cerror
        {
            get
            {
                return this.diag5Cerror;
            }
            set
            {
                this.diag5Cerror = value;
                OnPropertyChanged("Diag5Cerror");
            }
        }
        public long Diag5Derror
        {
            get
            {
                return this.diag5Derror;
            }
            set
            {
                this.diag5Derror = value;
                OnPropertyChanged("Diag5Derror");
            }
        }
        public long Diag8FABerror
        {
            get
            {
                return this.diag8FABerror;
            }
            set
            {
                this.diag8FABerror = value;
                OnPropertyChanged("Diag8FABerror");
            }
        }
        public long Diag8FACerror
        {
            get
            {
                return this.diag8FACerror;
            }
            set
            {
                this.diag8FACerror = value;
                OnPropertyChanged("Diag8FACerror");
            }
        }
        private string diagBKVsynh = string.Empty;
        public string DiagBKVsynh
        {
            get
            {
                return this.diagBKVsynh;
            }
            set
            {
                this.diagBKVsynh = value;
                OnPropertyChanged("DiagBKVsynh");
            }
        }

        private int diagFiltrNumber;
        /// <summary>
        /// Number of filter rows. GetDiagnosticPMU reads it, and GetFilterTable reads it again just
        /// before its loop, so the filter table always uses a fresh count.
        /// </summary>
        public int DiagFiltrNumber
        {
            get
            {
                return this.diagFiltrNumber;
            }
            set
            {
                this.diagFiltrNumber = value;
                OnPropertyChanged("DiagFiltrNumber");
            }
        }

        private ObservableCollection<PMUFilter> _PMUFilterTable = new ObservableCollection<PMUFilter>();
        /// <summary>
        /// Replaced only when a poll returns rows. An empty poll leaves the previous table on
        /// screen.
        /// </summary>
        public ObservableCollection<PMUFilter> PMUFilterTable
        {
            get
            {
                return _PMUFilterTable;
            }
            set
            {
                _PMUFilterTable = value;
                OnPropertyChanged("PMUFilterTable");
            }
        }
        private ObservableCollection<PMUMeasurment> _PMUMeasTable = new ObservableCollection<PMUMeasurment>();
        /// <summary>
        /// Same rule as the filter table: FillPMUMeasTable keeps the old rows when a poll returns
        /// none.
        /// </summary>
        public ObservableCollection<PMUMeasurment> PMUMeasTable
        {
            get
            {
                return _PMUMeasTable;
            }
            set
            {
                _PMUMeasTable = value;
                OnPropertyChanged("PMUMeasTable");
            }
        }

        #endregion

        /// <summary>
        /// Stores only the PLMN list. The connection, the dispatcher and all collections come from
        /// Init.
        /// </summary>
        public Base(PLMNList plmn)
        {
            _PLMNList = plmn;
        }

        /// <summary>
        /// Binds the connection and dispatcher, creates fresh collections, reads the device
        /// identity and starts the first poll. It returns false and sets ExceptionFlag when the
        /// name read returns null or anything throws. The exception is logged as a warning and not
        /// rethrown.
        /// </summary>
        public bool Init(Connection _conn, IContext disp, bool isGPSonly)
        {
            conn = _conn;
            dispatcher = disp;
            try
            {
                this.IsGPSOnly = isGPSonly;
                // Every collection is recreated on each Init, so a reconnect starts with empty
                // tables rather than the previous device's rows.
                GPS.SatList = new ObservableCollection<SatteliteInfo>();
                Channels = new ObservableCollection<Channel>();
                Interfaces = new ObservableCollection<Interface>();
                TCPsocketsTable = new ObservableCollection<TCPsocketsTable>();
                enmuA = new EnmuADevice();
                enmuA.ptpStasticTable = new ObservableCollection<PtpStasticTable>();
                encs2 = new ENCS2Diag();

                // A null reply to the name OID is treated as no device. When the reply is not
                // null, the name is read a second time below to get the value.
                if (conn.SNMPRequest(OidCommon.oidCommonName, 1000, "get") == null)
                {
                    ExceptionFlag = true;
                    return false;
                }
                // The reply is split on single spaces into name, serial number and hardware.
                // Example: "NAME SN1 HW2" gives Name "NAME", SerialNumber "SN1" and Hardware
                // "HW2". Extra words are ignored, and missing words leave those fields unchanged.
                string[] str = conn.SNMPRequest(OidCommon.oidCommonName, 1000, "get").ToString().Split(' ');
                if (str.Length >= 1)
                    common.Name = str[0];
                if (str.Length >= 2)
                    common.SerialNumber = str[1];
                if (str.Length >= 3)
                    common.Hardware = str[2];

                // NetBiosName must be set before LastErrorTimeReset runs, because that method
                // trims it into the AntID of every new entry.
                common.NetBiosName = GetDevices.GetNetBiosName(conn.iep.Address);
                // InterfaceCount bounds the loop in GetInterfaces. It is read only here, so later
                // polls keep the count found at connect time.
                common.InterfaceCount = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidifNumber, 1000, "get"), common.InterfaceCount);
                common.UpOfTime = Validater.ValidateObject(conn.SNMPRequest(OidCommon.oidESUpOfTime, this.Timeout, "get"), common.UpOfTime).ToString();
                LastErrorTimeReset();
                // GPS-only mode reads the common values synchronously and runs the GPS poll on a
                // task; otherwise the tab-driven cycle is used.
                if (isGPSonly)
                    SetInfoCycleOnlyGPS();
                else
                    SetInfoCycle(true);
                return true;

            }
            catch (Exception ex)
            {
                ExceptionFlag = true;
                Log.AddExceptionLog(ex, ExceptionEnum.Warning);
                return false;
            }
        }
        /// <summary>
        /// Starts the common-values read, the memory read for supported devices and one request
        /// group chosen by CurrentTabIndex, each on its own task, and returns before any of them
        /// finish. It returns false only when common.Name is null; by then the common and memory
        /// tasks have already been started.
        /// </summary>
        public bool SetInfoCycle(bool ExpandCommon)
        {
            // AttachedToParent only has an effect when this is called from inside another task.
            // From a UI thread or a timer callback, the task runs as an ordinary detached task.
            Task.Factory.StartNew(() => { GetSNMPCommon(ExpandCommon); }, TaskCreationOptions.AttachedToParent);
            if (IsSupportStatusMemory)
            {
                Task.Factory.StartNew(() => GetStatusMemoryENKM(), TaskCreationOptions.AttachedToParent);
            }
            // Snapshot of the index, so the switch below uses one value even if the tab changes
            // while this method runs.
            int t_index = this.CurrentTabIndex;
            if (common.Name == null)
                return false;
            // Only the default branch exists, so every non-null device name reaches the index
            // switch below.
            switch (common.Name?.ToLower())
            {
                default:
                    {
                        switch (t_index)
                        {
                            case 0: // INTERFACE
                                {
                                    Task.Factory.StartNew(() => GetInterfaces(), TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 1: // CHANNELS
                                {
                                    Task.Factory.StartNew(() => { GetChannels(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 2: // GSM
                                {
                                    Task.Factory.StartNew(() => { GetGSM(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 3: // GPS
                                {
                                    Task.Factory.StartNew(() => { GetGPS(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 4: // enip
                                {
                                    Task.Factory.StartNew(() => { GetGPS(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 5: // enmu
                                {
                                    Task.Factory.StartNew(() => EnmuRequest(), TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 6: // enmv
                                {
                                    // Unlike the other groups, the discrete-input read runs
                                    // synchronously on the calling thread. SetInfoCycle therefore
                                    // blocks for one request per DIOList entry before it returns.
                                    // Passing false selects the enmv OID prefix.
                                    GetDiscreteEnip(false);
                                    return true;
                                }
                            case 7://TCPsockets
                                {
                                    Task.Factory.StartNew(() => { GetTCPsocketsTable(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 8:
                                {
                                    Task.Factory.StartNew(() => { GetDiagnosticPMU(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }

                            case 9:
                                {
                                    Task.Factory.StartNew(() => { GetFilterTable(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 10:
                                {
                                    Task.Factory.StartNew(() => { GetMeasTable(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 11:
                                {
                                    Task.Factory.StartNew(() => { GetEncs2Diag(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            case 12:
                                {
                                    Task.Factory.StartNew(() => { GetPPSdiag(); }, TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                            default:
                                {
                                    // Any index above 12, or a negative index, falls back to the
                                    // interface poll.
                                    Task.Factory.StartNew(() => GetInterfaces(), TaskCreationOptions.AttachedToParent);
                                    return true;
                                }
                        }

                    }
            }
        }
        /// <summary>
        /// Reads the common values, without the synchronisation group, on the calling thread, then
        /// starts GetGPS on a task. A DataLengthZeroException from the common read is logged and
        /// still counts as success. Any other exception is logged and returns false. Exceptions
        /// thrown inside the GPS task are not caught here.
        /// </summary>
        public bool SetInfoCycleOnlyGPS()
        {
            try
            {
                GetSNMPCommon(false);
                Task.Run(() => { GetGPS(); });
                return true;
            }
            catch (DataLengthZeroException ex)
            {
                Log.AddExceptionLog(ex, ExceptionEnum.Error);
                return true;
            }
            catch (Exception ex)
            {
                Log.AddExceptionLog(ex, ExceptionEnum.Error);
                return false;
            }
        }
        #region request


        /// <summary>
        /// With ExpandCommon set to true, also reads the GPS, 103 and NTP synchronisation values,
        /// the GPS sync status and the time difference from GPS. The mobile uptime is read every
        /// time. Each reply is passed with the field's current value to Validater.ValidateObject,
        /// and the result is stored as a string.
        /// </summary>
        private void GetSNMPCommon(bool ExpandCommon)
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            if (ExpandCommon)
            {
                //common
                Synh.DiagGPSsynch = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESdiagGPSSynch, Timeout, "get"), Synh.DiagGPSsynch).ToString(); //  рассинхронизация GPS
                GPS.GpsBkvSyncStatus = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsBkvSyncStatus, Timeout, "get"), GPS.GpsBkvSyncStatus).ToString(); // синхронизация по GPS
                Synh.Diag103Synch = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESdiag103Synch, Timeout, "get"), Synh.Diag103Synch).ToString(); //  рассинхронизация 103
                Synh.DiagNTPSynch = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESdiagNTPSynch, Timeout, "get"), Synh.DiagNTPSynch).ToString(); //   рассинхронизация NTP
                GPS.GpsGetTimeFromSV = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsGetTimeFromSV, Timeout, "get"), GPS.GpsGetTimeFromSV).ToString(); // -Разница с GPS
            }

            GSM.MobileUptime = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESmobileUptime, Timeout, "get"), GSM.MobileUptime).ToString(); //Время работы мобильного приложения
            OnGetFullData.Invoke(null, new EventArgs());

        }
        /// <summary>
        /// Reads position, temperature and satellite counts from the general OIDs, then scans the
        /// satellite table. The notice for "GPS" and the final OnGetFullData come after
        /// GetSattelites returns. By then GetSattelites has raised its own start event and, through
        /// FillGPSTable, its own finish event.
        /// </summary>
        private void GetGPS()
        {
            // For DevId 21, the PMU-specific reads in GetGPS_PMU, including its own satellite
            // scan, run before the reads below.
            if (DevId == 21)//PMU
            {
                GetGPS_PMU();
            }
            OnStartGetFullData.Invoke(null, new EventArgs());
            GPS.GpsStatusLatitude = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusLatitude, Timeout, "get"), GPS.GpsStatusLatitude).ToString(); //1.1 Широта ANALOG-FLOAT
            GPS.GpsStatusLongitude = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusLongitude, Timeout, "get"), GPS.GpsStatusLongitude).ToString(); // 1.2 Долгота ANALOG-FLOAT
            GPS.gpsStatusAltitude = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusAltitude, Timeout, "get"), GPS.gpsStatusAltitude).ToString(); //1.3 Высота INTEGER (Находится вместе с сообщением ЮТС)
            GPS.GpsStatusTemperature = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusTemperature, Timeout, "get"), GPS.GpsStatusTemperature).ToString();//  1.4 Температура (С)	ANALOG-FLOAT
            GPS.gpsStatusNumSVsolution = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusNumSVsolution, Timeout, "get"), GPS.gpsStatusNumSVsolution).ToString(); //1.5	 Спутников в Solution INTEGER (Находится вместе с сообщением GSVn)
            GPS.gpsStatusNumTrackSV = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsStatusNumTrackSV, Timeout, "get"), GPS.gpsStatusNumTrackSV).ToString(); //1.6 К-во спутников, удовлетворяющих всем условиям разрешения навигационной задачи
            // The coordinated time and the UTC offset are skipped in GPS-only mode.
            if (!IsGPSOnly)
            {
                GPS.gpsGetTime = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsGetTime, Timeout, "get"), GPS.gpsGetTime).ToString(); //1.7 Координированное время DateTime(Строчный вид)
                GPS.gpsGetUTCinfo = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESgpsGetUTCinfo, Timeout, "get"), GPS.gpsGetUTCinfo).ToString(); //1.8 Данные - сдвиг времени UTCoffset
            }
            GetSattelites();

            // The limit checks run only in GPS-only mode, and only after GetSattelites has set
            // UsedSattelites and AvgSignal, which the checks read.
            if (IsGPSOnly)
            {
                GPSStandInfo();
            }
            OnPropertyChanged("GPS");
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads modem, serving-cell, neighbour-cell, connection and ping values in one pass. The
        /// PLMN code is reset and then parsed from the raw reply, which feeds
        /// GsmMobilePLMNFullNameString.
        /// </summary>
        private void GetGSM()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            // Holds -1 until the parse below replaces it, so the full-name getter sees no positive
            // code from the previous poll while the new reply is outstanding.
            GSM.GsmMobilePLMN = -1;
            GSM.GsmFirmware3G = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmFirmware3G, Timeout, "get"), GSM.GsmFirmware3G).ToString();
            GSM.IMEI = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidCommonIMEI, Timeout, "get"), GSM.IMEI).ToString();
            string t_GsmMobilePLMN = conn.SNMPRequest(OidENCS.oidESGsmMobilePLMN, Timeout, "get").ToString();
            // TryParse writes straight into the GSM field: the code on success, 0 on failure. On
            // failure, the raw reply text becomes the name string instead.
            if (!int.TryParse(t_GsmMobilePLMN, out GSM.GsmMobilePLMN))
            {
                this.GsmMobilePLMNNameString = t_GsmMobilePLMN;
            }
            GSM.GsmMobileCSQ = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESmobileCSQ, Timeout, "get"), GSM.GsmMobileCSQ);
            GSM.GsmMobileStatus = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileStatus, Timeout, "get"), GSM.GsmMobileStatus);
            GSM.GsmMobileChannel = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannel, Timeout, "get"), GSM.GsmMobileChannel).ToString();
            GSM.GsmMobileLevel = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevel, Timeout, "get"), GSM.GsmMobileLevel);
            GSM.GsmMobileChannelN1 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannelN1, Timeout, "get"), GSM.GsmMobileChannelN1).ToString();
            GSM.GsmMobileLevelN1 = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevelN1, Timeout, "get"), GSM.GsmMobileLevelN1);
            GSM.GsmMobileChannelN2 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannelN2, Timeout, "get"), GSM.GsmMobileChannelN2).ToString();
            GSM.GsmMobileLevelN2 = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevelN2, Timeout, "get"), GSM.GsmMobileLevelN2);
            GSM.GsmMobileChannelN3 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannelN3, Timeout, "get"), GSM.GsmMobileChannelN3).ToString();
            GSM.GsmMobileLevelN3 = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevelN3, Timeout, "get"), GSM.GsmMobileLevelN3);
            GSM.GsmMobileChannelN4 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannelN4, Timeout, "get"), GSM.GsmMobileChannelN4).ToString();
            GSM.GsmMobileLevelN4 = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevelN4, Timeout, "get"), GSM.GsmMobileLevelN4);
            GSM.GsmMobileChannelN5 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileChannelN5, Timeout, "get"), GSM.GsmMobileChannelN5).ToString();
            GSM.GsmMobileLevelN5 = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMobileLevelN5, Timeout, "get"), GSM.GsmMobileLevelN5);

            GSM.GsmConnectionStatus = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmConnectionStatus, Timeout, "get"), GSM.GsmConnectionStatus);
            GSM.GsmConnectionLastSendCommand = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmConnectionLastSendCommand, Timeout, "get"), GSM.GsmConnectionLastSendCommand);
            GSM.GsmConnectionCountRepeatCommand = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmConnectionCountRepeatCommand, Timeout, "get"), GSM.GsmConnectionCountRepeatCommand);
            GSM.GsmLastTimeInPPPstate = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmLastTimeInPPPstate, Timeout, "get"), GSM.GsmLastTimeInPPPstate).ToString();
            GSM.GsmLastTimeInRINGstate = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmLastTimeInRINGstate, Timeout, "get"), GSM.GsmLastTimeInRINGstate).ToString();
            GSM.GsmStartTimeOfRINGstate = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmStartTimeOfRINGstate, Timeout, "get"), GSM.GsmStartTimeOfRINGstate).ToString();
            GSM.GsmTimeSinceModemReset = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmTimeSinceModemReset, Timeout, "get"), GSM.GsmTimeSinceModemReset).ToString();
            GSM.GsmModemState = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmModemState, Timeout, "get"), GSM.GsmModemState).ToString();
            GSM.GsmMyIP = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmMyIP, Timeout, "get"), GSM.GsmMyIP).ToString();
            GSM.GsmModemStateASC0 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmModemStateASC0, Timeout, "get"), GSM.GsmModemStateASC0).ToString();
            GSM.GsmstateTimerASC0 = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmstateTimerASC0, Timeout, "get"), GSM.GsmstateTimerASC0).ToString();
            GSM.GsmStateUSB = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmStateUSB, Timeout, "get"), GSM.GsmStateUSB).ToString();
            GSM.GsmPingStateTimer = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmPingStateTimer, Timeout, "get"), GSM.GsmPingStateTimer).ToString();
            GSM.GsmCountUnrequitedPing = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmCountUnrequitedPing, Timeout, "get"), GSM.GsmCountUnrequitedPing);
            GSM.GsmSuccessfulPing = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmSuccessfulPing, Timeout, "get"), GSM.GsmSuccessfulPing).ToString();
            GSM.GsmUnsuccessfulPing = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmUnsuccessfulPing, Timeout, "get"), GSM.GsmUnsuccessfulPing).ToString();
            GSM.GsmPingClosePPP = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESGsmPingClosePPP, Timeout, "get"), GSM.GsmPingClosePPP).ToString();
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads one discrete input per DIOList slot; the enip flag picks the enip or enmv OID
        /// prefix. For input i, the OID is the prefix followed by i and ".0", so input 2 appends
        /// "2.0". A reply of 1 stores true, and any other integer stores false.
        /// </summary>
        private void GetDiscreteEnip(bool enip)
        {

            string oidName = enip ? Monitor.enipDIO : Monitor.enmvDIO;
            for (int i = 1; i <= Enip.DIOList.Length; ++i)
            {
                Enip.DIOList[i - 1] = (((int)conn.SNMPRequest(oidName + string.Format("{0}", i) + ".0", 1000, "get")) == 1 ? true : false);
            }
        }

        /// <summary>
        /// Walks the satellite table from row 1 until the index column returns null or 0, reading
        /// PRN, level, type and the used flag for each row. Rows marked as used are counted in
        /// GPS.UsedSattelites, and rows whose level reaches MinGPSSignalLevel enter an integer
        /// average. Example: levels 40, 35 and 20 with a minimum of 30 give (40 + 35) / 2 = 37.
        /// </summary>
        private void GetSattelites()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            GPS.UsedSattelites = 0;
            ObservableCollection<SatteliteInfo> SatList = new ObservableCollection<SatteliteInfo>();
            int i = 1;
            int iD = 1;
            int SNR_AVG = 0;
            int UsedCount = 0;
            // iD is nonzero after every row that is read, so the loop ends only through the return
            // inside it.
            while (iD != 0)
            {
                SatteliteInfo sat = new SatteliteInfo();
                object id = conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidESSatteliteidSat, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    // The average is replaced only when at least one satellite is marked as used
                    // and at least one passed the level filter; otherwise the previous AvgSignal
                    // stays.
                    GPS.AvgSignal = GPS.UsedSattelites > 0 && UsedCount > 0 ? (SNR_AVG / UsedCount) : GPS.AvgSignal;
                    dispatcher.Invoke(
                        new Action(
                        () =>
                            FillGPSTable(SatList)
                        ));
                    return;
                }
                iD = (int)id;
                sat.idSat = iD;
                sat.SvPRN = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidESSatteliteSvPRN, i), this.Timeout, "get"), sat.SvPRN);
                sat.SvSignalLevel = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidESSatteliteSvSignalLevel, i), this.Timeout, "get"), sat.SvSignalLevel).ToString();
                sat.SvType = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidESSatteliteSvType, i), this.Timeout, "get"), sat.SvType).ToString();
                // The post-increment on this last column moves the scan to the next row. The
                // earlier columns of the same row all used the unchanged i.
                sat.SvUsed = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidESSatteliteSvUsed, i++), this.Timeout, "get"), sat.SvUsed).ToString();
                // A row counts as used only when its flag text is exactly "Да".
                if (sat.SvUsed.Equals("Да"))
                    GPS.UsedSattelites++;
                if (sat.SvSignalLevelINTEGER >= MinGPSSignalLevel)
                {
                    SNR_AVG += sat.SvSignalLevelINTEGER;
                    UsedCount++;
                }
                SatList.Add(sat);
            }
        }
        /// <summary>
        /// An empty scan keeps the previous satellite list, so a reply that ends the table at row 1
        /// does not blank the view.
        /// </summary>
        private void FillGPSTable(ObservableCollection<SatteliteInfo> sat)
        {
            GPS.SatList = sat.Count > 0 ? sat : GPS.SatList;
            OnGetFullData.Invoke(null, new EventArgs());//для изменения цвета итога
        }
        /// <summary>
        /// Reads up to 16 channel rows. Each OID has the form prefix + column + "." + row, with j
        /// as the row and i as the column. When a channel index is null or 0, the scan stops early
        /// and the rows gathered so far are applied.
        /// </summary>
        private void GetChannels()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<Channel> channels = new ObservableCollection<Channel>();
            for (int j = 1; j <= 16; j++)
            {
                // The column counter restarts at 1 for every row. Its increments give index 1,
                // array 2, in-octets 3, out-octets 4, local IP 5, local port 6, remote IP 7,
                // remote port 8 and state 9.
                int i = 1;
                Channel ch = new Channel()
                {
                    DevType = DevId
                };
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelIndex, i++, j), this.Timeout, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                        new Action(
                        () =>
                            FillChannels(channels)
                        ));
                    return;
                }
                ch.DiagChannelIndex = (int)id;
                // The array reply is split on '|'. Its second element is tested for "104" just
                // below.
                ch.DiagChannelArray = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelArray, i++, j), this.Timeout, "get"), ch.DiagChannelArray).ToString().Split('|');
                bool IsSynhSectionFilter = false;
                string t_prot = ch.DiagChannelProtocolString.ToLower();
                // Address and port columns are read only when the protocol string contains "lan"
                // or "tcp", or when the second array element contains "104". Other channels show
                // "n/a" in those four fields.
                if (t_prot.Contains("lan") || t_prot.Contains("tcp") || ((ch.DiagChannelArray.Length >= 2) && (ch.DiagChannelArray[1].Contains("104"))))
                {
                    IsSynhSectionFilter = true;
                }
                ch.DiagChannelInOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneliagChannelInOctets, i++, j), this.Timeout, "get"), ch.DiagChannelInOctets).ToString();
                ch.DiagChannelOutOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelOutOctets, i++, j), this.Timeout, "get"), ch.DiagChannelOutOctets).ToString();
                ch.DiagChannelLocalIP = IsSynhSectionFilter ? Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelLocalIP, i, j), this.Timeout, "get"), ch.DiagChannelLocalIP).ToString() : "n/a";
                // These separate increments advance the column even when the request above was
                // skipped, so the state column stays at 9 for every channel.
                i++;
                ch.DiagChannelLocalPort = IsSynhSectionFilter ? Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelLocalPort, i, j), this.Timeout, "get"), ch.DiagChannelLocalPort).ToString() : "n/a";
                i++;
                ch.DiagChannelRemoteIP = IsSynhSectionFilter ? Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelRemoteIP, i, j), this.Timeout, "get"), ch.DiagChannelRemoteIP).ToString() : "n/a";
                i++;
                ch.DiagChannelRemotePort = IsSynhSectionFilter ? Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelRemotePort, i, j), this.Timeout, "get"), ch.DiagChannelRemotePort).ToString() : "n/a";
                i++;
                ch.DiagChannelState = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", OidENCS.oidESchanneldiagChannelState, i, j), this.Timeout, "get"), ch.DiagChannelState);
                channels.Add(ch);
            }
            // Reached after all 16 rows. FillChannels already raises OnGetFullData, so on this
            // path handlers receive it twice.
            dispatcher.Invoke(
            new Action(
            () =>
                FillChannels(channels)
            ));
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Keeps the previous collection when the new one is empty.
        /// </summary>
        private void FillChannels(ObservableCollection<Channel> ch)
        {
            Channels = ch.Count > 0 ? ch : Channels;
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads TCP socket rows from row 1 upward until the index column returns null or 0. Each
        /// OID is a column prefix with the row number appended, so row 3 uses prefix + "3". The
        /// loop has no upper bound and ends only at that return.
        /// </summary>
        private void GetTCPsocketsTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            int i = 1;
            ObservableCollection<TCPsocketsTable> tcpTable = new ObservableCollection<TCPsocketsTable>();
            while (true)
            {
                TCPsocketsTable TCPsockTabl = new TCPsocketsTable()
                {
                    DevType = DevId
                };
                object id = conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_TCPsocketsIndex, i), this.Timeout, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                        new Action(
                        () =>
                            FillTCPSocketTable(tcpTable)
                        ));
                    return;
                }
                TCPsockTabl.TCPsocketsIndex = (int)id;
                TCPsockTabl.TCPsocketsString = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_TCPsocketsString, i), this.Timeout, "get"), TCPsockTabl.TCPsocketsString).ToString();
                TCPsockTabl.InOctetsInSession = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_InOctetsInSession, i), this.Timeout, "get"), TCPsockTabl.InOctetsInSession).ToString();
                TCPsockTabl.OutOctetsInSession = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_OutOctetsInSession, i), this.Timeout, "get"), TCPsockTabl.OutOctetsInSession).ToString();
                TCPsockTabl.LocalIP = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_LocalIP, i), this.Timeout, "get"), TCPsockTabl.LocalIP).ToString();
                TCPsockTabl.LocalPort = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_LocalPort, i), this.Timeout, "get"), TCPsockTabl.LocalPort).ToString();
                TCPsockTabl.RemoteIP = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_RemoteIP, i), this.Timeout, "get"), TCPsockTabl.RemoteIP).ToString();
                TCPsockTabl.RemotePort = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_RemotePort, i), this.Timeout, "get"), TCPsockTabl.RemotePort).ToString();
                // The state is turned into text and parsed back to an int, so a reply that is not
                // an integer string throws FormatException and ends this task without applying the
                // table.
                TCPsockTabl.TCPsocketsState = int.Parse(Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_TCPsocketsState, i), this.Timeout, "get"), TCPsockTabl.TCPsocketsState).ToString());
                TCPsockTabl.ReOpenCount = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_ReOpenCount, i), this.Timeout, "get"), TCPsockTabl.ReOpenCount).ToString();
                TCPsockTabl.InOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_InOctets, i), this.Timeout, "get"), TCPsockTabl.InOctets).ToString();
                TCPsockTabl.OutOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidENCS.oidES_TCPSocketTable_OutOctets, i), this.Timeout, "get"), TCPsockTabl.OutOctets).ToString();
                tcpTable.Add(TCPsockTabl);
                ++i;
            }
        }
        private void FillTCPSocketTable(ObservableCollection<TCPsocketsTable> table)
        {
            TCPsocketsTable = table.Count > 0 ? table : TCPsocketsTable;
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads rows 1 to common.InterfaceCount. Each OID is the column prefix, a column number
        /// fixed in the format string, and the row. With an InterfaceCount of 0 the list stays
        /// empty, and FillInterfaces keeps the old one.
        /// </summary>
        private void GetInterfaces()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<Interface> interfaces = new ObservableCollection<Interface>();
            for (int j = 1; j <= common.InterfaceCount; j++)
            {
                Interface _interface = new Interface()
                {
                    DevType = DevId
                };
                _interface.IfIndex = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}1.{1}", OidENCS.oidifIndex, j), this.Timeout, "get"), _interface.IfIndex);
                _interface.IfDescr = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}2.{1}", OidENCS.oidifDescr, j), this.Timeout, "get"), _interface.IfDescr).ToString();
                // The physical address is read through the (oid, true, timeout) overload, as are
                // the MAC, identity and clock-quality columns in the PTP tables.
                _interface.IfPhysAddress = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}6.{1}", OidENCS.oidifPhysAddress, j), true, this.Timeout), _interface.IfPhysAddress).ToString();

                _interface.IfInOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}10.{1}", OidENCS.oidifInOctets, j), this.Timeout, "get"), _interface.IfInOctets).ToString();
                _interface.IfOutOctets = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}16.{1}", OidENCS.oidifOutOctets, j), this.Timeout, "get"), _interface.IfOutOctets).ToString();
                interfaces.Add(_interface);
            }
            // No OnGetFullData is raised here; FillInterfaces raises it after the swap.
            dispatcher.Invoke(
                new Action(
                    () =>
                        FillInterfaces(interfaces)
                ));
        }
        private void FillInterfaces(ObservableCollection<Interface> interf)
        {
            Interfaces = interf.Count > 0 ? interf : Interfaces;
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads used and free fast and slow memory, divides each by 1024 and derives each size as
        /// used plus free. Example: 2048 used and 6144 free give 2 and 6, and a size of 8. This
        /// read raises no start or finish event.
        /// </summary>
        private void GetStatusMemoryENKM()
        {
            Memory.fastMemoryInUse = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESENKMdiagFastMemoryInUse, this.Timeout, "get"), Memory.fastMemoryInUse);
            Memory.fastMemoryInUse /= 1024d;
            Memory.fastMemory = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESENKMdiagFreeFastMem, this.Timeout, "get"), Memory.fastMemory);
            Memory.fastMemory /= 1024d;
            Memory.fastMemorySize = Memory.fastMemoryInUse + Memory.fastMemory;
            Memory.slowMemoryInUse = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESENKMdiagSlowMemoryInUse, this.Timeout, "get"), Memory.slowMemoryInUse);
            Memory.slowMemoryInUse /= 1024d;
            Memory.slowMemory = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oidESENKMdiagFreeSlowMem, this.Timeout, "get"), Memory.slowMemory);
            Memory.slowMemory /= 1024d;
            Memory.slowMemorySize = Memory.slowMemoryInUse + Memory.slowMemory;
        }
        /// <summary>
        /// Dispatches on enmuTabIndex. 0 reads the scalar PTP values synchronously and raises a
        /// notice for "enmuA"; 1 to 5 start one table reader each on a task; any other value does
        /// nothing.
        /// </summary>
        private void EnmuRequest()
        {
            switch (enmuTabIndex)
            {
                case 0:
                    {
                        this.GetEnmuCommon();
                        OnPropertyChanged("enmuA");
                        break;
                    }
                case 1:
                    {
                        Task.Run(() => { this.GetPtpStasticTable(); });
                        break;
                    }
                case 2:
                    {
                        Task.Run(() => { this.GetPtpProfileTable(); });
                        break;
                    }
                case 3:
                    {
                        Task.Run(() => { this.GetPtpMastersTable(); });
                        break;
                    }
                case 4:
                    {
                        Task.Run(() => { this.GetPtpNonQualifiedTable(); });
                        break;
                    }
                case 5:
                    {
                        Task.Run(() => { this.GetPtpPdelReqTable(); });
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Reads the scalar PTP and clock values into enmuA. The header, announce, sync and delay
        /// values first pass through Parser.ParseReq and then through Validater.ValidateObject like
        /// the rest. Notices for "enmuA" and the two grandmaster clock names follow, so bindings
        /// re-read them.
        /// </summary>
        private void GetEnmuCommon()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());

            enmuA.enablePTP = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.enablePTP, this.Timeout, "get"), enmuA.enablePTP);
            enmuA.secondKSZ8463 = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.secondKSZ8463, this.Timeout, "get"), enmuA.secondKSZ8463);
            enmuA.millisecond = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.millisecond, this.Timeout, "get"), enmuA.millisecond);
            enmuA.internalSecond = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.internalSecond, this.Timeout, "get"), enmuA.internalSecond);
            enmuA.millisecondPPS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.millisecondPPS, this.Timeout, "get"), enmuA.millisecondPPS);
            enmuA.numOfInterfaces = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.numOfInterfaces, this.Timeout, "get"), enmuA.numOfInterfaces);
            enmuA.ptpSynh = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpSynh, this.Timeout, "get"), enmuA.ptpSynh);
            enmuA.ptpSyntonize = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpSyntonize, this.Timeout, "get"), enmuA.ptpSyntonize);
            enmuA.ptpSynhronize = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpSynhronize, this.Timeout, "get"), enmuA.ptpSynhronize);
            enmuA.ptpHeader = Validater.ValidateObject(Parser.ParseReq(conn.SNMPRequest(OidEnmuA.ptpHeader, this.Timeout, "get")), enmuA.ptpHeader);
            enmuA.ptpAnnounce = Validater.ValidateObject(Parser.ParseReq(conn.SNMPRequest(OidEnmuA.ptpAnnounce, this.Timeout, "get")), enmuA.ptpAnnounce);
            enmuA.ptpSync = Validater.ValidateObject(Parser.ParseReq(conn.SNMPRequest(OidEnmuA.ptpSync, this.Timeout, "get")), enmuA.ptpSync);
            enmuA.ptpDelay = Validater.ValidateObject(Parser.ParseReq(conn.SNMPRequest(OidEnmuA.ptpDelay, this.Timeout, "get")), enmuA.ptpDelay);
            enmuA.indexEmptyForeignMasterDS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.indexEmptyForeignMasterDS, this.Timeout, "get"), enmuA.indexEmptyForeignMasterDS);
            enmuA.indexMasterDS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.indexMasterDS, this.Timeout, "get"), enmuA.indexMasterDS);
            enmuA.indexEmptyNonQualifiedDS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.indexEmptyNonQualifiedDS, this.Timeout, "get"), enmuA.indexEmptyNonQualifiedDS);
            enmuA.indexNonQualifiedDS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.indexNonQualifiedDS, this.Timeout, "get"), enmuA.indexNonQualifiedDS);
            enmuA.ptpNumClockMaster = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpNumClockMaster, this.Timeout, "get"), enmuA.ptpNumClockMaster);
            enmuA.ptpNnumEmptyClockMaster = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpNnumEmptyClockMaster, this.Timeout, "get"), enmuA.ptpNnumEmptyClockMaster);
            enmuA.ptpNumClockNotQual = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpNumClockNotQual, this.Timeout, "get"), enmuA.ptpNumClockNotQual);
            enmuA.ptpNumEmptyClockNotQual = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpNumEmptyClockNotQual, this.Timeout, "get"), enmuA.ptpNumEmptyClockNotQual);
            enmuA.ptpErrorPTPspisok = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpErrorPTPspisok, this.Timeout, "get"), enmuA.ptpErrorPTPspisok);
            enmuA.ptpCountInitNewMaster = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpCountInitNewMaster, this.Timeout, "get"), enmuA.ptpCountInitNewMaster);
            enmuA.ptpCountPTPinit = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpCountPTPinit, this.Timeout, "get"), enmuA.ptpCountPTPinit);
            enmuA.ptpStatisticSignDelta = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpStatisticSignDelta, this.Timeout, "get"), enmuA.ptpStatisticSignDelta);
            enmuA.ptpStatisticDeltaNsec = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpStatisticDeltaNsec, this.Timeout, "get"), enmuA.ptpStatisticDeltaNsec);
            enmuA.msReadTimePTP = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.msReadTimePTP, this.Timeout, "get"), enmuA.msReadTimePTP);
            enmuA.ptpWaitDelayResp = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpWaitDelayResp, this.Timeout, "get"), enmuA.ptpWaitDelayResp);
            enmuA.ptpWaitDelayRespOnPort = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpWaitDelayRespOnPort, this.Timeout, "get"), enmuA.ptpWaitDelayRespOnPort);
            enmuA.ptpWaitCorrectMS = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpWaitCorrectMS, this.Timeout, "get"), enmuA.ptpWaitCorrectMS);
            enmuA.signAdjClock = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.signAdjClock, this.Timeout, "get"), enmuA.signAdjClock);
            enmuA.nsAdjClock = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.nsAdjClock, this.Timeout, "get"), enmuA.nsAdjClock);
            enmuA.ptpStartSyntonize = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpStartSyntonize, this.Timeout, "get"), enmuA.ptpStartSyntonize);
            enmuA.ptpDelayMeshPath = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpDelayMeshPath, this.Timeout, "get"), enmuA.ptpDelayMeshPath);
            enmuA.ptpDelayMeshPathEth0 = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpDelayMeshPathEth0, this.Timeout, "get"), enmuA.ptpDelayMeshPathEth0);
            enmuA.ptpDelayMeshPathEth1 = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpDelayMeshPathEth1, this.Timeout, "get"), enmuA.ptpDelayMeshPathEth1);
            enmuA.ptpStartSendInterval = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpStartSendInterval, this.Timeout, "get"), enmuA.ptpStartSendInterval);
            enmuA.ptpStartRxInterval = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpStartRxInterval, this.Timeout, "get"), enmuA.ptpStartRxInterval);
            enmuA.ptpTriggerTime = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpTriggerTime, this.Timeout, "get"), enmuA.ptpTriggerTime);
            enmuA.signPTPsnsRATEbuffered = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.signPTPsnsRATEbuffered, this.Timeout, "get"), enmuA.signPTPsnsRATEbuffered);
            enmuA.ptpPTPsnsRATEbuffered = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpPTPsnsRATEbuffered, this.Timeout, "get"), enmuA.ptpPTPsnsRATEbuffered);
            enmuA.ptpPTPclkCTLbuffered = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpPTPclkCTLbuffered, this.Timeout, "get"), enmuA.ptpPTPclkCTLbuffered);
            enmuA.ptpSendXDelayReqMsEth0 = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpSendXDelayReqMsEth0, this.Timeout, "get"), enmuA.ptpSendXDelayReqMsEth0);
            enmuA.ptpSendxDelayReqMsEth1 = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpSendxDelayReqMsEth1, this.Timeout, "get"), enmuA.ptpSendxDelayReqMsEth1);
            enmuA.ptpDelayRespCount = Validater.ValidateObject(conn.SNMPRequest(OidEnmuA.ptpDelayRespCount, this.Timeout, "get"), enmuA.ptpDelayRespCount);
            OnPropertyChanged("enmuA");
            OnPropertyChanged("GrandmasterClockClass");
            OnPropertyChanged("GrandmasterClockAccuracy");
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads PTP statistics rows from row 1 until column 1 of a row returns null or 0. Each OID
        /// is tableOid + column + "." + row. indexRow counts columns 1 to 25 and restarts for every
        /// row, so row 2 reads tableOid1.2 through tableOid25.2.
        /// </summary>
        private void GetPtpStasticTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PtpStasticTable> ptpStasticTable = new ObservableCollection<PtpStasticTable>();
            int i = 1;
            int iD = 1;
            string tableOid = OidEnmuA.ptpStasticTable;
            // i only grows, so the loop ends only through the return, which also applies the
            // collected rows.
            while (i != 0)
            {
                int indexRow = 1;
                // The index probe uses a fixed timeout of 1000 rather than Settings.TimeOut; the
                // remaining columns use Timeout.
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                    new Action(
                    () =>
                        FillPtpStasticTable(ptpStasticTable)
                    ));
                    return;
                }
                iD = (int)id;
                PtpStasticTable ptpSt = new PtpStasticTable();
                ptpSt.ptpStatisticIndex = iD;
                ptpSt.ethPTPreceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.ethPTPreceive);
                ptpSt.ethPeerDelayReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.ethPeerDelayReceive);
                ptpSt.pdelReqSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelReqSend);
                ptpSt.pdelReqReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelReqReceive);
                ptpSt.pdelRespSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelRespSend);
                ptpSt.pdelRespReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelRespReceive);
                ptpSt.pDelayRespNotReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pDelayRespNotReceive);
                ptpSt.pdelRespFollowUpSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelRespFollowUpSend);
                ptpSt.pdelRespFollowUpReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelRespFollowUpReceive);
                ptpSt.pdelTimeStampProcess = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.pdelTimeStampProcess);
                ptpSt.syncSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.syncSend);
                ptpSt.syncReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.syncReceive);
                ptpSt.syncProcess = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.syncProcess);
                ptpSt.followUpSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.followUpSend);
                ptpSt.followUpReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.followUpReceive);
                ptpSt.followUpProcess = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.followUpProcess);
                ptpSt.delReqSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delReqSend);
                ptpSt.delReqReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delReqReceive);
                ptpSt.delRespSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delRespSend);
                ptpSt.delRespReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delRespReceive);
                ptpSt.delRespProcess = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delRespProcess);
                ptpSt.delRespNotReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.delRespNotReceive);
                ptpSt.annonceSend = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpSt.annonceSend);
                // The i++ on the last column moves to the next row once this row is complete.
                ptpSt.annonceReceive = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i++), this.Timeout, "get"), ptpSt.annonceReceive);
                ptpStasticTable.Add(ptpSt);
            }
            dispatcher.Invoke(
                new Action(
                    () =>
                        FillPtpStasticTable(ptpStasticTable)
            ));
        }
        /// <summary>
        /// An empty result keeps the previous table. OnGetFullData and a notice for "enmuA" follow
        /// the swap.
        /// </summary>
        private void FillPtpStasticTable(ObservableCollection<PtpStasticTable> pst)
        {
            enmuA.ptpStasticTable = pst.Count > 0 ? pst : enmuA.ptpStasticTable;
            OnGetFullData.Invoke(null, new EventArgs());
            OnPropertyChanged("enmuA");
        }
        /// <summary>
        /// Same row walk as the statistics table, with three columns per row: the index, then the
        /// received and sent PdelReq values, both read through the (oid, true, timeout) overload.
        /// Row 4 reads tableOid1.4, tableOid2.4 and tableOid3.4.
        /// </summary>
        private void GetPtpPdelReqTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PtpPdelReqTable> ptpPdelReqTable = new ObservableCollection<PtpPdelReqTable>();
            int i = 1;
            int iD = 1;
            string tableOid = OidEnmuA.ptpPdelReqTable;
            while (i != 0)
            {
                int indexRow = 1;
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                    new Action(
                    () =>
                        FillPtpPdelReqTable(ptpPdelReqTable)
                    ));
                    return;
                }
                iD = (int)id;
                PtpPdelReqTable ptpPt = new PtpPdelReqTable();
                ptpPt.ptpPdelReqIndex = iD;
                ptpPt.ptpReceivePdelReq = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpReceivePdelReq);
                ptpPt.ptpSendPdelReq = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i++), true, this.Timeout), ptpPt.ptpSendPdelReq);
                ptpPdelReqTable.Add(ptpPt);
            }
            dispatcher.Invoke(
                new Action(
                    () =>
                        FillPtpPdelReqTable(ptpPdelReqTable)
                    ));
        }
        /// <summary>
        /// Swaps in the PdelReq rows only when some were read, then raises OnGetFullData and the
        /// "enmuA" notice.
        /// </summary>
        private void FillPtpPdelReqTable(ObservableCollection<PtpPdelReqTable> ppdr)
        {
            enmuA.ptpPdelReqTable = ppdr.Count > 0 ? ppdr : enmuA.ptpPdelReqTable;
            OnGetFullData.Invoke(null, new EventArgs());
            OnPropertyChanged("enmuA");
        }
        /// <summary>
        /// Same row walk with ten columns: index, enable, VLAN id, VLAN CoS, clock identity,
        /// domain, announce interval, delay interval, log delay-request interval and MAC. The clock
        /// identity and the MAC use the (oid, true, timeout) overload.
        /// </summary>
        private void GetPtpProfileTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PtpProfileTable> ptpProfileTable = new ObservableCollection<PtpProfileTable>();
            int i = 1;
            int iD = 1;
            string tableOid = OidEnmuA.ptpProfileTable;
            while (i != 0)
            {
                int indexRow = 1;
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                    new Action(
                    () =>
                        FillPtpProfileTable(ptpProfileTable)
                    ));
                    return;
                }
                iD = (int)id;
                PtpProfileTable ptpPt = new PtpProfileTable();
                ptpPt.ptpProfileIndex = iD;
                ptpPt.ptpProfileEnable = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileEnable);
                ptpPt.ptpProfileVid = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileVid);
                ptpPt.ptpProfileVlanCos = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileVlanCos);
                ptpPt.ptpProfileClockIdent = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpProfileClockIdent);
                ptpPt.ptpProfileDomein = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileDomein);
                ptpPt.ptpProfileAnnonceInterv = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileAnnonceInterv);
                ptpPt.ptpProfileDelayInterval = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileDelayInterval);
                ptpPt.ptpProfileLogDelayReqInterval = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpProfileLogDelayReqInterval);
                ptpPt.ptpProfileMac = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i++), true, this.Timeout), ptpPt.ptpProfileMac);
                ptpProfileTable.Add(ptpPt);
            }
        }
        /// <summary>
        /// Keeps the previous profile rows when none were read, then raises OnGetFullData and the
        /// "enmuA" notice.
        /// </summary>
        private void FillPtpProfileTable(ObservableCollection<PtpProfileTable> ppr)
        {
            enmuA.ptpProfileTable = ppr.Count > 0 ? ppr : enmuA.ptpProfileTable;
            OnGetFullData.Invoke(null, new EventArgs());
            OnPropertyChanged("enmuA");
        }
        //ptpMastersTable
        private void GetPtpMastersTable()
        {
            // Masters table walk with sixteen columns per row, from the index through the flag
            // field. The previous and next indexes of a row are stored as plain values; the walk
            // does not follow them. Row 1 reads tableOid1.1 through tableOid16.1.
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PtpMastersTable> ptpMastersTable = new ObservableCollection<PtpMastersTable>();
            int i = 1;
            int iD = 1;
            string tableOid = OidEnmuA.ptpMastersTable;
            while (i != 0)
            {
                int indexRow = 1;
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                    new Action(
                    () =>
                        FillPtpMastersTable(ptpMastersTable)
                    ));
                    return;
                }
                iD = (int)id;
                PtpMastersTable ptpPt = new PtpMastersTable();
                ptpPt.ptpMastersIndex = iD;
                ptpPt.ptpMastersPredIndex = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersPredIndex);
                ptpPt.ptpMastersNextIndex = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersNextIndex);
                ptpPt.ptpMastersAnnonceCounter = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersAnnonceCounter);
                ptpPt.ptpMastersRxTime = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersRxTime);
                ptpPt.ptpMastersRxPort = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersRxPort);
                ptpPt.ptpMastersMAC = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpMastersMAC);
                ptpPt.ptpMastersMask = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersMask);
                ptpPt.ptpMastersUTCoffset = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersUTCoffset);
                ptpPt.ptpMastersPortIdent = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpMastersPortIdent);
                ptpPt.ptpMastersPriority1 = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersPriority1);
                ptpPt.ptpMastersClockQuality = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpMastersClockQuality);
                ptpPt.ptpMastersPriority2 = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersPriority2);
                ptpPt.ptpMastersGrandmasterIdentity = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpMastersGrandmasterIdentity);
                ptpPt.ptpMastersStepsRemoved = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpMastersStepsRemoved);
                ptpPt.ptpMastersFlagField = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i++), this.Timeout, "get"), ptpPt.ptpMastersFlagField);
                ptpMastersTable.Add(ptpPt);
            }
        }
        /// <summary>
        /// Keeps the previous masters rows when none were read, then raises OnGetFullData and the
        /// "enmuA" notice.
        /// </summary>
        private void FillPtpMastersTable(ObservableCollection<PtpMastersTable> pm)
        {
            enmuA.ptpMastersTable = pm.Count > 0 ? pm : enmuA.ptpMastersTable;
            OnGetFullData.Invoke(null, new EventArgs());
            OnPropertyChanged("enmuA");
        }
        //ptpNonQualifiedTable
        private void GetPtpNonQualifiedTable()
        {
            // Same sixteen-column layout and row walk as the masters table, applied to the
            // not-qualified entries.
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PtpNonQualifiedTable> ptpNonQualifiedTable = new ObservableCollection<PtpNonQualifiedTable>();
            int i = 1;
            int iD = 1;
            string tableOid = OidEnmuA.ptpNonQualifiedTable;
            while (i != 0)
            {
                int indexRow = 1;
                object id = conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), 1000, "get");
                if (id == null || id.Equals(0))
                {
                    dispatcher.Invoke(
                    new Action(
                    () =>
                        FillPtpNonQualifiedTable(ptpNonQualifiedTable)
                    ));
                    return;
                }
                iD = (int)id;
                PtpNonQualifiedTable ptpPt = new PtpNonQualifiedTable();
                ptpPt.ptpNonQualifiedIndex = iD;
                ptpPt.ptpNonQualifiedPredIndex = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedPredIndex);
                ptpPt.ptpNonQualifiedNextIndex = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedNextIndex);
                ptpPt.ptpNonQualifiedAnnonceCounter = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedAnnonceCounter);
                ptpPt.ptpNonQualifiedRxTime = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedRxTime);
                ptpPt.ptpNonQualifiedRxPort = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedRxPort);
                ptpPt.ptpNonQualifiedMAC = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpNonQualifiedMAC);
                ptpPt.ptpNonQualifiedMask = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedMask);
                ptpPt.ptpNonQualifiedUTCoffset = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedUTCoffset);
                ptpPt.ptpNonQualifiedPortIdent = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpNonQualifiedPortIdent);
                ptpPt.ptpNonQualifiedPriority1 = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedPriority1);
                ptpPt.ptpNonQualifiedClockQuality = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpNonQualifiedClockQuality);
                ptpPt.ptpNonQualifiedPriority2 = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedPriority2);
                ptpPt.ptpNonQualifiedGrandmasterIdentity = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), true, this.Timeout), ptpPt.ptpNonQualifiedGrandmasterIdentity);
                ptpPt.ptpNonQualifiedStepsRemoved = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i), this.Timeout, "get"), ptpPt.ptpNonQualifiedStepsRemoved);
                ptpPt.ptpNonQualifiedFlagField = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}.{2}", tableOid, indexRow++, i++), this.Timeout, "get"), ptpPt.ptpNonQualifiedFlagField);
                ptpNonQualifiedTable.Add(ptpPt);
            }
        }
        /// <summary>
        /// Keeps the previous not-qualified rows when none were read, then raises OnGetFullData and
        /// the "enmuA" notice.
        /// </summary>
        private void FillPtpNonQualifiedTable(ObservableCollection<PtpNonQualifiedTable> pnq)
        {
            enmuA.ptpNonQualifiedTable = pnq.Count > 0 ? pnq : enmuA.ptpNonQualifiedTable;
            OnGetFullData.Invoke(null, new EventArgs());
            OnPropertyChanged("enmuA");
        }
        #region PMU
        /// <summary>
        /// Reads the same GPS values as GetGPS, but from the PMU OIDs, and skips time and UTC in
        /// GPS-only mode. Its OnGetFullData is raised before the PMU satellite scan, so handlers
        /// see the new position values before the satellite list is replaced.
        /// </summary>
        private void GetGPS_PMU()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            GPS.GpsStatusLatitude = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusLatitude, Timeout, "get"), GPS.GpsStatusLatitude).ToString(); //1.1 Широта ANALOG-FLOAT
            GPS.GpsStatusLongitude = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusLongitude, Timeout, "get"), GPS.GpsStatusLongitude).ToString(); // 1.2 Долгота ANALOG-FLOAT
            GPS.gpsStatusAltitude = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusAltitude, Timeout, "get"), GPS.gpsStatusAltitude).ToString(); //1.3 Высота INTEGER (Находится вместе с сообщением ЮТС)
            GPS.GpsStatusTemperature = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusTemperature, Timeout, "get"), GPS.GpsStatusTemperature).ToString();//  1.4 Температура (С)	ANALOG-FLOAT
            GPS.gpsStatusNumSVsolution = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusNumSVsolution, Timeout, "get"), GPS.gpsStatusNumSVsolution).ToString(); //1.5	 Спутников в Solution INTEGER (Находится вместе с сообщением GSVn)
            GPS.gpsStatusNumTrackSV = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsStatusNumTrackSV, Timeout, "get"), GPS.gpsStatusNumTrackSV).ToString(); //1.6 К-во спутников, удовлетворяющих всем условиям разрешения навигационной задачи
            if (!IsGPSOnly)
            {
                GPS.gpsGetTime = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsGetTime, Timeout, "get"), GPS.gpsGetTime).ToString(); //1.7 Координированное время DateTime(Строчный вид)
                GPS.gpsGetUTCinfo = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oidESgpsGetUTCinfo, Timeout, "get"), GPS.gpsGetUTCinfo).ToString(); //1.8 Данные - сдвиг времени UTCoffset
            }
            OnGetFullData.Invoke(null, new EventArgs());
            GetPMUSattelites();

            OnPropertyChanged("GPS");
        }
        /// <summary>
        /// Reads the PMU serial number, firmware, the count and error counters, the synchronisation
        /// text and the filter count. Each value is stored through its property setter, so each
        /// raises its own notice.
        /// </summary>
        private void GetDiagnosticPMU()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            DiagSerialNumers = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiagSerialNumers, Timeout, "get"), DiagSerialNumers);
            DiagFirmware = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiagFirmware, Timeout, "get"), DiagFirmware).ToString();
            Diag6Ccount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag6Ccount, Timeout, "get"), Diag6Ccount);
            Diag6Dcount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag6Dcount, Timeout, "get"), Diag6Dcount);
            Diag5Ccount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag5Ccount, Timeout, "get"), Diag5Ccount);
            Diag5Dcount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag5Dcount, Timeout, "get"), Diag5Dcount);
            Diag8FABcount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag8FABcount, Timeout, "get"), Diag8FABcount);
            Diag8FACcount = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag8FACcount, Timeout, "get"), Diag8FACcount);
            Diag6Cerror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag6Cerror, Timeout, "get"), Diag6Cerror);
            Diag6Derror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag6Derror, Timeout, "get"), Diag6Derror);
            Diag5Cerror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag5Cerror, Timeout, "get"), Diag5Cerror);
            Diag5Derror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag5Derror, Timeout, "get"), Diag5Derror);
            Diag8FABerror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag8FABerror, Timeout, "get"), Diag8FABerror);
            Diag8FACerror = (long)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiag8FACerror, Timeout, "get"), Diag8FACerror);
            DiagBKVsynh = Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiagBKVsynh, Timeout, "get"), DiagBKVsynh).ToString();
            DiagFiltrNumber = (int)Validater.ValidateObject(conn.SNMPRequest(OidPMU.oiddiagFiltrNumber, Timeout, "get"), DiagFiltrNumber);
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Refreshes DiagFiltrNumber, then reads filter rows 1 to that count, taking the index,
        /// description and error counter for each. Each OID is the column prefix with the row
        /// appended. A count of 0 leaves the previous table on screen.
        /// </summary>
        private void GetFilterTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            ObservableCollection<PMUFilter> filterTable = new ObservableCollection<PMUFilter>();
            DiagFiltrNumber = (int)Validater.ValidateObject(conn.SNMPRequest($"{OidPMU.oiddiagFiltrNumber}", this.Timeout, "get"), DiagFiltrNumber);
            for (int i = 1; i <= DiagFiltrNumber; i++)
            {
                PMUFilter tempFiltr = new PMUFilter();
                tempFiltr.FilterIndex = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oiddiagFiltrIndex, i), Timeout, "get"), tempFiltr.FilterIndex);
                tempFiltr.FilterDescription = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oiddiagFiltrDescr, i), Timeout, "get"), tempFiltr.FilterDescription).ToString();
                tempFiltr.ErrorFilter = (long)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oiddiagErrorFiltr, i), Timeout, "get"), tempFiltr.ErrorFilter);
                filterTable.Add(tempFiltr);
            }
            dispatcher.Invoke(
               new Action(
                   () =>
                       FillPMUFilterTable(filterTable)
               ));
        }
        /// <summary>
        /// Swaps in the filter rows only when some were read, then raises OnGetFullData.
        /// </summary>
        private void FillPMUFilterTable(ObservableCollection<PMUFilter> pmufilter)
        {
            PMUFilterTable = pmufilter.Count > 0 ? pmufilter : PMUFilterTable;
            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Same satellite scan and signal average as GetSattelites, but on the PMU OIDs. iD holds
        /// the raw reply, so the loop test unboxes it. The scan exits through the return when a
        /// reply is null or 0.
        /// </summary>
        private void GetPMUSattelites()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            GPS.UsedSattelites = 0;
            ObservableCollection<SatteliteInfo> SatList = new ObservableCollection<SatteliteInfo>();
            int i = 1;
            object iD = 1;
            int SNR_AVG = 0;
            int UsedCount = 0;
            while ((int)iD != 0)
            {
                SatteliteInfo sat = new SatteliteInfo();
                iD = conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteidSat, i), 1000, "get");
                if (iD == null || iD.Equals(0))
                {
                    GPS.AvgSignal = GPS.UsedSattelites > 0 && UsedCount > 0 ? (SNR_AVG / UsedCount) : GPS.AvgSignal;
                    dispatcher.Invoke(
                        new Action(
                        () =>
                            FillGPSTable(SatList)
                        ));
                    return;
                }
                sat.idSat = (int)iD;
                sat.SvPRN = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteSvPRN, i), this.Timeout, "get"), sat.SvPRN);
                sat.SvSignalLevel = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteSvSignalLevel, i), this.Timeout, "get"), sat.SvSignalLevel).ToString();
                for (int ii = 0; ii < 3; ii++)
                {
                    if (sat.SvSignalLevel == null)
                    {
                        Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteSvSignalLevel, i), this.Timeout, "get"), sat.SvSignalLevel).ToString();
                    }
                }
                sat.SvType = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteSvType, i), this.Timeout, "get"), sat.SvType).ToString();
                sat.SvUsed = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidESSatteliteSvUsed, i++), this.Timeout, "get"), sat.SvUsed).ToString();
                if (sat.SvUsed.Equals("Да"))
                    GPS.UsedSattelites++;
                if (sat.SvSignalLevelINTEGER >= MinGPSSignalLevel)
                {
                    SNR_AVG += sat.SvSignalLevelINTEGER;
                    UsedCount++;
                }
                SatList.Add(sat);
            }
        }
        /// <summary>
        /// Reads the measurement count, then rows 1 to that count with index, parameter, time and
        /// description. The count is kept in a local variable and is not stored on the model.
        /// </summary>
        private void GetMeasTable()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            int MeasNumAllTI = 0;
            MeasNumAllTI = (int)Validater.ValidateObject(conn.SNMPRequest($"{OidPMU.oidMeasNumAllTI}", this.Timeout, "get"), MeasNumAllTI);
            ObservableCollection<PMUMeasurment> measTable = new ObservableCollection<PMUMeasurment>();
            for (int i = 1; i <= MeasNumAllTI; i++)
            {
                PMUMeasurment TempMeas = new PMUMeasurment();
                TempMeas.ID = (int)Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidMeastiIndex, i), Timeout, "get"), TempMeas.ID);
                TempMeas.Parameter = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidMeastiParameter, i), Timeout, "get"), TempMeas.Parameter).ToString();
                TempMeas.Time = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidMeastiTime, i), Timeout, "get"), TempMeas.Time).ToString();
                TempMeas.Description = Validater.ValidateObject(conn.SNMPRequest(string.Format("{0}{1}", OidPMU.oidMeasDescr, i), Timeout, "get"), TempMeas.Description).ToString();
                measTable.Add(TempMeas);
            }
            dispatcher.Invoke(
                new Action(
                    () =>
                        FillPMUMeasTable(measTable)
                ));
        }

        /// <summary>
        /// Swaps in the measurement rows only when some were read, then raises OnGetFullData.
        /// </summary>
        private void FillPMUMeasTable(ObservableCollection<PMUMeasurment> measTable)
        {
            PMUMeasTable = measTable.Count > 0 ? measTable : PMUMeasTable;
            OnGetFullData.Invoke(null, new EventArgs());
        }
        #endregion PMU

        #region ENCS2
        /// <summary>
        /// Reads the ENCS2 debug counters and flags into encs2, between the start and finish
        /// events.
        /// </summary>
        private void GetEncs2Diag()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());

            encs2.DebugEnableSynhInternalSekunds = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugEnableSynhInternalSekunds, this.Timeout, "get"), encs2.DebugEnableSynhInternalSekunds);
            encs2.DebugSnmpDeltaT = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpDeltaT, this.Timeout, "get"), encs2.DebugSnmpDeltaT);
            encs2.DebugCountOfBadPPS = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugCountOfBadPPS, this.Timeout, "get"), encs2.DebugCountOfBadPPS);
            encs2.DebugEnableSynhEnks = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugEnableSynhEnks, this.Timeout, "get"), encs2.DebugEnableSynhEnks);
            encs2.DebugEnableTransmitTimeToEnks = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugEnableTransmitTimeToEnks, this.Timeout, "get"), encs2.DebugEnableTransmitTimeToEnks);
            encs2.DebugSnmpMsAtPPS = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpMsAtPPS, this.Timeout, "get"), encs2.DebugSnmpMsAtPPS);
            encs2.DebugSnmpMillisecond = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpMillisecond, this.Timeout, "get"), encs2.DebugSnmpMillisecond);
            encs2.DebugSnmpMytimeMsCapture8FAB = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpMytimeMsCapture8FAB, this.Timeout, "get"), encs2.DebugSnmpMytimeMsCapture8FAB);
            encs2.DebugSnmpMytimeMsCapture8FAC = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpMytimeMsCapture8FAC, this.Timeout, "get"), encs2.DebugSnmpMytimeMsCapture8FAC);
            encs2.DebugSnmpIgnoreGPSsecond = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpIgnoreGPSsecond, this.Timeout, "get"), encs2.DebugSnmpIgnoreGPSsecond);
            encs2.DebugSnmpSecondUTCsec = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpSecondUTCsec, this.Timeout, "get"), encs2.DebugSnmpSecondUTCsec);
            encs2.DebugSnmpLocalSecond = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpLocalSecond, this.Timeout, "get"), encs2.DebugSnmpLocalSecond);
            encs2.DebugSnmpTSIPstatisticSecTSIPkadr = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpTSIPstatisticSecTSIPkadr, this.Timeout, "get"), encs2.DebugSnmpTSIPstatisticSecTSIPkadr);
            encs2.DebugSnmpMytimeTFnoUTCinfo = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpMytimeTFnoUTCinfo, this.Timeout, "get"), encs2.DebugSnmpMytimeTFnoUTCinfo);
            encs2.DebugSnmpDeltaTbad = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpDeltaTbad, this.Timeout, "get"), encs2.DebugSnmpDeltaTbad);
            encs2.DebugSnmpPredDeltaBad = Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_DebugSnmpPredDeltaBad, this.Timeout, "get"), encs2.DebugSnmpPredDeltaBad);


            OnGetFullData.Invoke(null, new EventArgs());
        }
        /// <summary>
        /// Reads the GPS–PTP delta index and the current delta, raises OnGraphData, then reads the
        /// minute and hour maximum, minimum and average. Graph handlers therefore see the new
        /// current delta alongside the window statistics left from the previous poll.
        /// </summary>
        private void GetPPSdiag()
        {
            OnStartGetFullData.Invoke(null, new EventArgs());
            encs2.IndexDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_IndexDeltaGPSPTP, this.Timeout, "get"), encs2.IndexDeltaGPSPTP);
            encs2.CurrentDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_CurrentDeltaGPSPTP, this.Timeout, "get"), encs2.CurrentDeltaGPSPTP);
            OnGraphData.Invoke(null, null);
            encs2.MaxMinuteDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_MaxMinuteDeltaGPSPTP, this.Timeout, "get"), encs2.MaxMinuteDeltaGPSPTP);
            encs2.MinMinuteDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_MinMinuteDeltaGPSPTP, this.Timeout, "get"), encs2.MinMinuteDeltaGPSPTP);
            encs2.AverageMinuteDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_AverageMinuteDeltaGPSPTP, this.Timeout, "get"), encs2.AverageMinuteDeltaGPSPTP);
            encs2.MaxHourDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_MaxHourDeltaGPSPTP, this.Timeout, "get"), encs2.MaxHourDeltaGPSPTP);
            encs2.MinHourDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_MinHourDeltaGPSPTP, this.Timeout, "get"), encs2.MinHourDeltaGPSPTP);
            encs2.AverageHourDeltaGPSPTP = (int)Validater.ValidateObject(conn.SNMPRequest(OidENCS.oid_ENCS2_AverageHourDeltaGPSPTP, this.Timeout, "get"), encs2.AverageHourDeltaGPSPTP);
            OnGetFullData.Invoke(null, new EventArgs());
        }
        #endregion ENCS2
        #endregion
        #region Info
        /// <summary>
        /// Replaces the whole array with nine fresh entries, each stamped with the trimmed NetBIOS
        /// name, then restores the names. common.NetBiosName must be non-null here; Init sets it
        /// just before calling this.
        /// </summary>
        public void LastErrorTimeReset()
        {
            this.LastErrorTimeArray = new LastErrorTime[LastErrorCount];
            for (int i = 0; i < this.LastErrorTimeArray.Length; ++i)
                this.LastErrorTimeArray[i] = new LastErrorTime() { AntID = this.common.NetBiosName.Trim() };
            SetErrorName();
        }
        /// <summary>
        /// Fixes the slot order that GPSStandInfo relies on: 0 used-satellite count, 1
        /// average-signal delta, 2 position, 3 GPS count, 4 GLONASS count, 5 sync, 6 average
        /// signal, 7 satellite delta, 8 position delta.
        /// </summary>
        private void SetErrorName()
        {
            LastErrorTimeArray[0].Name = "MINSATT";
            LastErrorTimeArray[1].Name = "AVGSIGNALDELTA";
            LastErrorTimeArray[2].Name = "POS";
            LastErrorTimeArray[3].Name = "GPS_USE";
            LastErrorTimeArray[4].Name = "GLONASS_USE";
            LastErrorTimeArray[5].Name = "SYNH";
            LastErrorTimeArray[6].Name = "AVGSIGNAL";
            LastErrorTimeArray[7].Name = "SATDELTA";
            LastErrorTimeArray[8].Name = "POSITIONDELTA";
        }

        /// <summary>
        /// Compares the latest GPS values with the configured limits and records each breach in its
        /// slot of LastErrorTimeArray, with one shared timestamp. A breach is written only when the
        /// slot has no value yet or the new value differs from the stored one, so a steady
        /// condition is logged once and changes to it are logged again. Exceptions are logged, and
        /// OnPositionChanged is raised in every case.
        /// </summary>
        private void GPSStandInfo()
        {
            try
            {
                date = DateTime.Now;
                //kol2 sat delta
                if (this.GPS.UsedSattelites < MinSatteliteCount)
                {
                    // The limit follows the count down. With the default of 8 and 6 satellites in
                    // use, "6" is recorded and the limit becomes 6. Another reading of 6 then
                    // records nothing, and a reading of 5 records "5".
                    MinSatteliteCount = this.GPS.UsedSattelites;
                    if (LastErrorTimeArray[0].LastValue == null || this.GPS.UsedSattelites != int.Parse(LastErrorTimeArray[0].LastValue))
                    {
                        LastErrorTimeArray[0] = new LastErrorTime(date, this.GPS.UsedSattelites.ToString());
                        WriteLog(0);
                    }
                }
                //sat delta
                if (this.GPS.AvgSignalDelta > AvgSignalMax && this.GPS.AvgSignalDelta != 0)
                {
                    if (LastErrorTimeArray[1].LastValue == null || this.GPS.AvgSignalDelta != double.Parse(LastErrorTimeArray[1].LastValue))
                    {
                        // Stored with at most two decimals; for example, 3.456 becomes "3.46".
                        LastErrorTimeArray[1] = new LastErrorTime(date, this.GPS.AvgSignalDelta.ToString("0.##"));
                        WriteLog(1);
                    }
                }
                //gps position
                if (!this.GPS.IsPosition)
                {
                    if (LastErrorTimeArray[2].LastValue == null || (!this.GPS.IsPosition) != bool.Parse(LastErrorTimeArray[2].LastValue))
                    {
                        LastErrorTimeArray[2] = new LastErrorTime(date, this.GPS.IsPosition.ToString());
                        WriteLog(2);
                    }
                }
                //gps kol
                if (this.GPS.GPSUsedCount < MinSatteliteGPSCount)
                {
                    // GPS and GLONASS counts use fixed limits. With the default GPS limit of 4, a
                    // count of 3 is recorded, 3 again adds nothing, and a later 2 is recorded.
                    if (LastErrorTimeArray[3].LastValue == null || this.GPS.GPSUsedCount != int.Parse(LastErrorTimeArray[3].LastValue))
                    {
                        LastErrorTimeArray[3] = new LastErrorTime(date, this.GPS.GPSUsedCount.ToString());
                        WriteLog(3);
                    }
                }
                //glonnass kol
                if (this.GPS.GlonnassUsedCount < MinSatteliteGLONASSCount)
                {
                    if (LastErrorTimeArray[4].LastValue == null || this.GPS.GlonnassUsedCount != int.Parse(LastErrorTimeArray[4].LastValue))
                    {
                        LastErrorTimeArray[4] = new LastErrorTime(date, this.GPS.GlonnassUsedCount.ToString());
                        WriteLog(4);
                    }
                }
                //synch
                if (!this.GPS.GpsBkvSyncStatusBool)
                {
                    // Within this branch the stored text is always "NT", and the same text is
                    // compared. Once that text is in the slot, further polls add nothing until
                    // LastErrorTimeReset replaces the array.
                    if (LastErrorTimeArray[5].LastValue == null || (this.GPS.GpsBkvSyncStatusBool ? String.Empty : "NT") != LastErrorTimeArray[5].LastValue)
                    {
                        LastErrorTimeArray[5] = new LastErrorTime(date, this.GPS.GpsBkvSyncStatusBool ? String.Empty : "NT", "SYNH");
                        WriteLog(5);
                    }
                }
                //sat min signal
                if (this.GPS.AvgSignal <= AvgSignalValid)
                {
                    // Example: with AvgSignalValid at 30, an average of 28 records "28", another
                    // 28 adds nothing, and 31 passes the check.
                    if (LastErrorTimeArray[6].LastValue == null || this.GPS.AvgSignal != int.Parse(LastErrorTimeArray[6].LastValue))
                    {
                        LastErrorTimeArray[6] = new LastErrorTime(date, this.GPS.AvgSignal.ToString());
                        WriteLog(6);
                    }
                }
                //delta sat
                if (Math.Abs(this.GPS.SatteliteDelta) >= SatDelta && this.GPS.SatteliteDelta != 0)
                {
                    if (LastErrorTimeArray[7].LastValue == null || this.GPS.SatteliteDelta != double.Parse(LastErrorTimeArray[7].LastValue))
                    {
                        LastErrorTimeArray[7] = new LastErrorTime(date, this.GPS.SatteliteDelta.ToString("0.##"));
                        WriteLog(7);
                    }
                }
                //delta position
                if (PositionDeltaValid > 0)
                {
                    // Either axis alone can trigger the record. The combined PosDelta is the value
                    // that gets stored and compared next time.
                    if ((Math.Abs(PositionDelta.Lat) >= PositionDeltaValid || Math.Abs(PositionDelta.Lng) >= PositionDeltaValid))
                    {
                        if (LastErrorTimeArray[8].LastValue == null || PositionDelta.PosDelta != double.Parse(LastErrorTimeArray[8].LastValue))
                        {
                            LastErrorTimeArray[8] = new LastErrorTime(date, PositionDelta.PosDelta.ToString("0.##"));
                            WriteLog(8);
                        }
                    }
                }
                // After the checks, slot 0 is re-stamped with the current NetBIOS name, untrimmed.
                // Other slots keep whatever AntID their entry already has.
                LastErrorTimeArray[0].AntID = common.NetBiosName;
            }
            catch (Exception ex)
            {
                Log.AddExceptionLog(ex, ExceptionEnum.Error);
            }
            // Raised outside the try block, so listeners still receive the position when a check
            // throws.
            if (OnPositionChanged != null)
                OnPositionChanged(this.GPS.Position, new EventArgs());
        }
        /// <summary>
        /// Writes nothing itself. It only restores all nine names through SetErrorName when the
        /// entry just placed in slot i has no name.
        /// </summary>
        private void WriteLog(int i)
        {
            if (LastErrorTimeArray[i].Name == null)
            {
                SetErrorName();
            }
        }
        #endregion
    }
}
