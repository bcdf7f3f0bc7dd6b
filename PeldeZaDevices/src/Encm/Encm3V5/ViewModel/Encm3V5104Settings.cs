/*
 * Holds the editable link parameters whose labels come from the Iec104 localization entries: the
 * byte values K and W, the 16-bit timers T1, T2 and T3, and a display name. Each number has a
 * typed property and a text twin. The text setter converts the input and writes it through the
 * typed setter. That setter stores the value and raises notices for both forms, so views bound to
 * either one stay in step.
 */
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5104Settings : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

        private byte _k;
        public byte K
        {
            get { return _k; }
            set
            {
                _k = value;
                this.OnPropertyChanged("K");
                // KString is derived from K, so its notice is raised here as well; without it a
                // text box bound to KString would keep showing the old number after code sets K
                // directly.
                this.OnPropertyChanged("KString");
            }
        }
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                // The text is converted by InputValueValidator with the current K as second
                // argument. The result is assigned through K so that both the K and KString
                // notices fire.
                K = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, K);
                this.OnPropertyChanged("KString");
            }
        }
        /// <summary>
        /// A fixed caption shown beside the field; unlike the tooltip below, it is not read from
        /// the localization resources.
        /// </summary>
        public string KDescription { get { return "k"; } }
        public string KToolTip { get { return Localization.Iec104KParameter; } }

        private byte _w;
        public byte W
        {
            get { return _w; }
            set
            {
                _w = value;
                this.OnPropertyChanged("W");
                this.OnPropertyChanged("WString");
            }
        }
        public string WString
        {
            get { return W.ToString(); }
            set
            {
                W = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, W);
                this.OnPropertyChanged("WString");
            }
        }
        public string WDescription { get { return "w"; } }
        public string WToolTip { get { return Localization.Iec104WParameter; } }

        private ushort _t1;
        public ushort T1
        {
            get { return _t1; }
            set
            {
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
                // T1 to T3 are ushort and use the 16-bit converter, which gives them the 0 to
                // 65535 range of the type, while K and W are byte, 0 to 255.
                T1 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }
        /// <summary>
        /// Unlike the plain k and w captions, this label is a localized entry that includes the
        /// unit.
        /// </summary>
        public string T1Description { get { return Localization.Iec104T1WithUnit; } }
        public string T1ToolTip { get { return Localization.Iec104T1Parameter; } }

        private ushort _t2;
        public ushort T2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                this.OnPropertyChanged("T2");
                this.OnPropertyChanged("T2String");
            }
        }
        public string T2String
        {
            get { return T2.ToString(); }
            set
            {
                T2 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T2);
                this.OnPropertyChanged("T2String");
            }
        }
        public string T2Description { get { return Localization.Iec104T2WithUnit; } }
        public string T2ToolTip { get { return Localization.Iec104T2Parameter; } }

        private ushort _t3;
        public ushort T3
        {
            get { return _t3; }
            set
            {
                _t3 = value;
                this.OnPropertyChanged("T3");
                this.OnPropertyChanged("T3String");
            }
        }
        public string T3String
        {
            get { return T3.ToString(); }
            set
            {
                T3 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T3);
                this.OnPropertyChanged("T3String");
            }
        }
        public string T3Description { get { return Localization.Iec104T3WithUnit; } }
        public string T3ToolTip { get { return Localization.Iec104T3Parameter; } }

        /// <summary>
        /// The body is empty, so calling it leaves every property unchanged.
        /// </summary>
        public void UpdateVersion()
        {
        }
    }
}
