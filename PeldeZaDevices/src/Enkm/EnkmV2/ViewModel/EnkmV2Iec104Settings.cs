/*
 * Holds the IEC 104 protocol settings: the enable flag and the k, w, t1, t2 and t3 values. Each
 * number has a text twin converted through InputValueValidator. Enable also drives
 * Iec104SettingsVisibility, so the remaining fields can be hidden while the protocol is off. The
 * tooltips fill localized templates with the standard's name.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2Iec104Settings : NotifyPropertyChanged
    {
        /// <summary>
        /// Read from Localization once, when each instance is created. Later tooltip and
        /// description strings reuse this captured text.
        /// </summary>
        private string gostName = Localization.GostIec104;
        private string _name;
        private bool _enable;
        private byte _k; //окно посыл
        private byte _w; //окно квит
        private uint _t1; //время ожид
        private uint _t2; //время ожид квит
        private uint _t3; //время проверки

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
        /// Collapsed while Enable is false and visible otherwise. It is recomputed on every read,
        /// and the Enable setter raises its notification.
        /// </summary>
        public Visibility Iec104SettingsVisibility
        {
            get
            {
                if (!Enable) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                OnPropertyChanged("Enable");
                OnPropertyChanged("Iec104SettingsVisibility");
            }
        }
        public string EnableDescription { get { return $"{Localization.Allow} {gostName}"; } }
        public string EnableToolTip { get { return EnableDescription; } }

        public byte K
        {
            get { return _k; }
            set
            {
                _k = value;
                OnPropertyChanged("K");
                OnPropertyChanged("KString");
            }
        }
        /// <summary>
        /// Text form of k. It is converted with ConvertToByteValid and assigned through K, which
        /// raises both notifications.
        /// </summary>
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                K = InputValueValidator.ConvertToByteValid(value, K);
                OnPropertyChanged("KString");
            }
        }
        /// <summary>
        /// The label is the fixed letter k. The longer explanation comes from the tooltip template.
        /// </summary>
        public string KDescription { get { return "k"; } }
        public string KToolTip { get { return String.Format(Localization.Iec104KParameter, gostName); } }

        public byte W
        {
            get { return _w; }
            set
            {
                _w = value;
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
        public string WDescription { get { return "w"; } }
        public string WToolTip { get { return String.Format(Localization.Iec104WParameter, gostName); } }

        public uint T1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
                OnPropertyChanged("T1");
                OnPropertyChanged("T1String");
            }
        }
        /// <summary>
        /// Text form of t1. It is converted with ConvertToUint32Valid, with the current T1 passed
        /// alongside the text, and then assigned through T1.
        /// </summary>
        public string T1String
        {
            get { return T1.ToString(); }
            set
            {
                T1 = InputValueValidator.ConvertToUint32Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }

        /// <summary>
        /// These labels state milliseconds, and no unit conversion is done here on the stored uint.
        /// </summary>
        public string T1Description { get { return "t1, ms"; } }
        public string T1ToolTip { get { return String.Format(Localization.Iec104T1Parameter, gostName); } }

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
        public string T2Description { get { return "t2, ms"; } }
        public string T2ToolTip { get { return String.Format(Localization.Iec104T2Parameter, gostName); } }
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
        /// <summary>
        /// Text form of t3, handled in the same way as t1 and t2.
        /// </summary>
        public string T3String
        {
            get { return T3.ToString(); }
            set
            {
                T3 = InputValueValidator.ConvertToUint32Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }
        public string T3Description { get { return "t3, ms"; } }
        public string T3ToolTip { get { return String.Format(Localization.Iec104T3Parameter, gostName); } }

        public void UpdateVersion()
        {
        }
    }
}
