/*
 * Holds one named set of IEC 60870-5-104 link parameters for binding: the k and w frame counts and
 * the t1, t2 and t3 timeouts. Each typed property has a string twin whose setter converts the text
 * through InputValueValidator and assigns the typed property, which raises both names. The two
 * counts are clamped to at least 1, while the timeouts accept any UInt16 including 0.
 * AllPropertyChanged raises every name so bound controls re-read all values.
 */
using EnsCommon;
using System;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class Iec104Settings : NotifyPropertyChanged
    {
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

        private byte _k;
        public byte UnackedFrameLimit
        {
            get => _k;
            set
            {
                // Zero is raised to 1 so the count never drops below 1: setting 0 stores 1, and
                // setting 12 stores 12.
                _k = value < 1 ? (byte)1 : value;
                OnPropertyChanged("UnackedFrameLimit");
                OnPropertyChanged("KString");
            }
        }

        public string KString
        {
            get { return UnackedFrameLimit.ToString(); }
            set
            {
                // The converted byte is assigned through UnackedFrameLimit, so text that converts
                // to 0 still ends up stored as 1.
                UnackedFrameLimit = InputValueValidator.ConvertToByteValid(value, UnackedFrameLimit);
                OnPropertyChanged("KString");
            }
        }

        private byte _w;
        public byte AckThreshold
        {
            get => _w;
            set
            {
                // Same clamp as UnackedFrameLimit: 0 becomes 1, and any other byte is kept.
                _w = value < 1 ? (byte)1 : value;
                OnPropertyChanged("AckThreshold");
                OnPropertyChanged("WString");
            }
        }
        public string WString
        {
            get { return AckThreshold.ToString(); }
            set
            {
                AckThreshold = InputValueValidator.ConvertToByteValid(value, AckThreshold);
                OnPropertyChanged("WString");
            }
        }

        private UInt16 _t1;
        public UInt16 SendTimeout
        {
            get => _t1;
            set
            {
                // No range check: any UInt16 is stored, including 0; the same holds for AckTimeout
                // and IdleTestTimeout.
                _t1 = value;
                OnPropertyChanged("SendTimeout");
                OnPropertyChanged("T1String");
            }
        }

        public string T1String
        {
            get { return SendTimeout.ToString(); }
            set
            {
                SendTimeout = InputValueValidator.ConvertToUint16Valid(value, SendTimeout);
                OnPropertyChanged("T1String");
            }
        }

        private UInt16 _t2;
        public UInt16 AckTimeout
        {
            get => _t2;
            set
            {
                _t2 = value;
                OnPropertyChanged("AckTimeout");
                OnPropertyChanged("T2String");
            }
        }

        public string T2String
        {
            get { return AckTimeout.ToString(); }
            set
            {
                AckTimeout = InputValueValidator.ConvertToUint16Valid(value, AckTimeout);
                OnPropertyChanged("T2String");
            }
        }

        private UInt16 _t3;
        public UInt16 IdleTestTimeout
        {
            get => _t3;
            set
            {
                _t3 = value;
                OnPropertyChanged("IdleTestTimeout");
                OnPropertyChanged("T3String");
            }
        }

        public string T3String
        {
            get { return IdleTestTimeout.ToString(); }
            set
            {
                IdleTestTimeout = InputValueValidator.ConvertToUint16Valid(value, IdleTestTimeout);
                OnPropertyChanged("T3String");
            }
        }

        /// <summary>
        /// Raises eleven names: Name plus each typed property and its string twin.
        /// </summary>
        public void AllPropertyChanged()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("UnackedFrameLimit");
            OnPropertyChanged("KString");
            OnPropertyChanged("AckThreshold");
            OnPropertyChanged("WString");
            OnPropertyChanged("SendTimeout");
            OnPropertyChanged("T1String");
            OnPropertyChanged("AckTimeout");
            OnPropertyChanged("T2String");
            OnPropertyChanged("IdleTestTimeout");
            OnPropertyChanged("T3String");
        }
    }
}
