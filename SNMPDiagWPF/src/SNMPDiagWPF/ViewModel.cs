/*
 * Drives a diagnostics window for one SNMP device: it turns the host text into an address,
 * initialises a Base device over a new Connection, and publishes the results to WPF bindings
 * through OnPropertyChanged. Selecting an address or running InitCommand leads to InitTask and
 * Init, which wire device and connection events, parse the hardware string into device id,
 * firmware and setting version, and choose which tabs are visible. The pooling command toggles
 * RunStatus and runs Update, which calls RefreshDevice every Delay milliseconds to read data,
 * append GSM and GPS CSV logs and extend the status graph. StartGetFullData and GetFullData raise
 * and lower RequestCount and the progress indicator in pairs. The shared Pooling.CodeError flag
 * gates data reads, graphing and the background one-second Timer.
 */
using Es.Devices.Common;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SNMPDiagWPF
{
    public class ViewModel : NotifyPropertyChanged
    {

        // EventHandlers
        public event PropertyChangedEventHandler PropertyChanged;

        public delegate void EventMethod(object sender, EventArgs e);

        /// <summary>
        /// Raised by CreateRTF at the end of a GPS test period; the sender is a ReportDeviceStruct,
        /// not this view model.
        /// </summary>
        public event EventMethod OnStop;
        /// <summary>
        /// Raised with a null sender after every RefreshDevice cycle, whichever branch it took.
        /// </summary>
        public event EventMethod OnPool;

        // SharedProperty
        private Connection conn;
        /// <summary>
        /// Polling flag: PoolingDevice toggles it, Update loops while it is true, and the GSM and
        /// GPS log writers do nothing while it is false.
        /// </summary>
        private bool RunStatus;
        private int devId;
        private int firmware;
        private int settingVersion;
        private MainSetting mainsetting = new MainSetting();
        /// <summary>
        /// While true, the next read of GPSLogPathTime captures the current HH.mm and clears the
        /// flag, so all GPS logs of one test period share one folder.
        /// </summary>
        private bool DateTimeChange = true;
        private Process app;

        // BooleanProperty
        private bool _channelsTab;
        private bool _interfaceTab;
        private bool _GSMTab;
        private bool _GPSTab;
        private bool _mapTab;
        private bool _memory;
        private bool _enmuTab;
        private bool _BKVSYNCH;
        private bool _GPSSYNCH;
        private bool _101SYNCH;
        private bool _NTPSYNCH;
        private bool _COMMON;
        private bool _SYNCH;
        private bool _GPSENCSsynch;
        private bool _EnipTab;
        private bool _errorStringVisibiblity;
        private bool _TCPsocketsTableVisibility;
        private bool _ProgressVisibility;
        private bool _PMUVisibility;
        private bool _ENCS2DiagVisibility;

        // IntegerProperty
        private int _RequestStartCount;
        private int _RequestErrorCount;

        private bool _expand;

        private string errorString;
        private bool _ErrorLogWriteBool;
        private bool stopFlag;
        private int _PoolRespCount;
        private int _PoolRespValue;
        private int _PoolTestRespCount;
        private string _hostText;
        /// <summary>
        /// Set just before opening the GSM log so the header row is written only when the file did
        /// not yet exist.
        /// </summary>
        private bool IsExists;
        /// <summary>
        /// When true, the next AddStatusTimeChange appends a new row to StatusTimerLog instead of
        /// overwriting the last one.
        /// </summary>
        private bool newItemFlag = true;
        private bool _ExpandCommon;
        private int _WaitProc;
        private int _RunningProc;
        private DateTime startPoolTime;
        private int _DevTypeIndex;
        /// <summary>
        /// Snapshot taken at construction and used only to find this process for app.
        /// </summary>
        private Process[] allProcs = Process.GetProcesses();
        /// <summary>
        /// Address of the last device Init set up; Init returns early while IP equals it, and
        /// ResetView clears it so the same address can be initialised again.
        /// </summary>
        private IPAddress iptemp = new IPAddress(0);
        private bool hostChangeEnabled = true;
        private string _PoolButtonText = "Начать опрос";
        private Dispatcher dispather;
        private string _GPSLogPathTime = "";
        private TimeSpan _CurrentTimerStatus;
        private int _statusGraphsTimeAbsMax;
        /// <summary>
        /// Second half of the GPS log file name, after the NetBIOS name.
        /// </summary>
        private string _SerialAnt = "0000";

        private bool _TestChangedEnabled = true;
        private string lastUpdateDateTime = string.Empty;
        private bool isActiv = true;
        private bool isModel = true;
        public Plot plot = new Plot();


        /// <summary>
        /// Each point's X is an index into statusGraphsTime and its Y is the status value, so the
        /// two collections must be cleared together.
        /// </summary>
        public ObservableCollection<DataPoint> _statusGraphs = new ObservableCollection<DataPoint>();
        /// <summary>
        /// Starts at 32 and is raised by AddStatusGraphPoint when a status exceeds it.
        /// </summary>
        public OxyPlot.Axes.Axis yAxis { get; } = new OxyPlot.Axes.LinearAxis()
        {
            Maximum = 32,
            MajorStep = 1
        };
        /// <summary>
        /// Moment the status last changed; CurrentTimerStatus is measured from it.
        /// </summary>
        private DateTime lastChangeStatus = DateTime.Now;
        /// <summary>
        /// -1 means no point has been plotted yet; AddStatusTimeChange skips all logging while it
        /// is negative.
        /// </summary>
        private double _CurrentStatus = -1;
        private ObservableCollection<DataPoint> avgHour = new ObservableCollection<DataPoint>();
        private ObservableCollection<DataPoint> avgMinute = new ObservableCollection<DataPoint>();
        private ObservableCollection<StatusCount> _AllStatusTable = new ObservableCollection<StatusCount>();
        /// <summary>
        /// -1 means no address is selected from IPAddressList.
        /// </summary>
        private int _IPDeviceIndex = -1;

        public string LogPath { get; set; } = "GPSLOG";
        public string Password { get; set; } = "admin";
        /// <summary>
        /// One time label per Graph call that passed the error check, including calls that added no
        /// point.
        /// </summary>
        public ObservableCollection<string> statusGraphsTime { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<StatusGraph> StatusTimerLog { get; set; } = new ObservableCollection<StatusGraph>();

        public ObservableCollection<StatusPPSTable> statusPPSTables { get; set; } = new ObservableCollection<StatusPPSTable>();

        public ViewModel() : this(new Base(new PLMNList()))
        {
        }

        /// <summary>
        /// Order matters: the commands and the 32 counter slots must exist before anything can
        /// index them, and the plot axes must be added in this order because AddStatusGraphPoint
        /// reads them by position.
        /// </summary>
        public ViewModel(Base devices)
        {
            // Captured on the constructing thread; graph collection changes from worker threads
            // are marshalled through it.
            dispather = Dispatcher.CurrentDispatcher;
            RefreshCommand = new AsyncCommand(RefreshDevice);
            InitCommand = new Command(InitDevice);
            poolingDevice = new AsyncCommand(PoolingDevice);
            suggestDevice = new AsyncCommand(Suggest);
            ResetCommand = new Command(ResetDevice);
            ResetCommandWithPass = new Command(ResetDevicePass);
            ResetGSMGraphDataCommand = new Command(ResetGSMDataGraph);
            ResetGSMGraphViewCommand = new Command(ResetGSMViewGraph);
            ExceptionLogViewCommand = new Command(ExceptionLogViewShow);
            MainSettingView = new Command(MainSettingViewShow);
            ExportCSVCommand = new AsyncCommand(ExportCSV);
            Log.OnError += OnError;
            ReadSettings();
            ResetGSMStatusCount();
            // The status graph: Axes[0] is the status (yAxis), Axes[1] the time labels, as
            // AddStatusGraphPoint reads them.
            plot.Axes.Add(yAxis);
            plot.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom });
            plot.Model.Series.Add(new OxyPlot.Series.LineSeries { ItemsSource = statusGraphs });
            // Starts the endless counter loop of Timer on its own task.
            Task.Factory.StartNew(() => Timer(), TaskCreationOptions.AttachedToParent);
            app = allProcs.Where(x => x.Id == Process.GetCurrentProcess().Id).First();
            OnPropertyChanged("DevTypeList");
        }

        /// <summary>
        /// Writes one "time;status" line per plotted point into PPSCSV under the working directory;
        /// for a point with X 3 and Y 5 the line is statusGraphsTime[3];5. The file name carries
        /// the current minute, so a second export in the same minute overwrites the first.
        /// </summary>
        private void ExportCSV(Dispatcher obj)
        {
            if (!Directory.Exists("PPSCSV"))
            {
                Directory.CreateDirectory("PPSCSV");
            }

            StreamWriter sr = new StreamWriter("PPSCSV/" + DateTime.Now.ToString("ddMMyyyyHHmm") + ".csv");
            for (int i = 0; i < statusGraphs.Count; i++)
            {
                sr.WriteLine(string.Format("{0};{1}", statusGraphsTime[(int)statusGraphs[i].X], statusGraphs[i].Y));
            }
            sr.Close();
        }

        /// <summary>
        /// Handles Log.OnError and the exceptions caught in Init; the sender is the exception. The
        /// decrement balances a StartGetFullData that will not be matched by GetFullData, and
        /// CodeError 1 stops SNMP reads and graphing in RefreshDevice.
        /// </summary>
        private void OnError(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ErrorString = ((Exception)sender).Message;
            }
            RequestCount--;

            Pooling.CodeError = 1;
        }

        /// <summary>
        /// Connection errors end the progress display and set CodeError, but leave RequestCount
        /// untouched.
        /// </summary>
        private void OnRequestError(object sender, EventArgs e)
        {
            ErrorString = ((Exception)sender).Message;
            ProgressVisibility = false;
            Pooling.CodeError = 1;
        }

        /// <summary>
        /// Clears graph data on the dispatcher and disables graphing, then runs Init on a pool
        /// thread and blocks the caller until it ends. Bindings for the device are raised only when
        /// Init left no error and the device has a name; the outer StartGetFullData and GetFullData
        /// form their own pair.
        /// </summary>
        public void InitTask()
        {
            Expand = false;
            StartGetFullData(null, null);
            dispather.Invoke(() => AvgHour.Clear());
            dispather.Invoke(() => AvgMinute.Clear());
            dispather.Invoke(() => statusGraphs.Clear());
            dispather.Invoke(() => statusGraphsTime.Clear());
            EnableGraph = false;
            PaintAllPointCheck = false;
            var tinit = Task.Run(() => Init());
            Task.WaitAll(tinit);
            if (Pooling.CodeError == 0)
            {
                if (device != null)
                {
                    if (device.common.Name != null)
                    {
                        OnPropertyChanged("IP");
                        OnPropertyChanged("device");
                        OnPropertyChanged("GPS");
                        OnPropertyChanged("EnmuADevice");
                        OnPropertyChanged("CommonExpanderName");
                    }
                }
            }
            GetFullData(null, null);
            OnPropertyChanged("CanCycleUpdate");
            OnPropertyChanged("EnableGraph");
            OnPropertyChanged("PaintAllPointCheck");
        }

        /// <summary>
        /// Connects to the address in HostText and fills the device once; the caught exceptions are
        /// reported through OnError with CodeError set to 1.
        /// </summary>
        public void Init()
        {
            StartGetFullData(null, null);
            try
            {
                // Counters and the error flag are reset before the address is checked, so a
                // skipped init also clears an earlier error.
                RequestCount = 0;
                RequestErrorCount = 0;
                Pooling.CodeError = 0;
                if (IP == null || IP.Equals(IPAddress.Any) || IP.Equals(iptemp))
                {
                    return;
                }
                conn = new Connection(IP, "public", 0);
                device = new Base(new PLMNList());
                if (device == null)
                {
                    return;
                }
                AssignEvents();
                if (!device.Init(conn, new WpfDispatcherContext(dispather), IsGPSOnly))
                {
                    return;
                }
                // If Hardware is null the whole chain is null and TryParse leaves 0; a non-numeric
                // field also gives 0, and a string with fewer than four fields throws into the
                // general catch below.
                Int32.TryParse(device.common.Hardware?.Split('.')[0], out devId);
                Int32.TryParse(device.common.Hardware?.Split('.')[1], out firmware);
                Int32.TryParse(device.common.Hardware?.Split('.')[3], out settingVersion);
                device.DevId = devId;
                MemoryControl = device.IsSupportStatusMemory ? true : false;
                CanCycleUpdate = true;
                OnPropertyChanged("LastUpdateDateTime");
                OnPropertyChanged("ResetDeviceMenuItemVisibility");
                // Must follow the parsing above, because the chosen tabs depend on devId, firmware
                // and settingVersion.
                infoTabVisibility();
                // Recorded only after success, so a failed init can be retried for the same
                // address.
                iptemp = IP;
            }
            catch (TimeoutException exc)
            {
                OnError(exc, new EventArgs());
            }
            catch (Exception exc)
            {
                Pooling.CodeError = 1;
                OnError(new Exception("Нет связи с устройством"), new EventArgs());
                Log.AddExceptionLog(exc, ExceptionEnum.Information);
            }

            GetFullData(null, null);
        }

        /// <summary>
        /// Called once per new Base and Connection pair, right after both are created in Init.
        /// </summary>
        private void AssignEvents()
        {
            device.OnGetFullData += GetFullData;
            device.OnStartGetFullData += StartGetFullData;
            conn.OnError += OnRequestError;
            conn.OnGetData += GetData;
            device.OnGraphData += PPSGraph;
        }

        /// <summary>
        /// Plots the PTP delta instead of GSM status, only while the device's current tab index is
        /// 12 and graphing is enabled; the time range is set to twice the PPS table row count, so
        /// 40 rows give 80.
        /// </summary>
        private void PPSGraph(object sender, EventArgs e)
        {
            if (device.CurrentTabIndex == 12)
            {
                if (EnableGraph)
                {
                    dispather.Invoke(() => Graph(false));
                    StatusGraphsTimeAbsMax = statusPPSTables.Count * 2;
                }
            }
        }

        /// <summary>
        /// Any data received from the connection clears the error text shown in the window.
        /// </summary>
        private void GetData(object sender, EventArgs e)
        {
            ErrorString = string.Empty;
        }

        /// <summary>
        /// Paired with GetFullData: each starts a timing window, shows progress and raises
        /// RequestCount by one.
        /// </summary>
        private void StartGetFullData(object sender, EventArgs e)
        {
            StartPoolTime = DateTime.Now;
            ProgressVisibility = true;
            RequestCount++;
        }

        /// <summary>
        /// Ends the window opened by StartGetFullData; raising FinishPoolTime here makes the shown
        /// response time cover the request just finished.
        /// </summary>
        private void GetFullData(object sender, EventArgs e)
        {
            RequestCount--;
            ProgressVisibility = false;
            OnPropertyChanged("RequestCount");
            OnPropertyChanged("device");
            OnPropertyChanged("FinishPoolTime");
        }

        public void InitDevice()
        {
            InitTask();
        }

        /// <summary>
        /// One poll cycle. While the connection still points at IP it reads uptime, then the data
        /// cycle if no error arose, writes the enabled logs and plots GSM status on tab 2; if the
        /// host has changed it stops polling and reinitialises.
        /// </summary>
        public void RefreshDevice(Dispatcher d)
        {
            StartGetFullData(null, null);
            if (device == null || IP == null)
            {
                GetFullData(null, new EventArgs());
                return;
            }
            if (IP.Equals(conn.iep.Address))
            {
                // The uptime read may fail and set CodeError through OnRequestError, which is why
                // the check below comes after it.
                device.common.UpOfTime = Validater.ValidateObject(conn.SNMPRequest(OidCommon.oidESUpOfTime, device.Timeout, "get"), device.common.UpOfTime).ToString();
                if (Pooling.CodeError == 0)
                {
                    GetSNMPData();
                }
                if (GSMSignalStat)
                {
                    GSMLogFile();
                }
                if (GPSSignalStat)
                {
                    GPSLogFile();
                }
                if (device.CurrentTabIndex == 2)
                {
                    if (EnableGraph)
                    {
                        dispather.Invoke(() => Graph());
                    }
                }
                OnPropertyChanged("device");
                OnPropertyChanged("LastUpdateDateTime");
                OnPropertyChanged("CommonExpanderName");
                OnPropertyChanged("statusGraphs");
                OnPropertyChanged("statusGraphsTime");
            }
            else
            {
                // Ends the Update loop after this cycle; InitDevice then sets up the new host.
                RunStatus = false;
                InitDevice();
            }
            // Keeps the host field and the pool button caption in step with the polling state.
            HostChangeEnabled = !RunStatus;
            OnPool?.Invoke(null, new EventArgs());
            GetFullData(null, null);
        }

        /// <summary>
        /// GPS-only devices use a reduced cycle; the full cycle is told whether the common or
        /// synchronisation expander is open.
        /// </summary>
        private bool GetSNMPData()
        {
            return IsGPSOnly ? device.SetInfoCycleOnlyGPS() : device.SetInfoCycle(ExpandCommon || ExpandSynh);
        }

        private void GetSNMPData(out bool RunStatusFlag)
        {
            RunStatusFlag = IsGPSOnly ? device.SetInfoCycleOnlyGPS() : device.SetInfoCycle(ExpandCommon || ExpandSynh);
        }

        /// <summary>
        /// Loads the stored settings, then notifies the properties that read them so bindings pick
        /// up the loaded values.
        /// </summary>
        private void ReadSettings()
        {
            SettingSaveLoad.Load();
            OnPropertyChanged("Delay");
            OnPropertyChanged("TimeOut");
            OnPropertyChanged("RespTimeOut");
        }

        /// <summary>
        /// Starting runs Update, which returns only after RunStatus turns false; stopping makes
        /// Update return at once. A report is raised if the test counter was left below zero.
        /// </summary>
        public void PoolingDevice(Dispatcher d)
        {
            RunStatus = !RunStatus;
            HostChangeEnabled = !RunStatus;
            Update();
            if (PoolRespCount < 0)
            {
                CreateRTF();
            }
        }

        private void ExceptionLogViewShow()
        {
            ExceptionLogView log = new ExceptionLogView();
            log.Show();
        }

        /// <summary>
        /// Opens a new settings window each time; the mainsetting field is not used for it.
        /// </summary>
        private void MainSettingViewShow()
        {
            MainSetting mainlog = new MainSetting();
            mainlog.Show();

        }

        /// <summary>
        /// Stops polling, shuts the application down and saves settings unless in GPS-only mode;
        /// all exceptions are ignored.
        /// </summary>
        public void Current_Exit()
        {
            try
            {
                RunStatus = false;
                Application.Current.Shutdown();
                if (!IsGPSOnly)
                {
                    SettingSaveLoad.Save();
                }
            }
            catch
            {
            }
        }

        public void Current_CloseWindow()
        {
            try
            {
                RunStatus = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// While the connection has no error, or a GPS test is running, it adds one to
        /// PoolRespValue each second and refreshes the countdown text; otherwise it keeps resetting
        /// the value to zero.
        /// </summary>
        private void Timer()
        {
            while (true)
            {
                if (GPSSignalStat || Pooling.CodeError == 0)
                {
                    PoolRespValue++;
                    Thread.Sleep(1000);
                    OnPropertyChanged("DateTimeTestCurrent");
                }
                else
                {
                    PoolRespValue = 0;
                }
            }
        }

        private void OnMemoryChanged()
        {
            while (true)
            {
                Thread.Sleep(3000);
            }
        }

        public void Suggest(Dispatcher disp)
        {
            Suggest();
        }

        /// <summary>
        /// Discovery uses RespTimeOut and the selected DevTypeIndex, which indexes DevTypeList; a
        /// failure is only logged, and IPAddressList is refreshed either way.
        /// </summary>
        public void Suggest()
        {
            try
            {
                GetDevices.RespTimeOut = Settings.RespTimeOut;
                GetDevices.Suggest(DevTypeIndex);
            }
            catch (Exception exc)
            {
                Log.AddExceptionLog(exc, ExceptionEnum.Information);
            }
            OnPropertyChanged("IPAddressList");
        }

        /// <summary>
        /// The event is never set, so WaitOne(Delay) acts as a pause of Delay milliseconds between
        /// cycles.
        /// </summary>
        private void Update()
        {
            using (ManualResetEvent ewh = new ManualResetEvent(false))
            {
                while (RunStatus && Application.Current != null)
                {
                    RefreshDevice(dispather);
                    // End of a GPS test period: with PoolRespCount 2 and GPS logging on, the waits
                    // bring it to 1, 0 and -1, and the next cycle raises the report, stops GPS
                    // logging, starts a new GPS log folder and reloads the counter.
                    if (PoolRespCount < 0)
                    {
                        CreateRTF();
                        GPSSignalStat = false;
                        DateTimeChange = true;
                        PoolRespCount = PoolTestRespCount;
                    }
                    ewh.WaitOne(Delay);
                    // The counter only advances while GPS logging is on, so the test length is
                    // counted in poll cycles.
                    if (GPSSignalStat)
                    {
                        PoolRespCount--;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one line per satellite, "time;PRN;type;used;level;average signal", each ending in
        /// a newline; an empty satellite list gives an empty string.
        /// </summary>
        private string GPSAllSat(string time)
        {
            string sat = string.Empty;
            foreach (SatteliteInfo ss in device.GPS.SatList)
            {
                sat += $"{time};{ss.SvPRN};{ss.SvType};{ss.SvUsed};{ss.SvSignalLevelINTEGER};{device.GPS.AvgSignal}\n";
            }
            return sat;
        }

        /// <summary>
        /// Only device ids 6 and 28 have a reset; any other id just zeroes the status timer.
        /// ResetDeviceMenuItemVisibility uses the same two ids.
        /// </summary>
        public void ResetDevice()
        {
            CurrentTimerStatus = new TimeSpan();
            switch (devId)
            {
                case 6:
                    ResetDeviceClass.ENKMReset(device, IP.ToString(), Password);
                    break;
                case 28:
                    ResetDeviceClass.BKVReset(device, IP.ToString(), Password);
                    break;
            }
        }

        public void ResetDevice(int DevID)
        {
            CurrentTimerStatus = new TimeSpan();
            switch (DevID)
            {
                case 6:
                    ResetDeviceClass.ENKMReset(device, IP.ToString(), Password);
                    break;
                case 28:
                    ResetDeviceClass.BKVReset(device, IP.ToString(), Password);
                    break;
            }
        }

        /// <summary>
        /// Opens a modal reset window bound to this view model, passing the parsed device id.
        /// </summary>
        public void ResetDevicePass()
        {
            var res = new ResetDeviceWindow
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                DataContext = this,
                DevID = devId
            };
            res.ShowDialog();
        }

        /// <summary>
        /// All section flags except COMMON are cleared first so nothing from a previous device
        /// stays visible, then the device id picks the set to enable; an unknown id gets only the
        /// interface tab.
        /// </summary>
        private void infoTabVisibility()
        {
            COMMON = true;
            GSMTab = false;
            GPSTab = false;
            ChannelsTab = false;
            InterfaceTab = false;
            MapTab = false;
            Monitor = false;
            EnmuTab = false;
            TCPsocketsTableVisibility = false;
            GPSENCSsynch = false;
            SYNCH = false;
            BKVSYNCH = false;
            GPSSYNCH = false;
            IEC101SYNCH = false;
            NTPSYNCH = false;
            PMUVisibility = false;
            ENCS2DiagVisibility = false;
            switch (devId)
            {
                case 3:
                    VisibilityENCS();
                    break;
                case 8:
                    VisibilityENMUD();
                    break;
                case 6:
                    VisibilityENCM();
                    break;
                case 7:
                    VisibilityENCS();
                    break;
                case 28:
                    VisibilityENCSBKV();
                    break;
                case 31:
                    VisibilityENMU();                    
                    break;
                case 21:
                    VisibilityPMU(firmware);                    
                    break;
                default:
                    VisibilityOther();
                    break;
            }
        }

        /// <summary>
        /// Tab index 2 is the one on which RefreshDevice plots GSM status.
        /// </summary>
        private void VisibilityENCM()
        {
            device.CurrentTabIndex = 2;
            GSMTab = true;
            GPSTab = true;
            ChannelsTab = true;
            InterfaceTab = true;
            MapTab = true;
            TCPsocketsTableVisibility = true;
            SYNCH = true;
            BKVSYNCH = true;
            GPSSYNCH = true;
            IEC101SYNCH = true;
            NTPSYNCH = true;
        }

        private void VisibilityENCS()
        {
            ChannelsTab = true;
            InterfaceTab = true;
            TCPsocketsTableVisibility = true;
            GPSENCSsynch = true;
            SYNCH = true;
            IEC101SYNCH = true;
            NTPSYNCH = true;
        }

        private void VisibilityENMUD()
        {
            ChannelsTab = true;
            InterfaceTab = true;
            GPSENCSsynch = true;
            SYNCH = true;
            IEC101SYNCH = true;
            NTPSYNCH = true;
        }

        private void VisibilityENCSBKV()
        {
            device.CurrentTabIndex = 3;
            GPSTab = true;
            InterfaceTab = true;
            MapTab = true;
            SYNCH = true;
            BKVSYNCH = true;
            GPSSYNCH = true;
            // The ENCS-2 diagnostics section appears only from setting version 3, for example
            // Hardware "28.x.x.3".
            if (settingVersion >= 3)
            {
                ENCS2DiagVisibility = true;
            }
        }

        private void VisibilityENMU()
        {
            device.CurrentTabIndex = 5;
            EnmuTab = true;
            InterfaceTab = true;
        }

        private void VisibilityENIP()
        {
            InterfaceTab = true;
            Monitor = true;
        }

        /// <summary>
        /// Firmware 2 or higher adds the ENMU tab and GPS synchronisation.
        /// </summary>
        private void VisibilityPMU(int firmware)
        {
            InterfaceTab = true;
            PMUVisibility = true;
            GPSTab = true;
            if (firmware >= 2)
            {
                EnmuTab = true;
                GPSSYNCH = true;
            }
        }

        private void VisibilityOther()
        {
            InterfaceTab = true;
            SYNCH = false;
        }

        /// <summary>
        /// Hides every section and drops the device. Setting IPDeviceIndex runs its setter, which
        /// calls InitDevice; since iptemp still holds the old address at that moment, Init returns
        /// without connecting, and clearing iptemp afterwards lets the same address initialise
        /// again later.
        /// </summary>
        public void ResetView()
        {
            COMMON = false;
            GSMTab = false;
            GPSTab = false;
            ChannelsTab = false;
            InterfaceTab = false;
            MapTab = false;
            Monitor = false;
            EnmuTab = false;
            TCPsocketsTableVisibility = false;
            GPSENCSsynch = false;
            SYNCH = false;
            BKVSYNCH = false;
            GPSSYNCH = false;
            IEC101SYNCH = false;
            NTPSYNCH = false;
            PMUVisibility = false;
            ENCS2DiagVisibility = false;
            device = null;
            IPDeviceIndex = -1;
            iptemp = IPAddress.Any;
            OnPropertyChanged("CommonExpanderName");
            OnPropertyChanged("GPSTab");
        }

        private void GetTaskList()
        {
            WaitProc = 0;
            RunningProc = 0;
            foreach (ProcessThread pt in app.Threads)
            {
                if (pt.ThreadState == System.Diagnostics.ThreadState.Wait)
                {
                    WaitProc++;
                }
                if (pt.ThreadState == System.Diagnostics.ThreadState.Running)
                {
                    RunningProc++;
                }
            }
        }

        /// <summary>
        /// Returns null when no device or common data is present.
        /// </summary>
        public override string ToString()
        {
            return device?.common?.FullName;
        }

        /// <summary>
        /// Adds one time label per call; a point is added for the first label, for every label when
        /// PaintAllPointCheck is on, or when the status differs from the last point. With statuses
        /// 3, 3, 5 and paint-all off, labels 0 to 2 exist and points sit at X 0 and 2.
        /// </summary>
        private void Graph(bool isGSM = true)
        {
            var status = isGSM ? device.GSM.GsmConnectionStatus : device.encs2.CurrentDeltaGPSPTP;
            // An empty label list marks a fresh graph, so the status duration starts counting now.
            if (statusGraphsTime.Count == 0)
            {
                lastChangeStatus = DateTime.Now;
            }
            var dt = DateTime.Now;
            // While the connection reports an error nothing is plotted and the duration restarts
            // from this moment.
            if (Pooling.CodeError != 0)
            {
                CurrentTimerStatus = new TimeSpan();
                lastChangeStatus = dt;
                return;
            }
            statusGraphsTime.Add(dt.ToString("HH:mm:ss.fff"));
            if (isGSM)
            {
                // Must run before the point is added, because it treats the last point as the
                // previous status.
                AddStatusTimeChange(dt);
            }
            if (PaintAllPointCheck || statusGraphs.Count == 0)
            {
                AddStatusGraphPoint(dt, isGSM);
            }
            else
            {
                if (statusGraphs[statusGraphs.Count - 1].Y != status)
                {
                    AddStatusGraphPoint(dt, isGSM);
                }
            }
        }

        /// <summary>
        /// Tracks how long the previous status lasted. The last row of StatusTimerLog is
        /// overwritten each call with the elapsed time and that status; when the new status
        /// differs, a new row is marked and timing restarts. For last point 3 and new status 5, the
        /// row for 3 is closed and the count for 3 recalculated.
        /// </summary>
        private void AddStatusTimeChange(DateTime t, bool isGSM = true)
        {
            var status = isGSM ? device.GSM.GsmConnectionStatus : device.encs2.CurrentDeltaGPSPTP;
            CurrentTimerStatus = (DateTime.Now - lastChangeStatus);
            CurrentStatus = statusGraphs.Count > 0 ? statusGraphs[statusGraphs.Count - 1].Y : -1;
            if (newItemFlag)
            {
                StatusTimerLog.Add(new StatusGraph());
                newItemFlag = false;
            }
            if (CurrentStatus < 0)
            {
                return;
            }
            StatusTimerLog[StatusTimerLog.Count - 1] = new StatusGraph(CurrentTimerStatus, CurrentStatus);
            if (CurrentStatus >= 0 && statusGraphs.Count > 0)
            {
                if (statusGraphs[statusGraphs.Count - 1].Y != status)
                {
                    newItemFlag = true;
                    lastChangeStatus = t;
                    OnPropertyChanged("StatusTimerLog");
                }
            }
            // Counts how many rows ended with this status; the status must lie from 0 to 31 to fit
            // the 32 slots.
            var sum = StatusTimerLog.Where(x => x.Status == CurrentStatus).ToArray().Count();
            AllStatusCountTable[(int)CurrentStatus] = new StatusCount(CurrentStatus, sum);
            OnPropertyChanged("AllStatusCountStringArray");
        }


        /// <summary>
        /// X is the position of this moment's label, which Graph added just before; the PPS table
        /// row always carries the ENCS-2 hourly and minute statistics, even for GSM status.
        /// </summary>
        private void AddStatusGraphPoint(DateTime t, bool isGSM = true)
        {
            var status = isGSM ? device.GSM.GsmConnectionStatus : device.encs2.CurrentDeltaGPSPTP;
            statusGraphs.Add(new DataPoint(statusGraphsTime.IndexOf(t.ToString("HH:mm:ss.fff")), status));
            // The status axis only grows: a status of 40 against a maximum of 32 sets it to 41.
            if (plot.Axes[0].Maximum < status)
            {
                plot.Axes[0].Maximum = status + 1;
            }
            // Keeps about one time label per 100 pixels: 300 labels on a 600-pixel plot give a
            // step of 50.
            plot.Axes[1].MajorStep = statusGraphsTime.Count / (plot.ActualWidth / 100);
            plot.InvalidatePlot();
            string time = t.ToString("HH:mm:ss.fff");
            statusPPSTables.Add(new StatusPPSTable(statusGraphsTime.IndexOf(time),
                time,
                status,
                device.encs2.MaxHourDeltaGPSPTP,
                device.encs2.AverageHourDeltaGPSPTP,
                device.encs2.MinHourDeltaGPSPTP,
                device.encs2.MaxMinuteDeltaGPSPTP,
                device.encs2.AverageMinuteDeltaGPSPTP,
                device.encs2.MinMinuteDeltaGPSPTP));
        }

        /// <summary>
        /// Clears all graph data and zeroes the 32 counters in place. lastChangeStatus is not reset
        /// here; Graph resets it on its next call because the label list is then empty.
        /// </summary>
        public void ResetGSMDataGraph()
        {
            statusPPSTables.Clear();
            statusGraphs.Clear();
            statusGraphsTime.Clear();
            StatusTimerLog.Clear();
            for (int i = 0; i < 32; i++)
            {
                AllStatusCountTable[i] = new StatusCount(i, 0);
            }
            newItemFlag = true;
            OnPropertyChanged("AllStatusCountTable");
        }

        public void ResetGSMViewGraph()
        {
            plot.ZoomAllAxes(0);
            plot.ZoomAllAxes(1);
        }

        /// <summary>
        /// Creates the 32 counter slots once at construction; later code replaces slots by index
        /// and never adds or removes them.
        /// </summary>
        private void ResetGSMStatusCount()
        {
            for (int i = 0; i < 32; i++)
            {
                AllStatusCountTable.Add(new StatusCount());
            }

        }


        /// <summary>
        /// Does nothing when no handler is attached to OnStop.
        /// </summary>
        private void CreateRTF()
        {
            if (OnStop != null)
            {
                OnStop(new ReportDeviceStruct(this, device.LastErrorTimeArray), new EventArgs());
            }
        }

        /// <summary>
        /// Appends to a per-day file under GSMLOG named after HostText. When the file is new, the
        /// first write is only the header row, so data rows begin on the next cycle. A failure is
        /// logged and shown through ErrorLogWrite.
        /// </summary>
        private void GSMLogFile()
        {
            if (RunStatus)
            {
                try
                {
                    ErrorLogWriteBool = false;
                    System.IO.Directory.CreateDirectory(GSMLogPath);

                    IsExists = File.Exists(Path.Combine(GSMLogPath, HostText + ".csv"));
                    FileStream fs = new FileStream(Path.Combine(GSMLogPath, HostText + ".csv"), FileMode.Append);
                    
                    string str;
                    if (!IsExists)
                    {
                        str = "Time;;ASU;CSQ;MobileLevelN0;MobileLevelN1;MobileLevelN2;MobileLevelN3;MobileLevelN4;MobileLevelN5;ConnectionStatus;ConnectionStatusValue;GsmSuccessfulPing;GsmUnsuccessfulPing;GsmTimeSinceModemReset;MobileUptime;GsmLastTimeInPPPstate;\n";
                    }
                    else
                    {
                        str = $"{DateTime.Now.ToLocalTime().ToString("HH:mm:ss")};" + $"{Parser.ParseMobileStatus(device.GSM.GsmMobileStatus)};" + $"{device.GSM.GsmMobileASU};" + $"{device.GSM.GsmMobileCSQ};" + $"{device.GSM.GsmMobileLevel};" + $"{device.GSM.GsmMobileLevelN1};" + $"{device.GSM.GsmMobileLevelN2};" + $"{device.GSM.GsmMobileLevelN3};" + $"{device.GSM.GsmMobileLevelN4};" + $"{device.GSM.GsmMobileLevelN5};" + $"{device.GSM.GsmConnectionStatusString};" + $"{device.GSM.GsmConnectionStatus};" + $"{device.GSM.GsmSuccessfulPing};" + $"{device.GSM.GsmUnsuccessfulPing};" + $"{device.GSM.GsmTimeSinceModemReset};" + $"{device.GSM.MobileUptime};" + $"{device.GSM.GsmLastTimeInPPPstate};" + "\n";
                    }
                    byte[] buf = Encoding.Default.GetBytes(str);
                    fs.Write(buf, 0, str.Length);
                    fs.Close();
                }
                catch (Exception exc)
                {
                    ErrorLogWriteBool = true;
                    Log.AddExceptionLog(exc, ExceptionEnum.Error);
                }
            }
        }

        /// <summary>
        /// Appends all satellite lines, stamped with LastUpdateTime, to a file named NetBIOS name,
        /// dash, SerialAnt, under LogPath, the date and the latched HH.mm folder.
        /// </summary>
        private void GPSLogFile()
        {
            if (RunStatus)
            {
                try
                {
                    ErrorLogWriteBool = false;

                    System.IO.Directory.CreateDirectory(GPSLogPath);
                    IsExists = File.Exists(device.common.NetBiosName + "-" + SerialAnt + ".csv");
                    FileStream fs = new FileStream(Path.Combine(GPSLogPath, device.common.NetBiosName.Trim(' ') + "-" + SerialAnt + ".csv"), FileMode.Append);
                    string str = GPSAllSat(LastUpdateTime);
                    byte[] buf = Encoding.Default.GetBytes(str);
                    fs.Write(buf, 0, str.Length);
                    fs.Close();
                }
                catch (Exception exc)
                {
                    ErrorLogWriteBool = true;
                    Log.AddExceptionLog(exc, ExceptionEnum.Error);
                }

            }
        }


        public bool ChannelsTab
        {
            get { return _channelsTab; }
            set { _channelsTab = value; OnPropertyChanged("ChannelsTab"); }
        }
        public bool InterfaceTab
        {
            get { return _interfaceTab; }
            set { _interfaceTab = value; OnPropertyChanged("InterfaceTab"); }
        }

        public bool GSMTab
        {
            get { return _GSMTab; }
            set { _GSMTab = value; OnPropertyChanged("GSMTab"); }
        }

        public bool GPSTab
        {
            get { return _GPSTab; }
            set { _GPSTab = value; OnPropertyChanged("GPSTab"); }
        }
        public bool MapTab
        {
            get { return _mapTab; }
            set { _mapTab = value; OnPropertyChanged("MapTab"); }
        }
        public bool MemoryControl
        {
            get { return _memory; }
            set { _memory = value; OnPropertyChanged("MemoryControl"); }
        }
        public bool EnmuTab
        {
            get { return _enmuTab; }
            set { _enmuTab = value; OnPropertyChanged("EnmuTab"); }
        }
        public bool BKVSYNCH
        {
            get { return _BKVSYNCH; }
            set { _BKVSYNCH = value; OnPropertyChanged("BKVSYNCH"); }
        }
        public bool GPSSYNCH
        {
            get { return _GPSSYNCH; }
            set { _GPSSYNCH = value; OnPropertyChanged("GPSSYNCH"); }
        }
        public bool IEC101SYNCH
        {
            get { return _101SYNCH; }
            set { _101SYNCH = value; OnPropertyChanged("IEC101SYNCH"); }
        }

        public bool NTPSYNCH
        {
            get { return _NTPSYNCH; }
            set { _NTPSYNCH = value; OnPropertyChanged("NTPSYNCH"); }
        }

        public bool COMMON
        {
            get { return _COMMON; }
            set { _COMMON = value; OnPropertyChanged("COMMON"); }
        }
        public bool SYNCH
        {
            get { return _SYNCH; }
            set { _SYNCH = value; OnPropertyChanged("SYNCH"); }
        }
        public bool GPSENCSsynch
        {
            get { return _GPSENCSsynch; }
            set { _GPSENCSsynch = value; OnPropertyChanged("GPSENCSsynch"); }
        }

        public bool Monitor
        {
            get { return _EnipTab; }
            set { _EnipTab = value; OnPropertyChanged("Monitor"); }
        }

        /// <summary>
        /// The setter raises no notification; the ErrorString setter raises it after updating.
        /// </summary>
        public bool ErrorStringVisibiblity
        {
            get { return _errorStringVisibiblity; }
            set { _errorStringVisibiblity = value; }
        }

        public bool NoErrorIconVisibiblity
        {
            get
            {
                if (!ErrorStringVisibiblity)
                {
                    return true;
                }
                return false;
            }
        }

        public bool TCPsocketsTableVisibility
        {
            get { return _TCPsocketsTableVisibility; }
            set { _TCPsocketsTableVisibility = value; OnPropertyChanged("TCPsocketsTableVisibility"); }
        }

        /// <summary>
        /// True only for device ids 6 and 28, the ids ResetDevice handles.
        /// </summary>
        public bool ResetDeviceMenuItemVisibility
        {
            get
            {
                if (devId != 6 && devId != 28)
                {
                    return false;
                }
                return true;
            }
        }

        public bool PMUVisibility
        {
            get { return _PMUVisibility; }
            set { _PMUVisibility = value; OnPropertyChanged("PMUVisibility"); }
        }

        public bool ENCS2DiagVisibility
        {
            get { return _ENCS2DiagVisibility; }
            set { _ENCS2DiagVisibility = value; OnPropertyChanged("ENCS2DiagVisibility"); }
        }

        public Base device { get; set; }

        /// <summary>
        /// Stored values at or below zero read as 0, so extra decrements never show a negative
        /// count.
        /// </summary>
        public int RequestCount { get { if (_RequestStartCount <= 0) return 0; else return _RequestStartCount; }set { _RequestStartCount = value; OnPropertyChanged("RequestCount"); } }

        public int RequestErrorCount { get { return _RequestErrorCount; }set { _RequestErrorCount = value; OnPropertyChanged("RequestErrorCount"); } }

        public bool Expand { get { return _expand; }set { _expand = value; OnPropertyChanged("Expand"); } }

        public bool HostVisibility { get; set; }

        /// <summary>
        /// The pool button caption follows this flag: one caption while the host may be changed,
        /// the stop caption while polling.
        /// </summary>
        public bool HostChangeEnabled
        {
            get { return hostChangeEnabled; }
            set
            {
                hostChangeEnabled = value;
                PoolButtonText = value ? "Начать опрос" : "Стоп";
                OnPropertyChanged("HostChangeEnabled");
            }
        }

        public string PoolButtonText { get { return _PoolButtonText; }set { _PoolButtonText = value; OnPropertyChanged("PoolButtonText"); } }

        /// <summary>
        /// Visibility follows the text length, so setting an empty string hides the error; a null
        /// value throws on Length.
        /// </summary>
        public string ErrorString
        {
            get { return errorString; }
            set
            {
                errorString = value;
                ErrorStringVisibiblity = (value.Length == 0 ? false : true);
                OnPropertyChanged("ErrorString");
                OnPropertyChanged("ErrorStringVisibiblity");
                OnPropertyChanged("NoErrorIconVisibiblity");
            }
        }

        /// <summary>
        /// Notifies ErrorLogWrite, the text bound to the view, instead of this property's own name.
        /// </summary>
        private bool ErrorLogWriteBool { get { return _ErrorLogWriteBool; }set { _ErrorLogWriteBool = value; OnPropertyChanged("ErrorLogWrite"); } }

        public bool IsGPS { get { if (!IsGPSOnly) return true; else return false; } }

        public string ErrorLogWrite { get { if (ErrorLogWriteBool) return "Ошибка записи в файл"; else return ""; } }

        public string ErrorConnect { get; set; }
        public bool StopFlag { get { return stopFlag; } set { stopFlag = value; } }

        public bool GSMSignalStat { get; set; }

        public bool GPSSignalStat { get; set; }

        public int PoolRespCount
        {
            get { return _PoolRespCount; }
            set
            {
                _PoolRespCount = value;
                OnPropertyChanged("PoolRespCount");
                OnPropertyChanged("PoolRespCountVisibility");
                OnPropertyChanged("PoolRespValue");
            }
        }

        /// <summary>
        /// Shows the test counter only while active, before the test time ends, with a positive
        /// counter and a value neither 0 nor equal to PoolTestRespCount.
        /// </summary>
        public bool PoolRespCountVisibility
        {
            get
            {
                if (IsActiv)
                {
                    if (TestTime.TotalSeconds >= 0 && PoolRespValue != PoolTestRespCount && PoolRespCount > 0 && PoolRespValue != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The stored count is scaled by Delay in whole seconds with integer division: 10 with
        /// Delay 1500 gives 10, and with Delay 500 gives 0.
        /// </summary>
        public int PoolTestRespCount { get { return _PoolTestRespCount * (Delay / 1000); } set { _PoolTestRespCount = value; OnPropertyChanged("PoolTestRespCount"); } }

        /// <summary>
        /// A new folder each day; the date format follows the current culture.
        /// </summary>
        private string GSMLogPath { get { return Path.Combine("GSMLOG", DateTime.Now.ToShortDateString()); } }

        public int PoolRespValue { get { return _PoolRespValue; }set { _PoolRespValue = value; OnPropertyChanged("PoolRespValue"); } }

        /// <summary>
        /// Latched value: it changes only when DateTimeChange is set, so a whole test period writes
        /// into one HH.mm folder.
        /// </summary>
        private string GPSLogPathTime
        {
            get
            {
                if (DateTimeChange)
                {
                    _GPSLogPathTime = DateTime.Now.ToString("HH.mm");
                    DateTimeChange = false;
                    return _GPSLogPathTime;
                }
                return _GPSLogPathTime;
            }
        }

        private string GPSLogPath
        {
            get
            {
                return Path.Combine(LogPath, DateTime.Now.ToString("dd.MM.yyyy"), GPSLogPathTime);
            }
        }

        public string HostText { get { return _hostText; }set { _hostText = value; OnPropertyChanged("HostText"); } }

        public string SerialAnt { get { return _SerialAnt; }set { _SerialAnt = value; OnPropertyChanged("SerialAnt"); } }

        public bool TestChangedEnabled { get { return _TestChangedEnabled; }set { _TestChangedEnabled = value; OnPropertyChanged("TestChangedEnabled"); } }

        public IPAddress IP
        {
            get
            {
                IPAddress res = null;
                if (HostText == null)
                {
                    return new IPAddress(new byte[] { 0, 0, 0, 0 });
                }
                if (HostText.Split(' ')[0].Split('.').Length == 4)
                {
                    IPAddress.TryParse(HostText.Split(' ')[0], out res);
                    if (res == null)
                    {
                        Pooling.CodeError = 2;
                        CanCycleUpdate = false;
                        OnPropertyChanged("CanCycleUpdate");
                        return new IPAddress(new byte[] { 0, 0, 0, 0 });
                    }
                }
                Pooling.CodeError = 0;
                return res;
            }
        }

        /// <summary>
        /// Null until discovery has produced a list; IPDeviceIndex indexes into it.
        /// </summary>
        public List<string> IPAddressList
        {
            get
            {
                return GetDevices.IPAddr?.ToList();
            }
        }

        /// <summary>
        /// A new stamp is taken on each read only when the device has a non-empty name and no
        /// error; otherwise the last stamp, empty at first, is returned.
        /// </summary>
        public string LastUpdateDateTime
        {
            get
            {
                if (device != null)
                {
                    if (device.common.Name != null)
                    {
                        if (!device.common.Name.Equals(string.Empty))
                        {
                            if (Pooling.CodeError == 0)
                            {
                                lastUpdateDateTime = DateTime.Now.ToString(@"dd/MM/yyyy-HH:mm:ss");
                                return lastUpdateDateTime;
                            }
                        }
                    }
                }
                return lastUpdateDateTime;
            }
        }

        /// <summary>
        /// Takes the part after the dash in the dd/MM/yyyy-HH:mm:ss stamp.
        /// </summary>
        public string LastUpdateTime { get { return LastUpdateDateTime.Split('-')[1]; } }

        /// <summary>
        /// Milliseconds between poll cycles, held in Settings and saved on exit.
        /// </summary>
        public int Delay { get { return Settings.Delay; }set { Settings.Delay = value; OnPropertyChanged("Delay"); } }

        public int TimeOut { get { return Settings.TimeOut; }set { Settings.TimeOut = value; OnPropertyChanged("TimeOut"); } }

        public int RespTimeOut { get { return Settings.RespTimeOut; }set { Settings.RespTimeOut = value; OnPropertyChanged("RespTimeOut"); } }

        public AsyncCommand RefreshCommand { get; }

        public ICommand InitCommand { get; }

        public ICommand poolingDevice { get; }

        public AsyncCommand suggestDevice { get; }

        public bool ProgressVisibility { get { return _ProgressVisibility; }set { _ProgressVisibility = value; OnPropertyChanged("ProgressVisibility"); } }

        public ICommand ResetCommand { get; }

        public ICommand ResetCommandWithPass { get; }

        public ICommand ResetGSMGraphDataCommand { get; }

        public ICommand ResetGSMGraphViewCommand { get; }

        public ICommand ExceptionLogViewCommand { get; }

        public ICommand MainSettingView { get; }

        public AsyncCommand ExportCSVCommand { get; }

        public bool CanCycleUpdate { get; set; }

        public bool IsGPSOnly { get; set; }

        /// <summary>
        /// Setting it also clears IsModel.
        /// </summary>
        public bool IsActiv { get { return isActiv; }set { isActiv = value; IsModel = false; OnPropertyChanged("IsActiv"); } }

        public bool IsModel { get { return isModel; }set { isModel = value; OnPropertyChanged("IsModel"); } }

        /// <summary>
        /// Remaining test time; it turns negative once start plus TestTimeMinute has passed.
        /// </summary>
        private TimeSpan TestTime { get { return (DateTimeTestStart.AddMinutes(TestTimeMinute) - DateTime.Now); } }

        public string DateTimeTestCurrent
        {
            get
            {
                // Only the hour, minute and second parts are shown, so 25 hours remaining reads
                // "01:00:00", and 5 seconds past the end reads "00:00:-05".
                return TestTime.Hours.ToString("00") + ":" + TestTime.Minutes.ToString("00") + ":" + TestTime.Seconds.ToString("00");
            }
        }

        public DateTime DateTimeTestStart { get; set; }

        public int TestTimeMinute { get; set; }

        public ObservableCollection<DataPoint> statusGraphs
        {
            get
            {
                return _statusGraphs;
            }
            set
            {
                _statusGraphs = value; OnPropertyChanged("statusGraphs"); OnPropertyChanged("statusGraphsTime");
            }
        }

        /// <summary>
        /// Any change reinitialises the device; a value of 0 or more also copies that list entry
        /// into HostText first, while -1 keeps the current text.
        /// </summary>
        public int IPDeviceIndex
        {
            get
            {
                return _IPDeviceIndex;
            }
            set
            {
                _IPDeviceIndex = value;
                if (value >= 0)
                {
                    HostText = IPAddressList[value];
                }
                OnPropertyChanged("IP");
                InitDevice();
            }
        }

        public bool ExpandCommon { get { return _ExpandCommon; } set { _ExpandCommon = value; OnPropertyChanged("CommonExpanderName"); } }

        public bool ExpandSynh { get; set; }
        /// <summary>
        /// The device name is appended only while the common expander is collapsed.
        /// </summary>
        public string CommonExpanderName
        {
            get
            {
                if (!ExpandCommon) return "Устройство: " + device?.common.FullNameWithoutBiosNAme;
                else return "Устройство";
            }
        }

        public int WaitProc { get { return _WaitProc; }set { _WaitProc = value; OnPropertyChanged("WaitProc"); } }

        public int RunningProc { get { return _RunningProc; }set { _RunningProc = value; OnPropertyChanged("RunningProc"); } }

        public DateTime StartPoolTime
        {
            get
            {
                return startPoolTime;
            }
            set
            {
                startPoolTime = value; OnPropertyChanged("StartPoolTime");
            }
        }

        /// <summary>
        /// Milliseconds since StartPoolTime at the moment of reading; GetFullData raises it so the
        /// value reflects the request just finished.
        /// </summary>
        public string FinishPoolTime
        {
            get
            {
                return string.Format("Время ответа, мс: {0}", (DateTime.Now - StartPoolTime).TotalMilliseconds);
            }
        }

        public bool PaintAllPointCheck { get; set; }

        public bool EnableGraph { get; set; }

        /// <summary>
        /// The selected position becomes DevTypeIndex and is passed to discovery in Suggest.
        /// </summary>
        public string[] DevTypeList { get { return new string[] { "Все", "ЭНКС-2 (БКВ)", "ЭНКС-3м (hw 4)", "ЭНКС-3м (hw 5)", "ЭНКМ-3", "ENMU-А", "ENMU-D", "ЭНИП-2 (PMU)" }; } }

        public int DevTypeIndex { get { return _DevTypeIndex; }set { _DevTypeIndex = value; } }

        public TimeSpan CurrentTimerStatus
        {
            get
            {
                return _CurrentTimerStatus;
            }
            set
            {
                _CurrentTimerStatus = value;
                OnPropertyChanged("CurrentTimerStatus");
            }
        }

        public double CurrentStatus
        {
            get
            {
                return _CurrentStatus;
            }
            set
            {
                _CurrentStatus = value;
                OnPropertyChanged("CurrentStatus");
            }
        }

        public ObservableCollection<StatusCount> AllStatusCountTable
        {
            get
            {
                return _AllStatusTable;
            }
            set
            {
                _AllStatusTable = value;
                OnPropertyChanged("AllStatusCountTable");
            }
        }

        /// <summary>
        /// Lists only statuses that were seen at least once.
        /// </summary>
        public StatusCount[] AllStatusCountStringArray { get { return AllStatusCountTable.Where(x => x.Count > 0).ToArray(); } }

        public int StatusGraphsTimeAbsMax
        {
            get
            {
                return _statusGraphsTimeAbsMax;
            }
            set
            {
                _statusGraphsTimeAbsMax = value;
                OnPropertyChanged("StatusGraphsTimeAbsMax");
            }
        }

        public ObservableCollection<DataPoint> AvgHour
        {
            get
            {
                return avgHour;
            }
            set
            {
                avgHour = value;
                OnPropertyChanged("AvgHour");
            }
        }

        public ObservableCollection<DataPoint> AvgMinute
        {
            get
            {
                return avgMinute;
            }
            set
            {
                avgMinute = value;
                OnPropertyChanged("AvgMinute");
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// The size the host gives the diagnostics view (set in ESDiagnosticGPSOnly.xaml).
        /// </summary>
        public double WindowWidth { get; set; }

        public double WindowHeight { get; set; }

        public ICommand Command { get; set; } = null;
    }
}
