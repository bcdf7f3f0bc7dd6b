/*
 * Holds the editable IEC 104 link settings k, w, t1, t2 and t3 for an Encs3mEX device, plus a
 * small descriptor that pairs a byte index with a pooling-device type. Every setting follows one
 * pattern: a backing field, a typed property, a string twin for text binding, a label and a
 * tooltip. Text typed into the string twin is converted by InputValueValidator and written through
 * the typed setter. That setter raises notifications for both the typed and the string binding.
 * Label and tooltip texts come from Localization, except the k and w labels, which are literal.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Plain data holder: the constructor copies its three arguments into the properties, which
    /// stay writable afterwards and raise no change notifications.
    /// </summary>
    public class PoolingDeviceDescriptor
    {
        public byte TypeIndex { get; set; }
        public EncsTypePoolingDevice Type { get; set; }
        public string Description { get; set; }
        public PoolingDeviceDescriptor(byte typeIndex, EncsTypePoolingDevice type, string description)
        {
            TypeIndex = typeIndex;
            Type = type;
            Description = description;
        }
    }
    
    public class Encs104Settings:NotifyPropertyChanged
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
        /// <summary>
        /// K is a byte, so it ranges from 0 to 255. The setter raises both K and KString because
        /// KString is computed from K and has no field of its own; without the second call a bound
        /// text box would keep showing the old number.
        /// </summary>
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
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                // The current K is handed to the converter as its second argument. Whatever the
                // converter returns is stored through the K setter, so the K and KString
                // notifications fire from there.
                K = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, K);
                // Raising KString once more makes the bound text re-read K.ToString(), so the
                // field shows the stored byte rather than the raw input.
                OnPropertyChanged("KString");
            }
        }
        /// <summary>
        /// This label is a literal rather than a Localization text, so it reads the same in every
        /// language.
        /// </summary>
        public string KDescription
        {
            get
            {
                return "k";
            }
        }
        public string KToolTip
        {
            get { return PeldeZa.Properties.Localization.Iec104KParameter; }
        }

        private byte _w;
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
                W = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, W);
                OnPropertyChanged("WString");
            }
        }
        public string WDescription
        {
            get
            {
                return "w";
            }
        }
        public string WToolTip
        {
            get { return PeldeZa.Properties.Localization.Iec104WParameter; }
        }

        private ushort _t1;
        /// <summary>
        /// The timeouts T1 to T3 are ushort, with a range of 0 to 65535, and follow the same field,
        /// string twin and notification pattern as K; their labels use the WithUnit texts from
        /// Localization.
        /// </summary>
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
                T1 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }
        public string T1Description
        {
            get
            {
                return PeldeZa.Properties.Localization.Iec104T1WithUnit;
            }
        }
        public string T1ToolTip
        {
            get { return PeldeZa.Properties.Localization.Iec104T1Parameter;}
        }

        private ushort _t2;
        public ushort T2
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
                T2 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T2);
                OnPropertyChanged("T2String");
            }
        }
        public string T2Description
        {
            get
            {
                return PeldeZa.Properties.Localization.Iec104T2WithUnit;
            }
        }
        public string T2ToolTip
        {
            get { return PeldeZa.Properties.Localization.Iec104T2Parameter;}
        }

        private ushort _t3;
        public ushort T3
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
                T3 = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }
        public string T3Description
        {
            get
            {
                         return PeldeZa.Properties.Localization.Iec104T3WithUnit;
            }
        }
        public string T3ToolTip
        {
            get { return PeldeZa.Properties.Localization.Iec104T3Parameter;}
        }

        public void UpdateVersion()
        {

        }
    }
}
