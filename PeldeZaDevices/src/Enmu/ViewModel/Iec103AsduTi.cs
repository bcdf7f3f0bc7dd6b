/*
 * An IEC 103 ASDU that carries a variable number of Ti parameter addresses, with the count clamped
 * to the range 1 to 32. Changing the count grows or trims ListTi and renumbers the parameters' Bit
 * values. It then asks the owning device to update its parameters and raises change notices.
 */
using PeldeZa.Encs.Common;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec103AsduTi : Iec103Asdu
    {
        private Iec103Device _device;
        private EnmuViewModel _viewModel;

        public string Name { get; set; }
        private byte _numTi { get; set; }

        public byte NumTi
        {
            get
            {
                byte val;
                // A stored count of 0 reads as 1.
                if (_numTi >= 1) val = _numTi;
                else val = 1;
                return val;
            }
            set
            {
                byte val;
                // Values of 32 or more are stored as 32; for example, 40 becomes 32.
                if (value >= 32)
                    val = 32;
                else
                    val = value;
                _numTi = val;
                UpdateNumTi();
            }
        }


        public virtual string NumTiString
        {
            get
            {
                return NumTi.ToString();
            }
            set
            {
                NumTi = InputValueValidator.ConvertToByteValid(value, NumTi);
                UpdateNumTi();
            }
        }

        public void UpdateNumTi()
        {
            byte numParameters = 0;
            foreach (var ti in _device.ListAsduTi)
            {
                numParameters += (byte)ti.ListTi.Count;
            }
            // ListTi is resized to the clamped count before _device.UpdateParameters is called.
            UpdateDynamicParametersWithoutUpdate(ListTi, NumTi, ParameterTypeEnum.Ti);
            _device.UpdateParameters();
            OnPropertyChanged("NumTi");
            OnPropertyChanged("NumTiString");
        }

        public void UpdateDynamicParametersWithoutUpdate(ObservableCollection<Iec103ParameterAddress> List, ushort num, ParameterTypeEnum type)
        {
            int count = List.Count;
            // When the list is shorter than num, new Ti addresses are added. Each is linked to
            // this ASDU and initialised by the device.
            if (num > count)
            {
                int i = num - count;
                for (int j = 0; j < i; j++)
                {
                    var p = new Iec103ParameterAddress(null, type, this, _device, _viewModel);
                    _device.ParameterInit(p);
                    List.Add(p);
                }
            }
            else if (num < count)
            {
                // Each pass removes the item at index num (count - i), so the items past num are
                // dropped from the tail. For example, count 5 and num 2 remove index 2 three
                // times, leaving the first two.
                int i = count - num;
                for (int j = 0; j < i; j++)
                {
                    if ((count - i) < List.Count)
                    {
                        List.RemoveAt(count - i);
                    }
                    else
                    {
                        List.RemoveAt(List.Count - 1);
                    }
                }
            }
            // Bits are renumbered after every resize.
            UpdateAsduTiBits();
        }

        public ObservableCollection<Iec103ParameterAddress> ListTi { get; set; }

        public Iec103AsduTi(Iec103Device device, EnmuViewModel viewModel) : base()
        {
            _device = device;
            _viewModel = viewModel;
            ListAsduId = new System.Collections.Generic.List<byte>() { 3, 9 };
            ListTi = new ObservableCollection<Iec103ParameterAddress>();
            // Assigning through the setter resizes ListTi and calls the device, so _device and
            // ListTi must be set before this line.
            NumTi = 1;
        }

        public void UpdateAsduTiBits()
        {
            // i tracks the highest Bit seen so far. An item with a larger Bit raises i. Any later
            // item whose Bit is not above i gets i + 1. For example, Bits 0,0,0 become 0,1,2, and
            // 3,1 become 3,4.
            byte i = 0;
            foreach (var item in ListTi)
            {
                if (i < item.Bit)
                {
                    i = item.Bit;
                }
                else
                {
                    if (ListTi.IndexOf(item) > 0)
                    {
                        item.Bit = i = (byte)(i + 1);
                    }
                }
            }
        }
        public void Copy(Iec103AsduTi ti)
        {
            base.Copy(ti);
            // Setting NumTi resizes this ASDU's ListTi to the source count through UpdateNumTi.
            NumTi = ti.NumTi;
        }
    }
}
