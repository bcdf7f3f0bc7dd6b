/*
 * Holds the settings of one protocol section: an Enable switch, the k and w counts, and the t1 to
 * t3 times, which the description texts give in milliseconds. Each number has a String twin for
 * text boxes; text is converted by InputValueValidator with the current value and stored through
 * the numeric setter, which raises events for both forms. The visibility of the section's controls
 * is derived from Enable. The tool tips insert the localized name held in gostName into localized
 * format strings.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Iec104Settings : NotifyPropertyChanged
    {
        /// <summary>
        /// Read from Localization when the object is created, and used as the format argument in
        /// EnableDescription and in the k, w and t1 to t3 tool tips.
        /// </summary>
        private string gostName = Localization.GostIec104;
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// Derived only from Enable and has no field of its own: Collapsed while disabled, Visible
        /// otherwise, so bound controls take no layout space while the section is off.
        /// </summary>
        public Visibility Iec104SettingsVisibility
        {
            get
            {
                if
                (!this.Enable)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set
            {
                this._enable = value;
                this.OnPropertyChanged("Enable");
                // The visibility has no setter, so this event is what makes bound controls re-read
                // it when the switch changes.
                this.OnPropertyChanged("Iec104SettingsVisibility");
            }
        }
        /// <summary>
        /// Joins the localized Allow text and gostName with a single space between them.
        /// </summary>
        public string EnableDescription => string.Format("{0} {1}", Localization.Allow, gostName);

        public string EnableToolTip => EnableDescription;

        private byte _k;
        public byte K
        {
            get { return _k; }
            set
            {
                // Values below 1 are raised to 1, so 0 is stored as 1 and any other byte is kept
                // as is; W follows the same rule.
                _k = (value >= 1) ? value : (byte) 1;
                OnPropertyChanged("K");
                OnPropertyChanged("KString");
            }
        }
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                // Storing through K rather than _k keeps the lower bound for text input as well:
                // if the converter returns 0, K still holds 1.
                K = InputValueValidator.ConvertToByteValid(value, K);
                OnPropertyChanged("KString");
            }
        }
        public string KDescription => "k";

        public string KToolTip => string.Format(Localization.Iec104KParameter, gostName);

        private byte _w;
        public byte W
        {
            get { return _w; }
            set
            {
                _w = (value >= 1) ? value : (byte)1;
                OnPropertyChanged("W");
                OnPropertyChanged("WString");
            }
        }
        public string WString
        {
            get { return W.ToString(); }
            set
            {
                W = InputValueValidator.ConvertToByteValid(value, W);
                OnPropertyChanged("WString");
            }
        }
        public string WDescription => "w";

        public string WToolTip => string.Format(Localization.Iec104WParameter, gostName);

        private uint _t1;
        public uint T1
        {
            get { return _t1; }
            set
            {
                // Unlike K and W, the times accept any uint, including 0.
                _t1 = value;
                OnPropertyChanged("T1");
                OnPropertyChanged("T1String");
            }
        }
        public string T1String
        {
            get { return T1.ToString(); }
            set
            {
                T1 = InputValueValidator.ConvertToUint32Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }
        public string T1Description => "t1, ms";

        public string T1ToolTip => string.Format(Localization.Iec104T1Parameter, gostName);

        private uint _t2;
        public uint T2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                OnPropertyChanged("T2");
                OnPropertyChanged("T2String");
            }
        }
        public string T2String
        {
            get { return T2.ToString(); }
            set
            {
                T2 = InputValueValidator.ConvertToUint32Valid(value, T2);
                OnPropertyChanged("T2String");
            }
        }
        public string T2Description => "t2, ms";

        public string T2ToolTip => string.Format(Localization.Iec104T2Parameter, gostName);

        private uint _t3;
        public uint T3
        {
            get { return _t3; }
            set
            {
                _t3 = value;
                OnPropertyChanged("T3");
                OnPropertyChanged("T3String");
            }
        }
        public string T3String
        {
            get { return T3.ToString(); }
            set
            {
                T3 = InputValueValidator.ConvertToUint32Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }
        public string T3Description => "t3, ms";

        public string T3ToolTip => string.Format(Localization.Iec104T3Parameter, gostName);

        public void UpdateVersion()
        {

        }
    }
}
