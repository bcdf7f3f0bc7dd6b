/*
 * Measurement (Ti) ASDU: besides the base ASDU fields, it owns ListTi, one Iec103ParameterAddress
 * per value, whose length follows NumTi. Setting NumTi clamps the count and resizes ListTi, either
 * by appending initialised entries or by trimming the tail. It then renumbers Bits so later
 * entries get increasing values, tells the owning device to update its parameters, and raises
 * change notifications. Only ASDU types 3 and 9 are offered.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec103AsduTi : Iec103Asdu
    {
        private Iec103Device _device;
        private Encm3V5ViewModel _viewModel;

        public string Name
        {
            get;
            set;
        }

        private byte _numTi { get; set; }
        /// <summary>
        /// Количество четырехбайтных измеренных значений.
        /// </summary>
        public byte NumTi
        {
            get
            {
                // Reads at least 1 and stores at most 32: setting 40 stores 32, and a stored 0
                // reads as 1.
                return (byte)(_numTi >= 1 ? _numTi : 1);
            }
            set
            {
                _numTi = (byte)(value >= 32 ? 32 : value);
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
                NumTi = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, NumTi);
                UpdateNumTi();
            }
        }

        /// <summary>
        /// Обновить все отображения на количество четырехбайтных параметров.
        /// </summary>
        public void UpdateNumTi()
        {
            // ListTi is resized before the device refresh so the device sees the new entries, and
            // then bindings are notified.
            UpdateDynamicParametersWithoutUpdate(ListTi, NumTi, ParameterTypeEnum.Ti);
            _device.UpdateParameters();
            OnPropertyChanged("NumTi");
            OnPropertyChanged("NumTiString");
        }
        /// <summary>
        /// Обновить список параметров пользователя.
        /// </summary>
        /// <param name="List">Список параметров пользователя.</param>
        /// <param name="num">Требуемое количество параметров пользователя.</param>
        /// <param name="type">Тип параметра пользователя.</param>
        public void UpdateDynamicParametersWithoutUpdate(ObservableCollection<Iec103ParameterAddress> List, ushort num, ParameterTypeEnum type)
        {
            // Grows by appending new entries, each passed to the device's ParameterInit, or
            // shrinks by dropping the tail so that the first num entries stay. Example: 5 entries
            // and num 2 give numDelete 3, and RemoveAt(2) runs three times, taking the count from
            // 5 to 2. Bits are renumbered afterwards in ListTi, whichever list was passed.
            int numCurrent = List.Count;
            if (num > numCurrent)
            {
                int numAdd = num - numCurrent;
                for (int index = 0; index < numAdd; index++)
                {
                    Iec103ParameterAddress changed = new Iec103ParameterAddress(null, type, this, _device, _viewModel);
                    _device.ParameterInit(changed);
                    List.Add(changed);
                }
            }
            else if (num < numCurrent)
            {
                int numDelete = numCurrent - num;
                for (int index = 0; index < numDelete; index++)
                {
                    if (numCurrent - numDelete < List.Count)
                    {
                        List.RemoveAt(numCurrent - numDelete);
                    }
                    else
                    {
                        List.RemoveAt(List.Count - 1);
                    }
                }
            }
            UpdateAsduTiBits();
        }

        public ObservableCollection<Iec103ParameterAddress> ListTi
        {
            get;
            set;
        }

        public Iec103AsduTi(Iec103Device device, Encm3V5ViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;
            ListAsduId = new List<byte> { 3, 9 };
            ListTi = new ObservableCollection<Iec103ParameterAddress>();
            // Set last because the NumTi setter uses _device and ListTi. Setting 1 appends the
            // first entry.
            NumTi = 1;
        }

        /// <summary>
        /// Смена адресов в группах ТИ при добавлении.
        /// </summary>
        public void UpdateAsduTiBits()
        {
            // Walks ListTi with a running maximum. An entry whose Bit exceeds the maximum raises
            // it, and any later entry whose Bit does not is set to the maximum plus one. The first
            // entry is never changed. Example: Bits 0,0,0 become 0,1,2, and 0,5,2 become 0,5,6.
            byte maxbit = 0;
            foreach (Iec103ParameterAddress tiAddress in ListTi)
            {
                if (maxbit < tiAddress.Bit)
                    maxbit = tiAddress.Bit;
                else if(ListTi.IndexOf(tiAddress) > 0)
                    tiAddress.Bit = ++maxbit;
            }
        }

        /// <summary>
        /// Скопировать ASDU ТИ.
        /// </summary>
        /// <param name="ti">ASDU ТИ.</param>
        public void Copy(Iec103AsduTi ti)
        {
            // Copies the base fields first, then NumTi, whose setter resizes ListTi and refreshes
            // the device. The ListTi entries themselves are not copied here.
            base.Copy(ti);
            NumTi = ti.NumTi;
        }
    }
}
