/*
 * Model of a measurement (TI) ASDU that owns a list of TI parameters whose length follows NumTi,
 * kept between 1 and 32. Changing the count resizes ListTi and renumbers the Bit values so they
 * rise along the list. It then asks the owning Iec103Device to rebuild its parameters. Every
 * resize needs the device and view model references, because the device creates and initializes
 * new entries.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec103AsduTi : Iec103Asdu
    {
        private Iec103Device _device;
        private Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }

        private byte _numTi { get; set; }

        /// <summary>
        /// Количество ТИ
        /// </summary>
        public byte NumTi
        {
            get
            {
                // A stored 0 reads as 1, so the list never shrinks below one entry.
                return _numTi >= 1 ? _numTi : (byte)1;
            }
            set
            {
                // Values above 32 are capped, so 40 becomes 32; every set triggers a resize and a
                // device rebuild.
                _numTi = value >= 32 ? (byte)32 : value;
                UpdateNumTi();
            }
        }

        /// <summary>
        /// Количество ТИ строкой
        /// </summary>
        public virtual string NumTiString
        {
            get
            {
                return NumTi.ToString();
            }
            set
            {
                NumTi = InputValueValidator.ConvertToByteValid(value, NumTi);
                // The NumTi setter has already called UpdateNumTi, so a string edit resizes the
                // list and rebuilds the device twice.
                UpdateNumTi();
            }
        }

        /// <summary>
        /// Обновляет список ТИ и параметры устройства
        /// </summary>
        public void UpdateNumTi()
        {
            byte numTi = 0;
            foreach (var it in _device.ListAsduTi)
            {
                numTi += (byte)it.ListTi.Count;
            }
            // Resizes ListTi to the clamped NumTi first, so the device rebuild runs against the
            // resized list.
            UpdateDynamicParametersWithoutUpdate(ListTi, NumTi, ParameterTypeEnum.Ti);
            _device.UpdateParameters();
            OnPropertyChanged("NumTi");
            OnPropertyChanged("NumTiString");
        }

        /// <summary>
        /// Обновляет динамический массив параметров
        /// </summary>
        /// <param name="List">Список</param>
        /// <param name="num">количество</param>
        /// <param name="type">Тип</param>
        public void UpdateDynamicParametersWithoutUpdate(System.Collections.ObjectModel.ObservableCollection<Iec103ParameterAddress> List, ushort num, ParameterTypeEnum type)
        {
            int oldNum = List.Count;

            if (num > oldNum)
            {
                for (int t = 0; t < num - oldNum; t++)
                {
                    // New entries have no name and are initialized by the device before being
                    // appended at the end.
                    Iec103ParameterAddress p = new Iec103ParameterAddress(null, type, this, _device, _viewModel);
                    _device.ParameterInit(p);
                    List.Add(p);
                }
            }
            else if (num < oldNum)
            {
                for (int t = 0; t < oldNum - num; t++)
                {
                    if (num < List.Count)
                    {
                        // Removing at index num on each pass drops the trailing entries and keeps
                        // the first num. For example, cutting 3 entries to 1 removes the entries
                        // at indexes 1 and 2.
                        List.RemoveAt(num);
                    }
                    else
                    {
                        List.RemoveAt(List.Count - 1);
                    }
                }
            }
            // Renumbering runs after both growth and shrinking, so appended entries get Bits above
            // those before them.
            UpdateAsduTiBits();
        }

        /// <summary>
        /// Список ТИ
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Iec103ParameterAddress> ListTi { get; set; }

        public Iec103AsduTi(Iec103Device device, Encs3mV2ViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;
            ListAsduId = Encs3mV2Features.DeviceIec103_AsduTi_GetListAsduId(_viewModel);
            ListTi = new System.Collections.ObjectModel.ObservableCollection<Iec103ParameterAddress>();
            // Runs after _device, _viewModel and ListTi are set, because the setter resizes ListTi
            // and calls the device. It creates the first entry and rebuilds the device's
            // parameters.
            NumTi = 1;
        }

        /// <summary>
        /// Упорядочивает биты списка ТИ
        /// </summary>     
        public void UpdateAsduTiBits()
        {
            // Each entry after the first whose Bit is not above the highest seen so far gets that
            // highest value plus one. For example, Bits [0, 0, 0] become [0, 1, 2] and [3, 2]
            // become [3, 4]. The increment is byte arithmetic, so in the default unchecked context
            // it wraps past 255 to 0.
            byte lastBit = 0;
            foreach (var AsduTi in ListTi)
            {
                if (lastBit < AsduTi.Bit)
                    lastBit = AsduTi.Bit;
                else
                {
                    if (ListTi.IndexOf(AsduTi) > 0)
                    {
                        AsduTi.Bit = ++lastBit;
                    }
                }
            }
        }

        /// <summary>
        /// Копирует
        /// </summary>
        /// <param name="ti">копия</param>
        public void Copy(Iec103AsduTi ti)
        {
            base.Copy(ti);
            // Copies only the count, not the entries' names or bits; setting NumTi resizes this
            // ListTi and rebuilds the device.
            NumTi = ti.NumTi;
        }
    }
}
