/*
 * An IEC 103 ASDU that holds a resizable list of Ti parameters and is limited to ASDU ids 3 and 9.
 * Setting NumTi clamps the count, grows or shrinks ListTi to match, renumbers the Bit values and
 * asks the owning device to rebuild its parameters. The constructor must create ListTi before
 * setting NumTi, because that setter walks both the list and the device.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec103AsduTi : Iec103Asdu
    {
        private Iec103Device _device;
        private Encs3mEXViewModel _viewModel;

        public string Name { get; set; }

        private byte _numTi { get; set; }
        public byte NumTi
        {
            // Reads as at least 1, and writes above 32 are stored as 32, so the effective range is
            // 1 to 32.
            get => _numTi >= 1 ? _numTi : (byte)1;
            set
            {
                _numTi = (value >= 32) ? (byte)32 : value;
                UpdateNumTi();
            }
        }

        public virtual string NumTiString
        {
            get => NumTi.ToString();
            set
            {
                NumTi = InputValueValidator.ConvertToByteValid(value, NumTi);
                UpdateNumTi();
            }
        }

        public void UpdateNumTi()
        {
            byte num = 0;
            foreach (var ti in _device.ListAsduTi)
            {
                num += (byte)ti.ListTi.Count;
            }
            UpdateDynamicParametersWithoutUpdate(ListTi, NumTi, ParameterTypeEnum.Ti);
            _device.UpdateParameters();
            OnPropertyChanged("NumTi");
            OnPropertyChanged("NumTiString");
        }

        /// <summary>
        /// Appends new parameters initialized by the device, or removes entries from position num
        /// onward so that the first num remain. For example, with 5 entries and num 2, index 2 is
        /// removed three times, leaving the first two. Bits are renumbered afterward.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(ObservableCollection<Iec103ParameterAddress> List, ushort num, ParameterTypeEnum type)
        {
            int Count = List.Count;
            if (num > Count)
            {
                int addNum = num - Count;
                for (int i = 0; i < addNum; i++)
                {
                    var parameter = new Iec103ParameterAddress(null, type, this, _device, _viewModel);
                    _device.ParameterInit(parameter);
                    List.Add(parameter);
                }
            }
            else if (num < Count)
            {
                int removeNum = Count - num;
                for (int i = 0; i < removeNum; i++)
                {
                    if (Count - removeNum < List.Count)
                        List.RemoveAt(Count - removeNum);
                    else
                        List.RemoveAt(List.Count - 1);
                }
            }
            UpdateAsduTiBits();
        }

        public ObservableCollection<Iec103ParameterAddress> ListTi { get; set; }

        public Iec103AsduTi(Iec103Device device, Encs3mEXViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;

            ListAsduId = new List<byte> { 0x03, 0x09 };

            ListTi = new ObservableCollection<Iec103ParameterAddress>();
            NumTi = 1;
        }

        /// <summary>
        /// Makes Bit values strictly increase along the list. A Bit above the running maximum is
        /// kept, and any other Bit after the first entry is set to the maximum plus one. Bits 3, 1,
        /// 5 become 3, 4, 5; bits 0, 0, 0 become 0, 1, 2.
        /// </summary>
        public void UpdateAsduTiBits()
        {
            byte bit = 0;

            foreach (Iec103ParameterAddress parameterAddress in ListTi)
            {
                if (bit < parameterAddress.Bit)
                {
                    bit = parameterAddress.Bit;
                }
                else if (ListTi.IndexOf(parameterAddress) > 0)
                {
                    parameterAddress.Bit = ++bit;
                }
            }
        }

        public void Copy(Iec103AsduTi ti)
        {
            base.Copy(ti);
            NumTi = ti.NumTi;
        }
    }
}
