/*
 * Holds a named set of K, W and three timer values as bindable view-model state, each exposed both
 * as a typed number and as a string for text input. Setting a number raises change notifications
 * for both its typed and string forms. Setting the string converts it through InputValueValidator,
 * passing the current value as well, and then goes through the numeric setter. K and W are clamped
 * to at least 1, while the timers accept any ushort.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class Bkv104Settings:NotifyPropertyChanged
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
        public byte K
        {
            get { return _k; }
            set
            {
                // Zero is raised to 1, so assigning 0 stores 1. KString is notified as well, so a
                // bound text box shows the clamped value rather than what was typed.
                _k = value >= 1 ? value : (byte)1;
                OnPropertyChanged("K");
                OnPropertyChanged("KString");
            }
        }
        public string KString
        {
            get { return K.ToString(); }
            set
            {
                // The text is never stored. It only feeds K, so the getter reports whatever K
                // holds after conversion and clamping, e.g. "0" ends up as 1.
                K = InputValueValidator.ConvertToByteValid(value, K);
                OnPropertyChanged("KString");
            }
        }

        private byte _w;
        public byte W
        {
            get { return _w; }
            set
            {
                // Same floor as K: any value below 1, which for a byte means only 0, becomes 1.
                _w = value >= 1 ? value : (byte)1;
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

        private ushort _t1;
        public ushort T1
        {
            get { return _t1; }
            set
            {
                // There is no range check here, unlike K and W, so 0 is kept as given.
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
                // Converted text reaches _t1 only through T1's setter, so both T1 and T1String
                // notifications fire before T1String is raised again here.
                T1 = InputValueValidator.ConvertToUint16Valid(value, T1);
                OnPropertyChanged("T1String");
            }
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
                T2 = InputValueValidator.ConvertToUint16Valid(value, T2);
                OnPropertyChanged("T2String");
            }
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
                T3 = InputValueValidator.ConvertToUint16Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }
    }
}
