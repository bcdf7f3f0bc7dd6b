/*
 * Collects GPS receiver status read from a device and reshapes it for the UI. It provides text for
 * dilution figures, time and sync state, parsed floats for the map position, and a satellite list
 * that feeds counts and chart labels. Most setters raise change notifications. AvgSignal and
 * UsedSattelites also fire their own events, with the new value as sender. Coordinates are stored
 * as text and converted with Parser.StringToFloat on every read. SatList starts null, so AxesX and
 * the count properties need it assigned first.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SNMPDiagWPF
{
    public class GpsSNMP : NotifyPropertyChanged
    {
        private string gpsStatusPDOP;
        private string gpsStatusHDOP;
        private string gpsStatusVDOP;
        private string gpsStatusTDOP;
        private string gpsStatusTemperature;

        private string gpsStatusLatitude = string.Empty;
        private string gpsStatusLongitude = string.Empty;

        /// <summary>
        /// A public field with no property. GpsStatusAltitudeFloat and IsPosition read it as text.
        /// </summary>
        public string gpsStatusAltitude = string.Empty;
        private string gpsBkvSyncStatus = string.Empty;
        /// <summary>
        /// Starts as an empty collection, unlike SatList.
        /// </summary>
        private ObservableCollection<BarItem> points = new ObservableCollection<BarItem>();

        public string GpsStatusLatitude 
        {
            get { return gpsStatusLatitude; }
            // Raises no change notification. Position and IsPosition read the value on demand.
            set { gpsStatusLatitude = value; }
        }

        public float GpsStatusLatitudeFloat
        {
            get { return Parser.StringToFloat(GpsStatusLatitude); }
        }

        public string GpsStatusLongitude
        {
            get { return gpsStatusLongitude; }
            set { gpsStatusLongitude = value; }
        }

        public float GpsStatusLongitudeFloat
        {
            get { return Parser.StringToFloat(GpsStatusLongitude); }
        }

        public float GpsStatusAltitudeFloat
        {
            get { return Parser.StringToFloat(gpsStatusAltitude); }
        }

        public GMap.NET.PointLatLng Position
        {
            // Built fresh on each read from the two parsed floats.
            get { return new GMap.NET.PointLatLng(GpsStatusLatitudeFloat, GpsStatusLongitudeFloat); }
        }

        public string GpsStatusPDOP
        {
            get { return gpsStatusPDOP; }
            set { gpsStatusPDOP = value; OnPropertyChanged("GpsStatusPDOP"); }
        }

        public string GpsStatusHDOP
        {
            get { return gpsStatusHDOP; }
            set { gpsStatusHDOP = value; OnPropertyChanged("GpsStatusHDOP"); }
        }

        public string GpsStatusVDOP
        {
            get { return gpsStatusVDOP; }
            set { gpsStatusVDOP = value; OnPropertyChanged("GpsStatusVDOP"); }
        }

        public string GpsStatusTDOP
        {
            get { return gpsStatusTDOP; }
            set { gpsStatusTDOP = value; OnPropertyChanged("GpsStatusTDOP"); }
        }

        public string GpsStatusTemperature
        {
            get 
            {
                // Null means no reading has been set yet.
                if (gpsStatusTemperature == null)
                    return "n/a";
                // Takes the first whitespace-separated token, parses it with a dot decimal
                // separator, rounds it to two places and prints it in the current culture. For
                // example, "36.456 C" gives 36.46 followed by " ºC". A non-numeric token throws.
                return Math.Round(float.Parse(gpsStatusTemperature.Split()[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture),
                   2).ToString() + " ºC"; 
            }
            set { gpsStatusTemperature = value; OnPropertyChanged("GpsStatusTemperature"); }
        }

        /// <summary>
        /// Public fields that back the properties below. Writing them directly skips the change
        /// notification.
        /// </summary>
        public string gpsDecodingStatus;
        public string gpsGetTime;
        public string gpsGetUTCinfo;
        public string gpsStatusNumSVsolution;
        public string gpsStatusNumTrackSV;

        public string GpsDecodingStatus
        {
            get { return gpsDecodingStatus; }
            set { gpsDecodingStatus = value; OnPropertyChanged("GpsDecodingStatus"); }
        }

        public string GpsGetTime
        {
            get { return gpsGetTime; }
            set { gpsGetTime = value; OnPropertyChanged("GpsGetTime"); }
        }

        public string GpsGetUTCinfo
        {
            get { return gpsGetUTCinfo; }
            set { gpsGetUTCinfo = value; OnPropertyChanged("GpsGetUTCinfo"); }
        }

        public string GpsBkvSyncStatus
        {
            get 
            {
                // Null or empty gives an empty label.
                if (gpsBkvSyncStatus == null || gpsBkvSyncStatus.Length == 0)
                    return string.Empty;
                // Any text containing "out of" gets "не " ("not") before "синхронизирован". The
                // first word and the whole raw text are kept, so "A out of B" gives "A не
                // синхронизирован (A out of B)".
                string Sync = gpsBkvSyncStatus.Contains("out of") ? "не " : string.Empty; 
                return gpsBkvSyncStatus.Split()[0] + ' ' + Sync + "синхронизирован (" + gpsBkvSyncStatus + ")";
            }
            set { gpsBkvSyncStatus = value; OnPropertyChanged("GpsBkvSyncStatus"); }
        }

        public bool GpsBkvSyncStatusBool
        {
            get 
            {
                // Uses the same "out of" test as the label, so the empty default reads as true. A
                // null value set through the property throws here.
                if (gpsBkvSyncStatus.Contains("out of")) return false;
                return true;
            }
        }

        public string GetSatUsed
        {
            // Reads as "<used> из <tracked>", where "из" means "of".
            get { return gpsStatusNumSVsolution + " " + "из" + " " + gpsStatusNumTrackSV; }
        }

        private ObservableCollection<SatteliteInfo> satList;

        public ObservableCollection<SatteliteInfo> SatList
        {
            get { return satList; }
            set { satList = value; OnPropertyChanged("SatList"); }
        }

        public ObservableCollection<BarItem> Points
        {
            get { return points; }
            set { points = value; OnPropertyChanged("Points"); }
        }

        /// <summary>
        /// Plot model. It is a plain auto-property with no notification.
        /// </summary>
        public PlotModel Model { get; set; }

        public string[] AxesX
        {
            get 
            {
                // One label per satellite, its PRN as text, in SatList order.
                return SatList.Select(x => x.SvPRN.ToString()).ToArray();
            }
        }

        private string gpsGetTimeFromSV = string.Empty;

        public string GpsGetTimeFromSV
        {
            get 
            {
                // Null or empty gives an empty label.
                if (gpsGetTimeFromSV == null || gpsGetTimeFromSV.Length == 0)
                    return string.Empty;
                // Any occurrence of "not", even inside a longer word, adds "не " before
                // "синхронизировано".
                string notSync = gpsGetTimeFromSV.Contains("not") ? "не " : string.Empty; 
                return "GPS время " + notSync + "синхронизировано (" + gpsGetTimeFromSV + ")";
            }
            set { gpsGetTimeFromSV = value; OnPropertyChanged("GpsGetTimeFromSV"); }
        }

        public delegate void EventGPS(object sender, EventArgs e);
        /// <summary>
        /// Raised from the AvgSignal setter after the property notification, with the boxed new
        /// value as sender.
        /// </summary>
        public event Base.EventMethod OnAvgChanged;
        /// <summary>
        /// Raised from the UsedSattelites setter after the property notification, with the boxed
        /// count as sender.
        /// </summary>
        public event EventGPS OnUsedSatChanged;

        private int _AvgSignal;
        private double _AvgSignalDelta;

        public int AvgSignal 
        {
            get { return _AvgSignal; }
            set 
            {
                _AvgSignal = value;
                OnPropertyChanged("AvgSignal");
                if (OnAvgChanged != null)
                    OnAvgChanged(AvgSignal, new System.EventArgs());
            }
        }

        public double AvgSignalDelta 
        {
            get { return _AvgSignalDelta; }
            set 
            {
                _AvgSignalDelta = value;
                OnPropertyChanged("AvgSignalDelta");
            }
        }

        public string AvgSignalDeltaString 
        {
            get 
            {
                // Formats with at most two decimals and no trailing zeros. For example, 3.456
                // gives "3.46" and 2.0 gives "2".
                return AvgSignalDelta.ToString("0.##");
            }
        }

        private int usedSattelites;

        public int UsedSattelites
        {
            get { return usedSattelites; }
            set 
            {
                usedSattelites = value;                
                OnPropertyChanged("UsedSattelites");
                if (OnUsedSatChanged != null)
                    OnUsedSatChanged(usedSattelites, new System.EventArgs());
            }
        }

        private int allSatellites;

        public int AllSatellites 
        {
            get { return allSatellites; }
            // Raises no change notification, unlike UsedSattelites.
            set { allSatellites = value; }
        }
        
        public bool IsPosition
        {
            // Checks latitude and altitude only, and both must parse above zero. A southern
            // latitude or zero altitude reads as no position.
            get { return GpsStatusLatitudeFloat > 0 && GpsStatusAltitudeFloat > 0; }
        }

        public int GPSCount
        {
            // Counts satellites whose SvType text is exactly "GPS".
            get { return SatList.Where(x => x.SvType.Equals("GPS")).Count(); }
        }

        public int GPSUsedCount
        {
            // A satellite counts as used only when SvUsed is exactly "Да" ("Yes").
            get { return SatList.Where(x => x.SvType.Equals("GPS") && x.SvUsed.Equals("Да")).Count(); }
        }

        public int GlonnassCount 
        {
            // Exact match on "GLONASS". Satellites of any other type are counted by neither pair
            // of properties.
            get { return SatList.Where(x => x.SvType.Equals("GLONASS")).Count(); }
        }

        public int GlonnassUsedCount
        {
            get { return SatList.Where(x => x.SvType.Equals("GLONASS") && x.SvUsed.Equals("Да")).Count(); }
        }

        private double _SatteliteDelta;

        public double SatteliteDelta
        {
            get { return _SatteliteDelta; }
            set 
            {
                _SatteliteDelta = value;
                OnPropertyChanged("SatteliteDelta");
            }
        }

        public string SatteliteDeltaString 
        {
            get 
            {
                // Uses the same two-decimal format as AvgSignalDeltaString.
                return SatteliteDelta.ToString("0.##");
            }
        }
    }
}
