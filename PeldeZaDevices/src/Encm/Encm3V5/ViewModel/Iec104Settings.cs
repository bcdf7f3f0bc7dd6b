/*
 * Holds the IEC 60870-5-104 link parameters for one named channel: the k and w frame counts and
 * the t1, t2 and t3 timeouts. Each value has a typed property and a text twin. The text is parsed
 * through InputValueValidator and written through the typed setter, which raises notices for both.
 * k and w are held at 1 or more, while the timeouts accept any 16-bit value. The short labels for
 * k and w are fixed strings; the other labels and tool tips come from localized resources.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec104Settings : NotifyPropertyChanged
    {
        private string _name;
        private byte _k;
        private byte _w;
        private ushort _t1;
        private ushort _t2;
        private ushort _t3;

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
        /// максимальное кол-во передаваемых необработынных apdu
        /// МЭК104 -> k {1-255}
        /// </summary>
        public byte K
        {
            get { return _k; }
            set
            {
                // Zero is raised to 1, so k ranges over 1..255 as a byte.
                _k = value < 1 ? (byte)1 : value;
                OnPropertyChanged("K");
                OnPropertyChanged("KString");
            }
        }
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                // Typed text passes through the K setter, so an entry of 0 ends up as 1.
                K = InputValueValidator.ConvertToByteValid(value, K);
                OnPropertyChanged("KString");
            }
        }
        public string KDescription => "k";
        public string KToolTip => Localization.Iec104KParameter;

        /// <summary>
        /// Максимальное кол-во передаваемых apdu после последнего подтверждения
        /// МЭК104 -> w {1-255}
        /// </summary>
        public byte W
        {
            get { return _w; }
            set
            {
                // Same floor as k: a w of 0 is stored as 1.
                _w = value < 1 ? (byte)1 : value;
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
        public string WToolTip => Localization.Iec104WParameter;

        /// <summary>
        /// Таймаут на отправку начальных фреймов передаваемых apdu
        /// МЭК104 -> t1 {1-255} [сек]
        /// </summary>
        public ushort T1
        {
            get { return _t1; }
            set
            {
                // Stored as given across the field's full 0..65535 range, including 0.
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
                // Parsed as a 16-bit unsigned value before it reaches T1.
                T1 = InputValueValidator.ConvertToUint16Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }
        public string T1Description => Localization.Iec104T1WithUnit;
        public string T1ToolTip => Localization.Iec104T1Parameter;

        /// <summary>
        /// Временной интервал, в течение которого слейв должен подтвердить получение apdu APCI=S(0-65535) 
        /// МЭК104 -> t2 {1-255} [сек]
        /// </summary>
        public ushort T2
        {
            get { return _t2; }
            set
            {
                // Like T1, kept without clamping.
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
                T2 = InputValueValidator.ConvertToUint16Valid(value, T2);
                OnPropertyChanged("T2String");
            }
        }
        public string T2Description => Localization.Iec104T2WithUnit;
        public string T2ToolTip => Localization.Iec104T2Parameter;

        /// <summary>
        /// Таймаут на посылку U-кадра при отсутствии I и S кадров, t3 {1-255} [с]
        /// МЭК104 -> t3 {1-255} [сек]
        /// </summary>
        public ushort T3
        {
            get { return _t3; }
            set
            {
                // Like T1 and T2, kept without clamping.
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
                T3 = InputValueValidator.ConvertToUint16Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }
        public string T3Description => Localization.Iec104T3WithUnit;
        public string T3ToolTip => Localization.Iec104T3Parameter;

        /// <summary>
        /// Has no body, so a version change leaves these settings as they are.
        /// </summary>
        public void UpdateVersion()
        {

        }
    }
}
